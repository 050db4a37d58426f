/*
 * Unit tests pin down how Numeric.CEILING and Numeric.ROUND turn a Channel into a Channel of
 * doubles. Inputs come as string, int or double vectors, or as a double converted straight to a
 * Channel, and every expected result is a Channel over a Vector<double>. ROUND's second argument
 * is the number of decimal places, and the expected values show that fractional counts round to
 * the nearest whole digit count and that counts above 15 give the 15-digit result. Null and empty
 * inputs, NaN and the infinities are also covered.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace BRARANIX.LabCalc.Equation.Math.Native
{
    using System;

    using BRARANIX.LabCalc.TestData.DataModel;

    public partial class NumericNonBinTests
    {
        [TestMethod]
        public void CeilingInputStringArrayReturnsDblArray()
        {
            
            // The strings carry leading and trailing spaces and exponent notation, so the
            // expectation needs CEILING to parse them into doubles before rounding up. For
            // example, " 1E-4" gives 1 and " -5.999" gives -5, since the ceiling of a negative
            // number moves toward zero.
            Channel result = Numeric.CEILING(
                new Channel(new Vector<string>(new[] { "-10.23  ", " 1E-4", " 5.999 ", "11.234", "-1E-4", " -5.999", " -40.500", "-25.001", "11.93" })));
            var expected = new Channel(new Vector<double>(new double[] { -10, 1, 6, 12, 0, -5, -40, -25, 12 }));

            Assert.AreEqual(result, expected);
            
        }
            
        
        [TestMethod]
        public void CeilingInputDblArrayReturnsSpecificItems()
        {
            var result = Numeric.CEILING(new Channel(new Vector<double>(new[] { double.NaN, double.NegativeInfinity, double.PositiveInfinity })));
            var expected = new Vector<double>(new[] { double.NaN, double.NegativeInfinity, double.PositiveInfinity });
            var expYchannel = new Channel(expected);
            // The comparison uses Utilities.CompareDoubleVectors with a tolerance of 0 instead of
            // Channel equality. The cast through object lets the compiler accept the conversion,
            // which succeeds at run time only if the vector really is a Vector<double>.
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)(object)result.Vector, expected, 0d), true);
        }
        
        [TestMethod]
        public void CeilingInputChannelAsDouble()
        {
            // The explicit conversion wraps one double in a Channel, and 2.501 is expected to come
            // back as a one-element vector holding 3.0.
            Channel result = Numeric.CEILING((Channel)2.501);
            var expected = new Channel(new Vector<double>(new[] { 3.0 }));
            
            Assert.AreEqual(result, expected);
        }
        #region RND
        
        #region ROUND
        [TestMethod]
        public void RoundDfltNullInputChannelReturnsNull()
        {
            // A null Channel is expected to give null, not an exception.
            Channel result = Numeric.ROUND(null, 0.0);
            Channel expected = null;
            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void RoundDfltNullInputVectorReturnsNull()
        {
            // The cast to System.Array makes overload resolution pick the Channel constructor that
            // takes an Array. A Channel over a null vector is then expected to give a null result,
            // not an empty Channel.
            Channel result = Numeric.ROUND(new Channel((System.Array)null), 0.0);
            Channel expected = null;
            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void RoundDfltEmptyInputVectorReturnsEmptyOutputVector()
        {
            var vect = new Vector<double>(new double[0]);
            Channel result = Numeric.ROUND(new Channel(vect), 0.0);
            Channel expected = new Channel(vect);
            // The same vector instance backs both Channels, and the check goes through the ==
            // operator instead of Assert.AreEqual.
            Assert.AreEqual(result == expected, true);
        }

        [TestMethod]
        public void RoundDfltInputIntArrayReturnsInputItems()
        {
            // Integer input is widened, so the expected Channel holds doubles with the same
            // values.
            Channel result = Numeric.ROUND(new Channel(new Vector<Int32>(new[] { -10, 0, 1, 6, -40, -25, 11 })), 0.0);
            var expected = new Channel(new Vector<double>(new[] { -10d, 0d, 1d, 6d, -40d, -25d, 11d }));
            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void RoundDfltInputDblArrayReturnsDblArray()
        {
            // At precision 0 the midpoints 74.5 and -40.5 are expected to go to the even
            // neighbours 74 and -40. 74.499 gives 74 and 74.501 gives 75.
            var result = Numeric.ROUND(new Channel(new Vector<double>(new[] { -10.23, Epsilon_06, 5.999, 11.234, -0.0001, -5.999, -40.5, -25.001, 11.93, 74.499, 74.500, 74.501 })), 0.0);
            var expected = new Channel(new Vector<double>(new[] { -10d, 0d, 6d, 11d, 0d, -6d, -40d, -25d, 12d, 74d, 74d, 75d }));
            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void RoundDfltInputStringArrayReturnsDblArray()
        {
            // The same padded strings as the CEILING test, rounded to 0 places: " -5.999" now
            // gives -6 where CEILING gave -5.
            var result = Numeric.ROUND(new Channel(new Vector<string>(new[] { "-10.23  ", " 1E-4", " 5.999 ", "11.234", "-1E-4", " -5.999", " -40.500", "-25.001", "11.93" })), 0.0);
            var expected = new Channel(new Vector<double>(new[] { -10d, 0d, 6d, 11d, 0d, -6d, -40d, -25d, 12d }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void RoundDfltInputDblArrayReturnsSpecificItems()
        {
            // NaN and both infinities must pass through ROUND unchanged.
            var result = Numeric.ROUND(new Channel(new Vector<double>(new[] { double.NaN, double.NegativeInfinity, double.PositiveInfinity })), 0.0);
            var expected = new Vector<double>(new[] { double.NaN, double.NegativeInfinity, double.PositiveInfinity });
            var expYchannel = new Channel(expected);
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)(object)result.Vector, expected, 0d), true);
        }

        


        [TestMethod]
        public void RoundNullInputChannelReturnsNull()
        {
            Channel result = Numeric.ROUND(null, 0.0);
            Channel expected = null;
            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void RoundNullInputVectorReturnsNull()
        {
            // A negative precision is used here, and the null vector is still expected to produce
            // null.
            Channel result = Numeric.ROUND(new Channel((System.Array)null), -0.1);
            Channel expected = null;
            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void RoundEmptyInputVectorReturnsEmptyOutputVector()
        {
            var vect = new Vector<double>(new double[0]);
            // An empty vector with precision 11.1 must come back equal to the empty input.
            Channel result = Numeric.ROUND(new Channel(vect), 11.1);
            Channel expected = new Channel(vect);
            Assert.AreEqual(result == expected, true);
        }

        [TestMethod]
        public void RoundPrec2()
        {
            // Each row mixes values that already fit 2 places (-10, 74) with values that need
            // rounding. For example, -10.2388 gives -10.24 and -25.009 gives -25.01.
            var result = Numeric.ROUND(new Channel(new Vector<double>(
                new[] { -10, -10.23, -10.233, -10.235, -10.237, -10.2382, -10.2388, -10.292, -10.295, -10.297,
                Epsilon_06, 5.999, 11.234, -0.0001, -5.999, -40.502, -25.004, -25.005, -25.009, 11.930,
                74, 74.23, 74.233, 74.235, 74.237, 74.2382, 74.2388, 74.292, 74.295, 74.297 })), 2.0);
            var expected = new Channel(new Vector<double>(
                new[] { -10, -10.23, -10.23, -10.24, -10.24, -10.24, -10.24, -10.29, -10.30, -10.30,
                0.00, 6.00, 11.23, 0.00, -6.00, -40.50, -25.00, -25.00, -25.01, 11.93,
                74, 74.23, 74.23, 74.24, 74.24, 74.24, 74.24, 74.29, 74.30, 74.30 }));
            Assert.AreEqual(result, expected);
        }


        [TestMethod]
        public void RoundPrec5()
        {
            // Values with at most 5 decimals stay as they are, and longer ones cut to 5 places:
            // 3.1415927 gives 3.14159.
            var result = Numeric.ROUND(new Channel(new Vector<double>(new[] { 3, 3.1, 3.14, 3.141, 3.1416, 3.14159, 3.141593, 3.1415927, 3.141592653589 })), 5.0);
            var expected = new Channel(new Vector<double>(new[] { 3, 3.1, 3.14, 3.141, 3.1416, 3.14159, 3.14159, 3.14159, 3.14159 }));
            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void RoundPrec15()
        {
            // The expected literals are the constants rounded to 15 decimals. For example, Sqrt(2)
            // becomes 1.414213562373095.
            var result = Numeric.ROUND(new Channel(
                new Vector<double>(new[] { System.Math.PI, System.Math.E, System.Math.Sqrt(2), System.Math.Sqrt(3) })), 15.0);

            var expected = new Channel(new Vector<double>(
                new[] { 3.141592653589793, 2.718281828459045, 1.414213562373095, 1.732050807568877 }));
            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void RoundPrecGr15()
        {
            // Precision 16 is expected to give exactly the 15-place values of the test above.
            var result = Numeric.ROUND(new Channel(
                new Vector<double>(new[] { System.Math.PI, System.Math.E, System.Math.Sqrt(2), System.Math.Sqrt(3) })), 16.0);
            var expected = new Channel(new Vector<double>(
                new[] { 3.141592653589793, 2.718281828459045, 1.414213562373095, 1.732050807568877 }));
            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void RoundPrecFract0dt2()
        {
            // Precision 6.2 is expected to act as 6 places: PI gives 3.141593.
            var result = Numeric.ROUND(new Channel(
                new Vector<double>(new[] { System.Math.PI, System.Math.E, System.Math.Sqrt(2), System.Math.Sqrt(3) })), 6.2);
            var expected = new Channel(new Vector<double>(
                new[] { 3.141593, 2.718282, 1.414214, 1.732051 }));
            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void RoundPrecFract0dt5()
        {
            // 6.501 acts as 7 places, so PI gives 3.1415927, matching the round-to-nearest digit
            // count.
            var result = Numeric.ROUND(new Channel(
                new Vector<double>(new[] { System.Math.PI, System.Math.E, System.Math.Sqrt(2), System.Math.Sqrt(3) })), 6.501);
            var expected = new Channel(new Vector<double>(
                new[] { 3.1415927, 2.7182818, 1.4142136, 1.7320508 }));
            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void RoundPrecFract0dt8()
        {
            // 6.8 also acts as 7 places. Here the result is checked with CompareDoubleVectors at
            // zero tolerance instead of Channel equality.
            var result = Numeric.ROUND(new Channel(
                new Vector<double>(new[] { System.Math.PI, System.Math.E, System.Math.Sqrt(2), System.Math.Sqrt(3) })), 6.8);

            var expected = new Vector<double>(new[] { 3.1415927, 2.7182818, 1.4142136, 1.7320508 });
            var expYchannel = new Channel(expected);
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)(object)result.Vector, expected, 0d), true);
        }
        
        [TestMethod]
        public void RoundInputChannelAsDouble()
        {
            // A scalar Channel with precision 4.3 acts as 4 places, so 3.1415927 is expected to
            // become 3.1416.
            Channel result = Numeric.ROUND((Channel)3.1415927, 4.3);
            var expected = new Channel(new Vector<double>(new[] { 3.1416 }));
            Assert.AreEqual(result, expected);
        }
        #endregion

        #endregion

    }
}
