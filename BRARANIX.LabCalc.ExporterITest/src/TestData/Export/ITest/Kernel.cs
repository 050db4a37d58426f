/*
 * Runs a console utility that exports ITest calculation results, choosing one of four commands
 * from the command-line switches. Run wraps RunImplement, which first initialises the shared Core
 * singleton from the parsed arguments; every command after that reaches the logger, tracker, cache
 * and settings through Core.Instance. The export path merges stored export settings with
 * command-line values into one working dictionary and checks each required option in a fixed
 * order, filling in "*Auto" values and relative paths. It then loads the calculation module
 * assembly, connects the cache, and hands the output channels to ExporterITest.Export. The preset
 * path validates the given values in the same way and writes them back to the local settings file.
 */
namespace BRARANIX.LabCalc.TestData.Export.ITest
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Text;

    using BRARANIX.LabCalc.Calculation;
    using BRARANIX.LabCalc.Calculation.Tracker;
    using BRARANIX.LabCalc.Environment;
    using BRARANIX.LabCalc.Environment.Localizaton;
    using BRARANIX.LabCalc.Environment.Logging;
    using BRARANIX.LabCalc.Environment.Settings;
    using BRARANIX.LabCalc.Environment.Utilities;
    using BRARANIX.LabCalc.TestData.Cache;
    using BRARANIX.LabCalc.ITest.DatFileSupport.Export;

    using Constants = BRARANIX.LabCalc.Environment.Settings.Constants;
    using ExceptionExtensions = BRARANIX.LabCalc.Environment.Utilities.ExceptionExtensions;

    /// <summary>
    /// ITest data export utility kernel.
    /// </summary>
    public class Kernel : KernelBase
    {
        /// <summary>
        /// Runs the export utility itself.
        /// </summary>
        /// <param name="args">Command line arguments</param>
        /// <returns>Process exit code</returns>
        internal ConsoleExitCode Run(string[] args)
        {
            // All command handling and error trapping happen inside RunImplement, so Run always
            // gets an exit code back and can log it.
            ConsoleExitCode exitCode = this.RunImplement(args);

            // The null console output is called after every command, whether it succeeded or
            // failed.
            this.OutputToConsole(null);

            // The finish message is logged at LogLevel.Off, as is the start message, and it
            // carries the numeric exit code so the log shows how the process ended.
            Core.Instance.Logger.WriteLogMessage(LogMessageType.GeneralMessage, LogLevel.Off, string.Format(Strings.UtilityFinished_, Deployment.ExeAssemblyName, DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss.fff"), (int)exitCode));

            return exitCode;
        }

        /// <summary>
        /// Returns the exit code of the chosen command, or the code taken from a caught exception;
        /// nothing is rethrown.
        /// </summary>
        internal ConsoleExitCode RunImplement(string[] args)
        {
            try
            {
                ApplicationSettings applicationSettings = new ApplicationSettings(args, true);
                // Core.Initialize has to run before any Core.Instance access below, because the
                // logger, tracker, cache and settings are all reached through that instance.
                Core.Initialize(applicationSettings);

                Core.Instance.Logger.WriteLogMessage(LogMessageType.GeneralMessage, LogLevel.Off, string.Format(Strings.UtilityStarted_, Deployment.ExeAssemblyName, DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss.fff")));
                // Writes every parsed argument pair to the log before dispatch, so even help or
                // failing runs record what was passed.
                StringBuilder sb = new StringBuilder(Strings.CommandLineParameters);
                foreach (var keyValue in applicationSettings.CommandLineArguments)
                {
                    sb.Append(string.Format(" {0} {1}", keyValue.Key, keyValue.Value));
                }

                Core.Instance.Logger.WriteLogMessage(LogMessageType.GeneralMessage, LogLevel.Off, sb.ToString());

                // Dispatch checks switches in a fixed priority: help first, then -d, then -preset,
                // and export otherwise. For example "-d -preset" runs only DefaultCommand, and
                // "-help -d" only prints help.
                if (applicationSettings.CommandLineArguments.ContainsKey("-h") ||
                    applicationSettings.CommandLineArguments.ContainsKey("--h") ||
                    applicationSettings.CommandLineArguments.ContainsKey("-?") ||
                    applicationSettings.CommandLineArguments.ContainsKey("--?") ||
                    applicationSettings.CommandLineArguments.ContainsKey("-help") ||
                    applicationSettings.CommandLineArguments.ContainsKey("--help"))
                {
                    return this.HelpCommand();
                }

                if (applicationSettings.CommandLineArguments.ContainsKey("-d"))
                {
                    return this.DefaultCommand(applicationSettings);
                }

                if (applicationSettings.CommandLineArguments.ContainsKey("-preset"))
                {
                    return this.PresetCommand(applicationSettings);
                }

                // Any run without help, -d or -preset is an export; -allchannels only sets the
                // flag and adds nothing else here.
                return this.ExportCommand(applicationSettings, applicationSettings.CommandLineArguments.ContainsKey("-allchannels"));
            }
            catch (LabCalcException e)
            {
                // A LabCalcException carries its own exit code, so its message is shown as-is and
                // that code is returned.
                var messages = e.Message;
                this.OutputToConsole(messages);

                Core.Instance.Logger.WriteLogMessage(LogMessageType.ErrorMessage, LogLevel.Off, messages);
                Core.Instance.Tracker.MessageError(messages, ContextResult.Failed);
                return e.ExitCode;
            }
            catch (Exception e)
            {
                // For any other exception, the stack trace is added to the console, log and
                // tracker output, and the generic UnknownError code is returned.
                var messages = e.GetAllMessages();
                var messageWithCallStack = string.Format(Strings.UnknownErrorOccurredGetStackTrace, messages, e.StackTrace);
                this.OutputToConsole(messageWithCallStack);

                Core.Instance.Logger.WriteLogMessage(LogMessageType.ErrorMessage, LogLevel.Off, messageWithCallStack);
                Core.Instance.Tracker.MessageError(messageWithCallStack, ContextResult.Failed);
                return ConsoleExitCode.UnknownError;
            }
        }

        private ConsoleExitCode HelpCommand()
        {
            this.OutputToConsole(Strings.ExporterHelp);
            return ConsoleExitCode.Success;
        }

        /// <summary>
        /// Shows the header built from the stored export parameters merged with command-line
        /// values. It then lists the stored preset parameters, one per line, from the local
        /// settings file; nothing is written back.
        /// </summary>
        private ConsoleExitCode DefaultCommand(ApplicationSettings applicationSettings)
        {
            IDictionary<string, string> exportParameters = applicationSettings.LocalIniFileAccessor.ReadRestoreSettingFile(Constants.Exporter.ExportParameters);
            IDictionary<string, string> params4Work = applicationSettings.UpdateValuesFromCommandLineParameters(exportParameters);
            this.SetHeader(Deployment.ExeAssemblyName, params4Work);

            this.OutputToConsole(Strings.ExporterDefaultValues);
            // The list is read again from Core.Instance.ApplicationSettings rather than from the
            // parameter, which is the same object that Core.Initialize received.
            foreach (KeyValuePair<string, string> pair in Core.Instance.ApplicationSettings.LocalIniFileAccessor.ReadRestoreSettingFile(Constants.Exporter.PresetParameters))
            {
                var exportRunParameter = new Parameter(pair.Key);
                this.OutputToConsole(string.Format("{0:12} {1}", exportRunParameter.Name, pair.Value));
            }

            return ConsoleExitCode.Success;
        }

        /// <summary>
        /// Saves command-line values as new stored defaults. Only arguments whose key matches a
        /// stored preset parameter are kept; each kept value is checked, and the set is written to
        /// the local settings file only when every check passes.
        /// </summary>
        private ConsoleExitCode PresetCommand(ApplicationSettings applicationSettings)
        {
            this.SetHeader(Deployment.ExeAssemblyName, applicationSettings.CommandLineArguments);

            ConsoleExitCode consoleExitCode;
            // The stored preset parameters serve only as the set of allowed keys; their values are
            // not used.
            IDictionary<string, string> exportRunParams = applicationSettings.LocalIniFileAccessor.ReadRestoreSettingFile(Constants.Exporter.PresetParameters);
            var preset = new Dictionary<string, string>();

            foreach (var keyValue in applicationSettings.CommandLineArguments)
            {
                // Each argument is wrapped as a "Settings" parameter so its string form can be
                // matched against the stored keys; unknown switches are dropped without notice.
                var exportRunParameter = new Parameter("Settings", keyValue.Key);
                var exportRunKey = exportRunParameter.ToString();
                if (exportRunParams.ContainsKey(exportRunKey))
                {
                    preset.Add(exportRunKey, keyValue.Value);
                }
            }

            // When no argument matches, the run lists the allowed names from
            // Constants.Exporter.PresetParameters and fails with InvalidCountOfOptionArguments;
            // nothing is saved.
            if (preset.Count == 0)
            {
                StringBuilder message = new StringBuilder(Strings.NothingPreset);
                message.Append(Strings.PossibleArguments_);
                foreach (KeyValuePair<string, string> pair in Constants.Exporter.PresetParameters)
                {
                    var exportRunParameter = new Parameter(pair.Key);
                    message.Append(string.Format("{0}; ", exportRunParameter.Name));
                }

                this.OutputToConsole(message.ToString());
                Core.Instance.Logger.WriteLogMessage(LogMessageType.GeneralMessage, LogLevel.Info, message.ToString());
                return ConsoleExitCode.InvalidCountOfOptionArguments;
            }

            // Each check below runs only if that key is being preset, and the first failing check
            // returns its code at once, so nothing is saved.
            if (preset.ContainsKey(Constants.Uri.KeyI))
            {
                string valueI = preset[Constants.Uri.KeyI];
                consoleExitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-i", valueI);
                if (consoleExitCode != ConsoleExitCode.Success)
                {
                    return consoleExitCode;
                }
            }

            if (preset.ContainsKey(Constants.Uri.KeySsid))
            {
                string valueSsid = preset[Constants.Uri.KeySsid];
                consoleExitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-ssid", valueSsid);
                if (consoleExitCode != ConsoleExitCode.Success)
                {
                    return consoleExitCode;
                }
            }

            // The value "*Auto", in any letter case, skips the -t checks so it can be stored
            // as-is; ExportCommand turns it into a real path later.
            if (preset.ContainsKey(Constants.Uri.KeyT))
            {
                string valueT = preset[Constants.Uri.KeyT];
                if (!valueT.Equals("*Auto", StringComparison.OrdinalIgnoreCase))
                {
                    consoleExitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-t", valueT);
                    if (consoleExitCode != ConsoleExitCode.Success)
                    {
                        return consoleExitCode;
                    }

                    consoleExitCode = CommandLineHelpers.CheckParamValueValidForFileSystem(this, "-t", valueT);
                    if (consoleExitCode != ConsoleExitCode.Success)
                    {
                        return consoleExitCode;
                    }
                }
            }

            if (preset.ContainsKey(Constants.Uri.KeyTdb))
            {
                string valueTdb = preset[Constants.Uri.KeyTdb];
                consoleExitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-tdb", valueTdb);
                if (consoleExitCode != ConsoleExitCode.Success)
                {
                    return consoleExitCode;
                }
            }

            if (preset.ContainsKey(Constants.Uri.KeyUdb))
            {
                string valueUdb = preset[Constants.Uri.KeyUdb];
                consoleExitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-udb", valueUdb);
                if (consoleExitCode != ConsoleExitCode.Success)
                {
                    return consoleExitCode;
                }
            }

            // As with -t, "*Auto" for -n is saved unchecked; at export time it is taken from the
            // file name of the -s value.
            if (preset.ContainsKey(Constants.Uri.KeyN))
            {
                string valueN = preset[Constants.Uri.KeyN];
                if (!valueN.Equals("*Auto", StringComparison.OrdinalIgnoreCase))
                {
                    consoleExitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-n", valueN);
                    if (consoleExitCode != ConsoleExitCode.Success)
                    {
                        return consoleExitCode;
                    }

                    consoleExitCode = CommandLineHelpers.CheckParamValueValidForFileSystem(this, "-n", valueN);
                    if (consoleExitCode != ConsoleExitCode.Success)
                    {
                        return consoleExitCode;
                    }
                }
            }

            if (preset.ContainsKey(Constants.Uri.KeyCS))
            {
                string valueCS = preset[Constants.Uri.KeyCS];
                consoleExitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-cs", valueCS);
                if (consoleExitCode != ConsoleExitCode.Success)
                {
                    return consoleExitCode;
                }

                consoleExitCode = CommandLineHelpers.CheckParamValueValidForFileSystem(this, "-cs", valueCS);
                if (consoleExitCode != ConsoleExitCode.Success)
                {
                    return consoleExitCode;
                }
            }

            if (preset.ContainsKey(Constants.Uri.KeyL))
            {
                string valueL = preset[Constants.Uri.KeyL];
                ConsoleExitCode consoleExitCodeL = CommandLineHelpers.CheckParamValueEmpty(this, "-l", valueL);
                if (consoleExitCodeL != ConsoleExitCode.Success)
                {
                    return consoleExitCodeL;
                }

                // The value must parse as an integer; only the result code is used and the parsed
                // level is dropped.
                consoleExitCodeL = CommandLineHelpers.TryGetIntValueFromParam(this, "-l", valueL, out var level);
                if (consoleExitCodeL != ConsoleExitCode.Success)
                {
                    return consoleExitCodeL;
                }
            }

            // A slice parse error returns InvalidOptionArgument without printing anything here;
            // only a blank error message counts as valid.
            if (preset.ContainsKey(Constants.Uri.KeySlice))
            {
                var valueSlice = preset[Constants.Uri.KeySlice];
                var sliceDescriptorValues = Array.Empty<int>();
                string sliceCheckErrorMessage = CommandLineHelpers.TryGetSliceDescriptorValuesFromParam(valueSlice, out sliceDescriptorValues);
                if (!string.IsNullOrWhiteSpace(sliceCheckErrorMessage))
                {
                    return ConsoleExitCode.InvalidOptionArgument;
                }
            }

            // The accepted values are shown on the console and written to the log in a single line
            // before the settings file is updated.
            this.OutputToConsole(Strings.SavePresetValues);

            StringBuilder messageSave = new StringBuilder(Strings.SavePresetValues);
            foreach (KeyValuePair<string, string> pair in preset)
            {
                var exportRunParameter = new Parameter(pair.Key);
                this.OutputToConsole(string.Format("{0:12} {1}", exportRunParameter.Name, pair.Value));
                messageSave.Append(string.Format(" {0} {1}", exportRunParameter.Name, pair.Value));
            }

            Core.Instance.Logger.WriteLogMessage(LogMessageType.GeneralMessage, LogLevel.Info, messageSave.ToString());
            // Only the accepted keys are passed, so stored preset values for keys not given on
            // this command line are left as they were.
            Core.Instance.ApplicationSettings.LocalIniFileAccessor.UpdateSettingInFile(preset);
            return ConsoleExitCode.Success;
        }

        /// <summary>
        /// Builds the working parameters, validates and resolves them in dependency order, then
        /// loads the calculation module, connects the cache and runs the export. The exit code
        /// returned is the one ExporterITest.Export sets, unless an earlier step failed first.
        /// </summary>
        private ConsoleExitCode ExportCommand(ApplicationSettings applicationSettings, bool getAllChannels = false)
        {
            ConsoleExitCode consoleExitCode = ConsoleExitCode.Success;
            Encoding encoding = null;

            IDictionary<string, string> exportParameters = applicationSettings.LocalIniFileAccessor.ReadRestoreSettingFile(Constants.Exporter.ExportParameters);
            // Command-line values override the stored export parameters; every later check and
            // resolution reads and updates this merged dictionary.
            IDictionary<string, string> params4Work = applicationSettings.UpdateValuesFromCommandLineParameters(exportParameters);
            this.SetHeader(Deployment.ExeAssemblyName, params4Work);

            this.OutputToConsole(null);

            // The options -i, -ssid, -tdb, -udb, -n, -cs, -t, -l and -e are all required; a
            // missing key stops the export with the missing-option code for that switch.
            if (params4Work.ContainsKey(Constants.Uri.KeyI))
            {
                string valueI = params4Work[Constants.Uri.KeyI];
                consoleExitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-i", valueI);
                if (consoleExitCode != ConsoleExitCode.Success)
                {
                    return consoleExitCode;
                }
            }
            else
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-i");
            }

            if (params4Work.ContainsKey(Constants.Uri.KeySsid))
            {
                string valueSsid = params4Work[Constants.Uri.KeySsid];
                consoleExitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-ssid", valueSsid);
                if (consoleExitCode != ConsoleExitCode.Success)
                {
                    return consoleExitCode;
                }
            }
            else
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-ssid");
            }

            if (params4Work.ContainsKey(Constants.Uri.KeyTdb))
            {
                string valueTdb = params4Work[Constants.Uri.KeyTdb];
                consoleExitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-tdb", valueTdb);
                if (consoleExitCode != ConsoleExitCode.Success)
                {
                    return consoleExitCode;
                }
            }
            else
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-tdb");
            }

            if (params4Work.ContainsKey(Constants.Uri.KeyUdb))
            {
                string valueUdbParam = params4Work[Constants.Uri.KeyUdb];
                consoleExitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-udb", valueUdbParam);
                if (consoleExitCode != ConsoleExitCode.Success)
                {
                    return consoleExitCode;
                }
            }
            else
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-udb");
            }

            string valueN = null;
            if (params4Work.ContainsKey(Constants.Uri.KeyN))
            {
                valueN = params4Work[Constants.Uri.KeyN];
                // If -n is "*Auto" in any letter case, it becomes the -s value's file name without
                // its extension, e.g. "/in/run42.dat" gives "run42". This happens before the -t
                // resolution below, which uses -n.
                if (valueN.Equals("*Auto", StringComparison.OrdinalIgnoreCase))
                {
                    params4Work[Constants.Uri.KeyN] = Path.GetFileNameWithoutExtension(params4Work[Constants.Uri.KeyS]);
                    valueN = params4Work[Constants.Uri.KeyN];
                }

                consoleExitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-n", valueN);
                if (consoleExitCode != ConsoleExitCode.Success)
                {
                    return consoleExitCode;
                }
            }
            else
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-n");
            }

            // -cs must name the calculation module itself; unlike -t and -n, "*Auto" is rejected
            // here and reported as a missing option.
            if (params4Work.ContainsKey(Constants.Uri.KeyCS))
            {
                string valueCS = params4Work[Constants.Uri.KeyCS];
                if (!valueCS.Equals("*Auto", StringComparison.OrdinalIgnoreCase))
                {
                    consoleExitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-cs", valueCS);
                    if (consoleExitCode != ConsoleExitCode.Success)
                    {
                        return consoleExitCode;
                    }

                    consoleExitCode = CommandLineHelpers.CheckParamValueValidForFileSystem(this, "-cs", valueCS);
                    if (consoleExitCode != ConsoleExitCode.Success)
                    {
                        return consoleExitCode;
                    }

                    // A relative -cs value is resolved for the instance and stored back, so the
                    // assembly load and the -t "*Auto" derivation both see the resolved path.
                    if (!Deployment.IsPathAbsolute(valueCS))
                    {
                        consoleExitCode = this.ResolveShortPathKeyCS(applicationSettings.KeyInstanceName, ref valueCS);
                        if (consoleExitCode != ConsoleExitCode.Success)
                        {
                            return consoleExitCode;
                        }

                        params4Work[Constants.Uri.KeyCS] = valueCS;
                    }
                }
                else
                {
                    return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-cs");
                }
            }
            else
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-cs");
            }

            // -t is handled after -i, -n and -cs because its "*Auto" form is built from all three
            // of them.
            if (params4Work.ContainsKey(Constants.Uri.KeyT))
            {
                string valueT = params4Work[Constants.Uri.KeyT];
                consoleExitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-t", valueT);
                if (consoleExitCode != ConsoleExitCode.Success)
                {
                    return consoleExitCode;
                }

                // This is an exact-case comparison. Example: -i Inst, -n run42 and -cs
                // "/m/Calc.dll" give "<LabCalc
                // root>/Data/Inst/CalculationResults/run42/Results/Calc".
                if (valueT == "*Auto")
                {
                    var libraryVersion = Path.GetFileNameWithoutExtension(params4Work[Constants.Uri.KeyCS]);
                    valueT = Path.Combine(Deployment.PathToRootFolderLabCalc, "Data", params4Work[Constants.Uri.KeyI], "CalculationResults", params4Work[Constants.Uri.KeyN], "Results", libraryVersion);
                    params4Work[Constants.Uri.KeyT] = valueT;
                }

                consoleExitCode = CommandLineHelpers.CheckParamValueValidForFileSystem(this, "-t", valueT);
                if (consoleExitCode != ConsoleExitCode.Success)
                {
                    return consoleExitCode;
                }

                // A relative target is placed under the instance's CalculationResults tree by
                // ResolveShortPathKeyT, and the result is stored back for the export and the
                // post-export script.
                if (!Deployment.IsPathAbsolute(valueT))
                {
                    consoleExitCode = this.ResolveShortPathKeyT(applicationSettings.KeyInstanceName, valueN, ref valueT);
                    if (consoleExitCode != ConsoleExitCode.Success)
                    {
                        return consoleExitCode;
                    }

                    params4Work[Constants.Uri.KeyT] = valueT;
                }

                // The target directory is created when nothing exists at that path; if a file
                // already sits there, nothing is created.
                if (!Directory.Exists(valueT) && !File.Exists(valueT))
                {
                    Directory.CreateDirectory(valueT);
                }
            }
            else
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-t");
            }

            if (params4Work.ContainsKey(Constants.Uri.KeyL))
            {
                string valueL = params4Work[Constants.Uri.KeyL];
                consoleExitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-l", valueL);
                if (consoleExitCode != ConsoleExitCode.Success)
                {
                    return consoleExitCode;
                }

                // -l must parse as an integer; as in the preset path, the parsed level itself is
                // not used.
                consoleExitCode = CommandLineHelpers.TryGetIntValueFromParam(this, "-l", valueL, out var level);
                if (consoleExitCode != ConsoleExitCode.Success)
                {
                    return consoleExitCode;
                }
            }
            else
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-l");
            }

            if (params4Work.ContainsKey(Constants.Uri.KeyEncoding))
            {
                string valueEncoding = params4Work[Constants.Uri.KeyEncoding];
                consoleExitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-e", valueEncoding);
                if (consoleExitCode != ConsoleExitCode.Success)
                {
                    return consoleExitCode;
                }

                // The parsed encoding is the only value taken from this loop of checks that is
                // passed straight to ExporterITest.Export.
                consoleExitCode = CommandLineHelpers.TryGetEncodingValueFromParam(this, "-e", valueEncoding, out encoding);
                if (consoleExitCode != ConsoleExitCode.Success)
                {
                    return consoleExitCode;
                }
            }
            else
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-e");
            }

            // -slice is optional and is only checked here; a parse error returns
            // InvalidOptionArgument without console output.
            if (params4Work.ContainsKey(Constants.Uri.KeySlice))
            {
                var valueSlice = params4Work[Constants.Uri.KeySlice];
                var sliceDescriptorValues = Array.Empty<int>();
                string sliceCheckErrorMessage = CommandLineHelpers.TryGetSliceDescriptorValuesFromParam(valueSlice, out sliceDescriptorValues);
                if (!string.IsNullOrWhiteSpace(sliceCheckErrorMessage))
                {
                    return ConsoleExitCode.InvalidOptionArgument;
                }
            }

            // The log line lists every working parameter after resolution, so it shows the derived
            // -n, -cs and -t paths, not the raw arguments.
            var calcInputCommandLineString = new StringBuilder(Strings.ExportParameters);
            foreach (KeyValuePair<string, string> pair in params4Work)
            {
                var exportRunParameter = new Parameter(pair.Key);
                calcInputCommandLineString.Append(string.Format(" {0} {1}", exportRunParameter.Name, pair.Value));
            }

            if (getAllChannels)
            {
                calcInputCommandLineString.Append("-allchannels;");
            }

            Core.Instance.Logger.WriteLogMessage(LogMessageType.GeneralMessage, LogLevel.Info, calcInputCommandLineString.ToString());

            // Writes configured default keys into the local settings file, but only where the key
            // reads as null or empty; values already there are kept.
            foreach (var kv in ExporterConstants.ConfiguredParams)
            {
                if (String.IsNullOrEmpty(applicationSettings.LocalIniFileAccessor.ReadKey(kv.Key)))
                {
                    applicationSettings.LocalIniFileAccessor.WriteKey(kv.Key, kv.Value);
                }
            }

            // The wall-clock start time is used for the logged duration in seconds, while the
            // stopwatch feeds the separate profiling message.
            DateTime datetimeStart = DateTime.UtcNow;
            Core.Instance.Logger.WriteLogMessage(LogMessageType.GeneralMessage, LogLevel.Info, string.Format(Strings.ExportStarted_, datetimeStart.ToString("yyyy/MM/dd HH:mm:ss.fff")));

            var stopwatch = Stopwatch.StartNew();

            Assembly assembly = null;
            bool existsPdbFile = false;
            try
            {
                string filePathCS = params4Work[Constants.Uri.KeyCS];
                // Every ".dll" in the path is replaced, so "/m/Calc.dll" is paired with
                // "/m/Calc.pdb".
                string filrPathPDB = filePathCS.Replace(".dll", ".pdb");
                existsPdbFile = File.Exists(filrPathPDB);
                // With a PDB next to it, both files are read as bytes and loaded together so
                // symbols are available. The same flag is later passed to GetOutputChannels.
                if (existsPdbFile)
                {
                    byte[] rawAssemblyFileContents = File.ReadAllBytes(filePathCS);
                    byte[] rawAssemblyPdbContents = File.ReadAllBytes(filrPathPDB);
                    assembly = Assembly.Load(rawAssemblyFileContents, rawAssemblyPdbContents);
                }
                else
                {
                    assembly = Assembly.LoadFrom(params4Work[Constants.Uri.KeyCS]);
                }
            }
            catch (System.IO.FileNotFoundException)
            {
                // A missing module file maps to ITestCalcModuleNotFound; any other load failure
                // maps to InvalidCalcModuleHasNoCalcSets. Both print a message but neither is
                // logged here.
                string errorMessage = string.Format(Strings.AssemblyByPath0NotFound, params4Work[Constants.Uri.KeyCS]);
                this.OutputToConsole(errorMessage);
                return ConsoleExitCode.ITestCalcModuleNotFound;
            }
            catch (Exception)
            {
                string errorMessage = string.Format(Strings.AssemblyDoesNotContainAnyCalculationSets_, params4Work[Constants.Uri.KeyCS]);
                this.OutputToConsole(errorMessage);
                return ConsoleExitCode.InvalidCalcModuleHasNoCalcSets;
            }

            // The CalcSet obtained from the loaded assembly is what supplies the output channels
            // below.
            var calcSet = EnvironmentInitializer.InstantiateDescendant<CalcSet>(assembly);

            // The connection string is built from the -i and -ssid values; " -udb <value>" is
            // added only when -udb is not blank.
            string connectionString = string.Format(Constants.Cache.ConnectionStringFormat, params4Work[Constants.Uri.KeyI], params4Work[Constants.Uri.KeySsid]);
            var valueUdb = params4Work[Constants.Uri.KeyUdb];
            if (!string.IsNullOrWhiteSpace(valueUdb))
            {
                connectionString = string.Format("{0} {1} {2}", connectionString, "-udb", valueUdb);
            }

            // The cache has to be connected before output channels are requested and exported, and
            // it is disconnected once Export returns.
            Core.Instance.Cache.Connect(connectionString);
            // Output channels are looked up for the test part built from the resolved -n value.
            var path = BaseUriHandler<Entity>.ConstructPart(Entity.Test, params4Work[Constants.Uri.KeyN]);

            OutputChannel[] outputChannels = calcSet.GetOutputChannels(path, existsPdbFile);
            // Export reports its result through consoleExitCode, and that value is what this
            // method returns at the end.
            ExporterITest.Export(params4Work, outputChannels, getAllChannels, Core.Instance.Cache, encoding, out consoleExitCode);

            Core.Instance.Cache.Disconnect();

            Core.Instance.Logger.WriteProfilingMessage(LogLevel.Info, stopwatch.Elapsed, Strings.ExportTime);
            DateTime datetimeEnd = DateTime.UtcNow;
            // Ticks are 100 ns units, so dividing by 10,000,000 gives seconds, rounded to three
            // places; a difference of 12,345,678 ticks logs 1.235.
            double timeSpan = Math.Round((datetimeEnd.Ticks - datetimeStart.Ticks) / 10000000.0, 3);
            Core.Instance.Logger.WriteLogMessage(LogMessageType.GeneralMessage, LogLevel.Info, string.Format(Strings.ExportFinished_, DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss.fff")) + "  " + string.Format(Strings.ImportTimeSec_, timeSpan));

            // The post-export script is looked up in the instance's configuration folder and runs
            // only if the file exists.
            string postExportActionsBatchfile = Deployment.GetPathToConfiguratonApplicationFolder(params4Work[Constants.Uri.KeyI], Path.Combine("Exporter", "iTest", "PostExportActions.bat"));
            if (File.Exists(postExportActionsBatchfile))
            {
                try
                {
                    params4Work.TryGetValue(Constants.Uri.KeyT, out var exportPath);
                    var args = exportPath != null ? $"\"{exportPath}\"" : string.Empty;
                    // The script runs through sh, with its path and the quoted export target as
                    // arguments. When -t has no entry, an empty argument string is passed.
                    var postProcess = Process.Start("sh", $"\"{postExportActionsBatchfile}\" {args}");
                    if (postProcess != null)
                    {
                        Core.Instance.Logger.WriteLogMessage(LogMessageType.GeneralMessage, LogLevel.Info, string.Format(Strings.UtilityStarted_, postExportActionsBatchfile, DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss.fff")));
                        // The export waits for the script to finish so its exit code can be
                        // logged; that code does not change the export's own result.
                        postProcess.WaitForExit();
                        Core.Instance.Logger.WriteLogMessage(LogMessageType.GeneralMessage, LogLevel.Info, string.Format(Strings.UtilityFinished_, postExportActionsBatchfile, DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss.fff"), postProcess.ExitCode));
                    }
                }
                catch (Exception e)
                {
                    // Script failures are only logged and never thrown, so they cannot change the
                    // exit code that Export returned.
                    var errorMessage = string.Format(Strings.UnknownErrorOccurredGetStackTrace, e.Message, e.StackTrace);
                    Core.Instance.Logger.WriteLogMessage(LogMessageType.ErrorMessage, LogLevel.Info, errorMessage);
                }
            }

            return consoleExitCode;
        }

        /// <summary>
        /// Places a relative -t value under the instance's CalculationResults tree for run -n. The
        /// value is changed in place and Success is always returned.
        /// </summary>
        private ConsoleExitCode ResolveShortPathKeyT(string instanceName, string valueN, ref string valueT)
        {
            ConsoleExitCode consoleExitCode = ConsoleExitCode.Success;
            // If any input is blank, valueT is left as it was.
            if (string.IsNullOrWhiteSpace(instanceName) || string.IsNullOrWhiteSpace(valueN) || string.IsNullOrWhiteSpace(valueT))
            {
                return consoleExitCode;
            }

            // The root is a separator followed by the Data path, so with instance "Inst", -n
            // "run42" and -t "out" the result is "/Data/Inst/CalculationResults/run42/Results/out"
            // on a system whose separator is "/".
            string driveRoot = Path.DirectorySeparatorChar + Path.Combine("Data", instanceName, "CalculationResults");
            valueT = Path.Combine(driveRoot, valueN, "Results", valueT);

            return consoleExitCode;
        }
    }
}
