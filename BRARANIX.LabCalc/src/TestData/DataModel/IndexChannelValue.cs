using System;
using System.Runtime.CompilerServices;
using BRARANIX.LabCalc.Calculation.Tracker;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.TestData.Transformation;

namespace BRARANIX.LabCalc.TestData.DataModel
{
    /// <summary>
    ///     One element of one channel in one test.
    /// </summary>
    public sealed class IndexChannelValue
    {
        /// <summary>
        ///     A textual description of this object used in error logs.
        /// </summary>
        private string indexerToString
        {
            // Used only to build tracker messages, so it must never throw; it falls back to
            // printing the wrapped value when no channel position is known.
            get
            {
                // Try to detect this object's Channel and index within the Channel.
                // This is not guaranteed to succeed, since this object may be e.g. a temporary object created in an operator
                // (like Channel indexers and operators) and result in weird/misleading/unusable object in the error log :(
                if (! (parentChannelValue == null) && itemIndexValue >= 0)
                {
                    // Only values that come from a real channel element get the channel name and
                    // index. Constants made by the implicit operators pass a null channel and
                    // index -1, so they fall through to the constant text.
                    return string.Format("Channel {0} at index {1}", parentChannelValue.Name, itemIndexValue);
                }

                return string.Format("Constant {0}", value);
            }
        }

        /// <summary>
        ///     Wrapped value of this channel's element.
        /// </summary>
        /// <remarks>
        ///     Can be string, int, double or bool.
        /// </remarks>
        private readonly object value;

        /// <summary>
        ///     Channel in which this channel was created.
        /// </summary>
        private readonly Channel parentChannelValue;

        /// <summary>
        ///     Index of this value in Channel
        /// </summary>
        private readonly int itemIndexValue;

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="value">Boolean</param>
        /// <param name="parentChannel">Channel in which this channel was created.</param>
        /// <param name="itemIndex">Index at which this channel was accessed.</param>
        public IndexChannelValue(bool value, Channel parentChannel, int itemIndex)
        {
            // The bool, int and double constructors store the value as given. Only the string
            // constructor tries to turn its value into a number.
            this.value = value;
            parentChannelValue = parentChannel;
            itemIndexValue = itemIndex;
        }

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="value">Integer</param>
        /// <param name="parentChannel">Channel in which this channel was created.</param>
        /// <param name="itemIndex">Index at which this channel was accessed.</param>
        public IndexChannelValue(int value, Channel parentChannel, int itemIndex)
        {
            this.value = value;
            parentChannelValue = parentChannel;
            itemIndexValue = itemIndex;
        }

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="value">Double</param>
        /// <param name="parentChannel">Channel in which this channel was created.</param>
        /// <param name="itemIndex">Index at which this channel was accessed.</param>
        public IndexChannelValue(double value, Channel parentChannel, int itemIndex)
        {
            this.value = value;
            parentChannelValue = parentChannel;
            itemIndexValue = itemIndex;
        }

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="value">String</param>
        /// <param name="parentChannel">Channel in which this channel was created.</param>
        /// <param name="itemIndex">Index at which this channel was accessed.</param>
        public IndexChannelValue(string value, Channel parentChannel, int itemIndex)
        {
            // The channel and index are assigned first, because the readonly value field is
            // assigned on only one of two branches below.
            parentChannelValue = parentChannel;
            itemIndexValue = itemIndex;

            // Preserve the numeric type if it can be recovered from the value itself.
            TypeCastServices.Convert(new[] { value }, DataType.String, out var result, DataType.Double);
            // Numeric text such as "2.5" is stored as double 2.5, so later arithmetic and
            // comparison treat it as a number, not text. Only a result holding exactly one element
            // is taken; anything else keeps the original string.
            if (result != null && ((double[])result).Length == 1)
            {
                this.value = ((double[])result)[0];
            }
            else
            {
                // Text that does not convert stays a string. That makes the operators below take
                // their string path whenever this value is an operand.
                this.value = value;
            }
        }

        #region Conversions

        /// <summary>
        ///     Cast operator - cast an IndexChannelValue to a boolean value.
        /// </summary>
        /// <param name="icv">Source channels</param>
        /// <returns>boolean</returns>
        /// <exception cref="ArgumentNullException">Argument is null</exception>
        /// <exception cref="ArgumentOutOfRangeException">Cannot convert this input</exception>
        public static implicit operator bool(IndexChannelValue icv)
        {
            // Check input.
            if (icv == null)
            {
                throw new ArgumentNullException();
            }

            // Any failure inside CastToBool is reported as ArgumentOutOfRangeException. That
            // includes its ArgumentNullException and InvalidCastException, so callers only need to
            // catch one type.
            try
            {
                // Cast the channel value.
                return CastToBool(icv);
            }
            catch
            {
                // The message shows the raw wrapped value. The message from the inner exception is
                // dropped.
                throw new ArgumentOutOfRangeException(string.Format("Cannot convert '{0}' to Boolean.", icv.value));
            }
        }

        /// <summary>
        ///     Cast operator - cast an IndexChannelValue to a Int32 value.
        /// </summary>
        /// <param name="icv">Source channels</param>
        /// <returns>Int32</returns>
        /// <exception cref="ArgumentNullException">Argument is null</exception>
        /// <exception cref="ArgumentOutOfRangeException">Cannot convert this input</exception>
        public static explicit operator int(IndexChannelValue icv)
        {
            // Check input.
            if (icv == null)
            {
                throw new ArgumentNullException();
            }

            // As with the bool cast, every failure from CastToInt becomes
            // ArgumentOutOfRangeException.
            try
            {
                // Cast the channel value.
                return CastToInt(icv);
            }
            catch
            {
                throw new ArgumentOutOfRangeException(string.Format("Cannot convert '{0}' to Int32.", icv.value));
            }
        }

        /// <summary>
        ///     Cast operator - cast an IndexChannelValue to a Double value.
        /// </summary>
        /// <param name="icv">Source channel</param>
        /// <returns>Double</returns>
        /// <exception cref="ArgumentNullException">Argument is null</exception>
        /// <exception cref="ArgumentOutOfRangeException">Cannot convert this input</exception>
        public static explicit operator double(IndexChannelValue icv)
        {
            // Check input.
            if (icv == null)
            {
                throw new ArgumentNullException();
            }

            // Every failure from CastToDouble becomes ArgumentOutOfRangeException.
            try
            {
                // Cast the channel value.
                return CastToDouble(icv);
            }
            catch
            {
                throw new ArgumentOutOfRangeException(string.Format("Cannot convert '{0}' to Double.", icv.value));
            }
        }

        /// <summary>
        ///     Cast operator - cast an IndexChannelValue to a String value.
        /// </summary>
        /// <param name="icv">Source channel</param>
        /// <returns>String</returns>
        /// <exception cref="ArgumentNullException">Argument is null</exception>
        /// <exception cref="ArgumentOutOfRangeException">Cannot convert this input</exception>
        public static explicit operator string(IndexChannelValue icv)
        {
            // Check input.
            if (icv == null)
            {
                throw new ArgumentNullException();
            }

            // Every failure from CastToString becomes ArgumentOutOfRangeException.
            try
            {
                // Cast the channel value.
                return CastToString(icv);
            }
            catch
            {
                throw new ArgumentOutOfRangeException(string.Format("Cannot convert '{0}' to string.", icv.value));
            }
        }

        /// <summary>
        ///     Cast operator - cast an IndexChannelValue to a Channel value.
        /// </summary>
        /// <param name="icv">Source channel</param>
        /// <returns>Channel</returns>
        /// <exception cref="ArgumentOutOfRangeException">Cannot convert this input</exception>
        public static implicit operator Channel(IndexChannelValue icv)
        {
            // Check input.
            if (icv == null)
            {
                // Unlike the other casts, a null element gives a null Channel instead of throwing.
                return null;
            }

            // Try to cast value to a matching data-type.
            if (icv.value is bool)
            {
                // The result is a one-element Channel whose element type matches the wrapped type,
                // so Channel overloads keep seeing bool, int, double or string.
                return new Channel(new bool[] { (bool)icv.value });
            }

            if (icv.value is int)
            {
                return new Channel(new int[] { (int)icv.value });
            }

            if (icv.value is double)
            {
                return new Channel(new double[] { (double)icv.value });
            }

            if (icv.value is string)
            {
                return new Channel(new[] { (string)icv.value });
            }

            // This is reached only if the wrapped value is none of the four supported types.
            throw new ArgumentOutOfRangeException(string.Format("Cannot convert '{0}' to {1}.", icv.value, "Channel"));
        }

        /// <summary>
        ///     Cast operator - cast a boolean value to IndexChannelValue.
        /// </summary>
        /// <param name="value">Boolean</param>
        /// <returns>IndexChannelValue</returns>
        public static implicit operator IndexChannelValue(bool value)
        {
            // Create a constant value. SIDENOTE: Parent channel and item index are not used.
            return new IndexChannelValue(value, null, -1);
        }

        /// <summary>
        ///     Cast operator - cast an integer value to IndexChannelValue.
        /// </summary>
        /// <param name="value">Int32</param>
        /// <returns>IndexChannelValue</returns>
        public static implicit operator IndexChannelValue(int value)
        {
            // Create a constant value. SIDENOTE: Parent channel and item index are not used.
            return new IndexChannelValue(value, null, -1);
        }

        /// <summary>
        ///     Cast operator - cast a double value to IndexChannelValue.
        /// </summary>
        /// <param name="value">Double</param>
        /// <returns>IndexChannelValue</returns>
        public static implicit operator IndexChannelValue(double value)
        {
            // Create a constant value. SIDENOTE: Parent channel and item index are not used.
            return new IndexChannelValue(value, null, -1);
        }

        /// <summary>
        ///     Cast operator - cast a string value to IndexChannelValue.
        /// </summary>
        /// <param name="value">String</param>
        /// <returns>IndexChannelValue</returns>
        public static implicit operator IndexChannelValue(string value)
        {
            // Create a constant value. SIDENOTE: Parent channel and item index are not used.
            return new IndexChannelValue(value, null, -1);
        }

        /// <summary>
        ///     Cast a value to Boolean.
        /// </summary>
        /// <param name="source">Channel value</param>
        /// <returns>Boolean</returns>
        private static bool CastToBool(IndexChannelValue source)
        {
            // Check input.
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source), Strings.InputVectorToCastIsNull);
            }

            // Try to cast the wrapped value.
            if (source.value is bool)
            {
                // A bool is returned without any type lookup. The checks below run only for the
                // other types.
                return (bool)source.value;
            }

            var type = source.value.GetType();

            // In more detail.
            if (type == typeof(int))
            {
                // Any nonzero int is true, for example 5 gives true and 0 gives false.
                return (int)source.value != 0;
            }

            if (type == typeof(double))
            {
                // Any nonzero double is true. NaN != 0 holds, so NaN converts to true.
                return (double)source.value != 0;
            }

            if (type == typeof(string))
            {
                var s = (string)source.value;
                // bool.TryParse accepts only "True" or "False", in any case, with surrounding
                // white space. Text such as "1" or "yes" is rejected.
                if (bool.TryParse(s, out bool result))
                {
                    return result;
                }

                // A string that does not parse is an error, not false.
                throw new ArgumentOutOfRangeException("Cannot convert '" + s + "' to bool");
            }

            throw new InvalidCastException(string.Format(Strings.CannotCastValueFromTo,
                type, typeof(bool).Name));
        }

        /// <summary>
        ///     Cast a value to Int32.
        /// </summary>
        /// <param name="source">Channel value</param>
        /// <returns>Int32</returns>
        private static int CastToInt(IndexChannelValue source)
        {
            // Check input.
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            // Try to cast the wrapped value.
            if (source.value is int)
            {
                return (int)source.value;
            }

            var type = source.value.GetType();

            // In more detail.
            var boolResult = source.value as bool?;
            // The `as bool?` test gives a value only when a bool is boxed: true gives 1 and false
            // gives 0.
            if (boolResult.HasValue)
            {
                return boolResult.Value ? 1 : 0;
            }

            if (type == typeof(double))
            {
                var dblSource = (double)source.value;
                try
                {
                    // Convert.ToInt32 rounds to the nearest integer and sends ties to the even
                    // one, for example 2.5 gives 2, 3.5 gives 4 and 2.7 gives 3.
                    return Convert.ToInt32(dblSource);
                }
                catch (OverflowException)
                {
                    // Convert.ToInt32 throws OverflowException when the double is outside the
                    // Int32 range or is NaN. The cast used here instead does not round, and its
                    // result for such values is not a clamped limit.
                    return (int)dblSource;
                }
            }

            if (type == typeof(string))
            {
                var s = (string)source.value;
                // int.TryParse takes whole numbers only, so "2.5" throws here rather than
                // rounding. Numeric text has usually already become a double in the string
                // constructor.
                if (int.TryParse(s, out int result))
                {
                    return result;
                }

                throw new ArgumentOutOfRangeException("Cannot convert '" + s + "' to Int32.");
            }

            throw new InvalidCastException(string.Format(Strings.CannotCastValueFromTo,
                type, typeof(int).Name));
        }

        /// <summary>
        ///     Cast a value to Double.
        /// </summary>
        /// <param name="source">Channel value</param>
        /// <returns>Double</returns>
        private static double CastToDouble(IndexChannelValue source)
        {
            // Check input.
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            // Try to cast the wrapped value.
            if (source.value is double)
            {
                return (double)source.value;
            }

            var type = source.value.GetType();

            // In more detail.
            var boolResult = source.value as bool?;
            // A bool becomes 1.0 or 0.0, which lets true + 2 give 3.
            if (boolResult.HasValue)
            {
                return boolResult.Value ? 1 : 0;
            }

            if (type == typeof(int))
            {
                // Every Int32 fits exactly in a double, so this widening never loses precision.
                return (int)source.value;
            }

            if (type == typeof(string))
            {
                var s = (string)source.value;
                // Parsing goes through the TypeCastServices helper rather than double.TryParse
                // directly.
                if (TypeCastServices.TryStringToDoubleCultureInvariant(s, out double result))
                {
                    return result;
                }

                throw new ArgumentOutOfRangeException("Cannot convert '" + s + "' to Double.");
            }

            throw new InvalidCastException(string.Format(Strings.CannotCastValueFromTo, type, typeof(int).Name));
        }

        /// <summary>
        ///     Helper method to cast two values to strings and generate formatted warnings if one or both are e.g. null.
        /// </summary>
        /// <param name="msgPrefix">Prefix to all generated warnings</param>
        /// <param name="a">IndexChannelValue to cast</param>
        /// <param name="b">IndexChannelValue to cast</param>
        /// <param name="sa">The value of <paramref name="a"/> as a string</param>
        /// <param name="sb">The value of <paramref name="b"/> as a string</param>
        private static void CastToStringAndReportInvalidValuesToTracker(string msgPrefix, IndexChannelValue a, IndexChannelValue b,
            out string sa, out string sb)
        {
            // The outputs start as null, so a cast that fails leaves null, and that null is
            // reported again below.
            sa = null;
            sb = null;

            try
            {
                try
                {
                    // Each operand is cast in its own try, so a failure on a does not stop b from
                    // being cast and reported.
                    sa = CastToString(a);
                }
                catch (Exception ex)
                {
                    // The message reads a.value and a.indexerToString, so a must not be null here.
                    // A null operand would throw inside this catch and end up in the outer
                    // handler.
                    Core.Instance.Tracker.MessageWarning(string.Format("{0} Exception casting value {{{1}}} of {2} to String: {3}",
                        msgPrefix, a.value, a.indexerToString, ex.Message), ContextResult.Warning);
                }

                try
                {
                    sb = CastToString(b);
                }
                catch (Exception ex)
                {
                    Core.Instance.Tracker.MessageWarning(string.Format("{0} Exception casting value {{{1}}} of {2} to String: {3}",
                        msgPrefix, b.value, b.indexerToString, ex.Message), ContextResult.Warning);
                }

                // A null string is reported separately from a cast exception, so one bad operand
                // can produce two warnings.
                if (sa == null)
                {
                    Core.Instance.Tracker.MessageWarning(string.Format("{0} Null value of {1}", msgPrefix, a.indexerToString), ContextResult.Warning);
                }

                if (sb == null)
                {
                    Core.Instance.Tracker.MessageWarning(string.Format("{0} Null value of {1}", msgPrefix, b.indexerToString), ContextResult.Warning);
                }
            }
            catch (Exception ex)
            {
                // Assert failed.
                Core.Instance.Tracker.MessageError(string.Format("{0} Unknown exception: {1}", msgPrefix, ex.ToString()), ContextResult.Failed);
            }
        }

        /// <summary>
        ///     Helper method to cast two values to doubles and generate formatted warnings if one or both are not valid numbers.
        /// </summary>
        /// <param name="msgPrefix">Prefix to all generated warnings</param>
        /// <param name="a">IndexChannelValue to cast</param>
        /// <param name="b">IndexChannelValue to cast</param>
        /// <param name="da">The value of <paramref name="a"/> as a double</param>
        /// <param name="db">The value of <paramref name="b"/> as a double</param>
        private static void CastToDoubleAndReportInvalidValuesToTracker(string msgPrefix, IndexChannelValue a, IndexChannelValue b,
            out double da, out double db)
        {
            // The outputs start as NaN, so a failed cast also gets the "Invalid value" warning
            // below, in addition to the exception warning.
            da = double.NaN;
            db = double.NaN;

            try
            {
                try
                {
                    da = CastToDouble(a);
                }
                catch (Exception ex)
                {
                    Core.Instance.Tracker.MessageWarning(string.Format("{0} Exception casting value {{{1}}} of {2} to Double: {3}",
                        msgPrefix, a.value, a.indexerToString, ex.Message), ContextResult.Warning);
                }

                try
                {
                    db = CastToDouble(b);
                }
                catch (Exception ex)
                {
                    Core.Instance.Tracker.MessageWarning(string.Format("{0} Exception casting value {{{1}}} of {2} to Double: {3}",
                        msgPrefix, b.value, b.indexerToString, ex.Message), ContextResult.Warning);
                }

                // The infinity and NaN checks are independent, but a single double can match only
                // one of them.
                if (double.IsInfinity(da))
                {
                    Core.Instance.Tracker.MessageWarning(string.Format("{0} Infinite value {{{1}}} of {2}", msgPrefix, da, a.indexerToString),
                        ContextResult.Warning);
                }

                if (double.IsNaN(da))
                {
                    Core.Instance.Tracker.MessageWarning(string.Format("{0} Invalid value {{{1}}} of {2}", msgPrefix, da, a.indexerToString), ContextResult.Warning);
                }

                if (double.IsInfinity(db))
                {
                    Core.Instance.Tracker.MessageWarning(string.Format("{0} Infinite value {{{1}}} of {2}", msgPrefix, db, b.indexerToString),
                        ContextResult.Warning);
                }

                if (double.IsNaN(db))
                {
                    Core.Instance.Tracker.MessageWarning(string.Format("{0} Invalid value {{{1}}} of {2}", msgPrefix, db, b.indexerToString), ContextResult.Warning);
                }
            }
            catch (Exception ex)
            {
                // Assert failed.
                Core.Instance.Tracker.MessageError(string.Format("{0} Unknown exception: {1}", msgPrefix, ex.ToString()), ContextResult.Failed);
            }
        }

        /// <summary>
        ///     Cast a value to string.
        /// </summary>
        /// <param name="source">Channel value</param>
        /// <returns>string</returns>
        /// <exception cref="ArgumentNullException">Argument is null</exception>
        /// <exception cref="InvalidCastException">Cannot cast this input</exception>
        private static string CastToString(IndexChannelValue source)
        {
            // Check input.
            if (source == null)
            {
                // Unlike the other cast helpers, this one names the parameter with a literal
                // string.
                throw new ArgumentNullException("source");
            }

            // Try to cast the wrapped value.
            if (source.value is string)
            {
                return (string)source.value;
            }

            var type = source.value.GetType();

            // In more detail.
            if (type == typeof(bool))
            {
                // bool.ToString gives "True" or "False". Those strings match what bool.TryParse in
                // CastToBool accepts.
                return ((bool)source.value).ToString();
            }

            if (type == typeof(int))
            {
                return ((int)source.value).ToString();
            }

            if (type == typeof(double))
            {
                // double.ToString with no format uses the current culture, so 1.5 may come out as
                // "1,5" on some systems. That affects concatenation and string comparison.
                return ((double)source.value).ToString();
            }

            throw new InvalidCastException(string.Format(Strings.CannotCastValueFromTo,
                type, "string"));
        }

        #endregion

        #region Equals

        /// <summary>
        /// object.Equals(a, b) returns true when both are null and false when only one is.
        /// Otherwise it calls the Equals override, so neither path comes back into this operator.
        /// </summary>
        public static bool operator ==(IndexChannelValue a, IndexChannelValue b)
        {
            return Equals(a, b);
        }

        public static bool operator !=(IndexChannelValue a, IndexChannelValue b)
        {
            return !Equals(a, b);
        }

        private bool Equals(IndexChannelValue other)
        {
            // The cast to object makes this a reference check. Writing other == null would call
            // the overloaded operator again and recurse.
            if ((object)other == null)
            {
                return false;
            }

            // The same instance is always equal to itself, even when it wraps NaN, which would
            // fail the numeric test below.
            if ((object)this == other)
            {
                return true;
            }

            if (value is string || other.value is string)
            {
                // Strings compare without regard to case, so "ABC" equals "abc".
                return string.Equals(value as string, other.value as string, StringComparison.OrdinalIgnoreCase);
            }

            // Non-string values compare as numbers, so int 1, double 1.0 and true are all equal.
            return CastToDouble(this) == CastToDouble(other);
        }

        /// <summary>
        /// The `as` keeps anything other than an IndexChannelValue, including null, out of the
        /// typed Equals, which returns false for it.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as IndexChannelValue);
        }

        #endregion

        public override int GetHashCode()
        {
            // Return hashcode of the wrapped value; this object is used wrapper which transform
            // a value that resides in some channel, but wraps its type, so the channel operators can map
            // it to a correct overload.
            if (value == null)
            {
                // A null wrapped value hashes to 0.
                return 0;
            }

            // The hash is taken from the wrapped value itself, so its type affects the result.
            return value.GetHashCode();
        }

        #region Mathematical and binary operators

        /// <summary>
        ///     An insane binary plus operator that deals with the fact an element in the channel can be
        ///     of various types, depending on what channel is loaded in the test. It also deals with
        ///     wrong operations like Boolean + 2.
        /// </summary>
        /// <param name="a">Channel value</param>
        /// <param name="b">Channel value</param>
        /// <returns>Result of a + b</returns>
        public static IndexChannelValue operator +(IndexChannelValue a, IndexChannelValue b)
        {
            // Create a text for tracker.

            string msgPrefix = string.Format("{0} :", "Operation Channel + Channel");

            // Every failure is logged to the tracker and turned into a null or NaN result, so
            // script evaluation continues after a bad element.
            try
            {
                // Check inputs.
                if (a == null)
                {
                    Core.Instance.Tracker.MessageError(string.Format("{0} Element from the first Channel is null.", msgPrefix), ContextResult.Failed);
                }

                if (b == null)
                {
                    Core.Instance.Tracker.MessageError(string.Format("{0} Element from the second Channel is null.", msgPrefix), ContextResult.Failed);
                }

                // Both null checks run before this return, so a missing element on both sides is
                // logged twice.
                if (a == null || b == null)
                {
                    return null;
                }

                // Suppose that at least one of variable is a string, because + operator is defined as concatenation
                // for string
                if (a.value is string || b.value is string)
                {
                    // If either side is text, + means concatenation: "abc" + 1 gives "abc1".
                    // Numeric text has already become a double in the string constructor, so two
                    // numeric strings are added as numbers, not joined.
                    CastToStringAndReportInvalidValuesToTracker(msgPrefix, a, b, out string sa, out string sb);

                    // Do the concatenation.
                    string result;
                    try
                    {
                        result = sa + sb;
                    }
                    catch (Exception)
                    {
                        result = null;
                    }

                    if (result == null)
                    {
                        Core.Instance.Tracker.MessageWarning(string.Format("{0} Resulting value is null.", msgPrefix), ContextResult.Warning);
                    }

                    // The string converts back through the string constructor. If the converter
                    // recognizes the joined text as a number, the result becomes a double, for
                    // example "-" + 5 giving -5.
                    return result;
                }
                else
                {
                    // bool and int operands become doubles here, for example true + 2 gives 3.0.
                    CastToDoubleAndReportInvalidValuesToTracker(msgPrefix, a, b, out double da, out double db);

                    // Do the addition.
                    double result;
                    try
                    {
                        // Double addition does not throw. An overflow gives infinity, which the
                        // check below reports as a warning.
                        result = da + db;
                    }
                    catch (Exception)
                    {
                        result = double.NaN;
                    }

                    if (double.IsInfinity(result))
                    {
                        Core.Instance.Tracker.MessageWarning(string.Format("{0} Resulting value {{{1}}} is infinite.", msgPrefix, result),
                            ContextResult.Warning);
                    }

                    if (double.IsNaN(result))
                    {
                        Core.Instance.Tracker.MessageWarning(string.Format("{0} Resulting value {{{1}}} is invalid.", msgPrefix, result),
                            ContextResult.Warning);
                    }

                    // The implicit double conversion creates a constant with no channel and index
                    // -1.
                    return result;
                }
            }
            catch (Exception ex)
            {
                // Assert failed.
                Core.Instance.Tracker.MessageError(string.Format("{0} Unknown exception: {1}", msgPrefix, ex.ToString()), ContextResult.Failed);

                // Callers get null after an unexpected exception, not a thrown error.
                return null;
            }
        }

        /// <summary>
        ///     An insane binary minus operator that deals with the fact an element in the channel can be
        ///     of various types, depending on what channel is loaded in the test. It also deals with
        ///     wrong operations like Boolean - 2.
        /// </summary>
        /// <param name="a">Channel value</param>
        /// <param name="b">Channel value</param>
        /// <returns>Result of a - b</returns>
        public static IndexChannelValue operator -(IndexChannelValue a, IndexChannelValue b)
        {
            // Create a text for tracker.

            string msgPrefix = string.Format("{0} :", "Operation Channel - Channel");

            try
            {
                // Check inputs.
                if (a == null)
                {
                    Core.Instance.Tracker.MessageError(string.Format("{0} Element from the first Channel is null.", msgPrefix), ContextResult.Failed);
                }

                if (b == null)
                {
                    Core.Instance.Tracker.MessageError(string.Format("{0} Element from the second Channel is null.", msgPrefix), ContextResult.Failed);
                }

                if (a == null || b == null)
                {
                    return null;
                }

                // Subtraction has no string branch, so any text operand fails its cast, is
                // reported, and becomes NaN.
                CastToDoubleAndReportInvalidValuesToTracker(msgPrefix, a, b, out double da, out double db);

                // Do the subtraction.
                double result;
                try
                {
                    result = da - db;
                }
                catch (Exception)
                {
                    result = double.NaN;
                }

                if (double.IsInfinity(result))
                {
                    Core.Instance.Tracker.MessageWarning(string.Format("{0} Resulting value {{{1}}} is infinite.", msgPrefix, result),
                        ContextResult.Warning);
                }

                if (double.IsNaN(result))
                {
                    Core.Instance.Tracker.MessageWarning(string.Format("{0} Resulting value {{{1}}} is invalid.", msgPrefix, result),
                        ContextResult.Warning);
                }

                return result;
            }
            catch (Exception ex)
            {
                // Assert failed.
                Core.Instance.Tracker.MessageError(string.Format("{0} Unknown exception: {1}", msgPrefix, ex.ToString()), ContextResult.Failed);

                return null;
            }
        }

        /// <summary>
        ///     An insane binary multiply operator that deals with the fact an element in the channel can be
        ///     of various types, depending on what channel is loaded in the test. It also deals with
        ///     wrong operations like Boolean * 2.
        /// </summary>
        /// <param name="a">Channel value</param>
        /// <param name="b">Channel value</param>
        /// <returns>Result of a * b</returns>
        public static IndexChannelValue operator *(IndexChannelValue a, IndexChannelValue b)
        {
            // Create a text for tracker.

            string msgPrefix = string.Format("{0} :", "Operation Channel * Channel");

            try
            {
                // Check inputs.
                if (a == null)
                {
                    Core.Instance.Tracker.MessageError(string.Format("{0} Element from the first Channel is null.", msgPrefix), ContextResult.Failed);
                }

                if (b == null)
                {
                    Core.Instance.Tracker.MessageError(string.Format("{0} Element from the second Channel is null.", msgPrefix), ContextResult.Failed);
                }

                if (a == null || b == null)
                {
                    return null;
                }

                // Multiplication is numeric only. A text operand becomes NaN, and the result is
                // then NaN as well.
                CastToDoubleAndReportInvalidValuesToTracker(msgPrefix, a, b, out double da, out double db);

                // Do the multiplication.
                double result;
                try
                {
                    result = da * db;
                }
                catch (Exception)
                {
                    result = double.NaN;
                }

                if (double.IsInfinity(result))
                {
                    Core.Instance.Tracker.MessageWarning(string.Format("{0} Resulting value {{{1}}} is infinite.", msgPrefix, result),
                        ContextResult.Warning);
                }

                if (double.IsNaN(result))
                {
                    Core.Instance.Tracker.MessageWarning(string.Format("{0} Resulting value {{{1}}} is invalid.", msgPrefix, result),
                        ContextResult.Warning);
                }

                return result;
            }
            catch (Exception ex)
            {
                // Assert failed.
                Core.Instance.Tracker.MessageError(string.Format("{0} Unknown exception: {1}", msgPrefix, ex.ToString()), ContextResult.Failed);

                return null;
            }
        }

        /// <summary>
        ///     An insane binary divide operator that deals with the fact an element in the channel can be
        ///     of various types, depending on what channel is loaded in the test. It also deals with
        ///     wrong operations like Boolean / 2.
        /// </summary>
        /// <param name="a">Channel value</param>
        /// <param name="b">Channel value</param>
        /// <returns>Result of a / b</returns>
        public static IndexChannelValue operator /(IndexChannelValue a, IndexChannelValue b)
        {
            // Create a text for tracker.

            string msgPrefix = string.Format("{0} :", "Operation Channel / Channel");

            try
            {
                // Check inputs.
                if (a == null)
                {
                    Core.Instance.Tracker.MessageError(string.Format("{0} Element from the first Channel is null.", msgPrefix), ContextResult.Failed);
                }

                if (b == null)
                {
                    Core.Instance.Tracker.MessageError(string.Format("{0} Element from the second Channel is null.", msgPrefix), ContextResult.Failed);
                }

                if (a == null || b == null)
                {
                    return null;
                }

                // Division is numeric only. A text operand becomes NaN.
                CastToDoubleAndReportInvalidValuesToTracker(msgPrefix, a, b, out double da, out double db);

                // Do the division.
                double result;
                try
                {
                    // Division by zero does not throw for doubles. 1/0 gives infinity and 0/0
                    // gives NaN, and both are reported below as warnings.
                    result = da / db;
                }
                catch (Exception)
                {
                    result = double.NaN;
                }

                if (double.IsInfinity(result))
                {
                    Core.Instance.Tracker.MessageWarning(string.Format("{0} Resulting value {{{1}}} is infinite.", msgPrefix, result),
                        ContextResult.Warning);
                }

                if (double.IsNaN(result))
                {
                    Core.Instance.Tracker.MessageWarning(string.Format("{0} Resulting value {{{1}}} is invalid.", msgPrefix, result),
                        ContextResult.Warning);
                }

                return result;
            }
            catch (Exception ex)
            {
                // Assert failed.
                Core.Instance.Tracker.MessageError(string.Format("{0} Unknown exception: {1}", msgPrefix, ex.ToString()), ContextResult.Failed);

                return null;
            }
        }

        /// <summary>
        ///     An insane binary power operator that deals with the fact an element in the channel can be
        ///     of various types, depending on what channel is loaded in the test. It also deals with
        ///     wrong operations like Boolean ^ 2.
        /// </summary>
        /// <param name="a">Channel value</param>
        /// <param name="b">Channel value</param>
        /// <returns>Result of a ^ b</returns>
        [SpecialName]
        public static IndexChannelValue op_Exponent(IndexChannelValue a, IndexChannelValue b)
        {
            // Create a text for tracker.

            string msgPrefix = string.Format("{0} :", "Channel ^ Channel");

            // The SpecialName op_Exponent method is the name Visual Basic binds ^ to. C# code has
            // to call it by name.
            try
            {
                // Check inputs.
                if (a == null)
                {
                    Core.Instance.Tracker.MessageError(string.Format("{0} Element from the first Channel is null.", msgPrefix), ContextResult.Failed);
                }

                if (b == null)
                {
                    Core.Instance.Tracker.MessageError(string.Format("{0} Element from the second Channel is null.", msgPrefix), ContextResult.Failed);
                }

                if (a == null || b == null)
                {
                    return null;
                }

                CastToDoubleAndReportInvalidValuesToTracker(msgPrefix, a, b, out double da, out double db);

                // Do the power.
                double result;
                try
                {
                    // Math.Pow does not throw. For example Pow(-8, 0.5) gives NaN and Pow(10, 400)
                    // gives infinity, and both are reported below.
                    result = Math.Pow(da, db);
                }
                catch (Exception)
                {
                    result = double.NaN;
                }

                if (double.IsInfinity(result))
                {
                    Core.Instance.Tracker.MessageWarning(string.Format("{0} Resulting value {{{1}}} is infinite.", msgPrefix, result),
                        ContextResult.Warning);
                }

                if (double.IsNaN(result))
                {
                    Core.Instance.Tracker.MessageWarning(string.Format("{0} Resulting value {{{1}}} is invalid.", msgPrefix, result),
                        ContextResult.Warning);
                }

                return result;
            }
            catch (Exception ex)
            {
                // Assert failed
                Core.Instance.Tracker.MessageError(string.Format("{0} Unknown exception: {1}", msgPrefix, ex.ToString()), ContextResult.Failed);

                return null;
            }
        }

        /// <summary>
        ///     An insane binary less-than operator that deals with the fact an element in the channel can be
        ///     of various types, depending on what channel is loaded in the test. It also deals with
        ///     wrong operations like Boolean &lt; 2.
        /// </summary>
        /// <param name="a">Channel value</param>
        /// <param name="b">Channel value</param>
        /// <returns>True if a is less than b.</returns>
        public static bool operator <(IndexChannelValue a, IndexChannelValue b)
        {
            // Create a text for tracker.

            string msgPrefix = string.Format("{0} :", "Operation Channel < Channel");

            // A comparison always returns a bool, never null. Any failure makes the result false.
            try
            {
                // Check inputs.
                if (a == null)
                {
                    Core.Instance.Tracker.MessageError(string.Format("{0} Element in the first Channel is null.", msgPrefix), ContextResult.Failed);
                }

                if (b == null)
                {
                    Core.Instance.Tracker.MessageError(string.Format("{0} Element in the second Channel is null.", msgPrefix), ContextResult.Failed);
                }

                if (a == null || b == null)
                {
                    // With a null operand every comparison is false, so a < b and a >= b can both
                    // be false.
                    return false;
                }

                // Suppose that at least one of variable is a string, because < operator is also defined for string
                if (a.value is string || b.value is string)
                {
                    // Text comparison is ordinal and ignores case. Since it compares characters
                    // rather than numbers, 10 against "abc" compares "10" with "abc", and "10"
                    // sorts first.
                    CastToStringAndReportInvalidValuesToTracker(msgPrefix, a, b, out string sa, out string sb);

                    // Do the operation.
                    return string.Compare(sa, sb, StringComparison.OrdinalIgnoreCase) < 0;
                }
                else
                {
                    // If either operand becomes NaN, <, <=, > and >= all give false.
                    CastToDoubleAndReportInvalidValuesToTracker(msgPrefix, a, b, out double da, out double db);

                    // Do the operation.
                    return da < db;
                }
            }
            catch (Exception ex)
            {
                // Assert failed.
                Core.Instance.Tracker.MessageError(string.Format("{0} Unknown exception: {1}", msgPrefix, ex.ToString()), ContextResult.Failed);

                return false;
            }
        }

        /// <summary>
        ///     An insane binary less-than-or-equal operator that deals with the fact an element in the channel can be
        ///     of various types, depending on what channel is loaded in the test. It also deals with
        ///     wrong operations like Boolean &lt;= 2.
        /// </summary>
        /// <param name="a">Channel value</param>
        /// <param name="b">Channel value</param>
        /// <returns>True if a is less than or equal b</returns>
        public static bool operator <=(IndexChannelValue a, IndexChannelValue b)
        {
            // Create a text for tracker.

            string msgPrefix = string.Format("{0} :", "Operation Channel <= Channel");

            try
            {
                // Check inputs.
                if (a == null)
                {
                    Core.Instance.Tracker.MessageError(string.Format("{0} Element in the first Channel is null", msgPrefix), ContextResult.Failed);
                }

                if (b == null)
                {
                    Core.Instance.Tracker.MessageError(string.Format("{0} Element in the second Channel is null", msgPrefix), ContextResult.Failed);
                }

                if (a == null || b == null)
                {
                    return false;
                }

                // Suppose that at least one of variable is a string, because <= operator is also defined for string
                if (a.value is string || b.value is string)
                {
                    // This is the same ordinal, case-insensitive rule, so "abc" <= "ABC" is true.
                    CastToStringAndReportInvalidValuesToTracker(msgPrefix, a, b, out string sa, out string sb);

                    // Do the operation.
                    return string.Compare(sa, sb, StringComparison.OrdinalIgnoreCase) <= 0;
                }
                else
                {
                    // Here too, a NaN on either side makes the result false.
                    CastToDoubleAndReportInvalidValuesToTracker(msgPrefix, a, b, out double da, out double db);

                    // Do the operation.
                    return da <= db;
                }
            }
            catch (Exception ex)
            {
                // Assert failed.
                Core.Instance.Tracker.MessageError(string.Format("{0} Unknown exception: {1}", msgPrefix, ex.ToString()), ContextResult.Failed);

                return false;
            }
        }

        /// <summary>
        ///     An insane binary greater-than operator that deals with the fact an element in the channel can be
        ///     of various types, depending on what channel is loaded in the test. It also deals with
        ///     wrong operations like Boolean &gt; 2.
        /// </summary>
        /// <param name="a">Channel value</param>
        /// <param name="b">Channel value</param>
        /// <returns>True if a is greater than b</returns>
        public static bool operator >(IndexChannelValue a, IndexChannelValue b)
        {
            // Create a text for tracker.

            string msgPrefix = string.Format("{0} :", "Operation Channel > Channel");

            try
            {
                // Check inputs.
                if (a == null)
                {
                    Core.Instance.Tracker.MessageError(string.Format("{0} Element in the first Channel is null", msgPrefix), ContextResult.Failed);
                }

                if (b == null)
                {
                    Core.Instance.Tracker.MessageError(string.Format("{0} Element in the second Channel is null", msgPrefix), ContextResult.Failed);
                }

                if (a == null || b == null)
                {
                    return false;
                }

                // Suppose that at least one of variable is a string, because > operator is also defined for string
                if (a.value is string || b.value is string)
                {
                    // Text is compared as text, so "b" > "A" is true because case is ignored.
                    CastToStringAndReportInvalidValuesToTracker(msgPrefix, a, b, out string sa, out string sb);

                    // Do the operation.
                    return string.Compare(sa, sb, StringComparison.OrdinalIgnoreCase) > 0;
                }
                else
                {
                    // A NaN on either side makes the result false.
                    CastToDoubleAndReportInvalidValuesToTracker(msgPrefix, a, b, out double da, out double db);

                    // Do the operation.
                    return da > db;
                }
            }
            catch (Exception ex)
            {
                // Assert failed.
                Core.Instance.Tracker.MessageError(string.Format("{0} Unknown exception: {1}", msgPrefix, ex.ToString()), ContextResult.Failed);

                return false;
            }
        }

        /// <summary>
        ///     An insane binary greater-than-or-equal operator that deals with the fact an element in the channel can be
        ///     of various types, depending on what channel is loaded in the test. It also deals with
        ///     wrong operations like Boolean &gt;= 2.
        /// </summary>
        /// <param name="a">Channel value</param>
        /// <param name="b">Channel value</param>
        /// <returns>True if a is greater than or equal b</returns>
        public static bool operator >=(IndexChannelValue a, IndexChannelValue b)
        {
            // Create a text for tracker.

            string msgPrefix = string.Format("{0} :", "Operation Channel >= Channel");

            try
            {
                // Check inputs.
                if (a == null)
                {
                    Core.Instance.Tracker.MessageError(string.Format("{0} Element in the first Channel is null", msgPrefix), ContextResult.Failed);
                }

                if (b == null)
                {
                    Core.Instance.Tracker.MessageError(string.Format("{0} Element in the second Channel is null", msgPrefix), ContextResult.Failed);
                }

                if (a == null || b == null)
                {
                    return false;
                }

                // Suppose that at least one of variable is a string, because >= operator is also defined for string
                if (a.value is string || b.value is string)
                {
                    // Strings that differ only in case count as equal here, so the result is true
                    // for them.
                    CastToStringAndReportInvalidValuesToTracker(msgPrefix, a, b, out string sa, out string sb);

                    // Do the operation.
                    return string.Compare(sa, sb, StringComparison.OrdinalIgnoreCase) >= 0;
                }
                else
                {
                    // A NaN on either side makes the result false.
                    CastToDoubleAndReportInvalidValuesToTracker(msgPrefix, a, b, out double da, out double db);

                    // Do the operation.
                    return da >= db;
                }
            }
            catch (Exception ex)
            {
                // Assert failed.
                Core.Instance.Tracker.MessageError(string.Format("{0} Unknown exception: {1}", msgPrefix, ex.ToString()), ContextResult.Failed);

                return false;
            }
        }

        #endregion
    }
}
