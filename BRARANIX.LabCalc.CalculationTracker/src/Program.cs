/*
 * Starts the tracker. It installs an assembly resolver, then either runs a command-line export and
 * exits, or loads skins, checks licenses and opens MainForm. Main turns any unhandled exception
 * into a message box, a log entry and the UnknownException exit code. WriteExceptionMessageToLog
 * initializes the logging core itself, so logging works even when startup failed early. The value
 * Main returns is the process exit code.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using BRARANIX.LabCalc.Calculation.Tracker.File;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Licensing;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Environment.Settings;
using BRARANIX.LabCalc.Environment.Utilities;
using DevExpress.Skins;
using DevExpress.UserSkins;

namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    public static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            //The calculation tracker application uses references to other assemblies that are NOT part of the installation. 
            //Hency every time when an AssemblyResolve event is triggered, we need to make sure that we are still looking
            //into the local application folder where all LabCalc assemblies are being located and avoid resolving
            //to another indentical, but older version of an assembly below the GAC of the OS.
            AssemblyResolver assemblyResolver = new AssemblyResolver(System.IO.Path.Combine("..", ".."));
            // The resolver is attached before any other work, so that assemblies loaded later,
            // including those the export path uses, go through it.
            AppDomain.CurrentDomain.AssemblyResolve += assemblyResolver.OnAssemblyResolve;
            int iReturnValue = 0;
            try
            {
                // True means the command line was fully handled; its exit code is returned without
                // any UI being started.
                if (ProcessCommandLine(args, out iReturnValue))
                {
                    return iReturnValue;
                }

                iReturnValue = InternalMain();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(@"Unexpected exception occurred. The application will shut down. Please see the log for more details.", @"Fatal Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                WriteExceptionMessageToLog(ex);
                iReturnValue = (int)ConsoleExitCode.UnknownException;
            }
            return iReturnValue;
        }

        /// <summary>
        /// Scans the arguments in order. The first argument that is not the export switch becomes
        /// the calculation file name, and this includes an unrecognized switch with its leading '-'
        /// or '/' removed. For "-export" or "/export", matched case-insensitively, the next
        /// argument is the target: exit code 0 means success, 1 means opening or exporting threw,
        /// and 2 means no argument followed. Example: "calc.trk -export out.xml" opens calc.trk and
        /// exports it to out.xml. The file name must come before the switch, because it is taken
        /// only from earlier arguments.
        /// </summary>
        private static bool ProcessCommandLine(string[] args, out int exitCode)
        {
            string sCalculationFileName = string.Empty;

            exitCode = 0;
            for (int i = 0; i < args.Length; i++)
            {
                string s = args[i].Trim();

                if (s.Length > 0)
                {
                    if (s.Length > 0 && (s[0] == '-' || s[0] == '/'))
                    {
                        s = s.Substring(1);
                        if (string.Compare(s, "export", true) == 0)
                        {
                            i++;
                            if (args.Length > i)
                            {
                                string sExportCalculationFileName = args[i].Trim();
                                try
                                {
                                    TrackerFile trackerFile = null;
                                    // Open reports a failure as a non-empty message; that message
                                    // is turned into an exception so the catch below logs it and
                                    // sets exit code 1.
                                    string sErrorMessage = TrackerFile.Open(sCalculationFileName, out trackerFile);
                                    if (!string.IsNullOrWhiteSpace(sErrorMessage))
                                    {
                                        throw new Exception(sErrorMessage);
                                    }

                                    // The calculator receives no file argument, so the opened file
                                    // is placed in Manager's shared state before the conversion.
                                    Manager.Instance.CurrentlyOpenedTrackerFile = trackerFile;
                                    GenericCalculator calculator = new GenericCalculator();
                                    calculator.ConvertTrackerToTree();
                                    calculator.ExportTree(sExportCalculationFileName);
                                }
                                catch (Exception ex)
                                {
                                    WriteExceptionMessageToLog(ex);
                                    exitCode = 1;
                                }
                            }
                            else
                            {
                                exitCode = 2;
                            }

                            return true;
                        }
                    }
                }

                if (string.IsNullOrEmpty(sCalculationFileName))
                {
                    sCalculationFileName = s;
                }
            }

            return false;
        }

        private static void WriteExceptionMessageToLog(Exception incomingException)
        {
            try
            {
                // A failing Initialize is ignored so that the message below is still written to
                // the log.
                Core.Initialize(new ApplicationSettings(new[] { "-l 3" }, true));
            }
            catch { }

            Core.Instance.Logger.WriteLogMessage(LogMessageType.UnhandledException, LogLevel.Verbose, incomingException.ToString());
        }

        /// <summary>
        /// Skins are registered from the assembly that contains SkinProject1; a failure only shows
        /// the message, and startup continues.
        /// </summary>
        private static void LoadSkin()
        {
            try
            {
                Assembly UserSkins = typeof(SkinProject1).Assembly;
                SkinManager.Default.RegisterAssembly(UserSkins);
                SkinManager.EnableFormSkins();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Strings.ProductNameCalculationTracker, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private static int InternalMain()
        {
            LoadSkin();

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            string sProductWasNotLicensedMessage = string.Empty;
            string returnValue;
            bool HasValidCalculationTrackerLicense;
            bool HasValidOptionalCalcDataTrackerLicense;

            // The application starts if at least one of features 3200 and 3201 is licensed. Each
            // failed check is logged and adds its reason to one combined message, with reasons
            // separated by ", ".
            returnValue = LicenseSupport.VerifyLabCalcLicense(3200, 3200, out HasValidCalculationTrackerLicense);
            if (!string.IsNullOrEmpty(returnValue))
            {
                returnValue = string.Format(Strings.CouldNotVerifyLicenseKeyForFeature0Of1Reason2, 3200, @"BRARANIX.LabCalc.CalculationTracker", returnValue);
                Core.Instance.Logger.WriteLogMessage(LogMessageType.LicenseVerification, LogLevel.Verbose, returnValue);
                sProductWasNotLicensedMessage += returnValue;
            }

            returnValue = LicenseSupport.VerifyLabCalcLicense(3201, 3201, out HasValidOptionalCalcDataTrackerLicense);
            if (!string.IsNullOrEmpty(returnValue))
            {
                returnValue = string.Format(Strings.CouldNotVerifyLicenseKeyForFeature0Of1Reason2, 3201, @"BRARANIX.LabCalc.CalculationTracker", returnValue);
                Core.Instance.Logger.WriteLogMessage(LogMessageType.LicenseVerification, LogLevel.Verbose, returnValue);
                sProductWasNotLicensedMessage += string.IsNullOrEmpty(sProductWasNotLicensedMessage) ? returnValue : ", " + returnValue;
            }

            // When neither feature is licensed, the collected reasons are shown, or a generic text
            // if no check returned a reason, and -205 is returned without opening the main window.
            if (!HasValidOptionalCalcDataTrackerLicense && !HasValidCalculationTrackerLicense)
            {
                if (!string.IsNullOrEmpty(sProductWasNotLicensedMessage))
                {
                    MessageBox.Show(sProductWasNotLicensedMessage, Strings.LicenseValidation, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return -205;
                }
                returnValue = string.Format(Strings.CannotStartAppBecauseNoReqLicenseFound, @"BRARANIX.LabCalc.CalculationTracker", @"3200, 3201");
                Core.Instance.Logger.WriteLogMessage(LogMessageType.LicenseVerification, LogLevel.Verbose, returnValue);
                MessageBox.Show(returnValue, Strings.LicenseValidation, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return -205;
            }


            // Blocks until the main form closes, after which the exit code is 0.
            Application.Run(new MainForm());

            return 0;
        }
    }
}
