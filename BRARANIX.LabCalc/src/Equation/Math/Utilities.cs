/*
 * Helpers that equations call on channels. The conversion helpers turn a channel's vector into
 * double or string vectors through TypeCastServices, catch exceptions, and report failures to the
 * tracker, so callers get null or NaN instead of an exception. GetBins fetches the bins of the
 * current section and falls back to a single bin spanning the whole vector.
 * ReportInvalidValuesToTracker scans result channels for the values listed in
 * NonBinMathBase.UndefinedValuesToSearch and reports them, replaces them with 0, or nulls the
 * channel, depending on NonBinMathBase.UndefinedValuesBehavior. CompareDoubleVectors compares two
 * vectors element by element, with special rules for NaN and infinities.
 */
using System;
using System.Linq;
using System.Text;
using BRARANIX.LabCalc.Calculation.Tracker;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.TestData.Cache;
using BRARANIX.LabCalc.TestData.DataModel;
using BRARANIX.LabCalc.TestData.Transformation;

namespace BRARANIX.LabCalc.Equation.Math
{
    /// <summary>
    /// Logically groups some utilities.
    /// </summary>
    public class Utilities
    {
        /// <summary>
        /// Get value of certain input channel as a scalar value. 
        /// </summary>
        /// <param name="ch">Input <see cref="Channel" /></param>
        /// <returns>When success, the first <see langword="double"/> value from 
        /// <see cref="TestData.DataModel.Vector{T}"/> else <see langword="NaN"/>.</returns>
        public static double InputChannelToScalarDouble(Channel ch)
        {
            // Produces the prefix "InputChannelToScalarDouble(Channel) :" for the warning message.
            string sig = string.Format(MathBase.MsgPrefixPattern, $"{nameof(InputChannelToScalarDouble)}(Channel)");
            try
            {
                Vector<double> vectI = InputChannelToDouble(ch);
                // A failed conversion (null) and an empty vector both give NaN. The conversion
                // failure has already been reported by InputChannelToDouble, which reports by
                // default.
                return (vectI != null && vectI.Size > 0) ? vectI[0] : double.NaN;
            }
            catch (Exception ex)
            {
                // Exceptions reaching this catch are reported only as a warning and mapped to NaN,
                // so the caller continues with an undefined value.
                MathBase.Core.Tracker.MessageWarning(
                    $"{sig} Exception on casting input channel to Double: {ex.ToString()}",
                    ContextResult.Warning);
                return double.NaN;
            }
        }

        /// <summary>
        /// Get value of certain input channel as a vector of <see langword="double"/>.
        /// </summary>
        /// <param name="ch">Input <see cref="Channel" /></param>
        /// <param name="reportToTracker">True - if caller does not have custom error message</param>
        /// <returns>When success <see cref="TestData.DataModel.Vector{T}"/> else <see langword="null"/>.</returns>
        public static Vector<double> InputChannelToDouble(Channel ch, bool reportToTracker = true)
        {
            string sig = string.Format(MathBase.MsgPrefixPattern, $"{nameof(InputChannelToDouble)}(Channel)");
            try
            {
                object res = null;
                string errMsg = null;
                // Convert returns an error text, where empty means success, and puts the converted
                // vector into res with Double as the target type. A null channel throws here on
                // ch.Vector; that exception is caught below and turned into null.
                errMsg = TypeCastServices.Convert(ch.Vector, ch.ContextDataType, out res, DataType.Double);

                // Both an error text and a missing result count as failure. A null error text also
                // differs from string.Empty, so it fails and is reported as "UNKNOWN".
                if (errMsg != string.Empty || res == null)
                {
                    if (reportToTracker)
                    {
                        // Dumps the channel value error with the cast reason and marks the context
                        // as Failed.
                        MathBase.Core.Tracker.DumpChannelValueError(
                            ch, 0, 10,
                            $"{sig} Failed to cast from: " +
                            $"{ch.ContextDataType.ToString()} to Type Double! Reported Error: " +
                            $"{(errMsg == null ? "UNKNOWN" : errMsg)}",
                            ContextResult.Failed);
                    }
                    return null;
                }
                // For the Double target, Convert is expected to produce a Vector<double>. Any
                // other type makes this cast throw, and the catch below turns that into a reported
                // null.
                return (Vector<double>)res;
            }
            catch (Exception ex)
            {
                // Callers that pass false get a null with no tracker message and can report their
                // own error.
                if (reportToTracker)
                {
                    MathBase.Core.Tracker.MessageError(
                        $"{sig} Exception on casting input channel to DoubleVector: {ex.ToString()}",
                        ContextResult.Failed);
                }
                return null;
            }
        }


        /// <summary>
        /// Get value of certain input channel as a scalar value. 
        /// </summary>
        /// <param name="ch">Input <see cref="Channel" /></param>
        /// <returns>When success, the first <see langword="string"/> value from 
        /// <see cref="TestData.DataModel.Vector{T}"/> else <see langword="null"/>.</returns>
        public static string InputChannelToScalarString(Channel ch)
        {
            string sig = string.Format(MathBase.MsgPrefixPattern, $"{nameof(InputChannelToScalarString)}(Channel)");
            try
            {
                Vector<string> vectI = InputChannelToString(ch);
                // A failed conversion stays null here, while an empty vector gives string.Empty,
                // so callers can tell the two apart.
                if (vectI == null)
                {
                    return null;
                }
                return (vectI != null && vectI.Size > 0) ? vectI[0] : string.Empty;
            }
            catch (Exception ex)
            {
                MathBase.Core.Tracker.MessageWarning(
                    $"{sig} Exception on casting input channel to String: {ex.ToString()}",
                    ContextResult.Warning);
                return null;
            }
        }
        /// <summary>
        /// Get value of certain input channel as a vector of <see langword="string"/>.
        /// </summary>
        /// <param name="ch">Input <see cref="Channel" /></param>
        /// <returns>When success <see cref="TestData.DataModel.Vector{T}"/> else <see langword="null"/>.</returns>
        public static Vector<string> InputChannelToString(Channel ch)
        {
            // A null channel returns null without any tracker message, unlike
            // InputChannelToDouble, which reports it.
            if (ch is null)
            {
                return null;
            }
            string sig = string.Format(MathBase.MsgPrefixPattern, $"{nameof(InputChannelToString)}(Channel)");
            try
            {
                object res = null;
                string errMsg = null;

                errMsg = TypeCastServices.Convert(ch.Vector, ch.ContextDataType, out res, DataType.String);
                if (errMsg != string.Empty || res == null)
                {
                    // This method always reports a failure; it has no flag to suppress the
                    // message.
                    MathBase.Core.Tracker.DumpChannelValueError(
                        ch, 0, 10,
                        $"{sig} Failed to cast from: " +
                        $"{ch.DataType.ToString()} to Type String! Reported Error: " +
                        $"{(errMsg == null ? "UNKNOWN" : errMsg)}",
                        ContextResult.Failed);
                    return null;
                }
                return (Vector<string>)res;
            }
            catch (Exception ex)
            {
                MathBase.Core.Tracker.MessageError(
                    $"{sig} Exception on casting input channel to StringVector: {ex.ToString()}",
                    ContextResult.Failed);
                return null;
            }
        }

        /// <summary>
        /// Get bins from the current test section based on the current <see cref="Environment" /> object, 
        /// or when error occured create bin which contains complete vector.
        /// </summary>
        /// <param name="ch">Input -  main input channel which
        /// has to have filled in <see cref="TestData.DataModel.Vector{T}"/> field.</param>
        /// <returns>Bins or null if this method didn't success (missing primary working vector)</returns>
        public static Bin[] GetBins(Channel ch, BRARANIX.LabCalc.Environment.Core coreInst)
        {
            // Produces the prefix "GetBins(Channel, Core) :" for all messages from this method.
            string sig = string.Format(MathBase.MsgPrefixPattern, $"{nameof(GetBins)}(Channel, Core)");
            // Without a primary vector, no fallback bin can be sized, so the method reports an
            // error and returns null.
            if (ch == null || ch.Vector == null)
            {
                coreInst?.Tracker?.MessageError(
                    string.Format(Strings.a0_Error_on_getting_bins_no_primary_vector_supplied, sig),
                    ContextResult.Failed);
                return null;
            }
            try
            {
                int iErrorsCnt = 0;
                string attrInd = string.Empty;
                // GetScvBins gives the bins and, through the out parameters, the number of
                // out-of-range SCV entries and their indexes. If coreInst or its section is null,
                // bins is null and the count stays 0, which leads to the fallback below.
                Bin[] bins = coreInst?.CurrentSection?.GetScvBins(out iErrorsCnt, out attrInd);

                // Out-of-range SCV entries only raise a warning; the bins returned alongside them
                // are still used.
                if (iErrorsCnt > 0)
                {
                    //  Reporting warning here, because it is not signed any type of 
                    // warning which can influence the most important flow.
                    DataType elType =
                        coreInst?.CurrentSection?.SectionControlVector?.Vector?.ElementType ?? default(DataType);
                    string endo = string.Empty;
                    // If the SCV's elements are not Int32, a note about the bad vector type is
                    // appended to the warning.
                    if (elType != DataType.Int32)
                    {
                        endo = string.Format(Strings.aSCVhasABadVectorType_0, elType.ToString());
                    }
                    coreInst?.Tracker?.MessageWarning(
                        string.Format(
                            Strings.a_0_SCV_has_1_OutofrangeValues_2_3_atIndexes_4,
                            sig, iErrorsCnt, Bin.MinimalOrdinalNumber, Bin.MaximalOrdinalNumber, attrInd)
                        + ". " + endo,
                        ContextResult.Warning);
                }
                // The fallback is used when there are no bins, or zero bins while the vector has
                // data. Zero bins with an empty vector are returned unchanged as an empty array.
                if (bins == null || (bins.Length == 0 && ch.Vector.Size > 0))
                {
                    coreInst?.Tracker?.MessageInfo(
                        string.Format(Strings.a0_No_section_information_found_calculating_without_SCV,
                        MathBase.Core?.CurrentSection?.Name ?? "null", sig),
                        ContextResult.Undefined);

                    // One bin numbered 1 covers the whole vector, e.g. a 5-element vector gives
                    // interval (0, 4). If bins were null and the vector is empty, the interval
                    // becomes (0, -1).
                    return new Bin[]
                    {
                        new Bin(
                            1,
                            new Interval[]
                            {
                                new Interval(0, ch.Vector.Size - 1)
                            }
                        )
                    };
                }

                return bins;
            }
            catch (Exception ex)
            {
                coreInst?.Tracker?.MessageError(
                    string.Format(Strings.a0_Exception_on_getting_bins_1, sig, ex.ToString()),
                    ContextResult.Failed);
                // Any exception while getting bins is reported as a failure, and null is returned,
                // the same as a missing vector.
                return null;
            }
        }

        /// <summary>
        /// Report wrong calculated results to LabCalc Tracker.  
        /// By setting settings key Uri.CalculationUndefinedValueToSearch preferenced wrong 
        /// result value can be redefined.
        /// </summary>
        /// <param name="msgPrefix">Name of calling equation.</param>
        /// <param name="channels">Channels to test.</param>
        public static void ReportInvalidValuesToTracker(string msgPrefix, params Channel[] channels)
        {
            // A single try covers all channels, so an exception stops the scan of every remaining
            // channel. A null channels array also ends up in this catch.
            try
            {
                foreach (Channel ch in channels)
                {
                    if (ch == null)
                    {
                        continue;
                    }

                    // Only String, Boolean, Int32 and Double channels are scanned; channels with
                    // any other element type are skipped silently.
                    switch (ch.Vector.ElementType)
                    {
                        case DataType.String:
                            // For string channels, only null entries count as invalid; their
                            // indexes are collected into one warning.
                            Vector<string> res = InputChannelToString(ch);
                            if (res == null) continue;
                            StringBuilder sb = new StringBuilder("{ ");
                            int j = 0;
                            for (int i = 0; i < res.Size; ++i)
                            {
                                if (res[i] == null)
                                {
                                    sb.Append($"{i}, ");
                                    ++j;
                                }
                            }
                            if (j > 0)
                            {
                                // Turns the trailing ", " into " }". For example, nulls at indexes
                                // 1 and 4 give "{ 1, 4, ", which becomes "{ 1, 4 } ".
                                sb.Replace(",", " }", sb.Length - 2, 1);
                                string msgi = string.Format(
                                    "{0} Invalid input value {1}. ( The Channel {2} ) has {3} values in corresponding indices: ",
                                    msgPrefix, "null", ch.Name, "null") + sb.ToString();
                                BRARANIX.LabCalc.Environment.Core.Instance.Tracker.ReportMessage(msgi, MessageTag.Warning);
                            }
                            break;
                        case DataType.Boolean:
                        case DataType.Int32:
                        case DataType.Double:
                            // Boolean and Int32 channels are converted to double so they can be
                            // checked against the same undefined-value list. Conversion failures
                            // are reported by InputChannelToDouble itself.
                            Vector<double> ch2 = InputChannelToDouble(ch, true);
                            if (ch2 != null)
                            {
                                // Maps each undefined value found to the indexes where it
                                // occurred, so each value is reported once with all of its
                                // indexes.
                                System.Collections.Generic.Dictionary<double, System.Collections.Generic.List<int>> dic =
                                    new System.Collections.Generic.Dictionary<double, System.Collections.Generic.List<int>>();
                                bool bBreak = false;
                                for (int i = 0; i < ch2.Size; ++i)
                                {
                                    // Array.IndexOf compares with Equals, and
                                    // double.NaN.Equals(double.NaN) is true, so NaN is found even
                                    // though NaN == NaN is false. The dictionary keys rely on the
                                    // same equality.
                                    if (System.Array.IndexOf(NonBinMathBase.UndefinedValuesToSearch, ch2[i]) != -1)
                                    {
                                        switch (NonBinMathBase.UndefinedValuesBehavior)
                                        {
                                            // The first undefined value replaces the whole channel
                                            // vector with VectorBase.Null and is reported as an
                                            // error. The break only leaves the switch, so bBreak
                                            // is what ends the loop.
                                            case UndefinedValueToReplace.DoNotCalculate:
                                                ch.Vector = VectorBase.Null;
                                                string msg = msgPrefix + " " + 
                                                    string.Format(Strings.VectNotCalcBecauseOfUndefVal0AtIndx1, ch2[i], i);
                                                Environment.Core.Instance?.Tracker?.ReportMessage(msg, MessageTag.Error);
                                                bBreak = true;
                                                break;
                                            // Values are recorded for the warning but left
                                            // unchanged in the channel.
                                            case UndefinedValueToReplace.UseAsIs:
                                                if (!dic.ContainsKey(ch2[i]))
                                                {
                                                    dic.Add(ch2[i], new System.Collections.Generic.List<int> { i });
                                                }
                                                else
                                                {
                                                    dic[ch2[i]].Add(i);
                                                }
                                                break;
                                            case UndefinedValueToReplace.Use0:
                                                if (!dic.ContainsKey(ch2[i]))
                                                {
                                                    dic.Add(ch2[i], new System.Collections.Generic.List<int> { i });
                                                }
                                                else
                                                {
                                                    dic[ch2[i]].Add(i);
                                                }
                                                // Records the value before overwriting it, so the
                                                // warning still shows the original value. For
                                                // example, NaN at index 3 becomes 0 in ch2 and is
                                                // later reported under NaN as "{ 3 }".
                                                ch2[i] = 0;
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                    if (bBreak) break;
                                }
                                // Warnings are issued per configured undefined value, in the order
                                // of the search list, not in the order the values were found.
                                if (NonBinMathBase.UndefinedValuesBehavior == UndefinedValueToReplace.UseAsIs)
                                {
                                    foreach (double d in NonBinMathBase.UndefinedValuesToSearch)
                                    {
                                        if (dic.ContainsKey(d))
                                        {
                                            string ss = "{ " +
                                                string.Join(", ", dic[d].Select(x => { return x.ToString(); }).ToArray()) +
                                                " }";
                                            string msg = msgPrefix + " " +
                                                string.Format(Strings.InvalidResultValues0FountInIndx1, d.ToString(), ss) + " " +
                                                Strings.AndNotReplaced + ".";
                                            Environment.Core.Instance.Tracker.ReportMessage(msg, MessageTag.Warning);
                                        }
                                    }
                                }
                                else if( NonBinMathBase.UndefinedValuesBehavior == UndefinedValueToReplace.Use0)
                                {
                                    // The scanned vector is written back to the channel even when
                                    // nothing was replaced. An Int32 or Boolean channel therefore
                                    // ends up holding the Vector<double> returned by the
                                    // conversion.
                                    ch.Vector = ch2;
                                    foreach (double d in NonBinMathBase.UndefinedValuesToSearch)
                                    {
                                        if (dic.ContainsKey(d))
                                        {
                                            string ss = "{ " +
                                                string.Join(", ", dic[d].Select(x => { return x.ToString(); }).ToArray()) +
                                                " }";
                                            string msg = msgPrefix + " " +
                                                string.Format(Strings.InvalidResultValues0FountInIndx1, d.ToString(), ss) + " " +
                                                Strings.WhichHasBeenReplacedBy0;
                                            Environment.Core.Instance.Tracker.ReportMessage(msg, MessageTag.Warning);
                                        }
                                    }
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure during the scan is reported as a failed context, with the exception
                // message and stack trace.
                string msg = string.Format(Strings.UnknownErrorOccurredGetStackTrace, ex.Message, ex.StackTrace);
                Environment.Core.Instance.Tracker.MessageError(msg, ContextResult.Failed);
            }
        }

        /// <summary>
        /// Compares two double vectors. Equality: 
        /// both values are NaN or
        /// both values are (+,-) Inf or
        /// both vlues are same within some epsilon tolerance.
        /// </summary>
        /// <param name="res">Result</param>
        /// <param name="expected">Expected (unit test purpose)</param>
        /// <returns>true if all values pass comparision.</returns>
        public static bool CompareDoubleVectors(Vector<double> res, Vector<double> expected, double epsilon = 0.0)
        {
            // Null vectors or vectors of different sizes never match; two empty vectors match.
            if (res == null || expected == null || res.Size != expected.Size)
            {
                return false;
            }
            for (int i = 0; i < res.Size; ++i)
            {
                // NaN matches only NaN, and the infinity checks below likewise match only an
                // infinity of the same sign. For example, NaN against 0 or +Infinity against
                // -Infinity returns false.
                if (double.IsNaN(res[i]) || double.IsNaN(expected[i]))
                {
                    if (!double.IsNaN(res[i]) || !double.IsNaN(expected[i]))
                    {
                        return false;
                    }
                }
                else if (double.IsPositiveInfinity(res[i]) || double.IsPositiveInfinity(expected[i]))
                {
                    if (!double.IsPositiveInfinity(res[i]) || !double.IsPositiveInfinity(expected[i]))
                    {
                        return false;
                    }
                }
                else if (double.IsNegativeInfinity(res[i]) || double.IsNegativeInfinity(expected[i]))
                {
                    if (!double.IsNegativeInfinity(res[i]) || !double.IsNegativeInfinity(expected[i]))
                    {
                        return false;
                    }
                }
                else if (System.Math.Abs(res[i] - expected[i]) > epsilon)
                {
                    // Finite values must differ by at most epsilon. The default of 0 requires
                    // exact equality, while 1.0 against 1.05 with epsilon 0.1 passes because 0.05
                    // ≤ 0.1.
                    return false;
                }
            }
            // Reached only when every element pair passed, so the first mismatch decides the
            // result.
            return true;
        }
    }
}
