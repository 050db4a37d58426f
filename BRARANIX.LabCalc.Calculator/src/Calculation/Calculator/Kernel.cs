/*
 * Runs the calculator console utility: each run builds application settings from the command-line
 * arguments, initializes the shared Core, logs the start, and hands off to one of four commands
 * chosen by the arguments. The help command prints usage, -d prints the stored preset values,
 * -preset checks chosen option values and writes them into the local settings file, and the
 * default path checks every required option, loads the calculation-set assembly, connects the
 * cache and runs the calculation. Commands report through the Core logger and tracker, and each
 * command's exit code is logged when it returns. An exception that escapes a command becomes
 * ConsoleExitCode.ExceptionOccurred. Core.Initialize has to run before anything reads
 * Core.Instance, so it is the first step of every run.
 */
namespace BRARANIX.LabCalc.Calculation.Calculator
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using BRARANIX.LabCalc.Environment;
    using BRARANIX.LabCalc.Environment.Localizaton;
    using BRARANIX.LabCalc.Environment.Logging;
    using BRARANIX.LabCalc.Environment.Settings;
    using BRARANIX.LabCalc.Environment.Utilities;
    using BRARANIX.LabCalc.Calculation.Tracker;

    /// <summary>
    /// Console entry logic for the calculator; each command method returns a ConsoleExitCode and
    /// stops at the first failed check, passing that check's code straight back to RunImplement.
    /// </summary>
    internal class Kernel : KernelBase
    {
        /// <summary>
        /// Pattern for the UTC timestamps in the start, finish and calculation log lines:
        /// year/month/day, then 24-hour time with three-digit milliseconds.
        /// </summary>
        private const string DateTimeFormat = "yyyy/MM/dd HH:mm:ss.fff";
        /// <summary>
        /// Marker value compared case-insensitively, so "*auto" matches too; for -n it means "use
        /// the calculation-set file name", while for -cs during calculation it counts as a missing
        /// option.
        /// </summary>
        private const string AutoDefaultForCalcSetNamePreset = "*Auto";

        /// <summary>
        /// Wraps RunImplement so that OutputToConsole(null) is called once after every command,
        /// whichever exit code it produced, including the exception path.
        /// </summary>
        internal ConsoleExitCode Run(string[] args)
        {
            ConsoleExitCode result = RunImplement(args);
            OutputToConsole(null);
            return result;
        }

        /// <summary>
        /// Chooses and runs a single command; the first matching option wins, so a run given both
        /// -d and -preset only prints defaults, and a help option overrides everything else.
        /// </summary>
        internal ConsoleExitCode RunImplement(string[] args)
        {
            try
            {
                ConsoleExitCode result = ConsoleExitCode.Success;
                // Parsed arguments are kept in CommandLineArguments as key/value pairs, which is
                // what the option checks below and the logged command line rely on.
                var applicationSettings = new ApplicationSettings(args, true);

                // Must come first: the logger, tracker, cache and settings used by every command
                // below are all reached through Core.Instance.
                Core.Initialize(applicationSettings);
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Info, LogLevel.ForceLog, string.Format(Strings.UtilityStarted_, Deployment.ExeAssemblyName, DateTime.UtcNow.ToString(DateTimeFormat)));

                // Records the whole command line as " key value" pairs after the localized prefix,
                // so a run such as -i A -ssid B is logged as "... -i A -ssid B".
                var sbc = new System.Text.StringBuilder(Strings.CommandLineParameters);
                foreach (var arg in applicationSettings.CommandLineArguments)
                {
                    sbc.Append(" " + arg.Key + " " + arg.Value);
                }
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Info, LogLevel.ForceLog, sbc.ToString());

                // Six spellings of help are accepted; any one of them short-circuits before
                // settings files are read or validated.
                if (applicationSettings.CommandLineArguments.ContainsKey("-h") ||
                    applicationSettings.CommandLineArguments.ContainsKey("--h") ||
                    applicationSettings.CommandLineArguments.ContainsKey("-?") ||
                    applicationSettings.CommandLineArguments.ContainsKey("--?") ||
                    applicationSettings.CommandLineArguments.ContainsKey("-help") ||
                    applicationSettings.CommandLineArguments.ContainsKey("--help"))
                {
                    result = HelpCommand();
                    LogUtilityFinished(result);
                    return result;
                }

                // -d only lists values and never changes the settings file.
                if (applicationSettings.CommandLineArguments.ContainsKey("-d"))
                {
                    result = DefaultCommand(applicationSettings);
                    LogUtilityFinished(result);
                    return result;
                }

                // -preset stores option values for later runs instead of calculating.
                if (applicationSettings.CommandLineArguments.ContainsKey("-preset"))
                {
                    result = PresetCommand(applicationSettings);
                    LogUtilityFinished(result);
                    return result;
                }

                // With no command option present, the run is a calculation and all required
                // options must come from the settings file or the command line.
                result = CalculateCommand(applicationSettings);
                LogUtilityFinished(result);
                return result;
            }
            catch (Exception ex)
            {
                // Last-resort handler: every nested exception message is joined into one text,
                // shown on the console and logged as fatal, and the finish line is not logged on
                // this path.
                ConsoleExitCode returnValue = ConsoleExitCode.ExceptionOccurred;
                string messages = ExceptionExtensions.GetAllMessages(ex);
                string message = string.Format(Strings.UnknownErrorOccurred_, messages);
                OutputToConsole(message);
                Core.Instance.Logger.WriteLogMessage(LogMessageType.FatalError, LogLevel.ForceLog, message);
                return returnValue;
            }
        }

        /// <summary>
        /// Writes the finish line with the executable name, the UTC time and the numeric exit code,
        /// so the log shows the same value the process returns.
        /// </summary>
        private void LogUtilityFinished(ConsoleExitCode result)
        {
            Core.Instance.Logger.WriteLogMessage(LogMessageType.Info, LogLevel.ForceLog, string.Format(Strings.UtilityFinished_, Deployment.ExeAssemblyName, DateTime.UtcNow.ToString(DateTimeFormat), (int)result));
        }

        private ConsoleExitCode HelpCommand()
        {
            OutputToConsole(Strings.CalculatorHelp);
            return ConsoleExitCode.Success;
        }

        /// <summary>
        /// Reads the calculator settings, applies command-line values to them for the header, then
        /// prints each stored preset as its parameter name and value; it always returns Success.
        /// </summary>
        private ConsoleExitCode DefaultCommand(ApplicationSettings applicationSettings)
        {
            IDictionary<string, string> settingsWithDefaultPath = applicationSettings.LocalIniFileAccessor.ReadRestoreSettingFile(Constants.Exporter.ExportParameters);
            IDictionary<string, string> arguments = applicationSettings.UpdateValuesFromCommandLineParameters(settingsWithDefaultPath);
            SetHeader(Deployment.ExeAssemblyName, arguments);

            OutputToConsole(Strings.CalculatorDefaultValues);
            // The listed values come straight from the preset section of the local settings file,
            // not from the merged arguments built above.
            foreach (var pair in Core.Instance.ApplicationSettings.LocalIniFileAccessor.ReadRestoreSettingFile(Constants.Calculator.PresetParameters))
            {
                var parameter = new Parameter(pair.Key);

                OutputToConsole("{0:12} {1}",
                    parameter.Name,
                    pair.Value);
            }
            return ConsoleExitCode.Success;
        }

        /// <summary>
        /// Saves option values given on the command line as presets: only options that already
        /// exist as keys in the preset file are taken, each accepted value is checked, and all are
        /// written in one update at the end. Nothing is written if any check fails.
        /// </summary>
        private ConsoleExitCode PresetCommand(ApplicationSettings applicationSettings)
        {
            SetHeader(Deployment.ExeAssemblyName, applicationSettings.CommandLineArguments);

            ConsoleExitCode returnValue;
            // Current preset contents; only their keys matter here, as the set of options that may
            // be preset.
            IDictionary<string, string> modifiableSetting = applicationSettings.LocalIniFileAccessor.ReadRestoreSettingFile(Constants.Calculator.PresetParameters);
            IDictionary<string, string> modifications = new Dictionary<string, string>();
            foreach (var commandLineArgument in applicationSettings.CommandLineArguments)
            {
                // Each argument key is turned into the settings-file key form under the "Settings"
                // section, so it can be matched against the keys read above; arguments with no
                // matching key are silently skipped.
                var parameter = new Parameter("Settings", commandLineArgument.Key);
                var setting = parameter.ToString();
                if (modifiableSetting.ContainsKey(setting))
                {
                    modifications.Add(setting, commandLineArgument.Value);
                }
            }

            // When no argument matched a preset key, the user is shown every presettable parameter
            // name separated by "; " and the run ends with MissingRequiredOption.
            if (modifications.Count == 0)
            {
                var message = new System.Text.StringBuilder(Strings.NothingPreset);
                message.Append(Strings.PossibleArguments_);
                foreach (var pair in Constants.Calculator.PresetParameters)
                {
                    var parameter = new Parameter(pair.Key);
                    message.Append(parameter.Name + "; ");
                }
                OutputToConsole(message.ToString());
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Info, LogLevel.Warn, message.ToString());
                return ConsoleExitCode.MissingRequiredOption;
            }

            // Each present option gets the same checks it would get during calculation, applied
            // only to the options being preset; absent options are not required here.
            if (modifications.ContainsKey(Constants.Uri.KeyI))
            {
                string valueI = modifications[Constants.Uri.KeyI];
                returnValue = CommandLineHelpers.CheckParamValueEmpty(this, "-i", valueI);
                if (returnValue != ConsoleExitCode.Success)
                {
                    return returnValue;
                }
            }

            if (modifications.ContainsKey(Constants.Uri.KeySsid))
            {
                string valueSsid = modifications[Constants.Uri.KeySsid];
                returnValue = CommandLineHelpers.CheckParamValueEmpty(this, "-ssid", valueSsid);
                if (returnValue != ConsoleExitCode.Success)
                {
                    return returnValue;
                }
            }

            // The calculation-set path must be non-empty and usable in the file system; a relative
            // path is stored as given and only resolved when a calculation runs.
            if (modifications.ContainsKey(Constants.Uri.KeyCS))
            {
                string valueCS = modifications[Constants.Uri.KeyCS];
                returnValue = CommandLineHelpers.CheckParamValueEmpty(this, "-cs", valueCS);
                if (returnValue != ConsoleExitCode.Success)
                {
                    return returnValue;
                }

                returnValue = CommandLineHelpers.CheckParamValueValidForFileSystem(this, "-cs", valueCS);
                if (returnValue != ConsoleExitCode.Success)
                {
                    return returnValue;
                }
            }

            if (modifications.ContainsKey(Constants.Uri.KeyTdb))
            {
                string valueTdb = modifications[Constants.Uri.KeyTdb];
                returnValue = CommandLineHelpers.CheckParamValueEmpty(this, "-tdb", valueTdb);
                if (returnValue != ConsoleExitCode.Success)
                {
                    return returnValue;
                }
            }

            if (modifications.ContainsKey(Constants.Uri.KeyUdb))
            {
                string valueUdb = modifications[Constants.Uri.KeyUdb];
                returnValue = CommandLineHelpers.CheckParamValueEmpty(this, "-udb", valueUdb);
                if (returnValue != ConsoleExitCode.Success)
                {
                    return returnValue;
                }
            }

            if (modifications.ContainsKey(Constants.Uri.KeyL))
            {
                string valueL = modifications[Constants.Uri.KeyL];
                returnValue = CommandLineHelpers.CheckParamValueEmpty(this, "-l", valueL);
                if (returnValue != ConsoleExitCode.Success)
                {
                    return returnValue;
                }

                // -l must parse as an integer; the parsed value is not needed here, only the
                // success or failure of the parse.
                returnValue = CommandLineHelpers.TryGetIntValueFromParam(this, "-l", valueL, out int intValue);
                if (returnValue != ConsoleExitCode.Success)
                {
                    return returnValue;
                }
            }

            // "*Auto" is stored verbatim as the -n preset and bypasses the empty check, so the
            // name is derived from the calculation-set file at calculation time.
            if (modifications.ContainsKey(Constants.Uri.KeyN))
            {
                string valueN = modifications[Constants.Uri.KeyN];
                if (!valueN.Equals(AutoDefaultForCalcSetNamePreset, StringComparison.OrdinalIgnoreCase))
                {
                    returnValue = CommandLineHelpers.CheckParamValueEmpty(this, "-n", valueN);
                    if (returnValue != ConsoleExitCode.Success)
                    {
                        return returnValue;
                    }
                }
            }

            // The accepted values are both printed and logged as "name:value;" pairs before being
            // written to the settings file.
            OutputToConsole(Strings.SavePresetValues);
            var sb = new System.Text.StringBuilder(Strings.SavePresetValues);
            foreach (var arg in modifications)
            {
                var parameter = new Parameter(arg.Key);
                OutputToConsole("{0:12} {1}",
                    parameter.Name,
                    arg.Value);
                sb.Append(parameter.Name + ":" + arg.Value + ";");
            }
            Core.Instance.Logger.WriteLogMessage(LogMessageType.Info, LogLevel.Warn, sb.ToString());

            // Writes only the modified keys, leaving other stored presets as they were.
            Core.Instance.ApplicationSettings.LocalIniFileAccessor.UpdateSettingInFile(modifications);

            return ConsoleExitCode.Success;
        }

        /// <summary>
        /// Validates the merged options in a fixed order (-i, -ssid, -cs, -tdb, -udb, -l, -n),
        /// loads the calculation set from the -cs assembly, connects the cache and runs the
        /// calculation. The first failed check returns its own exit code, so later options are not
        /// examined.
        /// </summary>
        private ConsoleExitCode CalculateCommand(ApplicationSettings applicationSettings)
        {
            ConsoleExitCode returnValue;
            // Stored calculator settings are passed through UpdateValuesFromCommandLineParameters,
            // and the returned dictionary is the one checked, adjusted and used for the rest of
            // the run.
            IDictionary<string, string> settingsWithDefaultPath = applicationSettings.LocalIniFileAccessor.ReadRestoreSettingFile(Constants.Calculator.CalculateParameters);
            IDictionary<string, string> arguments = applicationSettings.UpdateValuesFromCommandLineParameters(settingsWithDefaultPath);

            SetHeader(Deployment.ExeAssemblyName, arguments);
            OutputToConsole(null);

            // Each required option follows the same pattern: a missing key returns the helper's
            // required-option code, and a present key must pass its value checks.
            if (arguments.ContainsKey(Constants.Uri.KeyI))
            {
                string valueI = arguments[Constants.Uri.KeyI];
                returnValue = CommandLineHelpers.CheckParamValueEmpty(this, "-i", valueI);
                if (returnValue != ConsoleExitCode.Success)
                {
                    return returnValue;
                }

                returnValue = CommandLineHelpers.CheckParamValueValidForFileSystem(this, "-i", valueI);
                if (returnValue != ConsoleExitCode.Success)
                {
                    return returnValue;
                }
            }
            else
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-i");
            }

            if (arguments.ContainsKey(Constants.Uri.KeySsid))
            {
                string valueSsid = arguments[Constants.Uri.KeySsid];
                returnValue = CommandLineHelpers.CheckParamValueEmpty(this, "-ssid", valueSsid);
                if (returnValue != ConsoleExitCode.Success)
                {
                    return returnValue;
                }
            }
            else
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-ssid");
            }

            // -cs is checked before -n because a "*Auto" name is derived from the final -cs path.
            if (arguments.ContainsKey(Constants.Uri.KeyCS))
            {
                string valueCS = arguments[Constants.Uri.KeyCS];
                // Unlike -n, "*Auto" is not allowed for -cs during calculation and is reported as
                // a missing option.
                if (!valueCS.Equals(AutoDefaultForCalcSetNamePreset, StringComparison.OrdinalIgnoreCase))
                {
                    returnValue = CommandLineHelpers.CheckParamValueEmpty(this, "-cs", valueCS);
                    if (returnValue != ConsoleExitCode.Success)
                    {
                        return returnValue;
                    }

                    returnValue = CommandLineHelpers.CheckParamValueValidForFileSystem(this, "-cs", valueCS);
                    if (returnValue != ConsoleExitCode.Success)
                    {
                        return returnValue;
                    }

                    // A relative path is resolved against the instance given by KeyInstanceName;
                    // any failure there ends the run with its code.
                    if (!Deployment.IsPathAbsolute(valueCS))
                    {
                        string filePath = valueCS;
                        returnValue = ResolveShortPathKeyCS(
                            applicationSettings.KeyInstanceName,
                            ref filePath);
                        if (returnValue != ConsoleExitCode.Success)
                        {
                            return returnValue;
                        }

                        // The resolved path replaces the original value so the assembly load, the
                        // derived name and the logged arguments all see the same path.
                        arguments[Constants.Uri.KeyCS] = filePath;
                    }
                }
                else
                {
                    // A -cs value of "*Auto" reaches this branch and ends the run as if -cs were
                    // absent.
                    return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-cs");
                }
            }
            else
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-cs");
            }

            if (arguments.ContainsKey(Constants.Uri.KeyTdb))
            {
                string valueTdb = arguments[Constants.Uri.KeyTdb];
                returnValue = CommandLineHelpers.CheckParamValueEmpty(this, "-tdb", valueTdb);
                if (returnValue != ConsoleExitCode.Success)
                {
                    return returnValue;
                }
            }
            else
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-tdb");
            }

            if (arguments.ContainsKey(Constants.Uri.KeyUdb))
            {
                string valueUdb = arguments[Constants.Uri.KeyUdb];
                returnValue = CommandLineHelpers.CheckParamValueEmpty(this, "-udb", valueUdb);
                if (returnValue != ConsoleExitCode.Success)
                {
                    return returnValue;
                }
            }
            else
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-udb");
            }

            // The integer value of -l is discarded; only the fact that it parses is checked.
            if (arguments.ContainsKey(Constants.Uri.KeyL))
            {
                string valueL = arguments[Constants.Uri.KeyL];
                returnValue = CommandLineHelpers.CheckParamValueEmpty(this, "-l", valueL);
                if (returnValue != ConsoleExitCode.Success)
                {
                    return returnValue;
                }

                returnValue = CommandLineHelpers.TryGetIntValueFromParam(this, "-l", valueL, out _);
                if (returnValue != ConsoleExitCode.Success)
                {
                    return returnValue;
                }
            }
            else
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-l");
            }

            if (arguments.ContainsKey(Constants.Uri.KeyN))
            {
                string valueN = arguments[Constants.Uri.KeyN];
                // Example: with -cs resolved to C:\calc\MySet.dll and -n "*Auto", the name becomes
                // MySet, which then passes the same empty and file-system checks as a typed name.
                if (valueN.Equals(AutoDefaultForCalcSetNamePreset, StringComparison.OrdinalIgnoreCase))
                {
                    arguments[Constants.Uri.KeyN] = Path.GetFileNameWithoutExtension(arguments[Constants.Uri.KeyCS]);
                    valueN = arguments[Constants.Uri.KeyN];
                }

                returnValue = CommandLineHelpers.CheckParamValueEmpty(this, "-n", valueN);
                if (returnValue != ConsoleExitCode.Success)
                {
                    return returnValue;
                }

                returnValue = CommandLineHelpers.CheckParamValueValidForFileSystem(this, "-n", valueN);
                if (returnValue != ConsoleExitCode.Success)
                {
                    return returnValue;
                }
            }
            else
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-n");
            }

            // Logs the final argument values after path resolution and name derivation, each as
            // "name:value;".
            var sb = new System.Text.StringBuilder(Strings.CalculatorParameters);
            foreach (var argument in arguments)
            {
                var parameter = new Parameter(argument.Key);
                sb.Append(parameter.Name + ":" + argument.Value + ";");
            }
            Core.Instance.Logger.WriteLogMessage(LogMessageType.Info, LogLevel.Warn, sb.ToString());

            Core.Instance.Logger.WriteLogMessage(LogMessageType.Info, LogLevel.Warn, string.Format(Strings.CalculationStarted_, DateTime.UtcNow.ToString(DateTimeFormat)));

            // The stopwatch covers assembly loading, cache work and the calculation, and its time
            // is only logged on the success path at the end.
            Stopwatch sw = Stopwatch.StartNew();
            // Set before loading so the resolver knows the instance while dependencies of the
            // calculation-set assembly are resolved.
            AssemblyResolver.InstanceName = applicationSettings.KeyInstanceName;
            bool pdbExists = false;
            Assembly calculationAssembly;
            CalcSet calcSet;
            try
            {
                var cs = arguments[Constants.Uri.KeyCS];
                // The symbol file is looked for beside the assembly; for C:\calc\MySet.dll that is
                // C:\calc\MySet.pdb.
                var pdb = cs.Replace(".dll", ".pdb");
                pdbExists = System.IO.File.Exists(pdb);
                if (pdbExists)
                {
                    // With symbols present, the assembly and symbols are loaded together from
                    // their bytes, and pdbExists is later passed to DoCalculation.
                    var csBytes = System.IO.File.ReadAllBytes(cs);
                    var pdbBytes = System.IO.File.ReadAllBytes(pdb);

                    calculationAssembly = Assembly.Load(csBytes, pdbBytes);
                }
                else
                {
                    // Without symbols, the assembly is loaded from its path.
                    calculationAssembly = Assembly.LoadFrom(arguments[Constants.Uri.KeyCS]);
                }

                // Published after loading so the resolver can refer to the calculation-set
                // assembly when its dependencies are requested.
                AssemblyResolver.LoadedAssembly = calculationAssembly;

                // Creates the calculation set as a CalcSet descendant found in the loaded
                // assembly.
                calcSet = EnvironmentInitializer.InstantiateDescendant<CalcSet>(calculationAssembly);
            }
            catch (System.IO.FileNotFoundException)
            {
                // A missing file, whether the assembly itself or one it needs while loading, maps
                // to AssemblyOrAssemblyReferenceNotFound.
                string message = string.Format(Strings.AssemblyByPath0NotFound, arguments[Constants.Uri.KeyCS]);
                OutputToConsole(message);
                return ConsoleExitCode.AssemblyOrAssemblyReferenceNotFound;
            }
            catch (Exception)
            {
                // Any other failure while loading or instantiating is reported as the assembly
                // having no calculation sets.
                string message = string.Format(Strings.AssemblyDoesNotContainAnyCalculationSets_, arguments[Constants.Uri.KeyCS]);
                OutputToConsole(message);
                return ConsoleExitCode.FileNeverContainedCalculationSets;
            }

            // The cache connection text is built from the instance and ssid; a non-blank -udb adds
            // " -udb <value>", so a base text X with udb units.dll becomes "X -udb units.dll".
            string cs1 = string.Format(Constants.Cache.ConnectionStringFormat, arguments[Constants.Uri.KeyI], arguments[Constants.Uri.KeySsid]);
            string udb = arguments[Constants.Uri.KeyUdb];
            if (!string.IsNullOrWhiteSpace(udb))
            {
                cs1 = string.Format("{0} {1} {2}", cs1, "-udb", udb);
            }

            // Connect sits outside the try below, so if it throws, Disconnect is not called and
            // the exception reaches the handler in RunImplement.
            Core.Instance.Cache.Connect(cs1);

            try
            {
                // An empty result means the unit provider and tracker setup succeeded; any text is
                // an error that has already been reported, so the run just returns
                // ExceptionOccurred.
                string precalculationError = ReportPreCalculationInfo(arguments);
                if (!string.IsNullOrWhiteSpace(precalculationError))
                {
                    return ConsoleExitCode.ExceptionOccurred;
                }

                // Start ticks for the duration that ReportPostCalculationInfo logs and adds to the
                // tracker.
                long timeStart = DateTime.Now.Ticks;

                // Test id built from the -n value; the same construction in the report methods
                // makes all tracker contexts refer to this test.
                string id = BaseUriHandler<TestData.Cache.Entity>.ConstructPart(TestData.Cache.Entity.Test, arguments[Constants.Uri.KeyN]);

                // DoCalculation reports failure by returning error text rather than throwing;
                // blank text means success.
                string error = calcSet.DoCalculation(id, pdbExists);

                // Timing and the finished message are reported before the error check, so they are
                // recorded even when the calculation returned an error.
                ReportPostCalculationInfo(
                    arguments,
                    timeStart);

                if (!string.IsNullOrWhiteSpace(error))
                {
                    string message;
                    // A user abort also surfaces as error text; RequestAbort separates it so
                    // cancellation exits with ExternalCancel instead of an execution error.
                    if (Core.Instance.RequestAbort)
                    {
                        message = Strings.ApplicationCancelledByUser;
                        Console.WriteLine(message);
                        Core.Instance.Logger.WriteLogMessage(LogMessageType.FatalError, LogLevel.Warn, message);
                        return ConsoleExitCode.ExternalCancel;
                    }
                    else
                    {
                        message = string.Format(Strings.ErrorExecutingCalcSet_, arguments[Constants.Uri.KeyCS], arguments[Constants.Uri.KeyN], error);
                        Core.Instance.Logger.WriteLogMessage(LogMessageType.FatalError, LogLevel.Warn, message);
                        return ConsoleExitCode.CalcMethodThrowsExceptionOnInvocation;
                    }
                }
            }
            catch (System.IO.FileNotFoundException faf)
            {
                // A missing file during the calculation is reported as a missing dependent
                // assembly.
                var message = string.Format(Strings.CouldNotLoadDependentAssembly, ExceptionExtensions.GetAllMessages(faf));
                OutputToConsole(message);
                Core.Instance.Logger.WriteLogMessage(LogMessageType.FatalError, LogLevel.Warn, message);
                return ConsoleExitCode.DependentAssemblyNotExist;
            }
            catch (Exception e)
            {
                string messages = ExceptionExtensions.GetAllMessages(e);
                string message = string.Format(Strings.UnknownErrorOccurred_, messages);
                OutputToConsole(message);
                Core.Instance.Logger.WriteLogMessage(LogMessageType.FatalError, LogLevel.Warn, message);
                return ConsoleExitCode.ExceptionOccurred;
            }
            finally
            {
                // Runs on every exit from the try, including the early return on a pre-calculation
                // error, so the connection opened above is closed.
                Core.Instance.Cache.Disconnect();
            }

            // Reached only when the calculation returned no error and nothing threw.
            Core.Instance.Logger.WriteProfilingMessage(LogLevel.Warn, sw.Elapsed, Strings.CalculationTime);
            Core.Instance.Logger.WriteLogMessage(LogMessageType.Info, LogLevel.Warn, string.Format(Strings.CalculationFinished_, DateTime.UtcNow.ToString(DateTimeFormat)));
            return ConsoleExitCode.Success;
        }

        /// <summary>
        /// Logs the elapsed milliseconds and records the duration and a finished message in the
        /// tracker's TestCalculation context. Its own exceptions are shown and logged but not
        /// rethrown, so a reporting failure never changes the run's exit code.
        /// </summary>
        private void ReportPostCalculationInfo(IDictionary<string, string> arguments, long timeStart)
        {
            try
            {
                long timeEnd = DateTime.Now.Ticks;
                // Ticks are converted to milliseconds; a difference of 25,000,000 ticks with
                // 10,000 ticks per millisecond gives 2500.
                double time = (timeEnd - timeStart) / TimeSpan.TicksPerMillisecond;
                Core.Instance.Logger.WriteLogMessage(LogMessageType.TrackerMessage, LogLevel.Profiling, string.Format(Strings.CalculationFinishedIn0Ms, time));

                string testId = BaseUriHandler<TestData.Cache.Entity>.ConstructPart(TestData.Cache.Entity.Test, arguments[Constants.Uri.KeyN]);
                Core.Instance.Tracker.Framework_SetContext(testId, ContextType.TestCalculation, ContextResult.Undefined);
                Core.Instance.Tracker.AddMessage(TestPropertyType.Duration.ToString(), time.ToString());
                Core.Instance.Tracker.MessageInfo(Strings.CalculationTrackerCalculationFinished, ContextResult.Ok);
            }
            catch (Exception e)
            {
                string messages = ExceptionExtensions.GetAllMessages(e);
                string message = string.Format(Strings.UnknownErrorOccurred_, messages);
                OutputToConsole(message);
                Core.Instance.Logger.WriteLogMessage(LogMessageType.FatalError, LogLevel.Warn, message);
            }

            return;
        }

        /// <summary>
        /// Records the start of the calculation in the tracker, makes sure the unit provider loads,
        /// relays its initialization log, and stores the run's properties. Returns empty text on
        /// success, or the error text that was already logged and, where applicable, sent to the
        /// tracker and console.
        /// </summary>
        private string ReportPreCalculationInfo(IDictionary<string, string> arguments)
        {
            string result = string.Empty;
            try
            {
                string valueN = arguments[Constants.Uri.KeyN];
                string valueTdb = arguments[Constants.Uri.KeyTdb];
                string valueUdb = arguments[Constants.Uri.KeyUdb];
                string valueI = arguments[Constants.Uri.KeyI];

                string testId = BaseUriHandler<TestData.Cache.Entity>.ConstructPart(TestData.Cache.Entity.Test, arguments[Constants.Uri.KeyN]);
                // The tracker context has to be set before any message is added, so that messages
                // belong to this test's calculation.
                Core.Instance.Tracker.Framework_SetContext(testId, ContextType.TestCalculation, ContextResult.Undefined);
                Core.Instance.Tracker.MessageInfo(Strings.CalculationTrackerCalculationStarted, ContextResult.Ok);

                // The unit transformation assembly path from the shared options supplies the
                // provider name used in every message below.
                string udbPath = Core.Instance.ApplicationSettings.SharedOptions[Constants.Uri.UnitTransformationAssemblyKey];
                string udbName = System.IO.Path.GetFileNameWithoutExtension(udbPath);
                try
                {
                    // Reading UDB is what triggers provider loading; the value itself is unused,
                    // and any exception becomes a returned error instead of reaching the caller's
                    // handler.
                    var udb = Core.Instance.UnitProvider.UDB;
                    string unitProviderMessage = string.Format(Strings.TheInstance0IsConfiguredToUseUnitProvider1, valueI, udbName);
                    Core.Instance.Tracker.MessageInfo(unitProviderMessage, ContextResult.Undefined);
                    Core.Instance.Logger.WriteLogMessage(LogMessageType.Info, LogLevel.Warn, unitProviderMessage);
                }
                catch (Exception e)
                {
                    result = string.Format(Strings.CouldNotLoadUnitProviderAssembly_01, udbPath, e.Message);
                    Core.Instance.Tracker.MessageError(result);
                    Core.Instance.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.Warn, result);
                    return result;
                }

                // Each log entry is prefixed with the provider name and forwarded to the logger
                // and, depending on its type, to the tracker; entry types not listed in the switch
                // are ignored.
                var initializationLog = Core.Instance.UnitProvider.InitializationLog;
                if (initializationLog != null)
                {
                    // Set by Error or FatalError entries; the whole log is still forwarded before
                    // a flagged run returns an error.
                    bool initializing = false;
                    foreach (System.Tuple<LogMessageType, string> log in initializationLog)
                    {
                        string message = string.Format("{0} : {1}", udbName, log.Item2);

                        switch (log.Item1)
                        {
                            case LogMessageType.Info:
                            case LogMessageType.TrackerMessage:
                                {
                                    Core.Instance.Logger.WriteLogMessage(log.Item1, LogLevel.Warn, message);
                                    Core.Instance.Tracker.MessageInfo(message, ContextResult.Undefined);
                                    break;
                                }
                            case LogMessageType.TrackerMessageWarning:
                                {
                                    Core.Instance.Logger.WriteLogMessage(log.Item1, LogLevel.Warn, message);
                                    Core.Instance.Tracker.MessageWarning(message);
                                    break;
                                }
                            case LogMessageType.Error:
                                {
                                    Core.Instance.Logger.WriteLogMessage(log.Item1, LogLevel.Warn, message);
                                    Core.Instance.Tracker.MessageError(message);
                                    initializing = true;
                                    break;
                                }
                            // Fatal entries are logged but not sent to the tracker; they still
                            // mark the provider as failed.
                            case LogMessageType.FatalError:
                                {
                                    Core.Instance.Logger.WriteLogMessage(log.Item1, LogLevel.Warn, message);
                                    initializing = true;
                                    break;
                                }
                        }
                    }

                    // A provider with logged errors stops the run even though it loaded.
                    if (initializing)
                    {
                        result = string.Format(Strings.UnitProvider0WasInitializedWithErrors, udbName);
                        Core.Instance.Tracker.MessageError(result);
                        Core.Instance.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.Warn, result);
                        OutputToConsole(result);
                        return result;
                    }
                }

                // Switches to the TestImportExport context before adding the database locations,
                // instance and command line as test properties.
                Core.Instance.Tracker.Framework_SetContext(testId, ContextType.TestImportExport, ContextResult.Undefined);
                Core.Instance.Tracker.AddMessage(TestPropertyType.TestDBLocation.ToString(), valueTdb);
                Core.Instance.Tracker.AddMessage(TestPropertyType.UnitDBLocation.ToString(), valueUdb);

                Core.Instance.Tracker.AddMessage(TestPropertyType.Instance.ToString(), valueI);

                var rowArguments = new System.Text.StringBuilder();

                // Rebuilds the command line from the final arguments as " name value" pairs, so
                // derived and resolved values are recorded rather than what was typed.
                foreach (var argument in arguments)
                {
                    var parameter = new Parameter(argument.Key);
                    rowArguments.Append(string.Format(" {0} {1}", parameter.Name, argument.Value));
                }

                Core.Instance.Tracker.AddMessage(TestPropertyType.CommandLine.ToString(), rowArguments.ToString());
            }
            catch (Exception ex)
            {
                // Any other failure while reporting becomes a non-empty result, which makes the
                // caller stop before calculating.
                result = string.Format(Strings.UnknownErrorOccurred_, ex.GetAllMessages());
                OutputToConsole(result);
                Core.Instance.Logger.WriteLogMessage(LogMessageType.FatalError, LogLevel.Warn, result);
            }

            return result;
        }
    }
}
