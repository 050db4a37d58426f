/*
 * Runs a command-line compiler utility for calculation sets. Run wraps RunImplement, which builds
 * ApplicationSettings from the arguments and initializes Core. It then hands control to one of
 * four handlers: help, show saved defaults, store presets, or compile. Each handler returns a
 * ConsoleExitCode. The compile path merges values saved in the local ini file with the command
 * line and validates each required option. It expands short names for -s and -t into paths under
 * the LabCalc root folder, then hands a CalcSetBuilderContext to CalcSetBuilder. Exceptions are
 * turned into exit codes instead of escaping.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Settings;
using BRARANIX.LabCalc.Environment.Utilities;
using Strings = BRARANIX.LabCalc.Environment.Localizaton.Strings;

namespace BRARANIX.LabCalc.Calculation.Compiler
{
    /// <summary>
    /// The console methods used here, OutputToConsole and SetHeader, are inherited from KernelBase,
    /// since this class does not declare them.
    /// </summary>
    internal class Kernel : KernelBase
    {
        /// <summary>
        /// Runs the chosen command, then calls the parameterless OutputToConsole and logs the
        /// finish line with a UTC timestamp and the numeric exit code. The finish log relies on
        /// Core having been initialized inside RunImplement.
        /// </summary>
        internal ConsoleExitCode Run(string[] args)
        {
            var exitCode = this.RunImplement(args);

            this.OutputToConsole();

            Core.Instance.Logger.WriteLogMessage(LogMessageType.Normal, LogLevel.ProductionUsage,
                string.Format(Strings.UtilityFinished_, Deployment.ExeAssemblyName, DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss.fff"),
                    (int)exitCode));
            return exitCode;
        }

        /// <summary>
        /// Commands are tested in a fixed priority: any help flag wins over -d, -d wins over
        /// -preset, and compiling is the fallback. For example, "-d -preset" runs only
        /// DefaultCommand. Only the presence of a flag matters, not its value.
        /// </summary>
        internal ConsoleExitCode RunImplement(string[] args)
        {
            try
            {
                ApplicationSettings applicationSettings = new ApplicationSettings(args, true);
                // Core is initialized here, before any handler reads Core.Instance for its logger
                // or settings.
                Core.Initialize(applicationSettings);

                Core.Instance.Logger.WriteLogMessage(LogMessageType.Normal, LogLevel.ProductionUsage,
                    string.Format(Strings.UtilityStarted_, Deployment.ExeAssemblyName, DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss.fff")));

                // Logs every parsed argument after the CommandLineParameters prefix as "key value
                // " pairs, so "-s Foo -l 3" is appended as "-s Foo -l 3 ".
                StringBuilder sb = new StringBuilder(Strings.CommandLineParameters);
                foreach (KeyValuePair<string, string> pair in applicationSettings.CommandLineArguments)
                {
                    sb.Append(pair.Key + " " + pair.Value + " ");
                }
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Normal, LogLevel.ProductionUsage, sb.ToString());

                // Six spellings of the help flag are accepted, with one or two leading dashes.
                if (applicationSettings.CommandLineArguments.ContainsKey("-h") ||
                    applicationSettings.CommandLineArguments.ContainsKey("--h") ||
                    applicationSettings.CommandLineArguments.ContainsKey("-?") ||
                    applicationSettings.CommandLineArguments.ContainsKey("--?") ||
                    applicationSettings.CommandLineArguments.ContainsKey("-help") ||
                    applicationSettings.CommandLineArguments.ContainsKey("--help"))
                {
                    return HelpCommand();
                }

                if (applicationSettings.CommandLineArguments.ContainsKey("-d"))
                {
                    return DefaultCommand(applicationSettings);
                }

                if (applicationSettings.CommandLineArguments.ContainsKey("-preset"))
                {
                    return PresetCommand(applicationSettings);
                }

                // With no command flag, the compile runs. A "-recompile" key turns on
                // onlySourceVBRecompile in the builder context.
                return CompileCommand(applicationSettings, applicationSettings.CommandLineArguments.ContainsKey("-recompile"));
            }
            catch (LabCalcException ex)
            {
                // A LabCalcException carries its own exit code, which is returned after its
                // message is shown and its stack trace logged.
                OutputToConsole(ex.Message);

                Core.Instance.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.ProductionUsage, ex.StackTrace);
                return ex.ExitCode;
            }
            catch (Exception ex)
            {
                // Any other exception is reported with all of its messages and mapped to
                // UnknownError_004.
                string msg = string.Format(Strings.UnknownErrorOccurred_, ex.GetAllMessages());
                OutputToConsole(msg);

                Core.Instance.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.ProductionUsage, ex.StackTrace);
                return ConsoleExitCode.UnknownError_004_Unknown_Error;
            }
        }

        /// <summary>
        /// Prints the help text and always reports success.
        /// </summary>
        private ConsoleExitCode HelpCommand()
        {
            // ShowHelp
            OutputToConsole(Strings.CompilerHelp);
            return ConsoleExitCode.OK_000_Success_Message;
        }

        /// <summary>
        /// Shows the values a compile would start from. It reads the settings saved under
        /// Constants.Exporter.ExportParameters and overlays the command line for the header. It
        /// then lists every saved preset parameter by name and value.
        /// </summary>
        private ConsoleExitCode DefaultCommand(ApplicationSettings applicationSettings)
        {
            IDictionary<string, string> savedCommandLineParameters = applicationSettings.LocalIniFileAccessor.ReadRestoreSettingFile(Constants.Exporter.ExportParameters);
            IDictionary<string, string> pairValues = applicationSettings.UpdateValuesFromCommandLineParameters(savedCommandLineParameters);

            SetHeader(Deployment.ExeAssemblyName, pairValues);

            OutputToConsole(Strings.CompilerDefaultValues);

            // This read goes through Core.Instance.ApplicationSettings rather than the
            // applicationSettings argument.
            IDictionary<string, string> savedPresetParameters = Core.Instance.ApplicationSettings.LocalIniFileAccessor.ReadRestoreSettingFile(Constants.Compiler.PresetParameters);
            foreach (KeyValuePair<string, string> pair in savedPresetParameters)
            {
                // The stored key is wrapped in a Parameter so its Name, not the raw key, is
                // printed.
                Parameter parameter = new Parameter(pair.Key);
                this.OutputToConsole("{0:12} {1}", parameter.Name, pair.Value);
            }
            return ConsoleExitCode.OK_000_Success_Message;
        }

        /// <summary>
        /// Stores new default values. Only command-line arguments whose "Settings"-qualified key
        /// already exists in the saved preset file are kept, and the others are dropped silently.
        /// Each kept value is validated, echoed, logged and then written back through
        /// UpdateSettingInFile. Validation stops at the first failing option and returns its code,
        /// so nothing is saved unless every kept option passes.
        /// </summary>
        private ConsoleExitCode PresetCommand(ApplicationSettings applicationSettings)
        {
            this.SetHeader(Deployment.ExeAssemblyName, applicationSettings.CommandLineArguments);
            ConsoleExitCode exitCode;

            IDictionary<string, string> savedPresetParameters = applicationSettings.LocalIniFileAccessor.ReadRestoreSettingFile(Constants.Compiler.PresetParameters);

            Dictionary<string, string> parametersToBePreset = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> pair in applicationSettings.CommandLineArguments)
            {
                // The argument key is qualified with "Settings" so its string form can be matched
                // against the keys read from the preset file.
                Parameter parameter = new Parameter("Settings", pair.Key);
                string key = parameter.ToString();
                if (savedPresetParameters.ContainsKey(key))
                {
                    parametersToBePreset.Add(key, pair.Value);
                }
            }

            // When no argument matches a preset key, nothing is saved. The list of accepted names
            // from Constants.Compiler.PresetParameters is shown and logged, and Error_071 is
            // returned.
            if (parametersToBePreset.Count == 0)
            {
                StringBuilder sb1 = new StringBuilder(Strings.NothingPreset);
                sb1.Append(Strings.PossibleArguments_);
                foreach (KeyValuePair<string, string> pair in Constants.Compiler.PresetParameters)
                {
                    Parameter parameter = new Parameter(pair.Key);
                    sb1.Append(parameter.Name + "; ");
                }
                OutputToConsole(sb1.ToString());
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Normal, LogLevel.ProductionUsage, sb1.ToString());
                return ConsoleExitCode.Error_071_InComplete_DB_Specification;
            }

            // Restriction checks
            if (parametersToBePreset.ContainsKey(Constants.Uri.KeyI))
            {
                // A preset -i only has to be non-empty here. The compile path also checks it
                // against file-system rules.
                string value = parametersToBePreset[Constants.Uri.KeyI];
                exitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-i", value);
                if (exitCode != ConsoleExitCode.OK_000_Success_Message)
                {
                    return exitCode;
                }
            }
            
            if (parametersToBePreset.ContainsKey(Constants.Uri.KeySsid))
            {
                string value = parametersToBePreset[Constants.Uri.KeySsid];
                exitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-ssid", value);
                if (exitCode != ConsoleExitCode.OK_000_Success_Message)
                {
                    return exitCode;
                }
            }
            
            // A preset -s must be non-empty and valid for the file system. It is stored as typed,
            // without being resolved to a full path or checked for existence.
            if (parametersToBePreset.ContainsKey(Constants.Uri.KeyS))
            {
                string value = parametersToBePreset[Constants.Uri.KeyS];
                exitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-s", value);
                if (exitCode != ConsoleExitCode.OK_000_Success_Message)
                {
                    return exitCode;
                }
                exitCode = CommandLineHelpers.CheckParamValueValidForFileSystem(this, "-s", value);
                if (exitCode != ConsoleExitCode.OK_000_Success_Message)
                {
                    return exitCode;
                }
            }

            // A preset -l must parse as an integer. Only the outcome of the parse is used, and the
            // parsed number is not kept.
            if (parametersToBePreset.ContainsKey(Constants.Uri.KeyL))
            {
                int val;
                string str_value = parametersToBePreset[Constants.Uri.KeyL];
                exitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-l", str_value);
                if (exitCode != ConsoleExitCode.OK_000_Success_Message)
                {
                    return exitCode;
                }
                exitCode = CommandLineHelpers.TryGetIntValueFromParam(this, "-l", str_value, out val);
                if (exitCode != ConsoleExitCode.OK_000_Success_Message)
                {
                    return exitCode;
                }
            }
            
            if (parametersToBePreset.ContainsKey(Constants.Uri.KeyP))
            {
                string strP = parametersToBePreset[Constants.Uri.KeyP];
                exitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-p", strP);
                if (exitCode != ConsoleExitCode.OK_000_Success_Message)
                {
                    return exitCode;
                }
            }
            
            // The value "*Auto", in any letter case, skips the checks for -t because the compile
            // path replaces it with a folder derived from the -s location.
            if (parametersToBePreset.ContainsKey(Constants.Uri.KeyT))
            {
                string strT = parametersToBePreset[Constants.Uri.KeyT];
                if (!strT.Equals("*Auto", StringComparison.OrdinalIgnoreCase))
                {
                    exitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-t", strT);
                    if (exitCode != ConsoleExitCode.OK_000_Success_Message)
                    {
                        return exitCode;
                    }
                    exitCode = CommandLineHelpers.CheckParamValueValidForFileSystem(this, "-t", strT);
                    if (exitCode != ConsoleExitCode.OK_000_Success_Message)
                    {
                        return exitCode;
                    }
                }
            }
            
            // As with -t, "*Auto" for -n is stored unchecked because the compile path derives the
            // name from the -s file name.
            if (parametersToBePreset.ContainsKey(Constants.Uri.KeyN))
            {
                string strN = parametersToBePreset[Constants.Uri.KeyN];
                if (!strN.Equals("*Auto", StringComparison.OrdinalIgnoreCase))
                {
                    exitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-n", strN);
                    if (exitCode != ConsoleExitCode.OK_000_Success_Message)
                    {
                        return exitCode;
                    }

                    exitCode = CommandLineHelpers.CheckParamValueValidForFileSystem(this, "-n", strN);
                    if (exitCode != ConsoleExitCode.OK_000_Success_Message)
                    {
                        return exitCode;
                    }
                }
            }
            // Each kept value is echoed by name and also gathered into one log line in the form
            // "name:value;".
            this.OutputToConsole(Strings.SavePresetValues);
            StringBuilder sb = new StringBuilder(Strings.SavePresetValues);
            foreach (KeyValuePair<string, string> pair in parametersToBePreset)
            {
                Parameter parameter = new Parameter(pair.Key);
                this.OutputToConsole("{0:12} {1}", parameter.Name, pair.Value);
                sb.Append(parameter.Name + ":" + pair.Value + ";");
            }
            Core.Instance.Logger.WriteLogMessage(LogMessageType.Normal, LogLevel.ProductionUsage, sb.ToString());

            // The validated values are written through Core.Instance.ApplicationSettings, not
            // through the applicationSettings argument.
            Core.Instance.ApplicationSettings.LocalIniFileAccessor.UpdateSettingInFile(parametersToBePreset);
            return ConsoleExitCode.OK_000_Success_Message;
        }
        /// <summary>
        /// Starts from the values saved under Constants.Compiler.CompileParameters and overlays the
        /// command line. It checks the options in the order -i, -ssid, -p, -s, -t, -l, -p, -n. A
        /// missing option returns the required-option code, and the first failed check returns its
        /// own code. Resolved values are written back into pairValues, and the build runs only
        /// after every check passes. The order matters because the *Auto forms of -t and -n read
        /// the already resolved -s path.
        /// </summary>
        private ConsoleExitCode CompileCommand(ApplicationSettings applicationSettings, Boolean onlySourceVBRecompile = false)
        {
            ConsoleExitCode exitCode;

            IDictionary<string, string> savedCommandLineParameters = applicationSettings.LocalIniFileAccessor.ReadRestoreSettingFile(Constants.Compiler.CompileParameters);
            IDictionary<string, string> pairValues = applicationSettings.UpdateValuesFromCommandLineParameters(savedCommandLineParameters);

            this.SetHeader(Deployment.ExeAssemblyName, pairValues);

            this.OutputToConsole();
            #region Check query operation parameters

            // -i is required and must be non-empty and valid for the file system.
            if (pairValues.ContainsKey(Constants.Uri.KeyI))
            {
                string value = pairValues[Constants.Uri.KeyI];
                exitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-i", value);
                if (exitCode != ConsoleExitCode.OK_000_Success_Message)
                {
                    this.OutputToConsole();
                    return exitCode;
                }
                exitCode = CommandLineHelpers.CheckParamValueValidForFileSystem(this, "-i", value);
                if (exitCode != ConsoleExitCode.OK_000_Success_Message)
                {
                    return exitCode;
                }
            }
            else
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-i");
            }
            
            if (pairValues.ContainsKey(Constants.Uri.KeySsid))
            {
                string value = pairValues[Constants.Uri.KeySsid];
                exitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-ssid", value);
                if (exitCode != ConsoleExitCode.OK_000_Success_Message)
                {
                    return exitCode;
                }
            }
            else
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-ssid");
            }       
            
            if (pairValues.ContainsKey(Constants.Uri.KeyP))
            {
                string value = pairValues[Constants.Uri.KeyP];
                exitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-p", value);
                if (exitCode != ConsoleExitCode.OK_000_Success_Message)
                {
                    return exitCode;
                }
            }
            else
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-p");
            }
            
            if (pairValues.ContainsKey(Constants.Uri.KeyS))
            {
                string value = pairValues[Constants.Uri.KeyS];
                exitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-s", value);
                if (exitCode != ConsoleExitCode.OK_000_Success_Message)
                {
                    return exitCode;
                }
                exitCode = CommandLineHelpers.CheckParamValueValidForFileSystem(this, "-s", value);
                if (exitCode != ConsoleExitCode.OK_000_Success_Message)
                {
                    return exitCode;
                }

                // A value for -s that is not absolute is treated as a bare file name under the
                // current instance. The resolved path is written back so that the later *Auto
                // steps and the builder context see the full path.
                if (!Deployment.IsPathAbsolute(value))
                {
                    exitCode = this.ResolveShortPathKeyS(applicationSettings.KeyInstanceName, ref value);
                    if (exitCode != ConsoleExitCode.OK_000_Success_Message)
                    {
                        return exitCode;
                    }
                    
                    pairValues[Constants.Uri.KeyS] = value;
                }

                // The file must exist after resolution. If it does not, the code returns
                // Error_111.
                if (!File.Exists(value))
                {
                    string msg = string.Format(Strings.FileWasNotFound_, value);
                    OutputToConsole(msg);
                    Core.Instance.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.ProductionUsage, msg);
                    return ConsoleExitCode.Error_111_IO_Errors;
                }
            }
            else
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-s");
            }
            
            if (pairValues.ContainsKey(Constants.Uri.KeyT))
            {
                string value = pairValues[Constants.Uri.KeyT];
                exitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-t", value);
                if (exitCode != ConsoleExitCode.OK_000_Success_Message)
                {
                    return exitCode;
                }

                // "*Auto" sets the output folder to the grandparent of the XML file. For example,
                // ...\CalculationSets\Foo\XML\Foo.xml gives a folder of ...\CalculationSets\Foo.
                if (value.Equals("*Auto", StringComparison.OrdinalIgnoreCase))
                {
                    string outputDir = null;
                    FileInfo xmlInfo = new FileInfo(pairValues[Constants.Uri.KeyS]);
                    DirectoryInfo xmlDire = Directory.GetParent(xmlInfo.FullName);
                    // The parent is null when the folder holding the XML file is a root directory,
                    // so no output folder can be derived and Error_104 is returned.
                    if (xmlDire.Parent != null)
                    {
                        outputDir = xmlDire.Parent.FullName;
                    }
                    else
                    {
                        string msg = string.Format(Strings.WrongPlaceXML_, xmlInfo.FullName);
                        this.OutputToConsole(msg);
                        Core.Instance.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.ProductionUsage, msg);
                        return ConsoleExitCode.Error_104_Deserialization;
                    }
                    pairValues[Constants.Uri.KeyT] = outputDir;
                }
                else
                {
                    exitCode = CommandLineHelpers.CheckParamValueValidForFileSystem(this, "-t", value);
                    if (exitCode != ConsoleExitCode.OK_000_Success_Message)
                    {
                        return exitCode;
                    }

                    // A value for -t that is not absolute is treated as a bare folder name under
                    // the instance's CalculationSets folder.
                    if (!Deployment.IsPathAbsolute(value))
                    {
                        exitCode = this.ResolveShortPathKeyT(applicationSettings.KeyInstanceName, ref value);
                        if (exitCode != ConsoleExitCode.OK_000_Success_Message)
                        {
                            return exitCode;
                        }

                        pairValues[Constants.Uri.KeyT] = value;
                    }

                    // Only an explicit -t folder is created when missing. The *Auto folder already
                    // contains the XML folder.
                    if (!Directory.Exists(value))
                    {
                        Directory.CreateDirectory(value);
                    }
                }
            }
            else
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-t");
            }
            
            if (pairValues.ContainsKey(Constants.Uri.KeyL))
            {
                int val;
                string str_value = pairValues[Constants.Uri.KeyL];
                exitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-l", str_value);
                if (exitCode != ConsoleExitCode.OK_000_Success_Message)
                {
                    return exitCode;
                }
                // -l must parse as an integer. Only success or failure is used.
                exitCode = CommandLineHelpers.TryGetIntValueFromParam(this, "-l", str_value, out val);
                if (exitCode != ConsoleExitCode.OK_000_Success_Message)
                {
                    return exitCode;
                }
            }
            else
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-l");
            }
            
            if (pairValues.ContainsKey(Constants.Uri.KeyP))
            {
                string strP = pairValues[Constants.Uri.KeyP];
                exitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-p", strP);
                if (exitCode != ConsoleExitCode.OK_000_Success_Message)
                {
                    return exitCode;
                }
            }
            else
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-p");
            }
            
            if (pairValues.ContainsKey(Constants.Uri.KeyN))
            {
                string value = pairValues[Constants.Uri.KeyN];
                // "*Auto" sets -n to the resolved -s file name without its extension, so Foo.xml
                // gives Foo. That derived name then goes through the same checks as a typed one.
                if (value.Equals("*Auto", StringComparison.OrdinalIgnoreCase))
                {
                    pairValues[Constants.Uri.KeyN] = Path.GetFileNameWithoutExtension(pairValues[Constants.Uri.KeyS]);
                    value = pairValues[Constants.Uri.KeyN];
                }

                exitCode = CommandLineHelpers.CheckParamValueEmpty(this, "-n", value);
                if (exitCode != ConsoleExitCode.OK_000_Success_Message)
                {
                    return exitCode;
                }

                exitCode = CommandLineHelpers.CheckParamValueValidForFileSystem(this, "-n", value);
                if (exitCode != ConsoleExitCode.OK_000_Success_Message)
                {
                    return exitCode;
                }
            }
            else
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-n");
            }

            #endregion

            // The header is set again so that it shows the resolved paths and names, not the raw
            // input.
            this.SetHeader(Deployment.ExeAssemblyName, pairValues);

            // Logs each final parameter by its Parameter name, after the CompilerParameters
            // prefix.
            StringBuilder sb = new StringBuilder(Strings.CompilerParameters);
            foreach (KeyValuePair<string, string> pair in pairValues)
            {
                Parameter parameter = new Parameter(pair.Key);
                sb.Append(parameter.Name + " " + pair.Value + " ");
            }
            Core.Instance.Logger.WriteLogMessage(LogMessageType.Normal, LogLevel.ProductionUsage, sb.ToString());
            Core.Instance.Logger.WriteLogMessage(LogMessageType.Normal, LogLevel.ProductionUsage,
                string.Format(Strings.CompileStarted_, DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss.fff")));

            // The timing covers only the build. Its elapsed time is logged only when the build
            // succeeds.
            Stopwatch stopWatch = Stopwatch.StartNew();

            bool compile_with_comments = false;
            // Any -p value other than exactly "0" turns comments on, so "1", "00" and "false" all
            // enable them.
            if (!pairValues[Constants.Uri.KeyP].Equals("0"))
            {
                compile_with_comments = true;
            }

            // Binary and source output go to fixed subfolders of -t. For example, a -t of C:\Out
            // gives C:\Out\Binary and C:\Out\Source.
            string binaryOutDir = Path.Combine(pairValues[Constants.Uri.KeyT], "Binary");
            string sourceOutDir = Path.Combine(pairValues[Constants.Uri.KeyT], "Source");
            CalcSetBuilderContext context = new CalcSetBuilderContext(pairValues[Constants.Uri.KeyS],
                sourceOutDir, binaryOutDir,
                pairValues[Constants.Uri.KeyN], compile_with_comments, onlySourceVBRecompile);
            // Build reports failure by returning error text. Any text that is not whitespace is
            // logged and mapped to Error_110, and on that path the compile time and finish line
            // are not logged.
            string result = new CalcSetBuilder().Build(context);
            if (!String.IsNullOrWhiteSpace(result))
            {
                exitCode = ConsoleExitCode.Error_110_Compilation_error;
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.ProductionUsage, result);
                this.OutputToConsole(string.Format("Compilation terminated with exitcode {0}.", (int)exitCode));
                return exitCode;
            }

            Core.Instance.Logger.WriteProfilingMessage(LogLevel.ProductionUsage, stopWatch.Elapsed, Strings.CompileTime);
            Core.Instance.Logger.WriteLogMessage(LogMessageType.Normal, LogLevel.ProductionUsage,
                string.Format(Strings.CompileFinished_, DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss.fff")));

            return ConsoleExitCode.OK_000_Success_Message;
        }

        /// <summary>
        /// Turns a bare calculation set name into a full XML path. It returns success and leaves
        /// the value unchanged when the instance name or the value is blank. It rejects any value
        /// that contains a directory separator. If the expected file is missing, it falls back to
        /// the single XML file in the expected folder.
        /// </summary>
        private ConsoleExitCode ResolveShortPathKeyS(string instanceName, ref string valueS)
        {
            ConsoleExitCode exitCode = ConsoleExitCode.OK_000_Success_Message;

            if (string.IsNullOrWhiteSpace(instanceName) || string.IsNullOrWhiteSpace(valueS))
            {
                return exitCode;
            }

            // Only a bare name is accepted. "Sub\Foo" or "Sub/Foo" is rejected with Error_151.
            if (valueS.IndexOfAny(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar }) >= 0)
            {
                string msg = string.Format(Strings.RelativePathNotAllowedForParameter0, "-s");
                this.OutputToConsole(msg);
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.ProductionUsage, msg);
                return ConsoleExitCode.Error_151_Parameter_check_in_compile_mode;
            }

            // The extension check is case-sensitive, so "Foo" becomes "Foo.xml", while "Foo.XML"
            // becomes "Foo.XML.xml".
            if (!Path.GetExtension(valueS).Equals(".xml", StringComparison.Ordinal))
            {
                valueS += ".xml";
            }

            // The folder is named after the file without its extension. For example, "Foo" with
            // instance "Inst" gives <root>\Data\Inst\CalculationSets\Foo\XML\Foo.xml.
            string corePath = Path.Combine("Data", instanceName, "CalculationSets", Path.GetFileNameWithoutExtension(valueS), "XML");
            // The instance-relative path is joined under the LabCalc root folder, and the result
            // is the candidate file path.
            valueS = Path.Combine(Deployment.PathToRootFolderLabCalc, corePath, valueS);
            if (!File.Exists(valueS))
            {
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Normal, LogLevel.ProductionUsage, "Calculation set definition file doesn`t exist by expected path: " + valueS);

                string dirPath = Path.GetDirectoryName(valueS);
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Normal, LogLevel.ProductionUsage, "Try to find calculation set definition file in folder: " + dirPath);
                
                // If even the expected folder is missing, the name cannot be resolved and
                // Error_161 is returned.
                if (!Directory.Exists(dirPath))
                {
                    string msg = string.Format(Strings.Path0ObtaindedFromCalcSetDefinitionFileNameDoesNotExist, dirPath);
                    this.OutputToConsole(msg);
                    Core.Instance.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.ProductionUsage, msg);

                    return ConsoleExitCode.Error_161_Wrong_prepare_execution_path;
                }

                // The fallback takes a file only when exactly one .xml file is in the folder. Zero
                // files or several files both give Error_161.
                string[] fileNames = Directory.GetFiles(dirPath, "*.xml");
                if (fileNames.Length != 1)
                {
                    Core.Instance.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.ProductionUsage, String.Format("There are {0} files with {1} extension.", fileNames.Length, ".xml"));
                    string msg = string.Format(Strings.FoundFiles0Extension1ByPath2, fileNames.Length, ".xml", dirPath);
                    this.OutputToConsole(msg);
                    Core.Instance.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.ProductionUsage, msg);
                    return ConsoleExitCode.Error_161_Wrong_prepare_execution_path;
                }

                // The chosen file's name can differ from the one requested. Only the folder came
                // from the request.
                valueS = fileNames[0];
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Normal, LogLevel.ProductionUsage, "Chosen calculation set definition file: " + valueS);
            }
            
            return exitCode;
        }

        /// <summary>
        /// Turns a bare folder name into
        /// &lt;root&gt;\Data\&lt;instance&gt;\CalculationSets\&lt;name&gt;, so "Foo" with instance
        /// "Inst" gives that path ending in \Inst\CalculationSets\Foo. It returns success unchanged
        /// when the instance name or the value is blank. It rejects any value that contains a
        /// directory separator with Error_151, and it does not check that the folder exists.
        /// </summary>
        private ConsoleExitCode ResolveShortPathKeyT(string instanceName, ref string valueT)
        {
            ConsoleExitCode exitCode = ConsoleExitCode.OK_000_Success_Message;
            if (string.IsNullOrWhiteSpace(instanceName) || string.IsNullOrWhiteSpace(valueT))
            {
                return exitCode;
            }

            if (valueT.IndexOfAny(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar }) >= 0)
            {
                string msg = string.Format(Strings.RelativePathNotAllowedForParameter0, "-t");
                this.OutputToConsole(msg);
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.ProductionUsage, msg);
                return ConsoleExitCode.Error_151_Parameter_check_in_compile_mode;
            }

            string corePath = Path.Combine("Data", instanceName);
            valueT = Path.Combine(Deployment.PathToRootFolderLabCalc, corePath, "CalculationSets", valueT);

            return exitCode;
        }
    }
}
