/*
 * Unit tests fix the expected behaviour of the String channel functions LEFT, RIGHT, MID, LEN,
 * TRIM, TONUM, JOIN, UCASE, LCASE, ISMATCH and SPLIT. Each test builds input channels from
 * Vector<T> data, calls one function and compares the returned channel with an expected channel.
 * The same input ladder recurs: null, empty, and strings of one to eight characters, which shows
 * exactly where truncation starts. Double and bool channels show that non-string data is turned
 * into its text form first. Fractional counts and positions are expected to round to the nearest
 * whole number. When a count, position, replacement or separator comes as a vector, the expected
 * results show that only its first element matters, and a null or empty vector falls back to a
 * default.
 */
namespace BRARANIX.LabCalc.Equation.Math.Native
{
    #pragma warning disable 1591

    using BRARANIX.LabCalc.TestData.Transformation.UnitProvider;
    using BRARANIX.LabCalc.Calculation.Tracker;
    using BRARANIX.LabCalc.Environment;
    using BRARANIX.LabCalc.Environment.Logging;
    using BRARANIX.LabCalc.TestData.DataModel;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>
    /// MSTest discovers the class by this attribute and runs InitializeContext before each of its
    /// TestMethod cases, so every case starts from the same configured providers.
    /// </summary>
    [TestClass]
    public class StringNonBinTests
    {
        private const double Epsilon_06 = 1e-6;

        /// <summary>
        /// MSTest runs a TestInitialize method before every single test method, not once per class,
        /// so the three providers below are replaced before each case.
        /// </summary>
        [TestInitialize]
        public void InitializeContext()
        {
            // The logger is set to null, so tests run without a logger.
            StubCoreInitializer.SetLogger(null);
            StubCoreInitializer.SetUnitProvider(new StubUnitProvider(string.Empty));
            // The tracker proxy gets the generic calculator application type, empty strings for
            // all five of its text arguments and Info as log level; no test in this class reads
            // these values back.
            StubCoreInitializer.SetCalculationTrackerProvider(new ProxyCalculationTrackerClient(ApplicationType.CalculatorGeneric, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, LogLevel.Info));
        }

        /// <summary>
        /// Compares two double vectors element by element and returns true only if sizes match and
        /// every pair agrees. NaN, positive infinity and negative infinity match only a value of
        /// the same kind; finite values match when they differ by at most epsilon. The default
        /// epsilon of 0 demands exact equality. LEN and TONUM tests use this helper when their
        /// results hold NaN.
        /// </summary>
        public bool CompareDoubleVectors(Vector<double> res, Vector<double> expected, double epsilon = 0)
        {
            // Any null vector fails the comparison, even when both are null, and a size mismatch
            // fails before any element is read. Two empty vectors skip the loop and compare equal.
            if(res == null || expected == null || res.Size != expected.Size)
            {
                return false;
            }

            for(int i = 0; i < res.Size; ++i)
            {
                // The NaN branch is checked first, so a NaN against +infinity fails here rather
                // than reaching the infinity branches. Two NaNs fall through the inner test and
                // the loop moves on.
                if(double.IsNaN(res[i]) || double.IsNaN(expected[i]))
                {
                    if(!double.IsNaN(res[i]) || !double.IsNaN(expected[i]))
                    {
                        return false;
                    }
                }
                else if(double.IsPositiveInfinity(res[i]) || double.IsPositiveInfinity(expected[i]))
                {
                    // Reached only when neither value is NaN; +infinity on one side and any finite
                    // value or −infinity on the other returns false.
                    if(!double.IsPositiveInfinity(res[i]) || !double.IsPositiveInfinity(expected[i]))
                    {
                        return false;
                    }
                }
                else if(double.IsNegativeInfinity(res[i]) || double.IsNegativeInfinity(expected[i]))
                {
                    // Reached only when neither value is NaN or +infinity, so this decides pairs
                    // with −infinity on at least one side.
                    if(!double.IsNegativeInfinity(res[i]) || !double.IsNegativeInfinity(expected[i]))
                    {
                        return false;
                    }
                }
                else
                {
                    // Finite pair: with epsilon 1e-6, 1.0 against 1.0000005 differs by 5e-7 and
                    // passes, while 1.0 against 1.00001 differs by 1e-5 and fails. With epsilon 0
                    // only identical values pass.
                    if(System.Math.Abs(res[i] - expected[i]) > epsilon)
                    {
                        return false;
                    }
                }
            }

            // Every element passed its branch; empty vectors also end here.
            return true;
        }

        /// <summary>
        /// LEFT on a null channel is expected to return null, not throw and not return an empty
        /// channel.
        /// </summary>
        [TestMethod]
        public void LeftNullInputChannelReturnsNull()
        {
            Channel result = String.LEFT(null, 5);
            Channel expected = null;

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void LeftNullInputVectorReturnsNull()
        {
            // A channel wrapping a null array counts as no data: the result is null even though a
            // negative count such as −2 would otherwise yield a vector of nulls.
            Channel result = String.LEFT(new Channel((System.Array)null), -2);
            Channel expected = null;

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void LeftEmptyInputVectorReturnsEmptyOutputVector()
        {
            string[] vector = { };
            Vector<string> sampleDataVector = new Vector<string>(vector);

            // An empty string channel with count 0 must come back equal to the input channel; the
            // comparison uses the channel == operator.
            Channel result = String.LEFT(new Channel(sampleDataVector), 0);
            Channel expected = new Channel(sampleDataVector);

            Assert.AreEqual(true, result == expected);
        }

        [TestMethod]
        public void LeftNumCh3()
        {
            // Strings no longer than 3 pass whole ("ab" stays "ab"), longer ones keep their first
            // three characters ("abcdefgh" becomes "abc"), and null entries stay null.
            Channel result = String.LEFT(new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc", "abcd", "abcde", "abcdefg", "abcdefgh" })), 3);
            Channel expected = new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc", "abc", "abc", "abc", "abc" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void LeftNumCh5()
        {
            // The same rule on words: "acceptance" becomes "accep" and "rapturous" becomes
            // "raptu", while "man" is shorter than 5 and is kept as it is.
            Channel result = String.LEFT(new Channel(new Vector<string>(new[] { "acceptance", "man", "seeing", "often", "rapturous" })), 5);
            Assert.AreEqual(new Channel(new Vector<string>(new[] { "accep", "man", "seein", "often", "raptu" })), result);
        }

        [TestMethod]
        public void LeftNumCh0()
        {
            // Count 0 turns every non-null entry into an empty string, including "" itself, while
            // null entries stay null.
            Channel result = String.LEFT(new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc" })), 0);
            Channel expected = new Channel(new Vector<string>(new[] { null, "", "", "", "" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void LeftNumChNegReturnsVectorOfNulls()
        {
            // A negative count makes every entry null, even "" and "abc"; new string[5] holds five
            // nulls.
            Channel result = String.LEFT(new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc" })), -1);
            Channel expected = new Channel(new Vector<string>(new string[5]));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void LeftNumCh3dt2()
        {
            // A count of 3.2 gives exactly the same result as count 3.
            Channel result = String.LEFT(new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc", "abcd", "abcde", "abcdefg", "abcdefgh" })), 3.2);
            Channel expected = new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc", "abc", "abc", "abc", "abc" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void LeftNumCh3dt8()
        {
            // A count of 3.8 acts as 4, so "abcd" stays whole and "abcdefgh" becomes "abcd"; with
            // the 3.2 case this shows rounding to the nearest whole number, not truncation.
            Channel result = String.LEFT(new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc", "abcd", "abcde", "abcdefg", "abcdefgh" })), 3.8);
            Channel expected = new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc", "abcd", "abcd", "abcd", "abcd" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void LeftChannelNullVectorNumCh()
        {
            Channel vectorInput = new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc" }));
            // A count channel over a null array acts as count 0: the expected output keeps null as
            // null and turns every other entry into "".
            Channel numChVector = new Channel((System.Array)null);

            Channel result = String.LEFT(vectorInput, numChVector);
            Channel expected = new Channel(new Vector<string>(new[] { null, "", "", "", "" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void LeftChannelSizeZeroVectorNumCh()
        {
            Channel vectorInput = new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc" }));
            // A zero-length count vector is expected to behave exactly like the null count vector
            // above.
            Channel numChVector = new Channel(new Vector<double>(new double[0]));

            Channel result = String.LEFT(vectorInput, numChVector);
            Channel expected = new Channel(new Vector<string>(new[] { null, "", "", "", "" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void LeftChannelSizeOneVectorNumCh()
        {
            Channel vectorInput = new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc", "abcd", "abcde", "abcdefg", "abcdefgh" }));
            // The single count 4.8 rounds to 5, so "abcde" stays whole and both "abcdefg" and
            // "abcdefgh" become "abcde".
            Channel numChVector = new Channel(new Vector<double>(new[] { 4.8 }));

            Channel result = String.LEFT(vectorInput, numChVector);
            Channel expected = new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc", "abcd", "abcde", "abcde", "abcde" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void LeftChannelSizeThreeVectorNumCh()
        {
            Channel vectorInput = new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc", "abcd", "abcde", "abcdefg", "abcdefgh" }));
            // Only the first count, 0.6, takes effect; it rounds to 1, so every string of one or
            // more characters becomes "a" and the values 3.1 and 4.8 change nothing.
            Channel numChVector = new Channel(new Vector<double>(new[] { 0.6, 3.1, 4.8 }));

            Channel result = String.LEFT(vectorInput, numChVector);
            Channel expected = new Channel(new Vector<string>(new[] { null, "", "a", "a", "a", "a", "a", "a", "a" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void LeftInputChannelAsString()
        {
            // A plain string argument is treated as a one-element channel; the first five
            // characters of "sample_string" are "sampl".
            Channel result = String.LEFT("sample_string", 5);
            Channel expected = new Channel(new Vector<string>(new[] { "sampl" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void LeftInputChannelOfDbl()
        {
            // Doubles are turned into text before cutting: "12.4" gives "12." and "67.434" gives
            // "67.", while "8" and "48" are shorter than 3 and pass whole. The result holds
            // strings, and the expected text uses a period as decimal separator.
            Channel result = String.LEFT(new Channel(new Vector<double>(new[] { 12.4, 23.52, 67.434, 8, 48 })), 3);
            Channel expected = new Channel(new Vector<string>(new[] { "12.", "23.", "67.", "8", "48" }));

            Assert.AreEqual(expected, result);
        }

        [TestMethod]
        public void LeftInputChannelOfBool()
        {
            // Bools become "False" and "True", whose first three characters are "Fal" and "Tru".
            Channel result = String.LEFT(new Channel(new Vector<bool>(new[] { false, true, false })), 3);
            Channel expected = new Channel(new Vector<string>(new[] { "Fal", "Tru", "Fal" }));

            Assert.AreEqual(expected, result);
        }

        [TestMethod]
        public void RightNullInputChannelReturnsNull()
        {
            // RIGHT on a null channel is expected to return null.
            Channel result = String.RIGHT(null, 5);
            Channel expected = null;

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void RightNullInputVectorReturnsNull()
        {
            // A null array inside the channel gives null, even with the negative count −2.
            Channel result = String.RIGHT(new Channel((System.Array)null), -2);
            Channel expected = null;

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void RightEmptyInputVectorReturnsEmptyOutputVector()
        {
            Vector<string> sampleDataVector = new Vector<string>(new string[] { });

            // An empty string channel with count 0 must equal the input channel.
            Channel result = String.RIGHT(new Channel(sampleDataVector), 0);
            Channel expected = new Channel(sampleDataVector);

            Assert.AreEqual(result == expected, true);
        }

        [TestMethod]
        public void RightNumCh3()
        {
            // The last three characters are kept: "abcd" becomes "bcd" and "abcdefgh" becomes
            // "fgh"; strings of three or fewer characters pass whole and null stays null.
            Channel result = String.RIGHT(new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc", "abcd", "abcde", "abcdefg", "abcdefgh" })), 3);
            Channel expected = new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc", "bcd", "cde", "efg", "fgh" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void RightNumCh0()
        {
            // Count 0 turns each non-null entry into "" and leaves null as null.
            Channel result = String.RIGHT(new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc" })), 0);
            Channel expected = new Channel(new Vector<string>(new[] { null, "", "", "", "" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void RightNumChNegReturnsVectorOfNulls()
        {
            // A negative count makes all five entries null.
            Channel result = String.RIGHT(new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc" })), -1);
            Channel expected = new Channel(new Vector<string>(new string[5]));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void RightNumCh3dt2()
        {
            // A count of 3.2 rounds to 3 and matches the RightNumCh3 results.
            Channel result = String.RIGHT(new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc", "abcd", "abcde", "abcdefg", "abcdefgh" })), 3.2);
            Channel expected = new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc", "bcd", "cde", "efg", "fgh" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void RightNumCh3dt8()
        {
            // A count of 3.8 rounds to 4: "abcde" becomes "bcde" and "abcdefg" becomes "defg".
            Channel result = String.RIGHT(new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc", "abcd", "abcde", "abcdefg", "abcdefgh" })), 3.8);
            Channel expected = new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc", "abcd", "bcde", "defg", "efgh" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void RightChannelNullVectorNumCh()
        {
            Channel vectorInput = new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc" }));
            // A null count vector acts as count 0, as it does for LEFT.
            Channel numChVector = new Channel((System.Array)null);

            Channel result = String.RIGHT(vectorInput, numChVector);
            Channel expected = new Channel(new Vector<string>(new[] { null, "", "", "", "" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void RightChannelSizeZeroVectorNumCh()
        {
            Channel vectorInput = new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc" }));
            // A zero-length count vector gives the same result as a null one.
            Channel numChVector = new Channel(new Vector<double>(new double[0]));

            Channel result = String.RIGHT(vectorInput, numChVector);
            Channel expected = new Channel(new Vector<string>(new[] { null, "", "", "", "" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void RightChannelSizeOneVectorNumCh()
        {
            Channel vectorInput = new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc", "abcd", "abcde", "abcdefg", "abcdefgh" }));
            // The single count 4.8 rounds to 5: "abcdefg" becomes "cdefg" and "abcdefgh" becomes
            // "defgh", while "abcde" is kept whole.
            Channel numChVector = new Channel(new Vector<double>(new[] { 4.8 }));

            Channel result = String.RIGHT(vectorInput, numChVector);
            Channel expected = new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc", "abcd", "abcde", "cdefg", "defgh" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void RightChannelSizeThreeVectorNumCh()
        {
            Channel vectorInput = new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc", "abcd", "abcde", "abcdefg", "abcdefgh" }));
            // Only the first count, 1.6, is used and rounds to 2: "abc" becomes "bc" and
            // "abcdefgh" becomes "gh", while "a" is shorter and kept.
            Channel numChVector = new Channel(new Vector<double>(new[] { 1.6, 3.1, 4.8 }));

            Channel result = String.RIGHT(vectorInput, numChVector);
            Channel expected = new Channel(new Vector<string>(new[] { null, "", "a", "ab", "bc", "cd", "de", "fg", "gh" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void RightInputChannelAsString()
        {
            // The last five characters of "sample_string" are "tring".
            Channel result = String.RIGHT("sample_string", 5);
            Channel expected = new Channel(new Vector<string>(new[] { "tring" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void RightInputChannelOfDbl()
        {
            // Text of the doubles is cut from the right: "12.4" gives "2.4", "23.52" gives ".52"
            // and "67.434" gives "434".
            Channel result = String.RIGHT(new Channel(new Vector<double>(new[] { 12.4, 23.52, 67.434, 8, 48 })), 3);
            Channel expected = new Channel(new Vector<string>(new[] { "2.4", ".52", "434", "8", "48" }));

            Assert.AreEqual(expected, result);
        }

        [TestMethod]
        public void RightInputChannelOfBool()
        {
            // With count 4, "False" loses its first letter and becomes "alse", while "True" has
            // exactly four letters and stays whole.
            Channel result = String.RIGHT(new Channel(new Vector<bool>(new[] { false, true, false })), 4);
            Channel expected = new Channel(new Vector<string>(new[] { "alse", "True", "alse" }));

            Assert.AreEqual(expected, result);
        }

        [TestMethod]
        public void MidNumCharDfltNullInputChannelReturnsNull()
        {
            // MID with only a start position returns null for a null channel.
            Channel result = String.MID(null, 5);
            Channel expected = null;

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void MidNumCharDfltNullInputVectorReturnsNull()
        {
            // A null array gives null even though a start of −2 would otherwise produce nulls.
            Channel result = String.MID(new Channel((System.Array)null), -2);
            Channel expected = null;

            Assert.AreEqual(true, result == expected);
        }

        [TestMethod]
        public void MidNumCharDfltEmptyInputVectorReturnsEmptyOutputVector()
        {
            Vector<string> sampleDataVector = new Vector<string>(new string[] { });

            // An empty string channel with start 0 returns a channel equal to the input.
            Channel result = String.MID(new Channel(sampleDataVector), 0);
            Channel expected = new Channel(sampleDataVector);

            Assert.AreEqual(true, result == expected);
        }

        [TestMethod]
        public void MidNumCharDfltStartPos1()
        {
            // Start positions are 1-based; with no count MID returns the rest of the string, so
            // start 1 leaves every entry unchanged.
            Channel result = String.MID(new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc", "abcd", "abcde", "abcdefg", "abcdefgh" })), 1);
            Channel expected = new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc", "abcd", "abcde", "abcdefg", "abcdefgh" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void MidNumCharDfltStartPos2()
        {
            // Start 2 drops the first character: "ab" becomes "b", "abcdefgh" becomes "bcdefgh",
            // and "a" becomes "" because nothing is left after position 1.
            Channel result = String.MID(new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc", "abcd", "abcde", "abcdefg", "abcdefgh" })), 2);
            Channel expected = new Channel(new Vector<string>(new[] { null, "", "", "b", "bc", "bcd", "bcde", "bcdefg", "bcdefgh" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void MidNumCharDfltStartPos0OrNeg()
        {
            Channel vectorInput = new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc", "abcd", "abcde", "abcdefg", "abcdefgh" }));

            // A start of 0 makes all nine entries null, including ""; a start beyond the end gives
            // "" instead, so these two cases differ.
            Channel result = String.MID(vectorInput, 0);
            Channel expected = new Channel(new Vector<string>(new string[9]));

            Assert.AreEqual(result, expected);

            // A negative start gives the same nine nulls as start 0.
            result = String.MID(vectorInput, -1);
            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void MidNumCharDfltStartPos3dt2()
        {
            // Start 3.2 rounds to 3: "abc" becomes "c" and "abcdefgh" becomes "cdefgh", while "ab"
            // becomes "".
            Channel result = String.MID(new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc", "abcd", "abcde", "abcdefg", "abcdefgh" })), 3.2);
            Channel expected = new Channel(new Vector<string>(new[] { null, "", "", "", "c", "cd", "cde", "cdefg", "cdefgh" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void MidNumCharDfltStartPos3dt8()
        {
            // Start 3.8 rounds to 4: "abcd" becomes "d" and "abc" becomes "".
            Channel result = String.MID(new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc", "abcd", "abcde", "abcdefg", "abcdefgh" })), 3.8);
            Channel expected = new Channel(new Vector<string>(new[] { null, "", "", "", "", "d", "de", "defg", "defgh" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void MidNumCharDfltVectorStartPosNull()
        {
            Channel vectorInput = new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc" }));
            // A null start vector acts as start 1, so the output equals the input; for LEFT and
            // RIGHT a null count vector instead acts as 0.
            Channel startPos = new Channel((System.Array)null);

            Channel result = String.MID(vectorInput, startPos);
            Channel expected = new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void MidNumCharDfltVectorStartPosSizeZero()
        {
            Channel vectorInput = new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc" }));
            // A zero-length start vector also acts as start 1.
            Channel startPos = new Channel(new Vector<double>(new double[0]));

            Channel result = String.MID(vectorInput, startPos);
            Channel expected = new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void MidNumCharDfltVectorStartPosSizeOne()
        {
            Channel vectorInput = new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc", "abcd", "abcde", "abcdefg", "abcdefgh" }));
            // The single start 4.8 rounds to 5: "abcde" becomes "e" and "abcdefg" becomes "efg",
            // while "abcd" becomes "".
            Channel startPos = new Channel(new Vector<double>(new[] { 4.8 }));

            Channel result = String.MID(vectorInput, startPos);
            Channel expected = new Channel(new Vector<string>(new[] { null, "", "", "", "", "", "e", "efg", "efgh" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void MidNumCharDfltVectorStartPosSizeThree()
        {
            Channel vectorInput = new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc", "abcd", "abcde", "abcdefg", "abcdefgh" }));
            // Only the first start, 1.6, is used; it rounds to 2, giving the same output as
            // MidNumCharDfltStartPos2.
            Channel startPos = new Channel(new Vector<double>(new[] { 1.6, 3.1, 4.8 }));

            Channel result = String.MID(vectorInput, startPos);
            Channel expected = new Channel(new Vector<string>(new[] { null, "", "", "b", "bc", "bcd", "bcde", "bcdefg", "bcdefgh" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void MidNumCharDfltInputChannelAsString()
        {
            // From position 7 of "sample_string" (s=1, a=2, m=3, p=4, l=5, e=6, _=7) the rest is
            // "_string".
            Channel result = String.MID("sample_string", 7);
            Channel expected = new Channel(new Vector<string>(new[] { "_string" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void MidNumCharDfltInputChannelOfDbl()
        {
            // Start 2 applied to the doubles' text: "12.4" gives "2.4", "48" gives "8", and the
            // one-character "8" gives "".
            Channel result = String.MID(new Channel(new Vector<double>(new[] { 12.4, 23.52, 67.434, 8, 48 })), 2);
            Channel expected = new Channel(new Vector<string>(new[] { "2.4", "3.52", "7.434", "", "8" }));

            Assert.AreEqual(expected, result);
        }

        [TestMethod]
        public void MidNumCharDfltInputChannelOfBool()
        {
            // Start 1 keeps "False" and "True" whole.
            Channel result = String.MID(new Channel(new Vector<bool>(new[] { false, true, false })), 1);
            Channel expected = new Channel(new Vector<string>(new[] { "False", "True", "False" }));

            Assert.AreEqual(expected, result);
        }

        [TestMethod]
        public void MidNullInputChannelReturnsNull()
        {
            // MID with start and count returns null for a null channel.
            Channel result = String.MID(null, 5, 2);
            Channel expected = null;

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void MidNullInputVectorReturnsNull()
        {
            // A null array gives null even with start −2 and count 7.
            Channel result = String.MID(new Channel((System.Array)null), -2, 7);
            Channel expected = null;

            Assert.AreEqual(true, result == expected);
        }

        [TestMethod]
        public void MidEmptyInputVectorReturnsEmptyOutputVector()
        {
            Vector<string> sampleDataVector = new Vector<string>(new string[] { });

            // An empty string channel with start 0 and count 0 returns a channel equal to the
            // input.
            Channel result = String.MID(new Channel(sampleDataVector), 0, 0);
            Channel expected = new Channel(sampleDataVector);
            Assert.AreEqual(true, result == expected);
        }

        [TestMethod]
        public void MidStartPos1NumChar1()
        {
            // Start 1 with count 1 gives the first character, so every non-empty entry becomes
            // "a", "" stays "" and null stays null.
            Channel result = String.MID(new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc", "abcd", "abcde", "abcdefg", "abcdefgh" })), 1, 1);
            Channel expected = new Channel(new Vector<string>(new[] { null, "", "a", "a", "a", "a", "a", "a", "a" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void MidStartPos1NumChar0()
        {
            // Count 0 gives "" for every non-null entry.
            Channel result = String.MID(new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc", "abcd", "abcde", "abcdefg", "abcdefgh" })), 1, 0);
            Channel expected = new Channel(new Vector<string>(new[] { null, "", "", "", "", "", "", "", "" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void MidStartPos1NumCharNeg()
        {
            // A negative count makes all nine entries null even though start 1 is valid.
            Channel result = String.MID(new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc", "abcd", "abcde", "abcdefg", "abcdefgh" })), 1, -1);
            Channel expected = new Channel(new Vector<string>(new string[9]));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void MidStartPos3NumChar3()
        {
            // Start 3 with count 3: "abc" gives "c", "abcd" gives "cd", and "abcde" through
            // "abcdefgh" all give "cde"; strings shorter than 3 give "".
            Channel result = String.MID(new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc", "abcd", "abcde", "abcdefg", "abcdefgh" })), 3, 3);
            Channel expected = new Channel(new Vector<string>(new[] { null, "", "", "", "c", "cd", "cde", "cde", "cde" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void MidStartPos0OrNeg()
        {
            Channel vectorInput = new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc", "abcd", "abcde", "abcdefg", "abcdefgh" }));

            // A start of 0 makes every entry null although count 3 is valid.
            Channel result = String.MID(vectorInput, 0, 3);
            Channel expected = new Channel(new Vector<string>(new string[9]));

            Assert.AreEqual(result, expected);

            // A start of −1 gives the same nine nulls.
            result = String.MID(vectorInput, -1, 3);
            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void MidStartPos3dt2NumCh3dt8()
        {
            // Start 3.2 rounds to 3 and count 3.8 rounds to 4: "abcdefg" gives "cdef", while
            // "abcde" gives "cde" because only three characters remain.
            Channel result = String.MID(new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc", "abcd", "abcde", "abcdefg", "abcdefgh" })), 3.2, 3.8);
            Channel expected = new Channel(new Vector<string>(new[] { null, "", "", "", "c", "cd", "cde", "cdef", "cdef" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void MidStartPos3dt8NumChar1dt5()
        {
            // Start 3.8 rounds to 4 and count 1.501 rounds to 2: "abcde" gives "de", "abcd" gives
            // "d", and "abc" gives "".
            Channel result = String.MID(new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc", "abcd", "abcde", "abcdefg", "abcdefgh" })), 3.8, 1.501);
            Channel expected = new Channel(new Vector<string>(new[] { null, "", "", "", "", "d", "de", "de", "de" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void MidVectorNumChNull()
        {
            Channel vectorInput = new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc" }));
            // A null count vector acts as count 0 with start 2, so every non-null entry becomes
            // "".
            Channel numChVector = new Channel((System.Array)null);

            Channel result = String.MID(vectorInput, 2, numChVector);
            Channel expected = new Channel(new Vector<string>(new[] { null, "", "", "", "" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void MidVectorNumChSizeZero()
        {
            Channel vectorInput = new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc" }));
            // A zero-length count vector also acts as count 0; start 5 then makes no difference to
            // the "" results.
            Channel numChVector = new Channel(new Vector<double>(new double[0]));

            Channel result = String.MID(vectorInput, 5, numChVector);
            Channel expected = new Channel(new Vector<string>(new[] { null, "", "", "", "" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void MidVectorNumChSizeOne()
        {
            // Start 3.4 rounds to 3 and the count 4.8 rounds to 5: "abcdefg" and "abcdefghij" both
            // give "cdefg", and "abcd" gives "cd".
            Channel vectorInput = new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc", "abcd", "abcde", "abcdefg", "abcdefghij" }));
            Channel numChVector = new Channel(new Vector<double>(new[] { 4.8 }));

            Channel result = String.MID(vectorInput, 3.4, numChVector);
            Channel expected = new Channel(new Vector<string>(new[] { null, "", "", "", "c", "cd", "cde", "cdefg", "cdefg" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void MidVectorNumChSizeTwo()
        {
            Channel vectorInput = new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc", "abcd", "abcde", "abcdefg", "abcdefgh" }));
            // Start 5.4 rounds to 5 and only the first count, 1.6, is used, rounding to 2:
            // "abcdefg" gives "ef" and "abcde" gives "e".
            Channel numChVector = new Channel(new Vector<double>(new[] { 1.6, 3.1 }));

            Channel result = String.MID(vectorInput, 5.4, numChVector);
            Channel expected = new Channel(new Vector<string>(new[] { null, "", "", "", "", "", "e", "ef", "ef" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void MidVectorStartPosVectorNumChSizeOne()
        {
            Channel vectorInput = new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc", "abcd", "abcde", "abcdefg", "abcdefgh" }));
            // Start 4.2 rounds to 4 and count 2.6 rounds to 3: "abcdefg" gives "def" and "abcd"
            // gives "d".
            Channel startPos = new Channel(new Vector<double>(new[] { 4.2 }));
            Channel numChVector = new Channel(new Vector<double>(new[] { 2.6 }));

            Channel result = String.MID(vectorInput, startPos, numChVector);
            Channel expected = new Channel(new Vector<string>(new[] { null, "", "", "", "", "d", "de", "def", "def" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void MidVectorStartPosVectorNumChSizeGr1()
        {
            Channel vectorInput = new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc", "abcd", "abcde", "abcdefg", "abcdefgh", "abcdefghi", "abcdefghij" }));
            // Only the first start, 5.4, and the first count, 3.6, apply; they round to 5 and 4,
            // so "abcdefgh" through "abcdefghij" all give "efgh" and "abcdefg" gives "efg".
            Channel startPos = new Channel(new Vector<double>(new[] { 5.4, 6.0, 5.0, 9.0 }));
            Channel numChVector = new Channel(new Vector<double>(new[] { 3.6, 3.1 }));

            Channel result = String.MID(vectorInput, startPos, numChVector);
            Channel expected = new Channel(new Vector<string>(new[] { null, "", "", "", "", "", "e", "efg", "efgh", "efgh", "efgh" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void MidInputChannelAsString()
        {
            // Position 3 of "sample_string" is 'm'; five characters from there are "mple_".
            Channel result = String.MID("sample_string", 3, 5);
            Channel expected = new Channel(new Vector<string>(new[] { "mple_" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void MidInputChannelOfDbl()
        {
            // Start 2 with count 2 on the doubles' text: "12.4" gives "2.", "48" gives "8", and
            // "8" gives "".
            Channel result = String.MID(new Channel(new Vector<double>(new[] { 12.4, 23.52, 67.434, 8, 48 })), 2, 2);
            Channel expected = new Channel(new Vector<string>(new[] { "2.", "3.", "7.", "", "8" }));

            Assert.AreEqual(expected, result);
        }

        [TestMethod]
        public void MidInputChannelOfBool()
        {
            // Start 1 with count 1 on bools gives the initials "F" and "T".
            Channel result = String.MID(new Channel(new Vector<bool>(new[] { false, true, false })), 1, 1);
            Channel expected = new Channel(new Vector<string>(new[] { "F", "T", "F" }));
            Assert.AreEqual(expected, result);
        }

        [TestMethod]
        public void LenNullInputChannelReturnsNull()
        {
            // LEN of a null channel is expected to be null.
            Channel result = String.LEN(null);
            Channel expected = null;

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void LenNullInputVectorReturnsNull()
        {
            // A null array inside the channel also gives null.
            Channel result = String.LEN(new Channel((System.Array)null));
            Channel expected = null;

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void LenEmptyInputVectorReturnsEmptyOutputVector()
        {
            string[] vector = { };
            Vector<string> sampleDataVector = new Vector<string>(vector);

            // An empty string channel returns a channel equal to the input.
            Channel result = String.LEN(new Channel(sampleDataVector));
            Channel expected = new Channel(sampleDataVector);

            Assert.AreEqual(true, result == expected);
        }

        [TestMethod]
        public void LenReturnsDoubleVector()
        {
            // A null entry has length NaN, and every other entry its character count, with
            // "abcdefg" giving 7.
            Channel result = String.LEN(new Channel(new Vector<string>(new[] { null, "", "a", "ab", "abc", "abcd", "abcde", "abcdefg", "abcdefgh" })));
            Vector<double> expectedResultVector = new Vector<double>(new[] { double.NaN, 0, 1, 2, 3, 4, 5, 7, 8 });
            Channel expected = new Channel(expectedResultVector);
            // The cast requires the result channel to hold a Vector<double>.
            Vector<double> resultVector = (Vector<double>)result.Vector;
            // The helper with epsilon 0 needs exact lengths and accepts the NaN for the null
            // entry, which the helper matches only against NaN.
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedResultVector), true);
        }

        [TestMethod]
        public void LenReturnsDoubleVectorSize5()
        {
            Channel vectorInput = new Channel(new Vector<string>(new[] { "acceptance", "man", "seeing", "often", "rapturous" }));
            // Expected lengths are given as an int vector: "acceptance" has 10 characters, "man"
            // 3, "seeing" 6, "often" 5, "rapturous" 9.
            Channel expected = new Channel(new Vector<int>(new[] { 10, 3, 6, 5, 9 }));
            Channel result = String.LEN(vectorInput);
            Assert.AreEqual(expected, result);
        }

        [TestMethod]
        public void LenInputChannelAsString()
        {
            // "sample_string" has 13 characters, returned as the double 13.0 in a one-element
            // vector.
            Channel result = String.LEN("sample_string");
            Channel expected = new Channel(new Vector<double>(new[] { 13.0 }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void LenInputChannelOfDbl()
        {
            // Lengths come from the doubles' text: "12.4" has 4 characters, "23.52" 5, "67.434" 6,
            // "8" 1 and "48" 2.
            Channel result = String.LEN(new Channel(new Vector<double>(new[] { 12.4, 23.52, 67.434, 8, 48 })));
            Assert.AreEqual(new Channel(new Vector<double>(new double[] { 4, 5, 6, 1, 2 })), result);
        }

        [TestMethod]
        public void LenInputChannelOfBool()
        {
            // "True" has 4 characters and "False" 5.
            Channel result = String.LEN(new Channel(new Vector<bool>(new[] { true, true, false, true, true, false, false })));
            Assert.AreEqual(new Channel(new Vector<double>(new double[] { 4, 4, 5, 4, 4, 5, 5 })), result);
        }

        [TestMethod]
        public void TrimNullInputChannelReturnsNull()
        {
            // TRIM of a null channel is expected to be null.
            Channel result = String.TRIM(null);
            Channel expected = null;

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void TrimNullInputVectorReturnsNull()
        {
            // A null array inside the channel also gives null.
            Channel result = String.TRIM(new Channel((System.Array)null));
            Channel expected = null;

            Assert.AreEqual(true, result == expected);
        }

        [TestMethod]
        public void TrimEmptyInputVectorReturnsEmptyOutputVector()
        {
            string[] vector = { };
            Vector<string> sampleDataVector = new Vector<string>(vector);

            // An empty string channel returns a channel equal to the input.
            Channel result = String.TRIM(new Channel(sampleDataVector));
            Channel expected = new Channel(sampleDataVector);

            Assert.AreEqual(true, result == expected);
        }

        [TestMethod]
        public void TrimReturnsStringVector()
        {
            // Only space characters are trimmed: tabs and newlines stay, and they shield spaces
            // behind them. "  trimmed_from_left    \n" loses only its leading spaces, "\t
            // trimmed_from_right   " only its trailing ones, and "\n   not trimmed \t" is
            // unchanged. Null stays null.
            Channel result = String.TRIM(new Channel(new Vector<string>(new[] { null, "", "a", "ab", " ab", "  ab", "         ab     ", "  trimmed_from_left    \n", "\t    trimmed_from_right   ", "\n   not trimmed \t" })));
            Channel expected = new Channel(new Vector<string>(new[] { null, "", "a", "ab", "ab", "ab", "ab", "trimmed_from_left    \n", "\t    trimmed_from_right", "\n   not trimmed \t" }));

            Assert.AreEqual(true, result == expected);
        }

        [TestMethod]
        public void TrimInputChannelAsString()
        {
            // Spaces on both sides of a plain string input are removed.
            Channel result = String.TRIM("     sample_input    ");
            Channel expected = new Channel(new Vector<string>(new[] { "sample_input" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void ToNumDfltReplNullInputChannelReturnsNull()
        {
            // TONUM with replacement 0 returns null for a null channel.
            Channel result = String.TONUM(null, 0);
            Channel expected = null;

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void ToNumDfltReplNullInputVectorReturnsNull()
        {
            // A null array inside the channel also gives null.
            Channel result = String.TONUM(new Channel((System.Array)null), 0);
            Channel expected = null;

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void ToNumDfltReplEmptyInputVectorReturnsEmptyOutputVector()
        {
            Vector<string> sampleDataVector = new Vector<string>(new string[] { });

            // An empty string channel returns a channel equal to the input.
            Channel result = String.TONUM(new Channel(sampleDataVector), 0);
            Channel expected = new Channel(sampleDataVector);

            Assert.AreEqual(result == expected, true);
        }

        [TestMethod]
        public void ToNumDfltReplReturnsDblVector()
        {
            // Text that does not parse (null, "", "true") takes the replacement 0. Both '.' and
            // ',' are accepted as decimal point, so "0,018" gives 0.018 and "1,25E+5" gives
            // 125000; exponents are read, and spaces around "     7.44    ", "8,55  " and "   6"
            // are ignored.
            Channel result = String.TONUM(new Channel(new Vector<string>(new[] { null, "", "true", "0.017", "0,018", "1.24E+5", "1,25E+5", "     7.44    ", "8,55  ", "   6" })), 0);
            Channel expected = new Channel(new Vector<double>(new[] { 0, 0, 0, 0.017, 0.018, 124000, 125000, 7.44, 8.55, 6 }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void ToNumDfltReplReturnsDblVectorSize5()
        {
            // The input strings are produced by ToString in the current culture, so TONUM has to
            // read back whatever decimal separator that culture writes, such as 15.6 and −98.3.
            Channel vectorInput = new Channel(new Vector<string>(new[] { 15.6.ToString(), 12.ToString(), 0.ToString(), (-98.3).ToString(), 0.002.ToString() }));
            Channel expected = new Channel(new Vector<double>(new[] { 15.6, 12, 0, -98.3, 0.002 }));

            Channel result = String.TONUM(vectorInput, 0);
            Assert.AreEqual(expected, result);
        }

        [TestMethod]
        public void ToNumDfltReplInputChannelAsStringValid()
        {
            // Trailing spaces do not stop "27.5   " from parsing.
            Channel result = String.TONUM("27.5   ", 0);
            Channel expected = new Channel(new Vector<double>(new[] { 27.5 }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void ToNumDfltReplInputChannelAsStringInvalid()
        {
            // Unparsable text gives the replacement 0; new double[1] holds one zero.
            Channel result = String.TONUM("fcgjkl", 0);
            Channel expected = new Channel(new Vector<double>(new double[1]));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void ToNumNullInputChannelReturnsNull()
        {
            // A null channel gives null; the replacement 0.7 is never used.
            Channel result = String.TONUM(null, 0.7);
            Channel expected = null;

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void ToNumNullInputVectorReturnsNull()
        {
            // A null array also gives null whatever the replacement.
            Channel result = String.TONUM(new Channel((System.Array)null), -200.34);
            Channel expected = null;

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void ToNumEmptyInputVectorReturnsEmptyOutputVector()
        {
            Vector<string> sampleDataVector = new Vector<string>(new string[] { });

            // An empty string channel with replacement 0.2 returns a channel equal to the input.
            Channel result = String.TONUM(new Channel(sampleDataVector), 0.2);
            Channel expected = new Channel(sampleDataVector);

            Assert.AreEqual(result == expected, true);
        }

        [TestMethod]
        public void ToNumReturnsDblVector()
        {
            // With NaN as replacement, null, "" and "true" become NaN while the numeric entries
            // parse as in the replacement-0 test.
            Channel result = String.TONUM(new Channel(new Vector<string>(new[] { null, "", "true", "0.017", "0,018", "1.24E+5", "1,25E+5", "     7.44    ", "8,55  ", "   6" })), double.NaN);
            Vector<double> expectedResultVector = new Vector<double>(new[] { double.NaN, double.NaN, double.NaN, 0.017, 0.018, 124000, 125000, 7.44, 8.55, 6 });
            Channel expected = new Channel(expectedResultVector);
            Vector<double> resultVector = (Vector<double>)result.Vector;
            // The helper is used so that the three NaN entries can be matched exactly.
            Assert.AreEqual(CompareDoubleVectors(resultVector, expectedResultVector), true);
        }

        [TestMethod]
        public void ToNumReturnsDblVectorSize5()
        {
            // "zero" is not numeric and becomes the replacement 9; the first entry is 9.0 as text
            // and parses to 9 as well, so it matches either way.
            Channel vectorInput = new Channel(new Vector<string>(new[] { 9.0.ToString(), "12", "zero", (-98.3).ToString(), 0.002.ToString() }));
            Channel expected = new Channel(new Vector<double>(new[] { 9, 12, 9, -98.3, 0.002 }));

            Channel result = String.TONUM(vectorInput, 9.0);
            Assert.AreEqual(expected, result);
        }

        [TestMethod]
        public void ToNumVectorReplNull()
        {
            Channel vectorInput = new Channel(new Vector<string>(new[] { null, "", "true", "0.017", "0,018", "1.24E+5", "1,25E+5", "     7.44    ", "8,55  ", "   6" }));
            // A null replacement vector acts as replacement 0: null, "" and "true" become 0.
            Channel numChVector = new Channel((System.Array)null);

            Channel result = String.TONUM(vectorInput, numChVector);
            Channel expected = new Channel(new Vector<double>(new[] { 0, 0, 0, 0.017, 0.018, 124000, 125000, 7.44, 8.55, 6 }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void ToNumVectorReplSizeZero()
        {
            Channel vectorInput = new Channel(new Vector<string>(new[] { null, "", "true", "0.017", "0,018", "1.24E+5", "1,25E+5", "     7.44    ", "8,55  ", "   6" }));
            // A zero-length replacement vector also acts as replacement 0.
            Channel numChVector = new Channel(new Vector<double>(new double[0]));

            Channel result = String.TONUM(vectorInput, numChVector);
            Channel expected = new Channel(new Vector<double>(new[] { 0, 0, 0, 0.017, 0.018, 124000, 125000, 7.44, 8.55, 6 }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void ToNumVectorReplSizeOne()
        {
            Channel vectorInput = new Channel(new Vector<string>(new[] { null, "", "true", "0.017", "0,018", "1.24E+5", "1,25E+5", "     7.44    ", "8,55  ", "   6" }));
            // A single replacement value, 2.111, fills all three unparsable entries.
            Channel numChVector = new Channel(new Vector<double>(new[] { 2.111 }));

            Channel result = String.TONUM(vectorInput, numChVector);
            Channel expected = new Channel(new Vector<double>(new[] { 2.111, 2.111, 2.111, 0.017, 0.018, 124000, 125000, 7.44, 8.55, 6 }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void ToNumVectorReplSizeFour()
        {
            Channel vectorInput = new Channel(new Vector<string>(new[] { null, "", "true", "0.017", "0,018", "1.24E+5", "1,25E+5", "     7.44    ", "8,55  ", "   6" }));
            // Only the first replacement, −0.444, is used for all three failing entries, although
            // the failures sit at positions 0 to 2 where 2.111 and 3.14 also stand.
            Channel numChVector = new Channel(new Vector<double>(new[] { -0.444, 2.111, 3.14, 1.97 }));

            Channel result = String.TONUM(vectorInput, numChVector);
            Channel expected = new Channel(new Vector<double>(new[] { -0.444, -0.444, -0.444, 0.017, 0.018, 124000, 125000, 7.44, 8.55, 6 }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void ToNumInputChannelAsStringValid()
        {
            // The replacement −9999 is not used because "27.5   " parses.
            Channel result = String.TONUM("27.5   ", -9999);
            Channel expected = new Channel(new Vector<double>(new[] { 27.5 }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void ToNumInputChannelAsStringInvalid()
        {
            // "fcgjkl" does not parse and becomes the replacement −9999.
            Channel result = String.TONUM("fcgjkl", -9999);
            Channel expected = new Channel(new Vector<double>(new double[] { -9999 }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void ToNumInputChannelOfDbl()
        {
            // A double channel is expected to come back with the same values; replacement 0 never
            // appears.
            Channel result = String.TONUM(new Channel(new Vector<double>(new[] { 12.4, 23.52, 67.434, 8, 48 })), 0);
            Assert.AreEqual(new Channel(new Vector<double>(new[] { 12.4, 23.52, 67.434, 8, 48 })), result);
        }

        [TestMethod]
        public void ToNumInputChannelOfBool()
        {
            // Bools do not parse as numbers, so each of the three entries becomes the replacement
            // 0.111.
            Channel result = String.TONUM(new Channel(new Vector<bool>(new[] { true, true, false })), 0.111);
            Assert.AreEqual(new Channel(new Vector<double>(new[] { 0.111, 0.111, 0.111 })), result);
        }

        [TestMethod]
        public void JoinNullInputChannel1ReturnsNull()
        {
            Channel channel1 = null;
            Channel channel2 = new Channel(new Vector<string>(new[] { "s2" }));

            // JOIN returns null when the first channel is null.
            Channel result = String.JOIN(channel1, channel2);
            Channel expected = null;

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void JoinNullInputChannel2ReturnsNull()
        {
            Channel channel1 = new Channel(new Vector<string>(new[] { "s1" }));
            Channel channel2 = null;

            // A null second channel also gives null; an empty second vector instead passes the
            // first channel through.
            Channel result = String.JOIN(channel1, channel2);
            Channel expected = null;

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void JoinNullInputVector1ReturnsNull()
        {
            Channel channel1 = new Channel((System.Array)null);
            Channel channel2 = new Channel(new Vector<string>(new[] { "s2" }));

            // A null array in the first channel gives null.
            Channel result = String.JOIN(channel1, channel2);
            Channel expected = null;

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void JoinNullInputVector2ReturnsNullVector()
        {
            Channel channel1 = new Channel(new Vector<string>(new[] { "s1" }));
            Channel channel2 = new Channel((System.Array)null);

            // A null array in the second channel gives null as well.
            Channel result = String.JOIN(channel1, channel2);
            Channel expected = null;

            Assert.AreEqual(result == expected, true);
        }

        [TestMethod]
        public void JoinEmptyInputVectorsReturnsEmptyOutputVector()
        {
            Vector<string> sampleDataVector = new Vector<string>(new string[] { });

            Channel channel1 = new Channel(sampleDataVector);
            Channel channel2 = new Channel(new Vector<string>(new string[] { }));

            Channel result = String.TONUM(channel1, channel2);
            Channel expected = new Channel(sampleDataVector);

            Assert.AreEqual(result == expected, true);
        }

        [TestMethod]
        public void JoinInputVectorsSameSize()
        {
            Channel channel1 = new Channel(new Vector<string>(new[] { null, null, null, "", "", "", "abc", "def", "klmn" }));
            Channel channel2 = new Channel(new Vector<string>(new[] { null, "", "xyz", null, "", "uvwx", null, "", "pqrst" }));

            // Null entries count as empty text, so null joined with null gives "" and not null;
            // "klmn" joined with "pqrst" gives "klmnpqrst".
            Channel result = String.JOIN(channel1, channel2);
            Channel expected = new Channel(new Vector<string>(new[] { string.Empty, string.Empty, "xyz", string.Empty, string.Empty, "uvwx", "abc", "def", "klmnpqrst" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void JoinInputVectorSameSize5()
        {
            Channel channel1 = new Channel(new Vector<string>(new[] { "acceptance", "man", "seeing", "often", "rapturous" }));
            Channel channel2 = new Channel(new Vector<string>(new[] { "acceptance", "man", "seeing", "often", "rapturous" }));

            // Equal-sized channels are concatenated position by position: "man" with "man" gives
            // "manman".
            Channel expected = new Channel(new Vector<string>(new[] { "acceptanceacceptance", "manman", "seeingseeing", "oftenoften", "rapturousrapturous" }));
            Channel result = String.JOIN(channel1, channel2);

            Assert.AreEqual(expected, result);
        }

        [TestMethod]
        public void JoinFirstInputVectorLonger()
        {
            Channel channel1 = new Channel(new Vector<string>(new[] { "a1", "b234", "c12345", "d567" }));
            Channel channel2 = new Channel(new Vector<string>(new[] { "vw234" }));

            // With lengths 4 and 1, the result has the longer length 4; only position 0 is joined
            // ("a1" + "vw234" = "a1vw234") and the other entries of the longer channel are copied
            // unchanged.
            Channel result = String.JOIN(channel1, channel2);
            Channel expected = new Channel(new Vector<string>(new[] { "a1vw234", "b234", "c12345", "d567" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void JoinSecondInputVectorEmpty()
        {
            Channel channel1 = new Channel(new Vector<string>(new[] { null, "", "a1", "b234", "c12345", "d567" }));
            Channel channel2 = new Channel(new Vector<string>(new string[] { }));

            // An empty second channel leaves all six first entries, with null turned into "".
            Channel result = String.JOIN(channel1, channel2);
            Channel expected = new Channel(new Vector<string>(new[] { "", "", "a1", "b234", "c12345", "d567" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void JoinSecondInputVectorLonger()
        {
            Channel channel1 = new Channel(new Vector<string>(new[] { "a1" }));
            Channel channel2 = new Channel(new Vector<string>(new[] { "pq234", "rs456", "wx21", "yz789" }));

            // When the second channel is longer, its entries after position 0 are copied unchanged
            // after "a1pq234".
            Channel result = String.JOIN(channel1, channel2);
            Channel expected = new Channel(new Vector<string>(new[] { "a1pq234", "rs456", "wx21", "yz789" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void JoinFirstInputVectorEmpty()
        {
            Channel channel1 = new Channel(new Vector<string>(new string[] { }));
            Channel channel2 = new Channel(new Vector<string>(new[] { null, "", "pq234", "rs456", "wx21", "yz789" }));

            // An empty first channel yields the second channel's entries, with its leading null
            // turned into "".
            Channel result = String.JOIN(channel1, channel2);
            Channel expected = new Channel(new Vector<string>(new[] { string.Empty, string.Empty, "pq234", "rs456", "wx21", "yz789" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void JoinFirstInputChannelAsString()
        {
            Channel channel2 = new Channel(new Vector<string>(new[] { "pq234", "rs456", "wx21", "yz789" }));

            // A plain string acts as a one-element channel, so "abc1" joins only with the first
            // entry of the second channel.
            Channel result = String.JOIN("abc1", channel2);
            Channel expected = new Channel(new Vector<string>(new[] { "abc1pq234", "rs456", "wx21", "yz789" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void JoinSecondInputChannelAsString()
        {
            Channel channel1 = new Channel(new Vector<string>(new[] { "a1", "b234", "c12345", "d567" }));
            Channel expected = new Channel(new Vector<string>(new[] { "a1pqr", "b234", "c12345", "d567" }));

            // A plain string as second argument joins only with the first entry of the first
            // channel.
            Channel result = String.JOIN(channel1, "pqr");
            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void JoinBothInputChannelsAsString()
        {
            Channel expected = new Channel(new Vector<string>(new[] { "abcpqr" }));

            // Two plain strings give a one-element channel holding "abcpqr".
            Channel result = String.JOIN("abc", "pqr");
            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void JoinInputChannelsOfDbl()
        {
            Channel channel1 = new Channel(new Vector<double>(new[] { 12.4, 23.52, 67.434 }));
            Channel channel2 = new Channel(new Vector<double>(new[] { 2.14, 175.3, 2145.2 }));

            // Doubles are joined as text: "23.52" with "175.3" gives "23.52175.3".
            Channel resultChannel = String.JOIN(channel1, channel2);
            Channel expected1 = new Channel(new Vector<string>(new[] { "12.42.14", "23.52175.3", "67.4342145.2" }));
            Channel expected2 = new Channel(new Vector<string>(new[] { "12,42,14", "23,52175,3", "67,4342145,2" }));
            // The decimal separator of the text depends on the current culture, so either the
            // period or the comma form is accepted.
            Assert.IsTrue(resultChannel.Equals(expected1) || resultChannel.Equals(expected2));
        }

        [TestMethod]
        public void JoinInputChannelsOfBool()
        {
            Channel channel1 = new Channel(new Vector<bool>(new[] { true, true, false, false }));
            Channel channel2 = new Channel(new Vector<bool>(new[] { true, false, true, false }));

            // Bools are joined by their text "True" and "False", for example "TrueFalse".
            Channel result = String.JOIN(channel1, channel2);
            Channel expected = new Channel(new Vector<string>(new[] { "TrueTrue", "TrueFalse", "FalseTrue", "FalseFalse" }));

            Assert.AreEqual(new Channel(expected.Vector), result);
        }

        [TestMethod]
        public void JoinInputChannelDblInputChannelBool()
        {
            Channel channel1 = new Channel(new Vector<double>(new[] { 12.4, 4.6, 1.4, 5.6, 1.1 }));
            Channel channel2 = new Channel(new Vector<bool>(new[] { false, true, true, false, true }));

            // A double channel and a bool channel join as text, for example "12.4" with "False"
            // gives "12.4False"; the decimal separator may be a period or a comma.
            Channel resultChannel = String.JOIN(channel1, channel2);
            Channel expected1 = new Channel(new Vector<string>(new[] { "12.4False", "4.6True", "1.4True", "5.6False", "1.1True" }));
            Channel expected2 = new Channel(new Vector<string>(new[] { "12,4False", "4,6True", "1,4True", "5,6False", "1,1True" }));
            Assert.IsTrue(resultChannel.Equals(expected1) || resultChannel.Equals(expected2));
        }

        [TestMethod]
        public void UcaseNullInputChannelReturnsNull()
        {
            // UCASE of a null channel is expected to be null.
            Channel result = String.UCASE(null);
            Channel expected = null;

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void UcaseNullInputVectorReturnsNull()
        {
            // A null array inside the channel also gives null.
            Channel result = String.UCASE(new Channel((System.Array)null));
            Channel expected = null;

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void UcaseEmptyInputVectorReturnsEmptyOutputVector()
        {
            string[] vector = { };
            Vector<string> sampleDataVector = new Vector<string>(vector);

            // An empty string channel returns a channel equal to the input.
            Channel result = String.UCASE(new Channel(sampleDataVector));
            Channel expected = new Channel(sampleDataVector);

            Assert.AreEqual(result == expected, true);
        }

        [TestMethod]
        public void UcaseReturnsStringVector()
        {
            // Only letters change case; digits, spaces, '\n' and '\t' stay where they are and
            // nothing is trimmed, unlike TRIM. Null stays null.
            Channel result = String.UCASE(new Channel(new Vector<string>(new[] { null, "", "012", "a123 fgAB", "ABC1", "abc1", "  Ab", "\n   SAmple STRing \t" })));
            Channel expected = new Channel(new Vector<string>(new[] { null, "", "012", "A123 FGAB", "ABC1", "ABC1", "  AB", "\n   SAMPLE STRING \t" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void UcaseReturnsStringVectorSize5()
        {
            // A word that already starts with a capital, "Acceptance", becomes "ACCEPTANCE" like
            // the others.
            Channel vectorInput = new Channel(new Vector<string>(new[] { "Acceptance", "man", "seeing", "often", "rapturous" }));
            Channel expected = new Channel(new Vector<string>(new[] { "ACCEPTANCE", "MAN", "SEEING", "OFTEN", "RAPTUROUS" }));

            Channel result = String.UCASE(vectorInput);
            Assert.AreEqual(expected, result);
        }

        [TestMethod]
        public void UCaseInputChannelAsString()
        {
            // The surrounding spaces of the plain string survive uppercasing.
            Channel result = String.UCASE("     sAMple_inPUT    ");
            Channel expected = new Channel(new Vector<string>(new[] { "     SAMPLE_INPUT    " }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void LcaseNullInputChannelReturnsNull()
        {
            // LCASE of a null channel is expected to be null.
            Channel result = String.LCASE(null);
            Channel expected = null;

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void LcaseNullInputVectorReturnsNull()
        {
            // A null array inside the channel also gives null.
            Channel result = String.LCASE(new Channel((System.Array)null));
            Channel expected = null;

            Assert.AreEqual(result == expected, true);
        }

        [TestMethod]
        public void LcaseEmptyInputVectorReturnsEmptyOutputVector()
        {
            string[] vector = { };
            Vector<string> sampleDataVector = new Vector<string>(vector);

            // An empty string channel returns a channel equal to the input.
            Channel result = String.LCASE(new Channel(sampleDataVector));
            Channel expected = new Channel(sampleDataVector);

            Assert.AreEqual(result == expected, true);
        }

        [TestMethod]
        public void LcaseReturnsStringVector()
        {
            // Only letters are lowered: "a123 fgAB" becomes "a123 fgab", while digits and the
            // whitespace of "\n   SAmple STRing \t" are kept. Null stays null.
            Channel result = String.LCASE(new Channel(new Vector<string>(new[] { null, "", "012", "a123 fgAB", "ABC1", "abc1", "  Ab", "\n   SAmple STRing \t" })));
            Channel expected = new Channel(new Vector<string>(new[] { null, "", "012", "a123 fgab", "abc1", "abc1", "  ab", "\n   sample string \t" }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void LcaseReturnsStringVectorSize5()
        {
            // Fully uppercase words become fully lowercase.
            Channel vectorInput = new Channel(new Vector<string>(new[] { "ACCEPTANCE", "MAN", "SEEING", "OFTEN", "RAPTUROUS" }));
            Channel expected = new Channel(new Vector<string>(new[] { "acceptance", "man", "seeing", "often", "rapturous" }));

            Channel result = String.LCASE(vectorInput);
            Assert.AreEqual(expected, result);
        }

        [TestMethod]
        public void LCaseInputChannelAsString()
        {
            // The surrounding spaces of the plain string survive lowercasing.
            Channel result = String.LCASE("     sAMple_inPUT    ");
            Channel expected = new Channel(new Vector<string>(new[] { "     sample_input    " }));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void IsmatchNullInputChannel1ReturnsNull()
        {
            Channel channel1 = null;
            Channel channel2 = new Channel(new Vector<string>(new[] { "s2" }));

            // ISMATCH returns null when the first channel is null.
            Channel result = String.ISMATCH(channel1, channel2);
            Channel expected = null;

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void IsmatchNullInputChannel2ReturnsNull()
        {
            Channel channel1 = new Channel(new Vector<string>(new[] { "s1" }));
            Channel channel2 = null;

            // A null second channel also gives null.
            Channel result = String.ISMATCH(channel1, channel2);
            Channel expected = null;

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void ISmatchNullInputVector1ReturnsNull()
        {
            Channel channel1 = new Channel((System.Array)null);
            Channel channel2 = new Channel(new Vector<string>(new[] { "s2" }));

            // A null array in the first channel gives null.
            Channel result = String.ISMATCH(channel1, channel2);
            Channel expected = null;

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void IsmatchNullInputVector2ReturnsNull()
        {
            Channel channel1 = new Channel(new Vector<string>(new[] { "s1" }));
            Channel channel2 = new Channel((System.Array)null);

            // A null array in the second channel gives null as well.
            Channel result = String.ISMATCH(channel1, channel2);
            Channel expected = null;

            Assert.AreEqual(true, result == expected);
        }

        [TestMethod]
        public void IsmatchEmptyInputVectorsReturnsEmptyOutputVector()
        {
            Vector<string> sampleDataVector = new Vector<string>(new string[] { });

            Channel channel1 = new Channel(sampleDataVector);
            Channel channel2 = new Channel(new Vector<string>(new string[] { }));

            // Two empty string channels give a result equal to an empty string channel.
            Channel result = String.ISMATCH(channel1, channel2);
            Channel expected = new Channel(sampleDataVector);

            Assert.AreEqual(true, result == expected);
        }

        [TestMethod]
        public void IsmatchInputVectorsSameSize()
        {
            // The result is a double vector of 1 for a match and 0 otherwise. Null matches null,
            // but null against "" gives 0 and "" against "" gives 1. Matching is case-sensitive
            // ("a1" against "A1" gives 0), a leading space breaks a match (" ABCDE"), and the
            // identical trailing space in "a1B2c3 " still gives 1.
            Channel channel1 = new Channel(new Vector<string>(new[] { null, null, null, "", "", "", "abc", "def", "klmn", "a1", "a2", "ABCDE", "a1B2c3 " }));
            Channel channel2 = new Channel(new Vector<string>(new[] { null, "", "xyz", null, "", "uvwx", null, "", "pqrst", "A1", "a2", " ABCDE", "a1B2c3 " }));

            Channel result = String.ISMATCH(channel1, channel2);
            Channel expected = new Channel(new Vector<double>(new double[] { 1, 0, 0, 0, 1, 0, 0, 0, 0, 0, 1, 0, 1 }));
            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void IsMatchFirstInputVectorLonger()
        {
            // The result takes the longer length, 8. Only " a1" at position 2 matches; positions 3
            // to 7 have no partner and give 0, even the null at 6 and the "" at 7.
            Channel channel1 = new Channel(new Vector<string>(new[] { "a1", "A1", " a1", "b234", "c12345", "d567", null, "" }));
            Channel channel2 = new Channel(new Vector<string>(new[] { "A1", "a1", " a1" }));

            Channel result = String.ISMATCH(channel1, channel2);
            Channel expected = new Channel(new Vector<double>(new double[] { 0, 0, 1, 0, 0, 0, 0, 0 }));
            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void IsMatchSecondInputVectorEmpty()
        {
            Channel channel1 = new Channel(new Vector<string>(new[] { "a1", "A1", " a1", "b234", "c12345", "d567", null, "" }));
            // An empty second channel gives eight zeros, one per first entry; new double[8] is all
            // zeros.
            Channel channel2 = new Channel(new Vector<string>(new string[] { }));

            Channel result = String.ISMATCH(channel1, channel2);
            Channel expected = new Channel(new Vector<double>(new double[8]));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void IsMatchSecondInputVectorLonger()
        {
            Channel channel1 = new Channel(new Vector<string>(new[] { "abc", "AB c", "AB c" }));
            // A longer second channel sets the length to 7: "abc" and "AB c" match at positions 0
            // and 2, "AB c" against "ab c" gives 0, and positions 3 to 6 give 0.
            Channel channel2 = new Channel(new Vector<string>(new[] { "abc", "ab c", "AB c", "dfug", "we", null, "" }));

            Channel result = String.ISMATCH(channel1, channel2);
            Channel expected = new Channel(new Vector<double>(new double[] { 1, 0, 1, 0, 0, 0, 0 }));
            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void IsMatchFirstInputVectorEmpty()
        {
            Channel channel1 = new Channel(new Vector<string>(new string[] { }));
            // An empty first channel gives seven zeros, one per second entry.
            Channel channel2 = new Channel(new Vector<string>(new[] { "abc", "ab c", "AB c", "dfug", "we", null, "" }));

            Channel result = String.ISMATCH(channel1, channel2);
            Channel expected = new Channel(new Vector<double>(new double[7]));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void IsMatchFirstInputChannelAsString()
        {
            Channel channel1 = new Channel(new Vector<string>(new[] { "pq234", "rs456", "wx21", "yz789", null, "" }));

            // A plain string is a one-element channel, so "pq234" is compared only with position 0
            // and the result has six entries.
            Channel result = String.ISMATCH("pq234", channel1);
            Channel expected = new Channel(new Vector<double>(new double[] { 1, 0, 0, 0, 0, 0 }));

            Assert.AreEqual(result, expected);

            // "pq234_" matches nothing, so all six entries are 0.
            result = String.ISMATCH("pq234_", channel1);
            expected = new Channel(new Vector<double>(new double[6]));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void IsMatchSecondInputChannelAsString()
        {
            Channel channel1 = new Channel(new Vector<string>(new[] { "fgh", "abc12", "de34", "fg45", "da39", "", null }));

            // A plain string as second argument is compared only with position 0, giving one 1 and
            // six zeros.
            Channel result = String.ISMATCH(channel1, "fgh");
            Channel expected = new Channel(new Vector<double>(new double[] { 1, 0, 0, 0, 0, 0, 0 }));

            Assert.AreEqual(result, expected);

            // The leading space in " fgh" prevents the match, so all seven entries are 0.
            result = String.ISMATCH(channel1, " fgh");
            expected = new Channel(new Vector<double>(new double[7]));

            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void IsMatchBothInputChannelsAsString()
        {
            // Case differs, so "abc" against "ABC" gives a single 0.
            Channel result = String.ISMATCH("abc", "ABC");
            Channel expected = new Channel(new Vector<double>(new double[1]));
            Assert.AreEqual(result, expected);

            // Identical strings give a single 1.
            result = String.ISMATCH("ABC", "ABC");
            expected = new Channel(new Vector<double>(new double[] { 1 }));
            Assert.AreEqual(result, expected);
        }

        [TestMethod]
        public void IsMatchInputChannelsOfDbl()
        {
            // Doubles differing in the third decimal (12.4 and 12.401) do not match, while 0 and
            // −0.0 are expected to match.
            Channel channel1 = new Channel(new Vector<double>(new[] { 12.4, 23.52, 67.434, 8, 48, 0 }));
            Channel channel2 = new Channel(new Vector<double>(new[] { 12.401, 23.52, 67.434, 8, 48, -0.0 }));

            Channel result = String.ISMATCH(channel1, channel2);
            Channel expected = new Channel(new Vector<double>(new double[] { 0, 1, 1, 1, 1, 1 }));
            Assert.AreEqual(expected, result);
        }

        [TestMethod]
        public void IsMatchInputChannelOfBool()
        {
            // Equal bools match (true with true, false with false) and differing ones give 0.
            Channel channel1 = new Channel(new Vector<bool>(new[] { true, true, false, false }));
            Channel channel2 = new Channel(new Vector<bool>(new[] { false, true, true, false }));

            Channel result = String.ISMATCH(channel1, channel2);
            Assert.AreEqual(new Channel(new Vector<double>(new double[] { 0, 1, 0, 1 })), result);
        }

        [TestMethod]
        public void SplitStringToSubstrings()
        {
            // Every character of the separator string is a delimiter. Two delimiters in a row
            // yield an empty entry: "a _test" gives "a", "", "test" and "to  split" gives "to",
            // "", "split", nine parts in all.
            string input = "This_is_a _test to  split:strings";
            string separators = " _:";
            Channel result = String.SPLIT(input, separators);
            Channel expected = new Channel(new Vector<string>(new[] { "This", "is", "a", string.Empty, "test", "to", string.Empty, "split", "strings" }));
            Assert.AreEqual(expected, result);

            // Only the first input entry is split; "this string is_not split" adds nothing, so the
            // result is the same nine parts.
            Channel inputVector = new Channel(new Vector<string>(new[] { input, "this string is_not split" }));
            result = String.SPLIT(inputVector, separators);
            Assert.AreEqual(expected, result);

            // Only the first separator entry, " _:", is used; " " or ":_" alone would cut the
            // input differently, yet the result is unchanged.
            Channel sepsVector = new Channel(new Vector<string>(new[] { separators, " ", ":_" }));
            result = String.SPLIT(input, sepsVector);
            Assert.AreEqual(expected, result);

            // With both arguments as vectors, each still contributes only its first entry.
            result = String.SPLIT(inputVector, sepsVector);
            Assert.AreEqual(expected, result);
        }

        [TestMethod]
        public void SplitStringSpecialCases()
        {
            // A null input string gives null.
            Channel result = String.SPLIT((string)null, "-_");
            Assert.AreEqual(null, result);

            // A null separator string gives null.
            result = String.SPLIT("Input string: 1", (string)null);
            Assert.AreEqual(null, result);

            // A null input channel gives null.
            result = String.SPLIT((Channel)null, "-_");
            Assert.AreEqual((Channel)null, result);

            // An empty first input yields one empty string; the second entry "v1_v2" is not split.
            result = String.SPLIT(new Channel(new Vector<string>(new[] { string.Empty, "v1_v2" })), "-_");
            Assert.AreEqual(new Channel(new Vector<string>(new[] { string.Empty })), result);

            // A null separator channel gives null.
            Channel seps = null;
            result = String.SPLIT("Some_input", seps);
            Assert.AreEqual(null, result);

            // An empty first separator leaves no delimiter, so the whole input comes back as one
            // entry; "#$%" in second place is not used.
            seps = new Channel(new Vector<string>(new[] { "", "#$%" }));
            result = String.SPLIT("Some_input", seps);
            Assert.AreEqual(new Channel(new Vector<string>(new[] { "Some_input" })), result);
        }
    }

    #pragma warning restore 1591
}
