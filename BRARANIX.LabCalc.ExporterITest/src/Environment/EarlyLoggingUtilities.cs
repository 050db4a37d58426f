/*
 * Builds a logger that works before any instance is configured and formats the command line for
 * it, so startup failures can still be written to a trace file.
 */
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Environment.Utilities;
using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace BRARANIX.LabCalc.Environment
{
    /// <summary>
    /// Early logging utilities
    /// </summary>
    class EarlyLoggingUtilities
    {
        #region methods

        /// <summary>
        /// Initializes the early logging.
        /// </summary>
        /// <returns></returns>
        public static TextLogger InitEarlyLogging()
        {
            // The trace folder for the placeholder instance "NoInstance" is created if needed; if
            // creation fails, the log goes next to the entry executable instead.
            var traceFolderPath = Deployment.GetPathToTraceFolder("NoInstance");

            if (!Directory.Exists(traceFolderPath))
            {
                try
                {
                    Directory.CreateDirectory(traceFolderPath);
                }
                catch
                {
                    traceFolderPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                }
            }

            return new TextLogger(LogLevel.Std, "0", "NoInstance", traceFolderPath, 25);
        }

        /// <summary>
        /// Gets the command line arguments representation.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns></returns>
        public static string GetCommandLineArgumentsRepresentation(string[] args)
        {
            // The count shown is the raw argument count, which can differ from the number of
            // key/value pairs listed after it.
            var sb = new StringBuilder(string.Format("{0} started with {1} parameters:",
                Assembly.GetExecutingAssembly().GetName().Name,
                args.Length));

            foreach (var param in CommandLineHelpers.BreakCommandLine(args, true))
            {
                // Each parsed pair is written on its own line as "key:value;".
                sb.Append(System.Environment.NewLine + param.Key + ":" + param.Value + ";");
            }

            return sb.ToString();
        }

        #endregion
    }
}
