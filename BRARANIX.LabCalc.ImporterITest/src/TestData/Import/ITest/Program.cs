namespace BRARANIX.LabCalc.TestData.Import.ITest
{
    using Environment;
    using Environment.Localizaton;
    using global::BRARANIX.LabCalc.Environment.Logging;
    using global::BRARANIX.LabCalc.Environment.Utilities;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The iTest importer application entry point
    /// </summary>               
    internal class Program
    {
        /// <summary>
        /// The logo printed when the application could not start
        /// </summary>
        private const string MosaicLogoFormat =
            "********************************************************************************\r\n" +
            "{0}\r\n" +
            "********************************************************************************\r\n" +
            "*           COPYRIGHT (C) 2021 BY Example Labs, Ltd. – All Rights Reserved     *\r\n" +
            "*                                                                              *\r\n" +
            "*              This program is property of Example Labs, Ltd.                  *\r\n" +
            "********************************************************************************\r\n" +
            "Application is running under instance: {1}\r\n" +
            "********************************************************************************";

        #region Interop
        // Declare the SetConsoleCtrlHandler function
        // as external and receiving a delegate.
        [DllImport("Kernel32")] private static extern bool SetConsoleCtrlHandler(EventHandler handler, bool add);
        private delegate bool EventHandler(CtrlType sig);

        [SuppressMessage(
            "StyleCop.CSharp.DocumentationRules",
            "SA1650:ElementDocumentationMustBeSpelledCorrectly",
            Justification = "Naming is by OS API.")]
        private enum CtrlType
        {
            CTRL_C_EVENT = 0,
            CTRL_BREAK_EVENT = 1,
            CTRL_CLOSE_EVENT = 2,
            CTRL_LOGOFF_EVENT = 5,
            CTRL_SHUTDOWN_EVENT = 6
        }
        #endregion
        private static EventHandler _handler;

        /// <summary>
        /// Main applications entry point
        /// it just redirects to the collaboration environment
        /// where the actual work is started
        /// </summary>
        /// <param name="args">The command line argument</param>
        /// <returns>Process exit code</returns>
        public static int Main(string[] args)
        {
            // The resolver searches three folders up from the application base directory, so the
            // executable must sit three levels below the deployment root.
            var pathSeb = System.IO.Path.Combine("..", "..", "..");
            var assemblyResolver = new AssemblyResolver(pathSeb);
            // The handler is attached before any kernel type is touched, so shared libraries from
            // the deployment folders can be found when MainKernel is first compiled.
            AppDomain.CurrentDomain.AssemblyResolve += assemblyResolver.OnAssemblyResolve;

            // The delegate is kept in a static field so the garbage collector does not collect it
            // while native code still holds the callback.
            _handler += new EventHandler(Handler);
            SetConsoleCtrlHandler(_handler, true);

            int exitCode;

            try
            {
                exitCode = MainKernel(args);
            }
            catch (Exception ex)
            {
                // Since exceptions thrown from the MainKernel()
                // will be already logged into a special log.
                // All we need here is to log the fact
                // that the program haven't even started to its normal execution.
                string mosaicLogo = string.Format(MosaicLogoFormat, Assembly.GetCallingAssembly().GetName(), string.Empty);
                Console.WriteLine(mosaicLogo);
                // Exit code -4 marks a failure before normal execution; the details were already
                // written to the early log by MainKernel.
                exitCode = -4;
                Console.WriteLine(ex.Message);
            }

            Console.WriteLine();
            Console.WriteLine((int)exitCode == 0 ? string.Format("{0} finished successfully", "BRARANIX.LabCalc.ImporterITest") : string.Format("{0} terminated with error code {1}.", "BRARANIX.LabCalc.ImporterITest", (int)exitCode));
            Console.WriteLine();
            return (int)exitCode;
        }

        /// <summary>
        /// Kept as a separate method so the types it uses are resolved only when it is called,
        /// after the assembly resolver has been registered.
        /// </summary>
        private static int MainKernel(string[] args)
        {
            try
            {
                return (int)new ITestImporterKernel().Run(args);
            }
            catch (Exception ex)
            {
                using (var logger = EarlyLoggingUtilities.InitEarlyLogging())
                {
                    logger.WriteApplicationStartUpHeader();
                    logger.WriteStdInfo(EarlyLoggingUtilities.GetCommandLineArgumentsRepresentation(args));
                    logger.WriteStdException(ex.ToString());
                }

                // The exception is rethrown after logging so Main can print the start-up failure
                // banner and set the exit code.
                throw;
            }
        }

        /// <summary>
        /// Writes a notice to the console when the application is being closed
        /// </summary>
        /// <param name="sig">The control type signal sent from Windows OS</param>
        /// <returns>Gets back to OS about whether to allow application close or not</returns>
        private static bool Handler(CtrlType sig)
        {
            // Returning true tells Windows the signal was handled; for close, logoff and shutdown
            // the process is still ended by the system.
            Console.WriteLine(Strings.Cache_ExitingsystemduetoexternalCTRLCorprocesskillorshutdown);

            // Allow kill task services
            return true;
        }
    }
}
