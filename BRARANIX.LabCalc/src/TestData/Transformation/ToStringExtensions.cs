/*
 * Formats a vector's values as a string vector. The two short overloads pass an empty format and
 * the invariant culture to the full form. That form formats double vectors element by element,
 * applying format when one is given, and hands every other vector to Cast<string>. A format that
 * fails the pattern check returns null with errorMessage set; otherwise errorMessage is empty.
 */
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.TestData.DataModel;
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace BRARANIX.LabCalc.TestData.Transformation
{
    public static class ToStringExtensions
    {
        public static TypedVectorBase<string> ToString(this VectorBase vector, out string errorMessage)
        {
            return ToString(vector, string.Empty, CultureInfo.InvariantCulture, out errorMessage);
        }

        public static TypedVectorBase<string> ToString(this VectorBase vector, string format, out string errorMessage)
        {
            return ToString(vector, format, CultureInfo.InvariantCulture, out errorMessage);
        }

        public static TypedVectorBase<string> ToString(this VectorBase vector, string format, IFormatProvider regionalSettings, out string errorMessage)
        {
            // The unescaped dot matches any single character, so "0.00" and "0,0" pass while
            // "#.##", "N2" or "0" fail.
            const string formatPattern = @"^0+.0+$";
            errorMessage = string.Empty;
            string[] result;

            if (vector is TypedVectorBase<double>)
            {
                if (!string.IsNullOrEmpty(format))
                {
                    if (!Regex.IsMatch(format, formatPattern))
                    {
                        errorMessage = String.Format(Strings.TransformationFailed_, Strings.FormatWrongType);
                        return null;
                    }

                    result = new string[vector.Size];
                    for (int i = 0; i < vector.Size; i++)
                        result[i] = ((TypedVectorBase<double>)vector)[i].ToString(format, regionalSettings);
                    return new Vector<string>(result);
                }
                else
                {
                    result = new string[vector.Size];
                    for (int i = 0; i < vector.Size; i++)
                        result[i] = ((TypedVectorBase<double>)vector)[i].ToString(regionalSettings);
                    return new Vector<string>(result);
                }
            }
            else
                return vector.Cast<string>();
        }
    }
}
