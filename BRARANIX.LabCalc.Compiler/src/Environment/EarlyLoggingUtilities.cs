using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Environment.Utilities;
using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace BRARANIX.LabCalc.Environment
{
    class EarlyLoggingUtilities
    {
        public static TextLogger InitEarlyLogging()
        {
            // No instance is known this early, so the fixed name "NoInstance" is used for the
            // trace folder.
            string traceFolder = Deployment.GetPathToTraceFolder("NoInstance");
            if (!Directory.Exists(traceFolder))
            {
                try
                {
                    Directory.CreateDirectory(traceFolder);
                }
                catch
                {
                    //this is critical only when we are writing helper log file, so fallback to standard init logging below.
                    traceFolder = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                }
            }

            // Fixed settings keep this logger usable even when configuration cannot be loaded.
            return new TextLogger(LogLevel.Error, "0", "NoInstance", traceFolder, 25); //Uses generic parameter values, no config file settings are loaded.
        }

        public static string GetCommandLineArgumentsRepresentation(string[] args)
        {
            StringBuilder info = new StringBuilder($"{Assembly.GetExecutingAssembly().GetName().Name} started with {args.Length} parameters:");
            // Arguments are reported as the key and value pairs produced by BreakCommandLine, each
            // on its own line.
            foreach (var cmdLineElement in CommandLineHelpers.BreakCommandLine(args, true))
            {
                info.Append(System.Environment.NewLine + cmdLineElement.Key + ":" + cmdLineElement.Value + ";");
            }
            return info.ToString();
        }
    }
}
