/*
 * Checks the Channel arithmetic and comparison operators (binary subtraction, unary minus,
 * multiplication, division and less-than) against hand-computed expected channels. Each test
 * builds Channel values from int, double, bool or string arrays and applies an operator. It then
 * compares either whole channels with Assert.AreEqual or, where NaN or rounding is involved, the
 * unwrapped Vector<double> with Utilities.CompareDoubleVectors. Null references, null arrays,
 * empty arrays and unparsable strings are all expected to collapse to a channel holding
 * VectorBase.Null. The two size-mismatch tests first write a private static field of
 * NonBinMathBase through reflection, and that value stays set for any test that runs after them in
 * the same process.
 */
using System;
using System.Reflection;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using BRARANIX.LabCalc.Equation.Math;

namespace BRARANIX.LabCalc.TestData.DataModel
{
    public partial class ChannelTests
    {
        #region Operation Subtraction

        [TestMethod()]
        public void op_SubtractionOfChannelsBooleanAndInt()
        {
            Channel ch1 = new Channel(new int[] { 10, 20, 30, 40 });
            Channel ch2 = new Channel(new int[] { 8, 2, 3, 5 });
            // Subtraction is element-wise: {10,20,30,40} - {8,2,3,5} gives {2,18,27,35}, and the
            // expected channel is built from ints.
            Channel chc = ch1 - ch2;
            Channel chr = new Channel(new int[] { 2, 18, 27, 35 });
            Assert.AreEqual(chc, chr);

            // vector of bool
            ch1 = new Channel(new bool[] { true, false, true, false });
            ch2 = new Channel(new int[] { 10, 20, 30, 40 });
            // A bool operand counts as 1 for true and 0 for false, so true - 10 = -9 and false -
            // 20 = -20, with the result expected as ints.
            chc = ch1 - ch2;
            chr = new Channel(new int[] { -9, -20, -29, -40 });
            Assert.AreEqual(chc, chr);

            // both vvectors are bool
            ch1 = new Channel(new bool[] { true, false, true, false });
            ch2 = new Channel(new bool[] { true, true, false, false });
            // Two bool channels do not stay bool under subtraction: the expected values are ints,
            // with false - true = -1 and true - false = 1.
            chc = ch1 - ch2;
            chr = new Channel(new int[] { 0, -1, 1, 0 });
            Assert.AreEqual(chc, chr);
        }

        [TestMethod()]
        public void op_SubtractionOfInfinity()
        {
            // ch1 repeats 0, 1, -Inf, +Inf, NaN three times, so each of those values meets several
            // different subtrahends from ch2 at the same index.
            Channel ch1 = new Channel(new double[] { 0, 1, Double.NegativeInfinity, Double.PositiveInfinity, Double.NaN,
                0, 1, Double.NegativeInfinity, Double.PositiveInfinity, Double.NaN,
                0, 1, Double.NegativeInfinity, Double.PositiveInfinity, Double.NaN });
            Channel ch2 = new Channel(new double[] { Double.NegativeInfinity, Double.NegativeInfinity, Double.NegativeInfinity, Double.NegativeInfinity, Double.NaN,
                Double.PositiveInfinity, Double.PositiveInfinity, Double.NaN, Double.PositiveInfinity, Double.NaN,
                Double.NaN, Double.NaN, Double.NaN, Double.NaN, Double.NaN });
            // Expected values follow IEEE 754: 0 - (-Inf) = +Inf, -Inf - (-Inf) = NaN, +Inf -
            // (+Inf) = NaN, and any NaN operand gives NaN.
            Channel chr = new Channel(new double[] { Double.PositiveInfinity, Double.PositiveInfinity, Double.NaN, Double.PositiveInfinity, Double.NaN,
                Double.NegativeInfinity, Double.NegativeInfinity, Double.NaN, Double.NaN, Double.NaN,
                Double.NaN, Double.NaN, Double.NaN, Double.NaN, Double.NaN });
            // The result is cast to Vector<double> and checked with CompareDoubleVectors at
            // tolerance 0, so the assertion passes only if every element, infinities and NaN
            // included, is reported as matching.
            Vector<double> rez = (Vector<double>)(ch1 - ch2).Vector;
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)chr.Vector, rez, 0), true);
        }
        #endregion Opetation Subtraction

        #region Operation Minus
        //* ------------------------  Start Operation Minus ------------------ 
        [TestMethod()]
        public void op_MinusNullReturnsChannelWithNullVector()
        {
            // Unary minus on a null Channel reference must not throw; it is expected to return a
            // channel whose vector is VectorBase.Null.
            Channel ch1 = -(Channel)null;
            Assert.AreEqual(new Channel(VectorBase.Null), ch1);

            // The cast to Array selects the Array constructor overload with a null argument, and
            // negating that channel also yields the Null-vector channel.
            ch1 = -new Channel((Array)null);
            Assert.AreEqual(new Channel(VectorBase.Null), ch1);

            // A zero-length array is expected to be treated the same as having no data.
            ch1 = -new Channel(new double[0]);
            Assert.AreEqual(new Channel(VectorBase.Null), ch1);    
        }
        [TestMethod()]
        public void op_MinusChannelsOfNonParsedStringsReturnsChannelWithNullVector()
        {
            Channel ch1 = new Channel(new string[] { "1.x", "2.7", "3.8", "4" });
            Channel chr = new Channel(VectorBase.Null);
            // The single unparsable entry "1.x" is enough for the whole negation to be expected as
            // the Null-vector channel rather than a partial result.
            Channel chc = -ch1;
            Assert.AreEqual(chr, chc);
        }

        [TestMethod()]
        public void op_MinusChannelsOfParsedStringsReturnsChannelOfDoubles()
        {
            Channel ch1 = new Channel(new string[] { "1.2", "2.7", "3.8", "4" });
            Channel chr = new Channel(new double[] { -1.2, -2.7, -3.8, -4 });
            // When every string parses, negation is expected to produce doubles, including the
            // integer-looking "4", which becomes -4.0.
            Channel chc = -ch1;
            Assert.AreEqual(chr, chc);
        }

        [TestMethod()]
        public void op_MinusChannelBooleanAndInt()
        {
            Channel chi = new Channel(new int[] { 1, 2, 3, 4, 5 });
            Channel chr = new Channel(new int[] { -1, -2, -3, -4, -5 });
            Assert.AreEqual(-chi, chr);

            chi = new Channel(new bool[] { true, false });
            // Negating a bool channel gives ints: true becomes -1 and false becomes 0.
            chr = new Channel(new int[] { -1, 0 });
            Assert.AreEqual(-chi, chr);
        }

        [TestMethod()]
        public void op_MinusInfinity()
        {
            Channel ch1 = new Channel(new double[] { 0, 1, Double.NegativeInfinity, Double.PositiveInfinity, Double.NaN });
            // Negation only flips signs: -Inf and +Inf swap places, and NaN stays NaN.
            Channel chr = new Channel(new double[] { 0, -1,  Double.PositiveInfinity, Double.NegativeInfinity, Double.NaN });
            Vector<double> rez = (Vector<double>)(-ch1).Vector;
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)chr.Vector, rez, 0), true);
        }
        //* ------------------------ Finish Operation Minus ------------------ 
        #endregion Operation Minus


        #region Operation Multiplication
        //* ------------------------  Start Operation Multiplication ------------------ 
        [TestMethod()]
        public void op_MultiplicationChannelsWithoutVectorsReturnsChannelWithNullVector()
        {
            // Channel a and null
            Channel ch1 = new Channel(new string[] { "2", "3", "4" });
            // The null operand is on the right here; the matching division case places it on the
            // left, so both operand positions are covered across the two methods.
            Channel ch2 = null;
            Channel chc = ch1 * ch2;
            Assert.AreEqual(new Channel(VectorBase.Null), chc);

            // Channel with both nulls operation
            ch1 = new Channel((Array)null);
            // Both channels wrap a null array, chosen through the Array constructor overload.
            ch2 = new Channel((Array)null);
            chc = ch1 * ch2;
            Assert.AreEqual(new Channel(VectorBase.Null), chc);

            // Channel with empty vector
            ch1 = new Channel(new string[] { "2", "3", "4" });
            ch2 = new Channel(new string[0]);
            // One empty operand is enough to make the product the Null-vector channel, even though
            // the other side parses to three numbers.
            chc = ch1 * ch2;
            Assert.AreEqual(new Channel(VectorBase.Null), chc);
        }

        [TestMethod()]
        public void op_MultiplicationChannelWithVectorAndScalarReturnsProperChannel()
        {

            Channel ch0 = new Channel(new int[] { 1, 2, 3, 4, 5, 6 });
            Channel chp = new Channel(new double[] { 2, 4, 6, 8, 10, 12 });
            // The explicit conversion from double builds a scalar channel; multiplying an int
            // channel by it is expected to give doubles, from 1 * 2 = 2.0 through 6 * 2 = 12.0.
            Channel chc = ch0 * (Channel)2d;
            Assert.AreEqual(chp, chc);
        }

        [TestMethod()]
        public void op_MultiplicationScalarAndChannelWithVectorReturnsProperChannel()
        {

            Channel ch0 = new Channel(new int[] { 1, 2, 3, 4, 5, 6 });
            Channel chp = new Channel(new double[] { 2, 4, 6, 8, 10, 12 });
            // This is the same scalar with the operands swapped, and the expected channel is
            // identical, so the operator has to accept the scalar on either side.
            Channel chc = (Channel)2d * ch0;
            Assert.AreEqual(chp, chc);
        }

        [TestMethod()]
        public void op_MultiplicationTwoChannelsWithProperVectorsReturnsProperChannel()
        {
            Channel ch0 = new Channel(new int[] { 1, 2, 3, 4, 5, 6 });
            Channel ch1 = new Channel(new double[] { 6, 5, 4, 3, 2, 1 });
            Channel ch2 = new Channel(new double[] { 6, 10, 12, 12, 10, 6 });
            // The product is element-wise across an int and a double channel: 1*6 = 6, 2*5 = 10,
            // 3*4 = 12, and then the values mirror.
            Assert.AreEqual(ch2, ch0 * ch1);
        }

        [TestMethod()]
        public void op_MultiplicationChannelsOfDifferentSizeThrowException()
        {
            Channel ch0 = new Channel(new int[] { 1, 2, 3, 4, 5 });
            Channel ch1 = new Channel(new double[] { 1, 2, 3, 4 });
            // workaround for the static debug only buhavior
            typeof(NonBinMathBase).GetField("differentVectSizeBehavior", BindingFlags.NonPublic | BindingFlags.Static)
                ?.SetValue(null, UndefinedDifferentSize.DoNotCalculate);

            // GetField returns null when no such field exists, and the ?. then skips SetValue, so
            // the method still runs. Because the field is static, DoNotCalculate stays in force
            // for later tests in the same process.
            try
            {
                // The result is never used; getting past the try block means no exception was
                // thrown, and Assert.Fail then ends the test.
                Channel chr = ch0 * ch1;
            }
            catch (Exception ex)
            {
                string opName = string.Format("{0} :", "Operation Channel * Channel");
                // With sizes 5 and 4 the expected message is "Operation Channel * Channel : Input
                // vectors are of different size - 5 and 4"; the sizes are read back from the
                // operands rather than hard-coded.
                Assert.AreEqual(ex.Message,
                    string.Format("{0} Input vectors are of different size - {1} and {2}",
                    opName, ch0.Vector.Size, ch1.Vector.Size));
                // Returning here keeps control away from Assert.Fail; a failing AreEqual inside
                // the catch throws out of the method and is not caught again.
                return;
            }
            Assert.Fail();
        }

        [TestMethod()]
        public void op_MultiplicationChannelsOfNonParsedStringsReturnsChannelWithNullVector()
        {
            Channel ch1 = new Channel(new string[] { "1.x", "2.7", "3.8", "4" });
            Channel ch2 = new Channel(new string[] { "2.0", "3.1", "3.2", "3.33" });
            Channel chr = new Channel(VectorBase.Null);
            // The "1.x" entry in the left operand alone makes the product the Null-vector channel,
            // although every right-hand string parses.
            Channel chc = ch1 * ch2;
            Assert.AreEqual(chr, chc);
        }

        [TestMethod()]
        public void op_MultiplicationChannelsOfParsedStringsReturnsChannelOfDoubles()
        {
            Channel ch1 = new Channel(new string[] { "1.1", "2.7", "3.8", "4" });
            Channel ch2 = new Channel(new string[] { "2.0", "3.1", "3.2", "3.33" });
            Channel chr = new Channel(new double[] { 2.2, 8.37, 12.16, 13.32 });
            Vector<double> rez = (Vector<double>)(ch1 * ch2).Vector;
            // Decimal fractions such as 2.7 and 3.1 have no exact binary form, so products like
            // 8.37 or 12.16 may differ in the last bits; the tolerance of 1e-07 absorbs that.
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)chr.Vector, rez, 1e-07), true);
        }

        [TestMethod()]
        public void op_MultiplicationOfChannelsBooleanAndInt()
        {
            Channel ch1 = new Channel(new int[] { 10, 20, 30, 40 });
            Channel ch2 = new Channel(new int[] { 8, 2, 3, 5 });
            Channel chc = ch1 * ch2;
            // Int times int stays int: 10*8 = 80 and 40*5 = 200.
            Channel chr = new Channel(new int[] { 80, 40, 90, 200 });
            Assert.AreEqual(chc, chr);

            // vector of bool
            ch1 = new Channel(new bool[] { true, false, true, false });
            ch2 = new Channel(new int[] { 10, 20, 30, 40 });
            chc = ch1 * ch2;
            // A bool operand acts as 1 or 0 and masks the ints to {10, 0, 30, 0}.
            chr = new Channel(new int[] { 10, 0, 30, 0 });
            Assert.AreEqual(chc, chr);

            // both vvectors are bool
            ch1 = new Channel(new bool[] { true, false, true, false });
            ch2 = new Channel(new bool[] { true, true, false, false });
            chc = ch1 * ch2;
            // Unlike subtraction, multiplying two bool channels is expected to stay bool, matching
            // a logical AND in which only true * true gives true.
            chr = new Channel(new bool[] { true, false, false, false });
            Assert.AreEqual(chc, chr);
        }

        [TestMethod()]
        public void op_MultiplicationByInfinity()
        {
            Channel ch1 = new Channel(new double[] { 0, 1, Double.NegativeInfinity, Double.PositiveInfinity, Double.NaN,
                0, 1, Double.NegativeInfinity, Double.PositiveInfinity, Double.NaN,
                0, 1, Double.NegativeInfinity, Double.PositiveInfinity, Double.NaN });
            // ch2 is -Inf for the first five, +Inf for the next five and NaN for the last five, so
            // every value of ch1 meets each of the three.
            Channel ch2 = new Channel(new double[] { Double.NegativeInfinity, Double.NegativeInfinity, Double.NegativeInfinity, Double.NegativeInfinity, Double.NegativeInfinity,
                Double.PositiveInfinity, Double.PositiveInfinity, Double.PositiveInfinity, Double.PositiveInfinity, Double.PositiveInfinity,
                Double.NaN, Double.NaN, Double.NaN, Double.NaN, Double.NaN });
            // These are IEEE 754 products: 0 * ±Inf = NaN, 1 * -Inf = -Inf, -Inf * -Inf = +Inf,
            // +Inf * -Inf = -Inf, and NaN in either operand gives NaN.
            Channel chr = new Channel(new double[] { Double.NaN, Double.NegativeInfinity, Double.PositiveInfinity, Double.NegativeInfinity, Double.NaN,
                Double.NaN, Double.PositiveInfinity, Double.NegativeInfinity, Double.PositiveInfinity, Double.NaN,
                Double.NaN, Double.NaN, Double.NaN, Double.NaN, Double.NaN});
            Vector<double> rez = (Vector<double>)(ch1 * ch2).Vector;
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)chr.Vector, rez, 0), true);
        }
        //***/ --------------------  Finish Operation Multiplication --------------
        #endregion Opetation Multiplication

        #region Operation Division
        //* ------------------------  Start Operation Division ------------------ 
        [TestMethod()]
        public void op_DivisionChannelsWithoutVectorsReturnsChannelWithNullVector()
        {
            // Channel a and null
            Channel ch1 = new Channel(new string[] { "2", "3", "4" });
            Channel ch2 = null;
            // Here the null reference is the dividend.
            Channel chc = ch2 / ch1;
            Assert.AreEqual(new Channel(VectorBase.Null), chc);

            // Channel with both nulls operation
            ch1 = new Channel((Array)null);
            ch2 = new Channel((Array)null);
            chc = ch1 / ch2;
            Assert.AreEqual(new Channel(VectorBase.Null), chc);

            // Channel with empty vector
            ch1 = new Channel(new string[] { "2", "3", "4" });
            ch2 = new Channel(new string[0]);
            // Dividing by an empty channel is expected to give the Null-vector channel, not a
            // division error.
            chc = ch1 / ch2;
            Assert.AreEqual(new Channel(VectorBase.Null), chc);
        }

        [TestMethod()]
        public void op_DivisionChannelWithVectorAndScalarReturnsProperChannel()
        {

            Channel ch0 = new Channel(new double[] { 2, 4, 6, 8, 10, 12 });
            Channel chr = new Channel(new double[] { 1, 2, 3, 4, 5, 6 });
            // Dividing the double channel by the int scalar 2 halves each element to {1, ..., 6}.
            Channel chc = ch0 / (Channel)2;
            Assert.AreEqual(chr, chc);
        }

        [TestMethod()]
        public void op_DivisionScalarChannelWithVectorReturnsProperChannel()
        {

            Channel ch0 = new Channel(new double[] { 2, 4, 8 });
            Channel chr = new Channel(new double[] { 4, 2, 1 });
            // A scalar on the left divides by each element: 8/2 = 4, 8/4 = 2, 8/8 = 1.
            Channel chc = (Channel)8 / ch0;
            Assert.AreEqual(chr, chc);
        }

        [TestMethod()]
        public void op_DivisionTwoChannelsWithProperVectorsReturnsProperChannel()
        {
            Channel ch0 = new Channel(new int[] { 1, 2, 3, 4, 5, 6 });
            Channel ch1 = new Channel(new double[] { 10, 20, 30, 40, 50, 60 });
            Channel ch2 = new Channel(new double[] { 0.1, 0.1, 0.1, 0.1, 0.1, 0.1 });
            // Exact equality works because each quotient k / (10k) is exactly one tenth before
            // rounding, so it rounds to the same double as the literal 0.1.
            Assert.AreEqual(ch2, ch0 / ch1);
        }

        [TestMethod()]
        public void op_DivisionChannelsOfDifferentSizeThrowException()
        {
            Channel ch0 = new Channel(new int[] { 1, 2, 3, 4 });
            Channel ch1 = new Channel(new double[] { 1, 2, 3, 4, 5 });
            // workaround for the static debug only buhavior
            typeof(NonBinMathBase).GetField("differentVectSizeBehavior", BindingFlags.NonPublic | BindingFlags.Static)
                ?.SetValue(null, UndefinedDifferentSize.DoNotCalculate);

            try
            {
                // The sizes are 4 and 5 this time, the reverse of the multiplication case.
                Channel chr = ch0 / ch1;
            }
            catch (Exception ex)
            {
                string opName = string.Format("{0} :", "Operation Channel / Channel");
                // The expected message is "Operation Channel / Channel : Input vectors are of
                // different size - 4 and 5", with the left operand's size first.
                Assert.AreEqual(ex.Message,
                    string.Format("{0} Input vectors are of different size - {1} and {2}",
                    opName, ch0.Vector.Size, ch1.Vector.Size));
                return;
            }
            Assert.Fail();
        }

        [TestMethod()]
        public void op_DivisionChannelsOfNonParsedStringsReturnsChannelWithNullVector()
        {
            Channel ch1 = new Channel(new string[] { "1.0", "2.7", "3.8", "4" });
            Channel ch2 = new Channel(new string[] { "2.s", "3.1", "3.2", "3.33" });
            Channel chr = new Channel(VectorBase.Null);
            // The unparsable entry "2.s" sits in the divisor this time, and the quotient is again
            // expected to be the Null-vector channel.
            Channel chc = ch1 / ch2;
            Assert.AreEqual(chr, chc);
        }

        [TestMethod()]
        public void op_DivisionChannelsOfParsedStringsReturnsChannelOfDoubles()
        {
            Channel ch1 = new Channel(new string[] { "1.1", "2.7", "3.8", "4" });
            Channel ch2 = new Channel(new string[] { "2.0", "3.2", "3.2", "2.5" });
            Channel chr = new Channel(new double[] { 0.55, 0.84375, 1.1875, 1.6 });
            Vector<double> rez = (Vector<double>)(ch1 / ch2).Vector;
            // The quotients are 1.1/2.0 = 0.55, 2.7/3.2 = 0.84375, 3.8/3.2 = 1.1875 and 4/2.5 =
            // 1.6, checked with tolerance 1e-07 since the parsed inputs are not exact binary
            // values.
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)chr.Vector, rez, 1e-07), true);
        }

        [TestMethod()]
        public void op_DivisionOfChannelsBooleanAndInt()
        {
            // vector of int
            Channel ch1 = new Channel(new int[] { 10, 20, 30, 40 });
            Channel ch2 = new Channel(new int[] { 2, 2, 3, 5 });
            Channel chc = ch1 / ch2;
            // Every quotient here is whole (10/2 = 5, 40/5 = 8), and the expected channel is built
            // from ints.
            Channel chr = new Channel(new int[] { 5, 10, 10, 8 });
            Assert.AreEqual(chc, chr);

            // vector of double
            ch1 = new Channel(new int[] { 10, 20, 30, 40 });
            ch2 = new Channel(new int[] { 4, 2, 3, 5 });
            chc = ch1 / ch2;
            // The dividend is the same as before, but 10/4 = 2.5 is not whole, and the expected
            // channel is built from doubles accordingly.
            chr = new Channel(new double[] { 2.5, 10, 10, 8 });
            Assert.AreEqual(chc, chr);

            // vector of bool
            ch1 = new Channel(new bool[] { true, false, true, false });
            ch2 = new Channel(new int[] { 10, 20, 25, 40 });
            chc = ch1 / ch2;
            // A bool dividend counts as 1 or 0: 1/10 = 0.1, 1/25 = 0.04, and 0 over any nonzero
            // divisor is 0, all expected as doubles.
            chr = new Channel(new double[] { 0.1, 0, 0.04, 0 });
            Assert.AreEqual(chc, chr);

            // both vvectors are bool, no division by zero
            ch1 = new Channel(new bool[] { true, false, true, false });
            ch2 = new Channel(new bool[] { true, true, true, true });
            chc = ch1 / ch2;
            // With every divisor true, the quotient is expected to equal ch1 itself, a bool
            // channel, rather than a double one.
            Assert.AreEqual<Channel>(chc, ch1);

            // both vvectors are bool
            ch1 = new Channel(new bool[] { true, false, true, false });
            ch2 = new Channel(new bool[] { true, true, false, false });
            chc = ch1 / ch2;
            // Dividing by false means dividing by zero: true/false gives +Inf and false/false
            // gives NaN, so the expected result is double and is checked through
            // CompareDoubleVectors.
            chr = new Channel(new double[] { 1, 0, Double.PositiveInfinity, Double.NaN });
            Vector<double> rez = (Vector<double>)chc.Vector;
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)chr.Vector, rez, 0), true);
        }

        [TestMethod()]
        public void op_DivisionByZeroAndInfinity()
        {
            // The dividend repeats -1, 0, 1, -Inf, +Inf, NaN six times, while the divisor holds a
            // single value per block of six, so the 36 positions cover every pairing.
            Channel ch0 = new Channel(new double[] {
                -1, 0, 1, Double.NegativeInfinity, Double.PositiveInfinity, Double.NaN,
                -1, 0, 1, Double.NegativeInfinity, Double.PositiveInfinity, Double.NaN,
                -1, 0, 1, Double.NegativeInfinity, Double.PositiveInfinity, Double.NaN,
                -1, 0, 1, Double.NegativeInfinity, Double.PositiveInfinity, Double.NaN,
                -1, 0, 1, Double.NegativeInfinity, Double.PositiveInfinity, Double.NaN,
                -1, 0, 1, Double.NegativeInfinity, Double.PositiveInfinity, Double.NaN });
            Channel ch1 = new Channel(new double[] {
                -1, -1, -1, -1, -1, -1,
                0, 0, 0, 0, 0, 0,
                1, 1, 1, 1, 1, 1,
                Double.NegativeInfinity, Double.NegativeInfinity, Double.NegativeInfinity, Double.NegativeInfinity, Double.NegativeInfinity, Double.NegativeInfinity,
                Double.PositiveInfinity, Double.PositiveInfinity, Double.PositiveInfinity, Double.PositiveInfinity, Double.PositiveInfinity, Double.PositiveInfinity,
                Double.NaN, Double.NaN, Double.NaN, Double.NaN, Double.NaN, Double.NaN });
            Channel ch2 = ch0 / ch1;
            // Row by row: dividing by -1 negates, and dividing by 0 gives -Inf, NaN, +Inf for -1,
            // 0, 1 and keeps each infinity's sign. Dividing by 1 is identity; a finite value over
            // an infinity gives 0, infinity over infinity gives NaN, and a NaN divisor gives NaN
            // throughout.
            Channel chr = new Channel(new double[] {
                1, 0, -1, Double.PositiveInfinity, Double.NegativeInfinity, Double.NaN,
                Double.NegativeInfinity, Double.NaN, Double.PositiveInfinity,
                Double.NegativeInfinity, Double.PositiveInfinity, Double.NaN,
                -1, 0, 1, Double.NegativeInfinity, Double.PositiveInfinity, Double.NaN,
                0, 0, 0, Double.NaN, Double.NaN, Double.NaN,
                0, 0, 0, Double.NaN, Double.NaN, Double.NaN,
                Double.NaN, Double.NaN, Double.NaN, Double.NaN, Double.NaN, Double.NaN });
            Vector<double> rez = (Vector<double>)ch2.Vector;
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)chr.Vector, rez, 0), true);
        }
        //***/ --------------------  Finish Operation Division --------------
        #endregion Operation Division

        #region Operation Less
        //* ------------------------  Start Operation Less ------------------ 

        [TestMethod()]
        public void op_Less_ChannelAndNullReturnsFalse()
        {
            Channel ch0 = new Channel(new double[] { 2, 3, 4 });
            Channel ch2 = null;
            // A null reference on either side makes < return false rather than throw.
            Assert.IsFalse(ch0 < ch2);
            Assert.IsFalse(ch2 < ch0);

            // A channel holding VectorBase.Null is expected to behave like a null reference.
            ch2 = new Channel(VectorBase.Null);
            Assert.IsFalse(ch0 < ch2);
            Assert.IsFalse(ch2 < ch0);

            // A channel built from an empty string array is expected to behave the same way.
            ch2 = new Channel(new string [0]);
            Assert.IsFalse(ch0 < ch2);
            Assert.IsFalse(ch2 < ch0);
        }

        [TestMethod()]
        public void op_Less_NumericVectorsOfSameSize()
        {
            // vector of int
            Channel ch1 = new Channel(new int[] { 1, 2, 3, 4, 5, 6 });
            Channel ch2 = new Channel(new double[] { 10, 20, 30, 40, 50, 60 });
            // ch1 < ch2
            Assert.IsTrue(ch1 < ch2);
            Assert.IsFalse(ch2 < ch1);
            // ch2 = ch1 - 1
            ch2 = new Channel(new int[] { 0, 1, 2, 3, 4, 5 });
            Assert.IsTrue(ch2 < ch1);
            Assert.IsFalse(ch1 < ch2);
            // ch2 is ch1 reversed
            ch2 = new Channel(new int[] { 6, 5, 4, 3, 2, 1 });
            // In reversed order some elements are below and some above, so neither side counts as
            // less.
            Assert.IsFalse(ch2 < ch1);
            Assert.IsFalse(ch1 < ch2);
            // partially less
            ch2 = new Channel(new int[] { 0, 2, 2, 3, 4, 5 });
            // Index 1 holds 2 in both channels, and that one equal pair is enough to make both
            // directions false.
            Assert.IsFalse(ch2 < ch1);
            Assert.IsFalse(ch1 < ch2);
        }

        [TestMethod()]
        public void op_Less_NumericVectorsOfDifferentSize()
        {
            Channel ch1 = new Channel(new double[] { 6, 5, 4, 3, 2, 1 });
            Channel chl = new Channel(new int[] { 1 });
            // ch1 < chl is impossible
            Assert.IsFalse(ch1 < chl);
            Assert.IsTrue(chl < ch1);
            // scalars
            Assert.IsTrue((Channel)1 < ch1);
            Assert.IsFalse(ch1 < (Channel)1);

            // chl equals the maximum of ch1
            chl = new Channel(new int[] { 6 });
            Assert.IsFalse(ch1 < chl);
            Assert.IsFalse(chl < ch1);
            // scalars
            Assert.IsFalse(ch1 < (Channel)6);
            // Equal leading values, 6 and 6, make both directions false.
            Assert.IsFalse((Channel)6 < ch1);

            // chl > ch1
            chl = new Channel(new int[] { 7 });
            Assert.IsTrue(ch1 < chl);
            Assert.IsFalse(chl < ch1);
            // scalars
            Assert.IsTrue(ch1 < (Channel)7);
            Assert.IsFalse((Channel)7 < ch1);

            // mix less, more, equal
            chl = new Channel(new int[] { 1, 8, 20 });
            Assert.IsFalse(ch1 < chl);
            // {1, 8, 20} counts as below ch1 even though 8 and 20 exceed 5 and 4, which fits only
            // the leading 1 < 6 deciding.
            Assert.IsTrue(chl < ch1);
            chl = new Channel(new int[] { 6, 2, 3 });
            Assert.IsFalse(ch1 < chl);
            Assert.IsFalse(chl < ch1);
            chl = new Channel(new int[] { 8, 2, 3 });
            Assert.IsTrue(ch1 < chl);
            Assert.IsFalse(chl < ch1);
        }

        [TestMethod()]
        public void op_Less_NonParsedStringsVectorsOfSameSize()
        {
            Channel ch0 = new Channel(new string[] { "a1", "B1", "c1", "d1" });
            Channel ch1 = new Channel(new string[] { "A2", "b2", "c2", "D2" });
            // The order is expected to ignore letter case here: "a1" < "A2" and "d1" < "D2" must
            // both hold, which plain code-point order would not give, since lowercase letters have
            // higher codes.
            Assert.IsTrue(ch0 < ch1);
            Assert.IsFalse(ch1 < ch0);

            ch1 = new Channel(new string[] { "d2", "a2", "b2", "c2" });
            // The letters are rotated, so some pairs are less and some greater, and neither
            // direction holds.
            Assert.IsFalse(ch0 < ch1);
            Assert.IsFalse(ch1 < ch0);

            ch1 = new Channel(new string[] { "a1", "b1", "c2", "d1" });
            // The first pair is "a1" in both channels, which alone makes both directions false.
            Assert.IsFalse(ch0 < ch1);
            Assert.IsFalse(ch1 < ch0);

            ch0 = new Channel(new string[] { "1", "2", "3.1", "4" });
            ch1 = new Channel(new string[] { "2", "3", "3.x", "5" });
            // The expectation holds if "3.1" and "3.x" compare as text, where "3.1" sorts first;
            // the other pairs are less either as text or as numbers.
            Assert.IsTrue(ch0 < ch1);
            Assert.IsFalse(ch1 < ch0);

            ch0 = new Channel(new string[] { "" });
            ch1 = new Channel(new string[] { null });
            Assert.IsFalse(ch0 < ch1);
            // Null sorts before the empty string, the order string.Compare uses, so {null} < {""}
            // is true and the reverse is false.
            Assert.IsTrue(ch1 < ch0);
        }

        //* ------------------------ Finish Operation Less ------------------ 
        #endregion Opetation Less

    }
}
