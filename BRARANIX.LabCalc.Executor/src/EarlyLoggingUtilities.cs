/*
 * Supports logging for failures that happen before Core and its logger exist: InitEarlyLogging
 * opens a Detailed TextLogger on the NoInstance trace folder, and
 * GetCommandLineArgumentsRepresentation formats the arguments for it to write.
 */
namespace BRARANIX.LabCalc.Environment
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Reflection;
    using Logging;

    /// <summary>
    /// Early logging utilities.
    /// </summary>
    internal class EarlyLoggingUtilities
    {
        /// <summary>
        /// Creates early logging.
        /// </summary>
        public static TextLogger InitEarlyLogging()
        {
            string pathToTrace = Deployment.GetPathToTraceFolder("NoInstance");
            // A missing folder is created; if creation fails, the entry assembly's folder is used
            // instead, while an existing folder is used as is.
            if (!Directory.Exists(pathToTrace))
            {
                try
                {
                    Directory.CreateDirectory(pathToTrace);
                }
                catch
                {
                    pathToTrace = System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                }
            }
            return new TextLogger(LogLevel.Detailed, "0", "NoInstance", pathToTrace, 25);
        }

        public static string GetCommandLineArgumentsRepresentation(string[] args)
        {
            // The header counts the raw arguments, then each key:value pair produced by
            // BreakCommandLine goes on its own line.
            StringBuilder argsMessage = new StringBuilder($"{Assembly.GetExecutingAssembly().GetName().Name} started with {args.Length} parameters:");          
            foreach (KeyValuePair<string, string> param in Utilities.CommandLineHelpers.BreakCommandLine(args, true))
            {
                argsMessage.Append(Environment.NewLine + param.Key + ":" + param.Value + ";");
            }
            return argsMessage.ToString();
        }
    }
}
