using System;
using System.Globalization;

namespace BRARANIX.LabCalc.Environment.Utilities
{
    public static class StringToNullableExtension
    {
        #region SDV06-BIT002 BIT INI and ASCII Import
        /// <summary>
        /// Convert string to Double. If convertion is unsuccessful return 0.
        /// </summary>
        /// <param name="s">The input string that should be converted.</param>
        /// <returns>Converted double or 0.</returns>
        public static double ToDoubleNullable(this string s)
        {
            // Parsing uses the invariant culture, so "." is the decimal separator whatever the
            // machine locale.
            double result;
            if (Double.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out result))
            {
                return result;
            }
            // Unparsable or null input gives 0, indistinguishable from a real zero.
            return 0;
        }

        /// <summary>
        /// Convert string to Boolean. If convertion is unsuccessful return false.
        /// </summary>
        /// <param name="s">The input string that should be converted.</param>
        /// <returns>Converted Boolean or false.</returns>
        public static Boolean ToBooleanNullable(this string s)
        {
            Boolean result;
            if (Boolean.TryParse(s, out result))
            {
                return result;
            }
            // Only "true" or "false" in any case parse; anything else gives false.
            return false;
        }

        /// <summary>
        /// Convert string to Integer. If convertion is unsuccessful return 0.
        /// </summary>
        /// <param name="s">The input string that should be converted.</param>
        /// <returns>Converted Integer or 0.</returns>
        public static int ToInt32Nullable(this string s)
        {
            int result;
            if (int.TryParse(s, out result))
            {
                return result;
            }
            // Out-of-range numbers such as 3000000000 also give 0.
            return 0;
        }
        #endregion
    }
}
