/*
 * Unit tests for the URI and property-kind helpers. They cover folder names built from arbitrary
 * text, URIs built from a name and a parent path, and PropertyKind masks that the test-data helper
 * matches or normalizes. Each test calls one static helper and compares the result with a fixed
 * expected value, so the tests share no state.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.TestData.Cache;
using BRARANIX.LabCalc.TestData;

namespace BRARANIX.LabCalc.Environment
{
    [TestClass]
    public class CacheTest
    {
        [TestMethod]
        public void CompatibleFolderName()
        {
            // The test expects this mixed text, letters and symbols alike, to collapse into a
            // single underscore when both flags are false.
            string dirname = "coub     <>?: |}{P~.com/$$$$view/!@#$%^&*()_+wzd8f";
            Assert.AreEqual(UriHandler.GetCompatibleFolderName(dirname, false, false), "_");
        }
        [TestMethod]        
        public void CombineNameWithParentUri()
        {
            string expected = "/parent1/parent2/[Test]name";
            // The expected value shows a leading slash before the parent path and a "[Test]"
            // prefix on the name. The result is cast to string before the comparison.
            Assert.AreEqual((string)UriHandler.CombineWithParentUri("name", "parent1/parent2"), expected);
        }
        [TestMethod]
        public void CombineNameWithParentUri2()
        {
            string expected = "/[Test]name";
            // With an empty parent only the leading slash and the prefixed name remain, so no
            // empty segment or double slash is expected.
            Assert.AreEqual((string)UriHandler.CombineWithParentUri("name", ""), expected);
        }
        [TestMethod]
        public void PropertiesMathed()
        {
            {
                // MatchKind checks whether the named test-data property has a kind covered by the
                // mask. Uri is expected to match ReadOnly and Name is not; the message text is
                // only shown when an assertion fails.
                PropertyKind mask = PropertyKind.ReadOnly;
				bool actual = TestDataHelper.MatchKind(mask, nameof(TestDataConstants.PropertyName.Uri));
                Assert.AreEqual(true, actual, "Uri is not readable property.");
				actual = TestDataHelper.MatchKind(mask, nameof(TestDataConstants.PropertyName.Name));
                Assert.AreEqual(false, actual, "Name is readable property.");
            }
            {
                // Name matches once Updatable joins the mask. Size matches Scalar but not Arrayed,
                // and it fails to match a mask with every flag except ReadOnly.
                Assert.AreEqual(true, TestDataHelper.MatchKind((PropertyKind.Updatable | PropertyKind.ReadOnly), nameof(TestDataConstants.PropertyName.Name)), "Name is not readable property.");
                Assert.AreEqual(true, TestDataHelper.MatchKind(PropertyKind.Scalar, nameof(TestDataConstants.PropertyName.Size)), "Size is not Scalar property.");
                Assert.AreEqual(false, TestDataHelper.MatchKind(PropertyKind.Arrayed, nameof(TestDataConstants.PropertyName.Size)), "Size is Arrayed property.");
                Assert.AreEqual(false, TestDataHelper.MatchKind(PropertyKind.All & ~PropertyKind.ReadOnly, nameof(TestDataConstants.PropertyName.Size)), "Size is updatable property.");
            }
        }
        [TestMethod]
        public void KindMaskNormalize()
        {
            {
				// The expected results treat the flags as two groups, Scalar/Arrayed and
				// ReadOnly/Updatable. An empty mask becomes All, and a group with no bit set is
				// filled in, so Scalar alone becomes All without Arrayed.
				PropertyKind actual = TestDataHelper.NormalizeMask(PropertyKind.None);
                var expected = PropertyKind.All;
                Assert.AreEqual(expected, actual, "PropertyKind.None is not normalized to PropertyKind.All");
            }
            {
				PropertyKind actual = TestDataHelper.NormalizeMask(PropertyKind.Scalar);
                var expected = PropertyKind.All & ~PropertyKind.Arrayed;
                Assert.AreEqual(expected, actual, "ReadOnly and Updatable flags will not appeared after normalization #1.");
            }
            {
				PropertyKind actual = TestDataHelper.NormalizeMask(PropertyKind.Arrayed);
                var expected = PropertyKind.All & ~PropertyKind.Scalar;
                Assert.AreEqual(expected, actual, "ReadOnly and Updatable flags will not appeared after normalization #2.");
            }
            {
				PropertyKind actual = TestDataHelper.NormalizeMask(PropertyKind.ReadOnly);
                var expected = PropertyKind.All & ~PropertyKind.Updatable;
                Assert.AreEqual(expected, actual, "Arrayed and Scalar flags will not appeared after normalization #1.");
            }
            {
				PropertyKind actual = TestDataHelper.NormalizeMask(PropertyKind.Updatable);
                var expected = PropertyKind.All & ~PropertyKind.ReadOnly;
                Assert.AreEqual(expected, actual, "Arrayed and Scalar flags will not appeared after normalization #2.");
            }
            {
                // A mask with one bit from each group is expected back unchanged.
                PropertyKind expected = PropertyKind.Scalar | PropertyKind.Updatable;                
				PropertyKind actual = TestDataHelper.NormalizeMask(expected);
                Assert.AreEqual(expected, actual, "Binary flags are changed after normalization.");
            }
        }
    }
}
