namespace BRARANIX.LabCalc.Calculation.Calculator
{
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;

    using BRARANIX.LabCalc.Environment;
    using BRARANIX.LabCalc.Environment.Logging;
    using BRARANIX.LabCalc.Environment.Utilities;

    /// <summary>
    /// This application is a CalculationEngine wrapper.
    /// In case that BRARANIX.LabCalc.API library is used in .NET Core application must 
    /// use this console application with table file table engine name and parameters as arguments.
    /// </summary>
    public class Program
    {
        // Declare the SetConsoleCtrlHandler function as external and receiving a delegate.
        [DllImport("Kernel32", EntryPoint = "SetConsoleCtrlHandler")]
        private static extern bool SetConsoleCtrlHandler(EventHandler handler, bool add);

        /// <summary>
        /// Values match the Win32 console control codes passed to the handler; 3 and 4 are unused
        /// by the system, so they are not listed.
        /// </summary>
        enum CtrlType
        {
            CTRL_C_EVENT = 0,
            CTRL_BREAK_EVENT = 1,
            CTRL_CLOSE_EVENT = 2,
            CTRL_LOGOFF_EVENT = 5,
            CTRL_SHUTDOWN_EVENT = 6
        }

        public static int Main(string[] args)
        {
            // we want to be notified when an assembly needs to be loaded, but cannot be found.
            AssemblyResolver asmResolve = new AssemblyResolver(System.IO.Path.Combine("..", ".."));
            // Subscribed before MainCore runs, so types from embedded or deployed libraries used
            // by Kernel and the logging code can already be resolved.
            AppDomain.CurrentDomain.AssemblyResolve += asmResolve.OnEmbeddedAssemblyResolve;

            int _result;

            try
            {
                // MainCore rethrows after logging, so any startup failure reaches the catch below
                // and becomes exit code -4.
                _result = MainCore(args);
            }
            catch (Exception exc)
            {
                Console.WriteLine($"********************************************************************************" +
                    $"\r\n{Assembly.GetCallingAssembly().GetName()}" +
                    $"\r\n********************************************************************************" +
                    $"\r\n*           COPYRIGHT (C) 2021 BY Fabrikam Lab Inc. – All Rights Reserved      *" +
                    $"\r\n*                                                                              *" +
                    $"\r\n*              This program is property of Fabrikam Lab Inc.                   *" +
                    $"\r\n********************************************************************************" +
                    $"\r\nApplication is running under instance: {string.Empty}" +
                    $"\r\n********************************************************************************");

                // -4 marks a failure that escaped the engine; a zero result is printed as success
                // and any other value as an error code.
                _result = -4;
                Console.WriteLine(exc.Message);
            }

            Console.WriteLine();
            // The same message is printed whether the code came from the engine or from the catch
            // above, so callers should read the exit code rather than the text.
            Console.WriteLine((_result == 0)
                ? $"{"BRARANIX.LabCalc.Calculator"} finished successfully"
                : $"{"BRARANIX.LabCalc.Calculator"} terminated with error code {_result}.");

            Console.WriteLine();
            return _result;
        }

        private static int MainCore(string[] args)
        {
            try
            {
                // Set handler for Ctrl-C and other signals.
                SetConsoleCtrlHandler();

                Kernel kernel = new Kernel();

                return (int)kernel.Run(args);
            }
            catch (Exception exc)
            {
                // The early log is written here because the engine's own logging may not exist yet
                // when Kernel fails during construction or Run.
                using (TextLogger earlyLog = EarlyLoggingUtilities.InitEarlyLogging())
                {
                    earlyLog.WriteApplicationStartUpHeader();
                    earlyLog.WriteStdInfo(EarlyLoggingUtilities.GetCommandLineArgumentsRepresentation(args));
                    earlyLog.WriteStdException(exc.ToString());
                }
                // Rethrow keeps the original exception for Main, which prints only its message;
                // the full text goes to the early log.
                throw;
            }
        }

        private static bool Handler(CtrlType sig)
        {
            // Only a flag is set; the engine must poll RequestAbort to stop. Returning true tells
            // the system the signal was handled, so Ctrl-C does not kill the process at once.
            Core.Instance.RequestAbort = true;

            return true;
        }

        private static void SetConsoleCtrlHandler()
        {
            // Code that allows us to have events triggered when quitting the application.
            _handler += new EventHandler(Handler);
            // The delegate is kept in a static field so the garbage collector cannot collect it
            // while native code still holds the callback.
            SetConsoleCtrlHandler(_handler, true);
        }

        private delegate bool EventHandler(CtrlType sig);
        /// <summary>
        /// Holds the only managed reference to the registered callback for the life of the process.
        /// </summary>
        private static EventHandler _handler;
    }
}
