/*
 * Unit tests for Channel's >= comparison and for + and - applied to single elements taken from a
 * Channel by index. The comparison tests pair Channels of numbers or strings with other Channels,
 * or with scalars on either side. Their expected results separate sets whose strings all parse,
 * which compare by numeric value, from sets with an unparsable string, which compare as text. The
 * arithmetic tests take one element and combine it with an int, double, bool, string, null or
 * another indexed element. They cast the IndexChannelValue result back to Channel and compare it
 * with a one-element Channel, and they check fractional results through CompareDoubleVectors with
 * a tolerance.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace BRARANIX.LabCalc.TestData.DataModel
{
    public partial class ChannelTests
    {
        /// <summary>
        /// When the sizes differ, the expected results follow from the first elements alone.
        /// Against {1, 8, 20}, a passes because 6 &gt;= 1, even though 8 and 20 exceed every
        /// element of a. {8, 2, 3} beats a because 8 &gt; 6. Int scalars on either side behave like
        /// one-element Channels.
        /// </summary>
        [TestMethod]
        public void op_GreaterEq_NumericVectorsOfDifferentSize()
        {
            Channel a = new Channel(new double[] { 6, 5, 4, 3, 2, 1 });
            Channel b = new Channel(new int[] { 1 });

            Assert.IsTrue(a >= b);
            Assert.IsFalse(b >= a);

            Assert.IsTrue(a >= 1);
            Assert.IsFalse(1 >= a);

            b = new Channel(new int[] { 6 });

            // Equal first elements make >= hold in both directions, so neither side counts as
            // larger just for having more elements.
            Assert.IsTrue(a >= b);
            Assert.IsTrue(b >= a);

            Assert.IsTrue(a >= 6);
            Assert.IsTrue(6 >= a);

            b = new Channel(new int[] { 7 });

            Assert.IsFalse(a >= b);
            Assert.IsTrue(b >= a);

            Assert.IsFalse(a >= 7);
            Assert.IsTrue(7 >= a);

            b = new Channel(new int[] { 1, 8, 20 });

            Assert.IsTrue(a >= b);
            Assert.IsFalse(b >= a);

            b = new Channel(new int[] { 6, 2, 3 });

            Assert.IsTrue(a >= b);
            Assert.IsTrue(b >= a);

            b = new Channel(new int[] { 8, 2, 3 });

            Assert.IsFalse(a >= b);
            Assert.IsTrue(b >= a);
        }

        /// <summary>
        /// For two vectors of equal length, the expectations need every element pair to satisfy
        /// &gt;=. Here b &gt;= a must be true, which needs "A2" to rank at or above "a1" and "D2"
        /// at or above "d1". Plain ordinal character order would put a lowercase first letter above
        /// an uppercase one and fail this, so letter case must not decide the order.
        /// </summary>
        [TestMethod]
        public void op_GreaterEq_NonParsedStringsVectorsOfSameSize()
        {
            Channel a = new Channel(new string[] { "a1", "B1", "c1", "d1" });
            Channel b = new Channel(new string[] { "A2", "b2", "c2", "D2" });

            Assert.IsFalse(a >= b);
            Assert.IsTrue(b >= a);

            // Mixed pairs fail both directions: "d2" outranks "a1", but "a2" ranks below "B1".
            b = new Channel(new string[] { "d2", "a2", "b2", "c2" });

            Assert.IsFalse(a >= b);
            Assert.IsFalse(b >= a);

            // "B1" and "b1" must count as equal both ways, while the single pair "c1" < "c2" makes
            // a >= b false.
            b = new Channel(new string[] { "a1", "b1", "c2", "d1" });

            Assert.IsFalse(a >= b);
            Assert.IsTrue(b >= a);

            // Every pair points the same way: 1 < 2, 2 = 2, 4 < 5, and "3.1" below "3.x" as text
            // since '1' sorts before 'x'. The one unparsable element therefore does not change the
            // outcome.
            a = new Channel(new string[] { "1", "2", "3.1", "4" });
            b = new Channel(new string[] { "2", "2", "3.x", "5" });

            Assert.IsFalse(a >= b);
            Assert.IsTrue(b >= a);
        }

        /// <summary>
        /// Because "x" does not parse, the expected results treat the first elements as text. "1.0"
        /// is a prefix of "1.00" and so ranks lower, even though the two are numerically equal. The
        /// empty string ranks below "1.0".
        /// </summary>
        [TestMethod]
        public void op_GreaterEq_NonParsedStringsVectorsOfDifferentSize()
        {
            Channel a = new Channel(new string[] { "1.0", "8", "9", "x" });
            Channel b = new Channel(new string[] { "1.00" });

            Assert.IsFalse(a >= b);
            Assert.IsTrue(b >= a);

            Assert.IsFalse(a >= "1.00");
            Assert.IsTrue("1.00" >= a);

            b = new Channel(new string[] { "1.0" });

            Assert.IsTrue(a >= b);
            Assert.IsTrue(b >= a);

            Assert.IsTrue(a >= "1.0");
            Assert.IsTrue("1.0" >= a);

            b = new Channel(new string[] { "1" });

            Assert.IsTrue(a >= b);
            Assert.IsFalse(b >= a);

            Assert.IsTrue(a >= "1");
            Assert.IsFalse("1" >= a);

            b = new Channel(new string[] { "", "9" });

            Assert.IsTrue(a >= b);
            Assert.IsFalse(b >= a);

            b = new Channel(new string[] { "1.0", "2" });

            Assert.IsTrue(a >= b);
            Assert.IsTrue(b >= a);

            b = new Channel(new string[] { "1.000", "3" });

            Assert.IsFalse(a >= b);
            Assert.IsTrue(b >= a);
        }

        /// <summary>
        /// Every element of a parses, so the same kind of first-element comparisons now goes by
        /// numeric value. "1.00" and "1.000" equal "1.0" in both directions, unlike the text
        /// comparison in the previous test, and "1.001" exceeds it.
        /// </summary>
        [TestMethod]
        public void op_GreaterEq_ParsedStringsVectorsOfDifferentSize()
        {
            Channel a = new Channel(new string[] { "1.0", "8", "9", "10" });
            Channel b = new Channel(new string[] { "1.01" });

            Assert.IsFalse(a >= b);
            Assert.IsTrue(b >= a);

            Assert.IsFalse(a >= "1.01");
            Assert.IsTrue("1.01" >= a);

            b = new Channel(new string[] { "1.00" });

            Assert.IsTrue(a >= b);
            Assert.IsTrue(b >= a);

            Assert.IsTrue(a >= "1.00");
            Assert.IsTrue("1.00" >= a);

            b = new Channel(new string[] { "0.99" });

            Assert.IsTrue(a >= b);
            Assert.IsFalse(b >= a);

            Assert.IsTrue(a >= "0.99");
            Assert.IsFalse("0.99" >= a);

            b = new Channel(new string[] { "1.001", "9" });

            Assert.IsFalse(a >= b);
            Assert.IsTrue(b >= a);

            b = new Channel(new string[] { "1.000", "2" });

            Assert.IsTrue(a >= b);
            Assert.IsTrue(b >= a);

            b = new Channel(new string[] { "0.999", "3" });

            Assert.IsTrue(a >= b);
            Assert.IsFalse(b >= a);
        }

        /// <summary>
        /// Indexing past the end (index 5 of three elements), or into a Channel built from a null
        /// array, must give an operand whose sum with a number equals null, without an exception
        /// stopping the test.
        /// </summary>
        [TestMethod]
        public void ChannelIndexer_AdditionNoSuchElementReturnsNull()
        {
            Assert.AreEqual(new Channel(new string[] { "2", "5", "10" })[5] + 4, null);
            Assert.AreEqual(new Channel((System.Array)null)[0] + 1, null);
        }

        /// <summary>
        /// The indexed string "10" parses, so adding 4 is expected to give the int 14 rather than
        /// text, matched against an int Channel.
        /// </summary>
        [TestMethod]
        public void ChannelIndexer_AdditionParsedStringReturnsAddition()
        {
            Channel c = new Channel(new string[] { "2", "5", "10" });
            IndexChannelValue r = c[2] + 4;
            Channel e = new Channel(new int[] { 14 });
            Assert.AreEqual((Channel)r, e);

            c = new Channel(new string[] { "2", "5x", "10" });            
            Assert.AreEqual((Channel)r, e);

            // Only the indexed element has to parse: "5.x" sits at index 1 and does not stop c[2]
            // from being added. The fractional result goes through CompareDoubleVectors with a
            // tolerance, because 10.1 + 4 computed in binary floating point need not equal the
            // double nearest 14.1.
            c = new Channel(new string[] { "2.1", "5.x", "10.1" });
            r = c[2] + 4;
            e = new Channel(new double[] { 14.1 });
            var actualVector = ((Channel)r).Vector as Vector<double>;
            var expectedVector = e.Vector as Vector<double>;
            Assert.AreEqual(
                Equation.Math.Utilities.CompareDoubleVectors(expectedVector, actualVector, epsilon: 0.0000001),
                true
            );

            // A comma is accepted as the decimal separator too. "10,1" must parse as 10.1 and give
            // 14.1 again, which is why expectedVector is reused unchanged.
            c = new Channel(new string[] { "2,1", "5.1", "10,1" });
            r = c[2] + 4;
            actualVector = ((Channel)r).Vector as Vector<double>;
            Assert.AreEqual(
                Equation.Math.Utilities.CompareDoubleVectors(expectedVector, actualVector, epsilon: 0.0000001),
                true
            );

            // A bool operand counts as 1, so 10.1 + true is 11.1. The reversed operand order below
            // must give the same value.
            r = c[2] + true;
            e = new Channel(new double[] { 11.1 });
            Assert.AreEqual((Channel)r, e);
            actualVector = ((Channel)r).Vector as Vector<double>;
            expectedVector = e.Vector as Vector<double>;
            Assert.AreEqual(
                Equation.Math.Utilities.CompareDoubleVectors(expectedVector, actualVector, epsilon: 0.0000001),
                true
            );

            r = true + c[2];
            actualVector = ((Channel)r).Vector as Vector<double>;
            Assert.AreEqual(
                Equation.Math.Utilities.CompareDoubleVectors(expectedVector, actualVector, epsilon: 0.0000001),
                true
            );
        }

        /// <summary>
        /// When the indexed string does not parse, + joins the operands as text in their written
        /// order. "5.x" then "4" gives "5.x4", and true is written as "True" ahead of "5.x".
        /// </summary>
        [TestMethod]
        public void ChannelIndexer_AdditionNonParsedStringReturnsConcatenation()
        {
            Channel c = new Channel(new string[] { "2", "5.x", "10" });
            var r = c[1] + 4;
            Channel e = new Channel(new string[] { "5.x4" });
            Assert.AreEqual((Channel)r, e);

            r = true + c[1];
            e = new Channel(new string[] { "True5.x" });
            Assert.AreEqual((Channel)r, e);
        }

        /// <summary>
        /// No Channel arithmetic happens here. Both the implicit conversion and the explicit cast
        /// must wrap an int or a string into a one-element Channel equal to one built from an
        /// array. "3" + 4.ToString() is ordinary C# string concatenation, so it must convert the
        /// same as the literal "34".
        /// </summary>
        [TestMethod]
        public void ChannelIndexer_AdditionTwoScalars()
        {
            int _ = 7;
            Channel s = 7;
            Channel e = new Channel(new int[] { 7 });
            Assert.AreEqual(s, e);
            Assert.AreEqual((Channel)_, e);

            var _s = "34";
            s = "34";
            e = new Channel(new string[] { "34" });
            Assert.AreEqual(s, e);
            Assert.AreEqual((Channel)_s, e);

            _s = "3" + 4.ToString();
            s = "3" + 4.ToString();
            Assert.AreEqual(s, e);
            Assert.AreEqual((Channel)_s, e);
        }

        /// <summary>
        /// 8.4 + "9.1" is compared with 17.5 through plain Assert.AreEqual, without a tolerance.
        /// "9,1" must reach the same value through the comma separator, and the unparsable "11.5x"
        /// at index 2 is never indexed.
        /// </summary>
        [TestMethod]
        public void ChannelIndexer_AdditionTwoIndexers()
        {
            Channel c1 = new Channel(new double[] { 7.1, 8.4, 9.5 });
            Channel c2 = new Channel(new string[] { "9.1", "10.4", "11.5" });
            var r = c1[1] + c2[0];
            Channel e = new Channel(new double[] { 17.5 });
            Assert.AreEqual((Channel)r, e);

            c2 = new Channel(new string[] { "9,1", "10,4", "11.5x" });
            r = c1[1] + c2[0];
            Assert.AreEqual((Channel)r, e);

            // An int plus a bool keeps the int type: 18 + true gives 19 in an int Channel.
            c1 = new Channel(new int[] { 7, 18, 29 });
            c2 = new Channel(new bool[] { true, false, true });
            r = c1[1] + c2[0];
            e = new Channel(new int[] { 19 });
            Assert.AreEqual((Channel)r, e);
        }

        /// <summary>
        /// The result type follows the other operand: true + 2d is a double 3, true + 2 is an int
        /// 3, and true + true is the int 2. A null operand makes the sum null. A string that parses
        /// gives a double, and one that does not parse gives text with the bool written as "True".
        /// </summary>
        [TestMethod]
        public void ChannelIndexer_AdditionBool()
        {
            Channel c = new Channel(new bool[] { false, true, true });

            var r = c[1] + 2d;
            Channel e = new Channel(new double[] { 3d });
            Assert.AreEqual((Channel)r, e);

            r = 2d + c[1];
            Assert.AreEqual((Channel)r, e);

            r = c[1] + 2;
            e = new Channel(new int[] { 3 });
            Assert.AreEqual((Channel)r, e);

            r = 2 + c[1];
            Assert.AreEqual((Channel)r, e);

            r = c[1] + true;
            e = new Channel(new int[] { 2 });
            Assert.AreEqual((Channel)r, e);

            r = true + c[1];
            Assert.AreEqual((Channel)r, e);

            Assert.AreEqual(c[1] + null, null);

            Assert.AreEqual(null + c[1], null);

            // The parsed string sets the numeric type: 1 + 4.1 becomes a double 5.1, and "4,1" on
            // the left parses to the same value.
            r = c[1] + "4.1";
            e = new Channel(new double[] { 5.1 });
            Assert.AreEqual((Channel)r, e);

            r = "4,1" + c[1];
            Assert.AreEqual((Channel)r, e);

            r = c[1] + "5.x";
            e = new Channel(new string[] { "True5.x" });
            Assert.AreEqual((Channel)r, e);

            r = "5.x" + c[1];
            e = new Channel(new string[] { "5.xTrue" });
            Assert.AreEqual((Channel)r, e);
        }

        /// <summary>
        /// The int cases mirror the bool test: 3 + 2d becomes a double 5, 3 + 2 stays an int 5, and
        /// 3 + "4.1" gives a double 7.1. An unparsable "4.x" is joined as text in operand order,
        /// giving "34.x" or "4.x3".
        /// </summary>
        [TestMethod]
        public void ChannelIndexer_AdditionInt()
        {
            Channel c = new Channel(new int[] { 2, 3, 4 });

            var r = c[1] + 2d;
            Channel e = new Channel(new double[] { 5d });
            Assert.AreEqual((Channel)r, e);

            r = 2d + c[1];
            Assert.AreEqual((Channel)r, e);

            r = c[1] + 2;
            e = new Channel(new int[] { 5 });
            Assert.AreEqual((Channel)r, e);

            r = 2 + c[1];
            Assert.AreEqual((Channel)r, e);

            r = c[1] + "4.1";
            e = new Channel(new double[] { 7.1 });
            Assert.AreEqual((Channel)r, e);

            r = "4,1" + c[1];
            Assert.AreEqual((Channel)r, e);

            r = c[1] + "4.x";
            e = new Channel(new string[] { "34.x" });
            Assert.AreEqual((Channel)r, e);

            r = "4.x" + c[1];
            e = new Channel(new string[] { "4.x3" });
            Assert.AreEqual((Channel)r, e);
        }

        /// <summary>
        /// A double element keeps the result double even with an int or bool operand, so 3d + 2 and
        /// 3d + true both give double Channels. In the text cases the double 3 is written as "3",
        /// with no fractional part, giving "32.x" and "2.x3".
        /// </summary>
        [TestMethod]
        public void ChannelIndexer_AdditionDouble()
        {
            Channel c = new Channel(new double[] { 2d, 3d, 4d });

            var r = c[1] + 2d;
            Channel e = new Channel(new double[] { 5d });
            Assert.AreEqual((Channel)r, e);

            r = 2d + c[1];
            Assert.AreEqual((Channel)r, e);

            r = c[1] + 2;
            e = new Channel(new double[] { 5d });
            Assert.AreEqual((Channel)r, e);

            r = 2 + c[1];
            Assert.AreEqual((Channel)r, e);

            r = c[1] + true;
            e = new Channel(new double[] { 4d });
            Assert.AreEqual((Channel)r, e);

            r = true + c[1];
            Assert.AreEqual((Channel)r, e);

            Assert.AreEqual(c[1] + null, null);

            Assert.AreEqual(null + c[1], null);

            r = c[1] + "2.1";
            e = new Channel(new double[] { 5.1 });
            Assert.AreEqual((Channel)r, e);

            r = "2,1" + c[1];
            Assert.AreEqual((Channel)r, e);

            r = c[1] + "2.x";
            e = new Channel(new string[] { "32.x" });
            Assert.AreEqual((Channel)r, e);

            r = "2.x" + c[1];
            e = new Channel(new string[] { "2.x3" });
            Assert.AreEqual((Channel)r, e);
        }

        /// <summary>
        /// Subtraction matches addition for missing elements: index 5 of three elements, or index 0
        /// of a Channel built from a null array, gives null.
        /// </summary>
        [TestMethod]
        public void ChannelIndexer_SubtractionNoSuchElementReturnsNull()
        {
            Assert.AreEqual(new Channel(new string[] { "2", "5", "10" })[5] - 4, null);
            Assert.AreEqual(new Channel((System.Array)null)[0] - 1, null);
        }

        /// <summary>
        /// 10.2 - 4 is checked against 6.2 with a tolerance. The unparsable "5.x" at index 1 does
        /// not affect it, and "10,2" written with a comma must give the same value.
        /// </summary>
        [TestMethod]
        public void ChannelIndexer_SubtractionParsedStrings()
        {
            var r = new Channel(new string[] { "2.2", "5.2", "10.2" })[2] - 4;
            Channel e = new Channel(new double[] { 6.2 });
            var actualVector = ((Channel)r).Vector as Vector<double>;
            var expectedVector = e.Vector as Vector<double>;
            Assert.AreEqual(
                Equation.Math.Utilities.CompareDoubleVectors(expectedVector, actualVector, epsilon: 0.0000001),
                true
            );

            r = new Channel(new string[] { "2.2", "5.x", "10.2" })[2] - 4;
            actualVector = ((Channel)r).Vector as Vector<double>;
            Assert.AreEqual(
                Equation.Math.Utilities.CompareDoubleVectors(expectedVector, actualVector, epsilon: 0.0000001),
                true
            );

            Channel c = new Channel(new string[] { "2,2", "5.x", "10,2" });
            r = c[2] - 4;
            actualVector = ((Channel)r).Vector as Vector<double>;
            Assert.AreEqual(
                Equation.Math.Utilities.CompareDoubleVectors(expectedVector, actualVector, epsilon: 0.0000001),
                true
            );

            // A bool subtrahend counts as 1, so 10.2 - true is 9.2.
            r = c[2] - true;
            e = new Channel(new double[] { 9.2 });
            Assert.AreEqual((Channel)r, e);
        }

        /// <summary>
        /// Unlike addition, subtraction has no text fallback: an unparsable "5x" yields NaN in a
        /// double Channel, in either operand position. The check uses epsilon 0 and expects true,
        /// so it expects CompareDoubleVectors to report the two NaN vectors as matching.
        /// </summary>
        [TestMethod]
        public void ChannelIndexer_SubtractionNonParsedStringReturnsNaN()
        {
            Channel c = new Channel(new string[] { "2", "5x", "10" });
            var r = c[1] - 4;
            Channel e = new Channel(new double[] { double.NaN });
            var actualVector = ((Channel)r).Vector as Vector<double>;
            var expectedVector = e.Vector as Vector<double>;
            Assert.AreEqual(
                Equation.Math.Utilities.CompareDoubleVectors(expectedVector, actualVector, epsilon: 0),
                true
            );

            r = true - c[1];
            actualVector = ((Channel)r).Vector as Vector<double>;
            Assert.AreEqual(
                Equation.Math.Utilities.CompareDoubleVectors(expectedVector, actualVector, epsilon: 0),
                true
            );
        }

        /// <summary>
        /// Only the implicit and explicit int conversions are exercised, here with a negative
        /// value.
        /// </summary>
        [TestMethod]
        public void ChannelIndexer_SubtractionTwoScalars()
        {
            int _ = -1;
            Channel s = -1;
            Channel e = new Channel(new int[] { -1 });
            Assert.AreEqual(s, e);
            Assert.AreEqual((Channel)_, e);
        }

        /// <summary>
        /// 8.4 - "9,1" must come to about -0.7 with the comma read as a decimal separator, and 8.4
        /// - "9.2" to about -0.8. Both go through the tolerance check, and "11.5x" at index 2 is
        /// never indexed.
        /// </summary>
        [TestMethod]
        public void ChannelIndexer_SubtractionTwoIndexers()
        {
            Channel c1 = new Channel(new double[] { 7.1, 8.4, 9.5 });
            Channel c2 = new Channel(new string[] { "9,1", "10,4", "11,5" });
            var r = c1[1] - c2[0];
            Channel e = new Channel(new double[] { -0.7 });
            var actualVector = ((Channel)r).Vector as Vector<double>;
            var expectedVector = e.Vector as Vector<double>;
            Assert.AreEqual(
                Equation.Math.Utilities.CompareDoubleVectors(expectedVector, actualVector, epsilon: 0.0000001),
                true
            );

            c2 = new Channel(new string[] { "9.2", "10.4", "11.5x" });
            r = c1[1] - c2[0];
            e = new Channel(new double[] { -0.8 });
            actualVector = ((Channel)r).Vector as Vector<double>;
            expectedVector = e.Vector as Vector<double>;
            Assert.AreEqual(
                Equation.Math.Utilities.CompareDoubleVectors(expectedVector, actualVector, epsilon: 0.0000001),
                true
            );

            // An int minus a bool stays int: 18 - true gives 17.
            c1 = new Channel(new int[] { 7, 18, 29 });
            c2 = new Channel(new bool[] { true, false, true });
            r = c1[1] - c2[0];
            e = new Channel(new int[] { 17 });
            Assert.AreEqual((Channel)r, e);
        }
    }
}
