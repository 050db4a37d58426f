/*
 * Resolves three calculation settings from the shared options: which double values count as
 * undefined, how undefined values are handled, and how vectors of different size are handled. Each
 * setting is cached in a static field on its first read. A default is used when the option is
 * absent, and is kept when the option's value is rejected. Each accepted or rejected option value
 * is passed to ReportPropertyMessage, which logs it and, when a "-n" argument exists, also adds it
 * to the tracker. Utilities reads the first two settings when it scans result channels.
 */
using System;
using System.Collections.Generic;
using System.Text;
using static BRARANIX.LabCalc.Environment.Settings.Constants;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Calculation.Tracker;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.TestData.Cache;
using Uri = BRARANIX.LabCalc.Environment.Settings.Constants.Uri;

namespace BRARANIX.LabCalc.Equation.Math
{
    /// <summary>
    /// Abstract class to serve as a base for every implemented equation in native LabCalc form (C++). 
    /// It provides standard equation interface and implements all necessary services
    /// which can be used by any implemented equation.
    /// </summary>
    public abstract class NonBinMathBase : MathBase
    {
        /// <summary>
        /// Null until the first read of UndefinedValuesToSearch. After that, the same array
        /// instance is returned to every caller.
        /// </summary>
        private static double[] undefinedValuesToSearch;
        /// <summary>
        /// Null means not yet resolved; these two fields are filled lazily by their properties,
        /// like the array above.
        /// </summary>
        private static UndefinedValueToReplace? undefinedValueBehavior;
        private static UndefinedDifferentSize? differentVectSizeBehavior;

        public static double[] UndefinedValuesToSearch
        {
            get
            {
                if (undefinedValuesToSearch == null)
                {
                    // The default set is NaN, +Infinity and -Infinity. It is replaced only when
                    // every entry of the configured list parses.
                    undefinedValuesToSearch = new double[]
                    {
                        double.NaN,
                        double.PositiveInfinity,
                        double.NegativeInfinity
                    };
                    if (Core?.ApplicationSettings?.SharedOptions?.ContainsKey(Uri.CalculationUndefinedValueToSearchUri) == true)
                    {
                        string ss = Core?.ApplicationSettings?.SharedOptions?[Uri.CalculationUndefinedValueToSearchUri];
                        if (!string.IsNullOrWhiteSpace(ss))
                        {
                            // The list is comma separated, and empty entries are dropped. For
                            // example, "NaN,,1e300" yields two entries. A value made only of
                            // commas leaves nothing, and the defaults stay without any message.
                            string[] splitts = ss.Split(new string[] { ",", }, StringSplitOptions.RemoveEmptyEntries);
                            if (splitts.Length > 0)
                            {
                                bool bCanBeOk = true;
                                StringBuilder sb = new StringBuilder($"UndefinedValueToSearch : ");
                                double[] arrds = new double[splitts.Length];
                                for (int i = 0; i < splitts.Length; ++i)
                                {
                                    // Invariant culture with NumberStyles.Any makes "1.5" parse
                                    // the same on every machine locale and accepts the invariant
                                    // symbols "NaN", "Infinity" and "-Infinity".
                                    if (double.TryParse(splitts[i], System.Globalization.NumberStyles.Any,
                                        System.Globalization.CultureInfo.InvariantCulture, out double res))
                                    {
                                        arrds[i] = res;
                                        sb.Append($"{res}, ");
                                    }
                                    else
                                    {
                                        // One unparsable entry rejects the whole list. The partly
                                        // filled array is discarded, and the defaults remain.
                                        bCanBeOk = false; break;
                                    }
                                }

                                if (bCanBeOk)
                                {
                                    undefinedValuesToSearch = arrds;
                                    // Trims the ", " appended after the last value, so the message
                                    // ends with "…: NaN, 0" rather than "…: NaN, 0, ".
                                    sb.Remove(sb.Length - 2, 2);
                                    string msg = string.Format(Strings.TheInstance0IsConfiguredToUseValueSettings,
                                        Core?.ApplicationSettings?.KeyInstanceName,
                                        sb);
                                    ReportPropertyMessage(MessageTag.Info, msg);
                                }
                                else
                                {
                                    string msg = string.Format(Strings.Key0HasInvalidValue1DefaultValue2IsUsedInstead,
                                        "UndefinedValueToSearch", ss, "NaN, Infinity, -Infinity");
                                    ReportPropertyMessage(MessageTag.Warning, msg);
                                }
                            }
                        }
                    }
                }
                return undefinedValuesToSearch;
            }
        }
        /// <summary>
        /// Handling of found undefined values. The default is UseAsIs.
        /// Utilities.ReportInvalidValuesToTracker switches on this value.
        /// </summary>
        public static UndefinedValueToReplace UndefinedValuesBehavior
        {
            get
            {
                if (undefinedValueBehavior == null)
                {
                    undefinedValueBehavior = UndefinedValueToReplace.UseAsIs;
                    if (Core?.ApplicationSettings?.SharedOptions?.ContainsKey(Uri.CalculationUndefinedValueToReplaceUri) == true)
                    {
                        string ss = Core?.ApplicationSettings?.SharedOptions?[Uri.CalculationUndefinedValueToReplaceUri];
                        // The value must be an integer and a defined UndefinedValueToReplace
                        // member; anything else is reported as a warning and UseAsIs stays.
                        if (!string.IsNullOrEmpty(ss) && int.TryParse(ss, out int i)
                            && Enum.IsDefined(typeof(UndefinedValueToReplace), i) == true)
                        {
                            undefinedValueBehavior = (UndefinedValueToReplace)i;
                            string msg = string.Format(Strings.TheInstance0IsConfiguredToUseValueSettings,
                                Core?.ApplicationSettings?.KeyInstanceName,
                                $"{nameof(UndefinedValueToReplace)}: {i}");
                            ReportPropertyMessage(MessageTag.Info, msg);
                        }
                        else
                        {
                            string msg = string.Format(Strings.Key0HasInvalidValue1DefaultValue2IsUsedInstead,
                                nameof(UndefinedValueToReplace), ss, "0");
                            ReportPropertyMessage(MessageTag.Warning, msg);
                        }
                    }
                }
                return (UndefinedValueToReplace)undefinedValueBehavior;
            }
        }
        /// <summary>
        /// Handling of vectors of different size. The default is DoNotCalculate, and a configured
        /// value is accepted only if it is a defined member.
        /// </summary>
        public static UndefinedDifferentSize DifferentVectorSizeBehavior
        {
            get
            {
                if (differentVectSizeBehavior == null)
                {
                    differentVectSizeBehavior = UndefinedDifferentSize.DoNotCalculate;
                    if (Core?.ApplicationSettings?.SharedOptions?.ContainsKey(Uri.CalculationUndefinedDifferentSizeUri) == true)
                    {
                        string ss = Core?.ApplicationSettings?.SharedOptions?[Uri.CalculationUndefinedDifferentSizeUri];
                        if (!string.IsNullOrEmpty(ss) && int.TryParse(ss, out int i)
                            && Enum.IsDefined(typeof(UndefinedDifferentSize), i) == true)
                        {
                            differentVectSizeBehavior = (UndefinedDifferentSize)i;

                            string msg = string.Format(Strings.TheInstance0IsConfiguredToUseValueSettings,
                                Core?.ApplicationSettings?.KeyInstanceName,
                                $"{nameof(UndefinedDifferentSize)}: {i}");
                            ReportPropertyMessage(MessageTag.Info, msg);
                        }
                        else
                        {
                            string msg = string.Format(Strings.Key0HasInvalidValue1DefaultValue2IsUsedInstead,
                                nameof(UndefinedDifferentSize), ss, "-1");
                            ReportPropertyMessage(MessageTag.Warning, msg);
                        }
                    }
                }
                return (UndefinedDifferentSize)differentVectSizeBehavior;
            }
        }
        /// <summary>
        /// Returns the smallest of the given sizes, e.g. (5, 3, 7) gives 3. A null or empty
        /// argument list gives 0. Negative sizes are not filtered, so (4, -1) gives -1.
        /// </summary>
        public static int MinSize(params int[] sizes)
        {
            if (sizes == null || sizes.Length == 0)
            {
                return 0;
            }
            int res = int.MaxValue;
            foreach (int i in sizes)
            {
                if (i < res)
                {
                    res = i;
                }
            }
            return res;
        }

        /// <summary>
        /// Sends a setting message to the tracker, tagged with the test from the "-n" argument,
        /// only when that argument exists. It always writes the message to the log. A Warning tag
        /// maps to a warning log entry, and every other tag maps to an info entry.
        /// </summary>
        private static void ReportPropertyMessage(MessageTag messageTag, string mes)
        {
            if ((bool)Core?.ApplicationSettings?.CommandLineArguments?.ContainsKey("-n"))
            {
                string ti = BRARANIX.LabCalc.Environment.Utilities.BaseUriHandler<Entity>.ConstructPart(Entity.Test,
                    BRARANIX.LabCalc.Environment.Core.Instance?.ApplicationSettings?.CommandLineArguments?["-n"]);
                Core?.Tracker?.AddMessage(messageTag, mes, ti);
            }
            LogMessageType msgType = messageTag == MessageTag.Warning ?
                LogMessageType.Warning : LogMessageType.Info;
            Core?.Logger?.WriteLogMessage(msgType, LogLevel.StandardLocalAndCalculationTracker, mes);
        }
    }
}
