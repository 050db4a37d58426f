using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using BRARANIX.LabCalc.Environment.Settings;

namespace BRARANIX.LabCalc.Environment.Utilities
{
    /// <summary>
    /// Class contains specific methods for editing XML content.
    /// </summary>
    public class XmlContentCorrector
    {
        /// <summary>
        /// Splits the <see cref="Int64"/> value into a LowInt32 and a high-order Int32 values.
        /// </summary>
        /// <param name="a">Value for splitting.</param>
        /// <returns>Lo and Hi word of splitted value.</returns>
        public static int[] long2doubleInt(Int64 a)
        {
            // Masking keeps the lower 32 bits; the cast reinterprets them, so 0xFFFFFFFF becomes
            // -1.
            int valueLow = (int)(a & 0xffffffff);
            // The mask after the arithmetic shift drops sign extension, so the high word is the
            // raw upper 32 bits.
            int valueHigh = (int)((a >> 32) & 0xffffffff);
            return new int[] {valueLow, valueHigh};
        }

        /// <summary>
        /// Splits the <see cref="DateTime"/> value into a low-order Int32 value and a high-order Int32 values.
        /// </summary>
        /// <param name="dt"><see cref="DateTime"/> for splitting.</param>
        /// <returns>Lo and Hi word of splitted value.</returns>
        public static int[] time2doubleInt(System.DateTime dt)
        {
            long longValue = dt.Ticks;

            // Ticks are split the same way as long2doubleInt; doubleInt2time reverses it.
            int valueLow = (int)(longValue & 0xffffffff);
            int valueHigh = (int)((longValue >> 32) & 0xffffffff);

            int[] result = { valueLow, valueHigh };
            return result;
        }

        /// <summary>
        /// Constructs an <see cref="Int64"/> from combined low-order and high-order <see cref="Int32"/> values.
        /// </summary>
        /// <param name="valueLow">Low-order double word.</param>
        /// <param name="valueHigh">High-order double word.</param>
        /// <returns>An 64-bit signed integer.</returns>
        public static long doubleInt2long(int valueLow, int valueHigh)
        {
            // The cast to uint stops a negative low word from sign-extending over the high bits;
            // -1 and 0 give 4294967295.
            return ((long)valueHigh << 32) | ((uint)valueLow);
        }

        /// <summary>
        /// Constructs an <see cref="DateTime"/> from combined low-order and high-order <see cref="Int32"/> values.
        /// </summary>
        /// <param name="valueLow">Low-order double word.</param>
        /// <param name="valueHigh">High-order double word.</param>
        /// <returns>A data and time value that represents.</returns>
        public static DateTime doubleInt2time(int valueLow, int valueHigh)
        {
            // Throws ArgumentOutOfRangeException if the recombined ticks exceed the DateTime
            // range.
            return new DateTime(((long)valueHigh << 32) | ((uint)valueLow));
        }

        /// <summary>
        /// Converts symbol of the name to compatable with Visual Basic.
        /// </summary>
        /// <param name="name">Original name.</param>
        /// <returns>Converted name.</returns>
        public static string GetCorrectVBName(string name)
        {
            var modifiedName = name;

            // Substitutions run in dictionary order, so a replacement value containing a later key
            // is replaced again.
            foreach (KeyValuePair<string, string> kp in Constants.Substitutions.SymbolDictionary)
            {
                if (modifiedName.Contains(kp.Key))
                {
                    modifiedName = modifiedName.Replace(kp.Key, kp.Value);
                }
            }

            return modifiedName;
        }

        /// <summary>
        /// Replaces acceptable characters for logical expression.
        /// </summary>
        /// <param name="logicalExprerssion">Logical expression.</param>
        /// <returns>Editted logical expression.</returns>
        public static string EscapeReplece(string logicalExprerssion)
        {
            // Everything but ASCII letters, digits and underscore becomes an underscore, one per
            // character, so "a>=b" becomes "a__b".
            Regex r = new Regex("[^a-zA-Z_0-9]", RegexOptions.IgnoreCase);

            return r.Replace(logicalExprerssion, "_");
        }
    }
}
