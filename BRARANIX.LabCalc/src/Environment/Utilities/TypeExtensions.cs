/*
 * Converts between CLR types and the DataType enumeration in both directions. ToDataType maps the
 * plain, nullable and array forms of bool, int and double, plus string and string[], onto one
 * DataType each. A round trip through ToType therefore keeps only the element type: typeof(int[])
 * becomes Int32 and then typeof(int). ToNullableType gives the nullable form of value types
 * instead.
 */
using System;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.TestData.DataModel;

namespace BRARANIX.LabCalc.Environment.Utilities
{
    /// <summary>
    ///     Available extension names.
    /// </summary>
    public static class TypeExtensions
    {
        public static DataType ToDataType(this Type type)
        {
            // A null type maps to DataType.Null rather than throwing, but ToType and
            // ToNullableType both reject that value, so it cannot be converted back.
            if (type == null)
            {
                return DataType.Null;
            }
            if ((type == typeof(bool?)) || (type == typeof(bool)) || (type == typeof(bool[])))
            {
                return DataType.Boolean;
            }
            if ((type == typeof(int?)) || (type == typeof(int)) || (type == typeof(int[])))
            {
                return DataType.Int32;
            }
            if ((type == typeof(double?)) || (type == typeof(double)) || (type == typeof(double[])))
            {
                return DataType.Double;
            }
            if ((type == typeof(string)) || (type == typeof(string[])))
            {
                return DataType.String;
            }
            // Any other type ends here with the localized message, including long, decimal and
            // arrays of nullables such as int?[].
            throw new ArgumentException(string.Format(Strings.TypeCannotBeConvertedIntoEnumeration, type.ToString(), "DataType"), nameof(type));
        }


        public static Type ToType(this DataType dType) {
            switch (dType) {
                case DataType.Null:
                    throw new ArgumentException($"{nameof(DataType.Null)} cannot be converted into System.Type.");
                case DataType.Boolean:
                    return typeof(bool);
                case DataType.Double:
                    return typeof(double);
                case DataType.Int32:
                    return typeof(int);
                case DataType.String:
                    return typeof(string);

                default:
                    // Reached only for values outside the declared members, such as an integer
                    // cast to DataType.
                    throw new ArgumentOutOfRangeException($"Data type must refer to valid enum value.");
            }
        }

        /// <summary>
        /// Returns the Nullable forms of the value types that ToType returns; String stays string.
        /// </summary>
        public static Type ToNullableType(this DataType dType) {
            // Follows the same rules as ToType: Null and undefined values throw, and String maps
            // to string in both methods because it is already a reference type.
            switch (dType) {
                case DataType.Null:
                    throw new ArgumentException($"{nameof(DataType.Null)} cannot be converted into System.Type.", nameof(dType));
                case DataType.Boolean:
                    return typeof(bool?);
                case DataType.Double:
                    return typeof(double?);
                case DataType.Int32:
                    return typeof(int?);
                case DataType.String:
                    return typeof(string);

                default:
                    throw new ArgumentOutOfRangeException(nameof(dType), $"Data type must refer to valid enum value.");
            }
        }
    }
}
