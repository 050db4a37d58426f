using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.IO;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Settings;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Environment.Utilities;

namespace BRARANIX.LabCalc.Environment
{
    /// <summary>
    /// Conrains logic for logging that would be executed before UILauncher or WorkflowKernel
    /// are started, mainly during Program.Main, but could be used in Launcher or Kernel too.
    /// </summary>
    internal class EarlyLoggingUtilities
    {
        /// <summary>
        /// Initializes logging of the applications so it is ready for usage.
        /// Has some logic to provide fallback in case something goes wrong.
        /// Only for prestart use, i.e. before UILauncher or WorkflowKernel
        /// are started, mainly during Program.Main, but could be used in Launcher or Kernel too
        /// </summary>
        /// <returns>Returns a <see cref="TextLogger"/> instance that has been succesfully initialized.</returns>
        public static TextLogger InitEarlyLogging()
        {
            // No instance is known this early, so a fixed "NoInstance" trace folder is used.
            var logFolder = Deployment.GetPathToTraceFolder("NoInstance");

            if (!Directory.Exists(logFolder))
            {
                try
                {
                    // If the folder cannot be created, logging falls back to the folder of the
                    // entry assembly.
                    Directory.CreateDirectory(logFolder);
                }
                catch
                {
                    // NOTE: possible exceptions: UnauthorizedAccessException, IOException
                    // Nothing we can do here if we cannot log inside Exe folder, use current folder for logging

                    logFolder = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                }
            }

            // Initializes only file logging on an early stage, but nothing else
            return new TextLogger(
                LogLevel.Error, 
                "0", 
                "NoInstance", 
                logFolder,
                25);
        }

        /// <summary>
        /// Prepares string representation to be written to trace file at application startup and
        /// is primarily helpful for diagnostics purposes for identifying exact application command parameters following
        /// it's startup. Useful for non-interactive mode.
        /// </summary>
        /// <param name="args">The command line arguments derived from Main entry point.</param>
        /// <returns>Representation of an application Command Line arguments.</returns>
        public static string GetCommandLineArgumentsRepresentation(string[] args)
        {
            // Starts with the assembly name and argument count, then one key:value line per parsed
            // argument.
            StringBuilder stdinfo = new StringBuilder(string.Format("{0} started with {1} parameters:", Assembly.GetExecutingAssembly().GetName().Name, args.Length));
            foreach (KeyValuePair<string, string> kvp in CommandLineHelpers.BreakCommandLine(args, true))
            {
                stdinfo.Append(string.Format("{0}{1}:{2};", System.Environment.NewLine, kvp.Key, kvp.Value));
            }

            return stdinfo.ToString();
        }

    }
}
