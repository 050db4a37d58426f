/*
 * Unit tests for the library's conversions of values held in Vector<T> containers and plain arrays
 * between string, double, int and bool, plus the parsing of a string channel into numbers. Each
 * test builds a small input and calls one of four routines: TONUM,
 * TryStringToDoubleCultureInvariant, Vector<double>.ToString or TypeCastServices.Convert. It then
 * asserts on a single element of the output. The Convert tests share one pattern: an error string
 * that must be empty or whitespace, a result object cast back to the same container kind the test
 * passed in, and a check of the element at index 1. One test sets the current thread's culture to
 * ru-RU and nothing here sets it back, so tests that run after it on the same thread see that
 * culture.
 */
using BRARANIX.LabCalc.Equation.Library;
using BRARANIX.LabCalc.TestData.DataModel;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Globalization;
using System.Threading;

namespace BRARANIX.LabCalc.TestData.Transformation
{
    /// <summary>
    /// MSTest finds this class through [TestClass]. It has no fields or setup methods, so each test
    /// builds its own inputs. The only state that lasts from one test to the next is the thread
    /// culture assigned in the int-array-to-double test.
    /// </summary>
    [TestClass]
    public class Tranformation_Work_With_Functions_Testing
    {

        #region Native

        #region String

        /// <summary>
        /// Expects a single word that is not numeric text to come back as 0.0 rather than as an
        /// error. Reading result.Vector as Vector&lt;double&gt; means TONUM must hand back a
        /// channel whose vector now holds doubles, not strings.
        /// </summary>
        [TestMethod]
        public void TONUM_GiveInputArrayWithWord_GetCorrectCastToDoubleWithCultureInvariance()
        {
            // TONUM takes a Channel, not a bare vector, so the one-element string vector is
            // wrapped first.
            var value = new Channel(new Vector<string>("zero"));

            // The second argument is passed as default in every TONUM call here.
            var result = Equation.Math.Native.String.TONUM(value, default);

            // An exact == comparison is reliable here because 0.0 is exactly representable.
            Assert.IsTrue(((Vector<double>)result.Vector)[0] == 0.0);
        }

        /// <summary>
        /// Only index 4 is checked. "0.2e-2" carries an exponent, so 0.2 × 10^-2 gives 0.002. The
        /// other entries (comma decimals, a word, a negative number, a comma with an exponent) must
        /// still parse without throwing, but their values are not asserted.
        /// </summary>
        [TestMethod]
        public void TONUM_GiveInputArrayWithDifferentStringsOfDoubleNumbersWithDotSeparator_GetCorrectCastToDoubleWithCultureInvariance()
        {
            var value = new Channel(new Vector<string>("1,5", "12", "zero", "-98.3", "0.2e-2", "123.56", "54,23e-3"));

            var result = Equation.Math.Native.String.TONUM(value, default);

            // The == test against 0.002 relies on the parse landing on the same nearest double
            // that the literal 0.002 compiles to.
            Assert.IsTrue(((Vector<double>)result.Vector)[4] == 0.002);
        }

        /// <summary>
        /// Checks that a comma is read as the decimal separator: "1,5" must give 1.5, not 15 and
        /// not a grouping-separator reading.
        /// </summary>
        [TestMethod]
        public void TONUM_GiveInputArrayWithDifferentStringsOfDoubleNumbersWithCommaSeparator_GetCorrectCastToDoubleWithCultureInvariance()
        {
            var value = new Channel(new Vector<string>("1,5", "54,23e-3"));

            var result = Equation.Math.Native.String.TONUM(value, default);

            Assert.IsTrue(((Vector<double>)result.Vector)[0] == 1.5);
        }

        /// <summary>
        /// Calls the parser directly, without a Channel or TONUM, so a failure here isolates the
        /// string-to-double step.
        /// </summary>
        [TestMethod]
        public void CanConvertDoubleToStringCultureInvariant_GiveInputStringOfDoubleNumberWithCommaSeparator_GetCorrectCastToDoubleWithCultureInvariance()
        {
            const string input = "12,5";
            // The method reports success through its bool return. Assert.Fail ends the test before
            // the out value is read when parsing fails.
            if (!TypeCastServices.TryStringToDoubleCultureInvariant(input, out var result))
                Assert.Fail();

            // "12,5" must give 12.5, with the comma again taken as the decimal point.
            Assert.IsTrue(result == 12.5);
        }

        /// <summary>
        /// Same parser as the test above, with the call placed inside Assert.IsTrue so that a false
        /// return fails on that line.
        /// </summary>
        [TestMethod]
        public void CanConvertStringToDoubleCultureInvariant_GiveCultureVariantStringWithDouble_ReturnCultureInvariantDouble()
        {
            // The 0.0 start value is overwritten by the out argument. It only matters if the call
            // returns false, and then the test has already failed.
            var result = 0.0;
            Assert.IsTrue(TypeCastServices.TryStringToDoubleCultureInvariant("12,4", out result));

            // 12.4 has no exact binary form, but the parser and the literal must agree on the same
            // nearest double for == to pass.
            Assert.IsTrue(result == 12.4);
        }

        #endregion

        #region Common

        /// <summary>
        /// Formats a double vector with a custom pattern and reads back an indexable collection of
        /// strings; the out value is discarded.
        /// </summary>
        [TestMethod]
        public void ToString_GiveFormatOfDouble_ReturnCultureInvariantVectorOfStringValuesWithASpecifiedFormat()
        {
            // Under .NET custom numeric format rules, "000.000" forces three integer digits and
            // three decimals, so 11 becomes "011.000", with leading zeros padding the integer
            // part.
            var result = new Vector<double>(11, 12.5, 23.65235, 34.5015657).ToString("000.000", out _);

            Assert.IsTrue(result[0] == "011.000");
        }

        /// <summary>
        /// A bool-to-bool conversion through Convert, checking that the identity case still returns
        /// a Vector&lt;bool&gt; and no error text.
        /// </summary>
        [TestMethod]
        public void CONVERTDATATYPE_GiveCultureVariantVectorOfBoolean_ReturnCultureInvariantVectorOfBoolean()
        {
            var vector = new Vector<bool>(true, false);
            // default(object) is null. The value is only filled by Convert's out parameter.
            var result = default(object);

            // DataType.Boolean is the target type, and the result keeps the input container: a Vector
            // in gives a Vector out. An empty or whitespace error string means the conversion
            // succeeded.
            var error = TypeCastServices.Convert(vector, DataType.Null, out result, DataType.Boolean); // default format, current culture

            // The error string doubles as the assertion message, so a failure shows the
            // conversion's own text.
            Assert.IsTrue(string.IsNullOrWhiteSpace(error), error);
            Assert.AreNotEqual(null, result, "no result");
            // A cast to a type that does not match the runtime object throws. This line therefore
            // also checks that a Vector input produced a Vector<bool> output.
            var converted = (Vector<bool>)result;
            Assert.AreNotEqual(null, converted, "no vector");
            Assert.IsTrue(converted[1] == false, "result not equal False");
        }

        /// <summary>
        /// Array version of the bool-to-bool case. Passing a bool[] means the result must come back
        /// as a bool[], not a Vector.
        /// </summary>
        [TestMethod]
        public void CONVERTDATATYPE_GiveCultureVariantArrayOfBoolean_ReturnCultureInvariantVectorOfBoolean()
        {
            var array = new[] { true, false };
            var result = default(object);

            var error = TypeCastServices.Convert(array, DataType.Null, out result, DataType.Boolean); // default format, current culture

            Assert.IsTrue(string.IsNullOrWhiteSpace(error), error);
            Assert.AreNotEqual(null, result, "no result");
            // The cast throws if Convert wrapped the array into a Vector, so it pins the array-in,
            // array-out rule.
            var converted = (bool[])result;
            Assert.AreNotEqual(null, converted, "no vector");
            Assert.IsTrue(converted[1] == false, "result not equal False");
        }

        /// <summary>
        /// Text "True"/"False" converted to bool; index 1, "False", must become false.
        /// </summary>
        [TestMethod]
        public void CONVERTDATATYPE_GiveCultureVariantVectorOfStrings_ReturnCultureInvariantVectorOfBoolean()
        {
            var vector = new Vector<string>("True", "False");
            var result = default(object);

            // default format, current culture
            var error = TypeCastServices.Convert(vector, DataType.Null, out result, DataType.Boolean);

            // An empty or whitespace error string is the success signal for Convert, as in every
            // test below.
            Assert.IsTrue(string.IsNullOrWhiteSpace(error), error);
            Assert.AreNotEqual(null, result, "no result");
            var converted = (Vector<bool>)result;
            Assert.AreNotEqual(null, converted, "no vector");
            Assert.IsTrue(converted[1] == false, "result not equal False");
        }

        /// <summary>
        /// Array version of text-to-bool: string[] in, bool[] out.
        /// </summary>
        [TestMethod]
        public void CONVERTDATATYPE_GiveCultureVariantArrayOfStrings_ReturnCultureInvariantVectorOfBoolean()
        {
            var array = new[] { "True", "False" };
            var result = default(object);

            var error = TypeCastServices.Convert(array, DataType.Null, out result, DataType.Boolean); // default format, current culture

            Assert.IsTrue(string.IsNullOrWhiteSpace(error), error);
            Assert.AreNotEqual(null, result, "no result");
            var converted = (bool[])result;
            Assert.AreNotEqual(null, converted, "no vector");
            Assert.IsTrue(converted[1] == false, "result not equal False");
        }

        /// <summary>
        /// Double-to-bool: nonzero values are expected to map to true. Here 23.6 at index 1 becomes
        /// true.
        /// </summary>
        [TestMethod]
        public void CONVERTDATATYPE_GiveCultureVariantVectorOfDouble_ReturnCultureInvariantVectorOfBoolean()
        {
            var vector = new Vector<double>(12.5, 23.6);
            var result = default(object);

            var error = TypeCastServices.Convert(vector, DataType.Null, out result, DataType.Boolean); // default format, current culture

            Assert.IsTrue(string.IsNullOrWhiteSpace(error), error);
            Assert.AreNotEqual(null, result, "no result");
            var converted = (Vector<bool>)result;
            Assert.AreNotEqual(null, converted, "no vector");
            // Asserts true for the nonzero 23.6.
            Assert.IsTrue(converted[1] == true, "result not equal False");
        }

        /// <summary>
        /// Array version of double-to-bool; both 12.5 and 23.6 are nonzero, and index 1 must be
        /// true.
        /// </summary>
        [TestMethod]
        public void CONVERTDATATYPE_GiveCultureVariantArrayOfDouble_ReturnCultureInvariantVectorOfBoolean()
        {
            var array = new[] { 12.5, 23.6 };
            var result = default(object);

            var error = TypeCastServices.Convert(array, DataType.Null, out result, DataType.Boolean); // default format, current culture

            Assert.IsTrue(string.IsNullOrWhiteSpace(error), error);
            Assert.AreNotEqual(null, result, "no result");
            var converted = (bool[])result;
            Assert.AreNotEqual(null, converted, "no vector");
            Assert.IsTrue(converted[1] == true, "result not equal False");
        }

        /// <summary>
        /// Int-to-bool with 1 and 0. Index 1 holds 0, which must become false, so zero is the only
        /// false value tested.
        /// </summary>
        [TestMethod]
        public void CONVERTDATATYPE_GiveCultureVariantVectorOfInt_ReturnCultureInvariantVectorOfBoolean()
        {
            var vector = new Vector<int>(1, 0);
            var result = default(object);

            var error = TypeCastServices.Convert(vector, DataType.Null, out result, DataType.Boolean); // default format, current culture

            Assert.IsTrue(string.IsNullOrWhiteSpace(error), error);
            Assert.AreNotEqual(null, result, "no result");
            var converted = (Vector<bool>)result;
            Assert.AreNotEqual(null, converted, "no vector");
            Assert.IsTrue(converted[1] == false, "result not equal False");
        }

        /// <summary>
        /// Array version of int-to-bool: int[] in, bool[] out, with 0 giving false.
        /// </summary>
        [TestMethod]
        public void CONVERTDATATYPE_GiveCultureVariantArrayOfInt_ReturnCultureInvariantVectorOfBoolean()
        {
            var array = new[] { 1, 0 };
            var result = default(object);

            var error = TypeCastServices.Convert(array, DataType.Null, out result, DataType.Boolean); // default format, current culture

            Assert.IsTrue(string.IsNullOrWhiteSpace(error), error);
            Assert.AreNotEqual(null, result, "no result");
            var converted = (bool[])result;
            Assert.AreNotEqual(null, converted, "no vector");
            Assert.IsTrue(converted[1] == false, "result not equal False");
        }

        #endregion

        #region String

        /// <summary>
        /// Mixed separators in one vector: "12.5" uses a dot and "23,6" a comma. Both must convert
        /// with no error, and the comma entry must give 23.6.
        /// </summary>
        [TestMethod]
        public void CONVERTDATATYPE_GiveCultureVariantVectorOfStringsWithDouble_ReturnCultureInvariantVectorOfDoubles()
        {
            var vector = new Vector<string>("12.5", "23,6");
            var result = default(object);

            // default format, current culture
            var error = TypeCastServices.Convert(vector, DataType.Null, out result, DataType.Double);

            Assert.IsTrue(string.IsNullOrWhiteSpace(error), error);
            Assert.AreNotEqual(null, result, "no result");
            var converted = (Vector<double>)result;
            Assert.AreNotEqual(null, converted, "no vector");
            Assert.IsTrue(converted[1] == 23.6, "result not equal 23.6");
        }

        /// <summary>
        /// Array version of mixed-separator text-to-double: string[] in, double[] out, with "23,6"
        /// giving 23.6.
        /// </summary>
        [TestMethod]
        public void CONVERTDATATYPE_GiveCultureVariantArrayOfStringsWithDouble_ReturnCultureInvariantVectorOfDoubles()
        {
            var array = new[] { "12.5", "23,6" };
            var result = default(object);

            var error = TypeCastServices.Convert(array, DataType.Null, out result, DataType.Double); // default format, current culture

            Assert.IsTrue(string.IsNullOrWhiteSpace(error), error);
            Assert.AreNotEqual(null, result, "no result");
            var converted = (double[])result;
            Assert.AreNotEqual(null, converted, "no vector");
            Assert.IsTrue(converted[1] == 23.6, "result not equal 23.6");
        }

        #endregion

        #region Integer

        /// <summary>
        /// Int-to-double widening. 23 must become exactly 23.0, and the output stays a Vector.
        /// </summary>
        [TestMethod]
        public void CONVERTDATATYPE_GiveVectorOfInt_ReturnCultureInvariantVectorOfDoubles()
        {
            var vector = new Vector<int>(12, 23);
            var result = default(object);

            var error = TypeCastServices.Convert(vector, DataType.Null, out result, DataType.Double); // default format, current culture

            Assert.IsTrue(string.IsNullOrWhiteSpace(error), error);
            Assert.AreNotEqual(null, result, "no result");
            var converted = (Vector<double>)result;
            Assert.AreNotEqual(null, converted, "no vector");
            Assert.IsTrue(converted[1] == 23d, "result not equal 23.0");
        }

        /// <summary>
        /// Int-array-to-double run under an explicitly set thread culture.
        /// </summary>
        [TestMethod]
        public void CONVERTDATATYPE_GiveArrayOfInt_ReturnCultureInvariantVectorOfDoubles()
        {
            // ru-RU uses a comma as the decimal separator. The assignment changes the culture of
            // the thread running the tests, and nothing in this class restores it.
            Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("ru-RU");
            var array = new[] { 12, 23 };
            var result = default(object);

            var error = TypeCastServices.Convert(array, DataType.Null, out result, DataType.Double); // default format, current culture

            Assert.IsTrue(string.IsNullOrWhiteSpace(error), error);
            Assert.AreNotEqual(null, result, "no result");
            var converted = (double[])result;
            Assert.AreNotEqual(null, converted, "no vector");
            // 23 must still come out as 23.0 under ru-RU.
            Assert.IsTrue(converted[1] == 23d, "result not equal 23.0");
        }

        /// <summary>
        /// Bool-to-double: false must map to 0.0.
        /// </summary>
        [TestMethod]
        public void CONVERTDATATYPE_GiveVectorOfBool_ReturnCultureInvariantVectorOfDoubles()
        {
            var vector = new Vector<bool>(true, false);
            var result = default(object);

            var error = TypeCastServices.Convert(vector, DataType.Null, out result, DataType.Double); // default format, current culture

            Assert.IsTrue(string.IsNullOrWhiteSpace(error), error);
            Assert.AreNotEqual(null, result, "no result");
            var converted = (Vector<double>)result;
            Assert.AreNotEqual(null, converted, "no vector");
            Assert.IsTrue(converted[1] == 0d, "result not equal 0");
        }

        /// <summary>
        /// Array version of bool-to-double: bool[] in, double[] out, with false giving 0.
        /// </summary>
        [TestMethod]
        public void CONVERTDATATYPE_GiveArrayOfBool_ReturnCultureInvariantVectorOfDoubles()
        {
            var array = new[] { true, false };
            var result = default(object);

            var error = TypeCastServices.Convert(array, DataType.Null, out result, DataType.Double); // default format, current culture

            Assert.IsTrue(string.IsNullOrWhiteSpace(error), error);
            Assert.AreNotEqual(null, result, "no result");
            var converted = (double[])result;
            Assert.AreNotEqual(null, converted, "no vector");
            Assert.IsTrue(converted[1] == 0d, "result not equal 0");
        }

        /// <summary>
        /// Double-to-double identity through Convert. 23.6 must come back unchanged and still in a
        /// Vector&lt;double&gt;.
        /// </summary>
        [TestMethod]
        public void CONVERTDATATYPE_GiveVectorOfDouble_ReturnCultureInvariantVectorOfDoubles()
        {
            var vector = new Vector<double>(12.5, 23.6);
            var result = default(object);

            var error = TypeCastServices.Convert(vector, DataType.Null, out result, DataType.Double); // default format, current culture

            Assert.IsTrue(string.IsNullOrWhiteSpace(error), error);
            Assert.AreNotEqual(null, result, "no result");
            var converted = (Vector<double>)result;
            Assert.AreNotEqual(null, converted, "no vector");
            Assert.IsTrue(converted[1] == 23.6, "result not equal 23.6");
        }

        /// <summary>
        /// Array version of the double identity case, checking that the output stays a double[].
        /// </summary>
        [TestMethod]
        public void CONVERTDATATYPE_GiveArrayOfDouble_ReturnCultureInvariantVectorOfDoubles()
        {
            var array = new[] { 12.5, 23.6 };
            var result = default(object);

            var error = TypeCastServices.Convert(array, DataType.Null, out result, DataType.Double); // default format, current culture

            Assert.IsTrue(string.IsNullOrWhiteSpace(error), error);
            Assert.AreNotEqual(null, result, "no result");
            var converted = (double[])result;
            Assert.AreNotEqual(null, converted, "no vector");
            Assert.IsTrue(converted[1] == 23.6, "result not equal 23.6");
        }

        /// <summary>
        /// Bool-to-Int32: false at index 1 must become 0.
        /// </summary>
        [TestMethod]
        public void CONVERTDATATYPE_GiveCultureVariantVectorOfBoolean_ReturnCultureInvariantVectorOfInt()
        {
            var vector = new Vector<bool>(true, false);
            var result = default(object);

            var error = TypeCastServices.Convert(vector, DataType.Null, out result, DataType.Int32); // default format, current culture

            Assert.IsTrue(string.IsNullOrWhiteSpace(error), error);
            Assert.AreNotEqual(null, result, "no result");
            var converted = (Vector<int>)result;
            Assert.AreNotEqual(null, converted, "no vector");
            Assert.IsTrue(converted[1] == 0, "result not equal 1");
        }

        /// <summary>
        /// Array version of bool-to-Int32: bool[] in, int[] out.
        /// </summary>
        [TestMethod]
        public void CONVERTDATATYPE_GiveCultureVariantArrayOfBoolean_ReturnCultureInvariantVectorOfInt()
        {
            var array = new[] { true, false };
            var result = default(object);

            var error = TypeCastServices.Convert(array, DataType.Null, out result, DataType.Int32); // default format, current culture

            Assert.IsTrue(string.IsNullOrWhiteSpace(error), error);
            Assert.AreNotEqual(null, result, "no result");
            var converted = (int[])result;
            Assert.AreNotEqual(null, converted, "no vector");
            Assert.IsTrue(converted[1] == 0, "result not equal 1");
        }

        /// <summary>
        /// Double-to-Int32 rounds to the nearest integer: 23.6 must become 24. Truncation toward
        /// zero would give 23 and fail this test.
        /// </summary>
        [TestMethod]
        public void CONVERTDATATYPE_GiveCultureVariantVectorOfDouble_ReturnCultureInvariantVectorOfInt()
        {
            var vector = new Vector<double>(12.5, 23.6);
            var result = default(object);

            var error = TypeCastServices.Convert(vector, DataType.Null, out result, DataType.Int32); // default format, current culture

            Assert.IsTrue(string.IsNullOrWhiteSpace(error), error);
            Assert.AreNotEqual(null, result, "no result");
            var converted = (Vector<int>)result;
            Assert.AreNotEqual(null, converted, "no vector");
            Assert.IsTrue(converted[1] == 24, "result not equal 23");
        }

        /// <summary>
        /// Array version of the rounding case: 23.6 in a double[] must also become 24 in an int[].
        /// </summary>
        [TestMethod]
        public void CONVERTDATATYPE_GiveCultureVariantArrayOfDouble_ReturnCultureInvariantVectorOfInt()
        {
            var array = new[] { 12.5, 23.6 };
            var result = default(object);

            var error = TypeCastServices.Convert(array, DataType.Null, out result, DataType.Int32); // default format, current culture

            Assert.IsTrue(string.IsNullOrWhiteSpace(error), error);
            Assert.AreNotEqual(null, result, "no result");
            var converted = (int[])result;
            Assert.AreNotEqual(null, converted, "no vector");
            Assert.IsTrue(converted[1] == 24, "result not equal 23");
        }

        /// <summary>
        /// Int32-to-Int32 identity; 23 is kept and the Vector container is preserved.
        /// </summary>
        [TestMethod]
        public void CONVERTDATATYPE_GiveCultureVariantVectorOfInt_ReturnCultureInvariantVectorOfInt()
        {
            var vector = new Vector<int>(12, 23);
            var result = default(object);

            var error = TypeCastServices.Convert(vector, DataType.Null, out result, DataType.Int32); // default format, current culture

            Assert.IsTrue(string.IsNullOrWhiteSpace(error), error);
            Assert.AreNotEqual(null, result, "no result");
            var converted = (Vector<int>)result;
            Assert.AreNotEqual(null, converted, "no vector");
            Assert.IsTrue(converted[1] == 23, "result not equal 23");
        }

        /// <summary>
        /// Array version of the int identity case.
        /// </summary>
        [TestMethod]
        public void CONVERTDATATYPE_GiveCultureVariantArrayOfInt_ReturnCultureInvariantVectorOfInt()
        {
            var array = new[] { 12, 23 };
            var result = default(object);

            var error = TypeCastServices.Convert(array, DataType.Null, out result, DataType.Int32); // default format, current culture

            Assert.IsTrue(string.IsNullOrWhiteSpace(error), error);
            Assert.AreNotEqual(null, result, "no result");
            var converted = (int[])result;
            Assert.AreNotEqual(null, converted, "no vector");
            Assert.IsTrue(converted[1] == 23, "result not equal 23");
        }

        /// <summary>
        /// Text-to-Int32: "23" must parse to 23. The local named array actually holds a
        /// Vector&lt;string&gt;, so the result is cast to Vector&lt;int&gt;.
        /// </summary>
        [TestMethod]
        public void CONVERTDATATYPE_GiveCultureVariantVectorOfString_ReturnCultureInvariantVectorOfInt()
        {
            var array = new Vector<string>("12", "23");
            var result = default(object);

            var error = TypeCastServices.Convert(array, DataType.Null, out result, DataType.Int32); // default format, current culture

            Assert.IsTrue(string.IsNullOrWhiteSpace(error), error);
            Assert.AreNotEqual(null, result, "no result");
            var converted = (Vector<int>)result;
            Assert.AreNotEqual(null, converted, "no vector");
            Assert.IsTrue(converted[1] == 23, "result not equal 23");
        }

        /// <summary>
        /// Array version of text-to-Int32: string[] in, int[] out.
        /// </summary>
        [TestMethod]
        public void CONVERTDATATYPE_GiveCultureVariantArrayOfString_ReturnCultureInvariantVectorOfInt()
        {
            var array = new[] { "12", "23" };
            var result = default(object);

            var error = TypeCastServices.Convert(array, DataType.Null, out result, DataType.Int32); // default format, current culture

            Assert.IsTrue(string.IsNullOrWhiteSpace(error), error);
            Assert.AreNotEqual(null, result, "no result");
            var converted = (int[])result;
            Assert.AreNotEqual(null, converted, "no vector");
            Assert.IsTrue(converted[1] == 23, "result not equal 23");
        }

        #endregion

        /// <summary>
        /// Double-to-string with neither culture nor format given. The expected text is "3.6", with
        /// a dot separator and no trailing zeros.
        /// </summary>
        [TestMethod]
        public void CONVERTDATATYPE_GiveVectorOfDoubleWithoutFormatSpecified_ReturnCultureInvariantVectorOfStrings()
        {
            var vector = new Vector<double>(12.5, 3.6);
            var result = default(object);

            var error = TypeCastServices.Convert(vector, DataType.Null, out result, DataType.String); // default format, current culture

            Assert.IsTrue(string.IsNullOrWhiteSpace(error), error);
            Assert.AreNotEqual(null, result, "no result");
            var converted = (Vector<string>)result;
            Assert.AreNotEqual(null, converted, "no vector");
            // Uses string.Equals rather than ==, and compares the same way for two strings.
            Assert.IsTrue(converted[1].Equals("3.6"), "result not equal 3.6");
        }

        /// <summary>
        /// Array version of default double-to-string: double[] in, string[] out, with 3.6 giving
        /// "3.6".
        /// </summary>
        [TestMethod]
        public void CONVERTDATATYPE_GiveArrayOfDoubleWithoutFormatSpecified_ReturnCultureInvariantVectorOfStrings()
        {
            var array = new[] { 12.5, 3.6 };
            var result = default(object);

            var error = TypeCastServices.Convert(array, DataType.Null, out result, DataType.String); // default format, current culture

            Assert.IsTrue(string.IsNullOrWhiteSpace(error), error);
            Assert.AreNotEqual(null, result, "no result");
            var converted = (string[])result;
            Assert.AreNotEqual(null, converted, "no vector");
            Assert.IsTrue(converted[1].Equals("3.6"), "result not equal 3.6");
        }

        /// <summary>
        /// The fifth and sixth arguments supply a culture and a format string. With
        /// InvariantCulture and "0.000", 3.6 becomes "3.600": three fixed decimals and a dot.
        /// </summary>
        [TestMethod]
        public void CONVERTDATATYPE_GiveVectorOfDoubleWithFormatSpecified_ReturnCultureInvariantVectorOfStrings()
        {
            var vector = new Vector<double>(12.5, 3.6);
            var result = default(object);

            var error = TypeCastServices.Convert(vector, DataType.Null, out result, DataType.String, CultureInfo.InvariantCulture, "0.000");

            Assert.IsTrue(string.IsNullOrWhiteSpace(error), error);
            Assert.AreNotEqual(null, result, "no result");
            var converted = (Vector<string>)result;
            Assert.AreNotEqual(null, converted, "no vector");
            Assert.IsTrue(converted[1] == "3.600", "result not equal 3.600");
        }

        /// <summary>
        /// Array version of invariant fixed-decimal formatting, giving "3.600" in a string[].
        /// </summary>
        [TestMethod]
        public void CONVERTDATATYPE_GiveArrayOfDoubleWithFormatSpecified_ReturnCultureInvariantVectorOfStrings()
        {
            var array = new[] { 12.5, 3.6 };
            var result = default(object);

            var error = TypeCastServices.Convert(array, DataType.Null, out result, DataType.String, CultureInfo.InvariantCulture, "0.000");

            Assert.IsTrue(string.IsNullOrWhiteSpace(error), error);
            Assert.AreNotEqual(null, result, "no result");
            var converted = (string[])result;
            Assert.AreNotEqual(null, converted, "no vector");
            Assert.IsTrue(converted[1] == "3.600", "result not equal 3.600");
        }

        /// <summary>
        /// The same "0.000" pattern under de-DE. That culture's comma decimal separator gives
        /// "3,600" for 3.6, so the culture argument controls the separator.
        /// </summary>
        [TestMethod]
        public void CONVERTDATATYPE_GiveVectorOfDoubleWithFormatAndGermanCultureSpecified_ReturnCultureInvariantVectorOfStrings()
        {
            var array = new Vector<double>(12.5, 3.6);
            var result = default(object);

            var error = TypeCastServices.Convert(array, DataType.Null, out result, DataType.String, CultureInfo.GetCultureInfo("de-DE"), "0.000");

            Assert.IsTrue(string.IsNullOrWhiteSpace(error), error);
            Assert.AreNotEqual(null, result, "no result");
            var converted = (Vector<string>)result;
            Assert.AreNotEqual(null, converted, "no vector");
            Assert.IsTrue(converted[1] == "3,600", "result not equal 3,600");
        }

        /// <summary>
        /// Array version of de-DE fixed-decimal formatting: 3.6 gives "3,600".
        /// </summary>
        [TestMethod]
        public void CONVERTDATATYPE_GiveArrayOfDoubleWithFormatAndGermanCultureSpecified_ReturnCultureInvariantVectorOfStrings()
        {
            var array = new[] { 12.5, 3.6 };
            var result = default(object);

            var error = TypeCastServices.Convert(array, DataType.Null, out result, DataType.String, CultureInfo.GetCultureInfo("de-DE"), "0.000");

            Assert.IsTrue(string.IsNullOrWhiteSpace(error), error);
            Assert.AreNotEqual(null, result, "no result");
            var converted = (string[])result;
            Assert.AreNotEqual(null, converted, "no vector");
            Assert.IsTrue(converted[1] == "3,600", "result not equal 3,600");
        }

        /// <summary>
        /// de-DE culture with no format, so the default shortest form is used: 3.6 gives "3,6" with
        /// a comma and no padding.
        /// </summary>
        [TestMethod]
        public void CONVERTDATATYPE_GiveVectorOfDoubleWithGermanCultureSpecified_ReturnCultureInvariantVectorOfStrings()
        {
            var vector = new Vector<double>(12.5, 3.6);
            var result = default(object);

            var error = TypeCastServices.Convert(vector, DataType.Null, out result, DataType.String, CultureInfo.GetCultureInfo("de-DE"));

            Assert.IsTrue(string.IsNullOrWhiteSpace(error), error);
            Assert.AreNotEqual(null, result, "no result");
            var converted = (Vector<string>)result;
            Assert.AreNotEqual(null, converted, "no vector");
            Assert.IsTrue(converted[1] == "3,6", "result not equal 3,6");
        }

        /// <summary>
        /// Array version of de-DE default formatting: double[] in, string[] out, with 3.6 giving
        /// "3,6".
        /// </summary>
        [TestMethod]
        public void CONVERTDATATYPE_GiveArrayOfDoubleWithGermanCultureSpecified_ReturnCultureInvariantVectorOfStrings()
        {
            var array = new[] { 12.5, 3.6 };
            var result = default(object);

            var error = TypeCastServices.Convert(array, DataType.Null, out result, DataType.String, CultureInfo.GetCultureInfo("de-DE"));

            Assert.IsTrue(string.IsNullOrWhiteSpace(error), error);
            Assert.AreNotEqual(null, result, "no result");
            var converted = (string[])result;
            Assert.AreNotEqual(null, converted, "no vector");
            Assert.IsTrue(converted[1] == "3,6", "result not equal 3,6");
        }

        /// <summary>
        /// Int-to-string: 3 must become "3", with no decimal part added.
        /// </summary>
        [TestMethod]
        public void CONVERTDATATYPE_GiveVectorOfInt_ReturnCultureInvariantVectorOfStrings()
        {
            var vector = new Vector<int>(12, 3);
            var result = default(object);

            var error = TypeCastServices.Convert(vector, DataType.Null, out result, DataType.String); // default format, current culture

            Assert.IsTrue(string.IsNullOrWhiteSpace(error), error);
            Assert.AreNotEqual(null, result, "no result");
            var converted = (Vector<string>)result;
            Assert.AreNotEqual(null, converted, "no vector");
            Assert.IsTrue(converted[1] == "3", "result not equal 3");
        }

        /// <summary>
        /// Array version of int-to-string: int[] in, string[] out.
        /// </summary>
        [TestMethod]
        public void CONVERTDATATYPE_GiveArrayOfInt_ReturnCultureInvariantVectorOfStrings()
        {
            var array = new[] { 12, 3 };
            var result = default(object);

            var error = TypeCastServices.Convert(array, DataType.Null, out result, DataType.String); // default format, current culture

            Assert.IsTrue(string.IsNullOrWhiteSpace(error), error);
            Assert.AreNotEqual(null, result, "no result");
            var converted = (string[])result;
            Assert.AreNotEqual(null, converted, "no vector");
            Assert.IsTrue(converted[1] == "3", "result not equal 3");
        }

        /// <summary>
        /// String-to-string identity: "3" must come back unchanged in a Vector&lt;string&gt;.
        /// </summary>
        [TestMethod]
        public void CONVERTDATATYPE_GiveVectorOfString_ReturnCultureInvariantVectorOfStrings()
        {
            var vector = new Vector<string>("12", "3");
            var result = default(object);

            var error = TypeCastServices.Convert(vector, DataType.Null, out result, DataType.String); // default format, current culture

            Assert.IsTrue(string.IsNullOrWhiteSpace(error), error);
            Assert.AreNotEqual(null, result, "no result");
            var converted = (Vector<string>)result;
            Assert.AreNotEqual(null, converted, "no vector");
            Assert.IsTrue(converted[1] == "3", "result not equal 3");
        }

        /// <summary>
        /// Array version of the string identity case.
        /// </summary>
        [TestMethod]
        public void CONVERTDATATYPE_GiveArrayOfString_ReturnCultureInvariantVectorOfStrings()
        {
            var array = new[] { "12", "3" };
            var result = default(object);

            var error = TypeCastServices.Convert(array, DataType.Null, out result, DataType.String); // default format, current culture

            Assert.IsTrue(string.IsNullOrWhiteSpace(error), error);
            Assert.AreNotEqual(null, result, "no result");
            var converted = (string[])result;
            Assert.AreNotEqual(null, converted, "no vector");
            Assert.IsTrue(converted[1] == "3", "result not equal 3");
        }

        /// <summary>
        /// Bool-to-string: false must become the capitalised text "False", the same spelling the
        /// text-to-bool tests above accept as input.
        /// </summary>
        [TestMethod]
        public void CONVERTDATATYPE_GiveVectorOfBoolean_ReturnCultureInvariantVectorOfStrings()
        {
            var vector = new Vector<bool>(true, false);
            var result = default(object);

            var error = TypeCastServices.Convert(vector, DataType.Null, out result, DataType.String); // default format, current culture

            Assert.IsTrue(string.IsNullOrWhiteSpace(error), error);
            Assert.AreNotEqual(null, result, "no result");
            var converted = (Vector<string>)result;
            Assert.AreNotEqual(null, converted, "no vector");
            Assert.IsTrue(converted[1] == "False", "result not equal False");
        }

        /// <summary>
        /// Array version of bool-to-string: bool[] in, string[] out, with false giving "False".
        /// </summary>
        [TestMethod]
        public void CONVERTDATATYPE_GiveArrayOfBoolean_ReturnCultureInvariantVectorOfStrings()
        {
            var array = new[] { true, false };
            var result = default(object);

            var error = TypeCastServices.Convert(array, DataType.Null, out result, DataType.String); // default format, current culture

            Assert.IsTrue(string.IsNullOrWhiteSpace(error), error);
            Assert.AreNotEqual(null, result, "no result");
            var converted = (string[])result;
            Assert.AreNotEqual(null, converted, "no vector");
            Assert.IsTrue(converted[1] == "False", "result not equal False");
        }

        #endregion

    }
}
