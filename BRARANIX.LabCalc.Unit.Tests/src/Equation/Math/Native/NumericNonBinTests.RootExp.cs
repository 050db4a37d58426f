/*
 * Unit tests for Numeric.ROOT and Numeric.EXP, which apply an element-wise operation to a Channel
 * that wraps a Vector. The tests expect ROOT(x, n) to give each element raised to 1/n, and EXP(x,
 * b) to give b raised to each element. Every numeric test builds an input Channel, makes one call,
 * then casts the result's Vector to Vector<double>. It compares that vector with a hand-computed
 * vector through Utilities.CompareDoubleVectors under a tolerance. The inputs sweep NaN, both
 * infinities, zero, negatives, fractions and values above one, so these rows pin down the edge
 * behaviour callers depend on.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;

using BRARANIX.LabCalc.TestData.DataModel;
using BRARANIX.LabCalc.Equation.Math;


namespace BRARANIX.LabCalc.Equation.Math.Native
{

  public partial class NumericNonBinTests
  {

    /// <summary>
    /// A degree of 0.460193 means an exponent of 1/0.460193 ≈ 2.173, so 0.5 maps to 0.5^2.173 ≈
    /// 0.2217 and 12.5 to ≈ 241.87. That exponent is not an integer, so every negative input and
    /// negative infinity is expected to give NaN, while 0 stays 0 and positive infinity stays
    /// positive infinity.
    /// </summary>
    [TestMethod]
    public void RootPosFractLs1Dim()
    {
      Channel result = Numeric.ROOT(
          new Channel(new Vector<double>(new double[] { double.NaN, double.NegativeInfinity, -32.0, -1.0, -0.5, 0.0, 0.5, 1.0, 12.5, 43.86, double.PositiveInfinity })), 0.460193 );
      //return value
      Vector<double> result_expct = new Vector<double>(new double[] { double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, 0.0, 0.221748872, 1.0, 241.87273454, 3700.13276555, double.PositiveInfinity });
      Channel result_expct_Channel = new Channel(result_expct);
      //Validate

      Assert.AreEqual(Equation.Math.Utilities.CompareDoubleVectors( (Vector<double>)result.Vector, (Vector<double>)result_expct, Epsilon_06), true);
    }


    /// <summary>
    /// A degree of 0.25 turns ROOT into a fourth power, for example 2 → 16 and 5 → 625. Because the
    /// power is even, negative inputs come out positive (-0.5 → 0.0625) and negative infinity
    /// becomes positive infinity instead of NaN.
    /// </summary>
    [TestMethod]
    public void RootPosFractLs1DimEvenPow()
    {
      Channel result = Numeric.ROOT(
          new Channel(new Vector<double>(new double[] { double.NaN, double.NegativeInfinity, -2.0, -1.0, -0.5, 0.0, 0.5, 1.0, 2.0, 5.0, 10.0, 17.0, double.PositiveInfinity })), 0.25);
      //return value
      Vector<double> result_expct = new Vector<double>(new double[] { double.NaN, double.PositiveInfinity, 16.0, 1.0, 0.0625, 0.0, 0.0625, 1.0, 16.0, 625.0, 10000.0, 83521.0, double.PositiveInfinity });
      Channel result_expct_Channel = new Channel(result_expct);
      //Validate

      Assert.AreEqual(Equation.Math.Utilities.CompareDoubleVectors((Vector<double>)result.Vector, (Vector<double>)result_expct, Epsilon_06), true);
    }

    /// <summary>
    /// A degree of 0.2 gives a fifth power, so the sign is kept: -2 → -32, -0.5 → -0.03125 and
    /// negative infinity stays negative infinity.
    /// </summary>
    [TestMethod]
    public void RootPosFractLs1DimOddPow()
    {
      Channel result = Numeric.ROOT(
          new Channel(new Vector<double>(new double[] { double.NaN, double.NegativeInfinity, -2.0, -1.0, -0.5, 0.0, 0.5, 1.0, 2.0, 5.0, 10.0, 17.0, double.PositiveInfinity })), 0.2);
      //return value
      Vector<double> result_expct = new Vector<double>(new double[] { double.NaN, double.NegativeInfinity, -32.0, -1.0, -0.03125, 0.0, 0.03125, 1.0, 32.0, 3125.0, 100000.0, 1419857.0, double.PositiveInfinity });
      Channel result_expct_Channel = new Channel(result_expct);
      //Validate

      Assert.AreEqual(Equation.Math.Utilities.CompareDoubleVectors((Vector<double>)result.Vector, (Vector<double>)result_expct, Epsilon_06), true);
    }

    /// <summary>
    /// A zero degree would mean dividing by zero in 1/n, so every element, zero and one included,
    /// is expected to be NaN.
    /// </summary>
    [TestMethod]
    public void RootZeroDim()
    {
      // The tolerance of 0.0 works here only if CompareDoubleVectors counts a NaN paired with a
      // NaN as a match, because every expected element is NaN.
      Channel result = Numeric.ROOT(
          new Channel(new Vector<double>(new double[] { double.NaN, double.NegativeInfinity, -32.0, -1.0, -0.5, 0.0, 0.5, 1.0, 2.0, 5.0, 10.0, 17.0, double.PositiveInfinity })), 0.0);
      //return value
      Vector<double> result_expct = new Vector<double>(new double[] { double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN  });
      Channel result_expct_Channel = new Channel(result_expct);
      //Validate

      Assert.AreEqual(Equation.Math.Utilities.CompareDoubleVectors((Vector<double>)result.Vector, (Vector<double>)result_expct, 0.0), true);
    }
    /// <summary>
    /// A degree of -0.2 means x^-5, which keeps the sign (-2 → -0.03125, 0.5 → 32) and sends both
    /// infinities to 0. Zero is expected to give NaN here, although the even case that follows
    /// expects positive infinity for zero.
    /// </summary>
    [TestMethod]
    public void RootNegFractLs1DimOddPow()
    {
      Channel result = Numeric.ROOT(
          new Channel(new Vector<double>(new double[] { double.NaN, double.NegativeInfinity, -2.0, -1.0, -0.5, 0.0, 0.5, 1.0, 2.0, 5.0, 10.0, 17.0, double.PositiveInfinity })), -0.2);
      //return value
      Vector<double> result_expct = new Vector<double>(new double[] { double.NaN, 0.0, -0.03125, -1.0, -32.0, double.NaN, 32.0, 1.0, 0.03125, 0.00032, 0.00001, 0.0000007042962777237426, 0.0 });
      Channel result_expct_Channel = new Channel(result_expct);
      //Validate

      Assert.AreEqual(Equation.Math.Utilities.CompareDoubleVectors((Vector<double>)result.Vector, (Vector<double>)result_expct, Epsilon_06), true);
    }

    /// <summary>
    /// A degree of -0.25 means x^-4: negatives give positive results (-0.5 → 16), zero gives
    /// positive infinity and both infinities give 0.
    /// </summary>
    [TestMethod]
    public void RootNegFractLs1DimEvenPow()
    {
      Channel result = Numeric.ROOT(
          new Channel(new Vector<double>(new double[] { double.NaN, double.NegativeInfinity, -2.0, -1.0, -0.5, 0.0, 0.5, 1.0, 2.0, 5.0, 10.0, 17.0, double.PositiveInfinity })), -0.25);
      //return value
      Vector<double> result_expct = new Vector<double>(new double[] { double.NaN, 0.0, 0.0625, 1.0, 16.0, double.PositiveInfinity, 16.0, 1.0, 0.0625, 0.0016, 0.0001, 0.000011973036721303624, 0.0 });
      Channel result_expct_Channel = new Channel(result_expct);
      //Validate

      Assert.AreEqual(Equation.Math.Utilities.CompareDoubleVectors((Vector<double>)result.Vector, (Vector<double>)result_expct, Epsilon_06), true);
    }

    /// <summary>
    /// A degree of -0.460193 gives the non-integer exponent ≈ -2.173, so 0.5 → ≈ 4.5096 and 12.5 →
    /// ≈ 0.004134. Negatives, negative infinity and zero all give NaN, and positive infinity gives
    /// 0.
    /// </summary>
    [TestMethod]
    public void RootNegFractLs1Dim()
    {
      Channel result = Numeric.ROOT(
          new Channel(new Vector<double>(new double[] { double.NaN, double.NegativeInfinity, -32.0, -1.0, -0.5, 0.0, 0.5, 1.0, 12.5, 43.86, double.PositiveInfinity })), -0.460193);
      //return value
      Vector<double> result_expct = new Vector<double>(new double[] { double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, 4.5096058, 1.0, 0.004134406, 0.000270261, 0.0 });
      Channel result_expct_Channel = new Channel(result_expct);
      //Validate

      Assert.AreEqual(Equation.Math.Utilities.CompareDoubleVectors( (Vector<double>)result.Vector, (Vector<double>) result_expct, Epsilon_06), true);
    }


    /// <summary>
    /// A degree of -1 is a plain reciprocal: 12.5 → 0.08 and -32 → -0.03125. Zero gives NaN rather
    /// than an infinity, and both infinities give 0.
    /// </summary>
    [TestMethod]
    public void RootNeg1Dim()
    {
      Channel result = Numeric.ROOT(
          new Channel(new Vector<double>(new double[] { double.NaN, double.NegativeInfinity, -32.0, -1.0, -0.5, 0.0, 0.5, 1.0, 12.5, 43.86, double.PositiveInfinity })), -1.0);
      //return value
      Vector<double> result_expct = new Vector<double>(new double[] { double.NaN, 0.0, -0.03125, -1.0, -2.0, double.NaN, 2.0, 1.0, 0.08, 0.022799817601459188, 0.0 });
      Channel result_expct_Channel = new Channel(result_expct);
      //Validate

      Assert.AreEqual(Equation.Math.Utilities.CompareDoubleVectors((Vector<double>)result.Vector, (Vector<double>)result_expct, Epsilon_06), true);
    }

    /// <summary>
    /// A degree of -2.173 means an exponent of ≈ -0.4602, so 0.5 → ≈ 1.3757 and 43.86 → ≈ 0.1755.
    /// As a fractional root it sends negatives and zero to NaN.
    /// </summary>
    [TestMethod]
    public void RootNegFractDimGr1()
    {
      Channel result = Numeric.ROOT(
          new Channel(new Vector<double>(new double[] { double.NaN, double.NegativeInfinity, -32.0, -1.0, -0.5, 0.0, 0.5, 1.0, 12.5, 43.86, double.PositiveInfinity })), -2.173);
      //return value
      Vector<double> result_expct = new Vector<double>(new double[] { double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, 1.3757261152942486, 1.0, 0.31275868749954827, 0.17552179453008115, 0.0 });
      Channel result_expct_Channel = new Channel(result_expct);
      //Validate

      Assert.AreEqual(Equation.Math.Utilities.CompareDoubleVectors((Vector<double>)result.Vector, (Vector<double>)result_expct, Epsilon_06), true);
    }

    /// <summary>
    /// A degree of -4 gives the reciprocal fourth root: 16 → 0.5, 625 → 0.2, 0.0016 → 5. The even
    /// root leaves negatives and zero undefined, so they give NaN.
    /// </summary>
    [TestMethod]
    public void RootNegEvenDim()
    {
      Channel result = Numeric.ROOT(
          new Channel(new Vector<double>(new double[] { double.NaN, double.NegativeInfinity, -16.0, -1.0, -0.0016, 0.0, 0.0016, 1.0, 16.0, 625.0, 10000.0, 83521.0, double.PositiveInfinity })), -4.0);
      //return value
      Vector<double> result_expct = new Vector<double>(new double[] { double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, 5.0, 1.0, 0.5, 0.2, 0.1, 0.058823529, 0.0 });
      Channel result_expct_Channel = new Channel(result_expct);
      //Validate

      Assert.AreEqual(Equation.Math.Utilities.CompareDoubleVectors((Vector<double>)result.Vector, (Vector<double>)result_expct, Epsilon_06), true);
    }

    /// <summary>
    /// A degree of -5 gives the reciprocal fifth root, which is real for negatives: -32 → -0.5,
    /// -0.00032 → -5 and negative infinity → 0. Zero still gives NaN.
    /// </summary>
    [TestMethod]
    public void RootNegOddDim()
    {
      Channel result = Numeric.ROOT(
          new Channel(new Vector<double>(new double[] { double.NaN, double.NegativeInfinity, -32.0, -1.0, -0.00032, 0.0, 0.00032, 1.0, 32.0, 1024.0, 100000.0, 1419857.0, double.PositiveInfinity })), -5.0);
      //return value
      Vector<double> result_expct = new Vector<double>(new double[] { double.NaN, 0.0, -0.5, -1.0, -5.0, double.NaN, 5.0, 1.0, 0.5, 0.25, 0.1, 0.05882353, 0.0 });
      Channel result_expct_Channel = new Channel(result_expct);
      //Validate

      Assert.AreEqual(Equation.Math.Utilities.CompareDoubleVectors((Vector<double>)result.Vector, (Vector<double>)result_expct, Epsilon_06), true);
    }

    /// <summary>
    /// A NaN degree spreads to every element, so the exact comparison with tolerance 0.0 again
    /// relies on NaN matching NaN.
    /// </summary>
    [TestMethod]
    public void RootNaNDim()
    {
      Channel result = Numeric.ROOT(
          new Channel(new Vector<double>(new double[] { double.NaN, double.NegativeInfinity, -32.0, -1.0, -0.00032, 0.0, 0.00032, 1.0, 32.0, 1024.0, 100000.0, 1419857.0, double.PositiveInfinity })), double.NaN);
      //return value
      Vector<double> result_expct = new Vector<double>(new double[] { double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN });
      Channel result_expct_Channel = new Channel(result_expct);
      //Validate

      Assert.AreEqual(Equation.Math.Utilities.CompareDoubleVectors((Vector<double>)result.Vector, (Vector<double>)result_expct, 0.0), true);
    }
    /// <summary>
    /// With a degree of negative infinity the exponent 1/n tends to zero, so each positive input,
    /// positive infinity included, gives 1. Zero, negatives and negative infinity give NaN.
    /// </summary>
    [TestMethod]
    public void RootNegInfDim()
    {
      Channel result = Numeric.ROOT(
          new Channel(new Vector<double>(new double[] { double.NaN, double.NegativeInfinity, -32.0, -1.0, -0.00032, 0.0, 0.00032, 1.0, 32.0, 1024.0, 100000.0, 1419857.0, double.PositiveInfinity })), double.NegativeInfinity);
      //return value
      Vector<double> result_expct = new Vector<double>(new double[] { double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, 1.0, 1.0, 1.0, 1.0, 1.0, 1.0, 1.0 });
      Channel result_expct_Channel = new Channel(result_expct);
      //Validate

      Assert.AreEqual(Equation.Math.Utilities.CompareDoubleVectors((Vector<double>)result.Vector, (Vector<double>)result_expct, Epsilon_06), true);
    }

    /// <summary>
    /// With a degree of positive infinity the exponent also tends to zero. This case differs from
    /// the negative-infinity one only in that zero gives 1 instead of NaN.
    /// </summary>
    [TestMethod]
    public void RootPosInfDim()
    {
      Channel result = Numeric.ROOT(
          new Channel(new Vector<double>(new double[] { double.NaN, double.NegativeInfinity, -32.0, -1.0, -0.00032, 0.0, 0.00032, 1.0, 32.0, 1024.0, 100000.0, 1419857.0, double.PositiveInfinity })), double.PositiveInfinity);
      //return value
      Vector<double> result_expct = new Vector<double>(new double[] { double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, 1.0, 1.0, 1.0, 1.0, 1.0, 1.0, 1.0, 1.0 });
      Channel result_expct_Channel = new Channel(result_expct);
      //Validate

      Assert.AreEqual(Equation.Math.Utilities.CompareDoubleVectors((Vector<double>)result.Vector, (Vector<double>)result_expct, Epsilon_06), true);
    }

    /// <summary>
    /// When the degree channel wraps a null vector, ROOT is expected to fall back to a square root:
    /// 0.25 → 0.5, 100 → 10, 170 → ≈ 13.0384. Negatives still give NaN.
    /// </summary>
    [TestMethod]
    public void RootChannelNullVectorDim()
    {
      Channel x = new Channel(new Vector<double>(new double[] { double.NaN, double.NegativeInfinity, -32.0, -1.0, -0.5, 0.0, 0.25, 1.0, 4.0, 25.0, 100.0, 170.0, double.PositiveInfinity }));
      // The cast to VectorBase picks the Channel constructor overload that takes a base vector, so
      // the channel is built with a null vector.
      Channel y = new Channel((VectorBase)null);
      Channel result = Numeric.ROOT( x, y);
      //return value
      Vector<double> result_expct = new Vector<double>(new double[] { double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, 0.0, 0.5, 1.0, 2.0, 5.0, 10.0, 13.03840481, double.PositiveInfinity });
      Channel result_expct_Channel = new Channel(result_expct);
      //Validate

      Assert.AreEqual(Equation.Math.Utilities.CompareDoubleVectors((Vector<double>)result.Vector, (Vector<double>)result_expct, Epsilon_06), true);
    }

    /// <summary>
    /// An empty degree vector is expected to behave like the null one and fall back to the same
    /// square roots.
    /// </summary>
    [TestMethod]
    public void RootChannelSizeZeroVectorDim()
    {
      Channel x = new Channel(new Vector<double>(new double[] { double.NaN, double.NegativeInfinity, -32.0, -1.0, -0.5, 0.0, 0.25, 1.0, 4.0, 25.0, 100.0, 170.0, double.PositiveInfinity }));
      Channel y = new Channel(new Vector<double>(new double[] { }));
      Channel result = Numeric.ROOT(x, y);
      //return value
      Vector<double> result_expct = new Vector<double>(new double[] { double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, 0.0, 0.5, 1.0, 2.0, 5.0, 10.0, 13.03840481, double.PositiveInfinity });
      Channel result_expct_Channel = new Channel(result_expct);
      //Validate

      Assert.AreEqual(Equation.Math.Utilities.CompareDoubleVectors((Vector<double>)result.Vector, (Vector<double>)result_expct, Epsilon_06), true);
    }

    /// <summary>
    /// A one-element degree vector applies its single value to every input: 0.5^(1/2.173) ≈ 0.7269
    /// and 12.5^(1/2.173) ≈ 3.1974.
    /// </summary>
    [TestMethod]
    public void RootChannelSizeOneVectorDim()
    {
      Channel x = new Channel(new Vector<double>(new double[] { double.NaN, double.NegativeInfinity, -32.0, -1.0, -0.5, 0.0, 0.5, 1.0, 12.5, 43.86, double.PositiveInfinity }));
      Channel y = new Channel(new Vector<double>(new double[] { 2.173 }));
      Channel result = Numeric.ROOT(x, y);
      //return value
      Vector<double> result_expct = new Vector<double>(new double[] { double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, 0.0, 0.726888869, 1.0, 3.197353231, 5.697298177, double.PositiveInfinity });
      Channel result_expct_Channel = new Channel(result_expct);
      //Validate

      Assert.AreEqual(Equation.Math.Utilities.CompareDoubleVectors((Vector<double>)result.Vector, (Vector<double>)result_expct, Epsilon_06), true);
    }

    /// <summary>
    /// With a three-element degree vector, the expected output matches RootNegFractLs1Dim exactly,
    /// so only the first element (-0.460193) is used as the degree. Changing 2.173 or 11 should not
    /// affect the result.
    /// </summary>
    [TestMethod]
    public void RootChannelSizeThreeVectorDim()
    {
      Channel x = new Channel(new Vector<double>(new double[] { double.NaN, double.NegativeInfinity, -32.0, -1.0, -0.5, 0.0, 0.5, 1.0, 12.5, 43.86, double.PositiveInfinity }));
      Channel y = new Channel(new Vector<double>(new double[] { -0.460193, 2.173, 11 }));
      Channel result = Numeric.ROOT(x, y);
      //return value
      Vector<double> result_expct = new Vector<double>(new double[] { double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, 4.5096058, 1.0, 0.004134406, 0.000270261, 0.0 });
      Channel result_expct_Channel = new Channel(result_expct);
      //Validate

      Assert.AreEqual(Equation.Math.Utilities.CompareDoubleVectors((Vector<double>)result.Vector, (Vector<double>)result_expct, Epsilon_06), true);
    }

    /// <summary>
    /// The explicit conversion from double to Channel is expected to give a one-element vector, so
    /// 0.00032 with degree 5 yields the single value 0.2 (0.2^5 = 0.00032).
    /// </summary>
    [TestMethod]
    public void RootInputChannelAsDouble()
    {
      Channel result = Numeric.ROOT((Channel)0.00032,  5.0);
      //return value
      Vector<double> result_expct = new Vector<double>(new double[] { 0.2 });
      Channel result_expct_Channel = new Channel(result_expct);
      //Validate

      Assert.AreEqual(Equation.Math.Utilities.CompareDoubleVectors((Vector<double>)result.Vector, (Vector<double>)result_expct, Epsilon_06), true);
    }

    /// <summary>
    /// A null Channel passed to EXP is expected to give null rather than throw.
    /// </summary>
    [TestMethod]
    public void ExpNullInputChannelReturnsNull()
    {
      Channel temp1 = Numeric.EXP((Channel)null, 2.718281828459045);
      Channel temp2 = null;
      Assert.AreEqual(temp1, temp2);
    }

    /// <summary>
    /// A Channel whose vector is null is also expected to give null, which the == operator checks
    /// against a null reference.
    /// </summary>
    [TestMethod]
    public void ExpNullInputVectorReturnsNull()
    {
      Channel temp1 = Numeric.EXP(new Channel((VectorBase)null), 2.718281828459045);
      Channel temp2 = null;
      Assert.AreEqual((temp1 == temp2), true);
    }

    /// <summary>
    /// An empty input vector is expected to give a Channel that == reports equal to a Channel built
    /// from the same empty vector.
    /// </summary>
    [TestMethod]
    public void ExpEmptyInputVectorReturnsEmptyOutputVector()
    {
      Vector<double> x = new Vector<double>(new double[] { });
      Channel temp1 = Numeric.EXP(new Channel(x), 2.718281828459045);
      Channel temp2 = new Channel(x);
      Assert.AreEqual((temp1 == temp2), true);
    }

    /// <summary>
    /// Integer input is expected to come back as a Vector&lt;double&gt;; otherwise the cast in the
    /// assertion would fail. With base e, 0 → 1 and 6 → ≈ 403.4288.
    /// </summary>
    [TestMethod]
    public void ExpInputIntArrayReturnsDblArray()
    {
      Channel result = Numeric.EXP(
          new Channel(new Vector<int>(new int[] { -10, -5, 0, 6, 11 })), 2.718281828459045);
      //return value
      Vector<double> result_expct = new Vector<double>(new double[] { 0.00004539993, 0.00673795, 1.0, 403.42879349, 59874.1417152 });
      Channel result_expct_Channel = new Channel(result_expct);
      //Validate

      Assert.AreEqual(Equation.Math.Utilities.CompareDoubleVectors((Vector<double>)result.Vector, (Vector<double>)result_expct, Epsilon_06), true);
    }

    /// <summary>
    /// With base e and fractional exponents, -0.023 → ≈ 0.97726 and 11.234 → ≈ 75659.63.
    /// </summary>
    [TestMethod]
    public void ExpInputDblArrayReturnsDblArray()
    {
      Channel result = Numeric.EXP(
           new Channel(new Vector<double>(new double[] { -10.23, -5.006, -0.023, 6.000, 11.234 })), 2.718281828459045);
      //return value
      Vector<double> result_expct = new Vector<double>(new double[] { 0.000036072, 0.00669764, 0.97726248, 403.42879349, 75659.62940408 });
      Channel result_expct_Channel = new Channel(result_expct);
      //Validate

      Assert.AreEqual(Equation.Math.Utilities.CompareDoubleVectors((Vector<double>)result.Vector, (Vector<double>)result_expct, Epsilon_06), true);
    }

    /// <summary>
    /// String elements with spaces before or after the number are expected to be parsed into
    /// numbers first. The inputs and expected values match the double test above, so parsing must
    /// not change the result.
    /// </summary>
    [TestMethod]
    public void ExpInputStringArrayReturnsDblArray()
    {
      Channel result = Numeric.EXP(
          new Channel(new Vector<string>(new string[] { " -10.23 ", "-5.006", " -0.023", "6.000 ", "11.234" })), 2.718281828459045);
      //return value
      Vector<double> result_expct = new Vector<double>(new double[] { 0.000036072, 0.00669764, 0.97726248, 403.42879349, 75659.62940408 });
      Channel result_expct_Channel = new Channel(result_expct);
      //Validate

      Assert.AreEqual(Equation.Math.Utilities.CompareDoubleVectors((Vector<double>)result.Vector, (Vector<double>)result_expct, Epsilon_06), true);
    }
  }
}
