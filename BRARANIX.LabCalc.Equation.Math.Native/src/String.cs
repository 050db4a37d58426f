/*
 * Applies Visual Basic-style text operations to channels. Most operators cast the input channel to
 * a string vector and build a new string or double array. That array has the input's length, or
 * the longer input's length for JOIN and ISMATCH. It is wrapped in a Channel, and the inputs and
 * result are passed to the invalid-value reporter. Overloads that take a Channel for a count,
 * position, replacement or delimiter reduce it to a scalar and then delegate to the scalar
 * overload; numeric ones fall back to a default with a warning, while a failed string reduction is
 * an error. A failure in one element becomes null or NaN in that element only; a failure of the
 * whole call is logged as a Failed error and the call returns null. SPLIT works differently and
 * turns one scalar string into a channel of its pieces.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.TestData.DataModel;
using BRARANIX.LabCalc.Calculation.Tracker;
using BRARANIX.LabCalc.TestData.Transformation;

namespace BRARANIX.LabCalc.Equation.Math.Native
{
    /// <summary>
    /// Holds no state: every operator is static, and an instance adds only the Description override
    /// to what NonBinMathBase provides.
    /// </summary>
    public class String : NonBinMathBase
    {
        /// <summary>
        /// Shared start of every msgPrefix constant, so tracker messages read like
        /// "String.LEFT(Channel, Double) :" followed by the detail.
        /// </summary>
        private const string msgPrefixClass = "String.";

        /// <summary>
        /// Adds nothing to the base constructor; the static operators never need an instance.
        /// </summary>
        public String() : base()
        {
            // NOP
        }

        public override string Description
        {
            get
            {
                return "Provides native string processing math functions which are independent from section information. Their result vector will have" +
                     "the same length as the input vector(s)";
            }
        }

        #region Math Operators

        /// <summary>
        /// Builds a string channel whose element i is the first round(numChars) characters of
        /// element i of v, using Strings.Left. A count beyond a string's length returns the whole
        /// string, a count of 0 returns an empty string, and null elements stay null.
        /// </summary>
        public static Channel LEFT(Channel v, double numChars)
        {
            // Assigned on both the success path and the catch path, so the single return at the
            // end always has a value.
            Channel rslt;

            // Each overload has its own prefix naming its signature. A failure inside
            // LEFT(Channel, Double) that was reached from LEFT(Channel, Channel) therefore carries
            // the Double prefix, which shows where it happened.
            const string msgPrefix = msgPrefixClass + "LEFT(Channel, Double) :";

            try
            {
                // 0. Check if the input is not null
                if (v is null)
                {
                    // A null channel is logged as a Failed error, and the method returns null
                    // rather than an empty channel.
                    Core.Instance.Tracker.MessageError($"{msgPrefix} Input Channel is null", ContextResult.Failed);
                    return null;
                }

                // 1. Cast input channel to string
                Vector<string> vCast = Utilities.InputChannelToString(v);

                // 1.1. Check if cast succeeded
                if (vCast is null)
                {
                    // InputChannelToString signals an unusable channel by returning null, which is
                    // handled the same way as a null input.
                    Core.Instance.Tracker.MessageError($"{msgPrefix} Input Channel can't be cast to String", ContextResult.Failed);
                    return null;
                }

                // 2. Run Math operator
                string[] arr = new string[vCast.Size];
                // With an empty vector loopTo is -1, so the body never runs and an empty channel
                // is returned.
                for (int i = 0, loopTo = arr.Length - 1; i <= loopTo; i++)
                {
                    // Each element has its own try block, so one failing element becomes null
                    // while the rest are still computed.
                    try
                    {
                        // Math.Round uses banker's rounding, so 2.5 gives 2 characters and 3.5
                        // gives 4; for example "Sample" with numChars 3.5 gives "Samp". A negative
                        // count makes Strings.Left throw, and the catch below turns that element
                        // into null.
                        arr[i] = vCast[i] == null ? null : Strings.Left(vCast[i], (int)System.Math.Round(numChars));
                    }
                    catch (Exception exc)
                    {
                        // Null marks the failed element. A null input element also produces null,
                        // so the two cases can't be told apart in the result.
                        arr[i] = null;
                    }
                }

                // 3. Create the result channel 
                var vRes = new Channel(arr);

                // Receives the original channel v, not vCast, together with the finished result
                // and this overload's prefix.
                Utilities.ReportInvalidValuesToTracker(msgPrefix, v, vRes);

                rslt = vRes;
            }
            catch (Exception exc)
            {
                // Catches any exception that escapes the per-element handling, including ones from
                // the cast or the Channel constructor. It logs the full exception text and returns
                // null.
                Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {exc.ToString()}", ContextResult.Failed);
                rslt = null;
            }

            return rslt;
        }

        /// <summary>
        /// Lets the character count come from a channel. InputChannelToScalarDouble reduces
        /// vnumChars to one double, and NaN marks failure. The result then comes from LEFT(Channel,
        /// Double), so the null check on v, the per-element work and the reporting all happen
        /// there, and errors are already logged when null comes back.
        /// </summary>
        public static Channel LEFT(Channel v, Channel vnumChars)
        {
            Channel rslt;

            const string msgPrefix = msgPrefixClass + "LEFT(Channel, Channel) :";

            try
            {
                // 1. Cast numchars channel to double
                double numChars = Utilities.InputChannelToScalarDouble(vnumChars);

                // 1.1. Check if cast succeeded
                if (double.IsNaN(numChars))
                {
                    // Default used when the count channel can't be reduced. It is logged as a
                    // Warning rather than a failure, so the calculation still yields a channel.
                    double deflt = 0;

                    Core.Instance.Tracker.MessageWarning(
                        $"{msgPrefix} For param 'numChars' casting channel to Scalar Double failed. NumChars for LEFT is set to default: {deflt}",
                        ContextResult.Warning);

                    // With a count of 0, every non-null string becomes an empty string instead of
                    // the call failing.
                    numChars = deflt;
                }

                // 2. Run the rest of the calculation with converted args
                rslt = LEFT(v, numChars);
            }
            catch (Exception exc)
            {
                Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {exc.ToString()}", ContextResult.Failed);
                rslt = null;
            }

            return rslt;
        }

        /// <summary>
        /// Mirrors LEFT, but takes the last round(numChars) characters with Strings.Right. For
        /// example "Sample" with 2 gives "le", and a count larger than the string returns it
        /// unchanged.
        /// </summary>
        public static Channel RIGHT(Channel v, double numChars)
        {
            Channel rslt;

            const string msgPrefix = msgPrefixClass + "RIGHT(Channel, Double) :";

            try
            {
                // 0. Check if the input is not null
                if (v is null)
                {
                    Core.Instance.Tracker.MessageError($"{msgPrefix} Input Channel is null", ContextResult.Failed);
                    return null;
                }

                // 1. Cast input channel to string
                Vector<string> vCast = Utilities.InputChannelToString(v);

                // 1.1. Check if cast succeeded
                if (vCast is null)
                {
                    Core.Instance.Tracker.MessageError($"{msgPrefix} Input Channel can't be cast to String", ContextResult.Failed);
                    return null;
                }

                // 2. Run Math operator
                string[] arr = new string[vCast.Size];
                for (int i = 0, loopTo = arr.Length - 1; i <= loopTo; i++)
                {
                    try
                    {
                        // A negative rounded count makes Strings.Right throw, so that element is
                        // stored as null by the catch; null input elements skip the call and stay
                        // null.
                        arr[i] = vCast[i] == null ? null : Strings.Right(vCast[i], (int)System.Math.Round(numChars));
                    }
                    catch (Exception exc)
                    {
                        arr[i] = null;
                    }
                }

                // 3. Create the result channel 
                var vRes = new Channel(arr);

                // Like LEFT, reports against the original v and the finished result.
                Utilities.ReportInvalidValuesToTracker(msgPrefix, v, vRes);

                rslt = vRes;
            }
            catch (Exception exc)
            {
                Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {exc.ToString()}", ContextResult.Failed);
                rslt = null;
            }

            return rslt;
        }

        /// <summary>
        /// Resolves the count the same way as LEFT(Channel, Channel). A failed reduction falls back
        /// to 0 with a warning, giving empty strings, before RIGHT(Channel, Double) does the work.
        /// </summary>
        public static Channel RIGHT(Channel v, Channel vnumChars)
        {
            Channel rslt;

            const string msgPrefix = msgPrefixClass + "RIGHT(Channel, Channel) :";

            try
            {
                // 1. Cast numchars channel to double
                double numChars = Utilities.InputChannelToScalarDouble(vnumChars);

                // 1.1. Check if cast succeeded
                if (double.IsNaN(numChars))
                {
                    // Same default of 0 as LEFT, with the same effect: every non-null element
                    // becomes an empty string.
                    double deflt = 0;

                    Core.Instance.Tracker.MessageWarning(
                        $"{msgPrefix} For param 'numChars' casting channel to Scalar Double failed. NumChars for RIGHT is set to default: {deflt}",
                        ContextResult.Warning);

                    numChars = deflt;
                }

                // 2. Run the rest of the calculation with converted args
                rslt = RIGHT(v, numChars);
            }
            catch (Exception exc)
            {
                Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {exc.ToString()}", ContextResult.Failed);
                rslt = null;
            }

            return rslt;
        }

        /// <summary>
        /// Returns each element from the 1-based position round(startPos) to its end, using
        /// Strings.Mid. For example "Sample" with startPos 3 gives "mple", and a start past the end
        /// gives an empty string.
        /// </summary>
        public static Channel MID(Channel v, double startPos)
        {
            Channel rslt;

            const string msgPrefix = msgPrefixClass + "MID(Channel, Double) :";

            try
            {
                // 0. Check if the input is not null
                if (v is null)
                {
                    Core.Instance.Tracker.MessageError($"{msgPrefix} Input Channel is null", ContextResult.Failed);
                    return null;
                }

                // 1. Cast input channel to string
                Vector<string> vCast = Utilities.InputChannelToString(v);

                // 1.1. Check if cast succeeded
                if (vCast is null)
                {
                    Core.Instance.Tracker.MessageError($"{msgPrefix} Input Channel can't be cast to String", ContextResult.Failed);
                    return null;
                }

                // 2. Run Math operator
                string[] arr = new string[vCast.Size];
                for (int i = 0, loopTo = arr.Length - 1; i <= loopTo; i++)
                {
                    try
                    {
                        // Strings.Mid throws for a start below 1. A startPos of 0.5 or less rounds
                        // to 0 or below, so every non-null element turns into null through the
                        // catch; 1.5 rounds to 2.
                        arr[i] = vCast[i] == null ? null : Strings.Mid(vCast[i], (int)System.Math.Round(startPos));
                    }
                    catch (Exception exc)
                    {
                        arr[i] = null;
                    }
                }

                // 3. Create the result channel 
                var vRes = new Channel(arr);

                Utilities.ReportInvalidValuesToTracker(msgPrefix, v, vRes);

                rslt = vRes;
            }
            catch (Exception exc)
            {
                Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {exc.ToString()}", ContextResult.Failed);
                rslt = null;
            }

            return rslt;
        }

        /// <summary>
        /// Reduces vstartPos to a scalar, then runs MID(Channel, Double). If the reduction fails,
        /// position 1 is used, so the result repeats the input strings.
        /// </summary>
        public static Channel MID(Channel v, Channel vstartPos)
        {
            Channel rslt;

            const string msgPrefix = msgPrefixClass + "MID(Channel, Channel) :";

            try
            {
                // 1. Cast startPos channel to double
                double startPos = Utilities.InputChannelToScalarDouble(vstartPos);

                // 1.1. Check if cast succeeded
                if (double.IsNaN(startPos))
                {
                    // Uses 1 rather than 0 because Strings.Mid positions are 1-based, and 0 would
                    // make every non-null element fail.
                    double deflt = 1;

                    Core.Instance.Tracker.MessageWarning(
                        $"{msgPrefix} For param 'startPos' casting channel to Scalar Double failed. StartPos for MID is set to default: {deflt}",
                        ContextResult.Warning);

                    startPos = deflt;
                }

                // 2. Run the rest of the calculation with converted args
                rslt = MID(v, startPos);
            }
            catch (Exception exc)
            {
                Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {exc.ToString()}", ContextResult.Failed);
                rslt = null;
            }

            return rslt;
        }

        /// <summary>
        /// Takes round(numChars) characters starting at the 1-based position round(startPos). For
        /// example "Sample" with 2 and 3 gives "amp". A count that runs past the end stops at the
        /// end.
        /// </summary>
        public static Channel MID(Channel v, double startPos, double numChars)
        {
            Channel rslt;

            const string msgPrefix = msgPrefixClass + "MID(Channel, Double, Double) :";

            try
            {
                // 0. Check if the input is not null
                if (v is null)
                {
                    Core.Instance.Tracker.MessageError($"{msgPrefix} Input Channel is null", ContextResult.Failed);
                    return null;
                }

                // 1. Cast input channel to string
                Vector<string> vCast = Utilities.InputChannelToString(v);

                // 1.1. Check if cast succeeded
                if (vCast is null)
                {
                    Core.Instance.Tracker.MessageError($"{msgPrefix} Input Channel can't be cast to String", ContextResult.Failed);
                    return null;
                }

                // 2. Run Math operator
                string[] arr = new string[vCast.Size];
                for (int i = 0, loopTo = arr.Length - 1; i <= loopTo; i++)
                {
                    try
                    {
                        // Both arguments are rounded separately with banker's rounding. A start
                        // below 1 or a negative count throws, which leaves that element null.
                        arr[i] = vCast[i] == null ? null : Strings.Mid(vCast[i], (int)System.Math.Round(startPos), (int)System.Math.Round(numChars));
                    }
                    catch (Exception exc)
                    {
                        arr[i] = null;
                    }
                }

                // 3. Create the result channel 
                var vRes = new Channel(arr);

                Utilities.ReportInvalidValuesToTracker(msgPrefix, v, vRes);

                rslt = vRes;
            }
            catch (Exception exc)
            {
                Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {exc.ToString()}", ContextResult.Failed);
                rslt = null;
            }

            return rslt;
        }

        /// <summary>
        /// Resolves only the start position from a channel, defaulting to 1 with a warning, and
        /// passes numChars unchanged to MID(Channel, Double, Double).
        /// </summary>
        public static Channel MID(Channel v, Channel vstartPos, double numChars)
        {
            Channel rslt;

            const string msgPrefix = msgPrefixClass + "MID(Channel, Channel, Double) :";

            try
            {
                // 1. Cast startPos channel to double
                double startPos = Utilities.InputChannelToScalarDouble(vstartPos);

                // 1.1. Check if cast succeeded
                if (double.IsNaN(startPos))
                {
                    // Same default of 1 as the two-argument MID, so a failed position channel
                    // means taking characters from the first one.
                    double deflt = 1;

                    Core.Instance.Tracker.MessageWarning(
                        $"{msgPrefix} For param 'startPos' casting channel to Scalar Double failed. StartPos for MID is set to default: {deflt}",
                        ContextResult.Warning);

                    startPos = deflt;
                }

                // 2. Run the rest of the calculation with converted args
                rslt = MID(v, startPos, numChars);
            }
            catch (Exception exc)
            {
                Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {exc.ToString()}", ContextResult.Failed);
                rslt = null;
            }

            return rslt;
        }

        /// <summary>
        /// Resolves only the count from a channel. The fallback of 0 makes Strings.Mid return an
        /// empty string for every non-null element whose start is valid.
        /// </summary>
        public static Channel MID(Channel v, double startPos, Channel vnumChars)
        {
            Channel rslt;

            const string msgPrefix = msgPrefixClass + "MID(Channel, Double, Channel) :";

            try
            {
                // 1. Cast numchars channel to double
                double numChars = Utilities.InputChannelToScalarDouble(vnumChars);

                // 1.1. Check if cast succeeded
                if (double.IsNaN(numChars))
                {
                    // Default count 0, the same value LEFT and RIGHT use for a failed count
                    // channel.
                    double deflt = 0;

                    Core.Instance.Tracker.MessageWarning(
                        $"{msgPrefix} For param 'numChars' casting channel to Scalar Double failed. NumChars for MID is set to default: {deflt}",
                        ContextResult.Warning);

                    numChars = deflt;
                }

                // 2. Run the rest of the calculation with converted args
                rslt = MID(v, startPos, numChars);
            }
            catch (Exception exc)
            {
                Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {exc.ToString()}", ContextResult.Failed);
                rslt = null;
            }

            return rslt;
        }

        /// <summary>
        /// Resolves numChars here, then hands vstartPos to MID(Channel, Channel, Double). When both
        /// reductions fail, the numChars warning is logged before the startPos warning, and the
        /// defaults 1 and 0 together give empty strings.
        /// </summary>
        public static Channel MID(Channel v, Channel vstartPos, Channel vnumChars)
        {
            Channel rslt;

            const string msgPrefix = msgPrefixClass + "MID(Channel, Channel, Channel) :";

            try
            {
                // 1. Cast numchars channel to double
                double numChars = Utilities.InputChannelToScalarDouble(vnumChars);

                // 1.1. Check if cast succeeded
                if (double.IsNaN(numChars))
                {
                    // Applied before the start channel is even looked at; the start position is
                    // resolved one level down.
                    double deflt = 0;

                    Core.Instance.Tracker.MessageWarning(
                        $"{msgPrefix} For param 'numChars' casting channel to Scalar Double failed. NumChars for MID is set to default: {deflt}",
                        ContextResult.Warning);

                    numChars = deflt;
                }

                // 2. Run the rest of the calculation with converted args
                rslt = MID(v, vstartPos, numChars);
            }
            catch (Exception exc)
            {
                Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {exc.ToString()}", ContextResult.Failed);
                rslt = null;
            }

            return rslt;
        }

        /// <summary>
        /// Returns a numeric channel of character counts. For example ["ab", "", "xyz"] gives [2,
        /// 0, 3].
        /// </summary>
        public static Channel LEN(Channel v)
        {
            Channel rslt;

            const string msgPrefix = msgPrefixClass + "LEN(Channel) :";

            try
            {
                // 0. Check if the input is not null
                if (v is null)
                {
                    Core.Instance.Tracker.MessageError($"{msgPrefix} Input Channel is null", ContextResult.Failed);
                    return null;
                }

                // 1. Cast input channel to string
                Vector<string> vCast = Utilities.InputChannelToString(v);

                // 1.1. Check if cast succeeded
                if (vCast is null)
                {
                    Core.Instance.Tracker.MessageError($"{msgPrefix} Input Channel can't be cast to String", ContextResult.Failed);
                    return null;
                }

                // 2. Run Math operator
                double[] arr = new double[vCast.Size];
                for (int i = 0, loopTo = arr.Length - 1; i <= loopTo; i++)
                {
                    try
                    {
                        // Has no null test, unlike the string operators. A null element throws on
                        // Length, and the catch records NaN for it.
                        arr[i] = vCast[i].Length;
                    }
                    catch (Exception exc)
                    {
                        // NaN is the numeric failure marker. LEN has no separate marker for null
                        // inputs, so they also appear as NaN.
                        arr[i] = double.NaN;
                    }
                }

                // 3. Create the result channel 
                var vRes = new Channel(arr);

                Utilities.ReportInvalidValuesToTracker(msgPrefix, v, vRes);

                rslt = vRes;
            }
            catch (Exception exc)
            {
                Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {exc.ToString()}", ContextResult.Failed);
                rslt = null;
            }

            return rslt;
        }

        /// <summary>
        /// Applies Strings.Trim from Microsoft.VisualBasic to each element, which removes leading
        /// and trailing spaces. Null elements stay null, and the result keeps the input's length.
        /// </summary>
        public static Channel TRIM(Channel v)
        {
            Channel rslt;

            const string msgPrefix = msgPrefixClass + "TRIM(Channel) :";

            try
            {
                // 0. Check if the input is not null
                if (v is null)
                {
                    Core.Instance.Tracker.MessageError($"{msgPrefix} Input Channel is null", ContextResult.Failed);
                    return null;
                }

                // 1. Cast input channel to string
                Vector<string> vCast = Utilities.InputChannelToString(v);

                // 1.1. Check if cast succeeded
                if (vCast is null)
                {
                    Core.Instance.Tracker.MessageError($"{msgPrefix} Input Channel can't be cast to String", ContextResult.Failed);
                    return null;
                }

                // 2. Run Math operator
                string[] arr = new string[vCast.Size];
                for (int i = 0, loopTo = arr.Length - 1; i <= loopTo; i++)
                {
                    try
                    {
                        // Checks for null before the call, the same as LEFT, RIGHT and MID, so a
                        // null element never reaches Strings.Trim.
                        arr[i] = vCast[i] == null ? null : Strings.Trim(vCast[i]);
                    }
                    catch (Exception exc)
                    {
                        arr[i] = null;
                    }
                }

                // 3. Create the result channel 
                var vRes = new Channel(arr);

                Utilities.ReportInvalidValuesToTracker(msgPrefix, v, vRes);

                rslt = vRes;
            }
            catch (Exception exc)
            {
                Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {exc.ToString()}", ContextResult.Failed);
                rslt = null;
            }

            return rslt;
        }

        /// <summary>
        /// Converts each element with string.ToUpper, which uses the current culture. The result
        /// for some letters can therefore depend on the machine's culture settings.
        /// </summary>
        public static Channel UCASE(Channel v)
        {
            Channel rslt;

            const string msgPrefix = msgPrefixClass + "UCASE(Channel) :";

            try
            {
                // 0. Check if the input is not null
                if (v is null)
                {
                    Core.Instance.Tracker.MessageError($"{msgPrefix} Input Channel is null", ContextResult.Failed);
                    return null;
                }

                // 1. Cast input channel to string
                Vector<string> vCast = Utilities.InputChannelToString(v);

                // 1.1. Check if cast succeeded
                if (vCast is null)
                {
                    Core.Instance.Tracker.MessageError($"{msgPrefix} Input Channel can't be cast to String", ContextResult.Failed);
                    return null;
                }

                // 2. Run Math operator
                string[] arr = new string[vCast.Size];
                for (int i = 0, loopTo = arr.Length - 1; i <= loopTo; i++)
                {
                    try
                    {
                        // Has no null test. A null element throws here and the catch stores null,
                        // so nulls pass through as in TRIM.
                        arr[i] = vCast[i].ToUpper();
                    }
                    catch (Exception exc)
                    {
                        arr[i] = null;
                    }
                }

                // 3. Create the result channel 
                var vRes = new Channel(arr);

                Utilities.ReportInvalidValuesToTracker(msgPrefix, v, vRes);

                rslt = vRes;
            }
            catch (Exception exc)
            {
                Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {exc.ToString()}", ContextResult.Failed);
                rslt = null;
            }

            return rslt;
        }

        /// <summary>
        /// Lower-case counterpart of UCASE, also using the current culture through string.ToLower.
        /// </summary>
        public static Channel LCASE(Channel v)
        {
            Channel rslt;

            const string msgPrefix = msgPrefixClass + "LCASE(Channel) :";

            try
            {
                // 0. Check if the input is not null
                if (v is null)
                {
                    Core.Instance.Tracker.MessageError($"{msgPrefix} Input Channel is null", ContextResult.Failed);
                    return null;
                }

                // 1. Cast input channel to string
                Vector<string> vCast = Utilities.InputChannelToString(v);

                // 1.1. Check if cast succeeded
                if (vCast is null)
                {
                    Core.Instance.Tracker.MessageError($"{msgPrefix} Input Channel can't be cast to String", ContextResult.Failed);
                    return null;
                }

                // 2. Run Math operator
                string[] arr = new string[vCast.Size];
                for (int i = 0, loopTo = arr.Length - 1; i <= loopTo; i++)
                {
                    try
                    {
                        // Handles null elements the same way as UCASE: the exception is caught and
                        // null is stored.
                        arr[i] = vCast[i].ToLower();
                    }
                    catch (Exception exc)
                    {
                        arr[i] = null;
                    }
                }

                // 3. Create the result channel 
                var vRes = new Channel(arr);

                Utilities.ReportInvalidValuesToTracker(msgPrefix, v, vRes);

                rslt = vRes;
            }
            catch (Exception exc)
            {
                Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {exc.ToString()}", ContextResult.Failed);
                rslt = null;
            }

            return rslt;
        }

        /// <summary>
        /// Turns each string element into a double through
        /// TypeCastServices.StringToDoubleCultureInvariant, passing replacement as its second
        /// argument. The result is a numeric channel of the input's length. When the replacement
        /// argument is omitted it is 0.
        /// </summary>
        public static Channel TONUM(Channel v, double replacement = 0)
        {
            Channel rslt;

            const string msgPrefix = msgPrefixClass + "TONUM(Channel, Double) :";

            try
            {
                // 0. Check if the input is not null
                if (v is null)
                {
                    Core.Instance.Tracker.MessageError($"{msgPrefix} Input Channel is null", ContextResult.Failed);
                    return null;
                }

                // 1. Cast input channel to string
                Vector<string> vCast = Utilities.InputChannelToString(v);

                // 1.1. Check if cast succeeded
                if (vCast is null)
                {
                    Core.Instance.Tracker.MessageError($"{msgPrefix} Input Channel can't be cast to String", ContextResult.Failed);
                    return null;
                }

                // 2. Run Math operator
                double[] arr = new double[vCast.Size];
                for (int i = 0, loopTo = arr.Length - 1; i <= loopTo; i++)
                {
                    try
                    {
                        arr[i] = TypeCastServices.StringToDoubleCultureInvariant(vCast[i], replacement);
                    }
                    catch (Exception exc)
                    {
                        // A conversion that throws gives NaN for that element only; the
                        // replacement value is not used on this path.
                        arr[i] = double.NaN;
                    }
                }

                // 3. Create the result channel 
                var vRes = new Channel(arr);

                Utilities.ReportInvalidValuesToTracker(msgPrefix, v, vRes);

                rslt = vRes;
            }
            catch (Exception exc)
            {
                Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {exc.ToString()}", ContextResult.Failed);
                rslt = null;
            }

            return rslt;
        }

        /// <summary>
        /// Reduces vrepl to a scalar double, then calls TONUM(Channel, Double).
        /// </summary>
        public static Channel TONUM(Channel v, Channel vrepl)
        {
            Channel rslt;

            const string msgPrefix = msgPrefixClass + "TONUM(Channel, Channel) :";

            try
            {
                // 1. Cast replacement channel to double
                double repl = Utilities.InputChannelToScalarDouble(vrepl);

                // 1.1. Check if cast succeeded
                if (double.IsNaN(repl))
                {
                    // If the reduction gives NaN, the replacement falls back to 0, the same value
                    // as the optional parameter's default, and a warning is logged.
                    double deflt = 0;

                    Core.Instance.Tracker.MessageWarning(
                        $"{msgPrefix} For param 'replacement' casting channel to Scalar Double failed. Replacement for TONUM is set to default: {deflt}",
                        ContextResult.Warning);

                    repl = deflt;
                }

                // 2. Run the rest of the calculation with converted args
                rslt = TONUM(v, repl);
            }
            catch (Exception exc)
            {
                Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {exc.ToString()}", ContextResult.Failed);
                rslt = null;
            }

            return rslt;
        }

        /// <summary>
        /// Joins two string channels element by element into a channel as long as the longer input.
        /// For example ["a", "b", "c"] and ["1"] give ["a1", "b", "c"], because the shorter input
        /// is padded with empty strings.
        /// </summary>
        public static Channel JOIN(Channel v1, Channel v2)
        {
            Channel rslt;

            const string msgPrefix = msgPrefixClass + "JOIN(Channel, Channel) :";

            try
            {
                // 0. Check if the input is not null
                if (v1 is null)
                {
                    // Each input is checked separately, so the message says which of the two was
                    // null.
                    Core.Instance.Tracker.MessageError($"{msgPrefix} First input Channel is null", ContextResult.Failed);
                    return null;
                }

                if (v2 is null)
                {
                    Core.Instance.Tracker.MessageError($"{msgPrefix} Second input Channel is null", ContextResult.Failed);
                    return null;
                }

                // 1. Cast input channels to string
                Vector<string> v1Cast = Utilities.InputChannelToString(v1);

                // 1.1. Check if cast succeeded
                if (v1Cast is null)
                {
                    Core.Instance.Tracker.MessageError($"{msgPrefix} First input Channel can't be cast to Double", ContextResult.Failed);
                    return null;
                }

                Vector<string> v2Cast = Utilities.InputChannelToString(v2);

                if (v2Cast is null)
                {
                    Core.Instance.Tracker.MessageError($"{msgPrefix} Second input Channel can't be cast to Double", ContextResult.Failed);
                    return null;
                }

                // 1.2. Normalize sizes of vectors: the final channel will 
                // have the size of the longest vector. 
                // The missing values of shorter vectors are padded with ""

                if (v2Cast.Size < v1Cast.Size)
                {
                    // Utils.CopyArray copies the old elements into a new array of the longer size
                    // and leaves the tail null. The loop below fills that tail with empty strings,
                    // so joining adds nothing at positions the shorter input doesn't have.
                    string[] newArr = v2Cast.GetVectorAsArray;
                    newArr = (string[])Utils.CopyArray(newArr, new string[v1Cast.Size]);
                    int prevOldSize = v2Cast.Size;
                    for (int k = prevOldSize, loopTo = v1Cast.Size - 1; k <= loopTo; k++)
                        newArr[k] = string.Empty;

                    // The padded copy replaces v2Cast only. The input channel v2 is unchanged, and
                    // it is v2 that is reported later.
                    v2Cast = new Vector<string>(newArr);
                }

                // At most one of the two padding blocks runs: once the first has run, the sizes
                // are equal and this test is false.
                if (v1Cast.Size < v2Cast.Size)
                {
                    string[] newArr = v1Cast.GetVectorAsArray;
                    newArr = (string[])Utils.CopyArray(newArr, new string[v2Cast.Size]);
                    int prevOldSize = v1Cast.Size;
                    for (int k = prevOldSize, loopTo = v2Cast.Size - 1; k <= loopTo; k++)
                        newArr[k] = string.Empty;

                    // After this point both vectors have the same size, which the join loop below
                    // relies on.
                    v1Cast = new Vector<string>(newArr);
                }

                // 2. Run Math operator
                string[] arr = new string[v1Cast.Size];
                for (int i = 0, loopTo = arr.Length - 1; i <= loopTo; i++)
                {
                    try
                    {
                        // C# string concatenation treats a null operand as empty. A null in one
                        // input yields the other element unchanged, and two nulls give an empty
                        // string, not null.
                        arr[i] = v1Cast[i] + v2Cast[i];
                    }
                    catch (Exception exc)
                    {
                        // Reached only if the concatenation throws; the padding already gives both
                        // vectors the same size for every index used here.
                        arr[i] = null;
                    }
                }

                // 3. Create the result channel 
                var vRes = new Channel(arr);

                // This reporting overload takes both original inputs along with the result.
                Utilities.ReportInvalidValuesToTracker(msgPrefix, v1, v2, vRes);

                rslt = vRes;
            }
            catch (Exception exc)
            {
                Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {exc.ToString()}", ContextResult.Failed);
                rslt = null;
            }

            return rslt;
        }

        /// <summary>
        /// Compares two string channels position by position, giving 1 for equal and 0 for
        /// different, in a channel as long as the longer input. For example ["A", "b"] and ["A",
        /// "B", "c"] give [1, 0, 0].
        /// </summary>
        public static Channel ISMATCH(Channel v1, Channel v2)
        {
            Channel rslt;

            const string msgPrefix = msgPrefixClass + "ISMATCH(Channel, Channel) :";

            try
            {
                // 0. Check if the input is not null
                if (v1 is null)
                {
                    Core.Instance.Tracker.MessageError($"{msgPrefix} First input Channel is null", ContextResult.Failed);
                    return null;
                }

                if (v2 is null)
                {
                    Core.Instance.Tracker.MessageError($"{msgPrefix} Second input Channel is null", ContextResult.Failed);
                    return null;
                }

                // 1. Cast input channels to string
                Vector<string> v1Cast = Utilities.InputChannelToString(v1);

                // 1.1. Check if cast succeeded
                if (v1Cast is null)
                {
                    Core.Instance.Tracker.MessageError($"{msgPrefix} First input Channel can't be cast to Double", ContextResult.Failed);
                    return null;
                }

                Vector<string> v2Cast = Utilities.InputChannelToString(v2);

                if (v2Cast is null)
                {
                    Core.Instance.Tracker.MessageError($"{msgPrefix} Second input Channel can't be cast to Double", ContextResult.Failed);
                    return null;
                }

                // 2. Run Math operator
                double[] arr = new double[System.Math.Max(v1Cast.Size, v2Cast.Size)];
                // Only indices present in both vectors are compared, so the loop bound comes from
                // the shorter size.
                for (int i = 0, loopTo = System.Math.Min(v1Cast.Size, v2Cast.Size) - 1; i <= loopTo; i++)
                {
                    try
                    {
                        // Two nulls count as a match and a null against a string as a mismatch;
                        // this is decided before CompareString is reached. Otherwise CompareString
                        // with TextCompare false does a binary comparison, so case matters and "a"
                        // against "A" gives 0.
                        if (v1Cast[i] is null || v2Cast[i] is null)
                            arr[i] = (v1Cast[i] is null && v2Cast[i] is null) ? 1 : 0;
                        else
                            arr[i] = Operators.CompareString(v1Cast[i], v2Cast[i], false) == 0 ? 1 : 0;
                    }
                    catch (Exception exc)
                    {
                        // NaN marks a comparison that threw, distinct from the 0 used for a
                        // mismatch.
                        arr[i] = double.NaN;
                    }
                }

                // Set the remaining elements to zero
                int oldSize = System.Math.Min(v1Cast.Size, v2Cast.Size);

                // Writes 0 (no match) at every position beyond the shorter input; for example,
                // sizes 2 and 5 set indices 2 to 4. With equal sizes the loop does not run.
                for (int i = oldSize, loopTo1 = System.Math.Max(v1Cast.Size, v2Cast.Size) - 1; i <= loopTo1; i++)
                    arr[i] = 0;

                // 3. Create the result channel 
                var vRes = new Channel(arr);

                Utilities.ReportInvalidValuesToTracker(msgPrefix, v1, v2, vRes);

                rslt = vRes;
            }
            catch (Exception exc)
            {
                Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {exc.ToString()}", ContextResult.Failed);
                rslt = null;
            }

            return rslt;
        }

        /// <summary>
        /// Splits one string into a channel with one element per piece, so the result's length
        /// depends on the text, not on the length of any input channel.
        /// </summary>
        public static Channel SPLIT(string str, string delim)
        {
            Channel rslt;

            const string msgPrefix = msgPrefixClass + "SPLIT(String, String) :";

            try
            {
                // A null string stops the call with an error and returns null; an empty string
                // would instead yield one empty piece.
                if (str is null)
                {
                    Core.Instance.Tracker.MessageError($"{msgPrefix} Input string is null", ContextResult.Failed);
                    return null;
                }

                if (delim is null)
                {
                    Core.Instance.Tracker.MessageError($"{msgPrefix} Delim string is null", ContextResult.Failed);
                    return null;
                }

                // Each character of delim is its own separator, and empty pieces are kept. For
                // example "a;b,,c" with ";," gives ["a", "b", "", "c"]. An empty delim gives an
                // empty separator array, which String.Split treats as splitting on whitespace.
                string[] arr = str.Split(delim.ToCharArray());

                // The pieces pass through a Vector<string> before the Channel is built, and no
                // invalid-value report is made for them.
                var vRes = new Vector<string>(arr);

                rslt = new Channel(vRes);
            }

            catch (Exception exc)
            {
                Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {exc.ToString()}", ContextResult.Failed);
                rslt = null;
            }

            return rslt;
        }

        /// <summary>
        /// Reduces vstr to one string with InputChannelToScalarString. A null result stops the call
        /// with an error; otherwise SPLIT(String, String) does the work, including the null check
        /// on delim.
        /// </summary>
        public static Channel SPLIT(Channel vstr, string delim)
        {
            Channel rslt;

            const string msgPrefix = msgPrefixClass + "SPLIT(Channel, String) :";

            try
            {
                // 0. Cast the string channel to scalar
                string str = Utilities.InputChannelToScalarString(vstr);

                if (str is null)
                {
                    Core.Instance.Tracker.MessageError($"{msgPrefix} For input string casting channel to Scalar Double failed.", ContextResult.Failed);
                    return null;
                }

                rslt = SPLIT(str, delim);
            }
            catch (Exception exc)
            {
                Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {exc.ToString()}", ContextResult.Failed);
                rslt = null;
            }

            return rslt;
        }

        /// <summary>
        /// Resolves the delimiter from a channel. There is no default delimiter, so a failed
        /// reduction is an error that returns null, unlike the numeric parameters, which fall back
        /// with a warning. str itself is checked in SPLIT(String, String).
        /// </summary>
        public static Channel SPLIT(string str, Channel vd)
        {
            Channel rslt;

            const string msgPrefix = msgPrefixClass + "SPLIT(String, Channel) :";

            try
            {
                // 0. Cast the string channel to scalar
                string delim = Utilities.InputChannelToScalarString(vd);

                if (delim is null)
                {
                    Core.Instance.Tracker.MessageError($"{msgPrefix} For delimeter string casting channel to Scalar Double failed.", ContextResult.Failed);
                    return null;
                }

                rslt = SPLIT(str, delim);
            }
            catch (Exception exc)
            {
                Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {exc.ToString()}", ContextResult.Failed);
                rslt = null;
            }

            return rslt;
        }

        /// <summary>
        /// Resolves the delimiter here and leaves vstr to SPLIT(Channel, String). A bad delimiter
        /// is therefore reported before the string channel is examined.
        /// </summary>
        public static Channel SPLIT(Channel vstr, Channel vd)
        {
            Channel rslt;

            const string msgPrefix = msgPrefixClass + "SPLIT(Channel, Channel) :";

            try
            {
                // 0. Cast the string channel to scalar
                string delim = Utilities.InputChannelToScalarString(vd);

                if (delim is null)
                {
                    Core.Instance.Tracker.MessageError($"{msgPrefix} For delimeter string  casting channel to Scalar Double failed.", ContextResult.Failed);
                    return null;
                }

                // Passes the already resolved delimiter as a plain string, so only the string
                // channel still needs reducing in the callee.
                rslt = SPLIT(vstr, delim);
            }
            catch (Exception exc)
            {
                Core.Instance.Tracker.MessageError($"{msgPrefix} Unknown exception: {exc.ToString()}", ContextResult.Failed);
                rslt = null;
            }

            return rslt;
        }

        #endregion
    }
}
