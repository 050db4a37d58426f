using Microsoft.VisualStudio.TestTools.UnitTesting;
using BRARANIX.LabCalc.TestData.DataModel;
using static BRARANIX.LabCalc.Equation.Math.Utilities;
using static System.Math;
using static System.Double;

namespace BRARANIX.LabCalc.Equation.Math.Native
{
    /// <summary>
    /// Test complex non-binary functions in the <see cref="BRARANIX.LabCalc.Equation.Math.Native.Numeric"/> class.
    /// </summary>
    /// <remarks>
    /// <note type="implementnotes">
    /// <list type="bullet">
    /// <item>
    /// <term>
    /// <see cref="Channel"/> encapsulates a <see cref="BRARANIX.LabCalc.TestData.DataModel.Vector{T}"/>
    /// of <see cref="double"/> or <see cref="string"/> type.
    /// </term>
    /// </item>
    /// </list>
    /// </note>
    /// </remarks>
    public partial class NumericNonBinTests
    {

        #region NonBin-Numeric exp tests
        /// <summary>
        /// Tests <see cref="Numeric.EXP(Channel, double)"/> correctly processes an input
        /// <see cref="double"/>[] that contains NaN, Negative and Positive infinity.
        /// </summary>
        /// <remarks>
        /// This test method is a check for correct processing of <see cref="double"/> 
        /// values beyond [NaN, 0.0±].
        /// </remarks>
        [TestMethod]
        public void ExpInputDblArrayReturnsSpecificItems()
        {
            double[] inputItems = new[] { double.NaN, NegativeInfinity, PositiveInfinity };
            // exp(-infinity) is exactly 0 and exp(+infinity) is positive infinity, so the
            // comparison uses a tolerance of 0. This only passes if CompareDoubleVectors treats
            // NaN as equal to NaN and infinity as equal to infinity.
            double[] expectedItems = new[] { NaN, 0d, PositiveInfinity };

            // The second argument is E, yet the expected values are exp(x), that is e ^ x: for
            // example exp(2) = 7.389056099 in the double-input test.
            Channel actualResponse = Numeric.EXP(new Channel(new Vector<double>(inputItems)), E);
            Vector<double> expectedResponse = new Vector<double>(expectedItems);
            var channel = new Channel(expectedResponse);
            Assert.AreEqual(CompareDoubleVectors(
                (Vector<double>)actualResponse.Vector, 
                expectedResponse, 0), true);
        }

        /// <summary>
        /// Tests that the <see cref="Numeric.EXP(Channel, double)"/> correctly processes
        /// a <see cref="double"/>[] of 36-points.
        /// </summary>
        /// <remarks>
        /// This test method is a check for correct processing of up to 36-points
        /// in a <see cref="Vector{T}"/> of <see cref="double"/> values, and an implied
        /// parameter exp = <see cref="Math.E"/>.
        /// </remarks>
        [TestMethod]
        public void ExpInputIntArrayReturnsDblITemsSize36()
        {
            double[] inputItems = new[] { 0d, 0.001, 0.002, 0.0031, 0.0042, 0.0053, 
                0.0061, 0.0070, 0.0082, 0.0091, 0.0120, 0.0112, 0.0121, 0.0131, 0.0140,
                0.0150, 0.0160, 0.0170, 0.0180, 0.0190, 0.0210, 0.0213, 0.0220, 0.0232, 0.0240,
                0.0251, 0.0260, 0.0275, 0.0280, 0.0292, 0.0300, 0.0310, 0.0320, 0.0332,
                0.0340, 0.0351 };
            double[] expectedItems = new[]
                { 1, 1.0010005002, 1.0020020013, 1.00310481, 1.0042088324,
                1.0053140698, 1.0061186429, 1.0070245573, 1.0082337121, 1.0091415309,
                1.0120722889, 1.0112629548, 1.0121735012, 1.0131861809, 1.0140984589,
                1.0151130646, 1.0161286854, 1.0171453223, 1.0181629764, 1.0191816486,
                1.0212220516, 1.0215284642, 1.0222437845, 1.0234712133, 1.0242903179,
                1.0254176572, 1.0263409485, 1.0278816151, 1.0283956844, 1.0296305, 
                1.0304545340, 1.0314855039, 1.0325175053, 1.03375727, 1.0345846067,
                1.0357232759 };
            // The expected values are e ^ x for small x. For example, e ^ 0.001 = 1.0010005002,
            // and 0.0120 appears before 0.0112 on purpose to check that output order follows input
            // order.
            Channel actualResponse = Numeric.EXP(new Channel(new Vector<double>(inputItems)), E);
            Vector<double> expectedResponse = new Vector<double>(expectedItems);
            var channel = new Channel(expectedResponse);
            Assert.AreEqual(CompareDoubleVectors(
                (Vector<double>)actualResponse.Vector, 
                expectedResponse, Epsilon_06), true);
        }

        /// <summary>
        /// Tests <see cref="Numeric.EXP(Channel, double)"/> correctly processes
        /// <see cref="double"/> input and exponent.
        /// </summary>
        [TestMethod]
        public void ExpInputChannelAsDouble()
        {
            double[] expectedItems = new[] { 7.389056099 };
            // The plain double overload is expected to return a channel holding a single value: e
            // ^ 2 = 7.389056099.
            Channel actualResponse = Numeric.EXP(2, E);
            Vector<double> expectedResponse = new Vector<double>(expectedItems);
            var channel = new Channel(expectedResponse);
            Assert.AreEqual(CompareDoubleVectors(
                (Vector<double>)actualResponse.Vector,
                expectedResponse, Epsilon_06), true);
        }
        #endregion // NonBin-Numeric exp tests
        #region NonBin-Numeric pow dflt exp (e) tests

        /// <summary>
        /// Tests that the <see cref="Numeric.POW(Channel, double)"/> correctly returns
        /// calculated result of pcs[] ^ e of a <see cref="Channel"/> where input is a 
        /// null value.
        /// </summary>
        [TestMethod]
        public void PowDfltExpNullInputChannelReturnsNull()
        {
            // A null channel is expected to produce a null result rather than an exception.
            // AreEqual compares the two values by reference.
            Channel actualResponse = Numeric.POW(null, E);
            Channel expectedResponse = null;
            Assert.AreEqual(actualResponse, expectedResponse);
        }

        /// <summary>
        /// Tests that the <see cref="Numeric.POW(Channel, double)"/> correctly returns
        /// calculated result of pcs[] ^ e of a <see cref="Channel"/> of input array = null.
        /// </summary>
        [TestMethod]
        public void PowDfltExpNullInputVectorReturnsNull()
        {
            // A channel wrapping a null vector is also expected to produce null, not an empty
            // channel.
            Channel actualResponse = Numeric.POW(new Channel((System.Array)null), E);
            Channel expectedResponse = null;
            Assert.AreEqual(actualResponse, expectedResponse);
        }

        /// <summary>
        /// Tests that the <see cref="Numeric.POW(Channel, double)"/> correctly returns
        /// calculated result of pcs[] ^ e of a <see cref="Channel"/> of input array empty.
        /// </summary>
        [TestMethod]
        public void PowDfltExpEmptyInputVectorReturnsEmptyOutputVector()
        {
            // The same empty vector instance is used for both the input and the expected channel.
            // The == operator on Channel decides what counts as equal here, and this test depends
            // on that definition.
            var emptyVector = new Vector<double>(new double[0]);
            Channel actualResponse = Numeric.POW(new Channel(emptyVector), E);
            Channel expectedResponse = new Channel(emptyVector);
            Assert.AreEqual(actualResponse == expectedResponse, true);
        }

        /// <summary>
        /// Tests the <see cref="Numeric.POW(Channel, double)"/> correctly processes a list
        /// of both signed and <see cref="int"/> values.
        /// </summary>
        [TestMethod]
        public void PowDfltExpInputIntArrayReturnsDblArray()
        {
            // Integer input is expected to come back as a double vector, which is why the result
            // is cast to Vector<double> below. Negative bases with exponent e give NaN, 0 ^ e
            // gives 0, and 6 ^ e = 130.38703324.
            int[] inputItems = new[] { -10, -5, 0, 6, 11 };
            double[] expectedItems = new[] { 
                NaN, NaN, 0d, 
                130.38703324, 677.32766175 };
            Channel actualResponse = Numeric.POW(new Channel(new Vector<int>(inputItems)), E);
            Vector<double> expectedResponse = new Vector<double>(expectedItems);
            var channel = new Channel(expectedResponse);
            Assert.AreEqual(CompareDoubleVectors(
                (Vector<double>)actualResponse.Vector,
                expectedResponse, Epsilon_06), true);
        }

        /// <summary>
        /// Tests the <see cref="Numeric.POW(Channel, double)"/> correctly processes a list
        /// of both signed and <see cref="double"/> values.
        /// </summary>
        [TestMethod]
        public void PowDfltExpInputDblArrayReturnsDblArray()
        {
            // -0.023 is included so that a small negative magnitude also yields NaN and is not
            // rounded to 0 first.
            double[] inputItems = new[] { -10.23, -5.006, -0.023, 6, 11.234 };
            double[] expectedItems = new[] { NaN, NaN, NaN, 
                130.38703324, 717.21377609 };
            
            Channel actualResponse = Numeric.POW(new Channel(new Vector<double>(inputItems)), E);
            Vector<double> expectedResponse = new Vector<double>(expectedItems);
            var channel = new Channel(expectedResponse);
            Assert.AreEqual(CompareDoubleVectors(
                (Vector<double>)actualResponse.Vector,
                expectedResponse, Epsilon_06), true);
        }

        /// <summary>
        /// Tests the <see cref="Numeric.POW(Channel, double)"/> correctly processes a signed list
        /// of both <see cref="double"/> and string values.
        /// </summary>
        /// <remarks>
        /// This test method is a check for correct processing of <see cref="double"/> 
        /// values presented as <see cref="string"/>s.
        /// </remarks>
        [TestMethod]
        public void PowDfltExpInputStringArrayReturnsDblArray()
        {
            // The strings carry leading and trailing spaces, so parsing must trim whitespace;
            // "6.000 " is expected to give the same 6 ^ e = 130.38703324 as the numeric test.
            // Parsing depends on the culture, because "." is the decimal separator.
            string[] inputItems = new[] { " -10.23 ", "-5.006", " -0.023", "6.000 ", "11.234" };
            double[] expectedItems = new[] { NaN, NaN, NaN,
                130.38703324, 717.21377609 };

            Channel actualResponse = Numeric.POW(new Channel(new Vector<string>(inputItems)), E);
            Vector<double> expectedResponse = new Vector<double>(expectedItems);
            var channel = new Channel(expectedResponse);
            Assert.AreEqual(CompareDoubleVectors(
                (Vector<double>)actualResponse.Vector,
                expectedResponse, Epsilon_06), true);
        }

        /// <summary>
        /// Tests the <see cref="Numeric.POW(Channel, double)"/> correctly processes a list
        /// of both signed and <see cref="double"/> values.
        /// </summary>
        [TestMethod]
        public void PowDfltExpInputDblArrayReturnsSpecificItems()
        {
            double[] inputItems = new[] { double.NaN, NegativeInfinity, PositiveInfinity };
            // With exponent e, negative infinity is expected as NaN rather than positive infinity,
            // because e is not an integer. A tolerance of 0 is used because these comparisons rely
            // on exact special values rather than on nearness.
            double[] expectedItems = new[] { NaN, NaN, PositiveInfinity };

            Channel actualResponse = Numeric.POW(new Channel(new Vector<double>(inputItems)), E);
            Vector<double> expectedResponse = new Vector<double>(expectedItems);
            var channel = new Channel(expectedResponse);
            Assert.AreEqual(CompareDoubleVectors(
                (Vector<double>)actualResponse.Vector,
                expectedResponse, 0), true);
        }

        /// <summary>
        /// Tests that the <see cref="Numeric.POW(Channel, double)"/> correctly processes 
        /// 36-points of a signed <see cref="int"/> values, using an
        /// exponent default == <see cref="Math.E"/>.
        /// </summary>
        [TestMethod]
        public void PowDfltExpInputIntArrayReturnsDblItemsSize36()
        {
            // Inputs are deliberately out of order, for example 7 between 61 and 82, to check that
            // results are matched by position. 3 ^ e = 19.8129907453 and 31 ^ e appears twice with
            // the same expected value.
            int[] inputItems = new[] { 0, 10, 20, 31, 42, 53, 61, 7, 82, 91, 12, 112, 121,
                131, 14, 15, 16, 17, 18, 19, 21, 213, 22, 232, 24, 251, 26, 275, 28, 292, 
                3, 31, 32, 332, 34, 351 };
            double[] expectedItems = new[]
                { 0, 522.7352996704, 3440.0614106117, 11322.4755624762, 25849.3156103165,
                48648.3106421476, 71290.1696673974, 198.2506616557, 159325.546928078,
                211459.216121341, 858.0622004315, 371836.581408123, 458772.761372677,
                569298.564722895, 1304.6650020003, 1573.7925970355, 1875.5880979293,
                2211.601846315, 2583.3570828036, 2992.3519785787, 3927.9385246299,
                2133987.96483718, 4457.4161205441, 2691925.3035349, 5646.8095142417, 
                3334183.29553808, 7019.3409768336, 4273598.66690698, 8585.8516346354,
                5030433.41989884, 19.8129907453, 11322.4755624762, 12343.0314385827,
                7131220.08564801, 14554.299608124, 8295872.76388702 };
            Channel actualResponse = Numeric.POW(new Channel(new Vector<int>(inputItems)), E);
            Vector<double> expectedResponse = new Vector<double>(expectedItems);
            var channel = new Channel(expectedResponse);
            Assert.AreEqual(CompareDoubleVectors(
                (Vector<double>)actualResponse.Vector,
                expectedResponse, Epsilon_06), true);
        }

        /// <summary>
        /// Tests that the <see cref="Numeric.POW(Channel, double)"/> correctly processes
        /// 36-points of a signed <see cref="double"/> values, using an
        /// exponent default == <see cref="Math.E"/>.
        /// </summary>
        /// <remarks>
        /// This test method is a check for correct processing of up to 36-points
        /// in a <see cref="Vector{T}"/> of <see cref="double"/> values, and an implied
        /// exponent of <see cref="Math.E"/>.
        /// </remarks>
        [TestMethod]
        public void PowDfltExpInputDblArrayReturnsDblItemsSize36()
        {
            // Small bases give tiny results: for instance 0.002 ^ e is about 46.1e-09. With the
            // 1e-6 tolerance, the earliest entries would pass even as 0, so this test mostly
            // constrains the larger values.
            double[] inputItems = new[] { 0, 0.001, 0.002, 0.0031, 0.0042, 0.0053,
                0.0061, 0.0070, 0.0082, 0.0091, 0.0120, 0.0112, 0.0121, 0.0131, 0.0140,
                0.0150, 0.0160, 0.0170, 0.0180, 0.0190, 0.0210, 0.0213, 0.0220, 0.0232, 0.0240,
                0.0251, 0.0260, 0.0275, 0.0280, 0.0292, 0.0300, 0.0310, 0.0320, 0.0332,
                0.0340, 0.0351 };
            double[] expectedItems = new[]
                { 0, 7e-09, 46.1e-09, 151.6e-09, 346.2e-09, 651.5e-09,
                954.8e-09, 1387.9e-09, 2133.8e-09, 2832.0e-09, 6007.2e-09,
                4979.9e-09, 6144.3e-09, 7624.5e-09, 9133.8e-09, 11018.0e-09,
                13130.8e-09, 15483.2e-09, 18085.9e-09, 20949.2e-09, 27499.1e-09,
                28580.2e-09, 31206.0e-09, 36052.5e-09, 39532.8e-09, 44654.2e-09,
                49141.8e-09, 57235.6e-09, 60108.8e-09, 67371.8e-09, 72508.1e-09,
                79267.6e-09, 86412.5e-09, 95507.3e-09, 101893.3e-09, 111105.3e-09 };
            Channel actualResponse = Numeric.POW(new Channel(new Vector<double>(inputItems)), E);
            Vector<double> expectedResponse = new Vector<double>(expectedItems);
            var channel = new Channel(expectedResponse);
            Assert.AreEqual(CompareDoubleVectors(
                (Vector<double>)actualResponse.Vector,
                expectedResponse, Epsilon_06), true);
        }

        /// <summary>
        /// Tests the <see cref="Numeric.POW(Channel, double)"/>
        /// method using <see cref="double"/> input and an implied exponent of <see cref="Math.E"/>.
        /// </summary>
        [TestMethod]
        public void PowDfltExpInputChannelAsDouble()
        {
            double[] expectedItems = new[] { 6.58088599 };
            // This tests 2 ^ e = 6.58088599, the inverse of the EXP case, where the base and the
            // exponent trade places.
            Channel actualResponse = Numeric.POW(2, E);
            Vector<double> expectedResponse = new Vector<double>(expectedItems);
            var channel = new Channel(expectedResponse);
            Assert.AreEqual(CompareDoubleVectors(
                (Vector<double>)actualResponse.Vector,
                expectedResponse, Epsilon_06), true);
        }
        #endregion // NonBin-Numeric pow default exp tests
        #region NonBin-Numeric pow test methods

        /// <summary>
        /// Tests that the <see cref="Numeric.POW(Channel, double)"/> correctly processes a 
        /// <see cref="Channel"/> where input is a null value with a non-default exponent.
        /// </summary>
        [TestMethod]
        public void PowNullInputChannelReturnsNull()
        {
            // A null channel stays null whatever the exponent, including 0, where a scalar x ^ 0
            // would otherwise be 1.
            Channel actualResponse = Numeric.POW(null, 0);
            Channel expectedResponse = null;
            Assert.AreEqual(actualResponse, expectedResponse);
        }

        /// <summary>
        /// Tests that the <see cref="Numeric.POW(Channel, double)"/> correctly processes a 
        /// <see cref="Channel"/> of null input array with a non-default exponent.
        /// </summary>
        [TestMethod]
        public void PowNullInputVectorReturnsNull()
        {
            Channel actualResponse = Numeric.POW(new Channel((System.Array)null), -0.1);
            Channel expectedResponse = null;
            Assert.AreEqual(actualResponse, expectedResponse);
        }

        /// <summary>
        /// Tests that the <see cref="Numeric.POW(Channel, double)"/> correctly processes a
        /// <see cref="Channel"/> of empty input array with a non-default exponent.
        /// </summary>
        [TestMethod]
        public void PowEmptyInputVectorReturnsEmptyOutputVector()
        {
            var emptyVector = new Vector<double>(new double[0]);
            Channel actualResponse = Numeric.POW(new Channel(emptyVector), 11.1);
            Channel expectedResponse = new Channel(emptyVector);
            Assert.AreEqual(actualResponse == expectedResponse, true);
        }

        /// <summary>
        /// Tests that the <see cref="Numeric.POW(Channel, double)"/> correctly processes
        /// a <see cref="Channel"/> of positive values with positive exp, and parity
        /// range of input values.
        /// </summary>
        [TestMethod]
        public void PowPosOddExp()
        {
            // An odd integer exponent keeps the sign: (-2) ^ 5 = -32, (-infinity) ^ 5 = -infinity
            // and 0.2 ^ 5 = 0.00032.
            double[] inputItems = new[] {
                NaN, NegativeInfinity, -2.0, -1.0, -0.2, 0.0, 0.2, 1.0, 2.0, 5.0, 10.0, 
                PositiveInfinity };
            double[] expectedItems = new[] { NaN, NegativeInfinity, -32.0,  -1.0, -0.00032,
                0.0, 0.00032, 1.0, 32.0, 3125.0, 100000.0, PositiveInfinity };
            
            Channel actualResponse = Numeric.POW(new Channel(new Vector<double>(inputItems)), 5.0);
            Vector<double> expectedResponse = new Vector<double>(expectedItems);
            var channel = new Channel(expectedResponse);
            Assert.AreEqual(CompareDoubleVectors(
                (Vector<double>)actualResponse.Vector, 
                expectedResponse, Epsilon_06), true);
        }

        /// <summary>
        /// Tests that the <see cref="Numeric.POW(Channel, double)"/> correctly processes
        /// a <see cref="Channel"/> of positive values with positive exp, and parity
        /// range of input values.
        /// </summary>
        [TestMethod]
        public void PowPosEvenExp()
        {
            double[] inputItems = new[] {
                NaN, NegativeInfinity, -2.0, -1.0, -0.2, 0.0, 0.2, 1.0, 2.0, 5.0, 10.0,
                PositiveInfinity };
            // An even exponent makes the output positive: (-infinity) ^ 4 = +infinity and (-0.2) ^
            // 4 = 0.0016.
            double[] expectedItems = new[] { NaN, PositiveInfinity,  16.0, 1.0, 0.0016,
                0.0, 0.0016, 1.0, 16.0, 625.0, 10000.0, PositiveInfinity};

            Channel actualResponse = Numeric.POW(new Channel(new Vector<double>(inputItems)), 4.0);
            Vector<double> expectedResponse = new Vector<double>(expectedItems);
            var channel = new Channel(expectedResponse);
            Assert.AreEqual(CompareDoubleVectors(
                (Vector<double>)actualResponse.Vector,
                expectedResponse, Epsilon_06), true);
        }

        /// <summary>
        /// Tests that the <see cref="Numeric.POW(Channel, double)"/> correctly processes
        /// a <see cref="Channel"/> of positive values with a positive fractional exponent 
        /// greater than 1, and a full range of input values.
        /// </summary>
        [TestMethod]
        public void PowPosFractExpGr1()
        {
            double[] inputItems = new[] {
                NaN, NegativeInfinity, -2.0, -1.0, -0.2, 0.0, 0.2, 1.0, 2.0, 5.0, 10.0,
                PositiveInfinity };
            // A non-integer exponent greater than 1 makes every negative input NaN, including
            // -infinity. For example, 2 ^ 2.173 = 4.50960165.
            double[] expectedItems = new[] { NaN, NaN, NaN, NaN, NaN, 0.0,  0.03027877,
                1.0, 4.50960165, 33.02644432, 148.93610777, PositiveInfinity };

            Channel actualResponse = Numeric.POW(new Channel(new Vector<double>(inputItems)), 2.173);
            Vector<double> expectedResponse = new Vector<double>(expectedItems);
            var channel = new Channel(expectedResponse);
            Assert.AreEqual(CompareDoubleVectors(
                (Vector<double>)actualResponse.Vector,
                expectedResponse, Epsilon_06), true);
        }

        /// <summary>
        /// Tests that the <see cref="Numeric.POW(Channel, double)"/> correctly processes
        /// a <see cref="Channel"/> of positive values with an exponent of 1.0, 
        /// and a full range of input values.
        /// </summary>
        [TestMethod]
        public void PowPos1Exp()
        {
            double[] inputItems = new[] {
                NaN, NegativeInfinity, -2.0, -1.0, -0.2, 0.0, 0.2, 1.0, 2.0, 5.0, 10.0,
                PositiveInfinity };
            // An exponent of 1.0 is expected to return each input unchanged, including NaN and
            // both infinities.
            double[] expectedItems = new[] { NaN, NegativeInfinity, -2.0, -1.0, -0.2, 0.0, 0.2, 
                1.0, 2.0, 5.0, 10.0, PositiveInfinity };

            Channel actualResponse = Numeric.POW(new Channel(new Vector<double>(inputItems)), 1.0);
            Vector<double> expectedResponse = new Vector<double>(expectedItems);
            var channel = new Channel(expectedResponse);
            Assert.AreEqual(CompareDoubleVectors(
                (Vector<double>)actualResponse.Vector,
                expectedResponse, Epsilon_06), true);
        }

        /// <summary>
        /// Tests that the <see cref="Numeric.POW(Channel, double)"/> correctly processes
        /// a <see cref="Channel"/> of positive values with a fractional exponent less than 1, 
        /// and a full range of input values.
        /// </summary>
        [TestMethod]
        public void PowPosFractLs1Exp()
        {
            double[] inputItems = new[] {
                NaN, NegativeInfinity, -2.0, -1.0, -0.2, 0.0, 0.2, 1.0, 2.0, 5.0, 10.0,
                PositiveInfinity };
            // A non-integer exponent between 0 and 1 makes negative inputs NaN. For example, 2 ^
            // 0.460193 = 1.37572585 and 0.2 ^ 0.460193 = 0.47680291.
            double[] expectedItems = new[] { NaN, NaN, NaN, NaN, NaN, 0.0,  0.47680291, 1.0,
                1.37572585, 2.09730264, 2.88531345, PositiveInfinity };

            Channel actualResponse = Numeric.POW(new Channel(new Vector<double>(inputItems)), 0.460193);
            Vector<double> expectedResponse = new Vector<double>(expectedItems);
            var channel = new Channel(expectedResponse);
            Assert.AreEqual(CompareDoubleVectors(
                (Vector<double>)actualResponse.Vector,
                expectedResponse, Epsilon_06), true);
        }

        /// <summary>
        /// Tests that the <see cref="Numeric.POW(Channel, double)"/> correctly processes
        /// a <see cref="Channel"/> of positive values with a fractional exponent less than 1, 
        /// an even root of exponent, and a full range of input values.
        /// </summary>
        [TestMethod]
        public void PowPosFractLs1ExpEvenRoot()
        {
            double[] inputItems = new[] {
                NaN, NegativeInfinity, -16.0, -1.0, -0.0016, 0.0, 0.0016, 1.0, 16.0, 625.0, 10000.0,
                PositiveInfinity };
            double[] expectedItems = new[] { NaN, NaN, NaN, NaN, NaN, 0.0,  0.2, 1.0,
                2.0, 5.0, 10.0, PositiveInfinity };

            // 0.25 is the reciprocal of 4, so these inputs are the outputs of the even-exponent
            // case and should map back exactly: 16.0 gives 2.0 and 0.0016 gives 0.2.
            Channel actualResponse = Numeric.POW(new Channel(new Vector<double>(inputItems)), 0.25);
            Vector<double> expectedResponse = new Vector<double>(expectedItems);
            var channel = new Channel(expectedResponse);
            Assert.AreEqual(CompareDoubleVectors(
                (Vector<double>)actualResponse.Vector,
                expectedResponse, Epsilon_06), true);
        }

        /// <summary>
        /// Tests that the <see cref="Numeric.POW(Channel, double)"/> correctly processes
        /// a <see cref="Channel"/> of positive values with a fractional exponent less than 1, 
        /// an odd root of exponent, and a full range of input values.
        /// </summary>
        [TestMethod]
        public void PowPosFractLs1ExpOddRoot()
        {
            double[] inputItems = new[] {
                NaN, NegativeInfinity, -32.0, -1.0, -0.00032, 0.0, 0.00032, 1.0, 32.0, 3125.0, 100000.0,
                PositiveInfinity };
            double[] expectedItems = new[] { NaN, NaN, NaN, NaN, NaN, 0.0,  0.2, 1.0,
                2.0, 5.0, 10.0, PositiveInfinity };

            // Even though 0.2 is the reciprocal of an odd integer, negative inputs such as -32.0
            // are expected as NaN, not -2.0. The expected values follow Math.Pow, which does not
            // take odd real roots of negative numbers.
            Channel actualResponse = Numeric.POW(new Channel(new Vector<double>(inputItems)), 0.2);
            Vector<double> expectedResponse = new Vector<double>(expectedItems);
            var channel = new Channel(expectedResponse);
            Assert.AreEqual(CompareDoubleVectors(
                (Vector<double>)actualResponse.Vector,
                expectedResponse, Epsilon_06), true);
        }

        /// <summary>
        /// Tests that the <see cref="Numeric.POW(Channel, double)"/> correctly processes
        /// a <see cref="Channel"/> of positive values with a zero exponent, and 
        /// a full range of input values.
        /// </summary>
        [TestMethod]
        public void PowZeroExp()
        {
            double[] inputItems = new[] {
                NaN, NegativeInfinity, -16.0, -1.0, -0.0016, 0.0, 0.0016, 1.0, 16.0, 625.0, 10000.0,
                PositiveInfinity };
            double[] expectedItems = new[] { NaN, 1.0, 1.0, 1.0, 1.0, 1.0,  1.0, 1.0,
                1.0, 1.0, 1.0, 1.0 };

            // With a zero exponent every input, including both infinities and 0.0, is expected to
            // give 1.0, except NaN, which stays NaN. Math.Pow(NaN, 0) returns 1, so the NaN entry
            // expects different handling than the raw library call.
            Channel actualResponse = Numeric.POW(new Channel(new Vector<double>(inputItems)), 0);
            Vector<double> expectedResponse = new Vector<double>(expectedItems);
            var channel = new Channel(expectedResponse);
            Assert.AreEqual(CompareDoubleVectors(
                (Vector<double>)actualResponse.Vector,
                expectedResponse, Epsilon_06), true);
        }

        /// <summary>
        /// Tests that the <see cref="Numeric.POW(Channel, double)"/> correctly processes
        /// a <see cref="Channel"/> of positive values with a negative fractional 
        /// exponent less than 1, an odd root of exponent, and a full range of input values.
        /// </summary>
        [TestMethod]
        public void PowNegFractLs1ExpOddRoot()
        {
            double[] inputItems = new[] {
                NaN, NegativeInfinity, -32.0, -1.0, -0.00032, 0.0, 0.00032, 1.0, 32.0, 3125.0, 100000.0,
                PositiveInfinity };
            double[] expectedItems = new[] { NaN, NaN, NaN, NaN, NaN, NaN, 5.0, 1.0,
                0.5, 0.2, 0.1, 0.0 };

            // NaN is expected at input 0.0, unlike Math.Pow, which gives positive infinity for
            // zero raised to a negative power, so a zero base with a negative exponent is expected
            // to be mapped to NaN. The positive-infinity input expects 0.0, and 0.00032 ^ -0.2 = 1
            // / 0.2 = 5.0.
            Channel actualResponse = Numeric.POW(new Channel(new Vector<double>(inputItems)), -0.2);
            Vector<double> expectedResponse = new Vector<double>(expectedItems);
            var channel = new Channel(expectedResponse);
            Assert.AreEqual(CompareDoubleVectors(
                (Vector<double>)actualResponse.Vector,
                expectedResponse, Epsilon_06), true);
        }

        /// <summary>
        /// Tests that the <see cref="Numeric.POW(Channel, double)"/> correctly processes
        /// a <see cref="Channel"/> of positive values with a negative fractional 
        /// exponent less than 1, an even root of exponent, and a full range of input values.
        /// </summary>
        [TestMethod]
        public void PowNegFractLs1ExpEvenRoot()
        {
            double[] inputItems = new[] {
                NaN, NegativeInfinity, -16.0, -1.0, -0.0016, 0.0, 0.0016, 1.0, 16.0, 625.0, 10000.0,
                PositiveInfinity };
            double[] expectedItems = new[] { NaN, NaN, NaN, NaN, NaN, NaN, 5, 1.0,
                0.5, 0.2, 0.1, 0.0 };

            // Same rule as the odd-root case: 0.0 ^ -0.25 is expected as NaN rather than infinity,
            // and 0.0016 ^ -0.25 = 1 / 0.2 = 5.0. Negative inputs stay NaN because a fractional
            // exponent gives no real root here, even when the root of the magnitude exists.
            Channel actualResponse = Numeric.POW(new Channel(new Vector<double>(inputItems)), -0.25);
            Vector<double> expectedResponse = new Vector<double>(expectedItems);
            var channel = new Channel(expectedResponse);
            Assert.AreEqual(CompareDoubleVectors(
                (Vector<double>)actualResponse.Vector,
                expectedResponse, Epsilon_06), true);
        }
        #endregion // NonBin-Numeric pow test methods

    }
}
