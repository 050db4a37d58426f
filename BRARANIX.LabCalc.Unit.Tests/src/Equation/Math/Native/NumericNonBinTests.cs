/*
 * Unit tests that fix the expected results of Numeric.ABS and Numeric.ROOT on Channel inputs: a
 * null channel or a channel with no vector gives null, an empty vector gives an equal empty
 * channel, and int, double and string vectors, special floating-point values and scalar doubles
 * each map to a stated output vector. Before every test, InitializeContext fills the shared
 * Environment.Core state that the numeric functions run against. Exact cases are checked with
 * Channel equality. Floating-point cases go through Math.Utilities.CompareDoubleVectors, with
 * tolerance 0.0 where only NaN and infinities are compared and 1e-6 elsewhere.
 */
using System;

using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace BRARANIX.LabCalc.Equation.Math.Native
{
    using BRARANIX.LabCalc.TestData.DataModel;
    using BRARANIX.LabCalc.TestData.Transformation.UnitProvider;

    [TestClass]
    public partial class NumericNonBinTests
    {
        /// <summary>
        /// Tolerance for the approximate ROOT comparisons; some tests pass the literal 1e-06
        /// instead, which is the same value.
        /// </summary>
        private const double Epsilon_06 = 1e-6;

        /// <summary>
        /// MSTest runs this before each test method, so every test starts from freshly replaced
        /// static providers and a freshly assigned current section rather than state left by an
        /// earlier test.
        /// </summary>
        [TestInitialize]
        public void InitializeContext()
        {
            // The providers go through the stub initializer in this order, logger, unit provider,
            // tracker, before the section is built, so the global environment is filled in before
            // any Section or Channel is created.
            Environment.StubCoreInitializer.SetLogger(null);
            Environment.StubCoreInitializer.SetUnitProvider(new StubUnitProvider(string.Empty));
            // Registers a tracker client for the generic calculator application type at Info log
            // level; every string argument is empty.
            Environment.StubCoreInitializer.SetCalculationTrackerProvider(new ProxyCalculationTrackerClient(
                Calculation.Tracker.ApplicationType.CalculatorGeneric,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                Environment.Logging.LogLevel.Info));

            // 36 control entries, twelve each of 1, 2 and 3; this is the same length as the
            // 36-element input vectors in the long ROOT tests below.
            var d = new[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1
                          , 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2
                          , 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3 };

            // CurrentSection lives on the Environment.Core singleton, so this assignment is global
            // and is replaced before every test by this initializer.
            Environment.Core.Instance.CurrentSection = new Section(string.Empty) { SectionControlVector = new Channel(new Vector<int>(d)) };
        }

        #region ABS Tests...
        [TestMethod]
        public void AbsNullInputChannelReturnsNull()
        {
            // A null literal cannot bind to the double overload used in AbsInputChannelAsDouble,
            // so this call reaches the Channel overload; the expected result is null, not an
            // exception.
            Channel outputChannel = Numeric.ABS(null);
            Assert.AreEqual(outputChannel, null);
        }

        [TestMethod]
        public void AbsNullInputVectorReturnsNull()
        {
            // The cast to System.Array selects the Channel constructor that takes an array, which
            // gives a non-null channel without a vector; ABS must still return null for it.
            Channel outputChannel = Numeric.ABS(new Channel((System.Array)null));
            Assert.AreEqual(outputChannel, null);
        }

        [TestMethod]
        public void AbsEmptyInputVectorReturnsEmptyOutputVector()
        {
            var inp = new Vector<double>(new double[0]);
            Channel outputChannel = Numeric.ABS(new Channel(inp));

            // The expected channel wraps the same empty input vector, and the check uses the
            // Channel == operator rather than Assert.AreEqual.
            Channel exp = new Channel(inp);
            Assert.AreEqual(true, outputChannel == exp);
        }

        [TestMethod]
        public void AbsInputIntArrayReturnsIntIArray()
        {
            // Negative values flip sign and zero and positives pass through, e.g. -10 becomes 10
            // and 6 stays 6; the expected channel wraps a Vector<int>, so the element type is
            // kept.
            var inputVector = new Vector<int>(new[] { -10, -5, 0, 6, 11 });
            Channel outputChannel = Numeric.ABS(new Channel(inputVector));

            var expectedVector = new Vector<int>(new[] { 10, 5, 0, 6, 11 });
            Channel expectedChannel = new Channel(expectedVector);
            Assert.AreEqual(outputChannel, expectedChannel);
        }

        [TestMethod]
        public void AbsInputDblArrayReturnsDblArray()
        {
            var inputVector = new Vector<double>(new[] { -10.23, -5.006, -0.023, 6, 11.234 });
            Channel outputChannel = Numeric.ABS(new Channel(inputVector));

            var expectedVector = new Vector<double>(new[] { 10.23, 5.006, 0.023, 6, 11.234 });
            Channel expectedChannel = new Channel(expectedVector);
            Assert.AreEqual(outputChannel, expectedChannel);
        }

        [TestMethod]
        public void AbsInputStringArrayReturnsDblArray()
        {
            // Entries carry leading and trailing spaces, yet the expected result is a
            // Vector<double>, so ABS has to parse the trimmed text as numbers, e.g. " -10.23 "
            // gives 10.23 and "6.000 " gives 6.
            var inputVector = new Vector<string>(new[] { " -10.23 ", "-5.006", " -0.023", "6.000 ", "11.234" });
            Channel outputChannel = Numeric.ABS(new Channel(inputVector));

            var expectedVector = new Vector<double>(new[] { 10.23, 5.006, 0.023, 6, 11.234 });
            Channel expectedChannel = new Channel(expectedVector);
            Assert.AreEqual(outputChannel, expectedChannel);
        }

        [TestMethod]
        public void AbsInputDblArrayReturnsSpecificItems()
        {
            // NaN must stay NaN and both infinities must become positive infinity.
            var vector = new Vector<double>(new[] { Double.NaN, Double.NegativeInfinity, Double.PositiveInfinity });
            var inputChannel = new Channel(vector);
            Channel outputChannel = Numeric.ABS(inputChannel);

            var expectedVector = new Vector<double>(new[] { Double.NaN, Double.PositiveInfinity, Double.PositiveInfinity });
            var expectedChannel = new Channel(expectedVector);

            // Tolerance 0.0 because only special values are compared; the assertion can pass only
            // if CompareDoubleVectors counts NaN against NaN as a match.
            Assert.AreEqual(Math.Utilities.CompareDoubleVectors((Vector<double>)outputChannel.Vector, expectedVector, 0.0), true);
        }

        [TestMethod]
        public void AbsInputChannelAsDouble()
        {
            // Scalar overload: the double is wrapped into a one-element double vector, so -7.2
            // gives a channel of { 7.2 }.
            Channel outputChannel = Numeric.ABS(-7.2);
            var expectedVector = new Vector<double>(new[] { 7.2 });
            var expectedChannel = new Channel(expectedVector);
            Assert.AreEqual(outputChannel, expectedChannel);
        }
        #endregion

        #region ROOT Tests...
        [TestMethod]
        public void RootDfltDimNullInputChannelReturnsNull()
        {
            // The second argument is the root degree; 2d means square root. Null input still
            // returns null.
            Channel outputChannel = Numeric.ROOT(null, 2d);
            Assert.AreEqual(outputChannel, null);
        }

        [TestMethod]
        public void RootDfltDimNullInputVectorReturnsNull()
        {
            // Same no-vector case as for ABS; ROOT also returns null instead of throwing.
            Channel outputChannel = Numeric.ROOT(new Channel((System.Array)null), 2d);
            Assert.AreEqual(outputChannel, null);
        }

        [TestMethod]
        public void RootDfltDimEmptyInputVectorReturnsEmptyOutputVector()
        {
            var inp = new Vector<double>(new double[0]);
            Channel outputChannel = Numeric.ROOT(new Channel(inp), 2d);

            Channel exp = new Channel(inp);
            Assert.AreEqual(outputChannel == exp, true);
        }

        [TestMethod]
        public void RootDfltDimInputIntArrayReturnsIntIArray()
        {
            // All inputs are perfect squares, e.g. 10000 gives 100 and 49 gives 7, and the
            // expected channel keeps Vector<int>.
            var inputVector = new Vector<int>(new[] { 0, 9, 49, 81, 10000 });
            Channel outputChannel = Numeric.ROOT(new Channel(inputVector), 2d);

            var expectedVector = new Vector<int>(new[] { 0, 3, 7, 9, 100 });
            Channel expectedChannel = new Channel(expectedVector);
            Assert.AreEqual(outputChannel, expectedChannel);
        }

        [TestMethod]
        public void RootDfltDimInputDblArrayReturnsDblArray()
        {
            var inputVector = new Vector<double>(new[] { -10.23, -5.006, -0.023, 2, 11 });
            Channel outputChannel = Numeric.ROOT(new Channel(inputVector), 2d);

            // Even degree on negative numbers gives NaN; sqrt(2) ≈ 1.414213562 and sqrt(11) ≈
            // 3.31662479 are given to about nine decimals, which is inside the 1e-6 tolerance.
            var expectedVector = new Vector<double>(new[] { Double.NaN, Double.NaN, Double.NaN, 1.414213562, 3.31662479 });
            var expectedChannel = new Channel(expectedVector);
            Assert.AreEqual(Math.Utilities.CompareDoubleVectors((Vector<double>)outputChannel.Vector, expectedVector, Epsilon_06), true);
        }

        [TestMethod]
        public void RootDfltDimInputStringArrayReturnsDblArray()
        {
            // Same values as the double test but as padded strings; the result must match the
            // double expectations exactly, so the parsing must not lose precision.
            var inputVector = new Vector<string>(new[] { " -10.23 ", "-5.006", "-0.023", " 2.000 ", " 11.000 " });
            Channel outputChannel = Numeric.ROOT(new Channel(inputVector), 2d);

            var expectedVector = new Vector<double>(new[] { Double.NaN, Double.NaN, Double.NaN, 1.414213562, 3.31662479 });
            var expectedChannel = new Channel(expectedVector);
            Assert.AreEqual(Math.Utilities.CompareDoubleVectors((Vector<double>)outputChannel.Vector, expectedVector, Epsilon_06), true);
        }

        [TestMethod]
        public void RootDfltDimDblArrayReturnsSpecificItems()
        {
            // -0.0001 and negative infinity have no real square root and give NaN; NaN passes
            // through and positive infinity stays positive infinity.
            var inputVector = new Vector<double>(new[] { Double.NaN, Double.NegativeInfinity, Double.PositiveInfinity, -0.0001 });
            Channel outputChannel = Numeric.ROOT(new Channel(inputVector), 2d);

            var expectedVector = new Vector<double>(new[] { Double.NaN, Double.NaN, Double.PositiveInfinity, Double.NaN });
            var expectedChannel = new Channel(expectedVector);
            Assert.AreEqual(Math.Utilities.CompareDoubleVectors((Vector<double>)outputChannel.Vector, expectedVector, 0.0), true);
        }

        [TestMethod]
        public void RootDfltDimInputIntArrayReturnsDblArray()
        {
            // Non-square integers need a double result, e.g. 6845 gives 82.7345151675, since
            // 82.7345² ≈ 6845; the output vector is cast to Vector<double> below, so a fractional
            // result must change the element type.
            var inputVector = new Vector<int>(new[] {  6845,  7269,  7691,  8154,  8537,  8891,   9215,   9528,   9875,  10179,  10554,  10903
                                                    , 11196, 11626, 12012, 12456, 12979, 13516,  14201,  15233,  15565,  15730,  15934,  16358
                                                    , 16745, 17211, 17616, 17928, 18394, 18802,  19287,  19699,  20011,  20481,  20905,  21331 });
            Channel outputChannel = Numeric.ROOT(new Channel(inputVector), 2d);

            var expectedVector = new Vector<double>(new[] { 82.7345151675, 85.2584306682, 87.6983466207, 90.2995016598, 92.3958873544, 94.2920993509, 95.9947915254, 97.6114747353,  99.3730345718,100.8910303248, 102.7326627709, 104.4174314949
                                                          ,105.8111525313,107.8239305535,109.5992700706,111.6064514264,113.9254141972,116.2583330347, 119.1679487111,123.4220401711, 124.7597691566, 125.4192967609, 126.2299489028, 127.8983971753
                                                          ,129.4024729285,131.19070089,  132.7252801843,133.8954816265,135.6244815658,137.1203850636, 138.8776439892,140.3531260785, 141.4602417643, 143.1118443736, 144.5856147755, 146.051360829 });
            var expectedChannel = new Channel(expectedVector);
            Assert.AreEqual(Math.Utilities.CompareDoubleVectors((Vector<double>)outputChannel.Vector, expectedVector, 1e-06), true);
        }

        [TestMethod]
        public void RootDfltDimInputDblArrayReturnsDblArraySize36()
        {
            // Same magnitudes as the integer test but with decimals, e.g. 6845.06 gives
            // 82.73487777; entries such as 14201 and 17928.00 have the same roots as in the
            // integer test.
            var inputVector = new Vector<double>(new[] {  6845.06,  7269.25,  7691.14,  8154.51,  8537.82,  8891.35, 9215.69, 9528.27,  9875.02, 10179.40, 10554.50, 10903.30
                                                    , 11196.20, 11626.90, 12012.90, 12456.50, 12979.40, 13516.00, 14201, 15233.10, 15565.90, 15730.40, 15934.50, 16358.20
                                                    , 16745.00, 17211.20, 17616.80, 17928.00, 18394.10, 18802.60, 19287.30, 19699.80, 20011.30, 20481.00, 20905.10, 21331.60 });
            Channel outputChannel = Numeric.ROOT(new Channel(inputVector), 2d);

            var expectedVector = new Vector<double>(new[] { 82.73487777, 85.25989679, 87.69914481, 90.30232555, 92.40032467, 94.29395527, 95.9983854,  97.61285776,  99.3731352, 100.8930126, 102.7350962, 104.418868
                                                          ,105.8120976,107.8281039,  109.6033759, 111.6086914, 113.9271697, 116.258333,  119.1679487, 123.4224453, 124.763376,  125.4208914, 126.2319294, 127.899179
                                                          ,129.4024729,131.1914631,  132.7282939, 133.8954816, 135.6248502, 137.1225729, 138.8787241, 140.355976,  141.4613021, 143.1118444, 144.5859606, 146.0534149 });
            Channel expectedChannel = new Channel(expectedVector);
            Assert.AreEqual(Math.Utilities.CompareDoubleVectors((Vector<double>)outputChannel.Vector, expectedVector, 1e-06), true);
        }

        [TestMethod]
        public void RootDfltDimInputChannelAsDouble()
        {
            // Scalar overload for ROOT: 0.81 with degree 2 gives a single-element vector of 0.9.
            Channel outputChannel = Numeric.ROOT(0.81, 2d);
            var expectedVector = new Vector<double>(new[] { 0.9 });
            var expectedChannel = new Channel(expectedVector);
            Assert.AreEqual(Math.Utilities.CompareDoubleVectors((Vector<double>)outputChannel.Vector, expectedVector, 1e-06), true);
        }

        [TestMethod]
        public void RootNullInputChannelReturnsNull()
        {
            // The null check does not depend on the degree; here the degree is 1.
            Channel outputChannel = Numeric.ROOT(null, 1d);
            Assert.AreEqual(outputChannel, null);
        }

        [TestMethod]
        public void RootNullInputVectorReturnsNull()
        {
            // A negative fractional degree does not stop the early null return for a channel
            // without a vector.
            Channel outputChannel = Numeric.ROOT(new Channel((System.Array)null), -0.1);
            Assert.AreEqual(outputChannel, null);
        }

        [TestMethod]
        public void RootEmptyInputVectorReturnsEmptyOutputVector()
        {
            var inp = new Vector<double>(new double[0]);
            // An empty vector gives an empty result even with the non-integer degree 11.1.
            Channel outputChannel = Numeric.ROOT(new Channel(inp), 11.1);

            Channel exp = new Channel(inp);
            Assert.AreEqual(outputChannel == exp, true);
        }

        [TestMethod]
        public void RootPosOddDim()
        {
            // With odd degree 5 negative inputs keep their sign: -32 gives -2, -0.00032 gives -0.2
            // (0.2⁵ = 0.00032) and negative infinity stays negative infinity. A plain Math.Pow(x,
            // 1/5) gives NaN for negative x, so ROOT must treat odd integer degrees as a special
            // case. 1419857 = 17⁵ gives 17.
            var vector = new Vector<double>(new[] { Double.NaN, Double.NegativeInfinity, -32, -1, -0.00032, 0, 0.00032, 1, 32, 1024, 100000, 1419857, Double.PositiveInfinity });
            var inputChannel = new Channel(vector);
            Channel outputChannel = Numeric.ROOT(inputChannel, 5);

            var expectedVector = new Vector<double>(new[] { Double.NaN, Double.NegativeInfinity, -2, -1, -0.2, 0, 0.2, 1, 2, 4, 10, 17, Double.PositiveInfinity });
            var expectedChannel = new Channel(expectedVector);
            Assert.AreEqual(Math.Utilities.CompareDoubleVectors((Vector<double>)outputChannel.Vector, expectedVector, Epsilon_06), true);
        }

        [TestMethod]
        public void RootPosEvenDim()
        {
            // With even degree 4 every negative input, including negative infinity and -0.0016,
            // gives NaN; 0.0016 gives 0.2 and 83521 = 17⁴ gives 17.
            var vector = new Vector<double>(new[] { Double.NaN, Double.NegativeInfinity, -32, -1, -0.0016, 0, 0.0016, 1, 16, 625, 10000, 83521, Double.PositiveInfinity });
            var inputChannel = new Channel(vector);
            Channel outputChannel = Numeric.ROOT(inputChannel, 4);

            var expectedVector = new Vector<double>(new[] { Double.NaN, Double.NaN, Double.NaN, Double.NaN, Double.NaN, 0, 0.2, 1, 2, 5, 10, 17, Double.PositiveInfinity });
            var expectedChannel = new Channel(expectedVector);
            Assert.AreEqual(Math.Utilities.CompareDoubleVectors((Vector<double>)outputChannel.Vector, expectedVector, Epsilon_06), true);
        }

        [TestMethod]
        public void RootInputIntArrayPosEvenDim()
        {
            var inputVector = new Vector<int>(new[] {  6845,  7269,  7691,  8154,  8537,  8891,   9215,   9528,   9875,  10179,  10554,  10903
                                                    , 11196, 11626, 12012, 12456, 12979, 13516,  14201,  15233,  15565,  15730,  15934,  16358
                                                    , 16745, 17211, 17616, 17928, 18394, 18802,  19287,  19699,  20011,  20481,  20905,  21331 });
            // Sixth roots of integers come out as doubles, e.g. 6845 gives about 4.3574, because
            // 4.3574⁶ ≈ 6845.
            Channel outputChannel = Numeric.ROOT(new Channel(inputVector), 6);

            var expectedVector = new Vector<double>(new[]
                { 4.35741484602259, 4.4012811467, 4.4428720059, 4.4863703098, 4.5208234487, 4.551540747, 4.5787741602, 4.6043354642, 4.6318681042, 4.6553340773, 4.6834891124, 4.7089527785
                , 4.7298113048, 4.7596138518, 4.7855943975, 4.8146320213, 4.8477498925, 4.8806166503, 4.9209976152, 4.9788713776, 4.996794868,  5.0055843841, 5.0163458233, 5.0383503931
                , 5.0580236848, 5.0812163177, 5.1009517663, 5.1158991418, 5.1378256632, 5.1566462726, 5.1785810774, 5.1968561628, 5.2104847842, 5.2306845103, 5.2485784786, 5.2662548158 });
            Channel expectedChannel = new Channel(expectedVector);
            Assert.AreEqual(Math.Utilities.CompareDoubleVectors((Vector<double>)outputChannel.Vector, expectedVector, 1e-06), true);
        }

        [TestMethod]
        public void RootInputDblArrayPosEvenDim()
        {
            var inputVector = new Vector<double>(new[] {  6845.06,  7269.25,  7691.14,  8154.51,  8537.82,  8891.35, 9215.69, 9528.27,  9875.02, 10179.40, 10554.50, 10903.30
                                                    , 11196.20, 11626.90, 12012.90, 12456.50, 12979.40, 13516.00, 14201, 15233.10, 15565.90, 15730.40, 15934.50, 16358.20
                                                    , 16745.00, 17211.20, 17616.80, 17928.00, 18394.10, 18802.60, 19287.30, 19699.80, 20011.30, 20481.00, 20905.10, 21331.60 });
            // Double version of the sixth-root test; 13516.00 and 14201 give the same values as
            // their integer counterparts, 4.8806166503 and 4.9209976152.
            Channel outputChannel = Numeric.ROOT(new Channel(inputVector), 6);

            var expectedVector = new Vector<double>(new[] { 4.3574212118, 4.4013063749, 4.4428854848, 4.4864170759, 4.5208958185, 4.5515706089, 4.5788312999, 4.6043572098, 4.6318696677, 4.6553645666, 4.683526092,  4.708974373
                                                          , 4.7298253866, 4.7596752589, 4.7856541558, 4.8146642317, 4.8477747927, 4.8806166503, 4.9209976152, 4.9788768251, 4.9968430209, 5.0056055985, 5.016372058,  5.0383606599
                                                          , 5.0580236848, 5.0812261587, 5.100990374,  5.1158991418, 5.1378303185, 5.1566736983, 5.1785945024, 5.1968913373, 5.2104978032, 5.2306845103, 5.2485826631, 5.2662795038 });
            Channel expectedChannel = new Channel(expectedVector);
            Assert.AreEqual(Math.Utilities.CompareDoubleVectors((Vector<double>)outputChannel.Vector, expectedVector, Epsilon_06), true);
        }

        [TestMethod]
        public void RootPosFractDimGr1()
        {
            // A non-integer degree 2.173 treats every negative input as having no real root (NaN).
            // For inputs below 1 the root is larger than the input, e.g. 0.5 gives about 0.7269,
            // while 12.5 gives about 3.1974.
            var vector = new Vector<double>(new[] { Double.NaN, Double.NegativeInfinity, -32, -1, -0.5, 0, 0.5, 1, 12.5, 43.86, Double.PositiveInfinity });
            var inputChannel = new Channel(vector);
            Channel outputChannel = Numeric.ROOT(inputChannel, 2.173);

            var expectedVector = new Vector<double>(new[] { Double.NaN, Double.NaN, Double.NaN, Double.NaN, Double.NaN, 0, 0.726888869, 1, 3.197353231, 5.697298177, Double.PositiveInfinity });
            var expectedChannel = new Channel(expectedVector);
            Assert.AreEqual(Math.Utilities.CompareDoubleVectors((Vector<double>)outputChannel.Vector, expectedVector, Epsilon_06), true);
        }

        [TestMethod]
        public void RootPos1Dim()
        {
            var vector = new Vector<double>(new[] { Double.NaN, Double.NegativeInfinity, -32, -1, -0.5, 0, 0.5, 1, 12.5, 43.86, Double.PositiveInfinity });
            var inputChannel = new Channel(vector);
            // Degree 1 is the identity: every value, including NaN and both infinities, is
            // returned unchanged.
            Channel outputChannel = Numeric.ROOT(inputChannel, 1);

            var expectedVector = new Vector<double>(new[] { Double.NaN, Double.NegativeInfinity, -32, -1, -0.5, 0, 0.5, 1, 12.5, 43.86, Double.PositiveInfinity });
            var expectedChannel = new Channel(expectedVector);
            Assert.AreEqual(Math.Utilities.CompareDoubleVectors((Vector<double>)outputChannel.Vector, expectedVector, Epsilon_06), true);
        }
        #endregion
    }
}
