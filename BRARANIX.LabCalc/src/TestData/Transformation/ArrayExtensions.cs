/*
 * Converts whole one-dimensional arrays between bool, int, double and string element types.
 * Convert maps the source and requested element types to DataType values, looks the pair up in
 * _dataConverters and runs the matching private converter over the full array. An array that
 * already has the requested type comes back unchanged. Each converter takes a start index and a
 * length, allocates a new array of that length and fills it by index, except the same-type
 * converters, which hand back the input array itself. String sources are parsed, and the first
 * element that fails to parse ends the whole call with an InvalidCastException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BRARANIX.LabCalc.Environment.Utilities;

namespace BRARANIX.LabCalc.TestData.Transformation
{
    public static class ArrayExtensions
    {
        /// <summary>
        /// Value key for a source and target Type pair; two instances are equal only when both From
        /// and To match, so the direction of a conversion matters.
        /// </summary>
        public struct Conversion : IEquatable<Conversion>
        {
            /// <summary>
            /// Each branch returns the very type it tested and any other type falls through
            /// unchanged, so the result always equals the argument.
            /// </summary>
            private static Type Prepare(Type source)
            {
                if (source == typeof(int[]))
                {
                    return typeof(int[]);
                }
                if (source == typeof(double[]))
                {
                    return typeof(double[]);
                }
                if (source == typeof(bool[]))
                {
                    return typeof(bool[]);
                }
                if (source == typeof(int))
                {
                    return typeof(int);
                }
                if (source == typeof(double))
                {
                    return typeof(double);
                }
                if (source == typeof(bool))
                {
                    return typeof(bool);
                }
                return source;
            }

            /// <summary>
            /// The this() call assigns the backing fields first, which a struct constructor needs
            /// before it may use the private property setters.
            /// </summary>
            public Conversion(Type from, Type to)
                : this()
            {
                From = Prepare(from);
                To = Prepare(to);
            }

            public Type From { get; private set; }

            public Type To { get; private set; }

            public bool Equals(Conversion other)
            {
                return From == other.From && To == other.To;
            }

            public override bool Equals(object obj)
            {
                return obj is Conversion && Equals((Conversion)obj);
            }

            /// <summary>
            /// XOR gives (A,B) and (B,A) the same hash and a pair of equal types a hash of zero;
            /// Equals still tells such keys apart.
            /// </summary>
            public override int GetHashCode()
            {
                return From.GetHashCode() ^ To.GetHashCode();
            }
        }

        /// <summary>
        /// Key type of _dataConverters, holding the source and target DataType of one conversion;
        /// equality and hashing follow the same scheme as Conversion.
        /// </summary>
        public struct ConversionData : IEquatable<ConversionData>
        {
            public TestData.DataModel.DataType From { get; private set; }

            public TestData.DataModel.DataType To { get; private set; }

            public ConversionData(TestData.DataModel.DataType from, TestData.DataModel.DataType to)
                : this()
            {
                From = from;
                To = to;
            }

            public bool Equals(ConversionData other)
            {
                return From == other.From && To == other.To;
            }

            public override bool Equals(object obj)
            {
                return obj is ConversionData && Equals((ConversionData)obj);
            }

            public override int GetHashCode()
            {
                return From.GetHashCode() ^ To.GetHashCode();
            }
        }

        /// <summary>
        /// Four targets each for Boolean, Int32 and Double sources and three for String. A pair
        /// with no entry, such as String to String, reaches the InvalidCastException in Convert
        /// unless the early same-type return catches it first.
        /// </summary>
        private static readonly IDictionary<ConversionData, Func<Array, long, long, Array>> _dataConverters = new Dictionary<ConversionData, Func<Array, long, long, Array>>
        {
            { new ConversionData(TestData.DataModel.DataType.Boolean, TestData.DataModel.DataType.Boolean), ConvertFromBooleanToBoolean },
            { new ConversionData(TestData.DataModel.DataType.Boolean, TestData.DataModel.DataType.Int32), ConvertFromBooleanToInt32 },
            { new ConversionData(TestData.DataModel.DataType.Boolean, TestData.DataModel.DataType.Double), ConvertFromBooleanToDouble },
            { new ConversionData(TestData.DataModel.DataType.Boolean, TestData.DataModel.DataType.String), ConvertFromBooleanToString },
            { new ConversionData(TestData.DataModel.DataType.Int32, TestData.DataModel.DataType.Int32), ConvertFromInt32ToInt32 },
            { new ConversionData(TestData.DataModel.DataType.Int32, TestData.DataModel.DataType.Boolean), ConvertFromInt32ToBoolean },
            { new ConversionData(TestData.DataModel.DataType.Int32, TestData.DataModel.DataType.Double), ConvertFromInt32ToDouble },
            { new ConversionData(TestData.DataModel.DataType.Int32, TestData.DataModel.DataType.String), ConvertFromInt32ToString },
            { new ConversionData(TestData.DataModel.DataType.Double, TestData.DataModel.DataType.Double), ConvertFromDoubleToDouble },
            { new ConversionData(TestData.DataModel.DataType.Double, TestData.DataModel.DataType.Boolean), ConvertFromDoubleToBoolean },
            { new ConversionData(TestData.DataModel.DataType.Double, TestData.DataModel.DataType.Int32), ConvertFromDoubleToInt32 },
            { new ConversionData(TestData.DataModel.DataType.Double, TestData.DataModel.DataType.String), ConvertFromDoubleToString },
            { new ConversionData(TestData.DataModel.DataType.String, TestData.DataModel.DataType.Boolean), ConvertFromStringToBoolean },
            { new ConversionData(TestData.DataModel.DataType.String, TestData.DataModel.DataType.Int32), ConvertFromStringToInt32 },
            { new ConversionData(TestData.DataModel.DataType.String, TestData.DataModel.DataType.Double), ConvertFromStringToDouble }
        };

        /// <summary>
        /// Returns either source itself or a new array of the same length. It throws
        /// ArgumentNullException for a null source, and InvalidCastException when the DataType pair
        /// has no converter or a string element fails to parse.
        /// </summary>
        public static Array Convert(this Array source, Type elementType)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            var sourceType = source.GetType();
            var sourceElementType = sourceType.GetElementType();
            // MakeArrayType builds the one-dimensional array type, e.g. typeof(double) gives
            // double[], which is compared with the source's runtime type to detect the no-op case.
            var destinationType = elementType.MakeArrayType();
            if (sourceType == destinationType)
            {
                return source;
            }
            Func<Array, long, long, Array> converter;
            // Both element types go through ToDataType, and the resulting pair is the dictionary
            // key.
            var conversionData = new ConversionData(sourceElementType.ToDataType(), elementType.ToDataType());
            if (_dataConverters.TryGetValue(conversionData, out converter))
            {
                // Start 0 and the full Length are passed, so each converter's target index equals
                // its source index; e.g. Length 3 gives last = 2 and the loop visits 0, 1 and 2.
                return converter(source, 0, source.Length);
            }
            throw new InvalidCastException(String.Format("Requested conversion from {0} to {1} doesn't exist.", sourceType, destinationType));
        }

        /// <summary>
        /// Returns the caller's array, not a copy, so later writes to the result change the input.
        /// </summary>
        private static Array ConvertFromBooleanToBoolean(Array value, long startIndex, long length)
        {
            return value;
        }

        /// <summary>
        ///  True==1, False==0
        /// </summary>
        private static Array ConvertFromBooleanToInt32(Array value, long startIndex, long length)
        {
            var source = value as bool[];
            var target = new int[length];
            // A zero length makes last equal startIndex - 1, so the loop is skipped and an empty
            // array is returned.
            for (long i = startIndex, last = startIndex + length - 1; i <= last; i++)
            {
                target[i] = source[i] ? 1 : 0;
            }
            return target;
        }

        /// <summary>
        ///  True==1, False==0
        /// </summary>
        private static Array ConvertFromBooleanToDouble(Array value, long startIndex, long length)
        {
            var source = value as bool[];
            var target = new double[length];
            for (long i = startIndex, last = startIndex + length - 1; i <= last; i++)
            {
                // The int 1 or 0 from the conditional widens to 1.0 or 0.0.
                target[i] = source[i] ? 1 : 0;
            }
            return target;
        }

        private static Array ConvertFromBooleanToString(Array value, long startIndex, long length)
        {
            var source = value as bool[];
            var target = new string[length];
            for (long i = startIndex, last = startIndex + length - 1; i <= last; i++)
            {
                // bool.ToString yields "True" or "False" with a capital first letter, which
                // bool.TryParse in the string-to-bool converter reads back.
                target[i] = source[i].ToString();
            }
            return target;
        }

        /// <summary>
        /// Ignores all arguments and returns a new zero-length array of T.
        /// </summary>
        private static Array ConvertFromNullToType<T>(Array value, long startIndex, long length)
        {
            return Array.CreateInstance(typeof(T), 0);
        }

        /// <summary>
        /// Ignores all arguments and returns null.
        /// </summary>
        private static Array ConvertFromTypeToNull<T>(Array value, long startIndex, long length)
        {
            return null;
        }

        /// <summary>
        /// 0 == False, not equal 0 == True
        /// </summary>
        private static Array ConvertFromInt32ToBoolean(Array value, long startIndex, long length)
        {
            var source = value as int[];
            var target = new bool[length];
            for (long i = startIndex, last = startIndex + length - 1; i <= last; i++)
            {
                // For example -5 and 7 both give true; only 0 gives false.
                target[i] = source[i] == 0 ? false : true;
            }
            return target;
        }

        private static Array ConvertFromInt32ToInt32(Array value, long startIndex, long length)
        {
            // The as cast yields the same int[] instance, so no copy is made.
            var source = value as int[];
            return source;
        }

        private static Array ConvertFromInt32ToDouble(Array value, long startIndex, long length)
        {
            var source = value as int[];
            var target = new double[length];
            for (long i = startIndex, last = startIndex + length - 1; i <= last; i++)
            {
                // Every int is exactly representable as a double, so this widening loses nothing.
                target[i] = source[i];
            }
            return target;
        }

        private static Array ConvertFromInt32ToString(Array value, long startIndex, long length)
        {
            var source = value as int[];
            var target = new string[length];
            for (long i = startIndex, last = startIndex + length - 1; i <= last; i++)
            {
                // int.ToString() formats with the current culture, while the double-to-string
                // converter always uses the invariant culture.
                target[i] = source[i].ToString();
            }
            return target;
        }

        private static Array ConvertFromDoubleToDouble(Array value, long startIndex, long length)
        {
            // Same instance as the input, as with the int case.
            var source = value as double[];
            return source;
        }

        /// <summary>
        /// 0 == False, not equal 0 == True
        /// </summary>
        private static Array ConvertFromDoubleToBoolean(Array value, long startIndex, long length)
        {
            var source = value as double[];
            var target = new bool[length];
            for (long i = startIndex, last = startIndex + length - 1; i <= last; i++)
            {
                // NaN compares unequal to 0 and so becomes true, while -0.0 equals 0 and becomes
                // false.
                target[i] = source[i] == 0 ? false : true;
            }
            return target;
        }

        private static Array ConvertFromDoubleToInt32(Array value, long startIndex, long length)
        {
            var source = value as double[];
            var target = new int[length];
            for (long i = startIndex, last = startIndex + length - 1; i <= last; i++)
            {
                // Math.Round without a mode rounds halves to the nearest even integer, so 2.5
                // gives 2, 3.5 gives 4 and -1.5 gives -2 before the cast to int.
                target[i] = (int)Math.Round(source[i]);
            }
            return target;
        }

        private static Array ConvertFromDoubleToString(Array value, long startIndex, long length)
        {
            var source = value as double[];
            var target = new string[length];
            for (long i = startIndex, last = startIndex + length - 1; i <= last; i++)
            {
                // The invariant culture always uses a dot, e.g. 1.5 becomes "1.5" whatever the
                // machine's settings.
                target[i] = source[i].ToString(CultureInfo.InvariantCulture);
            }
            return target;
        }

        private static Array ConvertFromStringToBoolean(Array value, long startIndex, long length)
        {
            var source = value as string[];
            var target = new bool[length];
            bool temp;
            for (long i = startIndex, last = startIndex + length - 1; i <= last; i++)
            {
                // bool.TryParse accepts "true" or "false" in any letter case with surrounding
                // white space; "1", "yes" or null fail and end the whole conversion with an
                // exception, so no partial array is returned.
                if (bool.TryParse(source[i], out temp))
                {
                    target[i] = temp;
                }
                else
                {
                    throw new InvalidCastException(string.Format("Failed to cast '{0}' into {1}", source[i], typeof(bool)));
                }
            }
            return target;
        }

        private static Array ConvertFromStringToInt32(Array value, long startIndex, long length)
        {
            var source = value as string[];
            var target = new int[length];
            int temp;
            for (long i = startIndex, last = startIndex + length - 1; i <= last; i++)
            {
                // int.TryParse uses integer style and the current culture; "12" and " -3 " parse,
                // while "1.0" or a value beyond the int range fails and throws.
                if ( int.TryParse(source[i], out temp))
                {
                    target[i] = temp;
                }
                else
                {
                    throw new InvalidCastException(string.Format("Failed to cast '{0}' into {1}", source[i], typeof(int)));
                }
            }
            return target;
        }

        private static Array ConvertFromStringToDouble(Array value, long startIndex, long length)
        {
            var source = value as string[];
            var target = new double[length];
            double temp;
            for (long i = startIndex, last = startIndex + length - 1; i <= last; i++)
            {
                // The helper turns commas into dots and parses invariantly, so "3,5" yields 3.5;
                // it reports a NaN result as failure, so the text "NaN" also throws here.
                if (TypeCastServices.TryStringToDoubleCultureInvariant(source[i], out temp))
                {
                    target[i] = temp;
                }
                else
                {
                    throw new InvalidCastException(string.Format("Failed to cast '{0}' into {1}", source[i], typeof(double)));
                }
            }
            return target;
        }

    }
}
