/*
 * Entry point of the compiler console program: it attaches a folder-based assembly resolver,
 * checks that at least one of two feature licenses is valid, then runs Kernel.Run on a background
 * task while the main thread polls the console so Escape can abort it. The exit code comes from
 * the kernel's result, or from fixed negative codes for a missing license (-205), a user abort
 * (-5) or any exception that reaches Main (-4). Kernel exceptions are first written to an early
 * text log in MainKernel and then rethrown to Main, which prints a banner and the message.
 */
using System;
using System.Reflection;

using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Licensing;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Environment.Utilities;
using System.Threading.Tasks;
using System.Threading;

namespace BRARANIX.LabCalc.Calculation.Compiler
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Probe folders are resolved two levels above the application base directory, combined
            // with each entry of AssemblyResolver.PathsToAssemblies.
            AssemblyResolver customResolver = new AssemblyResolver(System.IO.Path.Combine("..", ".."));
            // Attached before MainKernel is first called; since that method is compiled only on
            // its first call, the assemblies its types come from can already be found through this
            // handler.
            AppDomain.CurrentDomain.AssemblyResolve += customResolver.OnAssemblyResolve;
   

            int exitCode;
            try
            {
                 exitCode = MainKernel(args);
            }
            catch(Exception e)
            {
                // The banner and message are printed only on this failure path; the full exception
                // text has already gone to the early log written in MainKernel.
                Console.WriteLine($"********************************************************************************\r\n{Assembly.GetCallingAssembly().GetName()}\r\n********************************************************************************\r\n*     COPYRIGHT (C) 2021 BY Contoso Instruments Inc. – All Rights Reserved     *\r\n*                                                                              *\r\n*             This program is property of Contoso Instruments Inc.             *\r\n********************************************************************************\r\nApplication is running under instance: \r\n********************************************************************************");

                exitCode = -4;
                Console.WriteLine(e.Message);
            }


            Console.WriteLine();
            Console.WriteLine(
                exitCode == 0
                    ? "BRARANIX.LabCalc.Compiler finished successfully"
                    : $"BRARANIX.LabCalc.Compiler terminated with error code {exitCode}.");

            Console.WriteLine();
            return exitCode;
        }

        private static int MainKernel(string[] args)
        {
            Kernel kernel;
            bool licenseOk;
            string licenseError = string.Empty;

            string tmpMessage;
            // Both checks always run, even if the first succeeds, so each failure is logged; the
            // out flag, not the returned message, decides whether the feature is usable.
            tmpMessage = LicenseSupport.VerifyLabCalcLicense(3200, 3200, out licenseOk);
            if (!string.IsNullOrEmpty(tmpMessage))
            {
                tmpMessage = string.Format(Strings.CouldNotVerifyLicenseKeyForFeature0Of1Reason2, 3200, "BRARANIX.LabCalc.Compiler", tmpMessage);
                Core.Instance.Logger.WriteLogMessage(LogMessageType.StdError, LogLevel.Error, tmpMessage);
                licenseError += tmpMessage;
            }

            bool tokenizerLicenseOk;
            tmpMessage = LicenseSupport.VerifyLabCalcLicense(3201, 3201, out tokenizerLicenseOk);
            if (!string.IsNullOrEmpty(tmpMessage))
            {
                tmpMessage = string.Format(Strings.CouldNotVerifyLicenseKeyForFeature0Of1Reason2, 3201, "BRARANIX.LabCalc.Compiler", tmpMessage);
                Core.Instance.Logger.WriteLogMessage(LogMessageType.StdError, LogLevel.Error, tmpMessage);
                // Messages are joined with a comma and line break, e.g. two failures give "msgA,
                // \r\nmsgB".
                licenseError += string.IsNullOrEmpty(licenseError) ? tmpMessage : ", \r\n" + tmpMessage;
            }

            // Starting needs only one of the two licenses; the -205 return happens only when both
            // flags are false.
            if (!tokenizerLicenseOk && !licenseOk)
            {
                // If the checks produced error text, that text is shown instead of the generic
                // no-license message.
                if (!string.IsNullOrEmpty(licenseError))
                {
                    Console.WriteLine(licenseError);
                    return -205;
                }
                tmpMessage = string.Format(Strings.CannotStartAppBecauseNoReqLicenseFound, "BRARANIX.LabCalc.Compiler", "3200, 3201");
                Core.Instance.Logger.WriteLogMessage(LogMessageType.StdError, LogLevel.Error, tmpMessage);
                Console.WriteLine(tmpMessage);
                return -205;
            }


            try
            {
                kernel = new Kernel();
               
                Task<ConsoleExitCode> task = Task.Factory.StartNew(() => kernel.Run(args));
                // Statuses up to Running (Created, WaitingForActivation, WaitingToRun, Running)
                // mean the task is unfinished; completion, cancellation or a fault ends the loop.
                while (task.Status <= TaskStatus.Running)
                {
                    try
                    {
                        if (Console.KeyAvailable)
                        {
                            var key = Console.ReadKey();
                            if (key.Key == ConsoleKey.Escape)
                            {
                                // The shared RequestAbort flag is the only signal sent to the
                                // running kernel; this method returns -5 without waiting for the
                                // task.
                                Core.Instance.RequestAbort = true;

                                tmpMessage = Strings.ExecutionCancellation;
                                Console.WriteLine(tmpMessage);
                                Core.Instance.Logger.WriteLogMessage(LogMessageType.StdError, LogLevel.Error, tmpMessage);
                                return -5;
                            }
                        }
                    }
                    catch { }
                    Thread.Sleep(100);
                }

                // Rethrowing the AggregateException sends a kernel fault through the logging catch
                // below and then to Main's -4 path.
                if(task.Status == TaskStatus.Faulted && task.Exception != null)
                {
                    throw task.Exception;
                }

                // A canceled task also makes Result throw, which takes the same logging path.
                return (int)task.Result;
            }
            catch (Exception e)
            {
                // The early logger writes a startup header, the command-line arguments and the
                // full exception text, and is disposed before the exception is rethrown.
                using (TextLogger logger = EarlyLoggingUtilities.InitEarlyLogging())
                {
                    logger.WriteApplicationStartUpHeader();
                    logger.WriteStdInfo(EarlyLoggingUtilities.GetCommandLineArgumentsRepresentation(args));
                    logger.WriteStdException(e.ToString());
                }

                throw;
            }
        }
    }
}
