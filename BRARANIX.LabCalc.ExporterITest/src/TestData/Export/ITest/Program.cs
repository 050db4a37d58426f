using System;

//--------------------------------------
using System.Reflection;

//--------------------------------------
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Logging;

namespace BRARANIX.LabCalc.TestData.Export.ITest
{
    public class Program
    {
        //--------------------------------------
        /// <summary>
        /// Main entry point.
        /// </summary>
        /// <param name="args">String array of command line parameters specified when application launched.</param>
        /// <returns>0 if normally completed; otherwise value indicating error code.</returns>
        public static int Main(string[] args)
        {
            //---------
            // Switch resolver to our
            AssemblyResolver resolver = new AssemblyResolver(System.IO.Path.Combine("..", "..", ".."));
            // The handler must be attached before MainKernel runs, because Kernel and the logging
            // types live in libraries that are only found through this resolver.
            AppDomain.CurrentDomain.AssemblyResolve += resolver.OnAssemblyResolve;

            int returnCode;
            try
            {
                // MainKernel rethrows after logging, so any failure from the export reaches the
                // catch below and becomes code -4.
                returnCode = MainKernel(args);
            }
            catch (Exception e)
            {
                // Show copyright info
                Console.WriteLine(
                $@"********************************************************************************
{Assembly.GetCallingAssembly().GetName()}
********************************************************************************
*           COPYRIGHT (C) 2021 BY Contoso Labs Inc. – All Rights Reserved      *
*                                                                              *
*              This program is property of Contoso Labs Inc.                   *
********************************************************************************
Application is running under instance: {Deployment.CurrentInstanceName}
********************************************************************************");
                // -4 marks an exception that escaped the export; other nonzero codes come from the
                // Run result.
                returnCode = -4;
                Console.WriteLine(e.Message);
            }

            Console.WriteLine();

            // Report termination
            Console.WriteLine(
                (returnCode == 0 ? $"{"BRARANIX.LabCalc.ExporterITest"} finished successfully" : String.Format("{0} terminated with error code {1}.", "BRARANIX.LabCalc.ExporterITest", returnCode)));
            Console.WriteLine();

            return returnCode;
        }

        //--------------------------------------
        /// <summary>
        /// Main entry point for the application logic.
        /// </summary>
        /// <param name="args">String array of command line parameters specified when application launched.</param>
        /// <returns>0 if normally completed; otherwise value indicating error code.</returns>
        private static int MainKernel(string[] args)
        {
            try
            {
                var kernel = new Kernel();

                // The Run result is cast straight to the process exit code, so 0 means success and
                // any other value is reported as an error code.
                return (int)kernel.Run(args);
            }
            catch (Exception e)
            {
                // The logger is disposed right after writing, so the trace entry is flushed even
                // though the exception is rethrown.
                using (var logger = EarlyLoggingUtilities.InitEarlyLogging())
                {
                    logger.WriteApplicationStartUpHeader();
                    // The command line is written before the exception so the failing run can be
                    // repeated from the trace alone.
                    logger.WriteStdInfo(EarlyLoggingUtilities.GetCommandLineArgumentsRepresentation(args));
                    logger.WriteStdException(e.ToString());
                }

                // A bare throw keeps the original stack trace for the outer handler.
                throw;
            }
        }
        // -------------------------------------
    }
}
