/*
 * Unit tests for how Channel's <, >, <= and >= operators order two channels. The tests expect
 * same-size channels to be compared element by element, with a relation holding only if every pair
 * satisfies it, and channels of different sizes to be decided by their first elements alone.
 * String channels are expected to compare as numbers when all their entries parse and as text
 * otherwise, with case not deciding text order. A null reference, VectorBase.Null or an empty
 * channel is expected to make every comparison false. Each test keeps one channel a, reassigns b,
 * and often repeats the check with a cast from a scalar, which should act like a one-element
 * channel.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace BRARANIX.LabCalc.TestData.DataModel
{
    public partial class ChannelTests
    {
        /// <summary>
        /// The "x" entry keeps a from parsing, so first elements are compared as text. "1.0" sorts
        /// before "1.00" because it is a prefix of it. "1" sorts before "1.0", and "" sorts before
        /// both. Only first elements matter when the sizes differ, so a's "8", "9" and "x" never
        /// change a result.
        /// </summary>
        [TestMethod]
        public void op_Less_NonParsedStringsVectorsOfDifferentSize()
        {
            Channel a = new Channel(new string[]{"1.0", "8", "9", "x"});
            Channel b = new Channel(new string[]{"1.00"});
            Assert.IsTrue(a < b);
            Assert.IsFalse(b < a);
            // A cast from a string is expected to give the same answer as the one-element channel
            // built from that string.
            Assert.IsTrue(a < (Channel) "1.00");
            Assert.IsFalse((Channel) "1.00" < a);
            b = new Channel(new string[] { "1.0" });
            Assert.IsFalse(a < b);
            Assert.IsFalse(b < a);
            Assert.IsFalse(a < (Channel)"1.0");
            Assert.IsFalse((Channel)"1.0" < a);
            b = new Channel(new string[] { "1" });
            Assert.IsFalse(a < b);
            Assert.IsTrue(b < a);
            Assert.IsFalse(a < (Channel)"1");
            Assert.IsTrue((Channel)"1" < a);
            // Empty text sorts before "1.0", so b < a holds even though b's second entry "9" is
            // above a's "8".
            b = new Channel(new string[] { "", "9" });
            Assert.IsFalse(a < b);
            Assert.IsTrue(b < a);
            // Equal first elements make both strict comparisons false, whatever the later entries
            // hold.
            b = new Channel(new string[] { "1.0", "2" });
            Assert.IsFalse(a < b);
            Assert.IsFalse(b < a);
            b = new Channel(new string[] { "1.000", "3" });
            Assert.IsTrue(a < b);
            Assert.IsFalse(b < a);
        }

        /// <summary>
        /// The first elements match the previous test, but every entry here parses. "1.0" and
        /// "1.00" therefore compare as equal numbers, whereas as text "1.0" sorts before "1.00".
        /// </summary>
        [TestMethod]
        public void op_Less_ParsedStringsVectorsOfDifferentSize()
        {
            Channel a = new Channel(new string[] { "1.0", "8", "9", "10" });
            Channel b = new Channel(new string[] { "1.01" });
            Assert.IsTrue(a < b);
            Assert.IsFalse(b < a);
            Assert.IsTrue(a < (Channel)"1.01");
            Assert.IsFalse((Channel)"1.01" < a);
            b = new Channel(new string[] { "1.00" });
            Assert.IsFalse(a < b);
            Assert.IsFalse(b < a);
            Assert.IsFalse(a < (Channel)"1.00");
            Assert.IsFalse((Channel)"1.00" < a);
            b = new Channel(new string[] { "0.99" });
            Assert.IsFalse(a < b);
            Assert.IsTrue(b < a);
            Assert.IsFalse(a < (Channel)"0.99");
            Assert.IsTrue((Channel)"0.99" < a);
            // 1.001 is numerically above 1.0, which decides a < b. b's "9" against a's "8" plays
            // no part.
            b = new Channel(new string[] { "1.001", "9" });
            Assert.IsTrue(a < b);
            Assert.IsFalse(b < a);
            b = new Channel(new string[] { "1.000", "2" });
            Assert.IsFalse(a < b);
            Assert.IsFalse(b < a);
            b = new Channel(new string[] { "0.999", "3" });
            Assert.IsFalse(a < b);
            Assert.IsTrue(b < a);
        }

        /// <summary>
        /// Each of null, VectorBase.Null and an empty channel makes &gt; false in both directions.
        /// A missing side is therefore not ordered at all, rather than being treated as smallest.
        /// </summary>
        [TestMethod]
        public void op_Greater_ChannelAndNullReturnsFalse()
        {
            Channel a = new Channel(new double[] { 2, 3, 4 });
            Channel b = null;

            Assert.IsFalse(a > b);
            Assert.IsFalse(b > a);

            b = new Channel(VectorBase.Null);
            Assert.IsFalse(a > b);
            Assert.IsFalse(b > a);

            b = new Channel(new string[] { });
            Assert.IsFalse(a > b);
            Assert.IsFalse(b > a);
        }

        /// <summary>
        /// For channels of the same size, &gt; must hold for every pair. An int source and a double
        /// source are compared by value.
        /// </summary>
        [TestMethod]
        public void op_Greater_NumericVectorsOfSameSize()
        {
            Channel a = new Channel(new int[] { 1, 2, 3, 4, 5, 6 });
            Channel b = new Channel(new double[] { 10, 20, 30, 40, 50, 60 });
            Assert.IsFalse(a > b);
            Assert.IsTrue(b > a);

            b = new Channel(new int[] { 0, 1, 2, 3, 4, 5});
            Assert.IsFalse(b > a);
            Assert.IsTrue(a > b);

            // With the order reversed, some pairs go one way and some the other, so neither
            // channel is greater.
            b = new Channel(new int[] { 6, 5, 4, 3, 2, 1 });
            Assert.IsFalse(b > a);
            Assert.IsFalse(a > b);

            // 1 > 0 holds but 2 > 2 does not, so a > b fails. 0 > 1 fails, so b > a fails as well.
            b = new Channel(new int[] { 0, 2, 2, 3, 4, 5 });
            Assert.IsFalse(b > a);
            Assert.IsFalse(a > b);
        }

        /// <summary>
        /// When sizes differ, only first elements decide. a &gt; {1} holds on 6 &gt; 1 even though
        /// a's last entry 1 is not above 1.
        /// </summary>
        [TestMethod]
        public void op_Greater_NumericVectorsOfDifferentSize()
        {
            Channel a = new Channel(new double[] { 6, 5, 4, 3, 2, 1 });
            Channel b = new Channel(new int[] { 1 });
            Assert.IsTrue(a > b);
            Assert.IsFalse(b > a);
            Assert.IsTrue(a > (Channel) 1);
            Assert.IsFalse((Channel) 1 > a);
            b = new Channel(new int[] { 6 });
            Assert.IsFalse(a > b);
            Assert.IsFalse(b > a);
            Assert.IsFalse(a > (Channel) 6);
            Assert.IsFalse((Channel) 6 > a);
            b = new Channel(new int[] { 7 });
            Assert.IsFalse(a > b);
            Assert.IsTrue(b > a);
            Assert.IsFalse(a > (Channel)7);
            Assert.IsTrue((Channel)(7) > a);
            // The first pair, 6 against 1, decides. The pair 5 against 8 would fail an
            // element-wise check but is ignored.
            b = new Channel(new int[] { 1, 8, 20 });
            Assert.IsTrue(a > b);
            Assert.IsFalse(b > a);
            b = new Channel(new int[] { 6, 2, 3});
            Assert.IsFalse(a > b);
            Assert.IsFalse(b > a);
            b = new Channel(new int[] { 8, 2, 3 });
            Assert.IsFalse(a > b);
            Assert.IsTrue(b > a);
        }

        /// <summary>
        /// a &lt; b on the first pair needs "a1" below "A2", and on the last pair "d1" below "D2".
        /// Letters that differ only in case must therefore not decide the order.
        /// </summary>
        [TestMethod]
        public void op_Greater_NonParsedStringsVectorsOfSameSize()
        {
            Channel a = new Channel(new string[] { "a1", "B1", "c1", "d1"});
            Channel b = new Channel(new string[] { "A2", "b2", "c2", "D2" });
            Assert.IsFalse(a > b);
            Assert.IsTrue(b > a);
            // "a1" against "d2" goes one way and "B1" against "a2" the other, so neither > holds.
            b = new Channel(new string[] { "d2", "a2", "b2", "c2" });
            Assert.IsFalse(a > b);
            Assert.IsFalse(b > a);
            // Entries match apart from case, except "c2" against "c1". Not every pair is strictly
            // greater in either direction, so both > are false.
            b = new Channel(new string[] { "a1", "b1", "c2", "d1" });
            Assert.IsFalse(a > b);
            Assert.IsFalse(b > a);
            // "3.x" does not parse, so at least the pair "3.1" against "3.x" is compared as text,
            // where '1' sorts before 'x'. Every other pair also puts b above a.
            a = new Channel(new string[] { "1", "2", "3.1", "4" });
            b = new Channel(new string[] { "2", "3", "3.x", "5" });
            Assert.IsFalse(a > b);
            Assert.IsTrue(b > a);
            // new string[1] holds one null entry, which the test expects to sort below the empty
            // string.
            a = new Channel(new string[] { "" });
            b = new Channel(new string[1]);
            Assert.IsTrue(a > b);
            Assert.IsFalse(b > a);
        }

        /// <summary>
        /// Each expectation here is the matching &lt; result from the first test, with the operands
        /// swapped.
        /// </summary>
        [TestMethod]
        public void op_Greater_NonParsedStringsVectorsOfDifferentSize()
        {
            Channel a = new Channel(new string[] { "1.0", "8", "9", "x" });
            Channel b = new Channel(new string[] { "1.00" });
            Assert.IsFalse(a > b);
            Assert.IsTrue(b > a);
            Assert.IsFalse(a > (Channel) "1.00");
            Assert.IsTrue((Channel) "1.00" > a);
            b = new Channel(new string[] { "1.0" });
            Assert.IsFalse(a > b);
            Assert.IsFalse(b > a);
            Assert.IsFalse(a > (Channel)"1.0");
            Assert.IsFalse((Channel)"1.0" > a);
            b = new Channel(new string[] { "1" });
            Assert.IsTrue(a > b);
            Assert.IsFalse(b > a);
            Assert.IsTrue(a > (Channel)"1");
            Assert.IsFalse((Channel)"1" > a);
            b = new Channel(new string[] { "", "9" });
            Assert.IsTrue(a > b);
            Assert.IsFalse(b > a);
            b = new Channel(new string[] { "1.0", "2" });
            Assert.IsFalse(a > b);
            Assert.IsFalse(b > a);
            b = new Channel(new string[] { "1.000", "3" });
            Assert.IsFalse(a > b);
            Assert.IsTrue(b > a);
        }

        /// <summary>
        /// This mirrors the parsed-strings &lt; test with the operands swapped, so "1.0" against
        /// "1.00" is again a numeric tie.
        /// </summary>
        [TestMethod]
        public void op_Greater_ParsedStringsVectorsOfDifferentSize()
        {
            Channel a = new Channel(new string[] { "1.0", "8", "9", "10" });
            Channel b = new Channel(new string[] { "1.01" });

            Assert.IsFalse(a > b);
            Assert.IsTrue(b > a);
            Assert.IsFalse(a > (Channel) "1.01");
            Assert.IsTrue((Channel) "1.01" > a);
            b = new Channel(new string[] { "1.00" });
            Assert.IsFalse(a > b);
            Assert.IsFalse(b > a);
            Assert.IsFalse(a > (Channel) "1.00");
            Assert.IsFalse((Channel) "1.00" > a);
            b = new Channel(new string[] { "0.99" });
            Assert.IsTrue(a > b);
            Assert.IsFalse(b > a);
            Assert.IsTrue(a > (Channel) "0.99");
            Assert.IsFalse((Channel) "0.99" > a);
            b = new Channel(new string[] { "1.001", "9" });
            Assert.IsFalse(a > b);
            Assert.IsTrue(b > a);
            b = new Channel(new string[] { "1.000", "2" });
            Assert.IsFalse(a > b);
            Assert.IsFalse(b > a);
            b = new Channel(new string[] { "0.999", "3" });
            Assert.IsTrue(a > b);
            Assert.IsFalse(b > a);
        }
        /// <summary>
        /// Like &gt;, &lt;= is false in both directions when either side is null, VectorBase.Null
        /// or empty. So &lt;= is not simply the negation of &gt;.
        /// </summary>
        [TestMethod]
        public void op_LessEq_ChannelAndNullReturnsFalse()
        {
            Channel a = new Channel(new double[] { 2, 3, 4 });
            Channel b = null;

            Assert.IsFalse(a <= b);
            Assert.IsFalse(b <= a);

            b = new Channel(VectorBase.Null);
            Assert.IsFalse(a <= b);
            Assert.IsFalse(b <= a);

            b = new Channel(new string[] { });
            Assert.IsFalse(a <= b);
            Assert.IsFalse(b <= a);
        }

        /// <summary>
        /// For same-size channels, &lt;= must hold for every pair, so pairs that are equal still
        /// count as satisfying it.
        /// </summary>
        [TestMethod]
        public void op_LessEq_NumericVectorsOfSameSize()
        {
            Channel a = new Channel(new int[] { 1, 2, 3, 4, 5, 6 });
            Channel b = new Channel(new double[] { 10, 20, 30, 40, 50, 60 });
            Assert.IsTrue(a <= b);
            Assert.IsFalse(b <= a);

            b = new Channel(new int[] { 0, 1, 2, 3, 4, 5 });
            Assert.IsTrue(b <= a);
            Assert.IsFalse(a <= b);

            b = new Channel(new int[] { 6, 5, 4, 3, 2, 1 });
            Assert.IsFalse(b <= a);
            Assert.IsFalse(a <= b);

            // 0 <= 1, 2 <= 2 and the remaining pairs all hold, so b <= a. a <= b fails on 1 <= 0.
            b = new Channel(new int[] { 0, 2, 2, 3, 4, 5 });
            Assert.IsTrue(b <= a);
            Assert.IsFalse(a <= b);
        }

        /// <summary>
        /// When sizes differ, only first elements are compared. Equal firsts, 6 and 6, make &lt;=
        /// true both ways, and {1, 8, 20} &lt;= a holds on 1 &lt;= 6 alone.
        /// </summary>
        [TestMethod]
        public void op_LessEq_NumericVectorsOfDifferentSize()
        {
            Channel a = new Channel(new double[] { 6, 5, 4, 3, 2, 1 });
            Channel b = new Channel(new int[] { 1 });
            Assert.IsFalse(a <= b);
            Assert.IsTrue(b <= a);
            Assert.IsTrue((Channel) 1 <= a);
            Assert.IsFalse(a <= (Channel) 1);
            b = new Channel(new int[] { 6 });
            Assert.IsTrue(a <= b);
            Assert.IsTrue(b <= a);
            Assert.IsTrue(a <= (Channel) 6);
            Assert.IsTrue((Channel) 6 <= a);
            

            b = new Channel(new int[] { 7 });
            Assert.IsTrue(a <= b);
            Assert.IsFalse(b <= a);
            Assert.IsTrue(a <= (Channel) 7);
            Assert.IsFalse((Channel)7 <= a);
            b = new Channel(new int[] { 1, 8, 20 });
            Assert.IsFalse(a <= b);
            Assert.IsTrue(b <= a);
            b = new Channel(new int[] { 6, 2, 3 });
            Assert.IsTrue(a <= b);
            Assert.IsTrue(b <= a);
            b = new Channel(new int[] { 8, 2, 3 });
            Assert.IsTrue(a <= b);
            Assert.IsFalse(b <= a);
        }

        [TestMethod]
        public void op_LessEq_NonParsedStringsVectorsOfSameSize()
        {
            Channel a = new Channel(new string[] { "a1", "B1", "c1", "d1" });
            Channel b = new Channel(new string[] { "A2", "b2", "c2", "D2" });
            Assert.IsTrue(a <= b);
            Assert.IsFalse(b <= a);
            b = new Channel(new string[] { "d2", "a2", "b2", "c2" });
            Assert.IsFalse(a <= b);
            Assert.IsFalse(b <= a);
            // a <= b needs "B1" <= "b1", so the two are expected to compare as equal despite their
            // case. "c2" above "c1" stops b <= a.
            b = new Channel(new string[] { "a1", "b1", "c2", "d1" });
            Assert.IsTrue(a <= b);
            Assert.IsFalse(b <= a);
            a = new Channel(new string[] { "1", "2", "3.1", "4" });
            b = new Channel(new string[] { "2", "3", "3.x", "5" });
            Assert.IsTrue(a <= b);
            Assert.IsFalse(b <= a);
        }

        [TestMethod]
        public void op_LessEq_NonParsedStringsVectorsOfDifferentSize()
        {
            Channel a = new Channel(new string[] { "1.0", "8", "9", "x" });
            Channel b = new Channel(new string[] { "1.00" });
            Assert.IsTrue(a <= b);
            Assert.IsFalse(b <= a);
            Assert.IsTrue(a <= (Channel) "1.00");
            Assert.IsFalse((Channel) "1.00" <= a);
            b = new Channel(new string[] { "1.0" });
            Assert.IsTrue(a <= b);
            Assert.IsTrue(b <= a);
            Assert.IsTrue(a <= (Channel) "1.0");
            Assert.IsTrue((Channel) "1.0" <= a);
            b = new Channel(new string[] { "1" });
            Assert.IsFalse(a <= b);
            Assert.IsTrue(b <= a);
            Assert.IsFalse(a <= (Channel)"1");
            Assert.IsTrue((Channel)"1" <= a);
            b = new Channel(new string[] { "", "9" });
            Assert.IsFalse(a <= b);
            Assert.IsTrue(b <= a);
            // Equal first elements make <= true in both directions even though the later entries
            // differ.
            b = new Channel(new string[] { "1.0", "2" });
            Assert.IsTrue(a <= b);
            Assert.IsTrue(b <= a);
            b = new Channel(new string[] { "1.000", "3" });
            Assert.IsTrue(a <= b);
            Assert.IsFalse(b <= a);
        }

        /// <summary>
        /// Because every entry parses, "1.00" and "1.000" are numerically equal to "1.0". &lt;=
        /// therefore holds both ways for them, unlike the text case above, where "1.0" &lt;= "1.00"
        /// holds but the reverse does not.
        /// </summary>
        [TestMethod]
        public void op_LessEq_ParsedStringsVectorsOfDifferentSize()
        {
            Channel a = new Channel(new string[] { "1.0", "8", "9", "10" });
            Channel b = new Channel(new string[] { "1.01" });
            Assert.IsTrue(a <= b);
            Assert.IsFalse(b <= a);
            Assert.IsTrue(a <= (Channel) "1.01");
            Assert.IsFalse((Channel) "1.01" <= a);
            b = new Channel(new string[] { "1.00" });
            Assert.IsTrue(a <= b);
            Assert.IsTrue(b <= a);
            Assert.IsTrue(a <= (Channel) "1.00");
            Assert.IsTrue((Channel)"1.00" <= a);
            b = new Channel(new string[] { "0.99" });
            Assert.IsFalse(a <= b);
            Assert.IsTrue(b <= a);
            Assert.IsFalse(a <= (Channel)"0.99");
            Assert.IsTrue((Channel)"0.99" <= a);
            b = new Channel(new string[] { "1.001", "9" });
            Assert.IsTrue(a <= b);
            Assert.IsFalse(b <= a);
            b = new Channel(new string[] { "1.000", "2" });
            Assert.IsTrue(a <= b);
            Assert.IsTrue(b <= a);
            b = new Channel(new string[] { "0.999", "3" });
            Assert.IsFalse(a <= b);
            Assert.IsTrue(b <= a);
        }

        /// <summary>
        /// Null, VectorBase.Null and empty channels also make &gt;= false in both directions,
        /// matching the other three operators.
        /// </summary>
        [TestMethod]
        public void op_GreaterEq_ChannelAndNullReturnsFalse()
        {
            Channel a = new Channel(new double[] { 2, 3, 4 });
            Channel b = null;

            Assert.IsFalse(a >= b);
            Assert.IsFalse(b >= a);

            b = new Channel(VectorBase.Null);
            Assert.IsFalse(a >= b);
            Assert.IsFalse(b >= a);

            b = new Channel(new string[] { });
            Assert.IsFalse(a >= b);
            Assert.IsFalse(b >= a);
        }

        [TestMethod]
        public void op_GreaterEq_NumericVectorsOfSameSize()
        {
            Channel a = new Channel(new int[] { 1, 2, 3, 4, 5, 6 });
            Channel b = new Channel(new double[] { 10, 20, 30, 40, 50, 60 });
            Assert.IsFalse(a >= b);
            Assert.IsTrue(b >= a);

            b = new Channel(new int[] { 0, 1, 2, 3, 4, 5 });
            Assert.IsFalse(b >= a);
            Assert.IsTrue(a >= b);

            b = new Channel(new int[] { 6, 5, 4, 3, 2, 1 });
            Assert.IsFalse(b >= a);
            Assert.IsFalse(a >= b);

            // Each entry of a is at least the matching entry of b, counting 2 >= 2, so a >= b
            // holds. b >= a fails on 0 >= 1.
            b = new Channel(new int[] { 0, 2, 2, 3, 4, 5 });
            Assert.IsFalse(b >= a);
            Assert.IsTrue(a >= b);
        }
    }
}
