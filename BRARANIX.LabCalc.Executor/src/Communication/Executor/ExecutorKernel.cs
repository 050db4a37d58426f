/*
 * Drives the executor console utility: Run calls RunImplement, which initializes Core from the
 * command line, logs the start, merges the stored execution parameters with command-line values
 * and picks one command. Help flags come first, then -d, which prints stored defaults, then
 * -preset, which validates values and writes them to the settings file; otherwise ExecuteCommand
 * hands the work to Executor. Core must be initialized before any command runs, because each of
 * them logs through Core.Instance. Each command returns a ConsoleExitCode, which Program turns
 * into the process exit code.
 */
namespace BRARANIX.LabCalc.Environment.Communication.Executor
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Threading;
    using Settings;
    using Utilities;
    using Constants = BRARANIX.LabCalc.Environment.Settings.Constants;
    using Uri = BRARANIX.LabCalc.Environment.Settings.Constants.Uri;

    /// <summary>
    /// Executor utility kernel.
    /// </summary>
    public class ExecutorKernel : KernelBase
    {
        private const string ParamNameValue = "{0:12} {1}";

        /// <summary>
        /// Runs the executor utility with command line keys.
        /// </summary>
        /// <param name="args">The console parameters.</param>
        /// <returns>The application result as result of process.</returns>
        public ConsoleExitCode Run(string[] args)
        {
            // The base class's parameterless OutputToConsole runs after RunImplement returns,
            // whichever code it produced; RunImplement catches its own exceptions, so failures
            // normally reach this call too.
            var result = this.RunImplement(args);
            this.OutputToConsole();
            return result;
        }

        /// <summary>
        /// Runs the executor utility with command line keys.
        /// </summary>
        /// <param name="args">The console parameters.</param>
        /// <returns>The application result as result of process.</returns>
        private ConsoleExitCode RunImplement(string[] args)
        {
            // Read input parameters and initialize core.
            try
            {
                ConsoleExitCode exitCode = ConsoleExitCode.Success;
                var applicationSettings = new ApplicationSettings(args, true);
                // Must precede everything below, since each later step logs through Core.Instance.
                Core.Initialize(applicationSettings);

                Core.Instance.Logger.WriteLogMessage(
                    Logging.LogMessageType.Other,
                    Logging.LogLevel.Basic,
                    string.Format(Localizaton.Strings.UtilityStarted_, Deployment.ExeAssemblyName, DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss.fff")));

                // Logs the command-line pairs as parsed by ApplicationSettings, before the ini
                // values are merged in.
                var trace = new StringBuilder(Localizaton.Strings.CommandLineParameters);
                foreach (KeyValuePair<string, string> param in applicationSettings.CommandLineArguments)
                {
                    trace.Append($" {param.Key} {param.Value}");
                }
                Core.Instance.Logger.WriteLogMessage(
                    Logging.LogMessageType.Other,
                    Logging.LogLevel.Basic,
                    trace.ToString());

                // Stored execution parameters are read from the ini file and passed through
                // UpdateValuesFromCommandLineParameters; the result is the argument set the
                // commands below receive.
                IDictionary<string, string> argumentsFromIniFile =
                    applicationSettings.LocalIniFileAccessor.ReadRestoreSettingFile(Constants.Executor.ExecuteParameters);
                IDictionary<string, string> arguments = applicationSettings.UpdateValuesFromCommandLineParameters(argumentsFromIniFile);

                // -allchannels is looked up in the raw args array, not in the parsed pairs, and is
                // added as a key with an empty value.
                if (Array.IndexOf(args, "-allchannels") >= 0)
                {
                    arguments.Add(new KeyValuePair<string, string>(Uri.KeyAllCh, string.Empty));
                }

                // The slice is validated before dispatch, so an invalid slice from either source
                // ends the run with InvalidSliceValue even when help, -d or -preset was asked for.
                // A non-blank string from the helper is the error text; the parsed indexes are not
                // used here.
                if (arguments.ContainsKey(Uri.KeySlice))
                {
                    string sliceStr = arguments[Uri.KeySlice];
                    int[] includeArr = Array.Empty<int>();
                    var validationString = CommandLineHelpers.TryGetSliceDescriptorValuesFromParam(sliceStr, out includeArr);
                    if (!string.IsNullOrWhiteSpace(validationString))
                    {
                        var errorString = string.Format("Error: {0}", validationString);
                        OutputToConsole(errorString);
                        Core.Instance.Logger.WriteLogMessage(
                            Logging.LogMessageType.InputFileError,
                            Logging.LogLevel.Detailed,
                            errorString);
                        return ConsoleExitCode.LabCalcExecutor_InvalidSliceValue;
                    }
                }

                base.SetHeader(Deployment.ExeAssemblyName, arguments);
                // Dispatch looks only at command-line keys: any help spelling beats -d, and -d
                // beats -preset; with none of them the merged arguments are executed.
                if (applicationSettings.CommandLineArguments.ContainsKey("-h")
                    || applicationSettings.CommandLineArguments.ContainsKey("--h")
                    || applicationSettings.CommandLineArguments.ContainsKey("-?")
                    || applicationSettings.CommandLineArguments.ContainsKey("--?")
                    || applicationSettings.CommandLineArguments.ContainsKey("-help")
                    || applicationSettings.CommandLineArguments.ContainsKey("--help"))
                {
                    exitCode = this.HelpCommand();
                }
                else if (applicationSettings.CommandLineArguments.ContainsKey("-d"))
                {
                    exitCode = this.DefaultCommand(applicationSettings);
                }
                else if (applicationSettings.CommandLineArguments.ContainsKey("-preset"))
                {
                    exitCode = this.PresetCommand(applicationSettings);
                }
                else
                {
                    exitCode = this.ExecuteCommand(arguments);
                }

                // The finish message is written only on this path; the slice failure above and the
                // exception handler below return without it.
                this.LogUtilityFinished(exitCode);
                return exitCode;
            }
            catch (Exception ex)
            {
                // Any failure, including one during Core initialization, maps to
                // LabCalc_UnknownError. If Core is uninitialized, the logger call below can throw
                // as well, and that failure is ignored.
                var exitCode = ConsoleExitCode.LabCalc_UnknownError;
                // Message and stack trace go to the console first, so they are shown even when the
                // logging attempt below fails.
                string errorMessage = ex.GetAllMessages();
                string logMessage = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, errorMessage, ex.StackTrace);
                OutputToConsole(logMessage);

                try
                {
                    Core.Instance.Logger.WriteLogMessage(
                        Logging.LogMessageType.Exception,
                        Logging.LogLevel.Basic,
                        logMessage);
                }
                catch (Exception)
                {
                }
                return exitCode;
            }
        }       

        /// <summary>
        /// Runs the executor with arguments.
        /// </summary>
        /// <param name="arguments">Utility parameters</param>
        /// <returns>The application result as return code of process.</returns>
        private ConsoleExitCode ExecuteCommand(IDictionary<string, string> arguments)
        {
            try
            {
                ConsoleExitCode retCode = ConsoleExitCode.Success;
                StringBuilder trace = new StringBuilder(Localizaton.Strings.ExecutorParameters);
                foreach (KeyValuePair<string, string> com in arguments)
                {
                    // Each key is wrapped in Parameter only so the trace shows its Name.
                    Parameter parameter = new Parameter(com.Key);
                    trace.Append(parameter.Name + ":" + com.Value + ";");
                }
                Core.Instance.Logger.WriteLogMessage(
                        Logging.LogMessageType.Other,
                        Logging.LogLevel.Detailed,
                        trace.ToString());

                // -tid is the one required key: an empty value fails through CheckParamValueEmpty,
                // and a missing key returns the required-option code.
                if (arguments.ContainsKey(Uri.KeyTid)) { string tidName;
                    tidName = arguments[Uri.KeyTid];
                    retCode = CommandLineHelpers.CheckParamValueEmpty(this, "-tid", tidName);
                    if (retCode != ConsoleExitCode.Success) { return retCode; }

                    // The header is reset with the merged arguments and printed before Executor
                    // takes over, writing to Console.Out with no cancellation.
                    base.SetHeader(Deployment.ExeAssemblyName, arguments);
                    base.OutputToConsole();
                    return new Executor().ExecuteCommand(arguments, tidName, Core.Instance, CancellationToken.None, Console.Out);
                }
                else
                {
                    return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-i");
                }                
            }
            catch (Exception ex)
            {
                // Failures here are logged at Detailed level and mapped to LabCalc_UnknownError
                // instead of reaching RunImplement's handler, so LogUtilityFinished still runs.
                var message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message, ex.StackTrace);
                Core.Instance.Logger.WriteLogMessage(
                    Logging.LogMessageType.Exception,
                    Logging.LogLevel.Detailed,
                    message);
                return ConsoleExitCode.LabCalc_UnknownError;
            }
        }

        private void LogUtilityFinished(ConsoleExitCode result)
        {
            // Records the exit code as its integer value next to a UTC timestamp with
            // milliseconds.
            Core.Instance.Logger.WriteLogMessage(
                    Logging.LogMessageType.Other,
                    Logging.LogLevel.Basic,
                    string.Format(Localizaton.Strings.UtilityFinished_, Deployment.ExeAssemblyName, DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss.fff"), (int)result));
        }

        /// <summary>
        /// Prints help page
        /// </summary>
        /// <returns>Console result code.</returns>
        private ConsoleExitCode HelpCommand()
        {
            OutputToConsole(Localizaton.Strings.ExecutorHelp);
            return ConsoleExitCode.Success;
        }

        /// <summary>
        /// Prints default values.
        /// </summary>
        /// <returns>Console result code.</returns>
        private ConsoleExitCode DefaultCommand(ApplicationSettings applicationSettings)
        {
            // The header shows stored values merged with the command line before the defaults are
            // listed.
            var valueFromIni = applicationSettings.LocalIniFileAccessor.ReadRestoreSettingFile(Constants.Exporter.ExportParameters);
            IDictionary<string, string> arguments = applicationSettings.UpdateValuesFromCommandLineParameters(valueFromIni);
            base.SetHeader(Deployment.ExeAssemblyName, arguments);

            this.OutputToConsole(Localizaton.Strings.ExecutorDefaultValues);
            // Prints every stored preset entry by its Parameter name, one per line.
            var arrayDefaults = Core.Instance.ApplicationSettings.LocalIniFileAccessor.ReadRestoreSettingFile(Constants.Executor.PresetParameters);
            foreach (KeyValuePair<string, string> pair in arrayDefaults)
            {
                Parameter param = new Parameter(pair.Key);
                this.OutputToConsole(string.Format(ParamNameValue, param.Name, pair.Value));
            }

            return ConsoleExitCode.Success;
        }

        /// <summary>
        /// Applies and saves preset values.
        /// </summary>
        /// <param name="applicationSettings">Reference to Application Settings.</param>
        /// <returns>Console result code.</returns>
        private ConsoleExitCode PresetCommand(ApplicationSettings applicationSettings)
        {
            base.SetHeader(Deployment.ExeAssemblyName, applicationSettings.CommandLineArguments);

            ConsoleExitCode retCode;
            var valuesToPreset = applicationSettings.LocalIniFileAccessor.ReadRestoreSettingFile(Constants.Executor.PresetParameters);

            var presetSettings = new Dictionary<string, string>();
            // Each command-line key is turned into its Settings-qualified form and kept only if
            // the preset file already holds that key; all other arguments are dropped without
            // notice.
            foreach (var param in applicationSettings.CommandLineArguments)
            {
                Parameter parameter = new Parameter("Settings", param.Key);
                string keyParam = parameter.ToString();

                if (valuesToPreset.ContainsKey(keyParam))
                {
                    presetSettings.Add(keyParam, param.Value);
                }
            }

            // When nothing matched, the possible names are printed and logged, InvalidParameter is
            // returned and the file is left untouched.
            if (presetSettings.Count == 0)
            {
                StringBuilder trace = new StringBuilder(Localizaton.Strings.NothingPreset);
                trace.Append(Localizaton.Strings.PossibleArguments_);
                foreach (var preset in Constants.Compiler.PresetParameters)
                {
                    Parameter parameter = new Parameter(preset.Key);
                    trace.Append(parameter.Name + "; ");
                }

                this.OutputToConsole(trace.ToString());
                
                Core.Instance.Logger.WriteLogMessage(
                    Logging.LogMessageType.Other,
                    Logging.LogLevel.Detailed,
                    trace.ToString());

                return ConsoleExitCode.InvalidParameter;
            }
            
            // Values are checked key by key in this fixed order, and the first failing check
            // returns its code, so nothing is saved unless every present key passes.
            if (presetSettings.ContainsKey(Uri.KeyI))
            {
                string inputName = presetSettings[Uri.KeyI];
                retCode = CommandLineHelpers.CheckParamValueEmpty(this, "-i", inputName);
                if (retCode != ConsoleExitCode.Success) { return retCode; }
            }

            if (presetSettings.ContainsKey(Uri.KeyTid))
            {
                string tidName = presetSettings[Uri.KeyTid];
                retCode = CommandLineHelpers.CheckParamValueEmpty(this, "-tid", tidName);
                if (retCode != ConsoleExitCode.Success) { return retCode; }
            }

            if (presetSettings.ContainsKey(Uri.KeySsid))
            {
                string ssId = presetSettings[Uri.KeySsid];
                retCode = CommandLineHelpers.CheckParamValueEmpty(this, "-ssid", ssId);
                if (retCode != ConsoleExitCode.Success) { return retCode; }
            }

            if (presetSettings.ContainsKey(Uri.KeyS))
            {
                string costingSheet = presetSettings[Uri.KeyS];
                retCode = CommandLineHelpers.CheckParamValueEmpty(this, "-s", costingSheet);
                if (retCode != ConsoleExitCode.Success) { return retCode; }

                retCode = CommandLineHelpers.CheckParamValueValidForFileSystem(this, "-s", costingSheet);
                if (retCode != ConsoleExitCode.Success) { return retCode; } 
            }

            if (presetSettings.ContainsKey(Uri.KeyTdb))
            {
                string dirName = presetSettings[Uri.KeyTdb];
                retCode = CommandLineHelpers.CheckParamValueEmpty(this, "-tdb", dirName);
                if (retCode != ConsoleExitCode.Success) { return retCode; }
            }

            if (presetSettings.ContainsKey(Uri.KeyUdb))
            {
                string dirName = presetSettings[Uri.KeyUdb];
                retCode = CommandLineHelpers.CheckParamValueEmpty(this, "-udb", dirName);
                if (retCode != ConsoleExitCode.Success) { return retCode; }
            }

            if (presetSettings.ContainsKey(Uri.KeyCS))
            {
                string compDir = presetSettings[Uri.KeyCS];
                retCode = CommandLineHelpers.CheckParamValueEmpty(this, "-cs", compDir);
                if (retCode != ConsoleExitCode.Success) { return retCode; }

                retCode = CommandLineHelpers.CheckParamValueValidForFileSystem(this, "-cs", compDir);
                if (retCode != ConsoleExitCode.Success) { return retCode; }
            }

            if (presetSettings.ContainsKey(Uri.KeyL))
            {
                int levels;
                string numberOfConnectionLevels = presetSettings[Uri.KeyL];
                retCode = CommandLineHelpers.CheckParamValueEmpty(this, "-l", numberOfConnectionLevels);
                if (retCode != ConsoleExitCode.Success) { return retCode; }

                // -l must parse as an integer; the parsed value itself is not kept.
                retCode = CommandLineHelpers.TryGetIntValueFromParam(this, "-l", numberOfConnectionLevels, out levels);
                if (retCode != ConsoleExitCode.Success) { return retCode; }
            }

            if (presetSettings.ContainsKey(Uri.KeyP))
            {
                string pathwayName = presetSettings[Uri.KeyP];
                retCode = CommandLineHelpers.CheckParamValueEmpty(this, "-p", pathwayName);
                if (retCode != ConsoleExitCode.Success) { return retCode; }
            }

            if (presetSettings.ContainsKey(Uri.KeyT))
            {
                string csDirName = presetSettings[Uri.KeyT];
                // *Auto, in any letter case, skips the empty and file-system checks for -t; the
                // same rule applies to -n below.
                if (!csDirName.Equals("*Auto", StringComparison.OrdinalIgnoreCase))
                {
                    retCode = CommandLineHelpers.CheckParamValueEmpty(this, "-t", csDirName);
                    if (retCode != ConsoleExitCode.Success) { return retCode; }

                    retCode = CommandLineHelpers.CheckParamValueValidForFileSystem(this, "-t", csDirName);
                    if (retCode != ConsoleExitCode.Success) { return retCode; }
                }
            }

            if (presetSettings.ContainsKey(Uri.KeyN))
            {
                string sheetName = presetSettings[Uri.KeyN];
                if (!sheetName.Equals("*Auto", StringComparison.OrdinalIgnoreCase))
                {
                    retCode = CommandLineHelpers.CheckParamValueEmpty(this, "-n", sheetName);
                    if (retCode != ConsoleExitCode.Success) { return retCode; }

                    retCode = CommandLineHelpers.CheckParamValueValidForFileSystem(this, "-n", sheetName);
                    if (retCode != ConsoleExitCode.Success) { return retCode; }
                }
            }

            // Unlike the same check in RunImplement, a bad slice here returns its code without
            // printing or logging the error text.
            if (presetSettings.ContainsKey(Uri.KeySlice))
            {
                string sliceStr = presetSettings[Uri.KeySlice];
                int[] includeArr = Array.Empty<int>();
                var validationString = CommandLineHelpers.TryGetSliceDescriptorValuesFromParam(sliceStr, out includeArr);
                if (!string.IsNullOrWhiteSpace(validationString))
                {
                    return ConsoleExitCode.LabCalcExecutor_InvalidSliceValue;
                }
            }

            OutputToConsole(Localizaton.Strings.SavePresetValues);
            var savedTrace = new StringBuilder(Localizaton.Strings.SavePresetValues);
            // Each value about to be saved is printed and added to a trace that is logged once
            // after the loop.
            foreach (KeyValuePair<string, string> param in presetSettings)
            {
                Parameter parameter = new Parameter(param.Key);
                this.OutputToConsole(ParamNameValue, parameter.Name, param.Value);
                savedTrace.Append(parameter.Name + ":" + param.Value + ";");
            }
            Core.Instance.Logger.WriteLogMessage(
                    Logging.LogMessageType.Other,
                    Logging.LogLevel.Detailed,
                    savedTrace.ToString());

            // Only here, after every check has passed, are the matched values written back to the
            // settings file.
            Core.Instance.ApplicationSettings.LocalIniFileAccessor.UpdateSettingInFile(presetSettings);

            return ConsoleExitCode.Success;
        }
    }
}
