/*
 * Unit tests for the logarithm and positive-part operations of Numeric, which work on Channel
 * objects wrapping a Vector. Each test builds an input channel, calls Numeric.LOG with a scalar
 * base or a base channel, or calls Numeric.POSITIVE, and checks the result. Numeric results are
 * compared with hand-computed vectors through Utilities.CompareDoubleVectors within the tolerance
 * Epsilon_06. Null and empty cases are checked by equality instead. Most LOG tests reuse one
 * ten-value probe so that each base can be checked against the same special values: NaN,
 * infinities, negatives, zero and one.
 */
using BRARANIX.LabCalc.Equation.Math.Native;
using BRARANIX.LabCalc.TestData.DataModel;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace BRARANIX.LabCalc.Equation.Math.Native
{
  public partial class NumericNonBinTests
  {
    [TestMethod]
    public void LogDfltBaseInputDblArrayReturnsDblItemsSize36()
    {
      // Natural log of 36 positive readings, with System.Math.E passed as an explicit base. For
      // example, the first entry is ln(6845.06) = 8.831282503.
      Channel response = Numeric.LOG(new Channel(new Vector<double>
      (
        new[]
        {
          6845.06, 7269.25, 7691.14, 8154.51, 8537.82, 8891.35, 9215.69, 9528.27, 9875.02, 10179.4, 10554.5, 10903.3,
          11196.2, 11626.9, 12012.9, 12456.5, 12979.4, 13516, 14201, 15233.1, 15565.9, 15730.4, 15934.5, 16358.2, 16745,
          17211.2, 17616.8, 17928, 18394.1, 18802.6, 19287.3, 19699.8, 20011.3, 20481, 20905.1, 21331.6
        }
      )),
      System.Math.E);

      // Each expected entry is the natural log of the matching input, rounded to nine decimals, so
      // rounding stays well inside the Epsilon_06 tolerance.
      Vector<double> expectedOutput = new Vector<double>
      (
        new[]
        {
          8.831282503, 8.891408402, 8.947824296, 9.006326427, 9.052260985, 9.092834173, 9.128662745, 9.162018448, 9.197763615,
          9.228121349, 9.264307588, 9.296820775, 9.323329714, 9.361076658, 9.393736351, 9.429997854, 9.471118764, 9.511629448,
          9.561067664, 9.631225971, 9.652837903, 9.663350425, 9.676241849, 9.70248458, 9.725854985, 9.753315614, 9.776608271,
          9.794119015, 9.81978524, 9.841750437, 9.867202127, 9.888363762, 9.904052393, 9.927252906, 9.947748427, 9.96794482
        }
      );
      new Channel(expectedOutput);

      // The cast assumes LOG returns a channel backed by doubles. CompareDoubleVectors yields a
      // bool, and that bool is what gets asserted.
      Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)response.Vector, expectedOutput, Epsilon_06), true);
    }

    [TestMethod]
    public void LogDfltBaseInputChannelAsDouble()
    {
      // A plain double is turned into a channel by the explicit conversion. The test expects it to
      // behave as a one-element vector: ln(120) = 4.787491743.
      Channel response = Numeric.LOG((Channel)120d, System.Math.E);

      Vector<double> expectedOutput = new Vector<double>(new[] { 4.787491743 });
      new Channel(expectedOutput);

      Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)response.Vector, expectedOutput, Epsilon_06), true);
    }

    [TestMethod]
    public void LogNullInputChannelReturnsNull()
    {
      // A null channel must give a null result. The base 2 plays no part in this outcome.
      Channel response = Numeric.LOG((Channel)null, 2);

      Channel expectedOutput = null;

      Assert.AreEqual(response, expectedOutput);
    }

    [TestMethod]
    public void LogNullInputVectorReturnsNull()
    {
      // The channel exists but wraps a null array, and LOG is still expected to return null rather
      // than a channel. The negative base -0.1 would only turn entries into NaN, so the null
      // result has to come from the null-vector case.
      Channel response = Numeric.LOG(new Channel((System.Array)null), -0.1);

      Channel expectedOutput = null;

      Assert.AreEqual(true, response == expectedOutput);
    }

    [TestMethod]
    public void LogEmptyInputVectorReturnsEmptyOutputVector()
    {
      Vector<double> vector = new Vector<double>(new double[0]);

      // An empty vector with base 11.1 is expected to give back a channel that compares equal, by
      // ==, to a channel over the same empty vector.
      Channel response = Numeric.LOG(new Channel(vector), 11.1);

      Channel expectedOutput = new Channel(vector);

      Assert.AreEqual(true, response == expectedOutput);
    }

    [TestMethod]
    public void LogPosBase10()
    {
      // The ten-value probe shared by the base tests, with base 10. Negative inputs and negative
      // infinity give NaN. Zero gives negative infinity, 0.001 gives -3, 1 gives 0 and 1000 gives
      // 3.
      Channel response = Numeric.LOG(new Channel(new Vector<double>
      (
        new[]
        {
          double.NaN,
          double.NegativeInfinity,
          -100,
          -1,
          -0.001,
          0,
          0.001,
          1,
          1000,
          double.PositiveInfinity
        }
      )),
      10);

      Vector<double> expectedOutput = new Vector<double>
      (
        new[]
        {
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.NegativeInfinity,
          -3,
          0,
          3,
          double.PositiveInfinity
        }
      );
      new Channel(expectedOutput);

      // The NaN and infinity entries are part of the expectation, so the comparison has to match
      // them position by position as well.
      Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)response.Vector, expectedOutput, Epsilon_06), true);
    }

    [TestMethod]
    public void LogPosBaseGr1()
    {
      // With a base above 1 the signs follow the input. ln(1000) = 6.907755 divided by ln(2.134) ≈
      // 0.758 gives 9.113155821, and 0.001 gives the same value negated.
      Channel response = Numeric.LOG(new Channel(new Vector<double>
      (
        new[]
        {
          double.NaN,
          double.NegativeInfinity,
          -100,
          -1,
          -0.001,
          0,
          0.001,
          1,
          1000,
          double.PositiveInfinity
        }
      )),
      2.134);

      Vector<double> expectedOutput = new Vector<double>
      (
        new[]
        {
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.NegativeInfinity,
          -9.113155821,
          0,
          9.113155821,
          double.PositiveInfinity
        }
      );
      new Channel(expectedOutput);

      Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)response.Vector, expectedOutput, Epsilon_06), true);
    }

    [TestMethod]
    public void LogPosBase1()
    {
      // With base 1 the divisor ln(1) is 0, and every entry is expected to be NaN, including log
      // of 1. This matches the rule of System.Math.Log(double, double), which returns NaN for base
      // 1 whatever the argument.
      Channel response = Numeric.LOG(new Channel(new Vector<double>
      (
        new[]
        {
          double.NaN,
          double.NegativeInfinity,
          -100,
          -1,
          -0.001,
          0,
          0.001,
          1,
          1000,
          double.PositiveInfinity
        }
      )),
      1);

      Vector<double> expectedOutput = new Vector<double>
      (
        new[]
        {
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN
        }
      );
      new Channel(expectedOutput);

      Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)response.Vector, expectedOutput, Epsilon_06), true);
    }

    [TestMethod]
    public void LogPosBaseLs1()
    {
      // A base between 0 and 1 has a negative logarithm, ln(0.154) ≈ -1.8708, and that flips every
      // sign. Zero maps to positive infinity, positive infinity maps to negative infinity, and
      // 1000 gives -6.907755 / -1.8708 = -3.692401858.
      Channel response = Numeric.LOG(new Channel(new Vector<double>
      (
        new[]
        {
          double.NaN,
          double.NegativeInfinity,
          -100,
          -1,
          -0.001,
          0,
          0.001,
          1,
          1000,
          double.PositiveInfinity
        }
      )),
      0.154);

      Vector<double> expectedOutput = new Vector<double>
      (
        new[]
        {
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.PositiveInfinity,
          3.692401858,
          0,
          -3.692401858,
          double.NegativeInfinity
        }
      );
      new Channel(expectedOutput);

      Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)response.Vector, expectedOutput, Epsilon_06), true);
    }

    [TestMethod]
    public void LogPosBase0dt1()
    {
      // Base 0.1 is the reciprocal of base 10, so each finite result is the base-10 one negated:
      // 0.001 gives 3 and 1000 gives -3.
      Channel response = Numeric.LOG(new Channel(new Vector<double>
      (
        new[]
        {
          double.NaN,
          double.NegativeInfinity,
          -100,
          -1,
          -0.001,
          0,
          0.001,
          1,
          1000,
          double.PositiveInfinity
        }
      )),
      0.1);

      Vector<double> expectedOutput = new Vector<double>
      (
        new[]
        {
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.PositiveInfinity,
          3,
          0,
          -3,
          double.NegativeInfinity
        }
      );
      new Channel(expectedOutput);

      Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)response.Vector, expectedOutput, Epsilon_06), true);
    }

    [TestMethod]
    public void LogZeroBase()
    {
      // With base 0 only the input 1 gives 0, and every other entry is NaN. This matches
      // System.Math.Log(a, newBase), which returns NaN for base 0 unless a is 1. In that case
      // ln(1)/ln(0) = 0 / -infinity = 0.
      Channel response = Numeric.LOG(new Channel(new Vector<double>
      (
        new[]
        {
          double.NaN,
          double.NegativeInfinity,
          -100,
          -1,
          -0.001,
          0,
          0.001,
          1,
          1000,
          double.PositiveInfinity
        }
      )),
      0);

      Vector<double> expectedOutput = new Vector<double>
      (
        new[]
        {
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          0,
          double.NaN,
          double.NaN
        }
      );
      new Channel(expectedOutput);

      Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)response.Vector, expectedOutput, Epsilon_06), true);
    }

    [TestMethod]
    public void LogNegBase()
    {
      // One probe channel feeds all three calls below, so each call reads the same ten values.
      Channel baseInput = new Channel(new Vector<double>
      (
        new[]
        {
          double.NaN,
          double.NegativeInfinity,
          -100,
          -1,
          -0.001,
          0,
          0.001,
          1,
          1000,
          double.PositiveInfinity
        }
      ));

      // Any negative base, including -1, has a NaN logarithm, so every entry is expected to be
      // NaN, whatever the input.
      Channel response1 = Numeric.LOG(baseInput, -0.134);
      Channel response2 = Numeric.LOG(baseInput, -1);
      Channel response3 = Numeric.LOG(baseInput, -5.4);

      Vector<double> expectedOutput = new Vector<double>
      (
        new[]
        {
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN
        }
      );
      new Channel(expectedOutput);

      Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)response1.Vector, expectedOutput, Epsilon_06), true);
      Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)response2.Vector, expectedOutput, Epsilon_06), true);
      Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)response3.Vector, expectedOutput, Epsilon_06), true);
    }

    [TestMethod]
    public void LogNaNBase()
    {
      // A NaN base makes every entry NaN, including the inputs 1 and positive infinity.
      Channel response = Numeric.LOG(new Channel(new Vector<double>
      (
        new[]
        {
          double.NaN,
          double.NegativeInfinity,
          -100,
          -1,
          -0.001,
          0,
          0.001,
          1,
          1000,
          double.PositiveInfinity
        }
      )),
      double.NaN);

      Vector<double> expectedOutput = new Vector<double>
      (
        new[]
        {
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN
        }
      );
      new Channel(expectedOutput);

      Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)response.Vector, expectedOutput, Epsilon_06), true);
    }

    [TestMethod]
    public void LogNegInfBase()
    {
      // Negative infinity as base behaves like any other negative base, so the whole result is
      // NaN.
      Channel response = Numeric.LOG(new Channel(new Vector<double>
      (
        new[]
        {
          double.NaN,
          double.NegativeInfinity,
          -100,
          -1,
          -0.001,
          0,
          0.001,
          1,
          1000,
          double.PositiveInfinity
        }
      )),
      double.NegativeInfinity);

      Vector<double> expectedOutput = new Vector<double>
      (
        new[]
        {
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN
        }
      );
      new Channel(expectedOutput);

      Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)response.Vector, expectedOutput, Epsilon_06), true);
    }

    [TestMethod]
    public void LogPosInfBase()
    {
      // Plain division would give ln(1000)/infinity = 0. Instead the expectation follows
      // System.Math.Log: a positive-infinity base gives NaN everywhere except input 1, which gives
      // 0.
      Channel response = Numeric.LOG(new Channel(new Vector<double>
      (
        new[]
        {
          double.NaN,
          double.NegativeInfinity,
          -100,
          -1,
          -0.001,
          0,
          0.001,
          1,
          1000,
          double.PositiveInfinity
        }
      )),
      double.PositiveInfinity);

      Vector<double> expectedOutput = new Vector<double>
      (
        new[]
        {
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          0,
          double.NaN,
          double.NaN
        }
      );
      new Channel(expectedOutput);

      Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)response.Vector, expectedOutput, Epsilon_06), true);
    }

    [TestMethod]
    public void LogChannelNullVectorExp()
    {
      // A twelve-value probe for the base-channel overload of LOG. The values 16, 625 and 10000
      // are included so the natural-log results are easy to check by hand.
      Channel inputChannel = new Channel(new Vector<double>
      (
        new[]
        {
          double.NaN,
          double.NegativeInfinity,
          -16,
          -1,
          -0.0016,
          0,
          0.0016,
          1,
          16,
          625,
          10000,
          double.PositiveInfinity
        }
      ));

      // A base channel wrapping a null array is expected to fall back to the natural log. That
      // gives ln(16) = 2.77258872, ln(625) = 6.43775164 and ln(10000) = 9.21034037. Since 0.0016
      // is 1/625, ln(0.0016) is -6.43775165.
      Channel baseInput = new Channel((System.Array)null);

      Channel response = Numeric.LOG(inputChannel, baseInput);

      Vector<double> expectedOutput = new Vector<double>
      (
          new[]
          {
            double.NaN,
            double.NaN,
            double.NaN,
            double.NaN,
            double.NaN,
            double.NegativeInfinity,
            -6.43775165,
            0,
            2.77258872,
            6.43775164,
            9.21034037,
            double.PositiveInfinity
          }
      );
      new Channel(expectedOutput);

      Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)response.Vector, expectedOutput, Epsilon_06), true);
    }

    [TestMethod]
    public void LogChannelSizeZeroVectorExp()
    {
      Channel inputChannel = new Channel(new Vector<double>
      (
        new[]
        {
          double.NaN,
          double.NegativeInfinity,
          -16,
          -1,
          -0.0016,
          0,
          0.0016,
          1,
          16,
          625,
          10000,
          double.PositiveInfinity
        }
      ));

      // An empty base vector is expected to fall back to the natural log too, so the expected
      // values are the same as with a null base vector.
      Channel baseInput = new Channel(new Vector<double>(new double[0]));

      Channel response = Numeric.LOG(inputChannel, baseInput);

      Vector<double> expectedOutput = new Vector<double>
      (
          new[]
          {
            double.NaN,
            double.NaN,
            double.NaN,
            double.NaN,
            double.NaN,
            double.NegativeInfinity,
            -6.43775165,
            0,
            2.77258872,
            6.43775164,
            9.21034037,
            double.PositiveInfinity
          }
      );
      new Channel(expectedOutput);

      Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)response.Vector, expectedOutput, Epsilon_06), true);
    }

    [TestMethod]
    public void LogChannelSizeOneVectorExp()
    {
      Channel inputChannel = new Channel(new Vector<double>
      (
        new[]
        {
          double.NaN,
          double.NegativeInfinity,
          -100,
          -1,
          -0.001,
          0,
          0.001,
          1,
          1000,
          double.PositiveInfinity
        }
      ));

      // A one-element base channel is expected to act exactly like the scalar base 0.154. The
      // expected vector is the same one used in LogPosBaseLs1.
      Channel baseInput = new Channel(new Vector<double>(new[] { 0.154 }));

      Channel response = Numeric.LOG(inputChannel, baseInput);

      Vector<double> expectedOutput = new Vector<double>
      (
        new[]
        {
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.PositiveInfinity,
          3.692401858,
          0,
          -3.692401858,
          double.NegativeInfinity
        }
      );
      new Channel(expectedOutput);

      Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)response.Vector, expectedOutput, Epsilon_06), true);
    }

    [TestMethod]
    public void LogChannelSizeThreeVectorExp()
    {
      Channel inputChannel = new Channel(new Vector<double>
      (
        new[]
        {
          double.NaN,
          double.NegativeInfinity,
          -100,
          -1,
          -0.001,
          0,
          0.001,
          1,
          1000,
          double.PositiveInfinity
        }
      ));

      // Three bases are given, yet the expected output equals the base 2.134 results for every
      // input entry. So only the first base element shows in the result, and 7 and NaN have no
      // effect.
      Channel baseInput = new Channel(new Vector<double>(
          new[]
          {
            2.134,
            7,
            double.NaN
          }
      ));

      Channel response = Numeric.LOG(inputChannel, baseInput);

      Vector<double> expectedOutput = new Vector<double>
      (
        new[]
        {
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.NaN,
          double.NegativeInfinity,
          -9.113155821,
          0,
          9.113155821,
          double.PositiveInfinity
        }
      );
      new Channel(expectedOutput);

      Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)response.Vector, expectedOutput, Epsilon_06), true);
    }

    [TestMethod]
    public void LogBase3InputDblArrayReturnsDblArraySize36()
    {
      // Base 3 on the 36 readings. For example, ln(6845.06) / ln(3) = 8.831282503 / 1.098612289 ≈
      // 8.038579756.
      Channel response = Numeric.LOG(new Channel(new Vector<double>
      (
        new[]
        {
          6845.06, 7269.25, 7691.14, 8154.51, 8537.82, 8891.35, 9215.69, 9528.27, 9875.02, 10179.4, 10554.5, 10903.3,
          11196.2, 11626.9, 12012.9, 12456.5, 12979.4, 13516, 14201, 15233.1, 15565.9, 15730.4, 15934.5, 16358.2, 16745,
          17211.2, 17616.8, 17928, 18394.1, 18802.6, 19287.3, 19699.8, 20011.3, 20481, 20905.1, 21331.6
        }
      )),
      3);

      Vector<double> expectedOutput = new Vector<double>
      (
        new[]
        {
          8.038579756, 8.093308707, 8.144660667, 8.197911602, 8.239723038, 8.276654345, 8.309266917, 8.339628587, 8.37216524,
          8.39979804, 8.432736174, 8.462330952, 8.486460428, 8.520819178, 8.550547312, 8.583553954, 8.620983819, 8.657858233,
          8.702858836, 8.766719679, 8.786391708, 8.795960617, 8.807694897, 8.83158206, 8.85285472, 8.877850461, 8.899052352,
          8.914991318, 8.938353723, 8.958347307, 8.981514433, 9.000776584, 9.015056991, 9.036175008, 9.054830835, 9.073214384
        }
      );
      new Channel(expectedOutput);

      Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)response.Vector, expectedOutput, Epsilon_06), true);
    }

    [TestMethod]
    public void LogInputChannelAsDouble()
    {
      // A scalar channel converted from 1000d with base 10 is expected to give the single value 3.
      Channel response = Numeric.LOG((Channel)1000d, 10);

      Vector<double> expectedOutput = new Vector<double>(new[] { 3d });
      new Channel(expectedOutput);

      Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)response.Vector, expectedOutput, Epsilon_06), true);
    }

    [TestMethod]
    public void PosZeroReplNullInputChannelReturnsNull()
    {
      // POSITIVE follows the same null rule as LOG: a null channel gives a null result.
      Channel response = Numeric.POSITIVE((Channel)null, 0);

      Channel expectedOutput = null;

      Assert.AreEqual(response, expectedOutput);
    }

    [TestMethod]
    public void PosZeroReplNullInputVectorReturnsNull()
    {
      // A channel wrapping a null array also gives null. Here the check uses Assert.AreEqual
      // rather than the == operator.
      Channel response = Numeric.POSITIVE(new Channel((System.Array)null), 0);

      Channel expectedOutput = null;

      Assert.AreEqual(response, expectedOutput);
    }

    [TestMethod]
    public void PosZeroReplEmptyInputVectorReturnsEmptyOutputVector()
    {
      Vector<double> vector = new Vector<double>(new double[0]);

      // An empty vector passes through POSITIVE and compares equal, by ==, to a channel over the
      // same empty vector.
      Channel response = Numeric.POSITIVE(new Channel(vector), 0);

      Channel expectedOutput = new Channel(vector);

      Assert.AreEqual(response == expectedOutput, true);
    }

    [TestMethod]
    public void PosZeroReplInputIntArrayReturnsIntIArray()
    {
      // An int vector with replacement value 0. The negatives -10, -40 and -25 come out as 0,
      // while 0, 1, 6 and 11 are kept.
      Channel response = Numeric.POSITIVE(new Channel(new Vector<int>
      (
        new[]
        {
          -10, 0, 1, 6, -40, -25, 11
        }
      )),
      0);

      // The expected channel is built from doubles, so the int input is expected to come back as a
      // double vector. The whole channels are then compared with Assert.AreEqual.
      Channel expectedOutput = new Channel(new Vector<double>
      (
        new double[]
        {
          0, 0, 1, 6, 0, 0, 11
        }
      ));

      Assert.AreEqual(response, expectedOutput);
    }
  }
}
