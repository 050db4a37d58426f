/*
 * Unit tests that pin down how Numeric.Bin's MIN, MAX, DELTA, AVG and INTEG reduce a channel: once
 * per bin when the current section has a bin control vector, or to a single value over the whole
 * channel when it has none. Before each test, InitializeBinContext registers a logger, unit
 * provider and calculation tracker through StubCoreInitializer. It also puts a section on the
 * shared Core.Instance whose control vector gives 36 positions to bins 1, 2 and 3, and sets the
 * ExtendVector size rule through reflection. A test then keeps that layout, swaps it with
 * ChangeBinsToMissingOrdinalNums or ChangeBinsFrom1To16, or clears it with UninitializeBinContext,
 * and must do so before the Numeric.Bin call. Results are checked with Assert.AreEqual on whole
 * channels, or with CompareDoubleVectors when fractions or special values are involved.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.TestData.DataModel;
using BRARANIX.LabCalc.Equation.Math;
using BRARANIX.LabCalc.TestData.Transformation.UnitProvider;
using BRARANIX.LabCalc.Calculation.Tracker;
using BRARANIX.LabCalc.Environment.Logging;
using System;
using System.Reflection;

namespace BRARANIX.LabCalc.Equation.Math.Native
{
    /// <summary>
    /// Every test depends on process-wide state: the section on Core.Instance and a private static
    /// field of NonBinMathBase. Whatever one test changes, the next one starts again from the
    /// three-bin layout built by InitializeBinContext, because MSTest runs the TestInitialize
    /// method before each test method.
    /// </summary>
    [TestClass]
    public class NumericBinTests
    {
        /// <summary>
        /// Tolerance of one millionth used by CompareDoubleVectors for fractional results. The
        /// expected constants are rounded to about nine decimals: for example, the expected minimum
        /// 0.066776359 differs from the input value 0.0667763589 by 1e-10, well inside the
        /// tolerance. Special-value tests and some exact-sum tests pass no epsilon and so require
        /// exact equality.
        /// </summary>
        private const double Epsilon_06 = 0.000001;

        #region Context initialization/uninitialization methods

        /// <summary>
        /// Runs before every test method. Each test therefore starts with three bins of twelve
        /// positions, even if an earlier test cleared the control vector or replaced it.
        /// </summary>
        [TestInitialize]
        public void InitializeBinContext()
        {
            // Registers the core services used by the calculation code in these tests: no logger,
            // a StubUnitProvider built from an empty string, and a ProxyCalculationTrackerClient
            // for the generic calculator type at Warning level. The three calls are independent of
            // each other, but all of them come before any Numeric.Bin call.
            StubCoreInitializer.SetLogger(null);
            StubCoreInitializer.SetUnitProvider(new StubUnitProvider(""));
            StubCoreInitializer.SetCalculationTrackerProvider(new ProxyCalculationTrackerClient(ApplicationType.CalculatorGeneric, "", "", "", "", "", LogLevel.Warning));
            // Bin control vector: positions 0-11 belong to bin 1, positions 12-23 to bin 2 and
            // positions 24-35 to bin 3. The 36-element inputs used throughout the file therefore
            // split into three bins of twelve values, and binned results have three items.
            int[] ordinalNumbers = new []{1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3};
            // Replacing the whole section on the Core.Instance singleton also discards a control
            // vector that an earlier test may have cleared or changed. The tests show that
            // Numeric.Bin results depend on this section at the time of the call.
            Core.Instance.CurrentSection = new Section(string.Empty) { SectionControlVector = new Channel(new Vector<int>(ordinalNumbers))};
            // Sets the private static field differentVectSizeBehavior of NonBinMathBase to
            // ExtendVector by reflection. The weighted tests match this rule: their expected sums
            // equal those obtained by extending a short weights vector with its last value (see
            // IntegWithWeightsPartialIntWeightsVectorReturnsThreeDoubleItems). If GetField finds
            // no such field, the null-conditional call skips the assignment without any error.
            typeof (NonBinMathBase).GetField("differentVectSizeBehavior", BindingFlags.NonPublic | BindingFlags.Static)?.SetValue(null, UndefinedDifferentSize.ExtendVector);
        }
        
        /// <summary>
        /// Removes binning by installing a fresh section whose control vector is null. After this,
        /// every function is expected to return one item computed over the whole channel. It is not
        /// marked as TestCleanup, so tests call it themselves before the Numeric.Bin call, and the
        /// next test's initializer restores the three bins.
        /// </summary>
        public void UninitializeBinContext()
        {
            Core.Instance.CurrentSection = new Section(string.Empty) { SectionControlVector = null };
        }
        
        /// <summary>
        /// Keeps 36 positions, but numbers the third group 5 instead of 3, so bin numbers 3 and 4
        /// have no positions at all. Tests that use it expect five result items: the first two
        /// groups in slots 1 and 2, NaN in slots 3 and 4, and the third group's value in slot 5.
        /// </summary>
        public void ChangeBinsToMissingOrdinalNums()
        {
            int[] ordinalNumbers = new []{1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5};
            // Replaces only the control vector of the section created by InitializeBinContext. It
            // therefore relies on the initializer having run, and it has to come before the
            // Numeric.Bin call it is meant to affect.
            Core.Instance.CurrentSection.SectionControlVector = new Channel(new Vector<int>(ordinalNumbers));
        }

        /// <summary>
        /// Creates 16 bins of two positions each over 32 positions. The special-value tests use it
        /// to pair every combination of NaN, +Infinity, -Infinity and a finite number, one pair per
        /// bin. For example, bin 7 holds (-Infinity, +Infinity) and bin 16 holds (2, 3).
        /// </summary>
        public void ChangeBinsFrom1To16()
        {
            int[] ordinalNumbers = new []{1, 1, 2, 2, 3, 3, 4, 4, 5, 5, 6, 6, 7, 7, 8, 8, 9, 9, 10, 10, 11, 11, 12, 12, 13, 13, 14, 14, 15, 15, 16, 16};
            Core.Instance.CurrentSection.SectionControlVector = new Channel(new Vector<int>(ordinalNumbers));
        }

        /// <summary>
        /// Compares two vectors element by element. NaN, +Infinity and -Infinity are equal only to
        /// themselves, and two finite values are equal when they differ by at most epsilon. A null
        /// vector or a size mismatch fails at once, and two empty vectors compare equal. With the
        /// default epsilon of 0, finite values must match exactly.
        /// </summary>
        public bool CompareDoubleVectors(Vector<double> res, Vector<double> expected, double epsilon = 0)
        {
            // The size is checked before the loop, so a result with an extra or an absent bin
            // fails here instead of being compared only in part.
            if (res == null || expected == null || res.Size != expected.Size)
            {
                return false;
            }
            for (int vectorIndex = 0; vectorIndex < res.Size; vectorIndex++)
            {
                // NaN is handled first because a comparison with NaN is always false. Math.Abs(NaN
                // - x) > epsilon never holds, so without this branch a NaN result would pass
                // against any expected value.
                if (double.IsNaN(res[vectorIndex]) || double.IsNaN(expected[vectorIndex]))
                {
                    if (!double.IsNaN(res[vectorIndex]) || !double.IsNaN(expected[vectorIndex]))
                    {
                        return false;
                    }
                }
                else if (double.IsPositiveInfinity(res[vectorIndex]) || double.IsPositiveInfinity(expected[vectorIndex]))
                {
                    // Both sides must be +Infinity. Infinity minus Infinity is NaN, and NaN would
                    // slip through the tolerance test below, so equal infinities cannot be left to
                    // the subtraction.
                    if (!double.IsPositiveInfinity(res[vectorIndex]) || !double.IsPositiveInfinity(expected[vectorIndex]))
                    {
                        return false;
                    }
                }
                else if (double.IsNegativeInfinity(res[vectorIndex]) || double.IsNegativeInfinity(expected[vectorIndex]))
                {
                    // Same rule for -Infinity: each side must be -Infinity, otherwise the vectors
                    // differ.
                    if (!double.IsNegativeInfinity(res[vectorIndex]) ||
                        !double.IsNegativeInfinity(expected[vectorIndex]))
                    {
                        return false;
                    }
                }
                else if (System.Math.Abs(res[vectorIndex] - expected[vectorIndex]) > epsilon)
                {
                    // Both values are finite here, and the pair fails only when the gap exceeds
                    // epsilon. For example, expected 4058.24 against a computed 4058.2400000001
                    // passes with Epsilon_06 but fails with the default epsilon of 0.
                    return false;
                }
            }
            // Reached only when every position matched, which includes the case of two empty
            // vectors.
            return true;
        }

        #endregion

        #region MIN method NumericTests

        /// <summary>
        /// A null input channel is expected to come back as null rather than throw.
        /// </summary>
        [TestMethod]
        public void MinNullInputChannelReturnsNull()
        {
            Channel inputChannel = null;
            Channel actual = Numeric.Bin.MIN(inputChannel);
            Channel expected = null;
            // Assert.AreEqual passes for two nulls, so any non-null result, or an exception, fails
            // this test.
            Assert.AreEqual(actual, expected);
        }
        
        /// <summary>
        /// A channel that wraps a null vector is also expected to give null. This differs from the
        /// empty-vector case below, which is expected to give an empty channel.
        /// </summary>
        [TestMethod]
        public void MinNullInputVectorReturnsNull()
        {
            Channel inputChannel = new Channel((VectorBase)null);
            Channel actual = Numeric.Bin.MIN(inputChannel);
            Channel expected = null;
            Assert.AreEqual(actual, expected);
        }
        
        /// <summary>
        /// An empty vector is expected to give a channel equal to one wrapping the same empty
        /// vector. The three bins defined by the section do not turn an empty input into NaN items
        /// for the unweighted functions.
        /// </summary>
        [TestMethod]
        public void MinEmptyInputVectorReturnsEmptyOutputVector()
        {
            Vector<double> inputVector = new Vector<double>(new double[0]);
            Channel actual = Numeric.Bin.MIN(new Channel(inputVector));
            Channel expected = new Channel(inputVector);
            // Compared with Channel's == operator; both sides wrap the same inputVector instance.
            Assert.AreEqual(actual == expected, true);
        }
        
        /// <summary>
        /// Binned MIN over integers. Positions 0-11 (20, 37, 13, …, 86) give 13, positions 12-23
        /// give 3 (at position 22), and positions 24-35 give 1 (at position 24).
        /// </summary>
        [TestMethod]
        public void MinWithBinInputIntArrayReturnsThreeIntItems()
        {
            Channel actual = Numeric.Bin.MIN(
                new Channel(new Vector<int>(
                    new[] { 20, 37, 13, 81, 67, 24, 35, 78, 32, 57, 62, 86, 83, 91, 94, 73, 22, 46, 61, 74, 74, 39, 3, 31, 1, 46, 27, 46, 88, 45, 14, 13, 49, 27, 31, 52 })));
            // The expected channel is built from a Vector<int>, whereas the DELTA, AVG and binned
            // INTEG tests expect doubles from integer input.
            Channel expected = new Channel(new Vector<int>(new[] { 13, 3, 1 }));
            Assert.AreEqual(actual, expected);
        }
        
        /// <summary>
        /// The same integers with bins cleared are expected to give a single item, 1, the minimum
        /// of all 36 values.
        /// </summary>
        [TestMethod]
        public void MinWithoutBinInputIntArrayReturnsOneItem()
        {
            Channel channel = new Channel(new Vector<int>(
                new[] { 20, 37, 13, 81, 67, 24, 35, 78, 32, 57, 62, 86, 83, 91, 94, 73, 22, 46, 61, 74, 74, 39, 3, 31, 1, 46, 27, 46, 88, 45, 14, 13, 49, 27, 31, 52 }));
            // Bins are dropped after the input has been built. Only the section state at the
            // moment of the MIN call matters.
            UninitializeBinContext();
            Channel actual = Numeric.Bin.MIN(channel);
            Channel expected = new Channel(new Vector<int>(new[] { 1 }));
            Assert.AreEqual(actual, expected);
        }
        
        /// <summary>
        /// The same data as doubles. The exact bin minima are 0.0667763589, 0.0315879030 and
        /// 0.0697202216, and they are matched against nine-decimal constants within Epsilon_06.
        /// </summary>
        [TestMethod]
        public void MinWithBinInputDoubleArrayReturnsThreeItems()
        {
            Channel actual = Numeric.Bin.MIN(
                new Channel(new Vector<double>(
                    new[]
                    {
                        0.6291046948d, 0.5874179797d, 0.1471753592d, 0.4868486962d, 0.0667763589d, 0.3982525254d,
                        0.7983550747d, 0.3595002671d, 0.1818241877d, 0.7524321861d, 0.4505932642d, 0.5596448504d,
                        0.2466354057d, 0.9552868734d, 0.4353770040d, 0.0315879030d, 0.5924896258d, 0.6723447519d,
                        0.9940761181d, 0.4719933206d, 0.9501617477d, 0.5206916971d, 0.1509544667d, 0.2827642514d,
                        0.0697202216d, 0.1512527615d, 0.6204374304d, 0.8280749406d, 0.2310797686d, 0.7582269178d,
                        0.1957820851d, 0.2772885531d, 0.9448978290d, 0.0931782880d, 0.8137111775d, 0.2949367457d
                    })));
            Vector<double> expectedVector = new Vector<double>(new[] { 0.066776359d, 0.031587903d, 0.069720222 });
            Channel expected = new Channel(expectedVector);            
            // The cast assumes the result vector is a Vector<double>. Any other element type
            // throws InvalidCastException here instead of failing the comparison.
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }
        
        /// <summary>
        /// With bins cleared, the single result is the global minimum, 0.0315879030, which lies in
        /// bin 2.
        /// </summary>
        [TestMethod]
        public void MinWithoutBinInputDoubleArrayReturnsOneItem()
        {
            Channel channel = new Channel(new Vector<double>(
                new[]
                {
                    0.6291046948d, 0.5874179797d, 0.1471753592d, 0.4868486962d, 0.0667763589d, 0.3982525254d,
                    0.7983550747d, 0.3595002671d, 0.1818241877d, 0.7524321861d, 0.4505932642d, 0.5596448504d,
                    0.2466354057d, 0.9552868734d, 0.4353770040d, 0.0315879030d, 0.5924896258d, 0.6723447519d,
                    0.9940761181d, 0.4719933206d, 0.9501617477d, 0.5206916971d, 0.1509544667d, 0.2827642514d,
                    0.0697202216d, 0.1512527615d, 0.6204374304d, 0.8280749406d, 0.2310797686d, 0.7582269178d,
                    0.1957820851d, 0.2772885531d, 0.9448978290d, 0.0931782880d, 0.8137111775d, 0.2949367457d
                }));
            UninitializeBinContext();
            Channel actual = Numeric.Bin.MIN(channel);            
            Vector<double> expectedVector = new Vector<double>(new[] { 0.0315879030d });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }
        
        /// <summary>
        /// Numeric strings are expected to be parsed and to give the same double minima as the
        /// double test above. This is why the result is read as a Vector&lt;double&gt;.
        /// </summary>
        [TestMethod]
        public void MinWithBinInputStringArrayReturnsThreeItems()
        {
            Channel actual = Numeric.Bin.MIN(
                new Channel(new Vector<string>(
                    new[]
                    {
                        "0.6291046948", "0.5874179797", "0.1471753592", "0.4868486962", "0.0667763589", "0.3982525254",
                        "0.7983550747", "0.3595002671", "0.1818241877", "0.7524321861", "0.4505932642", "0.5596448504",
                        "0.2466354057", "0.9552868734", "0.4353770040", "0.0315879030", "0.5924896258", "0.6723447519",
                        "0.9940761181", "0.4719933206", "0.9501617477", "0.5206916971", "0.1509544667", "0.2827642514",
                        "0.0697202216", "0.1512527615", "0.6204374304", "0.8280749406", "0.2310797686", "0.7582269178",
                        "0.1957820851", "0.2772885531", "0.9448978290", "0.0931782880", "0.8137111775", "0.2949367457"
                    })));
            Vector<double> expectedVector = new Vector<double>(new[] { 0.066776359d, 0.031587903d, 0.069720222 });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }

        /// <summary>
        /// Special values per bin. Bin 1 holds only +Infinity and gives +Infinity. Bin 2 holds NaN
        /// at position 12 along with -Infinity at position 15 and finite values, and is expected to
        /// give NaN, so NaN wins even over -Infinity. Bin 3 starts with -Infinity at position 24
        /// and gives -Infinity.
        /// </summary>
        [TestMethod]
        public void MinWithBinInputDoubleArrayReturnsThreeSpecificItems()
        {
            Channel actual = Numeric.Bin.MIN(
                new Channel(new Vector<double>(
                    new[]
                    {
                        double.PositiveInfinity, double.PositiveInfinity, double.PositiveInfinity, double.PositiveInfinity,
                        double.PositiveInfinity, double.PositiveInfinity, double.PositiveInfinity, double.PositiveInfinity,
                        double.PositiveInfinity, double.PositiveInfinity, double.PositiveInfinity, double.PositiveInfinity,
                        double.NaN, double.PositiveInfinity, double.PositiveInfinity, double.NegativeInfinity, 
                        0.1818241877d, 0.7524321861d, 0.4505932642d, 0.5596448504d,
                        0.2466354057d, 0.9552868734d, 0.4353770040d, 0.0315879030d, double.NegativeInfinity, 0.6723447519d,
                        0.9940761181d, 0.4719933206d, 0.9501617477d, 0.5206916971d, 0.1509544667d, 0.2827642514d,
                        0.0697202216d, 0.1512527615d, 0.6204374304d, 0.8280749406
                    })));
            Vector<double> expectedVector = new Vector<double>(new[] { double.PositiveInfinity, double.NaN, double.NegativeInfinity });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            // No epsilon is passed: every expected item is a special value, and
            // CompareDoubleVectors matches those by kind.
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector), true);
        }
        
        /// <summary>
        /// Over the whole channel, the NaN at position 12 decides the result even though -Infinity
        /// appears twice.
        /// </summary>
        [TestMethod]
        public void MinWithoutBinInputDoubleArrayReturnsOneSpecificItem()
        {
            Channel channel = new Channel(new Vector<double>(
                new[]
                {
                    double.PositiveInfinity, double.PositiveInfinity, double.PositiveInfinity, double.PositiveInfinity,
                    double.PositiveInfinity, double.PositiveInfinity, double.PositiveInfinity, double.PositiveInfinity,
                    double.PositiveInfinity, double.PositiveInfinity, double.PositiveInfinity, double.PositiveInfinity,
                    double.NaN, double.PositiveInfinity, double.PositiveInfinity, double.NegativeInfinity, 
                    0.1818241877d, 0.7524321861d, 0.4505932642d, 0.5596448504d,
                    0.2466354057d, 0.9552868734d, 0.4353770040d, 0.0315879030d, double.NegativeInfinity, 0.6723447519d,
                    0.9940761181d, 0.4719933206d, 0.9501617477d, 0.5206916971d, 0.1509544667d, 0.2827642514d,
                    0.0697202216d, 0.1512527615d, 0.6204374304d, 0.8280749406
                }));
            UninitializeBinContext();
            Channel actual = Numeric.Bin.MIN(channel);
            Vector<double> expectedVector = new Vector<double>(new[] { double.NaN });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector), true);
        }
        
        /// <summary>
        /// With bins 1, 2 and 5, slots 1 and 2 hold the minima of positions 0-11 and 12-23. Slots 3
        /// and 4 have no positions and are expected to be NaN, and slot 5 holds the minimum of
        /// positions 24-35, 0.0697202216.
        /// </summary>
        [TestMethod]
        public void MinWithAltBinInputDoubleArrayReturnsFiveItems()
        {
            // Must run before the MIN call; the channel itself does not depend on the layout.
            this.ChangeBinsToMissingOrdinalNums();
            Channel actual = Numeric.Bin.MIN(
                new Channel(new Vector<double>(
                    new[]
                    {
                        0.6291046948d, 0.5874179797d, 0.1471753592d, 0.4868486962d, 0.0667763589d, 0.3982525254d,
                        0.7983550747d, 0.3595002671d, 0.1818241877d, 0.7524321861d, 0.4505932642d, 0.5596448504d,
                        0.2466354057d, 0.9552868734d, 0.4353770040d, 0.0315879030d, 0.5924896258d, 0.6723447519d,
                        0.9940761181d, 0.4719933206d, 0.9501617477d, 0.5206916971d, 0.1509544667d, 0.2827642514d,
                        0.0697202216d, 0.1512527615d, 0.6204374304d, 0.8280749406, 0.2310797686, 0.7582269178,
                        0.1957820851, 0.2772885531, 0.9448978290, 0.0931782880, 0.8137111775, 0.2949367457
                    })));
            Vector<double> expectedVector = new Vector<double>(new[] { 0.066776359d, 0.031587903d, double.NaN, double.NaN, 0.069720222d });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }

        /// <summary>
        /// A plain double is passed as the input. With three bins of twelve, the single value fills
        /// none of them and the result is three NaN items. With bins cleared, the value comes back
        /// unchanged as one item.
        /// </summary>
        [TestMethod]
        public void MinInputChannelAsDouble()
        {
            const double inputChannel = -7.2d;
            Channel actual = Numeric.Bin.MIN(inputChannel);
            Channel expected = new Channel(new Vector<double>(new[] { double.NaN, double.NaN, double.NaN }));
            Assert.AreEqual(actual, expected);
            // Clearing the bins in the middle of the test changes the result of the very same
            // call, which shows that MIN reads the section at call time.
            UninitializeBinContext();
            actual = Numeric.Bin.MIN(inputChannel);
            expected = new Channel(new Vector<double>(new[] { -7.2d }));
            Assert.AreEqual(actual, expected);
        }

        #endregion
        
        #region MAX method UnitTests

        /// <summary>
        /// Mirror of the MIN null-channel case: a null input channel is expected to give null.
        /// </summary>
        [TestMethod]
        public void MaxNullInputChannelReturnsNull()
        {
            Channel inputChannel = null;
            Channel actual = Numeric.Bin.MAX(inputChannel);
            Channel expected = null;
            Assert.AreEqual(actual, expected);
        }
        
        /// <summary>
        /// A channel over a null vector is expected to give null. The check uses Channel's ==
        /// operator instead of Assert.AreEqual.
        /// </summary>
        [TestMethod]
        public void MaxNullInputVectorReturnsNull()
        {
            Channel inputChannel = new Channel((VectorBase)null);
            Channel actual = Numeric.Bin.MAX(inputChannel);
            Channel expected = null;
            Assert.AreEqual(true, actual == expected);
        }
        
        /// <summary>
        /// An empty vector is expected to give a channel equal to one wrapping that same empty
        /// vector.
        /// </summary>
        [TestMethod]
        public void MaxEmptyInputVectorReturnsEmptyOutputVector()
        {
            Vector<double> inputVector = new Vector<double>(new double[0]);
            Channel actual = Numeric.Bin.MAX(new Channel(inputVector));
            Channel expected = new Channel(inputVector);
            Assert.AreEqual(true, actual == expected);
        }
        
        /// <summary>
        /// Bin maxima of the integer data: 86 in positions 0-11, 94 in positions 12-23 and 88 in
        /// positions 24-35. As with MIN, the expected channel holds an int vector.
        /// </summary>
        [TestMethod]
        public void MaxWithBinInputIntArrayReturnsThreeItems()
        {
            Channel actual = Numeric.Bin.MAX(
                new Channel(new Vector<int>(
                    new[] {20, 37, 13, 81, 67, 24, 35, 78, 32, 57, 62, 86, 83, 91, 94, 73, 22, 46, 61, 74, 74, 39, 3, 31, 1, 46, 27, 46, 88, 45, 14, 13, 49, 27, 31, 52})));
            Channel expected = new Channel(new Vector<int>(new[] {86, 94, 88}));
            Assert.AreEqual(actual, expected);
        }
        
        [TestMethod]
        public void MaxWithoutBinInputIntArrayReturnsOneItem()
        {
            Channel channel = new Channel(new Vector<int>(
                new[] {20, 37, 13, 81, 67, 24, 35, 78, 32, 57, 62, 86, 83, 91, 94, 73, 22, 46, 61, 74, 74, 39, 3, 31, 1, 46, 27, 46, 88, 45, 14, 13, 49, 27, 31, 52}));
            // Without bins, the maximum of all 36 values is 94, which lies in bin 2.
            UninitializeBinContext();
            Channel actual = Numeric.Bin.MAX(channel);
            Channel expected = new Channel(new Vector<int>(new[] {94}));
            Assert.AreEqual(actual, expected);
        }
        
        /// <summary>
        /// Double maxima per bin are 0.7983550747, 0.9940761181 and 0.9448978290. They are compared
        /// with nine-decimal constants under Epsilon_06.
        /// </summary>
        [TestMethod]
        public void MaxWithBinInputDoubleArrayReturnsThreeItems()
        {
            Channel actual = Numeric.Bin.MAX(
                new Channel(new Vector<double>(
                    new[]
                    {
                        0.6291046948d, 0.5874179797d, 0.1471753592d, 0.4868486962d, 0.0667763589d, 0.3982525254d,
                        0.7983550747d, 0.3595002671d, 0.1818241877d, 0.7524321861d, 0.4505932642d, 0.5596448504d,
                        0.2466354057d, 0.9552868734d, 0.4353770040d, 0.0315879030d, 0.5924896258d, 0.6723447519d,
                        0.9940761181d, 0.4719933206d, 0.9501617477d, 0.5206916971d, 0.1509544667d, 0.2827642514d,
                        0.0697202216d, 0.1512527615d, 0.6204374304d, 0.8280749406d, 0.2310797686d, 0.7582269178d,
                        0.1957820851d, 0.2772885531d, 0.9448978290d, 0.0931782880d, 0.8137111775d, 0.2949367457d
                    })));
            Vector<double> expectedVector = new Vector<double>(new[] { 0.798355075d, 0.994076118d, 0.944897829 });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }
        
        /// <summary>
        /// The global maximum, 0.9940761181, is bin 2's value.
        /// </summary>
        [TestMethod]
        public void MaxWithoutBinInputDoubleArrayReturnsOneItem()
        {
            Channel channel = new Channel(new Vector<double>(
                new[]
                {
                    0.6291046948d, 0.5874179797d, 0.1471753592d, 0.4868486962d, 0.0667763589d, 0.3982525254d,
                    0.7983550747d, 0.3595002671d, 0.1818241877d, 0.7524321861d, 0.4505932642d, 0.5596448504d,
                    0.2466354057d, 0.9552868734d, 0.4353770040d, 0.0315879030d, 0.5924896258d, 0.6723447519d,
                    0.9940761181d, 0.4719933206d, 0.9501617477d, 0.5206916971d, 0.1509544667d, 0.2827642514d,
                    0.0697202216d, 0.1512527615d, 0.6204374304d, 0.8280749406d, 0.2310797686d, 0.7582269178d,
                    0.1957820851d, 0.2772885531d, 0.9448978290d, 0.0931782880d, 0.8137111775d, 0.2949367457d
                }));
            UninitializeBinContext();
            Channel actual = Numeric.Bin.MAX(channel);
            Vector<double> expectedVector = new Vector<double>(new[] { 0.994076118d });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }
        
        /// <summary>
        /// String input, parsed as doubles, must give the same three maxima as the double test.
        /// </summary>
        [TestMethod]
        public void MaxWithBinInputStringArrayReturnsThreeItems()
        {
            Channel actual = Numeric.Bin.MAX(
                new Channel(new Vector<string>(
                    new[]
                    {
                        "0.6291046948", "0.5874179797", "0.1471753592", "0.4868486962", "0.0667763589", "0.3982525254",
                        "0.7983550747", "0.3595002671", "0.1818241877", "0.7524321861", "0.4505932642", "0.5596448504",
                        "0.2466354057", "0.9552868734", "0.4353770040", "0.0315879030", "0.5924896258", "0.6723447519",
                        "0.9940761181", "0.4719933206", "0.9501617477", "0.5206916971", "0.1509544667", "0.2827642514",
                        "0.0697202216", "0.1512527615", "0.6204374304", "0.8280749406", "0.2310797686", "0.7582269178",
                        "0.1957820851", "0.2772885531", "0.9448978290", "0.0931782880", "0.8137111775", "0.2949367457"
                    })));
            Vector<double> expectedVector = new Vector<double>(new[] { 0.798355075d, 0.994076118d, 0.944897829 });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }

        /// <summary>
        /// Mirror image of the MIN special test. Bin 1 holds only -Infinity and gives -Infinity.
        /// Bin 2 mixes NaN at position 12 with ±Infinity and finite values and gives NaN. Bin 3
        /// contains +Infinity at position 24 and gives +Infinity.
        /// </summary>
        [TestMethod]
        public void MaxWithBinInputDoubleArrayReturnsThreeSpecificItems()
        {
            Channel actual = Numeric.Bin.MAX(
                new Channel(new Vector<double>(
                    new[]
                    {
                        double.NegativeInfinity, double.NegativeInfinity, double.NegativeInfinity, double.NegativeInfinity,
                        double.NegativeInfinity, double.NegativeInfinity, double.NegativeInfinity, double.NegativeInfinity,
                        double.NegativeInfinity, double.NegativeInfinity, double.NegativeInfinity, double.NegativeInfinity,
                        double.NaN, double.NegativeInfinity, double.PositiveInfinity, double.PositiveInfinity, 
                        0.1818241877d, 0.7524321861d, 0.4505932642d, 0.5596448504d,
                        0.2466354057d, 0.9552868734d, 0.4353770040d, 0.0315879030d, double.PositiveInfinity, 0.6723447519d,
                        0.9940761181d, 0.4719933206d, 0.9501617477d, 0.5206916971d, 0.1509544667d, 0.2827642514d,
                        0.0697202216d, 0.1512527615d, 0.6204374304d, 0.8280749406
                    })));
            Vector<double> expectedVector = new Vector<double>(new[] { double.NegativeInfinity, double.NaN, double.PositiveInfinity });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector), true);
        }
        
        /// <summary>
        /// NaN again decides the whole-channel maximum, despite three +Infinity entries at
        /// positions 14, 15 and 24.
        /// </summary>
        [TestMethod]
        public void MaxWithoutBinInputDoubleArrayReturnsOneSpecificItem()
        {
            Channel channel = new Channel(new Vector<double>(
                new[]
                {
                    double.NegativeInfinity, double.NegativeInfinity, double.NegativeInfinity, double.NegativeInfinity,
                    double.NegativeInfinity, double.NegativeInfinity, double.NegativeInfinity, double.NegativeInfinity,
                    double.NegativeInfinity, double.NegativeInfinity, double.NegativeInfinity, double.NegativeInfinity,
                    double.NaN, double.NegativeInfinity, double.PositiveInfinity, double.PositiveInfinity, 
                    0.1818241877d, 0.7524321861d, 0.4505932642d, 0.5596448504d,
                    0.2466354057d, 0.9552868734d, 0.4353770040d, 0.0315879030d, double.PositiveInfinity, 0.6723447519d,
                    0.9940761181d, 0.4719933206d, 0.9501617477d, 0.5206916971d, 0.1509544667d, 0.2827642514d,
                    0.0697202216d, 0.1512527615d, 0.6204374304d, 0.8280749406
                }));
            UninitializeBinContext();
            Channel actual = Numeric.Bin.MAX(channel);
            Vector<double> expectedVector = new Vector<double>(new[] { double.NaN });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector), true);
        }
        
        /// <summary>
        /// Bins 1, 2 and 5 give maxima 0.7983550747 and 0.9940761181, NaN for the two bin numbers
        /// that have no positions, and 0.9448978290 in slot 5.
        /// </summary>
        [TestMethod]
        public void MaxWithAltBinInputDoubleArrayReturnsFiveItems()
        {
            this.ChangeBinsToMissingOrdinalNums();
            Channel actual = Numeric.Bin.MAX(
                new Channel(new Vector<double>(
                    new[]
                    {
                        0.6291046948d, 0.5874179797d, 0.1471753592d, 0.4868486962d, 0.0667763589d, 0.3982525254d,
                        0.7983550747d, 0.3595002671d, 0.1818241877d, 0.7524321861d, 0.4505932642d, 0.5596448504d,
                        0.2466354057d, 0.9552868734d, 0.4353770040d, 0.0315879030d, 0.5924896258d, 0.6723447519d,
                        0.9940761181d, 0.4719933206d, 0.9501617477d, 0.5206916971d, 0.1509544667d, 0.2827642514d,
                        0.0697202216d, 0.1512527615d, 0.6204374304d, 0.8280749406, 0.2310797686, 0.7582269178,
                        0.1957820851, 0.2772885531, 0.9448978290, 0.0931782880, 0.8137111775, 0.2949367457
                    })));
            Vector<double> expectedVector = new Vector<double>(new[] { 0.798355075d, 0.994076118d, double.NaN, double.NaN, 0.944897829 });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }

        /// <summary>
        /// A single double input gives three NaN items with bins and the value itself, 5.3, without
        /// bins. This is the same pattern as MIN.
        /// </summary>
        [TestMethod]
        public void MaxInputChannelAsDouble()
        {
            const double inputChannel = 5.3d;
            Channel actual = Numeric.Bin.MAX(inputChannel);
            Channel expected = new Channel(new Vector<double>(new[] { double.NaN, double.NaN, double.NaN }));
            Assert.AreEqual(actual, expected);
            UninitializeBinContext();
            actual = Numeric.Bin.MAX(inputChannel);
            expected = new Channel(new Vector<double>(new[] { 5.3d }));
            Assert.AreEqual(actual, expected);
        }

        #endregion
        
        #region DELTA method UnitTests

        /// <summary>
        /// A null input channel is expected to give null.
        /// </summary>
        [TestMethod]
        public void DeltaNullInputChannelReturnsNull()
        {
            Channel inputChannel = null;
            Channel actual = Numeric.Bin.DELTA(inputChannel);
            Channel expected = null;
            Assert.AreEqual(actual, expected);
        }
        
        /// <summary>
        /// A channel over a null vector is expected to give null.
        /// </summary>
        [TestMethod]
        public void DeltaNullInputVectorReturnsNull()
        {
            Channel inputChannel = new Channel((VectorBase)null);
            Channel actual = Numeric.Bin.DELTA(inputChannel);
            Channel expected = null;
            Assert.AreEqual(actual, expected);
        }
        
        /// <summary>
        /// An empty vector is expected to give a channel equal to one wrapping the same empty
        /// vector.
        /// </summary>
        [TestMethod]
        public void DeltaEmptyInputVectorReturnsEmptyOutputVector()
        {
            Vector<double> inputVector = new Vector<double>(new double[0]);
            Channel actual = Numeric.Bin.DELTA(new Channel(inputVector));
            Channel expected = new Channel(inputVector);
            Assert.AreEqual(true, actual == expected);
        }
        
        /// <summary>
        /// DELTA is the last value of each bin minus its first: 10903 - 6845 = 4058, 16358 - 11196
        /// = 5162 and 21331 - 16745 = 4586. These values rise steadily, so the special-value test
        /// further down is what tells last-minus-first apart from maximum-minus-minimum.
        /// </summary>
        [TestMethod]
        public void DeltaWithBinInputIntArrayReturnsThreeItems()
        {
            Channel actual = Numeric.Bin.DELTA(
                new Channel(new Vector<int>(
                    new[]
                    {
                        6845, 7269, 7691, 8154, 8537, 8891, 9215, 9528, 9875, 10179, 10554, 10903, 11196, 11626, 12012,
                        12456, 12979, 13516, 14201, 15233, 15565, 15730, 15934, 16358, 16745, 17211, 17616, 17928, 18394,
                        18802, 19287, 19699, 20011, 20481, 20905, 21331
                    })));
            // Integer input is expected back as a double vector, unlike MIN and MAX.
            Channel expected = new Channel(new Vector<double>(new[] { 4058d, 5162d, 4586d }));
            Assert.AreEqual(actual, expected);
        }
        
        [TestMethod]
        public void DeltaWithoutBinInputIntArrayReturnsOneItem()
        {
            Channel channel = new Channel(new Vector<int>(
                new[]
                {
                    6845, 7269, 7691, 8154, 8537, 8891, 9215, 9528, 9875, 10179, 10554, 10903, 11196, 11626, 12012,
                    12456, 12979, 13516, 14201, 15233, 15565, 15730, 15934, 16358, 16745, 17211, 17616, 17928, 18394,
                    18802, 19287, 19699, 20011, 20481, 20905, 21331
                }));
            // Over the whole channel, the delta is 21331 - 6845 = 14486.
            UninitializeBinContext();
            Channel actual = Numeric.Bin.DELTA(channel);
            Channel expected = new Channel(new Vector<double>(new[] { 14486d }));
            Assert.AreEqual(actual, expected);
        }
        
        /// <summary>
        /// Double version: 10903.3 - 6845.06 = 4058.24, 16358.2 - 11196.2 = 5162 and 21331.6 -
        /// 16745 = 4586.6.
        /// </summary>
        [TestMethod]
        public void DeltaWithBinInputDoubleArrayReturnsThreeItems()
        {
            Channel actual = Numeric.Bin.DELTA(
                new Channel(new Vector<double>(
                    new[]
                    {
                        6845.06, 7269.25, 7691.14, 8154.51, 8537.82, 8891.35, 9215.69, 9528.27, 9875.02, 10179.4,
                        10554.5, 10903.3, 11196.2, 11626.9, 12012.9, 12456.5, 12979.4, 13516, 14201, 15233.1, 15565.9,
                        15730.4, 15934.5, 16358.2, 16745, 17211.2, 17616.8, 17928, 18394.1, 18802.6, 19287.3, 19699.8,
                        20011.3, 20481, 20905.1, 21331.6
                    })));
            Vector<double> expectedVector = new Vector<double>(new[] { 4058.24d, 5162, 4586.6 });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }
        
        [TestMethod]
        public void DeltaWithoutBinInputDoubleArrayReturnsOneItem()
        {
            Channel channel = new Channel(new Vector<double>(
                new[]
                {
                    6845.06, 7269.25, 7691.14, 8154.51, 8537.82, 8891.35, 9215.69, 9528.27, 9875.02, 10179.4,
                    10554.5, 10903.3, 11196.2, 11626.9, 12012.9, 12456.5, 12979.4, 13516, 14201, 15233.1, 15565.9,
                    15730.4, 15934.5, 16358.2, 16745, 17211.2, 17616.8, 17928, 18394.1, 18802.6, 19287.3, 19699.8,
                    20011.3, 20481, 20905.1, 21331.6
                }));
            // Whole-channel delta: 21331.6 - 6845.06 = 14486.54.
            UninitializeBinContext();
            Channel actual = Numeric.Bin.DELTA(channel);
            Vector<double> expectedVector = new Vector<double>(new[] { 14486.54d });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }
        
        /// <summary>
        /// Every string except the first has a leading space. The test expects these to parse like
        /// plain numbers and give the same deltas as the double input.
        /// </summary>
        [TestMethod]
        public void DeltaWithBinInputStringArrayReturnThreeItems()
        {
            Channel actual = Numeric.Bin.DELTA(
                new Channel(new Vector<string>(
                    new[]
                    {
                        "6845.06", " 7269.25", " 7691.14", " 8154.51", " 8537.82", " 8891.35", " 9215.69",
                        " 9528.27", " 9875.02", " 10179.4", " 10554.5", " 10903.3", " 11196.2", " 11626.9", " 12012.9",
                        " 12456.5", " 12979.4", " 13516", " 14201", " 15233.1", " 15565.9", " 15730.4", " 15934.5",
                        " 16358.2", " 16745", " 17211.2", " 17616.8", " 17928", " 18394.1", " 18802.6", " 19287.3",
                        " 19699.8", " 20011.3", " 20481", " 20905.1", " 21331.6"
                    })));
            Vector<double> expectedVector = new Vector<double>(new[] { 4058.24d, 5162, 4586.6 });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }
        
        /// <summary>
        /// Sixteen two-element bins run every (first, last) pair through last minus first under
        /// IEEE rules. Any NaN gives NaN, and equal infinities give NaN (bins 6 and 11). Bin 7
        /// gives +Infinity - (-Infinity) = +Infinity, bin 14 gives 3 - (+Infinity) = -Infinity, and
        /// bin 16 gives 3 - 2 = 1.
        /// </summary>
        [TestMethod]
        public void DeltaWithBinInputDoubleArrayReturnsAllPairsSpecificItems()
        {
            Channel channel = new Channel(new Vector<double>(
                new[]
                {
                    double.NaN, double.NaN, double.PositiveInfinity, double.NaN, double.NegativeInfinity,
                    double.NaN, 2.0d, double.NaN, double.NaN, double.PositiveInfinity,
                    double.PositiveInfinity, double.PositiveInfinity, double.NegativeInfinity,
                    double.PositiveInfinity, 2.0d, double.PositiveInfinity, double.NaN, 
                    double.NegativeInfinity, double.PositiveInfinity, double.NegativeInfinity,
                    double.NegativeInfinity, double.NegativeInfinity, 2.0d, double.NegativeInfinity, double.NaN,
                    3.0d, double.PositiveInfinity,
                    3.0d, double.NegativeInfinity, 3.0d, 2.0d, 3.0d
                }));
            // The control vector is swapped after the channel is built; what counts is that the
            // swap happens before DELTA runs.
            this.ChangeBinsFrom1To16();
            Channel actual = Numeric.Bin.DELTA(channel);
            Vector<double> expectedVector = new Vector<double>(new[]
            {
                double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.PositiveInfinity,
                double.PositiveInfinity, double.NaN, double.NegativeInfinity, double.NaN, double.NegativeInfinity,
                double.NaN, double.NegativeInfinity, double.PositiveInfinity, 1.0d
            });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector), true);
        }
        
        /// <summary>
        /// Bins 1, 2 and 5 give deltas 4058.24 and 5162, then NaN for bin numbers 3 and 4, then
        /// 21331.6 - 16745 = 4586.6 in slot 5.
        /// </summary>
        [TestMethod]
        public void DeltaWithAltBinInputDoubleArrayReturnsFiveItems()
        {
            this.ChangeBinsToMissingOrdinalNums();
            Channel actual = Numeric.Bin.DELTA(
                new Channel(new Vector<double>(
                    new[]
                    {
                        6845.06, 7269.25, 7691.14, 8154.51, 8537.82, 8891.35, 9215.69, 9528.27, 9875.02, 10179.4,
                        10554.5, 10903.3, 11196.2, 11626.9, 12012.9, 12456.5, 12979.4, 13516, 14201, 15233.1, 15565.9,
                        15730.4, 15934.5, 16358.2, 16745, 17211.2, 17616.8, 17928, 18394.1, 18802.6, 19287.3, 19699.8,
                        20011.3, 20481, 20905.1, 21331.6
                    })));
            Vector<double> expectedVector = new Vector<double>(new[] { 4058.24d, 5162d, double.NaN, double.NaN, 4586.6 });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }

        /// <summary>
        /// A single value gives three NaN items with bins. Without bins the delta is 5.3 - 5.3,
        /// expected as one zero, because new double[1] holds a single 0.0.
        /// </summary>
        [TestMethod]
        public void DeltaInputChannelAsDouble()
        {
            Channel actual = Numeric.Bin.DELTA(0.3d);
            Channel expected = new Channel(new Vector<double>(new[] { double.NaN, double.NaN, double.NaN }));
            Assert.AreEqual(actual, expected);
            UninitializeBinContext();
            actual = Numeric.Bin.DELTA(5.3d);
            expected = new Channel(new Vector<double>(new double[1]));
            Assert.AreEqual(actual, expected);
        }

        #endregion

        #region AVG method UnitTests

        /// <summary>
        /// The cast selects the Channel overload for the null literal. A null channel is expected
        /// to give null.
        /// </summary>
        [TestMethod]
        public void AvgWithoutWeightsNullInputChannelReturnsNull()
        {
            Channel actual = Numeric.Bin.AVG((Channel)null);
            Channel expected = null;
            Assert.AreEqual(true, actual == expected);
        }
        
        /// <summary>
        /// A channel over a null vector is expected to give null as well.
        /// </summary>
        [TestMethod]
        public void AvgWithoutWeightsNullInputVectorReturnsNull()
        {
            Channel actual = Numeric.Bin.AVG(new Channel((VectorBase)null));
            Channel expected = null;
            Assert.AreEqual(true, actual == expected);
        }
        
        /// <summary>
        /// Unweighted AVG of an empty vector gives back an equal empty channel, whereas the
        /// weighted form further down gives NaN items.
        /// </summary>
        [TestMethod]
        public void AvgWithoutWeightsEmptyInputVectorReturnsEmptyOutputVector()
        {
            Vector<double> inputVector = new Vector<double>(new double[0]);
            Channel actual = Numeric.Bin.AVG(new Channel(inputVector));
            Channel expected = new Channel(inputVector);
            Assert.AreEqual(true, actual == expected);
        }

        /// <summary>
        /// Bin means of the integer data come back as doubles: 107641 / 12 = 8970.0833…, 166806 /
        /// 12 = 13900.5 and 228410 / 12 = 19034.1666….
        /// </summary>
        [TestMethod]
        public void AvgWithoutWeightsWithBinInputIntArrayReturnsThreeDoubleItems()
        {
            Channel actual = Numeric.Bin.AVG(
                new Channel(new Vector<int>(
                    new[]
                    {
                        6845, 7269, 7691, 8154, 8537, 8891, 9215, 9528, 9875, 10179, 10554, 10903, 11196, 11626, 12012,
                        12456, 12979, 13516, 14201, 15233, 15565, 15730, 15934, 16358, 16745, 17211, 17616, 17928, 18394,
                        18802, 19287, 19699, 20011, 20481, 20905, 21331
                    })));
            Vector<double> expectedVector = new Vector<double>(new[] { 8970.08333333, 13900.5, 19034.16666667 });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }
        
        [TestMethod]
        public void AvgWithoutWeightsWithoutBinInputIntArrayReturnsOneDoubleItem()
        {
            Channel channel = new Channel(new Vector<int>(
                new[]
                {
                    6845, 7269, 7691, 8154, 8537, 8891, 9215, 9528, 9875, 10179, 10554, 10903, 11196, 11626, 12012,
                    12456, 12979, 13516, 14201, 15233, 15565, 15730, 15934, 16358, 16745, 17211, 17616, 17928, 18394,
                    18802, 19287, 19699, 20011, 20481, 20905, 21331
                }));
            // The whole-channel mean is 502857 / 36 = 13968.25. The numerator is the sum of the
            // three bin totals.
            UninitializeBinContext();
            Channel actual = Numeric.Bin.AVG(channel);
            Vector<double> expectedVector = new Vector<double>(new[] { 13968.25d });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }
        
        /// <summary>
        /// The same data with decimals: bin totals 107645.31, 166811 and 228413.8, each divided by
        /// 12.
        /// </summary>
        [TestMethod]
        public void AvgWithoutWeightsWithBinInputDoubleArrayReturnsThreeDoubleItems()
        {
            Channel actual = Numeric.Bin.AVG(
                new Channel(new Vector<double>(
                    new[]
                    {
                        6845.06, 7269.25, 7691.14, 8154.51, 8537.82, 8891.35, 9215.69, 9528.27, 9875.02, 10179.4,
                        10554.5, 10903.3, 11196.2, 11626.9, 12012.9, 12456.5, 12979.4, 13516, 14201, 15233.1, 15565.9,
                        15730.4, 15934.5, 16358.2, 16745, 17211.2, 17616.8, 17928, 18394.1, 18802.6, 19287.3, 19699.8,
                        20011.3, 20481, 20905.1, 21331.6
                    })));
            Vector<double> expectedVector = new Vector<double>(new[] { 8970.4425d, 13900.91666667, 19034.48333333 });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }
        
        [TestMethod]
        public void AvgWithoutWeightsWithoutBinInputDoubleArrayReturnOneDoubleItem()
        {
            Channel channel = new Channel(new Vector<double>(
                new[]
                {
                    6845.06, 7269.25, 7691.14, 8154.51, 8537.82, 8891.35, 9215.69, 9528.27, 9875.02, 10179.4,
                    10554.5, 10903.3, 11196.2, 11626.9, 12012.9, 12456.5, 12979.4, 13516, 14201, 15233.1, 15565.9,
                    15730.4, 15934.5, 16358.2, 16745, 17211.2, 17616.8, 17928, 18394.1, 18802.6, 19287.3, 19699.8,
                    20011.3, 20481, 20905.1, 21331.6
                }));
            // Whole-channel mean: (107645.31 + 166811 + 228413.8) / 36 = 502870.11 / 36 =
            // 13968.6141….
            UninitializeBinContext();
            Channel actual = Numeric.Bin.AVG(channel);
            Vector<double> expectedVector = new Vector<double>(new[] { 13968.61416667d });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }
        
        /// <summary>
        /// Strings without padding, parsed as doubles, must give the same means as the double
        /// input.
        /// </summary>
        [TestMethod]
        public void AvgWithoutWeightsWithBinInputStringArrayReturnsThreeDoubleItems()
        {
            Channel actual = Numeric.Bin.AVG(
                new Channel(new Vector<string>(
                    new[]
                    {
                        "6845.06", "7269.25", "7691.14", "8154.51", "8537.82", "8891.35", "9215.69", "9528.27", "9875.02",
                        "10179.4", "10554.5", "10903.3", "11196.2", "11626.9", "12012.9", "12456.5", "12979.4", "13516",
                        "14201", "15233.1", "15565.9", "15730.4", "15934.5", "16358.2", "16745", "17211.2", "17616.8",
                        "17928", "18394.1", "18802.6", "19287.3", "19699.8", "20011.3", "20481", "20905.1", "21331.6"
                    })));
            Vector<double> expectedVector = new Vector<double>(new[] { 8970.4425d, 13900.91666667, 19034.48333333 });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }

        /// <summary>
        /// The mean of each two-element bin follows IEEE addition. Bins 6 and 8 (+Infinity with
        /// +Infinity, or with 2) give +Infinity, bin 7 (-Infinity with +Infinity) gives NaN, and
        /// the last bin gives (2 + 3) / 2 = 2.5. The table differs from DELTA's exactly where
        /// adding and subtracting infinities disagree.
        /// </summary>
        [TestMethod]
        public void AvgWithoutWeightsWithBinInputDoubleArrayReturnsAllPairsSpecificItems()
        {
            Channel channel = new Channel(new Vector<double>(
                new[]
                {
                    double.NaN, double.NaN, double.PositiveInfinity, double.NaN, double.NegativeInfinity,
                    double.NaN, 2.0d, double.NaN, double.NaN, double.PositiveInfinity,
                    double.PositiveInfinity, double.PositiveInfinity, double.NegativeInfinity,
                    double.PositiveInfinity, 2.0d, double.PositiveInfinity, double.NaN, 
                    double.NegativeInfinity, double.PositiveInfinity, double.NegativeInfinity,
                    double.NegativeInfinity, double.NegativeInfinity, 2.0d, double.NegativeInfinity, double.NaN,
                    3.0d, double.PositiveInfinity,
                    3.0d, double.NegativeInfinity, 3.0d, 2.0d, 3.0d
                }));
            this.ChangeBinsFrom1To16();
            Channel actual = Numeric.Bin.AVG(channel);
            Vector<double> expectedVector = new Vector<double>(new[]
            {
                double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.PositiveInfinity, 
                double.NaN, double.PositiveInfinity, double.NaN, double.NaN, double.NegativeInfinity, 
                double.NegativeInfinity, double.NaN, double.PositiveInfinity, double.NegativeInfinity, 2.5
            });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector), true);
        }
        
        /// <summary>
        /// Bins 1, 2 and 5 give means 8970.4425 and 13900.9166…, NaN for bin numbers 3 and 4, and
        /// 19034.4833… in slot 5.
        /// </summary>
        [TestMethod]
        public void AvgWithoutWeightsWithAltBinInputDoubleArrayReturnsFiveItems()
        {            
            this.ChangeBinsToMissingOrdinalNums();
            Channel actual = Numeric.Bin.AVG(
                new Channel(new Vector<double>(
                    new[]
                    {
                        6845.06, 7269.25, 7691.14, 8154.51, 8537.82, 8891.35, 9215.69, 9528.27, 9875.02, 10179.4,
                        10554.5, 10903.3, 11196.2, 11626.9, 12012.9, 12456.5, 12979.4, 13516, 14201, 15233.1, 15565.9,
                        15730.4, 15934.5, 16358.2, 16745, 17211.2, 17616.8, 17928, 18394.1, 18802.6, 19287.3, 19699.8,
                        20011.3, 20481, 20905.1, 21331.6
                    })));
            Vector<double> expectedVector = new Vector<double>(new[] { 8970.4425d, 13900.91666667, double.NaN, double.NaN, 19034.48333333 });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }
        
        /// <summary>
        /// A single value gives three NaN items with bins and comes back as 4.6 without bins.
        /// </summary>
        [TestMethod]
        public void AvgWithoutWeightsInputChannelAsDouble()
        {
            Channel actual = Numeric.Bin.AVG(4.6d);
            Channel expected = new Channel(new Vector<double>(new[] { double.NaN, double.NaN, double.NaN }));
            Assert.AreEqual(expected, actual);
            UninitializeBinContext();
            actual = Numeric.Bin.AVG(4.6d);
            expected = new Channel(new Vector<double>(new[] { 4.6d }));
            Assert.AreEqual(actual, expected);
        }

        /// <summary>
        /// Weighted overload: a null input channel gives null even when the weights channel is
        /// valid and empty.
        /// </summary>
        [TestMethod]
        public void AvgWithWeightsNullInputChannelReturnsNull()
        {
            Channel inputChannel = null;
            Channel weights = new Channel(new Vector<double>(new double[] {}));
            Channel actual = Numeric.Bin.AVG(inputChannel, weights);
            Channel expected = null;
            Assert.AreEqual(actual, expected);
        }

        /// <summary>
        /// A null weights channel also makes the weighted AVG return null. INTEG with a base
        /// instead treats null weights as no weights (see
        /// IntegWithBaseWithAltBinNullWeightsArrayReturnsThreeItems).
        /// </summary>
        [TestMethod]
        public void AvgWithWeightsNullWeightsChannelReturnsNull()
        {
            Channel inputChannel = new Channel(new Vector<double>(new double[] { }));
            Channel weights = null;
            Channel actual = Numeric.Bin.AVG(inputChannel, weights);
            Channel expected = null;
            Assert.AreEqual(actual, expected);
        }

        /// <summary>
        /// The cast to Vector&lt;double&gt; picks the typed Channel constructor. A value channel
        /// without a vector is expected to give null.
        /// </summary>
        [TestMethod]
        public void AvgWithWeightsNullInputVectorReturnsNull()
        {
            Channel inputChannel = new Channel((Vector<double>) null);
            Channel weights = new Channel(new Vector<double>(new double[] {}));
            Channel actual = Numeric.Bin.AVG(inputChannel, weights);
            Channel expected = null;
            Assert.AreEqual(actual, expected);
        }

        /// <summary>
        /// A weights channel without a vector also gives null for AVG.
        /// </summary>
        [TestMethod]
        public void AvgWithWeightsNullWeightsVectorReturnsNull()
        {
            Channel inputChannel = new Channel(new Vector<double>(new double[] { }));
            Channel weights = new Channel((Vector<double>)null);
            Channel actual = Numeric.Bin.AVG(inputChannel, weights);
            Channel expected = null;
            Assert.AreEqual(actual, expected);
        }

        /// <summary>
        /// Empty values with a one-element weight: unlike the unweighted AVG, which returns the
        /// empty channel, the weighted form is expected to return one NaN per bin.
        /// </summary>
        [TestMethod]
        public void AvgWithWeightsEmptyInputVectorReturnsNaNOutputVector()
        {
            Channel inputChannel = new Channel(new Vector<double>(new double[] {}));
            Channel weights = new Channel(new Vector<double>(new double[] {0.1d}));
            Channel actual = Numeric.Bin.AVG(inputChannel, weights);
            Assert.AreEqual(new Channel(new[] { double.NaN, double.NaN, double.NaN }), actual);
        }

        /// <summary>
        /// An empty weights vector gives the unweighted bin means 8970.4425, 13900.9166… and
        /// 19034.4833…, so every weight counts as 1.
        /// </summary>
        [TestMethod]
        public void AvgWithWeightsEmptyWeightsVectorCreatesWeightsAllOnesReturnsThreeDoubleItems()
        {
            Channel channel = new Channel(new Vector<double>(
                new[]
                {
                    6845.06, 7269.25, 7691.14, 8154.51, 8537.82, 8891.35, 9215.69, 9528.27, 9875.02, 10179.4,
                    10554.5, 10903.3, 11196.2, 11626.9, 12012.9, 12456.5, 12979.4, 13516, 14201, 15233.1, 15565.9,
                    15730.4, 15934.5, 16358.2, 16745, 17211.2, 17616.8, 17928, 18394.1, 18802.6, 19287.3, 19699.8,
                    20011.3, 20481, 20905.1, 21331.6
                }));
            Channel emptyWeightsVector = new Channel(new Vector<double>(new double[] {}));
            Channel actual = Numeric.Bin.AVG(channel, emptyWeightsVector);
            Vector<double> expectedVector = new Vector<double>(new[] { 8970.4425d, 13900.91666667, 19034.48333333 });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }

        /// <summary>
        /// The scalar weight 2.173 scales the numerator and the denominator of each weighted mean
        /// alike, so the plain means are expected.
        /// </summary>
        [TestMethod]
        public void AvgWithWeightsScalarWeightReturnsThreeDoubleItems()
        {
            Channel actual = Numeric.Bin.AVG(
                new Channel(new Vector<double>(
                    new[]
                    {
                        6845.06, 7269.25, 7691.14, 8154.51, 8537.82, 8891.35, 9215.69, 9528.27, 9875.02, 10179.4,
                        10554.5, 10903.3, 11196.2, 11626.9, 12012.9, 12456.5, 12979.4, 13516, 14201, 15233.1, 15565.9,
                        15730.4, 15934.5, 16358.2, 16745, 17211.2, 17616.8, 17928, 18394.1, 18802.6, 19287.3, 19699.8,
                        20011.3, 20481, 20905.1, 21331.6
                    })),
                2.173d);
            Vector<double> expectedVector = new Vector<double>(new[] { 8970.4425d, 13900.91666667, 19034.48333333 });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }

        /// <summary>
        /// The 30 weights are shorter than the 36 values and are expected to be extended with their
        /// last value, 60. Bin 1: Σ(30000+1000k)(11+k) for k = 0..11 is 7,172,000 over a weight sum
        /// of 198, giving 36222.22. Bin 2: 16,544,000 / 462 = 35809.52. Bin 3: weights 55..60 then
        /// six 60s give 25,090,000 / 705 = 35588.65.
        /// </summary>
        [TestMethod]
        public void AvgWithWeightsPartialIntWeightsVectorReturnsThreeDoubleItems()
        {
            Channel channel = new Channel(new Vector<int>(
                new[]
                {
                    30000, 31000, 32000, 33000, 34000, 35000, 36000, 37000, 38000, 39000, 40000, 41000, 30000, 31000,
                    32000, 33000, 34000, 35000, 36000, 37000, 38000, 39000, 40000, 41000, 30000, 31000, 32000, 33000,
                    34000, 35000, 36000, 37000, 38000, 39000, 40000, 41000
                }));
            Channel partialIntWeightsVector = new Channel(new Vector<int>(
                new[]
                {
                    11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 43, 44, 55,
                    56, 57, 58, 59, 60
                }));
            Channel actual = Numeric.Bin.AVG(channel, partialIntWeightsVector);
            Vector<double> expectedVector = new Vector<double>(new[] { 36222.2222222, 35809.5238095, 35588.6524823 });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }

        /// <summary>
        /// Whole channel: (7,172,000 + 16,544,000 + 25,090,000) / (198 + 462 + 705) = 48,806,000 /
        /// 1365 = 35755.31, using the same extended weights.
        /// </summary>
        [TestMethod]
        public void AvgWithWeightsWithoutBinsPartialIntWeightsVectorReturnsThreeDoubleItems()
        {
            Channel channel = new Channel(new Vector<int>(
                new[]
                {
                    30000, 31000, 32000, 33000, 34000, 35000, 36000, 37000, 38000, 39000, 40000, 41000, 30000, 31000,
                    32000, 33000, 34000, 35000, 36000, 37000, 38000, 39000, 40000, 41000, 30000, 31000, 32000, 33000,
                    34000, 35000, 36000, 37000, 38000, 39000, 40000, 41000
                }));
            Channel partialIntWeightsVector = new Channel(new Vector<int>(
                new[]
                {
                    11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 43, 44, 55,
                    56, 57, 58, 59, 60
                }));
            UninitializeBinContext();
            Channel actual = Numeric.Bin.AVG(channel, partialIntWeightsVector);
            Vector<double> expectedVector = new Vector<double>(new[] { 35755.31135531d });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }
        
        /// <summary>
        /// The weights are constant within each bin (3, 2 and 1.5), so each weighted mean equals
        /// the plain mean.
        /// </summary>
        [TestMethod]
        public void AvgWithWeightsFullWeightsVectorReturnsThreeDoubleItems()
        {
            Channel actual = Numeric.Bin.AVG(
                new Channel(new Vector<double>(
                    new[]
                    {
                        6845.06, 7269.25, 7691.14, 8154.51, 8537.82, 8891.35, 9215.69, 9528.27, 9875.02, 10179.4,
                        10554.5, 10903.3, 11196.2, 11626.9, 12012.9, 12456.5, 12979.4, 13516, 14201, 15233.1, 15565.9,
                        15730.4, 15934.5, 16358.2, 16745, 17211.2, 17616.8, 17928, 18394.1, 18802.6, 19287.3, 19699.8,
                        20011.3, 20481, 20905.1, 21331.6
                    })),
                new Channel(new Vector<double>(
                    new[]
                    {
                        3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 1.5, 1.5, 1.5, 1.5,
                        1.5, 1.5, 1.5, 1.5, 1.5, 1.5, 1.5, 1.5
                    })));
            Vector<double> expectedVector = new Vector<double>(new[] { 8970.4425d, 13900.91666667, 19034.48333333 });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }
        
        /// <summary>
        /// There are 23 weights: twelve 3s and eleven 2s. Extending with the last value, 2, keeps
        /// bin 2 constant and makes bin 3 all 2s, so the plain means are expected again.
        /// </summary>
        [TestMethod]
        public void AvgWithWeightsPartialWeightsVectorReturnsThreeDoubleItems()
        {
            Channel actual = Numeric.Bin.AVG(
                new Channel(new Vector<double>(
                    new[]
                    {
                        6845.06, 7269.25, 7691.14, 8154.51, 8537.82, 8891.35, 9215.69, 9528.27, 9875.02, 10179.4,
                        10554.5, 10903.3, 11196.2, 11626.9, 12012.9, 12456.5, 12979.4, 13516, 14201, 15233.1, 15565.9,
                        15730.4, 15934.5, 16358.2, 16745, 17211.2, 17616.8, 17928, 18394.1, 18802.6, 19287.3, 19699.8,
                        20011.3, 20481, 20905.1, 21331.6
                    })),
                new Channel(new Vector<double>(
                    new double[]
                    {
                        3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2
                    })));
            Vector<double> expectedVector = new Vector<double>(new[] { 8970.4425d, 13900.91666667, 19034.48333333 });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }
        
        /// <summary>
        /// A scalar value with a scalar weight gives three NaN items with bins. After the bins are
        /// cleared, the one-argument AVG(4.6) is called and returns 4.6, so the unbinned half uses
        /// no weight.
        /// </summary>
        [TestMethod]
        public void AvgWithWeightsInputChannelsAsDoubles()
        {
            Channel actual = Numeric.Bin.AVG(4.6d, 3.2d);
            Assert.AreEqual(new Channel(new Vector<double>(new[] { double.NaN, double.NaN, double.NaN })), actual);
            UninitializeBinContext();
            actual = Numeric.Bin.AVG(4.6d);
            Assert.AreEqual(new Channel(new Vector<double>(new[] { 4.6d })), actual);
        }

        #endregion

        #region INTEG method UnitTests

        /// <summary>
        /// A double second argument is a base here: the tests below expect INTEG(channel, b) to be
        /// each bin sum divided by b. A null channel gives null.
        /// </summary>
        [TestMethod]
        public void IntegWithoutWeightsNullInputChannelReturnsNull()
        {
            Channel actual = Numeric.Bin.INTEG((Channel)null, 1d);
            Channel expected = null;
            Assert.AreEqual(actual, expected);
        }
        
        /// <summary>
        /// A channel over a null vector gives null.
        /// </summary>
        [TestMethod]
        public void IntegWithoutWeightsNullInputVectorReturnsNull()
        {
            Channel actual = Numeric.Bin.INTEG(new Channel((VectorBase)null), 1d);
            Channel expected = null;
            Assert.AreEqual(true, actual == expected);
        }
        
        /// <summary>
        /// An empty vector gives back an equal empty channel, as for the unweighted AVG.
        /// </summary>
        [TestMethod]
        public void IntegWithoutWeightsEmptyInputVectorReturnsEmptyOutputVector()
        {
            Vector<double> inputVector = new Vector<double>(new double[0]);
            Channel actual = Numeric.Bin.INTEG(new Channel(inputVector), 1d);
            Channel expected = new Channel(inputVector);
            Assert.AreEqual(true, actual == expected);
        }
        
        /// <summary>
        /// With base 1, INTEG is the bin sum: 20 + 37 + … + 86 = 592, then 691 and 439. The
        /// expected channel holds doubles.
        /// </summary>
        [TestMethod]
        public void IntegWithoutWeightsWithBinInputIntArrayReturnsThreeItems()
        {
            Channel actual = Numeric.Bin.INTEG(
                new Channel(new Vector<int>(
                    new[] { 20, 37, 13, 81, 67, 24, 35, 78, 32, 57, 62, 86, 83, 91, 94, 73, 22, 46, 61, 74, 74, 39, 3, 31, 1, 46, 27, 46, 88, 45, 14, 13, 49, 27, 31, 52 })),
                1d);
            Channel expected = new Channel(new Vector<double>(new[] { 592d, 691d, 439d }));
            Assert.AreEqual(actual, expected);
        }

        /// <summary>
        /// Unbinned sum: 592 + 691 + 439 = 1722. Here the expected channel is built from a
        /// Vector&lt;int&gt;, unlike the binned case.
        /// </summary>
        [TestMethod]
        public void IntegWithoutWeightsWithoutBinInputIntArrayReturnsOneItem()
        {
            Channel channel = new Channel(new Vector<int>(
                new[] { 20, 37, 13, 81, 67, 24, 35, 78, 32, 57, 62, 86, 83, 91, 94, 73, 22, 46, 61, 74, 74, 39, 3, 31, 1, 46, 27, 46, 88, 45, 14, 13, 49, 27, 31, 52 }));
            UninitializeBinContext();
            Channel actual = Numeric.Bin.INTEG(channel, 1d);
            Channel expected = new Channel(new Vector<int>(new[] { 1722 }));
            Assert.AreEqual(actual, expected);
        }
        
        /// <summary>
        /// 1 + 2 + … + 9 = 45, plus 10.1, gives 55.1. The result is compared through Channel
        /// equality, with no tolerance.
        /// </summary>
        [TestMethod]
        public void IntegWithoutWeightsWithoutBinReturnsOneItem()
        {
            Channel actual = new Channel(new Vector<double>(new[] { 1d, 2d, 3d, 4d, 5d, 6d, 7d, 8d, 9d, 10.1 }));
            Channel expected = new Channel(new Vector<double>(new[] { 55.1 }));
            UninitializeBinContext();
            Assert.AreEqual(Numeric.Bin.INTEG(actual, 1d), expected);
        }
        
        /// <summary>
        /// Constant bins give simple sums: 12 × 10 = 120, 12 × 20 = 240 and 12 × 30 = 360.
        /// </summary>
        [TestMethod]
        public void IntegWithoutWeightsWithBinInputArrayReturnsThreeItems()
        {
            Channel actual = Numeric.Bin.INTEG(
                new Channel(new Vector<double>(
                    new[]
                    {
                        10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 20.0d,
                        20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 30.0d, 30.0d, 30.0d,
                        30.0d, 30.0d, 30.0d, 30.0d, 30.0d, 30.0d, 30.0d, 30.0d, 30.0d
                    })),
                1d);
            Assert.AreEqual(
                new Channel(new Vector<double>(new[] { 120.0d, 240.0d, 360.0d })),
                actual);
        }        
        
        /// <summary>
        /// Bin sums of the fractional data: 5.417925444, 6.304363165 and 5.278586719. The base,
        /// weight and scalar tests below derive their expected values from these three sums.
        /// </summary>
        [TestMethod]
        public void IntegWithoutWeightsWithBinInputDoubleArrayReturnsThreeItems()
        {
            Channel actual = Numeric.Bin.INTEG(
                new Channel(new Vector<double>(
                    new[]
                    {
                        0.6291046948, 0.5874179797, 0.1471753592, 0.4868486962, 0.0667763589, 0.3982525254,
                        0.7983550747, 0.3595002671, 0.1818241877, 0.7524321861, 0.4505932642, 0.5596448504,
                        0.2466354057, 0.9552868734, 0.4353770040, 0.0315879030, 0.5924896258, 0.6723447519,
                        0.9940761181, 0.4719933206, 0.9501617477, 0.5206916971, 0.1509544667, 0.2827642514,
                        0.0697202216, 0.1512527615, 0.6204374304, 0.8280749406, 0.2310797686, 0.7582269178,
                        0.1957820851, 0.2772885531, 0.9448978290, 0.0931782880, 0.8137111775, 0.2949367457
                    })),
                1d);
            Vector<double> expectedVector = new Vector<double>(new[] { 5.417925444, 6.304363165, 5.278586719 });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }
        
        /// <summary>
        /// Whole-channel sum: 5.417925444 + 6.304363165 + 5.278586719 = 17.0008753287.
        /// </summary>
        [TestMethod]
        public void IntegWithoutWeightsWithoutBinInputDoubleArrayReturnsOneItem()
        {
            Channel channel = new Channel(new Vector<double>(
                new[]
                {
                    0.6291046948, 0.5874179797, 0.1471753592, 0.4868486962, 0.0667763589, 0.3982525254,
                    0.7983550747, 0.3595002671, 0.1818241877, 0.7524321861, 0.4505932642, 0.5596448504,
                    0.2466354057, 0.9552868734, 0.4353770040, 0.0315879030, 0.5924896258, 0.6723447519,
                    0.9940761181, 0.4719933206, 0.9501617477, 0.5206916971, 0.1509544667, 0.2827642514,
                    0.0697202216, 0.1512527615, 0.6204374304, 0.8280749406, 0.2310797686, 0.7582269178,
                    0.1957820851, 0.2772885531, 0.9448978290, 0.0931782880, 0.8137111775, 0.2949367457
                }));
            UninitializeBinContext();
            Channel actual = Numeric.Bin.INTEG(channel, 1d);
            Vector<double> expectedVector = new Vector<double>(new[] { 17.0008753287 });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }
        
        /// <summary>
        /// String input must give the same bin sums as the double data.
        /// </summary>
        [TestMethod]
        public void IntegWithoutWeightsWithBinInputStringArrayReturnsThreeItems()
        {
            Channel actual = Numeric.Bin.INTEG(
                new Channel(new Vector<string>(
                    new[]
                    {
                        "0.6291046948", "0.5874179797", "0.1471753592", "0.4868486962", "0.0667763589", "0.3982525254",
                        "0.7983550747", "0.3595002671", "0.1818241877", "0.7524321861", "0.4505932642", "0.5596448504",
                        "0.2466354057", "0.9552868734", "0.4353770040", "0.0315879030", "0.5924896258", "0.6723447519",
                        "0.9940761181", "0.4719933206", "0.9501617477", "0.5206916971", "0.1509544667", "0.2827642514",
                        "0.0697202216", "0.1512527615", "0.6204374304", "0.8280749406", "0.2310797686", "0.7582269178",
                        "0.1957820851", "0.2772885531", "0.9448978290", "0.0931782880", "0.8137111775", "0.2949367457"
                    })),
                1d);
            Vector<double> expectedVector = new Vector<double>(new[] { 5.417925444, 6.304363165, 5.278586719 });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }

        /// <summary>
        /// Each pair is summed under IEEE rules, which gives the same table as AVG's except for the
        /// last bin: 2 + 3 = 5 instead of 2.5.
        /// </summary>
        [TestMethod]
        public void IntegWithoutWeightsWithBinInputDoubleArrayReturnsAllPairsSpecificItems()
        {
            Channel channel = new Channel(new Vector<double>(
                new[]
                {
                    double.NaN, double.NaN, double.PositiveInfinity, double.NaN, double.NegativeInfinity,
                    double.NaN, 2.0d, double.NaN, double.NaN, double.PositiveInfinity,
                    double.PositiveInfinity, double.PositiveInfinity, double.NegativeInfinity,
                    double.PositiveInfinity, 2.0d, double.PositiveInfinity, double.NaN, 
                    double.NegativeInfinity, double.PositiveInfinity, double.NegativeInfinity,
                    double.NegativeInfinity, double.NegativeInfinity, 2.0d, double.NegativeInfinity, double.NaN,
                    3.0d, double.PositiveInfinity,
                    3.0d, double.NegativeInfinity, 3.0d, 2.0d, 3.0d
                }));
            this.ChangeBinsFrom1To16();
            Channel actual = Numeric.Bin.INTEG(channel, 1d);
            Vector<double> expectedVector = new Vector<double>(new[]
            {
                double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.PositiveInfinity, 
                double.NaN, double.PositiveInfinity, double.NaN, double.NaN, double.NegativeInfinity, 
                double.NegativeInfinity, double.NaN, double.PositiveInfinity, double.NegativeInfinity, 5
            });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector), true);
        }
        
        /// <summary>
        /// Bins 1, 2 and 5 give sums 5.4179… and 6.3043…, NaN for bin numbers 3 and 4, and 5.2785…
        /// in slot 5.
        /// </summary>
        [TestMethod]
        public void IntegWithoutWeightsWithAltBinInputDoubleArrayReturnsFiveItems()
        {
            this.ChangeBinsToMissingOrdinalNums();
            Channel actual = Numeric.Bin.INTEG(
                new Channel(new Vector<double>(
                    new[]
                    {
                        0.6291046948, 0.5874179797, 0.1471753592, 0.4868486962, 0.0667763589, 0.3982525254,
                        0.7983550747, 0.3595002671, 0.1818241877, 0.7524321861, 0.4505932642, 0.5596448504,
                        0.2466354057, 0.9552868734, 0.4353770040, 0.0315879030, 0.5924896258, 0.6723447519,
                        0.9940761181, 0.4719933206, 0.9501617477, 0.5206916971, 0.1509544667, 0.2827642514,
                        0.0697202216, 0.1512527615, 0.6204374304, 0.8280749406, 0.2310797686, 0.7582269178,
                        0.1957820851, 0.2772885531, 0.9448978290, 0.0931782880, 0.8137111775, 0.2949367457
                    })), 
                1d);
            Vector<double> expectedVector = new Vector<double>(new[] { 5.417925444, 6.304363165, double.NaN, double.NaN, 5.278586719 });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }

        /// <summary>
        /// A single value with base 1 gives three NaN items with bins and 8.2 without bins.
        /// </summary>
        [TestMethod]
        public void IntegWithoutWeightsInputChannelAsDouble()
        {
            Channel actual = Numeric.Bin.INTEG(8.2d, 1d);
            Channel expected = new Channel(new Vector<double>(new[] { double.NaN, double.NaN, double.NaN }));
            Assert.AreEqual(actual, expected);
            UninitializeBinContext();
            actual = Numeric.Bin.INTEG(8.2d, 1d);
            expected = new Channel(new Vector<double>(new[] { 8.2d }));
            Assert.AreEqual(actual, expected);
        }

        /// <summary>
        /// Base 2.173 divides each sum: 5.417925444 / 2.173 = 2.4932929, and likewise 2.9012256 and
        /// 2.4291701.
        /// </summary>
        [TestMethod]
        public void IntegWithoutWeightsWithBaseReturnsThreeDoubleItems()
        {
            Channel actual = Numeric.Bin.INTEG(
                new Channel(new Vector<double>(
                    new[]
                    {
                        0.6291046948, 0.5874179797, 0.1471753592, 0.4868486962, 0.0667763589, 0.3982525254,
                        0.7983550747, 0.3595002671, 0.1818241877, 0.7524321861, 0.4505932642, 0.5596448504,
                        0.2466354057, 0.9552868734, 0.4353770040, 0.0315879030, 0.5924896258, 0.6723447519,
                        0.9940761181, 0.4719933206, 0.9501617477, 0.5206916971, 0.1509544667, 0.2827642514,
                        0.0697202216, 0.1512527615, 0.6204374304, 0.8280749406, 0.2310797686, 0.7582269178,
                        0.1957820851, 0.2772885531, 0.9448978290, 0.0931782880, 0.8137111775, 0.2949367457
                    })),
                2.173d);
            Vector<double> expectedVector = new Vector<double>(new[] { 2.493292887, 2.901225571, 2.429170142 });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }

        /// <summary>
        /// Unbinned: 17.0008753287 / 2.173 = 7.8236886.
        /// </summary>
        [TestMethod]
        public void IntegWithoutWeightsWithBaseWithoutBinReturnsOneDoubleItem()
        {
            Channel channel = new Channel(new Vector<double>(
                new[]
                {
                    0.6291046948, 0.5874179797, 0.1471753592, 0.4868486962, 0.0667763589, 0.3982525254,
                    0.7983550747, 0.3595002671, 0.1818241877, 0.7524321861, 0.4505932642, 0.5596448504,
                    0.2466354057, 0.9552868734, 0.4353770040, 0.0315879030, 0.5924896258, 0.6723447519,
                    0.9940761181, 0.4719933206, 0.9501617477, 0.5206916971, 0.1509544667, 0.2827642514,
                    0.0697202216, 0.1512527615, 0.6204374304, 0.8280749406, 0.2310797686, 0.7582269178,
                    0.1957820851, 0.2772885531, 0.9448978290, 0.0931782880, 0.8137111775, 0.2949367457
                }));
            UninitializeBinContext();
            Channel actual = Numeric.Bin.INTEG(channel, 2.173d);
            Vector<double> expectedVector = new Vector<double>(new[] { 7.823688601 });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }
        
        /// <summary>
        /// Two channel arguments select the weighted overload. A null value channel gives null.
        /// </summary>
        [TestMethod]
        public void IntegWithWeightsNullInputChannelReturnsNull()
        {
            Channel inputChannel = null;
            Channel weights = new Channel(new Vector<double>(new double[] {}));
            Channel actual = Numeric.Bin.INTEG(inputChannel, weights);
            Channel expected = null;
            Assert.AreEqual(actual, expected);
        }
        
        /// <summary>
        /// A value channel over a null vector gives null even when the weights channel is valid.
        /// </summary>
        [TestMethod]
        public void IntegWithWeightsNullInputVectorReturnsNull()
        {
            Channel inputChannel = new Channel((VectorBase)null);
            Channel weights = new Channel(new Vector<double>(new double[] {}));
            Channel actual = Numeric.Bin.INTEG(inputChannel, weights);
            Channel expected = null;
            Assert.AreEqual(actual, expected);
        }
        
        /// <summary>
        /// Two values cannot fill a bin of twelve, and the test expects three NaN items whether the
        /// weights channel wraps null, is null itself, or wraps VectorBase.Null. The same input
        /// channel is used for all three calls.
        /// </summary>
        [TestMethod]
        public void IntegWithWeightsNullWeightsChannelReturnsAsNoWeightsChannel()
        {
            Channel inputChannel = new Channel(new Vector<double>(new double[] { 2.1d, 3.2d}));
            Channel weights = new Channel((VectorBase)null);
            Channel actual = Numeric.Bin.INTEG(inputChannel, weights);
            Vector<double> expectedVector = new Vector<double>(new[] { double.NaN, double.NaN, double.NaN });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
            // Second variant: a null Channel reference for the weights.
            weights = null;
            actual = Numeric.Bin.INTEG(inputChannel, weights);
            resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
            // Third variant: a channel around VectorBase.Null.
            weights = new Channel(VectorBase.Null);
            actual = Numeric.Bin.INTEG(inputChannel, weights);
            resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }
        
        /// <summary>
        /// Empty values with one weight give one NaN per bin, as in the weighted AVG.
        /// </summary>
        [TestMethod]
        public void IntegWithWeightsEmptyInputVectorReturnsNaNOutputVector()
        {
            Channel inputChannel = new Channel(new Vector<double>(new double[] {}));
            Channel weights = new Channel(new Vector<double>(new double[] {0.1d}));
            Channel actual = Numeric.Bin.INTEG(inputChannel, weights);
            Assert.AreEqual(new Channel(new[] { double.NaN, double.NaN, double.NaN }), actual);
        }
        
        /// <summary>
        /// An empty weights vector gives the unweighted sums 5.4179…, 6.3043… and 5.2785…, so every
        /// weight counts as 1.
        /// </summary>
        [TestMethod]
        public void IntegWithWeightsEmptyWeightsVectorCreatesWeightsAllOnesReturnsThreeDoubleItems()
        {
            Channel channel = new Channel(new Vector<double>(
                new[]
                {
                    0.6291046948, 0.5874179797, 0.1471753592, 0.4868486962, 0.0667763589, 0.3982525254,
                    0.7983550747, 0.3595002671, 0.1818241877, 0.7524321861, 0.4505932642, 0.5596448504,
                    0.2466354057, 0.9552868734, 0.4353770040, 0.0315879030, 0.5924896258, 0.6723447519,
                    0.9940761181, 0.4719933206, 0.9501617477, 0.5206916971, 0.1509544667, 0.2827642514,
                    0.0697202216, 0.1512527615, 0.6204374304, 0.8280749406, 0.2310797686, 0.7582269178,
                    0.1957820851, 0.2772885531, 0.944897829, 0.0931782880, 0.8137111775, 0.2949367457
                }));
            Channel emptyWeightsVector = new Channel(new Vector<double>(new double[] {}));
            Channel actual = Numeric.Bin.INTEG(channel, emptyWeightsVector);
            Vector<double> expectedVector = new Vector<double>(new[] { 5.417925444, 6.304363165, 5.278586719 });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }

        /// <summary>
        /// Three arguments: value channel, scalar weight 2.173, base 1. Each bin sum is multiplied
        /// by the weight and divided by the base, for example 5.417925444 × 2.173 / 1 = 11.773152.
        /// </summary>
        [TestMethod]
        public void IntegWithWeightsScalarWeightReturnsThreeDoubleItems()
        {
            Channel actual = Numeric.Bin.INTEG(
                new Channel(new Vector<double>(
                    new[]
                    {
                        0.6291046948, 0.5874179797, 0.1471753592, 0.4868486962, 0.0667763589, 0.3982525254,
                        0.7983550747, 0.3595002671, 0.1818241877, 0.7524321861, 0.4505932642, 0.5596448504,
                        0.2466354057, 0.9552868734, 0.4353770040, 0.0315879030, 0.5924896258, 0.6723447519,
                        0.9940761181, 0.4719933206, 0.9501617477, 0.5206916971, 0.1509544667, 0.2827642514,
                        0.0697202216, 0.1512527615, 0.6204374304, 0.8280749406, 0.2310797686, 0.7582269178,
                        0.1957820851, 0.2772885531, 0.944897829, 0.0931782880, 0.8137111775, 0.2949367457
                    })),
                2.173d,
                1d);
            Vector<double> expectedVector = new Vector<double>(new[] { 11.77315199, 13.69938116, 11.47036894 });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }

        /// <summary>
        /// An integer weight of 2 with base 1 doubles the constant sums 120, 240 and 360 to 240,
        /// 480 and 720.
        /// </summary>
        [TestMethod]
        public void IntegWithWeightsScalarWeightReturnsThreeItems()
        {
            Channel channel = new Channel(new Vector<double>(
                new[]
                {
                    10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 20.0d,
                    20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 30.0d, 30.0d, 30.0d,
                    30.0d, 30.0d, 30.0d, 30.0d, 30.0d, 30.0d, 30.0d, 30.0d, 30.0d
                })); 
            Channel twoScalarWeightChannel = new Channel(new Vector<double>(new[] { 240d, 480d, 720d }));
            Assert.AreEqual(Numeric.Bin.INTEG(channel, 2, 1d), twoScalarWeightChannel);
        }
        
        /// <summary>
        /// Unbinned: (120 + 240 + 360) × 2 / 1 = 1440.
        /// </summary>
        [TestMethod]
        public void IntegWithWeightsWithoutBinScalarWeightReturnsOneItem()
        {
            Channel channel = new Channel(new Vector<double>(
                new[]
                {
                    10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 20.0d,
                    20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 30.0d, 30.0d, 30.0d,
                    30.0d, 30.0d, 30.0d, 30.0d, 30.0d, 30.0d, 30.0d, 30.0d, 30.0d
                }));
            Channel expectedOneScalarWeightChannel = new Channel(new Vector<double>(new[] { 1440d }));
            UninitializeBinContext();
            Assert.AreEqual(Numeric.Bin.INTEG(channel,2, 1), expectedOneScalarWeightChannel);
        }
        
        /// <summary>
        /// 17.0008753287 × 2.173 = 36.942902, the unbinned weighted sum with base 1.
        /// </summary>
        [TestMethod]
        public void IntegWithWeightsWithoutBinsScalarWeightReturnsOneDoubleItem()
        {
            Channel channel = new Channel(new Vector<double>(
                new[]
                {
                    0.6291046948, 0.5874179797, 0.1471753592, 0.4868486962, 0.0667763589, 0.3982525254,
                    0.7983550747, 0.3595002671, 0.1818241877, 0.7524321861, 0.4505932642, 0.5596448504,
                    0.2466354057, 0.9552868734, 0.4353770040, 0.0315879030, 0.5924896258, 0.6723447519,
                    0.9940761181, 0.4719933206, 0.9501617477, 0.5206916971, 0.1509544667, 0.2827642514,
                    0.0697202216, 0.1512527615, 0.6204374304, 0.8280749406, 0.2310797686, 0.7582269178,
                    0.1957820851, 0.2772885531, 0.9448978290, 0.0931782880, 0.8137111775, 0.2949367457
                }));
            UninitializeBinContext();
            Channel actual = Numeric.Bin.INTEG(channel, 2.173d, 1);
            Vector<double> expectedVector = new Vector<double>(new[] { 36.94290209 });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }
        
        /// <summary>
        /// There are 37 values and 41 weights, both reaching past the 36 positions of the control
        /// vector. Bin 1 is 12 × 10 × 2 = 240, bin 2 is 12 × 20 × 1 = 240 and bin 3 is 12 × 30 × 1
        /// = 360. The extra positions (value 0 at position 36, weights 0, 0, 3, 0, 0 at positions
        /// 36-40) are expected to leave every bin unchanged.
        /// </summary>
        [TestMethod]
        public void IntegWithWeightsBiggerSizeInputVectorsReturnsThreeItems()
        {
            Channel channel = new Channel(new Vector<double>(
                new[]
                {
                    10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 20.0d, 20.0d,
                    20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 30.0d, 30.0d, 30.0d, 30.0d,
                    30.0d, 30.0d, 30.0d, 30.0d, 30.0d, 30.0d, 30.0d, 30.0d, 0.0d
                }));
            Channel weights = new Channel(new Vector<double>(
                new[]
                {
                    2d, 2d, 2d, 2d, 2d, 2d, 2d, 2d, 2d, 2d, 2d, 2d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d,
                    1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 0.0d, 0.0d, 3.0d, 0.0d, 0.0d
                }));
            Channel expectedChannel = new Channel(new Vector<double>(new[] { 240d, 240d, 360d }));
            Assert.AreEqual(Numeric.Bin.INTEG(channel, weights), expectedChannel);
        }
        
        /// <summary>
        /// There are 27 weights for 37 values. The last weight, 1, is extended over positions
        /// 27-35, so bin 3 is still 12 × 30 = 360. The value 40 at position 36 lies outside every
        /// bin and is expected to add nothing.
        /// </summary>
        [TestMethod]
        public void IntegWithWeightsDifferentSizeInputVectorsReturnsThreeItems()
        {
            Channel channel = new Channel(new Vector<double>(
                new[]
                {
                    10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 20.0d, 20.0d,
                    20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 30.0d, 30.0d, 30.0d, 30.0d,
                    30.0d, 30.0d, 30.0d, 30.0d, 30.0d, 30.0d, 30.0d, 30.0d, 40.0d
                }));
            Channel weights = new Channel(new Vector<double>(
                new[]
                {
                    2d, 2d, 2d, 2d, 2d, 2d, 2d, 2d, 2d, 2d, 2d, 2d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d,
                    1d, 1d
                }));
            Channel actualResult = Numeric.Bin.INTEG(channel, weights);
            Channel expectedResult = new Channel(new Vector<double>(new[] { 240d, 240d, 360d }));
            Assert.AreEqual(actualResult, expectedResult);
        }

        /// <summary>
        /// Matching 36-element vectors: 10 × 2 × 12 = 240, 20 × 12 = 240 and 30 × 12 = 360.
        /// </summary>
        [TestMethod]
        public void IntegWithWeightsSameSizeInputVectorsReturnsThreeItems()
        {
            Channel channel = new Channel(new Vector<double>(
                new[]
                {
                    10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 20.0d, 20.0d,
                    20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 30.0d, 30.0d, 30.0d, 30.0d,
                    30.0d, 30.0d, 30.0d, 30.0d, 30.0d, 30.0d, 30.0d, 30.0d
                }));
            Channel weights = new Channel(new Vector<double>(
                new[]
                {
                    2d, 2d, 2d, 2d, 2d, 2d, 2d, 2d, 2d, 2d, 2d, 2d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d,
                    1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d
                }));
            Channel actualResult = Numeric.Bin.INTEG(channel, weights);
            Assert.AreEqual(new Channel(new Vector<double>(new[] { 240d, 240d, 360d})), actualResult); 
        }

        /// <summary>
        /// Unbinned: 240 + 240 + 360 = 840.
        /// </summary>
        [TestMethod]
        public void IntegWithWeightsWithoutBinsSameSizeInputVectorsReturnsOneItem()
        {
            Channel channel = new Channel(new Vector<double>(
                new[]
                {
                    10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 20.0d, 20.0d,
                    20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 30.0d, 30.0d, 30.0d, 30.0d,
                    30.0d, 30.0d, 30.0d, 30.0d, 30.0d, 30.0d, 30.0d, 30.0d
                }));
            Channel weights = new Channel(new Vector<double>(
                new[]
                {
                    2d, 2d, 2d, 2d, 2d, 2d, 2d, 2d, 2d, 2d, 2d, 2d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d,
                    1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d
                }));
            UninitializeBinContext();
            Channel actualResult = Numeric.Bin.INTEG(channel, weights);
            Channel expectedResult = new Channel(new Vector<double>(new[] { 840d }));
            Assert.AreEqual(actualResult, expectedResult); 
        }
        
        /// <summary>
        /// Weights given as strings, padded with spaces on both sides, are expected to parse to 2
        /// and 1 and give the same 240, 240 and 360 as the numeric weights.
        /// </summary>
        [TestMethod]
        public void IntegWithWeightsStringInputVectorsReturnsThreeItems()
        {
            Channel channel = new Channel(new Vector<string>(
                new[]
                {
                    "10", "10", "10", "10", "10", "10", "10", "10", "10", "10", "10", "10", "20", "20",
                    "20", "20", "20", "20", "20", "20", "20", "20", "20", "20", "30", "30", "30", "30",
                    "30", "30", "30", "30", "30", "30", "30", "30"
                }));
            Channel weights = new Channel(new Vector<string>(
                new[]
                {
                    " 2 ", " 2 ", " 2 ", " 2 ", " 2 ", " 2 ", " 2 ", " 2 ", " 2 ", " 2 ", " 2 ", " 2 ", " 1 ", " 1 ", " 1 ", " 1 ", " 1 ", " 1 ", " 1 ", " 1 ", " 1 ", " 1 ", " 1 ", " 1 ", " 1 ", " 1 ",
                    " 1 ", " 1 ", " 1 ", " 1 ", " 1 ", " 1 ", " 1 ", " 1 ", " 1 ", " 1 "
                }));
            Channel actual = Numeric.Bin.INTEG(channel, weights);
            Channel expected = new Channel(new Vector<double>(new[] { 240d, 240d, 360d }));
            Assert.AreEqual(expected, actual); 
        }

        /// <summary>
        /// Weighted sums with no division by the weight total: 7,172,000, 16,544,000 and
        /// 25,090,000. These are the numerators of the weighted AVG test, with the weights again
        /// extended by their last value, 60.
        /// </summary>
        [TestMethod]
        public void IntegWithWeightsPartialIntWeightsVectorReturnsThreeDoubleItems()
        {
            Channel channel = new Channel(new Vector<int>(
                new[]
                {
                    30000, 31000, 32000, 33000, 34000, 35000, 36000, 37000, 38000, 39000, 40000, 41000, 30000, 31000,
                    32000, 33000, 34000, 35000, 36000, 37000, 38000, 39000, 40000, 41000, 30000, 31000, 32000, 33000,
                    34000, 35000, 36000, 37000, 38000, 39000, 40000, 41000
                }));
            Channel partialIntWeightsVector = new Channel(new Vector<int>(
                new[]
                {
                    11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 43, 44, 55,
                    56, 57, 58, 59, 60
                }));
            Channel actual = Numeric.Bin.INTEG(channel, partialIntWeightsVector);
            Vector<double> expectedVector = new Vector<double>(new[] { 7.172e+6, 1.6544e+7, 2.509e+7 });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }

        /// <summary>
        /// Their total, 48,806,000, is compared exactly, with no epsilon, so the sum has to come
        /// out as that exact double.
        /// </summary>
        [TestMethod]
        public void IntegWithWeightsWithoutBinsPartialIntWeightsVectorReturnsThreeDoubleItems()
        {
            Channel channel = new Channel(new Vector<int>(
                new[]
                {
                    30000, 31000, 32000, 33000, 34000, 35000, 36000, 37000, 38000, 39000, 40000, 41000, 30000, 31000,
                    32000, 33000, 34000, 35000, 36000, 37000, 38000, 39000, 40000, 41000, 30000, 31000, 32000, 33000,
                    34000, 35000, 36000, 37000, 38000, 39000, 40000, 41000
                }));
            Channel partialIntWeightsVector = new Channel(new Vector<int>(
                new[]
                {
                    11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 43, 44, 55,
                    56, 57, 58, 59, 60
                }));
            UninitializeBinContext();
            Channel actual = Numeric.Bin.INTEG(channel, partialIntWeightsVector);
            Vector<double> expectedVector = new Vector<double>(new[] { 48806000d });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector), true);
        }
        
        /// <summary>
        /// Each bin sum times its constant weight: 107645.31 × 3 = 322935.93, 166811 × 2 = 333622
        /// and 228413.8 × 1.5 = 342620.7.
        /// </summary>
        [TestMethod]
        public void IntegWithWeightsFullWeightsVectorReturnsThreeDoubleItems()
        {
            Channel actual = Numeric.Bin.INTEG(
                new Channel(new Vector<double>(
                    new[]
                    {
                        6845.06, 7269.25, 7691.14, 8154.51, 8537.82, 8891.35, 9215.69, 9528.27, 9875.02, 10179.4,
                        10554.5, 10903.3, 11196.2, 11626.9, 12012.9, 12456.5, 12979.4, 13516, 14201, 15233.1, 15565.9,
                        15730.4, 15934.5, 16358.2, 16745, 17211.2, 17616.8, 17928, 18394.1, 18802.6, 19287.3, 19699.8,
                        20011.3, 20481, 20905.1, 21331.6
                    })),
                new Channel(new Vector<double>(
                    new[]
                    {
                        3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 1.5, 1.5, 1.5, 1.5,
                        1.5, 1.5, 1.5, 1.5, 1.5, 1.5, 1.5, 1.5
                    })));
            Vector<double> expectedVector = new Vector<double>(new[] { 322935.93, 333622, 342620.7 });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }
        
        /// <summary>
        /// The weights cover all 36 values and the bins are cleared, so the single result is
        /// 322935.93 + 333622 + 342620.7 = 999178.63.
        /// </summary>
        [TestMethod]
        public void IntegWithWeightsPartialWeightsVectorReturnsThreeDoubleItems()
        {
            Channel channel = new Channel(new Vector<double>(
                new[]
                {
                    6845.06, 7269.25, 7691.14, 8154.51, 8537.82, 8891.35, 9215.69, 9528.27, 9875.02, 10179.4,
                    10554.5, 10903.3, 11196.2, 11626.9, 12012.9, 12456.5, 12979.4, 13516, 14201, 15233.1, 15565.9,
                    15730.4, 15934.5, 16358.2, 16745, 17211.2, 17616.8, 17928, 18394.1, 18802.6, 19287.3, 19699.8,
                    20011.3, 20481, 20905.1, 21331.6
                }));
            Channel weights = new Channel(new Vector<double>(
                new[]
                {
                    3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 1.5, 1.5, 1.5, 1.5,
                    1.5, 1.5, 1.5, 1.5, 1.5, 1.5, 1.5, 1.5
                }));
            UninitializeBinContext();
            Channel actual = Numeric.Bin.INTEG(channel, weights);
            Vector<double> expectedVector = new Vector<double>(new[] { 999178.63 });
            Channel expected = new Channel(expectedVector);             
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }
        
        /// <summary>
        /// The 12-element array fills exactly bin 1, so bin 1 is 8.2 × -3.2 / 1 = -26.24, and bins
        /// 2 and 3, which have no input values, are NaN. Unbinned, the scalar form gives the same
        /// -26.24.
        /// </summary>
        [TestMethod]
        public void IntegWithWeightsBothInputChannelsAsDouble()
        {
            Channel actual = Numeric.Bin.INTEG(new[] {8.2d, 0d, 0d, 0d, 0d, 0d, 0d, 0d, 0d, 0d, 0d, 0d}, -3.2d, 1d);
            Assert.AreEqual(new Channel(new Vector<double>(new[] { -26.24d, double.NaN, double.NaN })), actual);
            UninitializeBinContext();
            actual = Numeric.Bin.INTEG(8.2d, -3.2d, 1d);
            Assert.AreEqual(new Channel(new Vector<double>(new[] { -26.24d })), actual);
        }

        /// <summary>
        /// Three-argument form with a weights channel and a numeric base. A null value channel
        /// gives null; a zero base on its own also gives null (see
        /// IntegWithZeroBaseScalarWeightReturnsNull).
        /// </summary>
        [TestMethod]
        public void IntegWithBaseNullInputChannelReturnsNull()
        {
            Channel inputChannel = null;
            Channel weights = new Channel(new Vector<double>(new double[] {}));
            Channel actual = Numeric.Bin.INTEG(inputChannel, weights, 0);
            Channel expected = null;
            Assert.AreEqual(actual, expected);
        }
        
        /// <summary>
        /// A value channel over a null vector gives null with base 3.
        /// </summary>
        [TestMethod]
        public void IntegWithBaseNullInputVectorReturnsNull()
        {
            Channel inputChannel = new Channel((VectorBase)null);
            Channel weights = new Channel(new Vector<double>(new double[] {}));
            Channel actual = Numeric.Bin.INTEG(inputChannel, weights, 3d);
            Channel expected = null;
            Assert.AreEqual(actual, expected);
        }
        
        /// <summary>
        /// Empty values with one weight and base 3 give one NaN per bin, as in the two-argument
        /// weighted form.
        /// </summary>
        [TestMethod]
        public void IntegWithBaseEmptyInputVectorReturnsNaNOutputVector()
        {
            Channel inputChannel = new Channel(new Vector<double>(new double[] {}));
            Channel weights = new Channel(new Vector<double>(new double[] {0.1d}));
            Channel actual = Numeric.Bin.INTEG(inputChannel, weights, 3d);
            Assert.AreEqual(new Channel(new[] { double.NaN, double.NaN, double.NaN }), actual);
        }

        /// <summary>
        /// Null weights with base 10 give the unweighted sums divided by 10: 0.5417925444,
        /// 0.6304363165 and 0.5278586719. No layout is changed, so the default three bins apply.
        /// </summary>
        [TestMethod]
        public void IntegWithBaseWithAltBinNullWeightsArrayReturnsThreeItems()
        {
            Channel actual = Numeric.Bin.INTEG(
                new Channel(new Vector<double>(
                    new[]
                    {
                        0.6291046948, 0.5874179797, 0.1471753592, 0.4868486962, 0.0667763589, 0.3982525254,
                        0.7983550747, 0.3595002671, 0.1818241877, 0.7524321861, 0.4505932642, 0.5596448504,
                        0.2466354057, 0.9552868734, 0.4353770040, 0.0315879030, 0.5924896258, 0.6723447519,
                        0.9940761181, 0.4719933206, 0.9501617477, 0.5206916971, 0.1509544667, 0.2827642514,
                        0.0697202216, 0.1512527615, 0.6204374304, 0.8280749406, 0.2310797686, 0.7582269178,
                        0.1957820851, 0.2772885531, 0.944897829, 0.0931782880, 0.8137111775, 0.2949367457
                    })), 
                null, 
                10d
            );
            Vector<double> expectedVector = new Vector<double>(new[] { 0.5417925444, 0.6304363165, 0.5278586719 });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }
        
        /// <summary>
        /// Bins are cleared before the call: 17.0008753287 / 10 = 1.700087533.
        /// </summary>
        [TestMethod]
        public void IntegWithBaseWithoutBinsNullWeightsArrayReturnsOneItem()
        {
            UninitializeBinContext();
            Channel actual = Numeric.Bin.INTEG(
                new Channel(new Vector<double>(
                    new[]
                    {
                        0.6291046948, 0.5874179797, 0.1471753592, 0.4868486962, 0.0667763589, 0.3982525254,
                        0.7983550747, 0.3595002671, 0.1818241877, 0.7524321861, 0.4505932642, 0.5596448504,
                        0.2466354057, 0.9552868734, 0.4353770040, 0.0315879030, 0.5924896258, 0.6723447519,
                        0.9940761181, 0.4719933206, 0.9501617477, 0.5206916971, 0.1509544667, 0.2827642514,
                        0.0697202216, 0.1512527615, 0.6204374304, 0.8280749406, 0.2310797686, 0.7582269178,
                        0.1957820851, 0.2772885531, 0.944897829, 0.0931782880, 0.8137111775, 0.2949367457
                    })), 
                null, 
                10d
            );
            Vector<double> expectedVector = new Vector<double>(new[] { 1.700087533 });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }

        /// <summary>
        /// Bins 1, 2 and 5 with base 10 give 0.5417…, 0.6304…, NaN, NaN and 0.5278….
        /// </summary>
        [TestMethod]
        public void IntegWithBaseWithAltBinInputDoubleArrayReturnsFiveItems()
        {
            this.ChangeBinsToMissingOrdinalNums();
            Channel actual = Numeric.Bin.INTEG(
                new Channel(new Vector<double>(
                    new[]
                    {
                        0.6291046948, 0.5874179797, 0.1471753592, 0.4868486962, 0.0667763589, 0.3982525254,
                        0.7983550747, 0.3595002671, 0.1818241877, 0.7524321861, 0.4505932642, 0.5596448504,
                        0.2466354057, 0.9552868734, 0.4353770040, 0.0315879030, 0.5924896258, 0.6723447519,
                        0.9940761181, 0.4719933206, 0.9501617477, 0.5206916971, 0.1509544667, 0.2827642514,
                        0.0697202216, 0.1512527615, 0.6204374304, 0.8280749406, 0.2310797686, 0.7582269178,
                        0.1957820851, 0.2772885531, 0.944897829, 0.0931782880, 0.8137111775, 0.2949367457
                    })), 
                null, 
                10d);
            Vector<double> expectedVector = new Vector<double>(new[] { 0.5417925444, 0.6304363165, double.NaN, double.NaN, 0.5278586719 });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }
        
        /// <summary>
        /// Empty weights (all counting as 1) with base 3: 5.417925444 / 3 = 1.805975148, then
        /// 2.101454388 and 1.759528906.
        /// </summary>
        [TestMethod]
        public void IntegWithBaseEmptyWeightsVectorCreatesWeightsAllOnesReturnsThreeDoubleItems()
        {
            Channel channel = new Channel(new Vector<double>(
                new[]
                {
                    0.6291046948, 0.5874179797, 0.1471753592, 0.4868486962, 0.0667763589, 0.3982525254,
                    0.7983550747, 0.3595002671, 0.1818241877, 0.7524321861, 0.4505932642, 0.5596448504,
                    0.2466354057, 0.9552868734, 0.4353770040, 0.0315879030, 0.5924896258, 0.6723447519,
                    0.9940761181, 0.4719933206, 0.9501617477, 0.5206916971, 0.1509544667, 0.2827642514,
                    0.0697202216, 0.1512527615, 0.6204374304, 0.8280749406, 0.2310797686, 0.7582269178,
                    0.1957820851, 0.2772885531, 0.944897829, 0.0931782880, 0.8137111775, 0.2949367457
                }));
            Channel empty0WeightsVector = new Channel(new Vector<double>(new double[] {}));
            Channel actual = Numeric.Bin.INTEG(channel, empty0WeightsVector, 3d);
            Vector<double> expectedVector = new Vector<double>(new[] { 1.805975148, 2.101454388, 1.759528906 });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }

        /// <summary>
        /// Scalar weight 2.173 with base 3: 5.417925444 × 2.173 / 3 = 3.924384, and likewise for
        /// the other two bins.
        /// </summary>
        [TestMethod]
        public void IntegWithBaseScalarWeightReturnsThreeDoubleItems()
        {
            Channel actual = Numeric.Bin.INTEG(
                new Channel(new Vector<double>(
                    new[]
                    {
                        0.6291046948, 0.5874179797, 0.1471753592, 0.4868486962, 0.0667763589, 0.3982525254,
                        0.7983550747, 0.3595002671, 0.1818241877, 0.7524321861, 0.4505932642, 0.5596448504,
                        0.2466354057, 0.9552868734, 0.4353770040, 0.0315879030, 0.5924896258, 0.6723447519,
                        0.9940761181, 0.4719933206, 0.9501617477, 0.5206916971, 0.1509544667, 0.2827642514,
                        0.0697202216, 0.1512527615, 0.6204374304, 0.8280749406, 0.2310797686, 0.7582269178,
                        0.1957820851, 0.2772885531, 0.944897829, 0.0931782880, 0.8137111775, 0.2949367457
                    })),
                2.173d,
                3d);
            Vector<double> expectedVector = new Vector<double>(new[] { 3.924383997, 4.566460387, 3.823456313 });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }

        /// <summary>
        /// A zero base is expected to give null rather than infinite or NaN items.
        /// </summary>
        [TestMethod]
        public void IntegWithZeroBaseScalarWeightReturnsNull()
        {
            Channel actual = Numeric.Bin.INTEG(
                new Channel(new Vector<double>(
                    new[]
                    {
                        1, 1.1, 1.2, 1.3, 1.4, 1.5, 1.6, 1.7, 1.8, 1.9,   2, 2.1, -0.5, -0.4, -0.3, -0.2,
                        -0.1,   0,   0, 0.1, 0.2, 0.3, 0.4, 0.5,  -1,-1.1,-1.2,-1.3,-1.4,-1.5,-1.6,-1.7,
                        -1.8,-1.9,  -2,-2.1
                    })), 2.173, 0d);
            Channel expected = null;
            Assert.AreEqual(actual, expected);
        }

        /// <summary>
        /// Unbinned: 17.0008753287 × 2.173 / 3 = 12.3143007.
        /// </summary>
        [TestMethod]
        public void IntegWithBaseWithoutBinsScalarWeightReturnsOneDoubleItem()
        {
            Channel channel = new Channel(new Vector<double>(
                new[]
                {
                    0.6291046948, 0.5874179797, 0.1471753592, 0.4868486962, 0.0667763589, 0.3982525254,
                    0.7983550747, 0.3595002671, 0.1818241877, 0.7524321861, 0.4505932642, 0.5596448504,
                    0.2466354057, 0.9552868734, 0.4353770040, 0.0315879030, 0.5924896258, 0.6723447519,
                    0.9940761181, 0.4719933206, 0.9501617477, 0.5206916971, 0.1509544667, 0.2827642514,
                    0.0697202216, 0.1512527615, 0.6204374304, 0.8280749406, 0.2310797686, 0.7582269178,
                    0.1957820851, 0.2772885531, 0.944897829, 0.0931782880, 0.8137111775, 0.2949367457
                }));
            UninitializeBinContext();
            Channel actual = Numeric.Bin.INTEG(
                channel,
                2.173d,
                3d);
            Vector<double> expectedVector = new Vector<double>(new[] { 12.3143007 });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }
        
        /// <summary>
        /// Base 10000: 7,172,000 / 10000 = 717.2, then 1654.4 and 2509.
        /// </summary>
        [TestMethod]
        public void IntegWithBasePartialIntWeightsVectorReturnsThreeDoubleItems()
        {
            Channel channel = new Channel(new Vector<int>(
                new[]
                {
                    30000, 31000, 32000, 33000, 34000, 35000, 36000, 37000, 38000, 39000, 40000, 41000, 30000, 31000,
                    32000, 33000, 34000, 35000, 36000, 37000, 38000, 39000, 40000, 41000, 30000, 31000, 32000, 33000,
                    34000, 35000, 36000, 37000, 38000, 39000, 40000, 41000
                }));
            Channel partialIntWeightsVector = new Channel(new Vector<int>(
                new[]
                {
                    11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 43, 44, 55,
                    56, 57, 58, 59, 60
                }));
            Channel actual = Numeric.Bin.INTEG(channel, partialIntWeightsVector, 10000);
            Vector<double> expectedVector = new Vector<double>(new[] { 717.2, 1654.4, 2509 });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }
        
        /// <summary>
        /// A null base channel is expected to act as base 1. Bin 1: Σ(1 + 0.1k)(11 + k) = 198 +
        /// 123.2 = 321.2. In bin 2 the symmetric weights 25..30, 30..25 against 0, 0.1, …, -0.1
        /// leave 25.2 - 24.3 = 0.9. Bin 3 uses 55..60 then six 60s and gives -(433 + 666) = -1099.
        /// </summary>
        [TestMethod]
        public void IntegWithBaseNullChannelPartialIntWeightsVectorReturnsThreeDoubleItems()
        {
            Channel channel = new Channel(new Vector<double>(
                new[]
                {
                      1, 1.1, 1.2, 1.3, 1.4, 1.5, 1.6, 1.7, 1.8, 1.9,   2, 2.1, 0, 0.1, 0.2, 0.3,
                    0.2, 0.1,   0,-0.1,-0.2,-0.3,-0.2,-0.1,  -1,-1.1,-1.2,-1.3,-1.4,-1.5,-1.6,-1.7,
                    -1.8,-1.9,  -2,-2.1
                }));
            Channel partialIntWeightsVector = new Channel(new Vector<int>(
                new[]
                {
                    11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 25, 26, 27, 28, 29, 30, 30, 29, 28, 27, 26, 25, 55,
                    56, 57, 58, 59, 60
                }));
            // A null channel reference as the base gives the same results as base 1, whereas the
            // scalar base 0d gives null.
            Channel zeroBaseScalarWeight = null;
            Channel actual = Numeric.Bin.INTEG(channel, partialIntWeightsVector, zeroBaseScalarWeight);
            Vector<double> expectedVector = new Vector<double>(new[] { 321.2, 0.9, -1099 });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }
        
        /// <summary>
        /// A base channel that wraps a null vector also acts as 1, giving 321.2, 0.9 and -1099.
        /// </summary>
        [TestMethod]
        public void IntegWithBaseChannelNullVectorPartialIntWeightsVectorReturnsThreeDoubleItems()
        {
            Channel channel = new Channel(new Vector<double>(
                new[]
                {
                      1, 1.1, 1.2, 1.3, 1.4, 1.5, 1.6, 1.7, 1.8, 1.9,   2, 2.1, 0, 0.1, 0.2, 0.3,
                    0.2, 0.1,   0,-0.1,-0.2,-0.3,-0.2,-0.1,  -1,-1.1,-1.2,-1.3,-1.4,-1.5,-1.6,-1.7,
                    -1.8,-1.9,  -2,-2.1
                }));
            Channel partialIntWeightsVector = new Channel(new Vector<int>(
                new[]
                {
                    11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 25, 26, 27, 28, 29, 30, 30, 29, 28, 27, 26, 25, 55,
                    56, 57, 58, 59, 60
                }));
            Channel channelVectorEqualsNull = new Channel((VectorBase)null);
            Channel actual = Numeric.Bin.INTEG(channel, partialIntWeightsVector, channelVectorEqualsNull);
            Vector<double> expectedVector = new Vector<double>(new[] { 321.2, 0.9, -1099 });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }
        
        /// <summary>
        /// An empty base vector also acts as 1.
        /// </summary>
        [TestMethod]
        public void IntegWithBaseChannelSizeZeroPartialIntWeightsVectorReturnsThreeDoubleItems()
        {
            Channel channel = new Channel(new Vector<double>(
                new[]
                {
                      1, 1.1, 1.2, 1.3, 1.4, 1.5, 1.6, 1.7, 1.8, 1.9,   2, 2.1, 0, 0.1, 0.2, 0.3,
                    0.2, 0.1,   0,-0.1,-0.2,-0.3,-0.2,-0.1,  -1,-1.1,-1.2,-1.3,-1.4,-1.5,-1.6,-1.7,
                    -1.8,-1.9,  -2,-2.1
                }));
            Channel partialIntWeightsVector = new Channel(new Vector<int>(
                new[]
                {
                    11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 25, 26, 27, 28, 29, 30, 30, 29, 28, 27, 26, 25, 55,
                    56, 57, 58, 59, 60
                }));
            Channel channelVectorSizeZero = new Channel(new Vector<double>(new double[0]));
            Channel actual = Numeric.Bin.INTEG(channel, partialIntWeightsVector, channelVectorSizeZero);
            Vector<double> expectedVector = new Vector<double>(new[] { 321.2, 0.9, -1099 });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }
        
        /// <summary>
        /// A one-element base of 1000 divides every bin: 7,172,000 / 1000 = 7172, then 16544 and
        /// 25090.
        /// </summary>
        [TestMethod]
        public void IntegWithBaseChannelSizeOnePartialIntWeightsVectorReturnsThreeDoubleItems()
        {
            Channel channel = new Channel(new Vector<int>(
                new[]
                {
                    30000, 31000, 32000, 33000, 34000, 35000, 36000, 37000, 38000, 39000, 40000, 41000, 30000, 31000,
                    32000, 33000, 34000, 35000, 36000, 37000, 38000, 39000, 40000, 41000, 30000, 31000, 32000, 33000,
                    34000, 35000, 36000, 37000, 38000, 39000, 40000, 41000
                }));
            Channel partialIntWeightsVector = new Channel(new Vector<int>(
                new[]
                {
                    11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 43, 44, 55,
                    56, 57, 58, 59, 60
                }));
            Channel channelVectorSizeOne = new Channel(new Vector<double>(new[] { 1000d }));
            Channel actual = Numeric.Bin.INTEG(channel, partialIntWeightsVector, channelVectorSizeOne);
            Vector<double> expectedVector = new Vector<double>(new[] { 7172d, 16544d, 25090d });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }
        
        /// <summary>
        /// With base values 100, 1000 and 10000, every expected result uses the first one:
        /// 7,172,000 / 100 = 71720, 16,544,000 / 100 = 165440 and 25,090,000 / 100 = 250900. The
        /// base values are not matched to bins one by one.
        /// </summary>
        [TestMethod]
        public void IntegWithBaseChannelSizeThreePartialIntWeightsVectorReturnsThreeDoubleItems()
        {
            Channel channel = new Channel(new Vector<int>(
                new[]
                {
                    30000, 31000, 32000, 33000, 34000, 35000, 36000, 37000, 38000, 39000, 40000, 41000, 30000, 31000,
                    32000, 33000, 34000, 35000, 36000, 37000, 38000, 39000, 40000, 41000, 30000, 31000, 32000, 33000,
                    34000, 35000, 36000, 37000, 38000, 39000, 40000, 41000
                }));
            Channel partialIntWeightsVector = new Channel(new Vector<int>(
                new[]
                {
                    11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 43, 44, 55,
                    56, 57, 58, 59, 60
                }));
            Channel channelVectorSizeOne = new Channel(new Vector<double>(new[] { 100d, 1000d, 10000d}));
            Channel actual = Numeric.Bin.INTEG(channel, partialIntWeightsVector, channelVectorSizeOne);
            Vector<double> expectedVector = new Vector<double>(new[] { 71720d, 165440d, 250900d });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector, Epsilon_06), true);
        }
        
        /// <summary>
        /// 48,806,000 / 100000 = 488.06, compared exactly.
        /// </summary>
        [TestMethod]
        public void IntegWithBaseWithoutBinsPartialIntWeightsVectorReturnsThreeDoubleItems()
        {
            Channel channel = new Channel(new Vector<int>(
                new[]
                {
                    30000, 31000, 32000, 33000, 34000, 35000, 36000, 37000, 38000, 39000, 40000, 41000, 30000, 31000,
                    32000, 33000, 34000, 35000, 36000, 37000, 38000, 39000, 40000, 41000, 30000, 31000, 32000, 33000,
                    34000, 35000, 36000, 37000, 38000, 39000, 40000, 41000
                }));
            Channel partialIntWeightsVector = new Channel(new Vector<int>(
                new[]
                {
                    11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 43, 44, 55,
                    56, 57, 58, 59, 60
                }));
            UninitializeBinContext();
            Channel actual = Numeric.Bin.INTEG(channel, partialIntWeightsVector, 100000);
            Vector<double> expectedVector = new Vector<double>(new[] { 488.06 });
            Channel expected = new Channel(expectedVector);            
            Vector<double> resultVector = (Vector<double>)actual.Vector;
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedVector), true);
        }
        
        /// <summary>
        /// Base -100 turns 240, 240 and 360 into -2.4, -2.4 and -3.6; a negative base flips the
        /// sign of every bin.
        /// </summary>
        [TestMethod]
        public void IntegWithBaseSameSizeVectorsReturnsThreeDoubleItems()
        {
            Channel channel = new Channel(new Vector<double>(
                new[]
                {
                    10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 20.0d, 20.0d,
                    20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 30.0d, 30.0d, 30.0d, 30.0d,
                    30.0d, 30.0d, 30.0d, 30.0d, 30.0d, 30.0d, 30.0d, 30.0d
                }));
            Channel weights = new Channel(new Vector<double>(
                new[]
                {
                    2d, 2d, 2d, 2d, 2d, 2d, 2d, 2d, 2d, 2d, 2d, 2d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d,
                    1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d
                }));
            Assert.AreEqual(
                Numeric.Bin.INTEG(
                    channel, weights, -100
                ),
                new Channel(new Vector<double>(new[] { -2.4d, -2.4d, -3.6d}))); 
        }
        
        /// <summary>
        /// Unbinned: 840 / -100 = -8.4.
        /// </summary>
        [TestMethod]
        public void IntegWithBaseWithoutBinsSameSizeVectorsReturnsOneDoubleItem()
        {
            Channel channel = new Channel(new Vector<double>(
                new[]
                {
                    10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 10.0d, 20.0d, 20.0d,
                    20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 20.0d, 30.0d, 30.0d, 30.0d, 30.0d,
                    30.0d, 30.0d, 30.0d, 30.0d, 30.0d, 30.0d, 30.0d, 30.0d
                }));
            Channel weights = new Channel(new Vector<double>(
                new[]
                {
                    2d, 2d, 2d, 2d, 2d, 2d, 2d, 2d, 2d, 2d, 2d, 2d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d,
                    1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d
                }));
            UninitializeBinContext();
            Channel expected = new Channel(new Vector<double>(new[] { -8.4d }));
            Channel actual = Numeric.Bin.INTEG(channel, weights, -100);
            Assert.AreEqual(expected, actual); 
        }
        
        /// <summary>
        /// Bin 1 and the unbinned scalar call both give 8.2 × -3.2 / -4 = 6.56. Bins 2 and 3 have
        /// no input values and are NaN.
        /// </summary>
        [TestMethod]
        public void IntegWitBaseBothInputChannelsAsDoubles()
        {
            Channel actual = Numeric.Bin.INTEG(new[] {8.2d, 0d, 0d, 0d, 0d, 0d, 0d, 0d, 0d, 0d, 0d, 0d}, -3.2d, -4d);
            Assert.AreEqual(new Channel(new Vector<double>(new[] { 6.56d, double.NaN, double.NaN })), actual);
            UninitializeBinContext();
            actual = Numeric.Bin.INTEG(8.2d, -3.2d, -4d);
            Assert.AreEqual(new Channel(new Vector<double>(new[] { 6.56d })), actual);
        }

        #endregion
    }
}
