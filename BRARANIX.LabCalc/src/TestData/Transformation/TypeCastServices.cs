/*
 * Converts values between the Boolean, Int32, Double and String data types, for both typed vectors
 * and plain arrays. Problems come back as a returned message rather than an exception. Each public
 * Convert overload forwards to the six-argument form, which sends arrays to ConvertArray and
 * otherwise dispatches on inType and outType to the vectors' Cast and ToString members. An empty
 * string means success with the result in outVal, and any other string is a message built from the
 * Strings resources. The comma-tolerant string-to-double helpers are used by ConvertArray and by
 * ArrayExtensions.
 */
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.TestData.DataModel;
using System;
using System.Globalization;

namespace BRARANIX.LabCalc.TestData.Transformation
{
    public static class TypeCastServices
    {
        /// <summary>
        /// Parses value as a double with a comma read as a decimal point, and returns errorVal
        /// instead of failing for null, unparsable text or any exception.
        /// </summary>
        public static double StringToDoubleCultureInvariant(string value, double errorVal)
        {
            try
            {
                if (value == null)
                    return errorVal;

                double ret = errorVal;

                // Every comma becomes a dot first, so "1,5" gives 1.5, "1,000" reads as 1.0 rather
                // than 1000, and "1,000.5" becomes "1.000.5" and returns errorVal.
                // NumberStyles.Any also admits exponents and parentheses, e.g. "1e3" gives 1000.
                if (!double.TryParse(value.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out ret))
                {
                    return errorVal;
                }

                return ret;
            }
            catch (Exception)
            {
                return errorVal;
            }

        }

        /// <summary>
        /// NaN is the failure marker: on failure output is NaN and the result is false, so a
        /// successful parse of the text "NaN" is also reported as false.
        /// </summary>
        public static bool TryStringToDoubleCultureInvariant(string value, out double output)
        {
            output = TypeCastServices.StringToDoubleCultureInvariant(value, Double.NaN);
            if (Double.IsNaN(output))
                return false;
            else
                return true;
        }

        /// <summary>
        /// Uses the invariant culture and no format.
        /// </summary>
        public static string Convert(object inVal, DataType inType, out object outVal, DataType outType)
        {
            return Convert(inVal, inType, out outVal, outType, CultureInfo.InvariantCulture, string.Empty);
        }

        /// <summary>
        /// Keeps the given culture with an empty format, so doubles turned into strings use general
        /// formatting.
        /// </summary>
        public static string Convert(object inVal, DataType inType, out object outVal, DataType outType, CultureInfo regionalSettings)
        {
            return Convert(inVal, inType, out outVal, outType, regionalSettings, string.Empty);
        }

        /// <summary>
        /// outVal starts as null and stays so unless a conversion result is assigned. The culture
        /// and format only affect the double-to-string path here and the array paths in
        /// ConvertArray.
        /// </summary>
        public static string Convert(object inVal, DataType inType, out object outVal, DataType outType, CultureInfo regionalSettings, string format)
        {
            outVal = null;

            if (inVal == null)
            {
                // inVal is null here, so the placeholder is filled with an empty argument.
                return String.Format(Strings.ArgumentNotDefined_, inVal);
            }

            // Arrays take a separate path that works on plain T[] values and handles a null
            // culture itself.
            if (inVal is Array)
            {
                return ConvertArray(inVal, inType, out outVal, outType, regionalSettings, format);
            }

            // A null culture falls back to invariant; only the double-to-string case below uses
            // it.
            if (regionalSettings == null)
                regionalSettings = CultureInfo.InvariantCulture;

            TypedVectorBase<double> doubleVector = null;
            TypedVectorBase<bool> booleanVector = null;
            TypedVectorBase<string> stringVector = null;
            TypedVectorBase<int> intVector = null;

            // With no declared type, the runtime vector type decides, and anything that is not a
            // double, int or bool vector is treated as string.
            if (inType == DataType.Null)
            {
                if (inVal is TypedVectorBase<double>)
                    inType = DataType.Double;
                else if (inVal is TypedVectorBase<int>)
                    inType = DataType.Int32;
                else if (inVal is TypedVectorBase<bool>)
                    inType = DataType.Boolean;
                else
                    inType = DataType.String;
            }

            try
            {
                switch (inType)
                {
                    case DataType.Null:
                        {
                            try
                            {
                                if (inVal is Vector<double>)
                                {
                                    doubleVector = inVal as TypedVectorBase<double>;
                                    return Convert(doubleVector, DataType.Double, out outVal, outType);
                                }
                                else
                                {
                                    stringVector = inVal as TypedVectorBase<string>;
                                    return Convert(stringVector, DataType.String, out outVal, outType);
                                }
                            }
                            catch (System.Exception)
                            {
                                stringVector = inVal as TypedVectorBase<string>;
                                return Convert(stringVector, DataType.String, out outVal, outType);
                            }
                        }

                    // inVal is read through an as cast; if it is not a TypedVectorBase<bool>, the
                    // cast yields null, the member call throws, and the outer catch turns that
                    // into a TransformationFailed_ message. The other input types behave the same
                    // way.
                    case DataType.Boolean:
                        {
                            switch (outType)
                            {
                                case DataType.Boolean:
                                    booleanVector = inVal as TypedVectorBase<bool>;
                                    outVal = booleanVector.Cast<bool>();
                                    break;
                                case DataType.Int32:
                                    booleanVector = inVal as TypedVectorBase<bool>;
                                    outVal = booleanVector.Cast<int>();
                                    break;
                                case DataType.Double:
                                    booleanVector = inVal as TypedVectorBase<bool>;
                                    outVal = booleanVector.Cast<double>();
                                    break;
                                case DataType.String:
                                    booleanVector = inVal as TypedVectorBase<bool>;
                                    string errorMessage;
                                    // ToString on a non-double vector goes through Cast<string>
                                    // and leaves errorMessage empty, so the break and the final
                                    // empty return report the same result.
                                    outVal = booleanVector.ToString(out errorMessage);
                                    break;
                                default:
                                    return Strings.TransformationUndefinedOutputType;
                            }
                            break;
                        }
                    case DataType.Int32:
                        {
                            switch (outType)
                            {
                                case DataType.Boolean:
                                    intVector = inVal as TypedVectorBase<int>;
                                    outVal = intVector.Cast<bool>();
                                    break;
                                case DataType.Int32:
                                    intVector = inVal as TypedVectorBase<int>;
                                    outVal = intVector.Cast<int>();
                                    break;
                                case DataType.Double:
                                    intVector = inVal as TypedVectorBase<int>;
                                    outVal = intVector.Cast<double>();
                                    break;
                                case DataType.String:
                                    intVector = inVal as TypedVectorBase<int>;
                                    string errorMessage;
                                    // For an int vector this message is always empty, because
                                    // ToString sets a message only for double vectors.
                                    outVal = intVector.ToString(out errorMessage);
                                    return errorMessage;
                                default:
                                    return Strings.TransformationUndefinedOutputType;
                            }
                            break;

                        }
                    case DataType.Double:
                        {
                            doubleVector = inVal as TypedVectorBase<double>;
                            switch (outType)
                            {
                                case DataType.Boolean:
                                    outVal = doubleVector.Cast<bool>();
                                    break;
                                case DataType.Int32:
                                    doubleVector = inVal as TypedVectorBase<double>;
                                    outVal = doubleVector.Cast<int>();
                                    break;
                                case DataType.Double:
                                    doubleVector = inVal as TypedVectorBase<double>;
                                    outVal = doubleVector.Cast<double>();
                                    break;
                                case DataType.String:
                                    doubleVector = inVal as TypedVectorBase<double>;
                                    string errorMessage;
                                    // Only this path passes the caller's format and culture. A
                                    // non-empty format that fails ToString's pattern check sets
                                    // outVal to null and returns the message.
                                    outVal = doubleVector.ToString(format, regionalSettings, out errorMessage);
                                    return errorMessage;
                                default:
                                    return Strings.TransformationUndefinedOutputType;
                            }
                            break;
                        }
                    case DataType.String:
                        {
                            stringVector = inVal as TypedVectorBase<string>;
                            switch (outType)
                            {
                                case DataType.Boolean:
                                    outVal = stringVector.Cast<bool>();
                                    break;
                                case DataType.Int32:
                                    stringVector = inVal as TypedVectorBase<string>;
                                    outVal = stringVector.Cast<int>();
                                    break;
                                case DataType.Double:
                                    stringVector = inVal as TypedVectorBase<string>;
                                    outVal = stringVector.Cast<double>();
                                    break;
                                case DataType.String:
                                    stringVector = inVal as TypedVectorBase<string>;
                                    string errorMessage;
                                    outVal = stringVector.ToString(out errorMessage);
                                    return errorMessage;
                                default:
                                    return Strings.TransformationUndefinedOutputType;
                            }
                            break;
                        }
                    default:
                        // Reached for any DataType the switch does not list.
                        return Strings.TransformationUndefinedInputType;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the casts, including one caused by a null from a failed as
                // cast, comes back as a TransformationFailed_ message instead of propagating.
                return String.Format(Strings.TransformationFailed_, ex.Message);
            }

            // Reached only by cases that break after storing outVal, which means success.
            return string.Empty;
        }

        /// <summary>
        /// Array counterpart of Convert, with the same message convention. On a parse failure it
        /// returns an error message with outVal null.
        /// </summary>
        private static string ConvertArray(object inVal, DataType inType, out object outVal, DataType outType, CultureInfo regionalSettings, string format)
        {
            outVal = null;

            try
            {
                if (inVal == null)
                {
                    return String.Format(Strings.ArgumentNotDefined_, inVal);
                }

                if (regionalSettings == null)
                    regionalSettings = CultureInfo.InvariantCulture;

                // The runtime array's element type fills in a missing type; any other array, e.g.
                // float[] or object[], is treated as string and the later as cast then fails.
                if (inType == DataType.Null)
                {
                    if (inVal is double[])
                        inType = DataType.Double;
                    else if (inVal is int[])
                        inType = DataType.Int32;
                    else if (inVal is bool[])
                        inType = DataType.Boolean;
                    else
                        inType = DataType.String;
                }

                // Same declared types return the input array itself, not a copy, before its
                // element type is checked; writes to outVal change inVal.
                if (inType == outType)  // optimization...
                {
                    outVal = inVal;
                    return String.Empty;
                }

                double[] doubleArray;
                int[] intArray;
                bool[] boolArray;
                string[] stringArray;

                switch (inType)
                {
                    case DataType.Double:
                        {
                            double[] doubleArrayIn = inVal as double[];
                            // A runtime array that does not match the declared type returns an
                            // empty message with outVal still null, so callers must check outVal
                            // as well as the message.
                            if (doubleArrayIn == null)
                                return String.Empty;

                            switch (outType)
                            {
                                case DataType.Double:
                                    outVal = doubleArrayIn;
                                    return String.Empty;

                                case DataType.Int32:
                                    // Math.Round rounds halves to even: 2.5 gives 2, 3.5 gives 4
                                    // and -1.5 gives -2.
                                    intArray = new int[doubleArrayIn.Length];
                                    for (int i = 0; i < doubleArrayIn.Length; i++)
                                        intArray[i] = (int)Math.Round(doubleArrayIn[i]);

                                    outVal = intArray;
                                    return String.Empty;

                                case DataType.Boolean:
                                    // Convert.ToBoolean gives false only for 0, including -0.0;
                                    // NaN and every other value give true.
                                    boolArray = new bool[doubleArrayIn.Length];
                                    for (int i = 0; i < doubleArrayIn.Length; i++)
                                        boolArray[i] = System.Convert.ToBoolean(doubleArrayIn[i]);

                                    outVal = boolArray;
                                    return String.Empty;

                                case DataType.String:
                                    // Both format and culture apply, e.g. 1234.5 with an empty
                                    // format under de-DE gives "1234,5"; an invalid format string
                                    // throws and is caught below.
                                    stringArray = new string[doubleArrayIn.Length];
                                    for (int i = 0; i < doubleArrayIn.Length; i++)
                                        stringArray[i] = doubleArrayIn[i].ToString(format, regionalSettings);

                                    outVal = stringArray;
                                    return String.Empty;

                                default:
                                    return Strings.TransformationUndefinedOutputType;
                            }
                        } // case double

                    case DataType.Int32:
                        {
                            int[] intArrayIn = inVal as int[];
                            if (intArrayIn == null)
                                return String.Empty;

                            switch (outType)
                            {
                                case DataType.Double:
                                    // Exact, because every int has an equal double.
                                    doubleArray = new double[intArrayIn.Length];
                                    for (int i = 0; i < intArrayIn.Length; i++)
                                        doubleArray[i] = System.Convert.ToDouble(intArrayIn[i]);

                                    outVal = doubleArray;
                                    return String.Empty;

                                case DataType.Int32:
                                    outVal = intArrayIn;
                                    return String.Empty;

                                case DataType.Boolean:
                                    // Any non-zero int becomes true.
                                    boolArray = new bool[intArrayIn.Length];
                                    for (int i = 0; i < intArrayIn.Length; i++)
                                        boolArray[i] = System.Convert.ToBoolean(intArrayIn[i]);

                                    outVal = boolArray;
                                    return String.Empty;

                                case DataType.String:
                                    stringArray = new string[intArrayIn.Length];
                                    for (int i = 0; i < intArrayIn.Length; i++)
                                        stringArray[i] = intArrayIn[i].ToString(format, regionalSettings);

                                    outVal = stringArray;
                                    return String.Empty;

                                default:
                                    return Strings.TransformationUndefinedOutputType;
                            }
                        } // case int


                    case DataType.Boolean:
                        {
                            bool[] boolArrayIn = inVal as bool[];
                            if (boolArrayIn == null)
                                return String.Empty;

                            switch (outType)
                            {
                                case DataType.Double:
                                    // true becomes 1.0 and false 0.0.
                                    doubleArray = new double[boolArrayIn.Length];
                                    for (int i = 0; i < boolArrayIn.Length; i++)
                                        doubleArray[i] = System.Convert.ToDouble(boolArrayIn[i]);

                                    outVal = doubleArray;
                                    return String.Empty;

                                case DataType.Int32:
                                    // true becomes 1 and false 0.
                                    intArray = new int[boolArrayIn.Length];
                                    for (int i = 0; i < boolArrayIn.Length; i++)
                                        intArray[i] = System.Convert.ToInt32(boolArrayIn[i]);

                                    outVal = intArray;
                                    return String.Empty;

                                case DataType.Boolean:
                                    outVal = boolArrayIn;
                                    return String.Empty;

                                case DataType.String:
                                    stringArray = new string[boolArrayIn.Length];
                                    // Boolean.ToString ignores the provider, so the text is always
                                    // "True" or "False".
                                    for (int i = 0; i < boolArrayIn.Length; i++)
                                        stringArray[i] = boolArrayIn[i].ToString(regionalSettings);

                                    outVal = stringArray;
                                    return String.Empty;

                                default:
                                    return Strings.TransformationUndefinedOutputType;
                            }
                        } // case bool

                    case DataType.String:
                        {
                            string[] stringArrayIn = inVal as string[];
                            if (stringArrayIn == null)
                                return String.Empty;

                            switch (outType)
                            {
                                case DataType.Double:
                                    doubleArray = new double[stringArrayIn.Length];
                                    double doubleTempValue;
                                    for (int i = 0; i < stringArrayIn.Length; i++)
                                    {
                                        // The culture is compared by reference: only
                                        // CultureInfo.InvariantCulture itself uses the
                                        // comma-tolerant helper, where "1,5" gives 1.5. Any other
                                        // culture parses with NumberStyles.Any under its own
                                        // separators, so "1,5" gives 1.5 under de-DE but 15 under
                                        // en-US, where the comma is a group separator.
                                        if ((regionalSettings == CultureInfo.InvariantCulture)
                                                ? !TypeCastServices.TryStringToDoubleCultureInvariant(stringArrayIn[i], out doubleTempValue)
                                                : !double.TryParse(stringArrayIn[i], NumberStyles.Any, regionalSettings, out doubleTempValue)
                                           )
                                        {
                                            // The first bad element ends the call, and the
                                            // elements already converted are dropped.
                                            outVal = null;
                                            return String.Format(Strings.TransformationFailed_, stringArrayIn[i]);
                                        }
                                        else
                                        {
                                            doubleArray[i] = doubleTempValue;
                                        }
                                    }

                                    outVal = doubleArray;
                                    return String.Empty;

                                case DataType.Int32:
                                    intArray = new int[stringArrayIn.Length];
                                    int intTempValue;
                                    for (int i = 0; i < stringArrayIn.Length; i++)
                                    {
                                        // NumberStyles.Any lets Int32 parsing accept a decimal
                                        // point only with zero fractional digits, so "5.00" gives
                                        // 5 while "5.5" fails; parentheses mean negative, so "(3)"
                                        // gives -3.
                                        if (!Int32.TryParse(stringArrayIn[i], NumberStyles.Any, regionalSettings, out intTempValue))
                                        {
                                            outVal = null;
                                            return String.Format(Strings.TransformationFailed_, stringArrayIn[i]);
                                        }
                                        else
                                        {
                                            intArray[i] = intTempValue;
                                        }
                                    }

                                    outVal = intArray;
                                    return String.Empty;

                                case DataType.Boolean:
                                    boolArray = new bool[stringArrayIn.Length];
                                    bool tempValueBool;
                                    for (int i = 0; i < stringArrayIn.Length; i++)
                                    {
                                        // Boolean.TryParse ignores the culture and accepts only
                                        // "true" or "false" in any letter case, so "1" fails.
                                        if (!Boolean.TryParse(stringArrayIn[i], out tempValueBool))
                                        {
                                            outVal = null;
                                            return String.Format(Strings.TransformationFailed_, stringArrayIn[i]);
                                        }
                                        else
                                            boolArray[i] = tempValueBool;
                                    }

                                    outVal = boolArray;
                                    return String.Empty;

                                case DataType.String:
                                    outVal = stringArrayIn;
                                    return String.Empty;

                                default:
                                    return Strings.TransformationUndefinedOutputType;
                            }
                        } // case string

                    default:
                        return Strings.TransformationUndefinedInputType;
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as a FormatException from an invalid format string, comes
                // back as a TransformationFailed_ message instead of being thrown.
                return String.Format(Strings.TransformationFailed_, ex.Message);
            }
        }
    }
}
