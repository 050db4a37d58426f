/*
 * Entry point and command dispatcher for the tracker server. Main sets up assembly resolution and
 * visual styles, then runs the kernel. The kernel initializes Core from the arguments with "-i"
 * removed and picks one command: help, showing the stored values, saving preset values, or running
 * the server. Running needs "-l" and "-port" among the merged file and command-line values, and an
 * immediately available mutex; it then builds two name-keyed setting maps and hands them to
 * MainController, whose message loop blocks until shutdown. Each command returns a ConsoleExitCode
 * that becomes the process exit code, with -1 and -4 used for failures escaping the kernel.
 */
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Environment.Settings;
using BRARANIX.LabCalc.Environment.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Mutex = BRARANIX.LabCalc.TestData.Cache.COM.Mutex;

namespace BRARANIX.LabCalc.Calculation.Tracker.ServerUI
{
    internal class CalculationTrackerKernel : KernelBase
    {
        /// <summary>
        /// Static, so it is shared by every kernel in the process; RunCommand starts the server
        /// only when WaitOne on it succeeds without waiting.
        /// </summary>
        private static readonly Mutex Mutex = new Mutex(true, "{9375C065-7510-4365-96C8-B2479CFE267E}");

        /// <summary>
        /// Wraps RunImplement so that the finish message, with a UTC timestamp and the exit code as
        /// a number, is logged on every command path.
        /// </summary>
        internal ConsoleExitCode Run(string[] args)
        {
            ConsoleExitCode exitCode = RunImplement(args);

            String msg = String.Format(Strings.UtilityFinished_,
                Deployment.ExeAssemblyName,
                DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss.fff"),
                (int)exitCode);
            Core.Instance.Logger.WriteLogMessage(LogMessageType.Info, LogLevel.Debug, msg);
            return exitCode;
        }

         internal ConsoleExitCode RunImplement(string[] args)
         {
             try
             {
                 // "-i" is dropped before the settings are built, so it never reaches
                 // CommandLineArguments or the checks below.
                 ApplicationSettings applicationSettings = new ApplicationSettings(RemoveInstance(args), true);
                 Core.Initialize(applicationSettings);

                 String msg = String.Format(Strings.UtilityStarted_,
                     Deployment.ExeAssemblyName,
                     DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss.fff"));
                 Core.Instance.Logger.WriteLogMessage(LogMessageType.Info, LogLevel.Debug, msg);
                 // The raw arguments are logged as given, "-i" included.
                 Core.Instance.Logger.WriteLogMessage(LogMessageType.Info, LogLevel.Debug, string.Join(" ", args));

                 // The checks run in a fixed order, so a help flag wins over "-d", and "-d" wins
                 // over "-preset"; without any of them the server runs.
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

                 return RunCommand(applicationSettings);
             }
             catch (LabCalcException lce)
             {
                 Core.Instance.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.Debug, lce.Message);
                 return lce.ExitCode;
             }
             catch (Exception exc)
             {
                 String errorString = String.Format(Strings.UnknownErrorOccurred_, exc.GetAllMessages());
                 Core.Instance.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.Debug, errorString);
                 return ConsoleExitCode.UnknownError;
             }
         }

        /// <summary>
        /// Returns args untouched unless "-i" is present. Otherwise it rebuilds the array from the
        /// parsed pairs, each as two consecutive entries (key, then value), in dictionary
        /// enumeration order. Example: four pairs including "-i" give a six-element array.
        /// </summary>
        private static String[] RemoveInstance(String[] args)
        {
            Dictionary<string, string> clArgs = CommandLineHelpers.BreakCommandLine(args, true);
            if (clArgs.ContainsKey("-i") == false)
            {
                return args;
            }

            clArgs.Remove("-i");
            // Two slots per remaining pair.
            String[] newArgs = new String[clArgs.Count * 2];
            int i = 0;
            foreach (KeyValuePair<string, string> pair in clArgs)
            {
                newArgs[i] = pair.Key;
                i++;
                newArgs[i] = pair.Value;
                i++;
            }

            return newArgs;
        }

        /// <summary>
        /// Shows help modally and returns OK without touching any settings.
        /// </summary>
        private ConsoleExitCode HelpCommand()
        {
            HelpView helpView = new HelpView();
            helpView.SetHeader(Strings.Help);
            helpView.SetContent(Strings.CalculationTrackerHelp);
            helpView.ShowDialog();
            return ConsoleExitCode.OK;
        }

        /// <summary>
        /// Shows the stored values of the tracker parameters in a modal monitor view, without
        /// starting the server.
        /// </summary>
        private ConsoleExitCode DefaultCommand(ApplicationSettings applicationSettings)
        {
            IDictionary<string, string> restoreSettings = applicationSettings.LocalIniFileAccessor.ReadRestoreSettingFile(Constants.CalculationTracker.CalculationTrackerParameters);
            Dictionary<string, string> outputSetting = new Dictionary<string, string>();
            foreach (var t in restoreSettings)
            {
                String key = t.Key;
                // Each key is normalised by UniqueKeyReplacer and then reduced to its Parameter
                // name, the same form RunCommand uses. If two keys reduce to the same name, Add
                // throws and RunImplement returns UnknownError.
                applicationSettings.LocalIniFileAccessor.UniqueKeyReplacer(ref key);
                var parameter = new Parameter(key);
                outputSetting.Add(parameter.Name, t.Value);
            }
            HealthMonitorView clientsMonitorView = new HealthMonitorView();
            clientsMonitorView.SetHeader(Strings.CalculationTrackerServer_ClientsMonitor);
            clientsMonitorView.SetSettings(outputSetting);
            clientsMonitorView.ShowDialog();
            return ConsoleExitCode.OK;
        }

        /// <summary>
        /// Saves command-line values into the settings file, but only for arguments whose
        /// "Settings"-section key already appears among the restored tracker parameters; other
        /// arguments are ignored.
        /// </summary>
        private ConsoleExitCode PresetCommand(ApplicationSettings applicationSettings)
        {
            ConsoleExitCode errorCode = ConsoleExitCode.OK;
            IDictionary<string, string> restoreSettings = applicationSettings.LocalIniFileAccessor.ReadRestoreSettingFile(Constants.CalculationTracker.CalculationTrackerParameters);
            Dictionary<string, string> outputSetting = new Dictionary<string, string>();

            foreach (var t in applicationSettings.CommandLineArguments)
            {
                Parameter paramName = new Parameter("Settings", t.Key);
                string key = paramName.ToString();
                if (restoreSettings.ContainsKey(key))
                {
                    outputSetting.Add(key, t.Value);
                }
            }

            // When no argument matched, it logs the accepted parameter names, each followed by
            // ";", and returns NoSettingToRestore without writing anything.
            if (outputSetting.Count == 0)
            {
                StringBuilder sb = new StringBuilder(BRARANIX.LabCalc.Environment.Localizaton.Strings.NothingPreset);

                sb.Append(BRARANIX.LabCalc.Environment.Localizaton.Strings.PossibleArguments_);
                foreach (var t in Constants.CalculationTracker.CalculationTrackerParameters)
                {
                    Parameter LimitParameter = new Parameter(t.Key);
                    sb.Append(LimitParameter.Name + ";");
                }
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Info,
                    LogLevel.Debug,
                    sb.ToString());

                return ConsoleExitCode.NoSettingToRestore;
            }

            // "-l" must be non-empty and an integer; otherwise its error code is returned and
            // nothing is saved.
            if (outputSetting.ContainsKey(Constants.Uri.KeyL))
            {
                string strValueL = outputSetting[Constants.Uri.KeyL];
                errorCode = CommandLineHelpers.CheckParamValueEmpty(this, "-l", strValueL);
                if (errorCode != ConsoleExitCode.OK)
                {
                    return errorCode;
                }

                int intValueL;
                errorCode = CommandLineHelpers.TryGetIntValueFromParam(this, "-l", strValueL, out intValueL);
                if (errorCode != ConsoleExitCode.OK)
                {
                    return errorCode;
                }
            }

            // "-port" is only checked for being non-empty here, not parsed as a number.
            if (outputSetting.ContainsKey(Constants.Uri.KeyPort))
            {
                string strValueThreads = outputSetting[Constants.Uri.KeyPort];
                errorCode = CommandLineHelpers.CheckParamValueEmpty(this, "-port", strValueThreads);
                if (errorCode != ConsoleExitCode.OK)
                {
                    return errorCode;
                }
            }

            // The values are logged before UpdateSettingInFile writes them.
            StringBuilder sbOutputSetting = new StringBuilder(Strings.SavePresetValues);
            foreach (var t in outputSetting)
            {
                Parameter parameter = new Parameter(t.Key);
                sbOutputSetting.Append(parameter.Name + ":" + t.Value);
            }
            Core.Instance.Logger.WriteLogMessage(LogMessageType.Info,
                LogLevel.Debug,
                sbOutputSetting.ToString());
            applicationSettings.LocalIniFileAccessor.UpdateSettingInFile(outputSetting);

            return ConsoleExitCode.OK;
        }

        /// <summary>
        /// The effective values are the restored file values updated from the command line. Both
        /// "-l" and "-port" are required, and a missing one returns the required-option code before
        /// the mutex is checked.
        /// </summary>
        private ConsoleExitCode RunCommand(ApplicationSettings applicationSettings)
        {
            ConsoleExitCode errorCode = ConsoleExitCode.OK;
            IDictionary<string, string> restoreSettings = applicationSettings.LocalIniFileAccessor.ReadRestoreSettingFile(Constants.CalculationTracker.CalculationTrackerParameters);

            var cmdParameters = applicationSettings.UpdateValuesFromCommandLineParameters(restoreSettings);

            if (cmdParameters.ContainsKey(Constants.Uri.KeyL))
            {
                string strValueL = cmdParameters[Constants.Uri.KeyL];
                errorCode = CommandLineHelpers.CheckParamValueEmpty(this, "-l", strValueL);
                if (errorCode != ConsoleExitCode.OK)
                {
                    return errorCode;
                }

                int intValueL;
                errorCode = CommandLineHelpers.TryGetIntValueFromParam(this, "-l", strValueL, out intValueL);
                if (errorCode != ConsoleExitCode.OK)
                {
                    return errorCode;
                }
            }
            else
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-l");
            }

            if (cmdParameters.ContainsKey(Constants.Uri.KeyPort))
            {
                string strValueThreads = cmdParameters[Constants.Uri.KeyPort];
                errorCode = CommandLineHelpers.CheckParamValueEmpty(this, "-port", strValueThreads);
                if (errorCode != ConsoleExitCode.OK)
                {
                    return errorCode;
                }
            }
            else
            {
                return CommandLineHelpers.LogAndReturnCodeRequiredOptionIsMissing(this, "-port");
            }

            StringBuilder sb = new StringBuilder(Strings.CalculationTrackerParameters);
            foreach (var t in cmdParameters)
            {
                Parameter param = new Parameter(t.Key);
                sb.Append(param.Name + ":" + t.Value);
            }
            Core.Instance.Logger.WriteLogMessage(LogMessageType.Info, LogLevel.Debug, sb.ToString());

            Core.Instance.Logger.WriteLogMessage(LogMessageType.Info,
                LogLevel.Debug,
                string.Format(Strings.CalculationTrackerStarted, DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss.fff")));

            // The stopwatch spans the mutex check and the whole server session, since RunServer
            // blocks until shutdown.
            Stopwatch stopwatch = Stopwatch.StartNew();
            // With a zero timeout, if the mutex is not available at once, this run reports the
            // conflict and exits instead of waiting.
            if (Mutex.WaitOne(TimeSpan.Zero, true))
            {
                // configSettings holds the file values and currentSettings the effective ones,
                // both keyed by Parameter name after UniqueKeyReplacer, the form MainController
                // reads its "Port" key from.
                Dictionary<string, string> configSettings = new Dictionary<string, string>();
                foreach (var t in restoreSettings)
                {
                    String key = t.Key;
                    applicationSettings.LocalIniFileAccessor.UniqueKeyReplacer(ref key);
                    var parameter = new Parameter(key);
                    configSettings.Add(parameter.Name, t.Value);
                }

                Dictionary<string, string> currentSettings = new Dictionary<string, string>();
                foreach (var t in cmdParameters)
                {
                    String key = t.Key;
                    applicationSettings.LocalIniFileAccessor.UniqueKeyReplacer(ref key);
                    var parameter = new Parameter(key);
                    currentSettings.Add(parameter.Name, t.Value);
                }

                RunServer(configSettings, currentSettings);
            }
            else
            {
                String s = Strings.CalculationTrackerTwoInstancesCannotRun;
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.Debug, s);
                // The error dialog is suppressed by "-silent"; the log entry is written either
                // way.
                if (applicationSettings.CommandLineArguments.ContainsKey("-silent") == false)
                {
                    MessageBox.Show(s, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return ConsoleExitCode.CalculationTrackerTwoInstancesCannotRun;
            }

            Core.Instance.Logger.WriteProfilingMessage(LogLevel.Debug, stopwatch.Elapsed, Strings.CalculationTrackerTime);
            Core.Instance.Logger.WriteLogMessage(LogMessageType.Info,
                LogLevel.Debug,
                string.Format(Strings.CalculationTrackerFinished, DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss.fff")));
            // Still OK here, since every failure above returns early.
            return errorCode;
        }

        /// <summary>
        /// Builds the concrete views and hands them to MainController; the health monitor goes in
        /// the slot the controller treats as the clients monitor. controller.Run blocks until the
        /// message loop exits.
        /// </summary>
        private void RunServer(IDictionary<string, string> configSettings, IDictionary<string, string> currentSettings)
        {
            MainView mainView = new MainView();
            SettingsView configSettingsView = new SettingsView();
            HealthMonitorView healthMonitorView = new HealthMonitorView();
            HelpView helpView = new HelpView();
            AboutView aboutView = new AboutView();
            ConfirmationView shutDownConfirmationView = new ConfirmationView();

            MainController controller = new MainController(configSettings, currentSettings, mainView, configSettingsView,
                healthMonitorView, helpView, aboutView, shutDownConfirmationView);

            controller.Run();
        }
    }

    public class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static public int Main(string[] args)
        {
            // Hooks AssemblyResolve first, with a resolver given a path two directory levels up.
            // The kernel calls sit in the separate MainCore method, so their types are resolved
            // when that method is first compiled, after the handler is in place.
            AssemblyResolver resolver = new AssemblyResolver(System.IO.Path.Combine("..", ".."));
            AppDomain.CurrentDomain.AssemblyResolve += resolver.OnAssemblyResolve;

            // These must run before any window is created.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            int retCode;
            try
            {
                retCode = MainCore(args);
            }
            catch (Exception e)
            {
                // MainCore has its own catch that returns -1, so this path is reached when that
                // catch itself throws, for example while logging.
                retCode = -4;
                // LINQ Contains on the raw array, so "-silent" must appear as its own argument.
                if (args.Contains("-silent") == false)
                {
                    MessageBox.Show("Unknown error occurred" + System.Environment.NewLine + e.Message, "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            return retCode;
        }

        /// <summary>
        /// On any exception from the kernel, it makes a best-effort Core.Initialize so that the
        /// logger below has a Core, ignores any failure of that attempt, and returns -1.
        /// </summary>
        private static int MainCore(string[] args)
        {
            try
            {
                CalculationTrackerKernel kernel = new CalculationTrackerKernel();
                return (int)kernel.Run(args);
            }
            catch (Exception exc)
            {
                try
                {
                    Core.Initialize(new ApplicationSettings(args, true));
                }
                catch
                {
                }

                Core.Instance.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.Debug, exc.ToString());
                return -1;
            }
        }
    }
}
