/*
 * Reads the command line of a console cache utility, runs one command and returns a console exit
 * code, logging when it starts and finishes. RunImplement turns the parsed arguments into a flat
 * array and sets the global instance name and a unique context. It then checks the commands in a
 * fixed order: help, -d, -preset, -cleanUpTest, -r and -u, and otherwise runs the cache command,
 * which starts a COM server. The settings commands read and write parameter sets through the local
 * ini accessor, merging stored values with command-line values before they validate required
 * options. The -r and -u commands register or unregister assemblies and 64-bit type libraries for
 * COM, and a named mutex shared across processes stops a second process from running the server at
 * the same time.
 */
namespace BRARANIX.LabCalc.TestData.Cache.COM
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Text;
    using System.Threading;
    using BRARANIX.LabCalc.Environment;
    using BRARANIX.LabCalc.Environment.Localizaton;
    using BRARANIX.LabCalc.Environment.Logging;
    using BRARANIX.LabCalc.Environment.Settings;
    using BRARANIX.LabCalc.Environment.Utilities;

    /// <summary>
    /// Class <see cref="KernelCache" /> implement Cache.exe utility.
    /// </summary>
    internal class KernelCache : KernelBase
    {
        /// <summary>
        /// Named mutex requested with initial ownership when the class is first used; only the
        /// process that creates it gets ownership, while a process that finds it already existing
        /// opens it without owning it. CacheCommand later waits on it with a zero timeout. That
        /// wait succeeds when the calling thread already owns the mutex, and in another process it
        /// returns false, which is reported as an instance already running. The name is an opaque
        /// identifier that must be the same in every process.
        /// </summary>
        private static Mutex mutex = new Mutex(true, "{E4E28C72-A529-423F-AFCC-FDBC21F52320}");

        /// <summary>
        /// Gets the <c>_core</c> property. Singleton unique core.
        /// </summary>
        public Core _core { get { return Manager.Instance.GetUniqueContext()._core; } }

        /// <summary>Internal debug message</summary>
        internal static string _globalError = "(Internal debug message) ";

        /// <summary>
        /// Runs KernelCache command in specified context.
        /// </summary>
        /// <param name="args">The command line arguments.</param>
        /// <returns>Console program return code.</returns>
        internal ConsoleExitCode Run(string[] args)
        {
            // All command work and exception-to-exit-code mapping happen in RunImplement, so this
            // method always gets a final code to log and return, even when a command threw.
            ConsoleExitCode code = RunImplement(args);
            OutputToConsole(null);

            // The finish line is written through the unique context that RunImplement sets, so
            // RunImplement must have run first; the exit code is logged as its integer value, next
            // to a UTC timestamp with milliseconds.
            Manager.Instance.GetUniqueContext().InstanceData._core.Logger.WriteStdInfo(string.Format(
                                      Strings.UtilityFinished_,
                                      Deployment.ExeAssemblyName,
                                      DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss.fff"),
                                      (int)code));
            return code;
        }

        /// <summary>
        /// Implement Cache.exe commands.
        /// </summary>
        /// <param name="args">The command line arguments.</param>
        /// <returns>Console program return code.</returns>
        internal ConsoleExitCode RunImplement(string[] args)
        {
            // The parser returns option/value pairs, which are written back into one array so that
            // each option is followed directly by its value. For example, the pairs {-i: Lab1, -l:
            // 3} become ["-i", "Lab1", "-l", "3"].
            var dictionary = CommandLineHelpers.BreakCommandLine(args, true);
            var list = new List<string>();
            foreach (KeyValuePair<string, string> item in dictionary)
            {
                list.Add(item.Key);
                list.Add(item.Value);
            }

            args = list.ToArray();
            ConsoleExitCode exitCode = ConsoleExitCode.Success;
            // The joined text, for example "-i Lab1 -l 3", is what the new context receives, in
            // dictionary order.
            string commandLine = string.Join(" ", args);

            // After the array is built, the element after "-i" is its value. A value that contains
            // a hyphen, such as "Lab-1", is not used, and the previous global instance name stays
            // in place.
            int index = Array.IndexOf(args, "-i");
            if (index != -1 && (!args[index + 1].Contains("-")))
            {
                Manager.Instance.GlobalInstanceName = args[index + 1];
            }
            
            // The context must be set before any use of _core, because that property reads the
            // core from whichever unique context is current; every later step here and in Run goes
            // through it.
            Manager.Instance.SetUniqueContext(new SsidContext(commandLine));

            try
            {
                _core.Logger.WriteStdInfo(string.Format(
                                          Strings.UtilityStarted_,
                                          Deployment.ExeAssemblyName,
                                          DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss.fff")));

                // Logs each argument the settings object holds as " key value" after the caption,
                // so the log shows exactly what the checks below test.
                var sb = new StringBuilder(Strings.CommandLineParameters);
                foreach (var item in _core.ApplicationSettings.CommandLineArguments)
                {
                    sb.Append(string.Format(" {0} {1}", item.Key, item.Value));
                }

                _core.Logger.WriteLogMessage(LogMessageType.APPLICATION_LOG_MESSAGE, LogLevel.LOW, sb.ToString());

                // Only the first matching branch runs. Any help spelling beats every other option,
                // followed by -d, -preset, -cleanUpTest, -r and -u, so "-d -r" only shows the
                // defaults.
                if (_core.ApplicationSettings.CommandLineArguments.ContainsKey("-h") ||
                    _core.ApplicationSettings.CommandLineArguments.ContainsKey("--h") ||
                    _core.ApplicationSettings.CommandLineArguments.ContainsKey("-?") ||
                    _core.ApplicationSettings.CommandLineArguments.ContainsKey("--?") ||
                    _core.ApplicationSettings.CommandLineArguments.ContainsKey("-help") ||
                    _core.ApplicationSettings.CommandLineArguments.ContainsKey("--help"))
                {
                    exitCode = HelpCommand();
                }
                else if (_core.ApplicationSettings.CommandLineArguments.ContainsKey("-d"))
                {
                    exitCode = DefaultCommand(_core.ApplicationSettings);
                }
                else if (_core.ApplicationSettings.CommandLineArguments.ContainsKey("-preset"))
                {
                    exitCode = PresetCommand(_core.ApplicationSettings);
                }
                else if (_core.ApplicationSettings.CommandLineArguments.ContainsKey("-cleanUpTest"))
                {
                    exitCode = CleanDB(_core.ApplicationSettings);
                }
                else if (_core.ApplicationSettings.CommandLineArguments.ContainsKey("-r"))
                {
                    // Reads the preset parameter file first, the same as the -u branch, though the
                    // set it returns is not used here.
                    _core.ApplicationSettings.LocalIniFileAccessor.ReadRestoreSettingFile(Constants.CacheCLI.PresetParameters);
                    string error = string.Empty;
                    _core.Logger.WriteStdInfo("Try Server registration.");
                    // On success, the text in error holds the messages from the type library step,
                    // which is why it is logged as info below.
                    exitCode = TryRegServer(out error);
                    if (exitCode == ConsoleExitCode.Success)
                    {
                        _core.Logger.WriteStdInfo(error);
                        _core.Logger.WriteStdInfo(Strings.Cache_Server_registered_successfully);
                    }
                    else
                    {
                        // On failure, the collected text goes to the console and to the error log,
                        // after the shared debug prefix line.
                        OutputToConsole(error);
                        _core.Logger.WriteStdInfo("Error server registration.");
                        _core.Logger.WriteStdError(_globalError);
                        _core.Logger.WriteStdError(error);
                    }
                }
                else if (_core.ApplicationSettings.CommandLineArguments.ContainsKey("-u"))
                {
                    _core.ApplicationSettings.LocalIniFileAccessor.ReadRestoreSettingFile(Constants.CacheCLI.PresetParameters);
                    string error = string.Empty;
                    _core.Logger.WriteStdInfo("Try Server unregistration.");
                    // A failure writes the collected text as errors and to the console; on success
                    // the same text is only informational.
                    exitCode = TryUnregServer(out error);
                    if (exitCode != ConsoleExitCode.Success)
                    {
                        _core.Logger.WriteStdError(error);
                        _core.Logger.WriteStdError(_globalError);
                        OutputToConsole(error);
                    }
                    else
                    {
                        _core.Logger.WriteStdInfo(error);
                        _core.Logger.WriteStdInfo(Strings.Cache_Server_unregistered_successfully);
                        _core.Logger.WriteStdInfo(_globalError);
                    }
                }
                else
                {
                    // With no command option given, the COM cache server is run.
                    exitCode = CacheCommand(_core.ApplicationSettings);
                }

            }
            catch (LabCalcException ex)
            {
                // A LabCalcException carries its own exit code, which is returned unchanged; only
                // its message reaches the console and the log.
                string error = ex.Message;
                OutputToConsole(error);
                _core.Logger.WriteLogMessage(LogMessageType.EXCEPTION, LogLevel.LOW, error);
                exitCode = ex.ExitCode;
            }
            catch (Exception ex) when (ex is SecurityException || ex is UnauthorizedAccessException)
            {
                // Security and access-denied failures, such as writing files or COM registration
                // without the rights to do so, are all grouped under InputOutputError.
                var error = string.Format(Strings.UnableAccessByReason0, ex.Message);
                OutputToConsole(error);
                _core.Logger.WriteLogMessage(LogMessageType.EXCEPTION, LogLevel.LOW, error);
                exitCode = ConsoleExitCode.InputOutputError;
            }
            catch (Exception ex)
            {
                // Any other exception becomes UnknownError, and the message shown is the text that
                // GetAllMessages builds from the exception.
                ConsoleExitCode exitCodeException = ConsoleExitCode.UnknownError;
                string allMessagesFromExceptions = ex.GetAllMessages();
                var error = string.Format(Strings.UnknownErrorOccurred_, allMessagesFromExceptions);
                OutputToConsole(error);
                _core.Logger.WriteLogMessage(LogMessageType.EXCEPTION, LogLevel.LOW, error);
                exitCode = exitCodeException;
            }

            return exitCode;
        }

        /// <summary>
        /// Return help text.
        /// </summary>
        /// <returns>Console program return code.</returns>
        private ConsoleExitCode HelpCommand()
        {
            // Help text goes straight to the console, and no settings are read or validated.
            OutputToConsole(Strings.CacheHelp);
            return ConsoleExitCode.Success;
        }

        /// <summary>
        /// Check -d (show default command line parameters which were used for last time).
        /// </summary>
        /// <param name="applicationSettings">App settings.</param>
        /// <returns>Return code.</returns>
        private ConsoleExitCode DefaultCommand(ApplicationSettings applicationSettings)
        {
            // Stored cache parameters are read first and then overlaid with command-line values,
            // so the header shows what a cache run would use now.
            var commandParameters = applicationSettings.LocalIniFileAccessor.ReadRestoreSettingFile(Constants.CacheCLI.CacheParameters);

            IDictionary<string, string> updatedParameters = applicationSettings.UpdateValuesFromCommandLineParameters(commandParameters);

            SetHeader(Deployment.ExeAssemblyName, updatedParameters);
            OutputToConsole(Strings.CacheDefaultValues);
            // The defaults listed here come from the preset file, not from the merged set above.
            // Each key is turned into a Parameter so that its short name can be printed.
            foreach (var item in _core.ApplicationSettings.LocalIniFileAccessor.ReadRestoreSettingFile(Constants.CacheCLI.PresetParameters))
            {
                Parameter par = new Parameter(item.Key);
                OutputToConsole(String.Format("{0:12} {1}", par.Name, item.Value));
            }

            return ConsoleExitCode.Success;
        }

        /// <summary>
        /// Check -preset command (save command line arguments as default parameters.
        /// </summary>
        /// <param name="applicationSettings">app settings</param>
        /// <returns>Return code.</returns>
        private ConsoleExitCode PresetCommand(ApplicationSettings applicationSettings)
        {
            // The header shows the raw command-line arguments, not stored values.
            SetHeader(Deployment.ExeAssemblyName, applicationSettings.CommandLineArguments);

            ConsoleExitCode exitCode;
            // The stored preset set acts as an allow-list: only options whose "Settings"-qualified
            // key already appears in it are kept for saving.
            IDictionary<string, string> commandParameters = applicationSettings.LocalIniFileAccessor.ReadRestoreSettingFile(Constants.CacheCLI.PresetParameters);
            Dictionary<string, string> saveParameters = new Dictionary<string, string>();

            foreach (KeyValuePair<string, string> item in applicationSettings.CommandLineArguments)
            {
                // Each command-line key is wrapped with the "Settings" section so that its string
                // form can match the keys in the preset set. An option that is not in that set is
                // dropped without a message, so "-preset -x 1" keeps nothing.
                Parameter par = new Parameter("Settings", item.Key);
                string parString = par.ToString();
                if (commandParameters.ContainsKey(parString))
                {
                    saveParameters.Add(parString, item.Value);
                }
            }

            // When there is nothing to save, every option name from the preset constants is
            // listed, each followed by ';', and a warning code is returned without touching the
            // file.
            if (saveParameters.Count == 0)
            {
                StringBuilder nothingPresetSB = new StringBuilder(Strings.NothingPreset);
                nothingPresetSB.Append(Strings.PossibleArguments_);
                foreach (KeyValuePair<string, string> kvp in Constants.CacheCLI.PresetParameters)
                {
                    Parameter par = new Parameter(kvp.Key);
                    nothingPresetSB.Append(string.Format("{0};", par.Name));
                }

                OutputToConsole(nothingPresetSB.ToString());
                _core.Logger.WriteLogMessage(LogMessageType.APPLICATION_LOG_MESSAGE, LogLevel.LOW, nothingPresetSB.ToString());
                return ConsoleExitCode.Warning_UnrecognizedCommandLineParameters;
            }

            // Validation goes key by key and returns on the first failure, so one bad value means
            // nothing is saved, including valid values checked before it.
            if (saveParameters.ContainsKey(Constants.Uri.KeyI))
            {
                string paramValue = saveParameters[Constants.Uri.KeyI];
                exitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-i", paramValue);
                if (exitCode != ConsoleExitCode.Success)
                {
                    return exitCode;
                }
            }

            if (saveParameters.ContainsKey(Constants.Uri.KeySsid))
            {
                string paramValue = saveParameters[Constants.Uri.KeySsid];
                exitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-ssid", paramValue);
                if (exitCode != ConsoleExitCode.Success)
                {
                    return exitCode;
                }
            }

            if (saveParameters.ContainsKey(Constants.Uri.KeyTdb))
            {
                string paramValue = saveParameters[Constants.Uri.KeyTdb];
                exitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-tdb", paramValue);
                if (exitCode != ConsoleExitCode.Success)
                {
                    return exitCode;
                }
            }

            if (saveParameters.ContainsKey(Constants.Uri.KeyUdb))
            {
                string paramValue = saveParameters[Constants.Uri.KeyUdb];
                exitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-udb", paramValue);
                if (exitCode != ConsoleExitCode.Success)
                {
                    return exitCode;
                }
            }

            // -p and -n must be non-empty and also usable in file system names.
            if (saveParameters.ContainsKey(Constants.Uri.KeyP))
            {
                string paramValue = saveParameters[Constants.Uri.KeyP];
                exitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-p", paramValue);
                if (exitCode != ConsoleExitCode.Success)
                {
                    return exitCode;
                }

                exitCode = CommandLineHelpers.CheckParamValueValidForFileSystem(this, "-p", paramValue);
                if (exitCode != ConsoleExitCode.Success)
                {
                    return exitCode;
                }
            }

            if (saveParameters.ContainsKey(Constants.Uri.KeyN))
            {
                string paramValue = saveParameters[Constants.Uri.KeyN];
                exitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-n", paramValue);
                if (exitCode != ConsoleExitCode.Success)
                {
                    return exitCode;
                }

                exitCode = CommandLineHelpers.CheckParamValueValidForFileSystem(this, "-n", paramValue);
                if (exitCode != ConsoleExitCode.Success)
                {
                    return exitCode;
                }
            }
            if (saveParameters.ContainsKey(Constants.Uri.KeyL))
            {
                int result;
                string paramValue = saveParameters[Constants.Uri.KeyL];
                exitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-l", paramValue);
                if (exitCode != ConsoleExitCode.Success)
                {
                    return exitCode;
                }

                // The parsed number is only checked, not stored; the saved value stays the
                // original text.
                exitCode = CommandLineHelpers.TryGetIntValueFromParam(this, "-l", paramValue, out result);
                if (exitCode != ConsoleExitCode.Success)
                {
                    return exitCode;
                }
            }

            // Values are printed and logged by their short names before the file update, while
            // UpdateSettingInFile receives the full keys.
            OutputToConsole(Strings.SavePresetValues);
            var sb = new StringBuilder(Strings.SavePresetValues);
            foreach (var item in saveParameters)
            {
                Parameter par = new Parameter(item.Key);
                OutputToConsole(String.Format("{0:12} {1}", par.Name, item.Value));
                sb.Append(string.Format(" {0} {1}", par.Name, item.Value));
            }

            _core.Logger.WriteLogMessage(LogMessageType.APPLICATION_LOG_MESSAGE, LogLevel.LOW, sb.ToString());

            // Only the validated subset given on this command line is passed to the accessor.
            _core.ApplicationSettings.LocalIniFileAccessor.UpdateSettingInFile(saveParameters);

            return ConsoleExitCode.Success;
        }

        /// <summary>
        /// Check -cache command.
        /// </summary>
        /// <param name="applicationSettings">app settings</param>
        /// <returns>Return code.</returns>
        private ConsoleExitCode CacheCommand(ApplicationSettings applicationSettings)
        {
            ConsoleExitCode exitCode = ConsoleExitCode.Success;
            // This is the same merge as in the -d command, so a required option may come from the
            // stored file or from the command line.
            var commandParameters = applicationSettings.LocalIniFileAccessor.ReadRestoreSettingFile(Constants.CacheCLI.CacheParameters);

            IDictionary<string, string> updatedParameters = applicationSettings.UpdateValuesFromCommandLineParameters(commandParameters);

            SetHeader(Deployment.ExeAssemblyName, updatedParameters);
            OutputToConsole(null);

            // -i, -ssid, -p, -tdb and -l are all required and are checked in that order. The first
            // missing one returns the required-option-missing code naming it, and the first
            // invalid one returns its own validation code.
            if (updatedParameters.ContainsKey(Constants.Uri.KeyI))
            {
                string paramValue = updatedParameters[Constants.Uri.KeyI];
                exitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-i", paramValue);
                if (exitCode != ConsoleExitCode.Success)
                {
                    return exitCode;
                }
            }
            else
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-i");
            }

            if (updatedParameters.ContainsKey(Constants.Uri.KeySsid))
            {
                string paramValue = updatedParameters[Constants.Uri.KeySsid];
                exitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-ssid", paramValue);
                if (exitCode != ConsoleExitCode.Success)
                {
                    return exitCode;
                }
            }
            else
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-ssid");
            }

            if (updatedParameters.ContainsKey(Constants.Uri.KeyP))
            {
                string paramValue = updatedParameters[Constants.Uri.KeyP];
                exitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-p", paramValue);
                if (exitCode != ConsoleExitCode.Success)
                {
                    return exitCode;
                }

                exitCode = CommandLineHelpers.CheckParamValueValidForFileSystem(this, "-p", paramValue);
                if (exitCode != ConsoleExitCode.Success)
                {
                    return exitCode;
                }

                int val = 0;
                // Only a value that parses to exactly 1, such as "1" or "01", turns persistent
                // save mode on. Values like "0" or "yes" leave the flag unchanged.
                if (int.TryParse(paramValue, out val) && val == 1)
                {
                    Manager.Instance.IsPersistantModeOnSave = true;
                }
            }
            else
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-p");
            }

            if (updatedParameters.ContainsKey(Constants.Uri.KeyTdb))
            {
                // The -tdb value must equal "Cache" exactly, with a case-sensitive comparison.
                // Anything else logs an export failure and returns Error_CacheCurrentlyUsed before
                // -l is checked.
                if(!updatedParameters[Constants.Uri.KeyTdb].Equals("Cache")){
                    _core.Logger.WriteLogMessage(LogMessageType.APPLICATION_LOG_MESSAGE, LogLevel.LOW, string.Format(Strings.ExportFailed_, Strings.WrongTDB));

                    return ConsoleExitCode.Error_CacheCurrentlyUsed;
                }

            }
            else
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-tdb");
            }

            if (updatedParameters.ContainsKey(Constants.Uri.KeyL))
            {
                int result;
                string paramValue = updatedParameters[Constants.Uri.KeyL];
                exitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-l", paramValue);
                if (exitCode != ConsoleExitCode.Success)
                {
                    return exitCode;
                }

                // As in the preset command, -l only needs to parse as an integer; the parsed
                // result is not used further.
                exitCode = CommandLineHelpers.TryGetIntValueFromParam(this, "-l", paramValue, out result);
                if (exitCode != ConsoleExitCode.Success)
                {
                    return exitCode;
                }
            }
            else
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-l");
            }

            // Logs the merged parameter set by short names, followed by a start entry, before the
            // server runs.
            var sb = new StringBuilder(Strings.CacheParameters);
            foreach (var item in updatedParameters)
            {
                Parameter par = new Parameter(item.Key);
                sb.Append(string.Format(" {0} {1}", par.Name, item.Value));
            }

            _core.Logger.WriteLogMessage(LogMessageType.APPLICATION_LOG_MESSAGE, LogLevel.LOW, sb.ToString());
            _core.Logger.WriteLogMessage(LogMessageType.APPLICATION_LOG_MESSAGE, LogLevel.LOW, string.Format(Strings.CacheStarted_, DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss.fff")));

            // The timer covers the mutex check and the server run, so the profiling entry measures
            // how long the server call took.
            Stopwatch sw = Stopwatch.StartNew();

            // A zero timeout means no waiting: the check either succeeds at once or leads to
            // CacheInstanceAlreadyIsRunning. The second argument exits the synchronization domain
            // before the wait.
            if (mutex.WaitOne(TimeSpan.Zero, true))
            {
                // Runs the COM server with the manager's log; the profiling and finish entries
                // below are written once this call returns.
                ExeCOMServer.Instance.Run(Manager.Instance.Log);
            }
            else
            {
                string error = Strings.TwoInstanceCacheCantRun;
                _core.Logger.WriteLogMessage(LogMessageType.INTERNAL_APPLICATION_ERROR, LogLevel.LOW, error);
                OutputToConsole(error);
                return ConsoleExitCode.CacheInstanceAlreadyIsRunning;
            }

            _core.Logger.WriteProfilingMessage(LogLevel.LOW, sw.Elapsed, Strings.CacheTime);
            _core.Logger.WriteLogMessage(LogMessageType.APPLICATION_LOG_MESSAGE, LogLevel.LOW, string.Format(Strings.CacheFinished_, DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss.fff")));

            // At this point exitCode can only be Success, because every failing check returned
            // earlier.
            return exitCode;
        }

        /// <summary>
        /// Try to register assembly and create TypeLib. (-r).
        /// </summary>
        /// <param name="error">Error text.</param>
        private static ConsoleExitCode TryRegServer(out string error)
        {
            error = string.Empty;

            try
            {
                RegistrationServices regService = new RegistrationServices();

                string strInner = string.Empty;
                Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();

                // Removes any type library file left beside the executable; for example,
                // C:\Tools\Cache.exe gives C:\Tools\Cache.tlb. File.Delete does nothing when the
                // file is absent.
                File.Delete(assembly.Location.Replace(".exe", ".tlb"));

                RegistrationServices regService2 = new RegistrationServices();

                // Both steps run before their results are checked, so a failed type library step
                // does not stop assembly registration. SetCodeBase records the assembly's path in
                // the registration so that COM can locate the file.
                bool tlbOk = PerformTypeLibCreationAndRegistration(assembly, out strInner);
                bool branchOk = regService2.RegisterAssembly(
                                assembly, AssemblyRegistrationFlags.SetCodeBase);

                // The messages from the type library step, whether success or failure, are handed
                // back to RunImplement, which logs them.
                error += strInner;

                if (!branchOk || !tlbOk)
                {
                    return ConsoleExitCode.Error_RegisterHelp;
                }
            }
            catch (Exception exc)
            {
                // The exception message is added after any text already collected.
                error += exc.Message;
                return ConsoleExitCode.Error_RegisterHelp;
            }

            return ConsoleExitCode.Success;
        }
        
        /// <summary>
        /// Try to unregister assembly and destroy TypeLib.(-u).
        /// </summary>
        /// <param name="error">out parametrer</param>
        /// <returns>console exit code</returns>
        private static ConsoleExitCode TryUnregServer(out string error)
        {
            error = string.Empty;
            try
            {
                string strInner = string.Empty;

                // Two assemblies are handled: first the one that defines IPropertyValue, then the
                // entry assembly. Each gets its assembly unregistration and its 64-bit type
                // library unregistration.
                Assembly asmSysPublicManagedCode = typeof(IPropertyValue).Assembly;

                RegistrationServices regService = new RegistrationServices();
                regService.UnregisterAssembly(asmSysPublicManagedCode);

                // A failure here does not stop the entry assembly's steps, and all results are
                // combined at the end. strInner is reused, so each message is added to error
                // before the next call overwrites it.
                bool tlbUnregisterOkSys = PerformTypeLibUnRegistration(asmSysPublicManagedCode, out strInner);
                
                error += strInner;

                Assembly assembly = System.Reflection.Assembly.GetEntryAssembly();

                bool branchUnregisterOk = regService.UnregisterAssembly(assembly);

                bool tlbUnregisterOk = PerformTypeLibUnRegistration(assembly, out strInner);
                
                error += strInner;

                // Any failed step among the combined results gives Error_RegDLL, and the error
                // text keeps both type library messages.
                if (!branchUnregisterOk || !tlbUnregisterOk|| !tlbUnregisterOkSys)
                {
                    return ConsoleExitCode.Error_RegDLL;
                }
            }
            catch (Exception exc)
            {
                // PerformTypeLibUnRegistration rethrows its exceptions, so they end up here too
                // and produce Error_RegDLL with the exception message.
                error += exc.Message;
                return ConsoleExitCode.Error_RegDLL;
            }

            return ConsoleExitCode.Success;
        }

        /// <summary>
        /// Check -cleanUpTest command (remove the cached results of the specified test).
        /// </summary>
        /// <param name="applicationSettings">Application settings.</param>
        /// <returns>Return code.</returns>
        private ConsoleExitCode CleanDB(ApplicationSettings applicationSettings)
        {
            ConsoleExitCode exitCode = ConsoleExitCode.Success;
            // This is the same merge as in the cache command. This command requires -i, -ssid,
            // -tdb, -n and -l, but not -p.
            var commandParameters = applicationSettings.LocalIniFileAccessor.ReadRestoreSettingFile(Constants.CacheCLI.CacheParameters);

            IDictionary<string, string> updatedParameters = applicationSettings.UpdateValuesFromCommandLineParameters(commandParameters);

            SetHeader(Deployment.ExeAssemblyName, updatedParameters);
            OutputToConsole(null);

            if (updatedParameters.ContainsKey(Constants.Uri.KeyI))
            {
                string paramValue = updatedParameters[Constants.Uri.KeyI];
                exitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-i", paramValue);
                if (exitCode != ConsoleExitCode.Success)
                {
                    return exitCode;
                }
            }
            else
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-i");
            }

            if (updatedParameters.ContainsKey(Constants.Uri.KeySsid))
            {
                string paramValue = updatedParameters[Constants.Uri.KeySsid];
                exitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-ssid", paramValue);
                if (exitCode != ConsoleExitCode.Success)
                {
                    return exitCode;
                }
            }
            else
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-ssid");
            }

            if (updatedParameters.ContainsKey(Constants.Uri.KeyTdb))
            {
                if (!updatedParameters[Constants.Uri.KeyTdb].Equals("Cache"))
                {
                    _core.Logger.WriteLogMessage(LogMessageType.APPLICATION_LOG_MESSAGE, LogLevel.LOW, string.Format(Strings.ExportFailed_, Strings.WrongTDB));

                    return ConsoleExitCode.Error_CacheCurrentlyUsed;
                }

            }
            else
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-tdb");
            }

            if (updatedParameters.ContainsKey(Constants.Uri.KeyN))
            {
                string paramValue = updatedParameters[Constants.Uri.KeyN];
                exitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-n", paramValue);
                if (exitCode != ConsoleExitCode.Success)
                {
                    return exitCode;
                }

                exitCode = CommandLineHelpers.CheckParamValueValidForFileSystem(this, "-n", paramValue);
                if (exitCode != ConsoleExitCode.Success)
                {
                    return exitCode;
                }
            }
            else
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-n");
            }

            if (updatedParameters.ContainsKey(Constants.Uri.KeyL))
            {
                int result;
                string paramValue = updatedParameters[Constants.Uri.KeyL];
                exitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-l", paramValue);
                if (exitCode != ConsoleExitCode.Success)
                {
                    return exitCode;
                }

                exitCode = CommandLineHelpers.TryGetIntValueFromParam(this, "-l", paramValue, out result);
                if (exitCode != ConsoleExitCode.Success)
                {
                    return exitCode;
                }
            }
            else
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-l");
            }

            var sb = new StringBuilder(Strings.CacheParameters);
            foreach (var item in updatedParameters)
            {
                Parameter par = new Parameter(item.Key);
                sb.Append(string.Format(" {0} {1}", par.Name, item.Value));
            }

            _core.Logger.WriteLogMessage(LogMessageType.APPLICATION_LOG_MESSAGE, LogLevel.LOW, sb.ToString());
            _core.Logger.WriteLogMessage(LogMessageType.APPLICATION_LOG_MESSAGE, LogLevel.LOW, string.Format(Strings.CacheStarted_, DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss.fff")));

            Stopwatch sw = Stopwatch.StartNew();
            string successOrFailureMessage = string.Empty;

            // The test folder is looked for in the calculation results folder of the instance
            // given by -i, under a folder name converted from the -n value into a compatible form.
            string path = Deployment.GetPathToCalculationResultsFolder(updatedParameters[Constants.Uri.KeyI]);
            string nameOfTestToDelete = UriHandler.GetCompatibleFolderName(BaseUriHandler<Entity>.ConstructPart(Entity.Test, updatedParameters[Constants.Uri.KeyN]), false, false);
            string pathAndTestToDelete = Path.Combine(path, nameOfTestToDelete);

            // A folder with the expected name is deleted directly, together with everything inside
            // it.
            if (Directory.Exists(pathAndTestToDelete))
            {
                Directory.Delete(pathAndTestToDelete, true);
                successOrFailureMessage = string.Format(Strings.Cache_CleanDB_TestRemoved_, updatedParameters[Constants.Uri.KeyN], updatedParameters[Constants.Uri.KeyI]);
                _core.Logger.WriteLogMessage(LogMessageType.APPLICATION_LOG_MESSAGE, LogLevel.LOW, successOrFailureMessage);
            }
            else
            {
                // Otherwise each subfolder is scanned, and the test stored in its structure file
                // is compared by name. If the results folder itself does not exist, this call
                // throws and RunImplement reports UnknownError.
                var directories = Directory.EnumerateDirectories(path);
                bool removed = false;
                
                foreach (string item in directories)
                {
                    string structurePath = Deployment.GetPathToStructureDatFileFromtestDirectory(item);
                    TestValue test = TestValue.LoadFromFile(Manager.Instance.GetUniqueContext() ,structurePath);
                    // The -n value is cut at the first '#', so "Alpha#3" is compared as "Alpha";
                    // leading '#' characters are skipped because empty parts are removed. A folder
                    // whose file loads as null is passed over.
                    if (test != null && test.Name.Equals(updatedParameters[Constants.Uri.KeyN].Split(new[] { '#' }, StringSplitOptions.RemoveEmptyEntries)[0]))
                    {
                        Directory.Delete(item, true);
                        removed = true;
                        // Only the first matching folder is deleted, even if more tests have the
                        // same name.
                        break;
                    }
                }

                if (removed)
                {
                    successOrFailureMessage = string.Format(Strings.Cache_CleanDB_TestRemoved_, updatedParameters[Constants.Uri.KeyN], updatedParameters[Constants.Uri.KeyI]);
                    _core.Logger.WriteLogMessage(LogMessageType.APPLICATION_LOG_MESSAGE, LogLevel.LOW, successOrFailureMessage);
                }
                else
                {
                    successOrFailureMessage = string.Format(Strings.Cache_CleanDB_TestNotFound_, updatedParameters[Constants.Uri.KeyN], updatedParameters[Constants.Uri.KeyI]);
                    // A test that is not found gives a warning exit code, while its message is
                    // logged with the internal application error type.
                    exitCode = ConsoleExitCode.Warning_NotFoundTest;
                    _core.Logger.WriteLogMessage(LogMessageType.INTERNAL_APPLICATION_ERROR, LogLevel.LOW, successOrFailureMessage);
                }
            }

            // Whether the test was removed or not found, the message is printed and the timing is
            // logged.
            OutputToConsole(successOrFailureMessage);

            _core.Logger.WriteProfilingMessage(LogLevel.LOW, sw.Elapsed, Strings.CacheTime);
            _core.Logger.WriteLogMessage(LogMessageType.APPLICATION_LOG_MESSAGE, LogLevel.LOW, string.Format(Strings.CacheFinished_, DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss.fff")));

            return exitCode;
        }

        #region Gerneral COM Utilities

        /// <summary>
        /// Sink handed to the converter for export callbacks. Every type library creation replaces
        /// it with a new ConversionEventHandler, which stays in this static field afterwards.
        /// </summary>
        private static ITypeLibExporterNotifySink m_pITypeLibExporterNotifySink = null;

        // Creates, saves and registers the 64-bit TypeLib of the assembly.
        static bool PerformTypeLibCreationAndRegistration(Assembly assembly, out string error)
        {
            error = string.Empty;
             
            try
            {
                // The type library always goes into the directory of the executing assembly, named
                // after the given assembly; for example, D:\Bin\Cache.exe there gives
                // D:\Bin\Cache.tlb.
                string executablePath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                string typelibFileNameOnly = Path.GetFileNameWithoutExtension(assembly.Location) + ".tlb";
                string typelibFileNameWithFullPath = Path.Combine(executablePath, typelibFileNameOnly);

                File.Delete(typelibFileNameWithFullPath);

                // Create an instance of the TypeLibConverter.
                TypeLibConverter typeLibConverter = new TypeLibConverter();
 
                // Use the TypeLibConverter instance to create a TypeLib.
                TypeLibExporterFlags typeLibExporterFlags = TypeLibExporterFlags.ExportAs64Bit;

                m_pITypeLibExporterNotifySink = new ConversionEventHandler(false);

                // The converter returns the new library as an object. It is cast to ICreateTypeLib
                // so that SaveAllChanges can write the .tlb file before registration, which refers
                // to that file path.
                NativeMethod.ICreateTypeLib pCreateTypeLibInterface = (NativeMethod.ICreateTypeLib)typeLibConverter.ConvertAssemblyToTypeLib(assembly, typelibFileNameWithFullPath, typeLibExporterFlags, m_pITypeLibExporterNotifySink);
                pCreateTypeLibInterface.SaveAllChanges();

                // RegisterTypeLib returns an HRESULT, where 0 means success; any other value
                // appears in decimal in the failure message. A null help directory is passed.
                int result = NativeMethod.RegisterTypeLib((System.Runtime.InteropServices.ComTypes.ITypeLib)pCreateTypeLibInterface, typelibFileNameWithFullPath, null);
                if (result == 0)
                {
                    // The out string also carries a message on success, and callers log it as
                    // info.
                    error = string.Format("TypeLib File [{0:S}] registered.", typelibFileNameWithFullPath);
                }
                else
                {
                    error = string.Format("Failed to register TypeLib File [{0:S}]. Error code : [{1:D}]", typelibFileNameWithFullPath, result);

                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                // Exceptions are turned into a false result carrying the full exception text, so
                // callers never see them thrown.
                error = string.Format("An exception occurred. Exception description : [{0:S}].", ex.ToString());
                return false;
            }            
        }

        // Unregisters the 64-bit TypeLib of the assembly.
        private static bool PerformTypeLibUnRegistration(Assembly assembly, out string error)
        {
            error = string.Empty;

            try
            {
                // Here the path is the assembly file itself, and it is used only in the messages.
                string typelibFileNameWithFullPath = assembly.Location;
                var version = assembly.GetName().Version;
                // The library is identified by the assembly's GuidAttribute together with its
                // major and minor version. An assembly without that attribute makes the indexer
                // throw, which is handled by the catch below.
                GuidAttribute guidAttribute = (GuidAttribute)assembly.GetCustomAttributes(typeof(GuidAttribute), false)[0];
                Guid guid = new Guid(guidAttribute.Value);

                System.Runtime.InteropServices.ComTypes.SYSKIND syskind = System.Runtime.InteropServices.ComTypes.SYSKIND.SYS_WIN64;

                uint unregisteringResult = NativeMethod.UnRegisterTypeLib(ref guid, (ushort)version.Major, (ushort)version.Minor, 0, syskind);
                if (unregisteringResult == 0)
                {
                    error = string.Format(Strings.Cache_TypeLib_File_for_assembly_unregistered, typelibFileNameWithFullPath);
                }
                else
                {
                    error = string.Format(Strings.Cache_Failed_to_unregister_TypeLib_File_for_assembly_Error_code, typelibFileNameWithFullPath, unregisteringResult);

                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                // Unlike the creation method, this one rethrows after setting the message, so the
                // catch in TryUnregServer decides the exit code.
                error = string.Format(Strings.Cache_An_exception_occurred_Exception_description, e.Message);
                throw;
            }
        }

        #endregion
    }
}
