using System;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.TestData.DataModel;

namespace BRARANIX.LabCalc.TestData.Transformation.UnitProvider
{
    /// <summary>
    /// A unit conversion uses given offset and factor to shift raw values of the conversion object
    /// </summary>
    public sealed class UnitConversionDirective
    {
        /// <summary>
        /// any non shiftable data may use NaN, like booleans
        /// </summary>
        private readonly double _offset, _factor;

        /// <summary>
        /// Units are never null after construction; a null argument is stored as an empty string,
        /// so the ordinal comparisons below need no null check.
        /// </summary>
        private readonly string _sourceUnit, _targetUnit;

        /// <summary>
        /// When false, every Convert overload reports an error unless the two units already match,
        /// ignoring case.
        /// </summary>
        private readonly bool _canConvert;

        /// <summary>
        /// Offset, which is added to raw values before conversion
        /// </summary>
        public double Offset => _offset;

        /// <summary>
        /// Factor, which is used to convert raw values into units
        /// </summary>
        public double Factor => _factor;

        /// <summary>
        /// Unit description of the actual values of the conversion object
        /// </summary>
        public string SourceUnit => _sourceUnit;

        /// <summary>
        /// Unit description after the conversion
        /// </summary>
        public string TargetUnit => _targetUnit;

        /// <summary>
        /// Describes weather the units are convertible.
        /// </summary>
        public bool CanConvert => _canConvert;

        /// <summary>
        /// Default constructor, does example checks for data integrity
        /// </summary>
        /// <param name="offset">offset will be added to raw values before applying factor</param>
        /// <param name="factor">factor will be multiplied to raw values after offset</param>
        /// <param name="sourceUnit">unit of the non converted channel</param>
        /// <param name="targetUnit">unit of raw values after conversion</param>
        /// <param name="canConvert">sets ConvertX methods into failing mode</param>
        public UnitConversionDirective(double offset, double factor,
            string sourceUnit, string targetUnit, bool canConvert)
        {
            // ReSharper disable CompareOfFloatsByEqualityOperator
            if (factor == 0 || double.IsInfinity(factor) || double.IsNaN(factor))
                throw new ArgumentOutOfRangeException(nameof(factor), "Factor must be finite and different from zero value.");
            // Offset and factor are validated before any field is assigned, so a rejected value
            // never leaves a half-built directive.
            if (double.IsInfinity(offset) || double.IsNaN(offset))
                throw new ArgumentOutOfRangeException(nameof(offset), "Offset must be a finite value.");
            // ReSharper restore CompareOfFloatsByEqualityOperator

            _sourceUnit = sourceUnit ?? string.Empty;
            _targetUnit = targetUnit ?? string.Empty;
            _offset = offset;
            _factor = factor;
            _canConvert = canConvert;
        }

        /// <summary>
        /// Default constructor, does example checks for data integrity
        /// </summary>
        /// <param name="offset">offset will be added to raw values before applying factor</param>
        /// <param name="factor">factor will be multiplied to raw values after offset</param>
        /// <param name="sourceUnit">unit of the non converted channel</param>
        /// <param name="targetUnit">unit of raw values after conversion</param>
        public UnitConversionDirective(double offset, double factor, string sourceUnit, string targetUnit)
        {
            // ReSharper disable CompareOfFloatsByEqualityOperator
            if (factor == 0 || double.IsInfinity(factor) || double.IsNaN(factor))
                throw new ArgumentOutOfRangeException(nameof(factor), "Factor must be finite and different from zero value.");
            // Same checks as the five-argument constructor; this overload always permits
            // conversion.
            if (double.IsInfinity(offset) || double.IsNaN(offset))
                throw new ArgumentOutOfRangeException(nameof(offset), "Offset must be a finite value.");
            // ReSharper restore CompareOfFloatsByEqualityOperator

            _sourceUnit = sourceUnit ?? string.Empty;
            _targetUnit = targetUnit ?? string.Empty;
            _offset = offset;
            _factor = factor;
            _canConvert = true;
        }

        /// <summary>
        /// Default constructor for non convertable units
        /// </summary>
        /// <param name="sourceUnit">unit of the non converted channel</param>
        /// <param name="targetUnit">unit of raw values after conversion</param>
        public UnitConversionDirective(string sourceUnit, string targetUnit)
        {
            _sourceUnit = sourceUnit ?? string.Empty;
            _targetUnit = targetUnit ?? string.Empty;
            _canConvert = false;

            // Both values are NaN here, and no Convert overload reaches the arithmetic because
            // CanConvert is false.
            _factor = _offset = double.NaN;
        }

        /// <summary>
        /// Converts Channel into converted channel
        /// </summary>
        /// <param name="sourceChannel">channel</param>
        /// <param name="convertedChannel">converted channel</param>
        /// <returns>Error message</returns>
        public string Convert(Channel sourceChannel, out Channel convertedChannel)
        {
            // An empty string means success; callers test the returned text rather than the out
            // value.
            var exception = string.Empty;

            // A null channel counts as success with a null result, so callers cannot tell it apart
            // from a skipped conversion by the message alone.
            if (sourceChannel == null)
            {
                convertedChannel = null;
                return exception;
            }
            // if there's no reason for conversion
            if (_sourceUnit.Equals(_targetUnit, StringComparison.OrdinalIgnoreCase))
            {
                // The same channel instance is returned, not a copy, when units match ignoring
                // case.
                convertedChannel = sourceChannel;
                return exception;
            }
            // if directive is marked as Non-convertable, but applies on the applicable vector
            if (!CanConvert)
            {
                convertedChannel = null;
                exception = string.Format(Strings.ValuesIn0CannotBeConvertedTo1, _sourceUnit, _targetUnit);
                return exception;
            }

            // non applicable with channel
            if (sourceChannel.DataType == DataType.String)
            {
                // String channels are rejected only after the unit and CanConvert checks, so a
                // string channel with matching units still passes through unchanged.
                convertedChannel = null;
                exception = string.Format(Strings.ValuesCannotBeConverted, sourceChannel.DataType);
                return exception;
            }
            // ignore null channel
            if (sourceChannel.Vector == null)
            {
                convertedChannel = null;
                return exception;
            }

            // set new converted value
            exception = Convert(sourceChannel.Vector, out var converted);
            if (!string.IsNullOrEmpty(exception))
            {
                convertedChannel = null;
                return exception;
            }
            convertedChannel = new Channel(converted);
            return exception;
        }

        /// <summary>
        /// Converts VectorBase into VectorBase
        /// </summary>
        /// <param name="sourceVector">vector</param>
        /// <param name="convertedVector">converted vector</param>
        /// <returns>Error message</returns>
        public string Convert(VectorBase sourceVector, out VectorBase convertedVector)
        {
            var exception = string.Empty;
            // if there's no reason for conversion
            if (_sourceUnit.Equals(_targetUnit, StringComparison.OrdinalIgnoreCase))
            {
                // Matching units return the source vector itself, even when it is null.
                convertedVector = sourceVector;
                return exception;
            }

            // if directive is marked as Non-convertable, but applies on the applicable vector
            if (!CanConvert)
            {
                convertedVector = null;
                exception = string.Format(Strings.ValuesIn0CannotBeConvertedTo1, _sourceUnit, _targetUnit);
                return exception;
            }

            // non applicable with vector
            if (sourceVector != null && sourceVector.ElementType == DataType.String)
            {
                convertedVector = null;
                exception = string.Format(Strings.ValuesCannotBeConverted, sourceVector.ElementType);
                return exception;
            }
            // ignore null vectors or empty vectors
            if (sourceVector == null || sourceVector.Size == 0)
            {
                convertedVector = sourceVector;
                return exception;
            }

            // set new converted vector
            exception = Convert(sourceVector.GetSubArrayAsObject(0, sourceVector.Size) as Array, out var dataArray);
            if (!string.IsNullOrWhiteSpace(exception))
            {
                convertedVector = null;
                return exception;
            }

            // try to parse data array back into numeric vector
            switch (sourceVector.ElementType)
            {
                // A Null element type yields a null vector with no error message.
                case DataType.Null:
                    convertedVector = null;
                    break;
                case DataType.Boolean:
                    convertedVector = new Vector<bool>((bool[]) dataArray);
                    break;
                case DataType.Int32:
                    convertedVector = new Vector<int>((int[]) dataArray);
                    break;
                case DataType.Double:
                    convertedVector = new Vector<double>((double[]) dataArray);
                    break;
                // String vectors are rejected earlier, so this branch is not reached from this
                // method.
                case DataType.String:
                    convertedVector = new Vector<string>((string[]) dataArray);
                    break;
                default:
                    exception = string.Format(Strings.ValuesCannotBeConverted, sourceVector.ElementType);
                    convertedVector = null;
                    return exception;
            }

            return exception;
        }

        /// <summary>
        /// Converts any array into array
        /// </summary>
        /// <param name="sourceArray">array</param>
        /// <param name="targetArray">converted array</param>
        /// <returns>Error message</returns>
        public string Convert(Array sourceArray, out Array targetArray)
        {
            var exception = string.Empty;
            targetArray = null;

            // An empty source or target unit is treated as "no conversion", so the array comes
            // back unchanged; the Channel and Vector overloads do not check for empty units.
            if (string.IsNullOrEmpty(_targetUnit) || string.IsNullOrEmpty(_sourceUnit) ||
                _sourceUnit.Equals(_targetUnit, StringComparison.OrdinalIgnoreCase))
            {
                targetArray = sourceArray;
                return exception;
            }

            // if directive is marked as Non-convertible, but applies on the applicable array
            if (!CanConvert)
            {
                targetArray = null;
                exception = string.Format(Strings.ValuesIn0CannotBeConvertedTo1, _sourceUnit, _targetUnit);
                return exception;
            }
            // non applicable with vector
            if (sourceArray != null && sourceArray.GetType().ToDataType() == DataType.String)
            {
                targetArray = null;
                exception = string.Format(Strings.ValuesCannotBeConverted, DataType.String);
                return exception;
            }
            // ignore null or empty vectors
            if (sourceArray == null || sourceArray.Length == 0)
            {
                targetArray = sourceArray;
                return exception;
            }

            var originalDataType = sourceArray.GetType().ToDataType();
            // Every element type goes through double, so the scale and offset below are applied in
            // floating point.
            exception = TypeCastServices.Convert(sourceArray, DataType.Null, out object doubleData, DataType.Double);
            double[] doubleArray;
            // A failed cast shows up as null data; the message returned by the cast is replaced
            // with a generic one.
            if (doubleData != null)
                doubleArray = (double[]) doubleData;
            else
            {
                exception = string.Format(Strings.ValuesCannotBeConverted, originalDataType);
                targetArray = null;
                return exception;
            }

            // Factor is applied first, then Offset: value * Factor + Offset, e.g. 10 * 1.8 + 32 =
            // 212. The parameter docs describe the opposite order.
            for (var i = 0; i < sourceArray.Length; i++)
            {
                // ReSharper disable once PossibleInvalidCastException
                doubleArray[i] = doubleArray[i] * Factor + Offset;
            }

            object dataArray = null;
            try
            {
                // The scaled doubles are cast back to the original element type, so integer and
                // boolean results depend on how TypeCastServices rounds.
                switch (originalDataType)
                {
                case DataType.Boolean:
                    exception = TypeCastServices.Convert(doubleArray, DataType.Double, out dataArray, DataType.Boolean);
                    break;
                    case DataType.Int32:
                        exception = TypeCastServices.Convert(doubleArray, DataType.Double, out dataArray, DataType.Int32);
                        break;
                    case DataType.Double:
                        // The double array already holds the scaled values in place, because
                        // doubleArray and doubleData are the same object.
                        dataArray = doubleData;
                        break;
                    case DataType.String:
                        exception = TypeCastServices.Convert(doubleArray, DataType.Double, out dataArray,
                            DataType.String);
                        break;
                    default:
                        dataArray = null;
                        exception = string.Format(Strings.ValuesCannotBeConverted, originalDataType);
                        break;
                }
            }
            catch (Exception e)
            {
                targetArray = null;
                exception = string.Format(Strings.ConversionInterrupted, e.Message);
                return exception;
            }

            targetArray = (Array) dataArray;

            return exception;
        }
    }
}
