/*
 * Builds a text logger that needs no instance configuration, plus a one-string summary of the
 * command-line arguments to write into it. Program.MainCore uses both in its catch block when
 * startup fails, before rethrowing.
 */
namespace BRARANIX.LabCalc.Environment
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Collections.Generic;

    using Logging;
    using Utilities;

    /// <summary>
    /// This is utility class for initialization of early logging.
    /// </summary>
    internal class EarlyLoggingUtilities
    {
        public static TextLogger InitEarlyLogging()
        {
            string pathToTraceFolder = Deployment.GetPathToTraceFolder("NoInstance");

            if (!Directory.Exists(pathToTraceFolder))
            {
                try
                {
                    Directory.CreateDirectory(pathToTraceFolder);
                }
                catch
                {
                    // If the trace folder cannot be created, the log goes to the folder holding
                    // the entry assembly instead, so logging can still go ahead.
                    pathToTraceFolder = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                }
            }

            return new TextLogger(
                    Logging.LogLevel.Detailed,
                    "0",
                    "NoInstance",
                    pathToTraceFolder,
                    25);
        }

        public static string GetCommandLineArgumentsRepresentation(string[] args)
        {
            // For two arguments, the text starts with a header ending "started with 2
            // parameters:". It is followed by one "key:value;" line for each pair that
            // BreakCommandLine returns.
            StringBuilder stringBuilder = new StringBuilder(
                                $"{Assembly.GetExecutingAssembly().GetName().Name} started with {args.Length} parameters:");

            foreach (KeyValuePair<string, string> param in CommandLineHelpers.BreakCommandLine(args, true))
            {
                stringBuilder.Append(System.Environment.NewLine + param.Key + ":" + param.Value + ";");
            }

            return stringBuilder.ToString();
        }
    }
}
