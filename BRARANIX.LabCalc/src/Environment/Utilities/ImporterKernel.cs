/*
 * Drives a command-line import utility. Run calls RunImplement, which builds ApplicationSettings
 * from the arguments, initializes Core, calls the ConfigureParams hook, and logs the start and the
 * command line. It then dispatches to exactly one of four commands: help, default listing, preset
 * saving or import. The import path validates the merged stored and command-line parameters in a
 * fixed order, rewrites short or placeholder values into final ones, and hands the dictionary to
 * the subclass's ImportProcedure. Exceptions raised inside RunImplement's try block are turned
 * into ConsoleExitCode values.
 */
namespace BRARANIX.LabCalc.Environment.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Text;

    using BRARANIX.LabCalc.Environment.Localizaton;
    using BRARANIX.LabCalc.Environment.Logging;
    using BRARANIX.LabCalc.Environment.Settings;
    using System.Globalization;

    /// <summary>
    /// A subclass supplies ImportProcedure and may override ConfigureParams; this base owns
    /// argument checking, console output, logging and exit codes.
    /// </summary>
    public abstract class ImporterKernel : KernelBase
    {
        protected abstract string GetImportFolderName { get; }

        /// <summary>
        /// Performs the actual import with arguments keyed by Constants.Uri keys. A non-empty
        /// returned string means failure and is logged as the reason. The exitCode it sets is kept,
        /// except that NoError paired with an error string becomes ImportFailed.
        /// </summary>
        public abstract string ImportProcedure(IDictionary<string, string> arguments, out ConsoleExitCode exitCode);

        /// <summary>
        /// Prints the outcome as well: the cancellation text for CancelledByUser, and the enum name
        /// of any code other than NoError.
        /// </summary>
        public ConsoleExitCode Run(string[] args)
        {
            var result = RunImplement(args);

            var finishedByUser = result == ConsoleExitCode.CancelledByUser ? Strings.ExitApplicationCancelledByUser : null;
            // Called even when the text is null, so the header is still printed once;
            // OutputToConsole skips only blank messages, not the header.
            OutputToConsole(finishedByUser);

            if (result != ConsoleExitCode.NoError)
            {
                // The enum name, such as WrongOptionValue, appears after any message the failing
                // step already printed.
                OutputToConsole(result.ToString());
            }

            return result;
        }

        /// <summary>
        /// Catches everything so the utility ends with an exit code: a LabCalcException supplies
        /// its own ExitCode, and any other exception maps to UnknownException.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "No fail!")]
        internal ConsoleExitCode RunImplement(string[] args)
        {
            try
            {
                var result = ConsoleExitCode.NoError;
                var applicationSettings = new ApplicationSettings(args, true);
                // Core must be initialized before any Core.Instance.Logger call below;
                // ConfigureParams runs after it, so the hook sees an initialized Core.
                Core.Initialize(applicationSettings);
                ConfigureParams(applicationSettings);

                Core.Instance.Logger.WriteLogMessage(
                    LogMessageType.Info,
                    LogLevel.None,
                    string.Format(CultureInfo.InvariantCulture, Strings.UtilityStarted_, Deployment.ExeAssemblyName, DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss.fff")));

                // Log command line options
                var sbLogMsg = new StringBuilder(Strings.CommandLineParameters);
                // Every argument is appended as " key value", giving one log line for the whole
                // command line.
                foreach (var kvp in applicationSettings.CommandLineArguments)
                {
                    sbLogMsg.Append(string.Format(CultureInfo.InvariantCulture, " {0} {1}", kvp.Key, kvp.Value));
                }

                Core.Instance.Logger.WriteLogMessage(
                    LogMessageType.Info,
                    LogLevel.None,
                    sbLogMsg.ToString());

                #region Common options

                // Print Help
                if (applicationSettings.CommandLineArguments.ContainsKey("-h") || 
                    applicationSettings.CommandLineArguments.ContainsKey("--h") ||
                    applicationSettings.CommandLineArguments.ContainsKey("-?") ||
                    applicationSettings.CommandLineArguments.ContainsKey("--?") ||
                    applicationSettings.CommandLineArguments.ContainsKey("-help") ||
                    applicationSettings.CommandLineArguments.ContainsKey("--help"))
                {
                    // Help takes precedence: any of the six help spellings short-circuits before
                    // -d, -preset or an import is considered.
                    result = HelpCommand();
                    LogUtilityFinished(result);
                    return result;
                }

                #endregion Common options

                #region Exceptional options

                // Print/Modify default values
                if (applicationSettings.CommandLineArguments.ContainsKey("-d"))
                {
                    // -d is tested before -preset, so when both are given only the defaults are
                    // shown.
                    result = DefaultCommand(applicationSettings);
                    LogUtilityFinished(result);
                    return result;
                }

                // Save parameters to preset
                if (applicationSettings.CommandLineArguments.ContainsKey("-preset"))
                {
                    result = PresetCommand(applicationSettings);
                    LogUtilityFinished(result);
                    return result;
                }

                #endregion Exceptional options

                // With no help, -d or -preset option, the arguments are treated as an import
                // request.
                result = ImportCommand(applicationSettings);
                LogUtilityFinished(result);
                return result;
            }
            catch (LabCalcException labEx)
            {
                // A LabCalcException message is shown unchanged, and its ExitCode becomes the
                // result.
                string exMessage = labEx.Message;
                OutputToConsole(exMessage);
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.None, exMessage);
                return labEx.ExitCode;
            }
            catch (Exception ex)
            {
                ConsoleExitCode exitCode = ConsoleExitCode.UnknownException;

                string errMsg = ex.GetAllMessages();
                // The collected message text is wrapped in the localized unknown-error template
                // before being printed and logged.
                string exMessage = string.Format(CultureInfo.CurrentCulture, Strings.UnknownErrorOccurred_, errMsg);

                OutputToConsole(exMessage);
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.None, exMessage);
                return exitCode;
            }
        }

        /// <summary>
        /// Logs the finish time in UTC together with the exit code written as its integer value
        /// rather than its name.
        /// </summary>
        private void LogUtilityFinished(ConsoleExitCode result)
        {
            Core.Instance.Logger.WriteLogMessage(
                    LogMessageType.Info,
                    LogLevel.None,
                    string.Format(CultureInfo.InvariantCulture, Strings.UtilityFinished_, Deployment.ExeAssemblyName, DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss.fff"), (int)result));
        }

        private ConsoleExitCode HelpCommand()
        {
            OutputToConsole(Strings.ImporterHelp);
            return ConsoleExitCode.NoError;
        }

        /// <summary>
        /// Prints each preset parameter with its stored value. The merged arguments are used only
        /// to put the instance name into the header.
        /// </summary>
        private ConsoleExitCode DefaultCommand(ApplicationSettings applicationSettings)
        {
            // Stored export parameters are passed through UpdateValuesFromCommandLineParameters;
            // the result feeds only SetHeader.
            var storedParameters = applicationSettings.LocalIniFileAccessor.ReadRestoreSettingFile(Constants.Exporter.ExportParameters);
            var arguments = applicationSettings.UpdateValuesFromCommandLineParameters(storedParameters);
            SetHeader(Deployment.ExeAssemblyName, arguments);

            OutputToConsole(Strings.ImporterDefaultValues);
            foreach (var kvp in Core.Instance.ApplicationSettings.LocalIniFileAccessor.ReadRestoreSettingFile(Constants.Importer.PresetParameters))
            {
                // Parameter turns the stored key into its display name.
                var parameter = new Parameter(kvp.Key);
                OutputToConsole(string.Format("{0:12} {1}", parameter.Name, kvp.Value));
            }

            return ConsoleExitCode.NoError;
        }

        /// <summary>
        /// Keeps only command-line options that match a known preset key, validates them, and
        /// writes them to the local settings file. Options without a matching key are dropped
        /// without a message.
        /// </summary>
        private ConsoleExitCode PresetCommand(ApplicationSettings applicationSettings)
        {
            SetHeader(Deployment.ExeAssemblyName, applicationSettings.CommandLineArguments);

            ConsoleExitCode result;
            var presetParameters = applicationSettings.LocalIniFileAccessor.ReadRestoreSettingFile(Constants.Importer.PresetParameters);
            var valuesToSave = new Dictionary<string, string>();

            foreach (var kvp in applicationSettings.CommandLineArguments)
            {
                // Command-line keys are wrapped in a "Settings" section key so they compare
                // against the keys read from the preset file.
                var parameterKey = new Parameter("Settings", kvp.Key).ToString();
                if (presetParameters.ContainsKey(parameterKey))
                {
                    valuesToSave.Add(parameterKey, kvp.Value);
                }
            }

            // When no option matched, lists every possible preset argument and returns
            // NothingPreset without writing anything.
            if (valuesToSave.Count == 0)
            {
                var sbNothing = new StringBuilder(Strings.NothingPreset);
                sbNothing.Append(Strings.PossibleArguments_);
                // Iterates the preset-key constants rather than the file contents, so the list of
                // possible arguments does not depend on what the file holds.
                foreach (var kvp in Constants.Importer.PresetParameters)
                {
                    var parameter = new Parameter(kvp.Key);
                    sbNothing.Append(string.Format("{0}; ", parameter.Name));
                }

                OutputToConsole(sbNothing.ToString());
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Info, LogLevel.StandardLocalAndCalculationTracker, sbNothing.ToString());
                return ConsoleExitCode.NothingPreset;
            }

            // Each value about to be saved is checked with the same helpers ImportCommand uses.
            // The first failing check returns its code, and nothing is saved.
            if (valuesToSave.ContainsKey(Constants.Uri.KeyI))
            {
                result = CommandLineHelpers.CheckParamValueEmpty(this, "-i", valuesToSave[Constants.Uri.KeyI]);
                if (result != ConsoleExitCode.NoError)
                {
                    return result;
                }
            }

            if (valuesToSave.ContainsKey(Constants.Uri.KeySsid))
            {
                result = CommandLineHelpers.CheckParamValueEmpty(this, "-ssid", valuesToSave[Constants.Uri.KeySsid]);
                if (result != ConsoleExitCode.NoError)
                {
                    return result;
                }
            }

            if (valuesToSave.ContainsKey(Constants.Uri.KeyS))
            {
                var sourceValue = valuesToSave[Constants.Uri.KeyS];
                result = CommandLineHelpers.CheckParamValueEmpty(this, "-s", sourceValue);
                if (result != ConsoleExitCode.NoError)
                {
                    return result;
                }

                result = CommandLineHelpers.CheckParamValueValidForFileSystem(this, "-s", sourceValue);
                if (result != ConsoleExitCode.NoError)
                {
                    return result;
                }
            }

            if (valuesToSave.ContainsKey(Constants.Uri.KeyTdb))
            {
                result = CommandLineHelpers.CheckParamValueEmpty(this, "-tdb", valuesToSave[Constants.Uri.KeyTdb]);
                if (result != ConsoleExitCode.NoError)
                {
                    return result;
                }
            }

            if (valuesToSave.ContainsKey(Constants.Uri.KeyUdb))
            {
                result = CommandLineHelpers.CheckParamValueEmpty(this, "-udb", valuesToSave[Constants.Uri.KeyUdb]);
                if (result != ConsoleExitCode.NoError)
                {
                    return result;
                }
            }

            if (valuesToSave.ContainsKey(Constants.Uri.KeyN))
            {
                var nameValue = valuesToSave[Constants.Uri.KeyN];
                // The "*Auto" placeholder, in any letter case, is saved unchecked because it is
                // replaced by a real name only at import time.
                if (!nameValue.Equals("*Auto", StringComparison.OrdinalIgnoreCase))
                {
                    result = CommandLineHelpers.CheckParamValueEmpty(this, "-n", nameValue);
                    if (result != ConsoleExitCode.NoError)
                    {
                        return result;
                    }

                    result = CommandLineHelpers.CheckParamValueValidForFileSystem(this, "-n", nameValue);
                    if (result != ConsoleExitCode.NoError)
                    {
                        return result;
                    }
                }
            }

            if (valuesToSave.ContainsKey(Constants.Uri.KeyL))
            {
                var levelValue = valuesToSave[Constants.Uri.KeyL];
                result = CommandLineHelpers.CheckParamValueEmpty(this, "-l", levelValue);
                if (result != ConsoleExitCode.NoError)
                {
                    return result;
                }

                int level;
                // -l must parse as an integer; the parsed value itself is discarded.
                result = CommandLineHelpers.TryGetIntValueFromParam(this, "-l", levelValue, out level);
                if (result != ConsoleExitCode.NoError)
                {
                    return result;
                }
            }

            if (valuesToSave.ContainsKey(Constants.Uri.KeySlice))
            {
                int[] sliceValues;
                // The slice helper returns a non-blank message on failure, which is mapped to
                // WrongOptionValue.
                if (!string.IsNullOrWhiteSpace(CommandLineHelpers.TryGetSliceDescriptorValuesFromParam(valuesToSave[Constants.Uri.KeySlice], out sliceValues)))
                {
                    return ConsoleExitCode.WrongOptionValue;
                }
            }

            // Each value is both printed and collected into a single log line.
            OutputToConsole(Strings.SavePresetValues);
            var sbLogMsg = new StringBuilder(Strings.SavePresetValues);
            foreach (var kvp in valuesToSave)
            {
                var parameter = new Parameter(kvp.Key);
                OutputToConsole(string.Format("{0:12} {1}", parameter.Name, kvp.Value));
                sbLogMsg.Append(string.Format(" {0} {1}", parameter.Name, kvp.Value));
            }

            Core.Instance.Logger.WriteLogMessage(LogMessageType.Info, LogLevel.StandardLocalAndCalculationTracker, sbLogMsg.ToString());
            // The settings file is written only after every check has passed.
            Core.Instance.ApplicationSettings.LocalIniFileAccessor.UpdateSettingInFile(valuesToSave);
            return ConsoleExitCode.NoError;
        }

        /// <summary>
        /// Validates the import arguments in a fixed order and stops at the first failure. It
        /// rewrites -s, -n and -m into their final form, then times the ImportProcedure call.
        /// </summary>
        private ConsoleExitCode ImportCommand(ApplicationSettings applicationSettings)
        {
            var result = ConsoleExitCode.NoError;
            // Stored import parameters are passed through UpdateValuesFromCommandLineParameters.
            // The result is the dictionary used by every later check and by ImportProcedure.
            var storedParameters = applicationSettings.LocalIniFileAccessor.ReadRestoreSettingFile(Constants.Importer.ImportParameters);
            var arguments = applicationSettings.UpdateValuesFromCommandLineParameters(storedParameters);
            SetHeader(Deployment.ExeAssemblyName, arguments);
            // Prints the header before any validation message can appear.
            OutputToConsole();

            if (!arguments.ContainsKey(Constants.Uri.KeyI))
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-i");
            }

            // Required options are each checked first for presence and then for an empty value;
            // either failure returns at once.
            result = CommandLineHelpers.CheckParamValueEmpty(this, "-i", arguments[Constants.Uri.KeyI]);
            if (result != ConsoleExitCode.NoError)
            {
                return result;
            }

            // -e is optional. When present, it must be non-empty and accepted by the encoding
            // helper, though the Encoding obtained is not used here.
            if (arguments.ContainsKey(Constants.Uri.KeyEncoding))
            {
                var encodingValue = arguments[Constants.Uri.KeyEncoding];
                result = CommandLineHelpers.CheckParamValueEmpty(this, "-e", encodingValue);
                if (result != ConsoleExitCode.NoError)
                {
                    return result;
                }

                Encoding encoding;
                result = CommandLineHelpers.TryGetEncodingValueFromParam(this, "-e", encodingValue, out encoding);
                if (result != ConsoleExitCode.NoError)
                {
                    return result;
                }
            }

            if (!arguments.ContainsKey(Constants.Uri.KeySsid))
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-ssid");
            }

            result = CommandLineHelpers.CheckParamValueEmpty(this, "-ssid", arguments[Constants.Uri.KeySsid]);
            if (result != ConsoleExitCode.NoError)
            {
                return result;
            }

            if (!arguments.ContainsKey(Constants.Uri.KeyS))
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-s");
            }

            var sourceValue = arguments[Constants.Uri.KeyS];
            result = CommandLineHelpers.CheckParamValueEmpty(this, "-s", sourceValue);
            if (result != ConsoleExitCode.NoError)
            {
                return result;
            }

            // -s must be valid for the file system before it is resolved.
            result = CommandLineHelpers.CheckParamValueValidForFileSystem(this, "-s", sourceValue);
            if (result != ConsoleExitCode.NoError)
            {
                return result;
            }

            // A non-absolute -s is treated as a short name under the instance's import folder, and
            // the resolved path replaces the argument.
            if (!Deployment.IsPathAbsolute(sourceValue))
            {
                result = ResolveShortPathKeyS(applicationSettings.KeyInstanceName, ref sourceValue);
                if (result != ConsoleExitCode.NoError)
                {
                    return result;
                }

                arguments[Constants.Uri.KeyS] = sourceValue;
            }

            if (!arguments.ContainsKey(Constants.Uri.KeyTdb))
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-tdb");
            }

            var targetDbValue = arguments[Constants.Uri.KeyTdb];
            result = CommandLineHelpers.CheckParamValueEmpty(this, "-tdb", targetDbValue);
            if (result != ConsoleExitCode.NoError)
            {
                return result;
            }

            // Only "Cache", in any letter case, is accepted for -tdb; the rejection is logged but
            // not printed to the console.
            if (!targetDbValue.Equals("Cache", StringComparison.InvariantCultureIgnoreCase))
            {
                Core.Instance.Logger.WriteLogMessage(
                    LogMessageType.Info,
                    LogLevel.StandardLocalAndCalculationTracker,
                    string.Format(Strings.ImportFailed_, arguments[Constants.Uri.KeyS], Strings.WrongTDB));
                return ConsoleExitCode.WrongTDBOptionValue;
            }

            if (!arguments.ContainsKey(Constants.Uri.KeyUdb))
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-udb");
            }

            result = CommandLineHelpers.CheckParamValueEmpty(this, "-udb", arguments[Constants.Uri.KeyUdb]);
            if (result != ConsoleExitCode.NoError)
            {
                return result;
            }

            if (!arguments.ContainsKey(Constants.Uri.KeyN))
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-n");
            }

            var nameValue = arguments[Constants.Uri.KeyN];
            // "*Auto" derives the name from the already resolved -s, so a path ending in run1.dat
            // gives run1. This is why -s is handled before -n.
            if (nameValue.Equals("*Auto", StringComparison.OrdinalIgnoreCase))
            {
                arguments[Constants.Uri.KeyN] = Path.GetFileNameWithoutExtension(arguments[Constants.Uri.KeyS]);
                nameValue = arguments[Constants.Uri.KeyN];
            }

            result = CommandLineHelpers.CheckParamValueEmpty(this, "-n", nameValue);
            if (result != ConsoleExitCode.NoError)
            {
                return result;
            }

            if (!arguments.ContainsKey(Constants.Uri.KeyL))
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-l");
            }

            var levelValue = arguments[Constants.Uri.KeyL];
            result = CommandLineHelpers.CheckParamValueEmpty(this, "-l", levelValue);
            if (result != ConsoleExitCode.NoError)
            {
                return result;
            }

            int level;
            result = CommandLineHelpers.TryGetIntValueFromParam(this, "-l", levelValue, out level);
            if (result != ConsoleExitCode.NoError)
            {
                return result;
            }

            // -m is optional and never stops the import here. A valid relative path is resolved
            // through Deployment; an empty or invalid value is left unchanged.
            if (arguments.ContainsKey(Constants.Uri.KeyM))
            {
                var mappingValue = arguments[Constants.Uri.KeyM];
                if (!string.IsNullOrEmpty(mappingValue) &&
                    CommandLineHelpers.CheckParamValueValidForFileSystem(this, "-m", mappingValue) == ConsoleExitCode.NoError &&
                    !Deployment.IsPathAbsolute(mappingValue))
                {
                    mappingValue = Deployment.ResolveRelativePath(mappingValue);
                    arguments[Constants.Uri.KeyM] = mappingValue;
                }
            }

            // A bad -slice returns WrongOptionValue without a message from this method.
            if (arguments.ContainsKey(Constants.Uri.KeySlice))
            {
                int[] sliceValues;
                if (!string.IsNullOrWhiteSpace(CommandLineHelpers.TryGetSliceDescriptorValuesFromParam(arguments[Constants.Uri.KeySlice], out sliceValues)))
                {
                    return ConsoleExitCode.WrongOptionValue;
                }
            }

            SetHeader(Deployment.ExeAssemblyName, arguments);

            var sbLogMsg = new StringBuilder(Strings.ImportParameters);
            // Logs the final argument set, including the rewritten -s, -n and -m values.
            foreach (var kvp in arguments)
            {
                var parameter = new Parameter(kvp.Key);
                sbLogMsg.Append(string.Format(" {0} {1}", parameter.Name, kvp.Value));
            }

            Core.Instance.Logger.WriteLogMessage(LogMessageType.Info, LogLevel.StandardLocalAndCalculationTracker, sbLogMsg.ToString());

            // The UTC timing surrounds only the ImportProcedure call, so validation time is not
            // counted.
            var startedAt = DateTime.UtcNow;
            Core.Instance.Logger.WriteLogMessage(
                LogMessageType.Info,
                LogLevel.StandardLocalAndCalculationTracker,
                string.Format(Strings.ImportStarted_, startedAt.ToString("yyyy/MM/dd HH:mm:ss.fff")));

            var importError = ImportProcedure(arguments, out result);
            // Only a non-empty error string is logged. A code set by ImportProcedure without a
            // message is returned unchanged.
            if (!string.IsNullOrEmpty(importError))
            {
                Core.Instance.Logger.WriteLogMessage(
                    LogMessageType.Error,
                    LogLevel.StandardLocalAndCalculationTracker,
                    string.Format(Strings.ImportFailed_, arguments[Constants.Uri.KeyS], importError));

                // Keeps a specific code set by ImportProcedure; only NoError is replaced by
                // ImportFailed.
                if (result == ConsoleExitCode.NoError)
                {
                    result = ConsoleExitCode.ImportFailed;
                }
            }

            var finishedAt = DateTime.UtcNow;
            // Ticks are 100 ns units, so dividing by 1e7 gives seconds, rounded to three decimals.
            // For example, 12,345,678 ticks gives 1.235.
            var importSeconds = Math.Round((finishedAt.Ticks - startedAt.Ticks) / 1e7, 3);
            Core.Instance.Logger.WriteLogMessage(
                LogMessageType.Info,
                LogLevel.StandardLocalAndCalculationTracker,
                string.Format(Strings.ImportFinished_, finishedAt.ToString("yyyy/MM/dd HH:mm:ss.fff")) + "  " + string.Format(Strings.ImportTimeSec_, importSeconds));

            return result;
        }

        /// <summary>
        /// Turns a short -s value into a path under the instance's import folder. A blank instance
        /// name or value returns NoError and leaves the value unchanged.
        /// </summary>
        private ConsoleExitCode ResolveShortPathKeyS(string instanceName, ref string valueS)
        {
            var result = ConsoleExitCode.NoError;
            if (string.IsNullOrWhiteSpace(instanceName) || string.IsNullOrWhiteSpace(valueS))
            {
                return result;
            }

            // Counts occurrences of Path.PathSeparator, the path-list separator (";" on Windows);
            // more than one is rejected.
            var separatorCount = valueS.Split(new[] { Path.PathSeparator }).Length - 1;
            if (separatorCount > 1)
            {
                var message = string.Format(Strings.RelativePathNotAllowedForParameter0, "-s");
                OutputToConsole(message);
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.StandardLocalAndCalculationTracker, message);
                return ConsoleExitCode.RelativePathIsNotAllowedForParameter;
            }

            // With exactly one separator, ".dat" is appended when missing, so "a;b" becomes
            // "a;b.dat". The comparison is ordinal, so ".DAT" also gets ".dat" appended. With no
            // separator, the value keeps its own extension.
            if (separatorCount == 1 && !Path.GetExtension(valueS).Equals(".dat", StringComparison.Ordinal))
            {
                valueS = valueS + ".dat";
            }

            // The import folder is looked up from the instance name and the literal "iTest".
            valueS = Path.Combine(Deployment.GetPathToImportFolder(instanceName, "iTest"), valueS);
            return result;
        }

        /// <summary>
        /// Hook called from RunImplement right after Core is initialized; the base version does
        /// nothing.
        /// </summary>
        public virtual void ConfigureParams(ApplicationSettings applicationSettings)
        {
        }
    }
}
