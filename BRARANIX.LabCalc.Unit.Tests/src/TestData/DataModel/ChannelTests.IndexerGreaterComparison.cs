/*
 * Unit tests that pin down how one element taken from a Channel by its indexer compares, through
 * <, >= and >, with numbers, booleans, strings, null and another channel element. Across the tests
 * the asserts follow one rule set. Booleans act as 0 and 1. Strings that parse as numbers, with
 * either "." or "," as decimal separator, compare numerically. Other strings compare as text
 * regardless of case. A null operand, an index past the end or a channel built from a null array
 * makes the comparison false in both directions. Each check is mirrored with the operands swapped.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System;

namespace BRARANIX.LabCalc.TestData.DataModel
{
    public partial class ChannelTests
    {
        /* 
           Legend:
           n - not equal
           Num - Numeric
           Str - String
           e - equal if data starts as this
           ne - not equal if data starts as this
           num - numeric data
           text -nun numeric data
        */

        #region [LessThan]

        [TestMethod]
        public void ChannelIndexer_LessThanResultAsChannel()
        {
            // ch2 holds numeric strings, so ch2[1] ("10.000") is the number 10 and equals ch1[1].
            var ch1 = new Channel(new double[] { 9.9, 10, 10.1 });
            var ch2 = new Channel(new string[] { "9.1", "10.000", "11.5" });

            // Equal values make strict < false in both orders. The result compares equal to a
            // one-element Channel of false, since new bool[1] starts as false.
            var result = ch2[1] < ch1[1];
            Assert.AreEqual(new Channel(new bool[1]), result);

            result = ch1[1] < ch2[1];
            Assert.AreEqual(new Channel(new bool[1]), result);

        }

        [TestMethod]
        public void ChannelIndexer_LessThanBool()
        {
            // In the numeric checks below, index 1 (true) acts as 1 and index 0 (false) as 0.
            var ch1 = new Channel(new bool[] { false, true, true });


            // 1.0 equals true, so strict < fails in both orders.
            Assert.IsFalse(ch1[1] < 1.0);
            Assert.IsFalse(1.0 < ch1[1]);

            // 1.1 is above 1, so only the order with the element on the left holds. With 0.9 it is
            // the reverse.
            Assert.IsTrue(ch1[1] < 1.1);
            Assert.IsFalse(1.1 < ch1[1]);

            Assert.IsFalse(ch1[1] < 0.9);
            Assert.IsTrue(0.9 < ch1[1]);

            // int literals take the same numeric route as doubles, so 1 equals true here.
            Assert.IsFalse(ch1[1] < 1);
            Assert.IsFalse(1 < ch1[1]);

            // false acts as 0, which equals 0, so neither order is strictly less.
            Assert.IsFalse(ch1[0] < 0);
            Assert.IsFalse(0 < ch1[0]);


            Assert.IsFalse(ch1[1] < true);
            Assert.IsFalse(ch1[1] < false);

            Assert.IsTrue(ch1[0] < true);
            Assert.IsFalse(ch1[0] < false);

            // null on either side gives false instead of throwing.
            Assert.IsFalse(ch1[0] < null);
            Assert.IsFalse(null < ch1[0]);


            // "1,000" (comma separator) and "1.000" both parse to 1, equal to true.
            Assert.IsFalse(ch1[1] < "1,000");
            Assert.IsFalse("1.000" < ch1[1]);

            // "true" and "True" do not parse as numbers, so they compare as text with the bool and
            // count as equal regardless of case.
            Assert.IsFalse(ch1[1] < "true");
            Assert.IsFalse("True" < ch1[1]);
            
            // "true123" starts with "true" and is longer, so as text it sorts after true.
            Assert.IsTrue(ch1[1] < "true123");
            Assert.IsFalse("True123" < ch1[1]);

            // "tru" is a shorter prefix of "true", so it sorts first, giving "Tru" < true.
            Assert.IsFalse(ch1[1] < "tru");
            Assert.IsTrue("Tru" < ch1[1]);
        }

        [TestMethod]
        public void ChannelIndexer_LessThanInt()
        {
            // ch1[0] is 2 and ch1[1] is 3.
            var ch1 = new Channel(new int[] { 2, 3, 4 });


            Assert.IsFalse(ch1[1] < 3.0);
            Assert.IsFalse(3.0 < ch1[1]);

            Assert.IsTrue(ch1[1] < 3.1);
            Assert.IsFalse(3.1 < ch1[1]);

            Assert.IsFalse(ch1[1] < 2.9);
            Assert.IsTrue(2.9 < ch1[1]);

            Assert.IsFalse(ch1[1] < 3);
            Assert.IsFalse(3 < ch1[1]);

            // 2 < 4 holds only with the element on the left.
            Assert.IsTrue(ch1[0] < 4);
            Assert.IsFalse(4 < ch1[0]);

            Assert.IsFalse(ch1[1] < 2);
            Assert.IsTrue(2 < ch1[1]);

            // A null operand makes an int element compare false both ways.
            Assert.IsFalse(ch1[0] < null);
            Assert.IsFalse(null < ch1[0]);


            // "3,000" and "3.000" parse to 3, equal to the element.
            Assert.IsFalse(ch1[1] < "3,000");
            Assert.IsFalse("3.000" < ch1[1]);

            // "3.0x" fails to parse, so 3 is compared as text. "3" is a prefix of "3.0x" and sorts
            // first.
            Assert.IsTrue(ch1[1] < "3.0x");
            Assert.IsFalse("3.0x" < ch1[1]);

        }

        [TestMethod]
        public void ChannelIndexer_LessThanDouble()
        {
            // ch1[1] is 3.1. The literals 3.11 and 3.09 sit just above and below it.
            var ch1 = new Channel(new double[] { 2.1, 3.1, 4.1 });


            Assert.IsFalse(ch1[1] < 3.1);
            Assert.IsFalse(3.1 < ch1[1]);

            Assert.IsTrue(ch1[1] < 3.11);
            Assert.IsFalse(3.11 < ch1[1]);

            Assert.IsFalse(ch1[1] < 3.09);
            Assert.IsTrue(3.09 < ch1[1]);


            Assert.IsFalse(ch1[0] < null);
            Assert.IsFalse(null < ch1[0]);


            // "3,1000" and "3.1000" both parse to 3.1, so neither side is strictly less.
            Assert.IsFalse(ch1[1] < "3,1000");
            Assert.IsFalse("3.1000" < ch1[1]);

            // Either separator yields 3.11, which is above 3.1. "3.09" and "3,09" give 3.09, below
            // it.
            Assert.IsTrue(ch1[1] < "3,11");
            Assert.IsFalse("3.11" < ch1[1]);

            Assert.IsFalse(ch1[1] < "3.09");
            Assert.IsTrue("3,09" < ch1[1]);

            // "3a" does not parse, so the text "3.1" meets "3a". The character '.' sorts before
            // 'a', so the element is less.
            Assert.IsTrue(ch1[1] < "3a");
            Assert.IsFalse("3a" < ch1[1]);
        }

        #endregion [LessThan]

        #region [GreaterEqua]

        [TestMethod]
        public void ChannelIndexer_GreaterEqNoSuchElementReturnsFalse()
        {
            // value that is outside indexer range- we insert literal into channel and test against it
            Assert.IsFalse(new Channel(new string[] { "2", "5", "10" })[5] >= "2");
            // A channel built from a null array has no element 0. The comparison is false rather
            // than an exception.
            Assert.IsFalse(new Channel((System.Array)null)[0] >= "1");
        }

        [TestMethod]
        public void ChannelIndexer_GreaterEqParsedStringsComparisonNum()
        {
            // "10" equals both "10.0" and "10,0" numerically, so >= holds in both orders.
            var ch1 = new Channel(new string[] { "2", "5", "10" });
            Assert.IsTrue(ch1[2] >= "10.0");
            Assert.IsTrue("10,0" >= ch1[2]);

            // The unparsable "5x" at index 1 leaves the numeric comparison at index 2 unchanged.
            var ch2 = new Channel(new string[] { "2", "5x", "10" });
            Assert.IsTrue(ch2[2] >= "10.0");
            Assert.IsTrue("10,0" >= ch2[2]);


            // 10.1 >= 10.0 holds, but 10.0 >= 10.1 does not.
            var ch3 = new Channel(new string[] { "2.1", "5.x", "10.1" });
            Assert.IsTrue(ch3[2] >= "10,0");
            Assert.IsFalse("10.0" >= ch3[2]);

            // "9,9" parses to 9.9, which is below 10.0.
            var ch4 = new Channel(new string[] { "2,1", "5.1", "9,9" });
            Assert.IsFalse(ch4[2] >= "10.0");
            Assert.IsTrue("10,0" >= ch4[2]);

            // "0.9" against true, taken as 1: 0.9 >= 1 fails and 1 >= 0.9 holds.
            var ch5 = new Channel(new string[] { "2,1", "5.1", "0.9" });
            Assert.IsFalse(ch5[2] >= true);
            Assert.IsTrue(true >= ch5[2]);
        }

        [TestMethod]
        public void ChannelIndexer_GreaterEqNonParsedStringsComparisonStr()
        {
            // "t1" is not numeric, so it is compared as text with "T1". They count as equal
            // regardless of case, so >= holds both ways.
            var ch1 = new Channel(new string[] { "2", "t1", "10" });
            Assert.IsTrue(ch1[1] >= "T1");
            Assert.IsTrue("T1" >= ch1[1]);

            // "T11" extends "t1", so as text it sorts higher.
            Assert.IsFalse(ch1[1] >= "T11");
            Assert.IsTrue("T11" >= ch1[1]);
        }

        [TestMethod]
        public void ChannelIndexer_GreaterEqTwoIndexers()
        {
            // Both operands are indexer elements here. ch2[1] is 10, and ch1 holds 9.9, 10 and
            // 10.1.
            var ch1 = new Channel(new double[] { 9.9, 10, 10.1 });
            var ch2 = new Channel(new string[] { "9.1", "10.000", "11.5" });

            // 10 >= 9.9 holds, so only the order with ch2 on the left passes.
            Assert.IsTrue(ch2[1] >= ch1[0]);
            Assert.IsFalse(ch1[0] >= ch2[1]);

            // 10 against 10 is equal, so >= passes in both orders.
            Assert.IsTrue(ch2[1] >= ch1[1]);
            Assert.IsTrue(ch1[1] >= ch2[1]);

            // 10 is below 10.1, so only ch1[2] >= ch2[1] holds.
            Assert.IsFalse(ch2[1] >= ch1[2]);
            Assert.IsTrue(ch1[2] >= ch2[1]);
        }

        [TestMethod]
        public void ChannelIndexer_GreaterEqResultAsChannel()
        {
            var ch1 = new Channel(new double[] { 9.9, 10, 10.1 });
            var ch2 = new Channel(new string[] { "9.1", "10.000", "11.5" });

            var result = ch2[1] >= ch1[1];
            // An equal pair yields a result equal to a one-element Channel holding true.
            Assert.AreEqual(new Channel(new bool[] { true }), result);

            result = ch1[1] >= ch2[1];
            Assert.AreEqual(new Channel(new bool[] { true }), result);

        }

        [TestMethod]
        public void ChannelIndexer_GreaterEqBool()
        {
            var ch1 = new Channel(new bool[] { false, true, true });


            // 1.0 equals true, so >= passes both ways.
            Assert.IsTrue(ch1[1] >= 1.0);
            Assert.IsTrue(1.0 >= ch1[1]);

            Assert.IsFalse(ch1[1] >= 1.1);
            Assert.IsTrue(1.1 >= ch1[1]);

            Assert.IsTrue(ch1[1] >= 0.9);
            Assert.IsFalse(0.9 >= ch1[1]);

            Assert.IsTrue(ch1[1] >= 1);
            Assert.IsTrue(1 >= ch1[1]);

            Assert.IsTrue(ch1[0] >= 0);
            Assert.IsTrue(0 >= ch1[0]);



            // true is >= both bools, while false is >= only false.
            Assert.IsTrue(ch1[1] >= true);
            Assert.IsTrue(ch1[1] >= false);

            Assert.IsFalse(ch1[0] >= true);
            Assert.IsTrue(ch1[0] >= false);

            // null is not treated as 0 or false. ch1[0] is false, yet >= null is still false both
            // ways.
            Assert.IsFalse(ch1[0] >= null);
            Assert.IsFalse(null >= ch1[0]);


            // Parsed "1,000" and "1.000" equal true, so >= passes both ways.
            Assert.IsTrue(ch1[1] >= "1,000");
            Assert.IsTrue("1.000" >= ch1[1]);

            // "true" and "True" match the bool as text regardless of case.
            Assert.IsTrue(ch1[1] >= "true");
            Assert.IsTrue("True" >= ch1[1]);
            
            // "true123" sorts after true as text, so only "True123" >= true holds.
            Assert.IsFalse(ch1[1] >= "true123");
            Assert.IsTrue("True123" >= ch1[1]);

            // "tru" is a prefix and sorts before true, so only true >= "tru" holds.
            Assert.IsTrue(ch1[1] >= "tru");
            Assert.IsFalse("Tru" >= ch1[1]);
        }

        [TestMethod]
        public void ChannelIndexer_GreaterEqInt()
        {
            // ch1[1] is 3 and ch1[0] is 2.
            var ch1 = new Channel(new int[] { 2, 3, 4 });


            Assert.IsTrue(ch1[1] >= 3.0);
            Assert.IsTrue(3.0 >= ch1[1]);

            Assert.IsFalse(ch1[1] >= 3.1);
            Assert.IsTrue(3.1 >= ch1[1]);

            Assert.IsTrue(ch1[1] >= 2.9);
            Assert.IsFalse(2.9 >= ch1[1]);

            Assert.IsTrue(ch1[1] >= 3);
            Assert.IsTrue(3 >= ch1[1]);

            Assert.IsFalse(ch1[0] >= 4);
            Assert.IsTrue(4 >= ch1[0]);

            Assert.IsTrue(ch1[1] >= 2);
            Assert.IsFalse(2 >= ch1[1]);

            Assert.IsFalse(ch1[0] >= null);
            Assert.IsFalse(null >= ch1[0]);


            // "3,000" and "3.000" both parse to 3, equal to the element.
            Assert.IsTrue(ch1[1] >= "3,000");
            Assert.IsTrue("3.000" >= ch1[1]);

            // "3.0x" stays text, and "3" sorts before it as a prefix.
            Assert.IsFalse(ch1[1] >= "3.0x");
            Assert.IsTrue("3.0x" >= ch1[1]);

        }

        [TestMethod]
        public void ChannelIndexer_GreaterEqDouble()
        {
            // ch1[1] is 3.1.
            var ch1 = new Channel(new double[] { 2.1, 3.1, 4.1 });


            Assert.IsTrue(ch1[1] >= 3.1);
            Assert.IsTrue(3.1 >= ch1[1]);

            Assert.IsFalse(ch1[1] >= 3.11);
            Assert.IsTrue(3.11 >= ch1[1]);

            Assert.IsTrue(ch1[1] >= 3.09);
            Assert.IsFalse(3.09 >= ch1[1]);


            Assert.IsFalse(ch1[0] >= null);
            Assert.IsFalse(null >= ch1[0]);


            // Both spellings of 3.1000 equal the element.
            Assert.IsTrue(ch1[1] >= "3,1000");
            Assert.IsTrue("3.1000" >= ch1[1]);

            Assert.IsFalse(ch1[1] >= "3,11");
            Assert.IsTrue("3.11" >= ch1[1]);

            // "3.09" and "3,09" both give 3.09, which is below 3.1.
            Assert.IsTrue(ch1[1] >= "3.09");
            Assert.IsFalse("3,09" >= ch1[1]);

            // "3.a" stays text. The text "3.1" sorts before it because '1' comes before 'a'.
            Assert.IsFalse(ch1[1] >= "3.a");
            Assert.IsTrue("3.a" >= ch1[1]);
        }
        #endregion [GreaterEqua]

        #region [GreaterThan]

        [TestMethod]
        public void ChannelIndexer_GreaterThanNoSuchElementReturnsFalse()
        {
            // value that is outside indexer range- we insert literal into channel and test against it
            Assert.IsFalse(new Channel(new string[] { "2", "5", "10" })[5] > "2");
            // A channel made from a null array gives false for > as well.
            Assert.IsFalse(new Channel((System.Array)null)[0] > "1");
        }

        [TestMethod]
        public void ChannelIndexer_GreaterThanParsedStringsComparisonNum()
        {
            // "10" equals "10.0" numerically, so strict > fails both ways.
            var ch1 = new Channel(new string[] { "2", "5", "10" });
            Assert.IsFalse(ch1[2] > "10.0");
            Assert.IsFalse("10,0" > ch1[2]);

            var ch2 = new Channel(new string[] { "2", "5x", "10" });
            Assert.IsFalse(ch2[2] > "10.0");
            Assert.IsFalse("10,0" > ch2[2]);


            // 10.1 > 10.0 holds only with the element on the left.
            var ch3 = new Channel(new string[] { "2.1", "5.x", "10.1" });
            Assert.IsTrue(ch3[2] > "10,0");
            Assert.IsFalse("10.0" > ch3[2]);

            var ch4 = new Channel(new string[] { "2,1", "5.1", "9,9" });
            Assert.IsFalse(ch4[2] > "10.0");
            Assert.IsTrue("10,0" > ch4[2]);

            // true acts as 1, and 1 > 0.9 holds only with the bool on the left.
            var ch5 = new Channel(new string[] { "2,1", "5.1", "0.9" });
            Assert.IsFalse(ch5[2] > true);
            Assert.IsTrue(true > ch5[2]);
        }

        [TestMethod]
        public void ChannelIndexer_GreaterThanNonParsedStringsComparisonStr()
        {
            // "t1" and "T1" are equal as text regardless of case, so > fails both ways.
            var ch1 = new Channel(new string[] { "2", "t1", "10" });
            Assert.IsFalse(ch1[1] > "T1");
            Assert.IsFalse("T1" > ch1[1]);

            // "T11" sorts after "t1", so only "T11" > ch1[1] holds.
            Assert.IsFalse(ch1[1] > "T11");
            Assert.IsTrue("T11" > ch1[1]);
        }

        [TestMethod]
        public void ChannelIndexer_GreaterThanTwoIndexers()
        {
            var ch1 = new Channel(new double[] { 9.9, 10, 10.1 });
            var ch2 = new Channel(new string[] { "9.1", "10.000", "11.5" });

            Assert.IsTrue(ch2[1] > ch1[0]);
            Assert.IsFalse(ch1[0] > ch2[1]);

            // 10 against 10 is equal, so strict > fails in both orders.
            Assert.IsFalse(ch2[1] > ch1[1]);
            Assert.IsFalse(ch1[1] > ch2[1]);

            Assert.IsFalse(ch2[1] > ch1[2]);
            Assert.IsTrue(ch1[2] > ch2[1]);
        }

        [TestMethod]
        public void ChannelIndexer_GreaterThanResultAsChannel()
        {
            var ch1 = new Channel(new double[] { 9.9, 10, 10.1 });
            var ch2 = new Channel(new string[] { "9.1", "10.000", "11.5" });

            var result = ch2[1] > ch1[1];
            // An equal pair yields a one-element Channel holding false.
            Assert.AreEqual(new Channel(new bool[] { false }), result);

            result = ch1[1] > ch2[1];
            Assert.AreEqual(new Channel(new bool[] { false }), result);

        }
        [TestMethod]
        public void ChannelIndexer_GreaterThanBool()
        {
            var ch1 = new Channel(new bool[] { false, true, true });


            // true acts as 1. It is equal to 1.0, below 1.1 and above 0.9.
            Assert.IsFalse(ch1[1] > 1.0);
            Assert.IsFalse(1.0 > ch1[1]);

            Assert.IsFalse(ch1[1] > 1.1);
            Assert.IsTrue(1.1 > ch1[1]);

            Assert.IsTrue(ch1[1] > 0.9);
            Assert.IsFalse(0.9 > ch1[1]);

            Assert.IsFalse(ch1[1] > 1);
            Assert.IsFalse(1 > ch1[1]);

            Assert.IsFalse(ch1[0] > 0);
            Assert.IsFalse(0 > ch1[0]);



            // Among bools only true > false holds. false is greater than neither bool.
            Assert.IsFalse(ch1[1] > true);
            Assert.IsTrue(ch1[1] > false);

            Assert.IsFalse(ch1[0] > true);
            Assert.IsFalse(ch1[0] > false);

            Assert.IsFalse(ch1[0] > null);
            Assert.IsFalse(null > ch1[0]);


            Assert.IsFalse(ch1[1] > "1,000");
            Assert.IsFalse("1.000" > ch1[1]);

            // "true" and "True" equal the bool as text, so > fails both ways.
            Assert.IsFalse(ch1[1] > "true");
            Assert.IsFalse("True" > ch1[1]);

            // "True123" sorts after true as text, so only that order holds.
            Assert.IsFalse(ch1[1] > "true123");
            Assert.IsTrue("True123" > ch1[1]);

            // "tru" sorts before true, so true > "tru" holds and the reverse fails.
            Assert.IsTrue(ch1[1] > "tru");
            Assert.IsFalse("Tru" > ch1[1]);

        }
        #endregion
    }
}
