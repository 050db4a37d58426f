/*
 * Unit tests in the partial ChannelTests class check the subtraction, multiplication and division
 * operators on single elements taken from a Channel by its indexer. Most tests build a Channel
 * from a bool, int, double or string array and pick one element. They combine it with a literal, a
 * nullable, a string or another indexed element, then compare the resulting IndexChannelValue with
 * a one-element Channel. Exact results go through Assert.AreEqual, while fractional, NaN or
 * infinite results are cast back to Channel and compared with Utilities.CompareDoubleVectors on
 * their Vector<double> with a tolerance. Together the tests fix the result element type for each
 * operand pairing, accept a point or a comma as decimal separator, and expect
 * default(IndexChannelValue) for an out-of-range index, a null array or a null nullable operand.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Assert = Microsoft.VisualStudio.TestTools.UnitTesting.Assert;
using BRARANIX.LabCalc.Equation.Math;
using BRARANIX.LabCalc.Equation.Library;
using BRARANIX.LabCalc.Calculation.Compiler;

namespace BRARANIX.LabCalc.TestData.DataModel
{
    /// <summary>
    /// Tests class for ChannelTests and is intended
    /// to contain all ChannelTests Unit Tests
    /// </summary>
    public partial class ChannelTests
    {

        #region Subtraction

        /// <summary>
        /// c[1] is true, which the expectations treat as 1. A double operand gives a double result,
        /// an int operand an int result and a bool operand a bool result. Each case runs twice with
        /// the operands swapped, because subtraction depends on order.
        /// </summary>
        [TestMethod]
        public void ChannelIndexer_SubtractionBool()
        {
            //Types: bool and ParsedString
            Channel c = new Channel(new bool[] { false, true, true });
            // 1 - 4.0 = -3, held as a double element.
            IndexChannelValue i = c[1] - 4.0;
            Channel expected = new Channel(new double[] { -3 });
            Assert.AreEqual(i, expected);

            // Swapped order: 4.0 - 1 = 3, the opposite sign of the case above.
            i = 4.0 - c[1];
            expected = new Channel(new double[] { 3 });
            Assert.AreEqual(i, expected);
            
            //Types: bool and int
            IndexChannelValue k = c[1] - 5;
            // An int operand keeps the result int: 1 - 5 = -4.
            Channel expectedK = new Channel(new int[] { -4 });
            Assert.AreEqual(k, expectedK);

            k = 5 - c[1];
            expectedK = new Channel(new int[] { 4 });
            Assert.AreEqual(k, expectedK);

            //Types: bool and bool
            IndexChannelValue kk = c[1] - true;
            // Bool minus bool stays bool: true - true is expected as false, matching 1 - 1 = 0.
            Channel expectedKK = new Channel(new bool[] { false });
            Assert.AreEqual(kk, expectedKK);

            kk = true - c[1];
            expectedKK = new Channel(new bool[] { false });
            Assert.AreEqual(kk, expectedKK);

            //Types: bool and null
            Assert.AreEqual(c[1] - (bool?)null, default(IndexChannelValue));
            // A null nullable yields default(IndexChannelValue) whether it is the right or the
            // left operand, as the previous assertion and this one show.
            Assert.AreEqual((bool?)null - c[1], default(IndexChannelValue));

            //Types: bool and string
            IndexChannelValue l = c[1] - "4.2";
            // "4.2" parses as a double, so 1 - 4.2 = -3.2. Binary rounding rules out exact
            // equality, so the result is cast to Channel and compared element-wise with tolerance
            // 1e-7.
            Channel expectedL = new Channel(new double[] { -3.2 });
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)expectedL.Vector, (Vector<double>)((Channel)l).Vector, 1e-7), true);

            // A comma also serves as decimal separator: "4,2" parses to 4.2, and 4.2 - 1 = 3.2.
            l = "4,2" - c[1];
            expectedL = new Channel(new double[] { 3.2 });
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)expectedL.Vector, (Vector<double>)((Channel)l).Vector, 1e-7), true);

            // "5.x" does not parse, so the result is a single NaN element instead of an exception.
            l = c[1] - "5.x";
            expectedL = new Channel(new double[] { double.NaN });
            // Tolerance 0 is passed for the NaN case; the assertion expects the helper to report
            // the NaN pair as a match.
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)expectedL.Vector, (Vector<double>)((Channel)l).Vector, 0), true);

            l = "5.x" - c[1];
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)expectedL.Vector, (Vector<double>)((Channel)l).Vector, 0), true);
        }

        /// <summary>
        /// c[1] is 3. Int with double gives double and int with int gives int. An int with a string
        /// holding a whole number also stays int, while a string that fails to parse gives NaN.
        /// </summary>
        [TestMethod]
        public void ChannelIndexer_SubtractionInt()
        {
            //Types: int and ParsedString
            Channel c = new Channel(new int[] { 2, 3, 4 });
            // 3 - 2.0 = 1, held as a double because of the double operand.
            IndexChannelValue i = c[1] - 2.0;
            Channel expected = new Channel(new double[] { 1 });
            Assert.AreEqual(i, expected);

            i = 2.0 - c[1];
            expected = new Channel(new double[] { -1 });
            Assert.AreEqual(i, expected);
            
            //Types: int and int
            IndexChannelValue k = c[1] - 5;
            Channel expectedK = new Channel(new int[] { -2 });
            Assert.AreEqual(k, expectedK);

            // Swapped order: 5 - 3 = 2.
            k = 5 - c[1];
            expectedK = new Channel(new int[] { 2 });
            Assert.AreEqual(k, expectedK);

            //Types: int and string
            IndexChannelValue kk = c[1] - "4";
            // "4" parses as a whole number, so the element stays int: 3 - 4 = -1, and 4 - 3 = 1 in
            // the other order.
            Channel expectedKK = new Channel(new int[] { -1 });
            Assert.AreEqual(kk, expectedKK);

            kk = "4" - c[1];
            expectedKK = new Channel(new int[] { 1 });
            Assert.AreEqual(kk, expectedKK);

            //Types: int and string [NaN check]
            IndexChannelValue l = c[1] - "4.x";
            // "4.x" fails to parse, so the difference is NaN in both operand orders.
            Channel expectedL = new Channel(new double[] { double.NaN });
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)expectedL.Vector, (Vector<double>)((Channel)l).Vector, 0), true);

            l = "4.x" - c[1];
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)expectedL.Vector, (Vector<double>)((Channel)l).Vector, 0), true);
        }

        /// <summary>
        /// c[1] is 3.0. Here the result is double for every operand type, including int and bool,
        /// so the double side decides the element type.
        /// </summary>
        [TestMethod]
        public void ChannelIndexer_SubtractionDouble()
        {
            //Types: double and ParsedString
            Channel c = new Channel(new double[] { 2, 3, 4 });
            IndexChannelValue i = c[1] - 2.0;
            Channel expected = new Channel(new double[] { 1 });
            Assert.AreEqual(i, expected);

            i = 2.0 - c[1];
            expected = new Channel(new double[] { -1 });
            Assert.AreEqual(i, expected);

            //Types: double and int
            IndexChannelValue k = c[1] - 2;
            Channel expectedK = new Channel(new double[] { 1 });
            Assert.AreEqual(k, expectedK);

            k = 2 - c[1];
            expectedK = new Channel(new double[] { -1 });
            Assert.AreEqual(k, expectedK);

            //Types: double and bool
            IndexChannelValue kk = c[1] - true;
            // true counts as 1: 3 - 1 = 2, and in the swapped order 1 - 3 = -2.
            Channel expectedKK = new Channel(new double[] { 2 });
            Assert.AreEqual(kk, expectedKK);

            kk = true - c[1];
            expectedKK = new Channel(new double[] { -2 });
            Assert.AreEqual(kk, expectedKK);

            //Types: double and null
            Assert.AreEqual(c[1] - (double?)null, default(IndexChannelValue));
            Assert.AreEqual((double?)null - c[1], default(IndexChannelValue));

            //Types: double and string
            IndexChannelValue l = c[1] - "2.1";
            // 3 - 2.1 = 0.9 within 1e-7, since 2.1 has no exact binary form.
            Channel expectedL = new Channel(new double[] { 0.9 });
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)expectedL.Vector, (Vector<double>)((Channel)l).Vector, 1e-7), true);

            // "2,1" with a comma parses to 2.1, so 2.1 - 3 = -0.9.
            l = "2,1" - c[1];
            expectedL = new Channel(new double[] { -0.9 });
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)expectedL.Vector, (Vector<double>)((Channel)l).Vector, 1e-7), true);

            // "2.x" fails to parse, so the result is NaN from either side.
            l = c[1] - "2.x";
            expectedL = new Channel(new double[] { double.NaN });
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)expectedL.Vector, (Vector<double>)((Channel)l).Vector, 0), true);

            l = "2.x" - c[1];
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)expectedL.Vector, (Vector<double>)((Channel)l).Vector, 0), true);
        }
        #endregion Subtraction

        #region Multiplication

        /// <summary>
        /// The product is default(IndexChannelValue) when the index lies beyond the three elements.
        /// It is also default when any index is read from a Channel built from a null array. In
        /// neither case is an exception expected.
        /// </summary>
        [TestMethod]
        public void ChannelIndexer_MultiplicationNoSuchElementReturnsNull()
        {
            //Types: ParsedString and null
            Channel c = new Channel(new string[] { "2", "5", "10" });
            IndexChannelValue i = c[5] * 4;

            Assert.AreEqual(i, default(IndexChannelValue)); // Index out of bounds.
            // The cast to System.Array picks the constructor overload for the null argument, which
            // a bare null could not do among several array overloads.
            Assert.AreEqual((new Channel((System.Array)null))[0] * 2, default(IndexChannelValue));  // Channel is null.
        }

        /// <summary>
        /// String elements that parse as numbers act as doubles: "10.1" * 4 = 40.4, compared within
        /// 1e-7.
        /// </summary>
        [TestMethod]
        public void ChannelIndexer_MultiplicationParsedStrings()
        {
            //Types: ParsedString and ParsedString
            Channel c = new Channel(new string[] { "2.1", "5.1", "10.1" });
            IndexChannelValue i = c[2] * 4;
            Channel expected = new Channel(new double[] { 40.4 });
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)expected.Vector, (Vector<double>)((Channel)i).Vector, 1e-7), true);

            //Types: ParsedString and ParsedString [unparsable arguement chcecking]
            c = new Channel(new string[] { "2.1", "5.x", "10,1" });
            // Index 2 holds "10,1", parsed with the comma to 10.1, so the product again equals the
            // 40.4 still held in expected; the unparsable "5.x" at index 1 is never read.
            i = c[2] * 4;
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)expected.Vector, (Vector<double>)((Channel)i).Vector, 1e-7), true);
            // Multiplying by false expects an int channel holding 0 rather than a double, while
            // multiplying by true leaves 10.1 as a double.
            i = c[2] * false;
            expected = new Channel(new int[] { 0 });
            Assert.AreEqual(i, expected);
            i = c[2] * true;
            expected = new Channel(new double[] { 10.1 });
            Assert.AreEqual(i, expected);
        }

        /// <summary>
        /// "5x" fails to parse, so it yields NaN whether multiplied by 4 on the right or by true on
        /// the left.
        /// </summary>
        [TestMethod]
        public void ChannelIndexer_MultiplicationNonParsedStringReturnsNaN()
        {
            //Types: ParsedString and ParsedString [NaN return checking]
            Channel c = new Channel(new string[] { "2", "5x", "10" });
            IndexChannelValue i = c[1] * 4;
            Channel expected = new Channel(new double[] { double.NaN });
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)expected.Vector, (Vector<double>)((Channel)i).Vector, 0), true);
            i = true * c[1];
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)expected.Vector, (Vector<double>)((Channel)i).Vector, 0), true);
        }

        /// <summary>
        /// No indexer is used here: the explicit conversion (Channel)12 builds a one-element int
        /// Channel equal to new Channel(new int[] { 12 }), for a literal and for a variable alike.
        /// </summary>
        [TestMethod]
        public void ChannelIndexer_MultiplicationTwoScalars()
        {
            //Types: ParsedString and ParsedString [scalars check]
            int i = 12;
            Channel c = (Channel)12;
            Channel expected = new Channel(new int[] { 12 });

            Assert.AreEqual(c, expected);
            Assert.AreEqual((Channel)i, expected);
        }

        /// <summary>
        /// Two indexed elements combine directly, one double and one parsed string: 8.4 * 9.1 =
        /// 76.44.
        /// </summary>
        [TestMethod]
        public void ChannelIndexer_MultiplicationTwoIndexers()
        {
            //Types: ParsedString and ParsedString [two indexers check]
            Channel c = new Channel(new double[] { 7.1, 8.4, 9.5 });
            Channel d = new Channel(new string[] { "9.1", "10.4", "11.5" });
            IndexChannelValue i = c[1] * d[0];
            Channel expected = new Channel(new double[] { 76.44 });
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)expected.Vector, (Vector<double>)((Channel)i).Vector, 1e-7), true);

            //Types: ParsedString and ParsedString [two unparsable indexers check]
            d = new Channel(new string[] { "9.2", "10.4", "11.5x" });
            // 8.4 * 9.2 = 77.28; the unparsable "11.5x" sits at index 2 and does not affect an
            // operation on index 0.
            i = c[1] * d[0];
            expected = new Channel(new double[] { 77.28 });
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)expected.Vector, (Vector<double>)((Channel)i).Vector, 1e-7), true);

            //Types: int and bool [two indexers check]
            c = new Channel(new int[] { 7, 18, 29 });
            d = new Channel(new bool[] { true, false, true });
            // Int times bool keeps int: 18 * true, i.e. 18 * 1, gives 18.
            i = c[1] * d[0];
            expected = new Channel(new int[] { 18 });
            Assert.AreEqual(i, expected);
        }

        /// <summary>
        /// c[1] is true. Bool with double gives double, with int gives int, with bool gives bool,
        /// and with a whole-number string gives int. Multiplication is checked in both orders
        /// against the same expected value.
        /// </summary>
        [TestMethod]
        public void ChannelIndexer_MultiplicationBool()
        {
            //Types: bool and ParsedString
            Channel c = new Channel(new bool[] { false, true, true });
            IndexChannelValue i = c[1] * 4.0;
            Channel expected = new Channel(new double[] { 4 });
            Assert.AreEqual(i, expected);

            i = 4.0 * c[1];
            Assert.AreEqual(i, expected);
            
            //Types: bool and int
            IndexChannelValue k = c[1] * 5;
            Channel expectedK = new Channel(new int[] { 5 });
            Assert.AreEqual(k, expectedK);

            k = 5 * c[1];
            Assert.AreEqual(k, expectedK);

            //Types: bool and bool
            IndexChannelValue kk = c[1] * true;
            // true * true is expected as true, matching 1 * 1 = 1.
            Channel expectedKK = new Channel(new bool[] { true });
            Assert.AreEqual(kk, expectedKK);

            kk = true * c[1];
            Assert.AreEqual(kk, expectedKK);            

            //Types: bool and null
            Assert.AreEqual(c[1] * (bool?)null, default(IndexChannelValue));
            // As with subtraction, a null nullable on either side gives
            // default(IndexChannelValue).
            Assert.AreEqual((bool?)null * c[1], default(IndexChannelValue));

            //Types: bool and string
            IndexChannelValue l = c[1] * "4";
            // "4" parses as a whole number, so true * "4" is int 4 in both orders.
            Channel expectedL = new Channel(new int[] { 4 });
            Assert.AreEqual(l, expectedL);

            l = "4" * c[1];
            Assert.AreEqual(l, expectedL);

            //NaN
            l = c[1] * "5.x";
            // "5.x" fails to parse, so the product is NaN from either side.
            expectedL = new Channel(new double[] { double.NaN });
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)expectedL.Vector, (Vector<double>)((Channel)l).Vector, 0), true);

            l = "5.x" * c[1];
            expectedL = new Channel(new double[] { double.NaN });
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)expectedL.Vector, (Vector<double>)((Channel)l).Vector, 0), true);
        }

        /// <summary>
        /// c[1] is 3. Products with double or with a decimal string are double, a product with int
        /// stays int, and an unparsable string gives NaN.
        /// </summary>
        [TestMethod]
        public void ChannelIndexer_MultiplicationInt()
        {
            //Types: int and ParsedString
            Channel c = new Channel(new int[] { 2, 3, 4 });
            IndexChannelValue i = c[1] * 2.0;
            Channel expected = new Channel(new double[] { 6 });
            Assert.AreEqual(i, expected);

            i = 2.0 * c[1];
            Assert.AreEqual(i, expected);
            
            //Types: int and int
            IndexChannelValue k = c[1] * 5;
            // 3 * 5 = 15, int in both orders.
            Channel expectedK = new Channel(new int[] { 15 });
            Assert.AreEqual(k, expectedK);

            k = 5 * c[1];
            Assert.AreEqual(k, expectedK);

            //Types: int and string
            IndexChannelValue l = c[1] * "4.1";
            // 3 * 4.1 = 12.3, checked within 1e-7.
            Channel expectedL = new Channel(new double[] { 12.3 });
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)expectedL.Vector, (Vector<double>)((Channel)l).Vector, 1e-7), true);

            // The same product with "4,1" on the left, using a comma as separator.
            l = "4,1" * c[1];
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)expectedL.Vector, (Vector<double>)((Channel)l).Vector, 1e-7), true);

            //Types: int and string [NaN check]
            l = c[1] * "4.x";
            expectedL = new Channel(new double[] { double.NaN });
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)expectedL.Vector, (Vector<double>)((Channel)l).Vector, 0), true);

            l = "4.x" * c[1];
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)expectedL.Vector, (Vector<double>)((Channel)l).Vector, 0), true);
        }

        /// <summary>
        /// c[1] is 3.0, and every product keeps a double element, including those with int and bool
        /// operands.
        /// </summary>
        [TestMethod]
        public void ChannelIndexer_MultiplicationDouble()
        {
            //Types: double and ParsedString
            Channel c = new Channel(new double[] { 2, 3, 4 });
            IndexChannelValue i = c[1] * 2.0;
            Channel expected = new Channel(new double[] { 6 });
            Assert.AreEqual(i, expected);

            i = 2.0 * c[1];
            Assert.AreEqual(i, expected);

            //Types: double and int
            IndexChannelValue k = c[1] * 2;
            Channel expectedK = new Channel(new double[] { 6 });
            Assert.AreEqual(k, expectedK);

            k = 2 * c[1];
            Assert.AreEqual(k, expectedK);

            //Types: double and bool
            IndexChannelValue kk = c[1] * true;
            // true counts as 1, so 3 * true = 3 as a double.
            Channel expectedKK = new Channel(new double[] { 3 });
            Assert.AreEqual(kk, expectedKK);

            kk = true * c[1];
            Assert.AreEqual(kk, expectedKK);

            //Types: double and null
            Assert.AreEqual(c[1] * (double?)null, default(IndexChannelValue));
            Assert.AreEqual((double?)null * c[1], default(IndexChannelValue));

            //Types: double and string
            IndexChannelValue l = c[1] * "2,1";
            // 3 * "2,1" = 6.3 with the comma separator, and "2.1" with a point gives the same on
            // the left side.
            Channel expectedL = new Channel(new double[] { 6.3 });
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)expectedL.Vector, (Vector<double>)((Channel)l).Vector, 1e-7), true);

            l = "2.1" * c[1];
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)expectedL.Vector, (Vector<double>)((Channel)l).Vector, 1e-7), true);

            //Types: double and string [NaN check]
            l = c[1] * "2.x";
            expectedL = new Channel(new double[] { double.NaN });
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)expectedL.Vector, (Vector<double>)((Channel)l).Vector, 0), true);

            // "2,x" also fails to parse even though it uses a comma, so the product is NaN.
            l = "2,x" * c[1];
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)expectedL.Vector, (Vector<double>)((Channel)l).Vector, 0), true);
        }
        #endregion Multiplication

        #region Division

        /// <summary>
        /// Division follows multiplication here: an index past the end or a Channel built from a
        /// null array gives default(IndexChannelValue).
        /// </summary>
        [TestMethod]
        public void ChannelIndexer_DivisionNoSuchElementReturnsNull()
        {
            //Types: ParsedString and null
            Channel c = new Channel(new string[] { "2", "5", "10" });
            IndexChannelValue i = c[5] / 4;

            Assert.AreEqual(i, default(IndexChannelValue)); // Index out of bounds.
            Assert.AreEqual((new Channel((System.Array)null))[0] / 2, default(IndexChannelValue));  // Channel is null.
        }

        [TestMethod]
        public void ChannelIndexer_DivisionParsedStrings()
        {
            // Comma and point separators may mix within one channel; index 2 is "10.1", and 10.1 /
            // 5 = 2.02.
            Channel c = new Channel(new string[] { "2,1", "5,1", "10.1" });
            IndexChannelValue i = c[2] / 5;
            Channel expected = new Channel(new double[] { 2.02 });
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)expected.Vector, (Vector<double>)((Channel)i).Vector, 1e-7), true);

            // Index 2 is now "10,1", so 10.1 / 5 = 2.02 again and expected is reused unchanged;
            // "5.x" at index 1 is never read.
            c = new Channel(new string[] { "2,1", "5.x", "10,1" });
            i = c[2] / 5;
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)expected.Vector, (Vector<double>)((Channel)i).Vector, 1e-7), true);

            // Dividing by false, i.e. by 0, expects positive infinity as a double rather than an
            // exception.
            i = c[2] / false;
            expected = new Channel(new double[] { double.PositiveInfinity});
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)expected.Vector, (Vector<double>)((Channel)i).Vector, 0), true);
            // Dividing by true, i.e. by 1, returns 10.1 unchanged as a double.
            i = c[2] / true;
            expected = new Channel(new double[] { 10.1 });
            Assert.AreEqual(i, expected);
        }

        /// <summary>
        /// "5x" fails to parse, so both "5x" / 4 and true / "5x" give NaN.
        /// </summary>
        [TestMethod]
        public void ChannelIndexer_DivisionNonParsedStringReturnsNaN()
        {
            //Types: ParsedString and ParsedString [NaN return checking]
            Channel c = new Channel(new string[] { "2", "5x", "10" });
            IndexChannelValue i = c[1] / 4;
            Channel expected = new Channel(new double[] { double.NaN });
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)expected.Vector, (Vector<double>)((Channel)i).Vector, 0), true);
            i = true / c[1];
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)expected.Vector, (Vector<double>)((Channel)i).Vector, 0), true);
        }

        /// <summary>
        /// (Channel)0 yields a one-element int channel and (Channel)0.75 a one-element double
        /// channel, so the conversion keeps the source numeric type.
        /// </summary>
        [TestMethod]
        public void ChannelIndexer_DivisionTwoScalars()
        {
            //Types: ParsedString and ParsedString [scalars check]
            int i = 0;
            Channel c = (Channel)0;
            Channel expected = new Channel(new int[] { 0 });

            Assert.AreEqual(c, expected);
            Assert.AreEqual((Channel)i, expected);

            double j = 0.75;
            c = (Channel)0.75;
            expected = new Channel(new double[] { 0.75 });

            Assert.AreEqual(c, expected);
            Assert.AreEqual((Channel)j, expected);
        }

        /// <summary>
        /// 8.4 / 9.1 is about 0.923076923; the expected literal's rounding sits well inside the
        /// 1e-7 tolerance.
        /// </summary>
        [TestMethod]
        public void ChannelIndexer_DivisionTwoIndexers()
        {
            //Types: ParsedString and ParsedString [two indexers check]
            Channel c = new Channel(new double[] { 7.1, 8.4, 9.5 });
            Channel d = new Channel(new string[] { "9.1", "10.4", "11.5" });
            IndexChannelValue i = c[1] / d[0];
            Channel expected = new Channel(new double[] { 0.92307692307 });
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)expected.Vector, (Vector<double>)((Channel)i).Vector, 1e-7), true);

            //Types: ParsedString and ParsedString [two unparsable indexers check]
            d = new Channel(new string[] { "9.2", "10.4", "11.5x" });
            // 8.4 / 9.2 is about 0.913043478; "11.5x" at index 2 is not used.
            i = c[1] / d[0];
            expected = new Channel(new double[] { 0.91304347826 });
            Assert.AreEqual(Utilities.CompareDoubleVectors((Vector<double>)expected.Vector, (Vector<double>)((Channel)i).Vector, 1e-7), true);

            //Types: int and bool [two indexers check]
            c = new Channel(new int[] { 7, 18, 29 });
            d = new Channel(new bool[] { true, false, true });
            // 18 / true stays int 18, whereas the string-by-bool division above returned a double.
            i = c[1] / d[0];
            expected = new Channel(new int[] { 18 });
            Assert.AreEqual(i, expected);
        }

    }

    #endregion Division
}
