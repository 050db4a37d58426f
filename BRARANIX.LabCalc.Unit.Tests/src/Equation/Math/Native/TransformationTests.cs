/*
 * Unit tests pin down the behaviour of the DEFINE, RESIZE and SIZEOF vector helpers on Channel
 * values. Each test builds input channels, calls the helper, and compares the result with a
 * freshly built Channel or with null. Because the expected and actual Channels are separate
 * objects, every equality assertion depends on Channel equality comparing element type and values
 * rather than references. The test initializer sets up shared logger, unit and tracker providers
 * before every test.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.TestData.DataModel;
using BRARANIX.LabCalc.TestData.Transformation.UnitProvider;
using BRARANIX.LabCalc.Calculation.Tracker;
using BRARANIX.LabCalc.Environment.Logging;

namespace BRARANIX.LabCalc.Equation.Math.Native
{
    [TestClass]
    public class TransformationTests
    {
        /// <summary>
        /// Runs before each test, so every call into Transformation sees the same freshly
        /// configured logger, unit provider and calculation tracker.
        /// </summary>
        [TestInitialize]
        public void InitializeContext()
        {
            // The logger is set to null, and the unit provider gets an empty string argument.
            StubCoreInitializer.SetLogger( null );
            StubCoreInitializer.SetUnitProvider( new StubUnitProvider( string.Empty ) );
            // The tracker proxy gets the generic calculator application type, empty strings for
            // its text arguments, and debug-level logging.
            StubCoreInitializer.SetCalculationTrackerProvider( new ProxyCalculationTrackerClient( ApplicationType.CalculatorGeneric, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, LogLevel.Debug ) );
        }

        [TestMethod]
        public void DefineInputNegativeValueReturnNull()
        {
            // A negative requested length is expected to give no channel at all, not an empty one.
            const double customvectorlength = -10;
            Channel expectedresult = null;            
            Channel result = Transformation.DEFINE( customvectorlength );
            Assert.AreEqual( expectedresult, result );
        }

        #region vector 


        [TestMethod]
        public void DefineDfltValReturnsDblVector()
        {
            // With no fill value, DEFINE is expected to yield a double vector of zeros of the
            // requested length.
            Channel result = Transformation.DEFINE( 10.0 );
            Channel expectedresult = new Channel( new Vector<double>( new double[ 10 ] ) );
            Assert.AreEqual( expectedresult, result );

            // The length 10.3 is expected to give the same 10 elements, so fractional lengths are
            // reduced to a whole count.
            result = Transformation.DEFINE( 10.3 );
            Assert.AreEqual( expectedresult, result );

        }

        [TestMethod]
        public void DefineReturnsDblVector()
        {
            // With a numeric fill, every element takes that value; here 5 elements of 123.
            Channel result = Transformation.DEFINE( 5.0, 123 );

            double[] vectin = new double[] { 123, 123, 123, 123, 123 };
            var expectedresult = new Channel( new Vector<double>( (double[])vectin.Clone() ) );
            Assert.AreEqual( expectedresult, result );

            // A length of 4.56 gives 5 elements, so the count is rounded to nearest, not
            // truncated.
            result = Transformation.DEFINE( 4.56, 123.0 );
            Assert.AreEqual( expectedresult, result ); // round input value is used

        }

        [TestMethod]
        public void DefineReturnsStringVector()
        {
            // A string fill value produces a string vector instead of a double vector.
            Channel result = Transformation.DEFINE( 3, "abc" );

            string[] vectin = new string[] { "abc", "abc", "abc" };
            var expectedresult = new Channel( new Vector<string>( (string[])vectin.Clone() ) );
            Assert.AreEqual( expectedresult, result );

            // A length of 3.14 rounds to 3, matching the integer call above.
            result = Transformation.DEFINE( 3.14, "abc" );
            Assert.AreEqual( expectedresult, result ); // round input value is used
        }

        [TestMethod]
        public void DefineZeroOrNegSizeReturnsNull()
        {
            // A length of zero is treated like a negative length and yields null, for every DEFINE
            // overload.
            Channel result = Transformation.DEFINE( 0.0 );
            Assert.AreEqual( null, result );

            result = Transformation.DEFINE( -1.23, 43.2 );
            Assert.AreEqual( null, result );

            result = Transformation.DEFINE( -0.34, "s1" );
            Assert.AreEqual( null, result );
        }


        #endregion vector


        #region resize vector

        [TestMethod]
        public void ResizeNullInputChannelReturnsNull()
        {
            // A null channel gives null whether the fill is omitted, numeric or a string.
            var result = Transformation.RESIZE(null, 2.0);
            Channel expectedresult = null;
            Assert.AreEqual(result, expectedresult);

            result = Transformation.RESIZE(null, 2.0, 7.1);
            Assert.AreEqual(result, expectedresult);

            result = Transformation.RESIZE(null, 2.0, "x");
            Assert.AreEqual(result, expectedresult);
        }

        [TestMethod]
        public void ResizeNullInputVectorReturnsNull()
        {
            // The cast to System.Array chooses the constructor overload, giving a channel that
            // wraps no vector.
            Channel input = new Channel((System.Array)null);
            var result = Transformation.RESIZE(input, 3.0);
            Channel expectedresult = null;
            Assert.AreEqual(result, expectedresult);

            result = Transformation.RESIZE(input, 3.0, 4.3);
            Assert.AreEqual(result, expectedresult);

            result = Transformation.RESIZE(input, 3.0, "");
            Assert.AreEqual(result, expectedresult);
        }

        [TestMethod]
        public void ResizeToNegSizeDblVectorReturnsNull()
        {
            Channel input = new Channel(new Vector<double>(new double[] { 3.1, 4.5 }));
            var result = Transformation.RESIZE(input, -1.0);
            Channel expectedresult = null;
            Assert.AreEqual(result, expectedresult);

            // A length of -0.51 rounds to -1 and is rejected, unlike -0.49 in the zero-size tests,
            // which rounds to 0.
            result = Transformation.RESIZE(input, -0.51, 4.3);
            Assert.AreEqual(result, expectedresult);

            result = Transformation.RESIZE(input, -0.8, "");
            Assert.AreEqual(result, expectedresult);
        }

        [TestMethod]
        public void ResizeToNegSizeStringVectorReturnsNull()
        {
            Channel input = new Channel(new Vector<string>(new string[] { "3.1", "4.5" }));
            var result = Transformation.RESIZE(input, -1.0);
            Channel expectedresult = null;
            Assert.AreEqual(result, expectedresult);

            result = Transformation.RESIZE(input, -0.51, 4.3);
            Assert.AreEqual(result, expectedresult);

            result = Transformation.RESIZE(input, -0.8, "");
            Assert.AreEqual(result, expectedresult);
        }

        /// <summary>
        /// Resizing to length 0 is expected to give an empty vector of the same element type, not
        /// null, unlike DEFINE with length 0.
        /// </summary>
        [TestMethod]
        public void ResizeToZeroSizeDblVector()
        {
            Channel input = new Channel(new Vector<double>(new double[] { 3.1, 4.5, 2.0, 8.1 }));
            var result = Transformation.RESIZE(input, 0);
            Channel expectedresult = new Channel(new Vector<double>(new double[0]));
            Assert.AreEqual(result, expectedresult);

            // A length of 0.49 rounds to 0, so the fill value 4.3 is never used.
            result = Transformation.RESIZE(input, 0.49, 4.3);
            Assert.AreEqual(result, expectedresult);

            // A string fill turns the double vector into a string vector. Here the result is
            // empty, so it still equals the empty double-vector Channel built above.
            result = Transformation.RESIZE(input, -0.49, "");
            Assert.AreEqual(result, expectedresult);
        }

        [TestMethod]
        public void ResizeToZeroSizeStringVector()
        {
            Channel input = new Channel(new Vector<string>(new string[] { "sx1", "sfg2", "", " " }));
            var result = Transformation.RESIZE(input, 0);
            Channel expectedresult = new Channel(new Vector<string>(new string[0]));
            Assert.AreEqual(result, expectedresult);

            result = Transformation.RESIZE(input, 0.49, "");
            Assert.AreEqual(result, expectedresult);

            // A numeric fill on a string vector is expected to give null, even when no element
            // would need filling.
            result = Transformation.RESIZE(input, -0.49, 1.1);
            expectedresult = null;
            Assert.AreEqual(result, expectedresult);
        }

        [TestMethod]
        public void ResizeToSmallerSizeDblVector()
        {
            Channel input = new Channel(new Vector<double>(new double[] { 3.1, 4.5, 2.0, 8.1, 6.4}));
            var result = Transformation.RESIZE(input, 2.0);
            Channel expectedresult = new Channel(new Vector<double>(new double[] { 3.1, 4.5 }));
            Assert.AreEqual(result, expectedresult);

            // A length of 2.4 rounds to 2, and truncation keeps the first two elements.
            result = Transformation.RESIZE(input, 2.4, 1.1);
            Assert.AreEqual(result, expectedresult);

            // A string fill converts the kept doubles to text. The decimal separator depends on
            // the current culture, so either form is accepted.
            result = Transformation.RESIZE(input, 2.49, "x");
            Channel expectedresult1 = new Channel(new Vector<string>(new string[] { "3.1", "4.5" }));
            Channel expectedresult2 = new Channel(new Vector<string>(new string[] { "3,1", "4,5" }));
            // If result were null, this Equals call would throw and fail the test, not return
            // false.
            Assert.IsTrue(result.Equals(expectedresult1) || result.Equals(expectedresult2));
             
        }

        [TestMethod]
        public void ResizeToSmallerSizeStringVector()
        { 
            Channel input = new Channel(new Vector<string>(new string[] { "sx1", "sfg2", "", " " }));
            // A length of 2.49 rounds to 2, so the empty and blank strings at the end are dropped.
            var result = Transformation.RESIZE(input, 2.49);
            Channel expectedresult = new Channel(new Vector<string>(new string[] { "sx1", "sfg2" }));
            Assert.AreEqual(result, expectedresult);

            result = Transformation.RESIZE(input, 2.4, "x");
            Assert.AreEqual(result, expectedresult);

            // As in the zero-size case, a double fill on a string vector yields null, here for
            // truncation.
            result = Transformation.RESIZE(input, 2.49, 1.1);
            expectedresult = null;
            Assert.AreEqual(result, expectedresult);
        }


        [TestMethod]
        public void ResizeToSameSizeDblVector()
        {
            Channel input = new Channel(new Vector<double>(new double[] { 3.1, 4.5, 2.0, 8.1, 6.4 }));
            // A length of 4.73 rounds to 5, the current length, so the result is expected to equal
            // the input unchanged.
            var result = Transformation.RESIZE(input, 4.73);
            Channel expectedresult = input;
            Assert.AreEqual(result, expectedresult);

            result = Transformation.RESIZE(input, 5.06, 1.1);
            Assert.AreEqual(result, expectedresult);

            // The length 5.1 keeps all five values, but the string fill still converts them to
            // text. The whole number 2.0 becomes "2" with no decimal part.
            result = Transformation.RESIZE(input, 5.1, "x");
            Channel expectedresult1 = new Channel(new Vector<string>(new string[] { "3.1", "4.5", "2", "8.1", "6.4" }));
            Channel expectedresult2 = new Channel(new Vector<string>(new string[] { "3,1", "4,5", "2", "8,1", "6,4" }));
            Assert.IsTrue(result.Equals(expectedresult1) || result.Equals(expectedresult2));

        }

        [TestMethod]
        public void ResizeToSameSizeStringVector()
        {
            // The null element checks that null entries survive resizing unchanged.
            Channel input = new Channel(new Vector<string>(new string[] { "x1", "x34", "dfs", "fghj", "", null }));
            Assert.AreEqual(Transformation.RESIZE(input, 6.0), input);
            Assert.AreEqual(Transformation.RESIZE(input, 6.46, "fg"), input);
            // A numeric fill on a string vector yields null even when the length does not change.
            var result = Transformation.RESIZE(input, 6.1, 1.2);
            Channel expectedresult = null;
            Assert.AreEqual(result, expectedresult);

        }

        [TestMethod]
        public void ResizeToGreaterSizeDblVector()
        {
            Channel input = new Channel(new Vector<double>(new double[] { 3.1, 4.5, 2.0, 8.1, 6.4 }));
            // Growing without a fill pads with 0, so 5 values become 7 with two trailing zeros.
            var result = Transformation.RESIZE(input, 7.0);
            Channel expectedresult = new Channel(new Vector<double>(new double[] { 3.1, 4.5, 2.0, 8.1, 6.4, 0, 0 }));
            Assert.AreEqual(result, expectedresult);

            // A length of 6.67 rounds to 7, and both new slots take the fill 2.3.
            result = Transformation.RESIZE(input, 6.67, 2.3);
            expectedresult = new Channel(new Vector<double>(new double[] { 3.1, 4.5, 2.0, 8.1, 6.4, 2.3, 2.3 }));
            Assert.AreEqual(result, expectedresult);

            // Growing with a string fill converts existing doubles to culture-formatted text and
            // appends the fill string.
            result = Transformation.RESIZE(input, 7.4, "z");
            Channel expectedresult1 = new Channel(new Vector<string>(new string[] { "3.1", "4.5", "2", "8.1", "6.4", "z", "z" }));
            Channel expectedresult2 = new Channel(new Vector<string>(new string[] { "3,1", "4,5", "2", "8,1", "6,4", "z", "z" }));
            Assert.IsTrue(result.Equals(expectedresult1) || result.Equals(expectedresult2));

        }

        [TestMethod]
        public void ResizeToGreaterSizeStringVector()
        {
            Channel input = new Channel(new Vector<string>(new string[] { "x1", "x34", "dfs", "fghj", "", null }));
            var result = Transformation.RESIZE(input, 8);
            // The default padding for strings is the empty string, not null. The existing null at
            // index 5 stays null.
            Channel expectedresult = new Channel(new Vector<string>(new string[] { "x1", "x34", "dfs", "fghj", "", null, "", "" }));
            Assert.AreEqual(result, expectedresult);

            result = Transformation.RESIZE(input, 7.67, "qq");
            expectedresult = new Channel(new Vector<string>(new string[] { "x1", "x34", "dfs", "fghj", "", null, "qq", "qq" }));
            Assert.AreEqual(result, expectedresult);

            // A length of 8.4 rounds to 8, but the numeric fill on a string vector still gives
            // null.
            result = Transformation.RESIZE(input, 8.4, 7.5);
            expectedresult = null;
            Assert.AreEqual(result, expectedresult);

        }

        /// <summary>
        /// Integer vectors are not kept as integers: the result is a double vector, padded with 0
        /// by default.
        /// </summary>
        [TestMethod]
        public void ResizeInt()
        {
            Channel input = new Channel(new Vector<int>(new int[] { 2, 3, 4 }));
            var result = Transformation.RESIZE(input, 8);
            Channel expectedresult = new Channel(new Vector<double>(new double[] { 2, 3, 4, 0, 0, 0, 0, 0 }));
            Assert.AreEqual(result, expectedresult);

            // An integer fill value also ends up as a double element in the result.
            result = Transformation.RESIZE(input, 8, 5);
            expectedresult = new Channel(new Vector<double>(new double[] { 2, 3, 4, 5, 5, 5, 5, 5 }));
            Assert.AreEqual(result, expectedresult);

            // A fractional fill such as 4.8 is kept exactly, which confirms the result holds
            // doubles.
            result = Transformation.RESIZE(input, 8, 4.8);
            expectedresult = new Channel(new Vector<double>(new double[] { 2, 3, 4, 4.8, 4.8, 4.8, 4.8, 4.8 }));
            Assert.AreEqual(result, expectedresult);
        }

        /// <summary>
        /// Boolean vectors are converted to doubles: true becomes 1 and false becomes 0, before any
        /// padding.
        /// </summary>
        [TestMethod]
        public void ResizeBool()
        {
            Channel input = new Channel(new Vector<bool>(new bool[] { true, false, false, true }));
            var result = Transformation.RESIZE(input, 8);
            Channel expectedresult = new Channel(new Vector<double>(new double[] { 1, 0, 0, 1, 0, 0, 0, 0 }));
            Assert.AreEqual(result, expectedresult);

            // A negative fractional fill is appended as given after the converted booleans.
            result = Transformation.RESIZE(input, 8, -1.7);
            expectedresult = new Channel(new Vector<double>(new double[] { 1, 0, 0, 1, -1.7, -1.7, -1.7, -1.7 }));
            Assert.AreEqual(result, expectedresult);
        }

        #endregion resize vector

        #region size of vector

        /// <summary>
        /// SIZEOF returns 0, not null or an exception, for a null channel, a channel with no
        /// vector, and an empty vector.
        /// </summary>
        [TestMethod]
        public void SizeofNullInputChannelNullOrEmptyInputVectorReturnsZero()
        {
            Assert.AreEqual(Transformation.SIZEOF(null), 0);
            // The Array cast again selects the overload that builds a channel without a vector.
            Assert.AreEqual(Transformation.SIZEOF(new Channel((System.Array)null)), 0);
            Assert.AreEqual(Transformation.SIZEOF(new Channel(new Vector<string>(new string[0]))), 0);
        }

        [TestMethod]
        public void SizeofChannel()
        {
            Assert.AreEqual(Transformation.SIZEOF(new Channel(new Vector<double>(new double[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 0}))), 10);
            // Empty and null string entries count toward the size, so four entries give 4.
            Assert.AreEqual(Transformation.SIZEOF(new Channel(new Vector<string>(new string[] { "kwe", "", null, "ghj" }))), 4);
        }
        #endregion size of vector



    }


}
