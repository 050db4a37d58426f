/*
 * Resolves once, on first read, how bin-mode equations react to a missing bin, and caches the
 * answer in a static nullable field. The default is SetNaN. A shared option under the missing-bin
 * key replaces the default only if it parses as an integer that is a defined UndefinedBin member.
 * When the "-n" command-line argument is present, an accepted value is sent to the tracker, tagged
 * with a test identifier built from that argument, and also logged. A rejected value is always
 * logged as a warning, and goes to the tracker only with "-n".
 */
using BRARANIX.LabCalc.Calculation.Tracker;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Logging;
using static BRARANIX.LabCalc.Environment.Settings.Constants;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.TestData.Cache;

namespace BRARANIX.LabCalc.Equation.Math
{
    /// <summary>
    /// Abstract class as a base for calculating functions which use bin mode for 
    /// calculation of their results.
    /// </summary>
    public abstract class BinMathBase : MathBase
    {
        /// <summary>
        /// Null means the setting has not been resolved yet. After the first read it holds the
        /// resolved value for the rest of the process, so later changes to the shared options are
        /// not seen.
        /// </summary>
        private static UndefinedBin? reactionOnMissingBin;
        /// <summary>
        /// Reaction on missing bin. If reactionOnMissingBin == null then this method
        /// loads value of this member from the shared options.
        /// </summary>
        public static UndefinedBin ReactionOnMissingBin
        {
            get
            {
                if (reactionOnMissingBin == null)
                {
                    // The default is stored before the option lookup, so it stays in effect when
                    // the key is absent or its value is rejected.
                    reactionOnMissingBin = UndefinedBin.SetNaN;
                    // Comparing with true turns a null from any missing link in the chain into
                    // "key not present", so the default is kept.
                    if (Core?.ApplicationSettings?.SharedOptions?.ContainsKey(Uri.CalculationMissingBinUri) == true)
                    {
                        string ss = Core?.ApplicationSettings?.SharedOptions?[Uri.CalculationMissingBinUri];
                        // Both checks must pass: "abc" fails the parse, and an integer with no
                        // matching UndefinedBin member fails IsDefined. Either failure goes to the
                        // warning branch and keeps SetNaN.
                        if (!string.IsNullOrEmpty(ss) && int.TryParse(ss, out int i)
                            && System.Enum.IsDefined(typeof(UndefinedBin), i) == true)
                        {
                            reactionOnMissingBin = (UndefinedBin)i;

                            // An accepted value is reported only when a "-n" argument was given;
                            // otherwise it is applied silently.
                            if ((bool)Core?.ApplicationSettings?.CommandLineArguments?.ContainsKey("-n"))
                            {
                                string msg = string.Format(Strings.TheInstance0IsConfiguredToUseValueSettings,
                                    Core?.ApplicationSettings?.KeyInstanceName,
                                    "UndefinedBin : " + ss);
                                if ((bool)Core?.ApplicationSettings?.CommandLineArguments?.ContainsKey("-n"))
                                {
                                    // The tracker message is attached to the test part built from
                                    // Entity.Test and the "-n" argument value.
                                    string ti = BRARANIX.LabCalc.Environment.Utilities.BaseUriHandler<Entity>.ConstructPart(Entity.Test,
                                        Core?.ApplicationSettings?.CommandLineArguments?["-n"]);
                                    Core?.Tracker?.AddMessage(MessageTag.Info, msg, ti);
                                }
                                Core?.Logger?.WriteLogMessage(LogMessageType.Info, LogLevel.StandardLocalAndCalculationTracker, msg);
                            }
                        }
                        else
                        {
                            // A rejected value is always logged as a warning; it reaches the
                            // tracker only when "-n" is present.
                            string msg = "Key 'UndefinedBin' has an invalid value '" + ss + "'. Default value '0' is used instead.";
                            if ((bool)Core?.ApplicationSettings?.CommandLineArguments?.ContainsKey("-n"))
                            {
                                string ti = BRARANIX.LabCalc.Environment.Utilities.BaseUriHandler<Entity>.ConstructPart(Entity.Test,
                                    Core?.ApplicationSettings?.CommandLineArguments?["-n"]);
                                Core?.Tracker?.AddMessage(MessageTag.Warning, msg, ti);
                            }
                            Core?.Logger?.WriteLogMessage(LogMessageType.Warning, LogLevel.StandardLocalAndCalculationTracker, msg);
                        }
                    }
                }

                // The field was assigned on this or an earlier read, so the cast from the nullable
                // never meets null here.
                return (UndefinedBin)reactionOnMissingBin;
            }
        }
    }
}
