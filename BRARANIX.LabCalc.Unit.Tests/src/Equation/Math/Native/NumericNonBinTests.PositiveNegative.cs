/*
 * Checks two element-wise filters on Channel data through MSTest: Numeric.POSITIVE keeps values
 * above zero, and Numeric.NEGATIVE keeps values below zero, with every other element swapped for a
 * replacement value. Each test wraps a literal Vector<T> of double, int or string in a Channel,
 * calls the filter with a scalar or Channel replacement, and compares the result with a hand-built
 * expected vector. Tests whose expected data holds NaN or infinities, or that pass a Channel
 * replacement, take the Vector out of the result Channel and check it with
 * Utilities.CompareDoubleVectors; the rest compare whole Channels with Assert.AreEqual. The tests
 * only read the shared member Epsilon_06 and build all other data locally, so they can run in any
 * order.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using BRARANIX.LabCalc.TestData.DataModel;

namespace BRARANIX.LabCalc.Equation.Math.Native
{
    public partial class NumericNonBinTests
    {
        #region Methods

        #region PositiveTests

        /// <summary> Result Return double Array\n Result vector always double </summary>
        [TestMethod]
        public void PosZeroReplInputDblArrayReturnsDblArray()
        {
            // Nine mixed-sign doubles with replacement 0.0: four are negative (-10.23, -0.0001,
            // -40.234, -25.11) and five are positive, including the small Epsilon_06.
            object aResult = Numeric.POSITIVE(new Channel(new Vector<double>(-10.23,
                                                                             Epsilon_06,
                                                                             6.0,
                                                                             11.234,
                                                                             -0.0001,
                                                                             1.34,
                                                                             -40.234,
                                                                             -25.11,
                                                                             11.03)),
                                              0.0);
            // Traced through the input, the four negative slots become 0.0 and the five positive
            // ones stay as they are. The case -0.0001 to 0.0 shows that any value below zero is
            // replaced, however small its size, with no tolerance band around zero.
            object Expected = new Channel(new Vector<double>(0.0, Epsilon_06, 6.0, 11.234, 0.0, 1.34, 0.0, 0.0, 11.03));
            // Both arguments are typed object, so Assert.AreEqual compares them through Equals.
            // The check passes only if Channel equality matches two separately built instances by
            // their element values.
            Assert.AreEqual(aResult, Expected);
        }

        /// <summary> Result Return double Array\n Result vector always double </summary>
        [TestMethod]
        public void PosZeroReplInputStringArrayReturnsDblArray()
        {
            // Ten strings with leading and trailing spaces, trailing zeros ("6.000") and exponent
            // notation ("1.2E+4"). The expectation requires the filter to read all of these as
            // numbers before testing their sign.
            object aResult = Numeric.POSITIVE(new Channel(new Vector<string>(" -10.23",
                                                                             "0.000001 ",
                                                                             " 6.000",
                                                                             "11.234",
                                                                             " -0.0001  ",
                                                                             " 1.34",
                                                                             "1.2E+4",
                                                                             "-40.234",
                                                                             " -25.11",
                                                                             " 11.03  ")),
                                              0.0);
            // The expected vector is Vector<double> although the input was strings, so parsed text
            // comes out as doubles. "1.2E+4" reads as 12000.0 and is kept because it is positive.
            // "0.000001 " is expected to match Epsilon_06, and the four negative strings become
            // 0.0.
            object Expected = new Channel(new Vector<double>(0.0,
                                                             Epsilon_06,
                                                             6.0,
                                                             11.234,
                                                             0.0,
                                                             1.34,
                                                             12000.0,
                                                             0.0,
                                                             0.0,
                                                             11.03));
            // For this comparison to hold, the element type of the result must be double as well
            // as the values matching, since the input vector held strings.
            Assert.AreEqual(aResult, Expected);
        }

        /// <summary> Result Return double Array\n Result vector always double </summary>
        /// <remarks> NaN is a double </remarks>
        [TestMethod]
        public void PosZeroReplInputDblArrayReturnsSpecificItems()
        {
            // Only IEEE special values with replacement 0.0. This isolates how NaN and each
            // infinity are classed by the positive test.
            object aResult = Numeric.POSITIVE(new Channel(new Vector<double>(double.NaN,
                                                                             double.NegativeInfinity,
                                                                             double.PositiveInfinity)),
                                              0.0);
            // NaN is not greater than zero and negative infinity is below it, so both become 0.0.
            // Positive infinity counts as positive and passes through unchanged.
            object Expected = new Channel(new Vector<double>(0.0, 0.0, double.PositiveInfinity));
            // A plain Equals comparison works here because the expected vector holds no NaN, and
            // positive infinity compares equal to itself.
            Assert.AreEqual(aResult, Expected);
        }

        /// <summary> Result Return double Array\n Result vector always double </summary>
        [TestMethod]
        public void PosZeroReplInputIntArrayReturnsIntItemsSize36()
        {
            // Thirty-six ints with replacement 0.0. Twelve are negative (positions 1, 5, 6, 7, 11,
            // 15, 17, 24, 26, 30, 31 and 36) and twenty-four are positive.
            object aResult = Numeric.POSITIVE(new Channel(new Vector<int>(-6845, 
                                                                          7269, 
                                                                          7691, 
                                                                          8154, 
                                                                          -8537, 
                                                                          -8891, 
                                                                          -9215, 
                                                                          9528, 
                                                                          9875, 
                                                                          10179, 
                                                                          -10554, 
                                                                          10903, 
                                                                          11196,
                                                                          11626, 
                                                                          -12012, 
                                                                          12456, 
                                                                          -12979, 
                                                                          13516, 
                                                                          14201, 
                                                                          15233, 
                                                                          15565, 
                                                                          15730, 
                                                                          15934, 
                                                                          -16358, 
                                                                          16745, 
                                                                          -17211, 
                                                                          17616, 
                                                                          17928, 
                                                                          18394, 
                                                                          -18802, 
                                                                          -19287, 
                                                                          19699, 
                                                                          20011, 
                                                                          20481, 
                                                                          20905, 
                                                                          -21331)),
                                              0.0);
            // The expected vector is Vector<int>, not double. For int input with a double
            // replacement, this test expects the int element type to be kept and 0.0 to be stored
            // as int 0 in each of the twelve negative slots.
            object Expected = new Channel(new Vector<int>(0, 
                                                          7269, 
                                                          7691, 
                                                          8154, 
                                                          0, 
                                                          0, 
                                                          0, 
                                                          9528, 
                                                          9875, 
                                                          10179,
                                                          0, 
                                                          10903, 
                                                          11196,
                                                          11626,
                                                          0, 
                                                          12456, 
                                                          0, 
                                                          13516, 
                                                          14201,
                                                          15233,
                                                          15565, 
                                                          15730,
                                                          15934,
                                                          0, 
                                                          16745,
                                                          0, 
                                                          17616,
                                                          17928,
                                                          18394,
                                                          0, 
                                                          0, 
                                                          19699,
                                                          20011,
                                                          20481,
                                                          20905,
                                                          0));
            // Equals must match both the int element type and all thirty-six values, so a result
            // converted to double would not compare equal here.
            Assert.AreEqual(aResult,
                            Expected);
        }

        /// <summary> Result Return double Array\n Result vector always double </summary>
        [TestMethod]
        public void PosZeroReplInputDblArrayReturnsDblItemsSize36()
        {
            // The same thirty-six magnitudes as the int test but with fractional parts, and with
            // the same twelve positions negative, so each position maps one to one onto the int
            // case.
            object aResult = Numeric.POSITIVE(new Channel(new Vector<double>(-6845.06,
                                                                             7269.25,
                                                                             7691.14,
                                                                             8154.51,
                                                                             -8537.82,
                                                                             -8891.35,
                                                                             -9215.69,
                                                                             9528.27,
                                                                             9875.02,
                                                                             10179.4,
                                                                             -10554.5,
                                                                             10903.3,
                                                                             11196.2,
                                                                             11626.9,
                                                                             -12012.9,
                                                                             12456.5,
                                                                             -12979.4,
                                                                             13516.0,
                                                                             14201.0,
                                                                             15233.1,
                                                                             15565.9,
                                                                             15730.4,
                                                                             15934.5,
                                                                             -16358.2,
                                                                             16745.0,
                                                                             -17211.2,
                                                                             17616.8,
                                                                             17928.0,
                                                                             18394.1,
                                                                             -18802.6,
                                                                             -19287.3,
                                                                             19699.8,
                                                                             20011.3,
                                                                             20481.0,
                                                                             20905.1,
                                                                             -21331.6)),
                                              0.0);
            // The bare literal 0 entries among the 0.0 values are converted implicitly to double
            // by the params double[] argument, so every replaced slot holds 0.0.
            object Expected = new Channel(new Vector<double>(0.0,
                                                             7269.25,
                                                             7691.14,
                                                             8154.51,
                                                             0.0,
                                                             0.0,
                                                             0.0,
                                                             9528.27,
                                                             9875.02,
                                                             10179.4,
                                                             0.0,
                                                             10903.3,
                                                             11196.2,
                                                             11626.9,
                                                             0,
                                                             12456.5,
                                                             0,
                                                             13516.0,
                                                             14201.0,
                                                             15233.1,
                                                             15565.9,
                                                             15730.4,
                                                             15934.5,
                                                             0.0,
                                                             16745.0,
                                                             0.0,
                                                             17616.8,
                                                             17928.0,
                                                             18394.1,
                                                             0.0,
                                                             0.0,
                                                             19699.8,
                                                             20011.3,
                                                             20481.0,
                                                             20905.1,
                                                             0.0));
            // The element-by-element check covers all twelve replaced slots and all twenty-four
            // kept values in this double version.
            Assert.AreEqual(aResult, Expected);
        }
        /// <summary> 
        /// Return double vector\n 
        /// Result vector always double 
        /// </summary>
        [TestMethod]
        public void PosReplPos()
        {
            // Twelve values mixing NaN, both infinities, negatives and positives, with a nonzero
            // replacement 3.1415 in place of zero.
            object aResult = Numeric.POSITIVE(new Channel(new Vector<double>(double.NaN,
                                                                             double.NegativeInfinity,
                                                                             double.PositiveInfinity,
                                                                             -10.23,
                                                                             Epsilon_06,
                                                                             6.0,
                                                                             11.234,
                                                                             -0.0001,
                                                                             1.34,
                                                                             -40.234,
                                                                             -25.11,
                                                                             11.03)),
                                              3.1415);
            // Traced through the input, six slots are replaced (NaN, -Infinity, -10.23, -0.0001,
            // -40.234 and -25.11) and six are kept (+Infinity, Epsilon_06, 6.0, 11.234, 1.34 and
            // 11.03). This matches the zero-replacement tests with 3.1415 substituted.
            Vector<double> aExpected = new Vector<double>(3.1415,
                                                          3.1415,
                                                          double.PositiveInfinity,
                                                          3.1415,
                                                          Epsilon_06,
                                                          6.0,
                                                          11.234,
                                                          3.1415,
                                                          1.34,
                                                          3.1415,
                                                          3.1415,
                                                          11.03);
            // POSITIVE's result is held as object, so it is cast back to Channel to reach its
            // Vector. The cast throws InvalidCastException if the result is some other type.
            Channel aChannelResult = (Channel)aResult;
            Channel aChannelExpected = new Channel(aExpected);
            // Casting the Vector property to Vector<double> makes the test fail with an exception
            // if the result carries another element type. The bool from CompareDoubleVectors is
            // then asserted to be true.
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)aChannelResult.Vector,
                                                           aExpected),
                            true);
        }

        /// <summary> Return double vector\n Result vector always double </summary>
        [TestMethod]
        public void PosReplNeg()
        {
            // Same twelve inputs, but the replacement -45.45 is itself negative.
            object aResult = Numeric.POSITIVE(new Channel(new Vector<double>(double.NaN,
                                                                             double.NegativeInfinity,
                                                                             double.PositiveInfinity,
                                                                             -10.23,
                                                                             Epsilon_06,
                                                                             6.0,
                                                                             11.234,
                                                                             -0.0001,
                                                                             1.34,
                                                                             -40.234,
                                                                             -25.11,
                                                                             11.03)),
                                              -45.45);
            // The expected output holds -45.45 in six slots. The replacement value is therefore
            // written as given and not re-checked for sign, so a POSITIVE result can still contain
            // values below zero.
            Vector<double> aExpected = new Vector<double>(-45.45,
                                                          -45.45,
                                                          double.PositiveInfinity,
                                                          -45.45,
                                                          Epsilon_06,
                                                          6.0,
                                                          11.234,
                                                          -45.45,
                                                          1.34,
                                                          -45.45,
                                                          -45.45,
                                                          11.03);
            Channel aChannelResult = (Channel)aResult;
            Channel aChannelExpected = new Channel(aExpected);
            // The expected vector holds +Infinity, so this check goes through CompareDoubleVectors
            // rather than a Channel comparison.
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)aChannelResult.Vector,
                                                           aExpected),
                            true);
        }

        /// <summary> Result Return double Vector\n Result vector always double </summary>
        /// <remarks> NaN is a double </remarks>
        [TestMethod]
        public void PosReplNaN()
        {
            // Same twelve inputs, with NaN used as the replacement.
            object aResult = Numeric.POSITIVE(new Channel(new Vector<double>(double.NaN,
                                                                             double.NegativeInfinity,
                                                                             double.PositiveInfinity,
                                                                             -10.23,
                                                                             Epsilon_06,
                                                                             6.0,
                                                                             11.234,
                                                                             -0.0001,
                                                                             1.34,
                                                                             -40.234,
                                                                             -25.11,
                                                                             11.03)),
                                              double.NaN);
            // Each of the six replaced slots, including the one that already held NaN, is expected
            // to hold NaN. Only the six positive inputs keep numeric values.
            Vector<double> aExpected = new Vector<double>(double.NaN,
                                                          double.NaN,
                                                          double.PositiveInfinity,
                                                          double.NaN,
                                                          Epsilon_06,
                                                          6.0,
                                                          11.234,
                                                          double.NaN,
                                                          1.34,
                                                          double.NaN,
                                                          double.NaN,
                                                          11.03);
            Channel aChannelResult = (Channel)aResult;
            Channel aChannelExpected = new Channel(aExpected);
            // Under IEEE comparison NaN never equals NaN, so plain element equality would report
            // these vectors as different. The outcome depends on how CompareDoubleVectors treats a
            // pair of NaN values.
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)aChannelResult.Vector,
                                                           aExpected),
                            true);
        }

        /// <summary> Result Return double Vector\n Result vector always double </summary>
        /// <remarks> NaN is a double </remarks>
        [TestMethod]
        public void PosReplNegInf()
        {
            // Same twelve inputs, with negative infinity used as the replacement.
            object aResult = Numeric.POSITIVE(new Channel(new Vector<double>(double.NaN,
                                                                             double.NegativeInfinity,
                                                                             double.PositiveInfinity,
                                                                             -10.23,
                                                                             Epsilon_06,
                                                                             6.0,
                                                                             11.234,
                                                                             -0.0001,
                                                                             1.34,
                                                                             -40.234,
                                                                             -25.11,
                                                                             11.03)),
                                              double.NegativeInfinity);
            // The -Infinity input is replaced by -Infinity, so that slot looks unchanged. NaN and
            // the four finite negatives also become -Infinity, which gives six in total.
            Vector<double> aExpected = new Vector<double>(double.NegativeInfinity,
                                                          double.NegativeInfinity,
                                                          double.PositiveInfinity,
                                                          double.NegativeInfinity,
                                                          Epsilon_06,
                                                          6.0,
                                                          11.234,
                                                          double.NegativeInfinity,
                                                          1.34,
                                                          double.NegativeInfinity,
                                                          double.NegativeInfinity,
                                                          11.03);
            Channel aChannelResult = (Channel)aResult;
            Channel aChannelExpected = new Channel(aExpected);
            // The expected vector mixes both infinities, so comparison relies on
            // CompareDoubleVectors handling infinite values position by position.
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)aChannelResult.Vector,
                                                           aExpected),
                            true);
        }

        /// <summary> Result Return double Vector\n Result vector always double </summary>
        /// <remarks> NaN is a double </remarks>
        [TestMethod]
        public void PosReplPosInf()
        {
            // Same twelve inputs, with positive infinity used as the replacement.
            object aResult = Numeric.POSITIVE(new Channel(new Vector<double>(double.NaN,
                                                                             double.NegativeInfinity,
                                                                             double.PositiveInfinity,
                                                                             -10.23,
                                                                             Epsilon_06,
                                                                             6.0,
                                                                             11.234,
                                                                             -0.0001,
                                                                             1.34,
                                                                             -40.234,
                                                                             -25.11,
                                                                             11.03)),
                                              double.PositiveInfinity);
            // Seven slots are expected to hold +Infinity: the six replaced ones plus the original
            // +Infinity input, which is kept because it is positive.
            Vector<double> aExpected = new Vector<double>(double.PositiveInfinity,
                                                          double.PositiveInfinity,
                                                          double.PositiveInfinity,
                                                          double.PositiveInfinity,
                                                          Epsilon_06,
                                                          6.0,
                                                          11.234,
                                                          double.PositiveInfinity,
                                                          1.34,
                                                          double.PositiveInfinity,
                                                          double.PositiveInfinity,
                                                          11.03);
            Channel aChannelResult = (Channel)aResult;
            Channel aChannelExpected = new Channel(aExpected);
            // The replaced slots and the kept +Infinity slot are indistinguishable in the output,
            // so this check cannot tell which path produced them.
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)aChannelResult.Vector,
                                                           aExpected),
                            true);
        }

        /// <summary> 
        /// Result Return double Array\n 
        /// Result vector always double 
        /// </summary>
        [TestMethod]
        public void PosChannelNullVectorExp()
        {
            // The same twelve test values, built as a named input Channel so it can be passed to
            // the overload that takes a Channel as the replacement.
            Channel aInput = new Channel(new Vector<double>(double.NaN,
                                                            double.NegativeInfinity,
                                                            double.PositiveInfinity,
                                                            -10.23,
                                                            Epsilon_06,
                                                            6.0,
                                                            11.234,
                                                            -0.0001,
                                                            1.34,
                                                            -40.234,
                                                            -25.11,
                                                            11.03));
            // The cast to System.Array picks the Channel constructor that takes an array and wraps
            // a null one, giving a replacement Channel with no data.
            Channel aExp = new Channel((System.Array)null);
            // This overload takes the replacement as a Channel and is typed to return Channel, so
            // no cast is needed afterwards.
            Channel Result = Numeric.POSITIVE(aInput, aExp);
            // With a replacement Channel that holds no array, the six replaced slots are expected
            // to hold 0.0, the same result as passing a scalar 0.0 replacement.
            Vector<double> Expected = new Vector<double>(0.0,
                                                         0.0,
                                                         double.PositiveInfinity,
                                                         0.0,
                                                         Epsilon_06,
                                                         6.0,
                                                         11.234,
                                                         0.0,
                                                         1.34,
                                                         0.0,
                                                         0.0,
                                                         11.03);
            Channel ExpectedChannel = new Channel(Expected);
            // Result.Vector is cast to Vector<double>, so a result with another element type would
            // throw here rather than fail the assertion.
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)Result.Vector,
                                                           Expected),
                            true);
        }

        /// <summary> 
        /// Result Return double Array\n 
        /// Result vector always double 
        /// </summary>
        [TestMethod]
        public void PosChannelSizeZeroVectorExp()
        {
            // The same twelve values again, this time paired with an empty replacement Channel.
            Channel aInput = new Channel(new Vector<double>(double.NaN,
                                                            double.NegativeInfinity,
                                                            double.PositiveInfinity,
                                                            -10.23,
                                                            Epsilon_06,
                                                            6.0,
                                                            11.234,
                                                            -0.0001,
                                                            1.34,
                                                            -40.234,
                                                            -25.11,
                                                            11.03));
            // A replacement Channel built around a zero-length double array. It is present but has
            // no element to supply.
            Channel aExp = new Channel(new Vector<double>(new double[0]));
            // Same Channel-replacement overload as the null case, so the two tests can be
            // contrasted directly.
            Channel Result = Numeric.POSITIVE(aInput, aExp);
            // An empty replacement vector is expected to behave like a null one, with 0.0 written
            // into every replaced slot.
            Vector<double> Expected = new Vector<double>(0.0,
                                                         0.0,
                                                         double.PositiveInfinity,
                                                         0.0,
                                                         Epsilon_06,
                                                         6.0,
                                                         11.234,
                                                         0.0,
                                                         1.34,
                                                         0.0,
                                                         0.0,
                                                         11.03);
            Channel ExpectedChannel = new Channel(Expected);
            // Same check as the null-replacement test. Together they show that null and empty
            // replacement Channels are expected to give identical output.
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)Result.Vector,
                                                           Expected),
                            true);
        }

        /// <summary> 
        /// Result Return double Array\n 
        /// Result vector always double 
        /// </summary>
        [TestMethod]
        public void PosChannelSizeOneVectorExp()
        {
            // The same twelve values, now paired with a one-element replacement Channel.
            Channel aInput = new Channel(new Vector<double>(double.NaN,
                                                            double.NegativeInfinity,
                                                            double.PositiveInfinity,
                                                            -10.23,
                                                            Epsilon_06,
                                                            6.0,
                                                            11.234,
                                                            -0.0001,
                                                            1.34,
                                                            -40.234,
                                                            -25.11,
                                                            11.03));
            // A single-element replacement Channel holding 0.154.
            Channel aExp = new Channel(new Vector<double>(0.154));
            // With one element available, the filter is expected to use that value rather than
            // fall back to 0.0.
            Channel Result = Numeric.POSITIVE(aInput, aExp);
            // The one replacement value 0.154 is expected in all six replaced slots, so a single
            // element is applied to every position that fails the test.
            Vector<double> Expected = new Vector<double>(0.154,
                                                         0.154,
                                                         double.PositiveInfinity,
                                                         0.154,
                                                         Epsilon_06,
                                                         6.0,
                                                         11.234,
                                                         0.154,
                                                         1.34,
                                                         0.154,
                                                         0.154,
                                                         11.03);
            Channel ExpectedChannel = new Channel(Expected);
            // An extra Epsilon_06 argument is passed to CompareDoubleVectors here, unlike the
            // two-argument calls above.
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)Result.Vector,
                                                           Expected,
                                                           Epsilon_06),
                            true);
        }

        /// <summary> 
        /// Result Return double Array\n 
        /// Result vector always double 
        /// </summary>
        [TestMethod]
        public void PosChannelSizeThreeVectorExp()
        {
            // The same twelve values written on two lines, paired with a replacement Channel
            // holding three elements.
            Channel aInput = new Channel(new Vector<double>(double.NaN,
            double.NegativeInfinity,double.PositiveInfinity,-10.23,Epsilon_06,6.0,11.234,-0.0001,1.34,-40.234,-25.11,11.03));
            // A three-element replacement Channel whose first element, -0.81, is negative.
            Channel aExp = new Channel(new Vector<double>(-0.81,0.26,0.15));
            Channel Result = Numeric.POSITIVE(aInput, aExp);
            // Only the first replacement element, -0.81, appears, in all six replaced slots. 0.26
            // and 0.15 do not appear anywhere, so extra replacement elements are expected to be
            // ignored rather than matched by position.
            Vector<double> Expected = new Vector<double>(-0.81,-0.81,double.PositiveInfinity,-0.81,Epsilon_06,6.0,11.234,-0.81,1.34,-0.81,-0.81,11.03);
            Channel ExpectedChannel = new Channel(Expected);
            // Again uses the three-argument CompareDoubleVectors form with Epsilon_06.
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)Result.Vector,
                                                           Expected,
                                                           Epsilon_06),
                            true);
        }

        /// <summary> Result Return int array\n Result vector always double </summary>
        [TestMethod]
        public void PosInputIntArrayReturnsIntItemsSize36()
        {
            // The thirty-six int inputs from the zero-replacement test, now with the double
            // replacement 16D, written with the D suffix to make it a double.
            object aResult = Numeric.POSITIVE(new Channel(new Vector<int>(-6845, 
                                                                          7269, 
                                                                          7691, 
                                                                          8154, 
                                                                          -8537, 
                                                                          -8891, 
                                                                          -9215, 
                                                                          9528, 
                                                                          9875, 
                                                                          10179, 
                                                                          -10554, 
                                                                          10903, 
                                                                          11196,
                                                                          11626, 
                                                                          -12012, 
                                                                          12456, 
                                                                          -12979, 
                                                                          13516, 
                                                                          14201, 
                                                                          15233, 
                                                                          15565, 
                                                                          15730, 
                                                                          15934, 
                                                                          -16358, 
                                                                          16745, 
                                                                          -17211, 
                                                                          17616, 
                                                                          17928, 
                                                                          18394, 
                                                                          -18802, 
                                                                          -19287, 
                                                                          19699, 
                                                                          20011, 
                                                                          20481, 
                                                                          20905, 
                                                                          -21331)),
                                              16D);
            // Expected as Vector<int> with 16 in the twelve negative slots. The double 16.0 is
            // stored as the int 16, and the positive ints stay unchanged.
            object Expected = new Channel(new Vector<int>(16, 
                                                          7269, 
                                                          7691, 
                                                          8154, 
                                                          16, 
                                                          16, 
                                                          16, 
                                                          9528, 
                                                          9875, 
                                                          10179,
                                                          16, 
                                                          10903, 
                                                          11196,
                                                          11626,
                                                          16, 
                                                          12456, 
                                                          16, 
                                                          13516, 
                                                          14201,
                                                          15233,
                                                          15565, 
                                                          15730,
                                                          15934,
                                                          16, 
                                                          16745,
                                                          16, 
                                                          17616,
                                                          17928,
                                                          18394,
                                                          16, 
                                                          16, 
                                                          19699,
                                                          20011,
                                                          20481,
                                                          20905,
                                                          16));
            // Equals must match the int element type as well as the values, exactly as in the
            // zero-replacement int test.
            Assert.AreEqual(aResult,
                            Expected);
        }

        /// <summary> Result Return double Array\n Result vector always double </summary>
        [TestMethod]
        public void PosInputDblArrayReturnsDnlItemsSize36()
        {
            // The thirty-six double inputs, with replacement 16D.
            object aResult = Numeric.POSITIVE(new Channel(new Vector<double>(-6845.06,
                                                                             7269.25,
                                                                             7691.14,
                                                                             8154.51,
                                                                             -8537.82,
                                                                             -8891.35,
                                                                             -9215.69,
                                                                             9528.27,
                                                                             9875.02,
                                                                             10179.4,
                                                                             -10554.5,
                                                                             10903.3,
                                                                             11196.2,
                                                                             11626.9,
                                                                             -12012.9,
                                                                             12456.5,
                                                                             -12979.4,
                                                                             13516.0,
                                                                             14201.0,
                                                                             15233.1,
                                                                             15565.9,
                                                                             15730.4,
                                                                             15934.5,
                                                                             -16358.2,
                                                                             16745.0,
                                                                             -17211.2,
                                                                             17616.8,
                                                                             17928.0,
                                                                             18394.1,
                                                                             -18802.6,
                                                                             -19287.3,
                                                                             19699.8,
                                                                             20011.3,
                                                                             20481.0,
                                                                             20905.1,
                                                                             -21331.6)),
                                              16D);
            // Each of the twelve negative positions becomes 16.0. The two bare 16 literals are
            // converted to 16.0 by the params double[] argument.
            object Expected = new Channel(new Vector<double>(16.0,
                                                             7269.25,
                                                             7691.14,
                                                             8154.51,
                                                             16.0,
                                                             16.0,
                                                             16.0,
                                                             9528.27,
                                                             9875.02,
                                                             10179.4,
                                                             16.0,
                                                             10903.3,
                                                             11196.2,
                                                             11626.9,
                                                             16,
                                                             12456.5,
                                                             16,
                                                             13516.0,
                                                             14201.0,
                                                             15233.1,
                                                             15565.9,
                                                             15730.4,
                                                             15934.5,
                                                             16.0,
                                                             16745.0,
                                                             16.0,
                                                             17616.8,
                                                             17928.0,
                                                             18394.1,
                                                             16.0,
                                                             16.0,
                                                             19699.8,
                                                             20011.3,
                                                             20481.0,
                                                             20905.1,
                                                             16.0));
            // A whole-Channel comparison is enough here because the expected vector holds no NaN
            // or infinity.
            Assert.AreEqual(aResult, Expected);
        }

        /// <summary> 
        /// Return double vector\n 
        /// Result vector always double 
        /// </summary>
        [TestMethod]
        public void PosInputChannelAsDouble()
        {
            // The explicit conversion (Channel)15.0 turns a scalar double into a Channel. The
            // expected one-element vector shows it is stored as a single-item Vector<double>.
            // Since 15.0 is positive, the replacement 0.111 is not used.
            object aPosResult = Numeric.POSITIVE((Channel)15.0, 0.111);
            // The expected Channel is built from a one-element vector, so the scalar conversion
            // and this constructor must give Channels that compare equal.
            Channel Expected = new Channel(new Vector<double>(15.0));
            Assert.AreEqual(aPosResult, Expected);
            // only positive inputs are accepted
            aPosResult = Numeric.POSITIVE((Channel)(-15.0), 0.111);
            // -15.0 is wrapped in parentheses because C# would read (Channel)-15.0 as a
            // subtraction. Being negative, the single value is expected to become the replacement
            // 0.111.
            Expected = new Channel(new Vector<double>(0.111));
            // The result is still a one-element Vector<double>. Only its value changes, to the
            // replacement.
            Assert.AreEqual(aPosResult, Expected);
        }

        #endregion PositiveTests

        /// <summary> 
        /// Return double vector\n 
        /// Result vector always double 
        /// </summary>
        [TestMethod]
        public void NegZeroReplNullInputChannelReturnsNull()
        {
            // A null input Channel is expected to give back null rather than throw.
            Channel Result = Numeric.NEGATIVE(null, 0.0);
            Channel Expected = null;
            // Assert.AreEqual passes when both arguments are null, so this fails only if NEGATIVE
            // returns an object or throws.
            Assert.AreEqual(Result, Expected);
        }

        /// <summary> Result Return double Array\n Result vector always double </summary>
        [TestMethod]
        public void NegZeroReplNullInputVectorReturnsNull()
        {
            // A Channel that exists but wraps a null array is expected to produce null as well,
            // not a Channel with an empty or null vector.
            Channel Result = Numeric.NEGATIVE(new Channel((System.Array)null), 0.0);
            Channel Expected = null;
            // This treats a Channel with no data the same as a missing Channel on the NEGATIVE
            // path.
            Assert.AreEqual(Result, Expected);
        }

        /// <summary> Result Return double Array\n Result vector always double </summary>
        [TestMethod]
        public void NegZeroReplEmptyInputVectorReturnsEmptyOutputVector()
        {
            // The parameterless Vector<double> constructor is used as an empty vector with no
            // elements.
            Vector<double> vb1 = new Vector<double>();
            Channel Result = Numeric.NEGATIVE(new Channel(vb1), 0.0); // no change
            // The expected Channel wraps the same vb1 instance that was given to NEGATIVE.
            Channel Expected = new Channel(vb1);
            // The check uses the == operator, not Assert.AreEqual. The outcome depends on how
            // Channel defines == for two distinct instances built from one vector.
            Assert.AreEqual(Result == Expected, true);
        }

        /// <summary> Result Return double Array\n Result vector always double </summary>
        [TestMethod]
        public void NegZeroReplInputIntArrayReturnsIntIArray()
        {
            // Seven ints including 0, with replacement 0.0. 0 is neither below nor above zero, so
            // it falls on the replaced side here.
            object aResult = Numeric.NEGATIVE(new Channel(new Vector<int>(-10, 0, 1, 6, -40, -25, 11)), 0.0);
            // Unlike the POSITIVE int tests, which expect Vector<int>, NEGATIVE on int input is
            // expected to return Vector<double>. The three negatives are kept as -10.0, -40.0 and
            // -25.0, and 0, 1, 6 and 11 become 0.0.
            object Expected = new Channel(new Vector<double>(-10.0, 0.0, 0.0, 0.0, -40.0, -25.0, 0.0));
            // Equals must match the double element type, so an int result vector with the same
            // values would not compare equal here.
            Assert.AreEqual(aResult, Expected);
        }

        /// <summary> Result Return double Array\n Result vector always double </summary>
        [TestMethod]
        public void NegZeroReplInputDblArrayReturnsDblArray()
        {
            // The nine mixed-sign doubles from the first POSITIVE test, now filtered to keep only
            // values below zero.
            object aResult = Numeric.NEGATIVE(new Channel(new Vector<double>(-10.23,
                                                                             Epsilon_06,
                                                                             6.0,
                                                                             11.234,
                                                                             -0.0001,
                                                                             1.34,
                                                                             -40.234,
                                                                             -25.11,
                                                                             11.03)),
                                              0.0);
            // Traced through the input, the four negatives (-10.23, -0.0001, -40.234 and -25.11)
            // are kept and the five positives, including Epsilon_06, become 0.0. This is the
            // mirror image of the POSITIVE result on the same data.
            object Expected = new Channel(new Vector<double>(-10.23, 0.0, 0.0, 0.0, -0.0001, 0.0, -40.234, -25.11, 0.0));
            // Equals compares all nine doubles, and none are NaN, so a whole-Channel comparison is
            // enough.
            Assert.AreEqual(aResult, Expected);
        }

        /// <summary> Result Return double Array\n Result vector always double </summary>
        [TestMethod]
        public void NegZeroReplInputStringArrayReturnsDblArray()
        {
            // Ten padded numeric strings. Unlike the POSITIVE string test, the exponent entry here
            // is negative: "-1.2E+4".
            object aResult = Numeric.NEGATIVE(new Channel(new Vector<string>(" -10.23",
                                                                             "0.000001 ",
                                                                             " 6.000",
                                                                             "11.234",
                                                                             " -0.0001  ",
                                                                             " 1.34",
                                                                             "-1.2E+4",
                                                                             "-40.234",
                                                                             " -25.11",
                                                                             " 11.03  ")),
                                              0.0);
            // "-1.2E+4" parses to -12000.0 and is kept, together with the other four negative
            // strings. The five positive strings, including "0.000001 ", become 0.0, and the
            // output type is double.
            object Expected = new Channel(new Vector<double>(-10.23, 0.0, 0.0, 0.0, -0.0001, 0.0, -12000.0, -40.234, -25.11, 0.0));
            // Equals compares the element type and all ten values against this expected double
            // Channel.
            Assert.AreEqual(aResult, Expected);
        }

        /// <summary> Result Return double Array\n Result vector always double </summary>
        [TestMethod]
        public void NegZeroReplInputDblArrayReturnsSpecificItems()
        {
            // The three IEEE special values with replacement 0.0, checking how NEGATIVE classes
            // each one.
            object aResult = Numeric.NEGATIVE(new Channel(new Vector<double>(double.NaN,
                                                                             double.NegativeInfinity,
                                                                             double.PositiveInfinity)),
                                              0.0);
            // NaN is not below zero, so it becomes 0.0. Negative infinity is kept and positive
            // infinity becomes 0.0, the reverse of POSITIVE on the same three values.
            Vector<double> Expected = new Vector<double>(0.0, double.NegativeInfinity, 0.0);
            // The object result is cast back to Channel to reach its Vector. The cast throws if
            // NEGATIVE returned another type.
            Channel aChanResult = (Channel)aResult;
            Channel ExpectedChannel = new Channel(Expected);
            // The expected vector holds -Infinity, so the comparison goes through
            // CompareDoubleVectors on the extracted Vector<double> rather than through Channel
            // equality.
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)aChanResult.Vector, Expected),
                            true);
        }
        #endregion Methods
    }
}
