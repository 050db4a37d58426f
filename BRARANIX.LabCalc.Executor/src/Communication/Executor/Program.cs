/*
 * Entry point of the executor: Main attaches an AssemblyResolver rooted two levels above the base
 * directory to the AppDomain, then runs ExecutorKernel through MainKernel and returns its
 * ConsoleExitCode as the process exit code. An exception that escapes the kernel is first written
 * to an early trace log by MainKernel and then rethrown to Main, which prints a header and the
 * message and returns -4. In every case Main ends by printing a one-line success or error summary.
 */
namespace BRARANIX.LabCalc.Environment.Communication.Executor
{
    using System;
    using System.Reflection;
    using Logging;

    /// <summary>
    /// Executor utility.
    /// </summary>
    public sealed class Program
    {
        /// <summary>
        /// {0} receives an assembly name and {1} an instance name; Main passes an empty instance
        /// when it reports a failure.
        /// </summary>
        private const string StartUpHeaderFormat =
            "********************************************************************************\r\n" +
            "{0}\r\n" +
            "********************************************************************************\r\n" +
            "*           COPYRIGHT (C) 2021 BY Sample Corp, Inc. – All Rights Reserved      *\r\n" +
            "*                                                                              *\r\n" +
            "*              This program is property of Sample Corp, Inc.                   *\r\n" +
            "********************************************************************************\r\n" +
            "Application is running under instance: {1}\r\n" +
            "********************************************************************************";

        /// <summary>
        /// The executor startup command.
        /// </summary>
        /// <param name="args">The utility arguments</param>
        /// <returns>
        /// 0                       Finished successfully.
        /// <para/> -4              Terminated with exception.
        /// <para/> Otherwise the exit code returned by the executor kernel.
        /// </returns>
        public static int Main(string[] args)
        {
            AssemblyResolver assemblyResolver = new AssemblyResolver(System.IO.Path.Combine("..", ".."));
            // Attached before any kernel code runs, so dependencies it loads are looked up in the
            // probe folders under the deployment root.
            AppDomain.CurrentDomain.AssemblyResolve += assemblyResolver.OnAssemblyResolve;
            Int32 result;
            try
            {
                // Keeping the kernel work in a separate method means the types it uses are
                // resolved when that method is first compiled, after the handler is attached.
                result = MainKernel(args);
            }
            catch (Exception ex)
            {
                Console.WriteLine(
                    string.Format(StartUpHeaderFormat,
                                  Assembly.GetCallingAssembly().GetName(),
                                  string.Empty));
                result = -4;
                Console.WriteLine(ex.Message);
            }

            Console.WriteLine();
            // Any nonzero result, whether a kernel code or -4, prints the error line with that
            // number.
            Console.WriteLine(result == 0
                ? string.Format("{0} finished successfully", "BRARANIX.LabCalc.Executor")
                : string.Format("{0} terminated with error code {1}.", "BRARANIX.LabCalc.Executor", result));
            Console.WriteLine();

            return result;
        }

        /// <summary>
        /// The executor startup command.
        /// </summary>
        /// <param name="args">The command line parameters.</param>
        /// <returns>The exit code returned by the executor kernel.</returns>
        private static int MainKernel(string[] args)
        {
            try
            {
                ExecutorKernel kernel = new ExecutorKernel();
                return (int)kernel.Run(args);
            }
            catch (Exception ex)
            {
                // The early logger is created only on this failure path and disposed before
                // rethrowing; throw; keeps the original stack trace, and Main turns the exception
                // into -4.
                using (TextLogger logger = EarlyLoggingUtilities.InitEarlyLogging())
                {
                    logger.WriteApplicationStartUpHeader();
                    logger.WriteStdInfo(EarlyLoggingUtilities.GetCommandLineArgumentsRepresentation(args));
                    logger.WriteStdException(ex.ToString());
                }

                throw;
            }
        }
    }
}
