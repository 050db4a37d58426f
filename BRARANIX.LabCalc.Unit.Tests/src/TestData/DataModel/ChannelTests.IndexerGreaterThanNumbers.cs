/*
 * Checks the greater-than operator between elements read through the Channel indexer and
 * IndexChannelValue operands cast from int, double, null and string. Each assert pair tests both
 * operand orders, so equal values must give false in both directions. The int channel holds 2, 3,
 * 4 and the double channel holds 2.1, 3.1, 4.1, so index 1 reads 3 or 3.1. Nothing is calculated
 * or stored; only the operator results are asserted.
 */
namespace BRARANIX.LabCalc.TestData.DataModel
{
    /// <summary>Test fixture for <c>Channel</c> entities validation.</summary>
    public partial class ChannelTests
    {
        /// <summary>
        /// A test for indexer of Channel.
        /// Checks out a greater then operator with channel indexer as an element and different data types, no calculation is here.
        /// </summary>
        [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
        public void ChannelIndexer_GreaterThanInt()
        {
            // arrange
            var ch = new Channel(new int[] { 2, 3, 4 });

            // assert
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse(ch[1] > (IndexChannelValue)3d);
            // Equal values: 3 > 3 and its mirror are both false.
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse((IndexChannelValue)3d > ch[1]);
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse(ch[1] > (IndexChannelValue)3.1d);
            // 3.1 > 3 is true, so an int element is compared against a fractional double without
            // truncating the double.
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue((IndexChannelValue)3.1d > ch[1]);
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(ch[1] > (IndexChannelValue)2.9d);
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse((IndexChannelValue)2.9d > ch[1]);
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse(ch[1] > (IndexChannelValue)3);
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse((IndexChannelValue)3 > ch[1]);
            // Index 0 reads 2, so 2 > 4 is false and 4 > 2 is true.
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse(ch[0] > (IndexChannelValue)4);
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue((IndexChannelValue)4 > ch[0]);
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(ch[1] > (IndexChannelValue)2);
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse((IndexChannelValue)2 > ch[1]);
            // A null operand yields false whichever side it is on.
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse(ch[0] > (IndexChannelValue)null);
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse((IndexChannelValue)null > ch[0]);
            // Each comma string is checked only in the direction that is also false for its dot
            // value, so these asserts do not pin whether a comma is read as a decimal separator.
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse(ch[1] > (IndexChannelValue)"3,000");
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse((IndexChannelValue)"3.000" > ch[1]);
            // With the non-numeric string "3.0x", element > string is false while string > element
            // is true.
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse(ch[1] > (IndexChannelValue)"3.0x");
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue((IndexChannelValue)"3.0x" > ch[1]);
        }

        /// <summary>
        /// A test for indexer of Channel.
        /// Checks out a greater then operator with channel indexer as an element and different data types, no calculation is here.
        /// </summary>
        [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
        public void ChannelIndexer_GreaterThanDouble()
        {
            // arrange
            var ch = new Channel(new double[] { 2.1d, 3.1d, 4.1d });

            // assert
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse(ch[1] > (IndexChannelValue)3.1d);
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse((IndexChannelValue)3.1d > ch[1]);
            // 3.1 > 3.11 is false and 3.11 > 3.1 is true, so the operator must resolve differences
            // below one tenth.
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse(ch[1] > (IndexChannelValue)3.11d);
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue((IndexChannelValue)3.11d > ch[1]);
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(ch[1] > (IndexChannelValue)3.09d);
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse((IndexChannelValue)3.09d > ch[1]);
            // Null again yields false both ways, here against a double element.
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse(ch[0] > (IndexChannelValue)null);
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse((IndexChannelValue)null > ch[0]);
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse(ch[1] > (IndexChannelValue)"3,1000");
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse((IndexChannelValue)"3.1000" > ch[1]);
            // "3,11" and "3,09" are each asserted only in the direction that also fails for 3.11
            // and 3.09, matching the int case.
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse(ch[1] > (IndexChannelValue)"3,11");
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue((IndexChannelValue)"3.11" > ch[1]);
            // The dot string "3.09" counts as less than the element 3.1.
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(ch[1] > (IndexChannelValue)"3.09");
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse((IndexChannelValue)"3,09" > ch[1]);
            // Same non-numeric outcome as the int test: the element is not greater, but the string
            // is.
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse(ch[1] > (IndexChannelValue)"3.a"); // string with noninteger value
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue((IndexChannelValue)"3.a" > ch[1]);  // string with noninteger value
        }
    }
}
