/*
 * Tests how one element taken from a Channel by its indexer combines with scalars, strings, null
 * and other indexed elements under division and under <= and < comparisons. Each check builds a
 * small channel, takes one element, puts an operand on either side, casts the result back to
 * Channel and compares it with a one-element expected channel. CompareDoubleVectors is used where
 * the expected value is NaN, infinity or a rounded fraction. The assertions expect string operands
 * to parse as numbers with either '.' or ',' as the decimal separator. Unparsable strings are
 * expected to give NaN in arithmetic and to fall back to case-insensitive text ordering in
 * comparisons.
 */
using BRARANIX.LabCalc.Equation.Math;
using BRARANIX.LabCalc.TestData.Transformation.UnitProviderTest;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace BRARANIX.LabCalc.TestData.DataModel {
    public partial class ChannelTests {
        [TestMethod]
        public void ChannelIndexer_DivisionBool() {
            // In arithmetic the assertions treat true as 1 and false as 0, so ch[1] / 4d gives 1 /
            // 4 = 0.25.
            Channel ch = new Channel( new bool[]{ false, true, true } );
            IndexChannelValue ret = ch[1] / 4d;
            Channel expect = new Channel( new double[] { 0.25 } );
            Assert.AreEqual( expect, (Channel)ret );

            // With the operands swapped, 4 / 1 = 4.0, which shows both operand orders are
            // supported.
            ret = 4d / ch[1];
            expect = new Channel( new double[] { 4.0 } );
            Assert.AreEqual( expect, (Channel)ret );

            // An int divisor still yields a double channel (1 / 5 = 0.2) rather than an integer
            // quotient of 0.
            ret = ch[1] / 5;
            expect = new Channel( new double[] { 0.2 } );
            Assert.AreEqual( expect, (Channel)ret );

            // Int dividend over a bool element is expected to stay an int channel: 5 / 1 = 5.
            ret = 5 / ch[1];
            expect = new Channel( new int[] { 5 } );
            Assert.AreEqual( expect, (Channel)ret );

            // Dividing two bools is expected to keep the bool type, and true / true gives true in
            // both orders.
            ret = ch[1] / true;
            expect = new Channel( new bool[] { true } );
            Assert.AreEqual( expect, (Channel)ret );

            ret = true / ch[1];
            Assert.AreEqual( expect, (Channel)ret );

            // true / false is 1 / 0, which is expected to give positive infinity, so the vector
            // comparer is used instead of channel equality.
            ret = true / ch[0];
            expect = new Channel( new double[] { double.PositiveInfinity } );
            Assert.AreEqual( Utilities.CompareDoubleVectors( (Vector<double>)expect.Vector, (Vector<double>)( (Channel)ret ).Vector ), true );

            // A null operand on either side makes the whole division return null instead of
            // throwing.
            Assert.AreEqual( ch[1] / null, null );

            Assert.AreEqual( null / ch[1], null );

            // The explicit cast turns the string into an indexed value. "2.5" parses to 2.5,
            // giving 1 / 2.5 = 0.4.
            ret = ch[1] / (IndexChannelValue)"2.5";
            expect = new Channel( new double[] { 0.4 } );
            Assert.AreEqual( Utilities.CompareDoubleVectors( (Vector<double>)expect.Vector, (Vector<double>)( (Channel)ret ).Vector ), true );

            // The comma form "2,5" is expected to parse to the same 2.5, so 2.5 / 1 = 2.5.
            ret = (IndexChannelValue)"2,5" / ch[1];
            expect = new Channel( new double[] { 2.5 } );
            Assert.AreEqual( Utilities.CompareDoubleVectors( (Vector<double>)expect.Vector, (Vector<double>)( (Channel)ret ).Vector ), true );

            // "5.x" does not parse, and the result is expected to be NaN whichever side the string
            // is on.
            ret = ch[1] / (IndexChannelValue)"5.x";
            expect = new Channel( new double[] { double.NaN } );
            Assert.AreEqual( Utilities.CompareDoubleVectors( (Vector<double>)expect.Vector, (Vector<double>)( (Channel)ret ).Vector ), true );

            ret = (IndexChannelValue)"5.x" / ch[1];
            Assert.AreEqual( Utilities.CompareDoubleVectors( (Vector<double>)expect.Vector, (Vector<double>)( (Channel)ret ).Vector ), true );
        }

        [TestMethod]
        public void ChannelIndexer_DivisionInt() {
            // Int channel; ch[1] is 3.
            Channel ch = new Channel( new int[]{ 2, 3, 4 } );
            IndexChannelValue ret = ch[1] / 2d;
            Channel expect = new Channel( new double[] { 1.5 } );
            Assert.AreEqual( Utilities.CompareDoubleVectors( (Vector<double>)expect.Vector, (Vector<double>)( (Channel)ret ).Vector, 1e-07 ), true );

            // 2 / 3 differs from the literal by about 3e-12, well within the 1e-07 tolerance
            // passed as the third argument.
            ret = 2d / ch[1];
            expect = new Channel( new double[] { 0.66666666667 } );
            Assert.AreEqual( Utilities.CompareDoubleVectors( (Vector<double>)expect.Vector, (Vector<double>)( (Channel)ret ).Vector, 1e-07 ), true );

            // 3 / 6 gives 0.5 as a double, not 0 from integer division.
            ret = ch[1] / 6;
            expect = new Channel( new double[] { 0.5 } );
            Assert.AreEqual( expect, (Channel)ret );

            // 6 / 3 with an int on the left is expected to stay an int channel holding 2.
            ret = 6 / ch[1];
            expect = new Channel( new int[] { 2 } );
            Assert.AreEqual( expect, (Channel)ret );

            // "4" parses to 4, so 3 / 4 = 0.75. The result is checked with tolerance and also with
            // exact channel equality.
            ret = ch[1] / (IndexChannelValue)"4";
            expect = new Channel( new double[] { 0.75 } );
            Assert.AreEqual( Utilities.CompareDoubleVectors( (Vector<double>)expect.Vector, (Vector<double>)( (Channel)ret ).Vector, 1e-07 ), true );
            Assert.AreEqual( expect, (Channel)ret );

            ret = (IndexChannelValue)"4" / ch[1];
            // 4 / 3 = 1.3333333333…, which is within 1e-07 of the truncated literal.
            expect = new Channel( new double[] { 1.333333333 } );
            Assert.AreEqual( Utilities.CompareDoubleVectors( (Vector<double>)expect.Vector, (Vector<double>)( (Channel)ret ).Vector, 1e-07 ), true );

            // An unparsable string divisor gives NaN.
            ret = ch[1] / (IndexChannelValue)"4.x";
            expect = new Channel( new double[] { double.NaN } );
            Assert.AreEqual( Utilities.CompareDoubleVectors( (Vector<double>)expect.Vector, (Vector<double>)( (Channel)ret ).Vector ), true );

            // Subtraction with the same unparsable string is also expected to give NaN.
            ret = (IndexChannelValue)"4.x" - ch[1];
            Assert.AreEqual( Utilities.CompareDoubleVectors( (Vector<double>)expect.Vector, (Vector<double>)( (Channel)ret ).Vector ), true );
        }

        [TestMethod]
        public void ChannelIndexer_DivisionDouble() {
            // Double channel; ch[1] is 3.0.
            Channel ch = new Channel( new double[] { 2, 3, 4 } );
            IndexChannelValue ret = ch[1] / 2d;
            Channel expect = new Channel( new double[] { 1.5 } );
            Assert.AreEqual( Utilities.CompareDoubleVectors( (Vector<double>)expect.Vector, (Vector<double>)( (Channel)ret ).Vector, 1e-07 ), true );

            ret = 2d / ch[1];
            expect = new Channel( new double[] { 0.666666667 } );
            Assert.AreEqual( Utilities.CompareDoubleVectors( (Vector<double>)expect.Vector, (Vector<double>)( (Channel)ret ).Vector, 1e-07 ), true );

            ret = ch[1] / 5;
            expect = new Channel( new double[] { 0.6 } );
            Assert.AreEqual( Utilities.CompareDoubleVectors( (Vector<double>)expect.Vector, (Vector<double>)( (Channel)ret ).Vector, 1e-07 ), true );

            // On a double channel an int dividend gives a double result: 5 / 3 ≈ 1.6667.
            ret = 5 / ch[1];
            expect = new Channel( new double[] { 1.66666666667 } );
            Assert.AreEqual( Utilities.CompareDoubleVectors( (Vector<double>)expect.Vector, (Vector<double>)( (Channel)ret ).Vector, 1e-07 ), true );

            // true counts as 1, so 3 / true = 3 and the channel keeps double type.
            ret = ch[1] / true;
            expect = new Channel( new double[] { 3 } );
            Assert.AreEqual( expect, (Channel)ret );

            // 1 / 3 ≈ 0.333333333, within tolerance.
            ret = true / ch[1];
            expect = new Channel( new double[] { 0.333333333 } );
            Assert.AreEqual( Utilities.CompareDoubleVectors( (Vector<double>)expect.Vector, (Vector<double>)( (Channel)ret ).Vector, 1e-07 ), true );

            Assert.AreEqual( ch[1] / null, null );

            Assert.AreEqual( null / ch[1], null );

            // "2,5" parses to 2.5, so 3 / 2.5 = 1.2.
            ret = ch[1] / (IndexChannelValue)"2,5";
            expect = new Channel( new double[] { 1.2 } );
            Assert.AreEqual( Utilities.CompareDoubleVectors( (Vector<double>)expect.Vector, (Vector<double>)( (Channel)ret ).Vector, 1e-07 ), true );

            // 2.5 / 3 = 0.8333…, within tolerance.
            ret = (IndexChannelValue)"2.5" / ch[1];
            expect = new Channel( new double[] { 0.83333333333 } );
            Assert.AreEqual( Utilities.CompareDoubleVectors( (Vector<double>)expect.Vector, (Vector<double>)( (Channel)ret ).Vector, 1e-07 ), true );

            // "2.x" fails to parse, so the result is NaN in both operand orders.
            ret = ch[1] / (IndexChannelValue)"2.x";
            expect = new Channel( new double[] { double.NaN } );
            Assert.AreEqual( Utilities.CompareDoubleVectors( (Vector<double>)expect.Vector, (Vector<double>)( (Channel)ret ).Vector ), true );

            ret = (IndexChannelValue)"2.x" / ch[1];
            Assert.AreEqual( Utilities.CompareDoubleVectors( (Vector<double>)expect.Vector, (Vector<double>)( (Channel)ret ).Vector ), true );
        }

        #region Indexer Checks to stop IDE warnings
        [TestMethod]
        public void ChannelBoolIndexerIfTest() {
            // The indexed element is used directly as an if condition: ch[0] is false and takes
            // the else branch, while ch[1] and ch[2] take the if branch.
            Channel ch = new Channel( new bool[] { false, true, true } );

            int result = 0;
            if( ch[0] ) {
                result = 1;
            }
            else {
                result = 2;
            }
            int expect = 2;
            Assert.AreEqual( result, expect );

            if( ch[1] ) {
                result = 1;
            }
            else {
                result = 2;
            }
            expect = 1;
            Assert.AreEqual( result, expect );

            if( ch[2] ) {
                result = 1;
            }
            else {
                result = 2;
            }
            expect = 1;
            Assert.AreEqual( result, expect );
        }
        #endregion

        #region ChannelIndexer Less Than Equal
        [TestMethod]
        public void ChannelIndexer_LessEqNoSuchElementReturnsFalse() {
            // Index 5 is past the three elements, and the comparison is expected to return false
            // rather than throw.
            Channel ch = new Channel( new string[] { "2", "5", "10" } );
            Assert.IsFalse( ch[5] <= "2" );
            // The cast picks the System.Array constructor, since a bare null would match several
            // array overloads. Reading index 0 of this channel with no data also compares as
            // false.
            Channel empty = new Channel( (System.Array)null );
            Assert.IsFalse( empty[0] <= "1" );
        }

        [TestMethod]
        public void ChannelIndexer_LessEqParsedStringsComparisonNum() {
            // String elements that parse are compared as numbers, so "10" and "10.0" (or "10,0")
            // count as equal for >= in both directions.
            Channel ch1 = new Channel( new string[] { "2", "5", "10" } );
            Assert.IsTrue( ch1[2] >= "10.0" );
            Assert.IsTrue( "10,0" >= ch1[2] );

            // The unparsable "5x" in another slot does not affect comparisons on element 2.
            Channel ch2 = new Channel( new string[] { "2", "5x", "10" } );
            Assert.IsTrue( ch2[2] <= "10.0" );
            Assert.IsTrue( "10,0" <= ch2[2] );

            // 10.1 <= 10.0 is false, while 10.0 <= 10.1 is true.
            Channel ch3 = new Channel( new string[] { "2.1", "5.x", "10.1" } );
            Assert.IsFalse( ch3[2] <= "10,0" );
            Assert.IsTrue( "10.0" <= ch3[2] );

            // "9,9" parses to 9.9, which is below 10.
            Channel ch4 = new Channel( new string[] { "2,1", "5.1", "9,9" } );
            Assert.IsTrue( ch4[2] <= "10.0" );
            Assert.IsFalse( "10,0" <= ch4[2] );

            // true counts as 1 in comparisons: 0.9 <= 1 holds, and 1 <= 0.9 does not.
            Channel ch5 = new Channel( new string[] { "2,1", "5.1", "0.9" } );
            Assert.IsTrue( ch5[2] <= true );
            Assert.IsFalse( true <= ch5[2] );
        }

        [TestMethod]
        public void ChannelIndexer_LessEqNonParsedStringsComparisonStr() {
            // "t1" is not numeric, so text comparison with case ignored is expected. It equals
            // "T1" both ways and ranks below "T11", of which it is a prefix.
            Channel ch = new Channel( new string[] { "2", "t1", "10" } );
            Assert.IsTrue( ch[1] <= "T1" );
            Assert.IsTrue( "T1" <= ch[1] );
            Assert.IsTrue( ch[1] <= "T11" );
            Assert.IsFalse( "T11" <= ch[1] );
        }

        [TestMethod]
        public void ChannelIndexer_LessEqTwoIndexers() {
            // Elements from a double channel and a string channel are compared numerically:
            // "10.000" equals 10, lies above 9.9 and lies below 10.1.
            Channel ch1 = new Channel( new double[] { 9.9, 10, 10.1 } );
            Channel ch2 = new Channel( new string[] { "9.1", "10.000", "11.5" } );
            Assert.IsFalse( ch2[1] <= ch1[0] );
            Assert.IsTrue( ch1[0] <= ch2[1] );
            Assert.IsTrue( ch2[1] <= ch1[1] );
            Assert.IsTrue( ch1[1] <= ch2[1] );
            Assert.IsTrue( ch2[1] <= ch1[2] );
            Assert.IsFalse( ch1[2] <= ch2[1] );
        }

        [TestMethod]
        public void ChannelIndexer_LessEqResultAsChannel() {
            Channel ch1 = new Channel( new double[] { 9.9, 10, 10.1 } );
            Channel ch2 = new Channel( new string[] { "9.1", "10.000", "11.5" } );
            // The comparison yields a bool. The assertion expects true to compare equal to a
            // one-element channel holding true.
            bool ret = ch2[1] <= ch1[1];
            Channel res = new Channel( new bool[] { true } );
            Assert.AreEqual( ret, res );
            ret = ch1[1] <= ch2[1];
            Assert.AreEqual( ret, res );
        }

        [TestMethod]
        public void ChannelIndexer_LessEqBool() {
            // Bool elements compare against numbers as 0 or 1, so true <= 1.1 holds while true <=
            // 0.9 does not.
            Channel ch = new Channel( new bool[] { false, true, true } );
            Assert.IsTrue( ch[1] <= 1d );
            Assert.IsTrue( 1d <= ch[1] );
            Assert.IsTrue( ch[1] <= 1.1d );
            Assert.IsFalse( 1.1d <= ch[1] );
            Assert.IsFalse( ch[1] <= 0.9d );
            Assert.IsTrue( 0.9d <= ch[1] );
            Assert.IsTrue( ch[1] <= 1 );
            Assert.IsTrue( 1 <= ch[1] );
            Assert.IsTrue( ch[0] <= 0 );
            Assert.IsTrue( 0 <= ch[0] );
            // Between bools, false ranks below true: true <= false fails, and false <= true and
            // false <= false hold.
            Assert.IsTrue( ch[1] <= true );
            Assert.IsFalse( ch[1] <= false );
            Assert.IsTrue( ch[0] <= true );
            Assert.IsTrue( ch[0] <= false );
            // Any comparison with null, on either side, is false.
            Assert.IsFalse( ch[0] <= null );
            Assert.IsFalse( null <= ch[0] );
            // "1,000" and "1.000" parse to 1, matching true as 1.
            Assert.IsTrue( ch[1] <= "1,000" );
            Assert.IsTrue( "1.000" <= ch[1] );
            // Non-numeric text falls back to case-insensitive text order against the bool. "true"
            // is equal, "true123" ranks after it and "tru" ranks before it.
            Assert.IsTrue( ch[1] <= "true" );
            Assert.IsTrue( "True" <= ch[1] );
            Assert.IsTrue( ch[1] <= "true123" );
            Assert.IsFalse( "True123" <= ch[1] );
            Assert.IsFalse( ch[1] <= "tru" );
            Assert.IsTrue( "Tru" <= ch[1] );
        }

        [TestMethod]
        public void ChannelIndexer_LessEqInt() {
            // Int channel; ch[1] is 3 and ch[0] is 2.
            Channel ch = new Channel( new int[] { 2, 3, 4 } );
            Assert.IsTrue( ch[1] <= 3.0 );
            Assert.IsTrue( 3.0 <= ch[1] );
            Assert.IsTrue( ch[1] <= 3.1 );
            Assert.IsFalse( 3.1 <= ch[1] );
            Assert.IsFalse( ch[1] <= 2.9 );
            Assert.IsTrue( 2.9 <= ch[1] );
            Assert.IsTrue( ch[1] <= 3 );
            Assert.IsTrue( 3 <= ch[1] );
            Assert.IsTrue( ch[0] <= 4 );
            Assert.IsFalse( 4 <= ch[0] );
            Assert.IsFalse( ch[1] <= 2 );
            Assert.IsTrue( 2 <= ch[1] );
            // A null operand makes the comparison false on both sides.
            Assert.IsFalse( ch[0] <= null );
            Assert.IsFalse( null <= ch[0] );
            // "3,000" and "3.000" both parse to 3.
            Assert.IsTrue( ch[1] <= "3,000" );
            Assert.IsTrue( "3.000" <= ch[1] );
            // "3.0x" does not parse, so text order is used, and the element is expected to rank
            // before "3.0x".
            Assert.IsTrue( ch[1] <= "3.0x" );
            Assert.IsFalse( "3.0x" <= ch[1] );
        }

        [TestMethod]
        public void ChannelIndexer_LessEqDouble() {
            // Double channel; ch[1] is 3.1. Exact boundary values on both sides are tested.
            Channel ch = new Channel( new double[] { 2.1, 3.1, 4.1 } );
            Assert.IsTrue( ch[1] <= 3.1 );
            Assert.IsTrue( 3.1 <= ch[1] );
            Assert.IsTrue( ch[1] <= 3.11 );
            Assert.IsFalse( 3.11 <= ch[1] );
            Assert.IsFalse( ch[1] <= 3.09 );
            Assert.IsTrue( 3.09 <= ch[1] );
            Assert.IsFalse( ch[0] <= null );
            Assert.IsFalse( null <= ch[0] );
            // Trailing zeros and either decimal separator parse to the same number, so "3,1000"
            // equals 3.1.
            Assert.IsTrue( ch[1] <= "3,1000" );
            Assert.IsTrue( "3.1000" <= ch[1] );
            Assert.IsTrue( ch[1] <= "3,11" );
            Assert.IsFalse( "3.11" <= ch[1] );
            Assert.IsFalse( ch[1] <= "3.09" );
            Assert.IsTrue( "3,09" <= ch[1] );
            // "3a" does not parse, so text order applies and the element is expected to sort
            // before it.
            Assert.IsTrue( ch[1] <= "3a" );
            Assert.IsFalse( "3a" <= ch[1] );
        }
        #endregion ChannelIndexer Less Than Equal

        #region Channel Indexer Less Than
        /// <summary>
        /// The strict &lt; operator also returns false for an out-of-range index and for a channel
        /// built from null.
        /// </summary>
        [TestMethod]
        public void ChannelIndexer_LessThanNoSuchElementReturnsFalse() {
            Channel ch = new Channel( new string[] { "2", "5", "10" } );
            Assert.IsFalse( ch[5] < "2" );
            Channel empty = new Channel( (System.Array)null );
            Assert.IsFalse( empty[0] < "1" );
        }

        [TestMethod]
        public void ChannelIndexer_LessThanParsedStringsComparisonNum() {
            // Equal numbers (10 against "10.0" or "10,0") are not strictly less in either
            // direction.
            Channel ch1 = new Channel( new string[] { "2", "5", "10" } );
            Assert.IsFalse( ch1[2] < "10.0" );
            Assert.IsFalse( "10,0" < ch1[2] );

            Channel ch2 = new Channel( new string[] { "2", "5x", "10" } );
            Assert.IsFalse( ch2[2] < "10.0" );
            Assert.IsFalse( "10,0" < ch2[2] );

            Channel ch3 = new Channel( new string[] { "2.1", "5.x", "10.1" } );
            // 10.1 < 10.0 fails and 10.0 < 10.1 holds.
            Assert.IsFalse( ch3[2] < "10,0" );
            Assert.IsTrue( "10.0" < ch3[2] );

            Channel ch4 = new Channel( new string[] { "2,1", "5.1", "9,9" } );
            Assert.IsTrue( ch4[2] < "10.0" );
            Assert.IsFalse( "10,0" < ch4[2] );

            Channel ch5 = new Channel( new string[] { "2,1", "5.1", "0.9" } );
            // 0.9 < true (as 1) holds, and the reverse does not.
            Assert.IsTrue( ch5[2] < true );
            Assert.IsFalse( true < ch5[2] );
        }

        [TestMethod]
        public void ChannelIndexer_LessThanNonParsedStringsComparisonStr() {
            // Text equal apart from case is not strictly less either way. "t1" is still below
            // "T11".
            Channel ch = new Channel( new string[] { "2", "t1", "10" } );
            Assert.IsFalse( ch[1] < "T1" );
            Assert.IsFalse( "T1" < ch[1] );
            Assert.IsTrue( ch[1] < "T11" );
            Assert.IsFalse( "T11" < ch[1] );
        }

        [TestMethod]
        public void ChannelIndexer_LessThanTwoIndexers() {
            // 10 against "10.000" is equal, so < fails in both directions, while 9.9 < 10 and 10 <
            // 10.1 hold.
            Channel ch1 = new Channel( new double[] { 9.9, 10, 10.1 } );
            Channel ch2 = new Channel( new string[] { "9.1", "10.000", "11.5" } );
            Assert.IsFalse( ch2[1] < ch1[0] );
            Assert.IsTrue( ch1[0] < ch2[1] );
            Assert.IsFalse( ch2[1] < ch1[1] );
            Assert.IsFalse( ch1[1] < ch2[1] );
            Assert.IsTrue( ch2[1] < ch1[2] );
            Assert.IsFalse( ch1[2] < ch2[1] );
        }
        #endregion Channel Indexer Less Than
    }
}
