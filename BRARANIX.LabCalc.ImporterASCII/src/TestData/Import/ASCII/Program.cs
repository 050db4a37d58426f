/*
 * Console entry point for the ASCII importer. Main first hooks an AssemblyResolver so dependencies
 * can be found under a deployment root three levels up, then installs a console control handler.
 * It then runs ASCIIImporterKernel through MainKernel. On failure, MainKernel writes an early text
 * log and rethrows, and Main turns the exception into a banner, the message and the GeneralError
 * exit code. A result line is printed in every case.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Settings;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.Environment.Logging;

namespace BRARANIX.LabCalc.TestData.Import.ASCII
{
    public sealed class Program
    {
        /// <summary>
        /// These values match the Win32 console control event codes passed to the handler.
        /// </summary>
        enum CtrlType
        {
            CTRL_C_EVENT = 0,
            CTRL_BREAK_EVENT = 1,
            CTRL_CLOSE_EVENT = 2,
            CTRL_LOGOFF_EVENT = 5,
            CTRL_SHUTDOWN_EVENT = 6
        }
        delegate bool EventHandler(CtrlType sig);
        /// <summary>
        /// Kept in a static field so the delegate stays reachable while native code holds it;
        /// otherwise it could be garbage-collected and the callback would fail.
        /// </summary>
        static EventHandler _handler;
        /// <summary>
        /// P/Invoke to SetConsoleCtrlHandler
        /// </summary>
        [DllImport("Kernel32")]
        private static extern bool SetConsoleCtrlHandler(EventHandler handler, bool add);

        /// <summary>
        /// Main entry point for program.
        /// </summary>
        /// <param name="args">Initial application parameters</param>
        /// <returns>Porcess exit code.</returns>
        public static int Main(string[] args)
        {
            AssemblyResolver resolver = new AssemblyResolver(System.IO.Path.Combine("..", "..", ".."));
            // Hooked before any kernel type is used, so assemblies not found in the base directory
            // are searched for in the resolver's paths.
            AppDomain.CurrentDomain.AssemblyResolve += resolver.OnAssemblyResolve;

            _handler += new EventHandler(Handler);
            SetConsoleCtrlHandler(_handler, true);

            int exitCode;

            try
            {
                exitCode = MainKernel(args);
            }
            catch(Exception ex)
            {
                Console.WriteLine("********************************************************************************\r\n"
                                  + Assembly.GetCallingAssembly().GetName()
                                  + "\r\n********************************************************************************\r\n"
                                  + "*           COPYRIGHT (C) 2021 BY Contoso Systems – All Rights Reserved        *\r\n"
                                  + "*                                                                              *\r\n"
                                  + "*              This program is property of Contoso Systems                     *\r\n"
                                  + "********************************************************************************\r\n"
                                  + string.Format("Application is running under instance: {0}", "")
                                  + "\r\n"
                                  + "********************************************************************************");
                exitCode = (int)ConsoleExitCode.GeneralError;
                Console.WriteLine(ex.Message);
            }

            Console.WriteLine();
            // Success prints the finished message; any other code is printed in the termination
            // message.
            Console.WriteLine((exitCode == (int)ConsoleExitCode.Success) ? string.Format("{0} finished successfully", "BRARANIX.LabCalc.ImporterASCII") : string.Format("{0} terminated with error code {1}.", "BRARANIX.LabCalc.ImporterASCII", exitCode));
            Console.WriteLine();
            return exitCode;
        }

        static int MainKernel(string[] args)
        {
            try
            {
                ASCIIImporterKernel kernel = new ASCIIImporterKernel();
                // The kernel's exit code enum becomes the process exit code.
                return (int)kernel.Run(args);
            }
            catch (Exception ex)
            {
                // Writes the header, the command line and the exception to a file log even when
                // normal logging was never set up. It then rethrows so that Main still reports the
                // failure.
                using (TextLogger logger = EarlyLoggingUtilities.InitEarlyLogging())
                {
                    logger.WriteApplicationStartUpHeader();
                    logger.WriteStdInfo(EarlyLoggingUtilities.GetCommandLineArgumentsRepresentation(args));
                    logger.WriteStdException(ex.ToString());
                }
                throw;
            }
        }

        /// <summary>
        /// Hanler for console close exit.
        /// </summary>
        static bool Handler(CtrlType sig)
        {
            Console.WriteLine(Strings.Cache_ExitingsystemduetoexternalCTRLCorprocesskillorshutdown);
            // Returning true marks the signal as handled, so Ctrl+C does not end the process
            // through the default handler. Close, logoff and shutdown events still terminate the
            // process after the handler returns.
            return true;
        }
    }
}
