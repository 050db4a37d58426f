namespace BRARANIX.LabCalc.Environment
{
    using System.IO;
    using System.Reflection;
    using System.Text;
    using Localizaton;
    using Logging;
    using Settings;
    using Utilities;

    /// <summary>
    /// Contains a set of methods hel to log early pre-launch stage
    /// </summary>
    internal class EarlyLoggingUtilities
    {
        /// <summary>
        /// Initialize an early logging facility
        /// </summary>
        /// <returns>The initlialized text logger</returns>
        public static TextLogger InitEarlyLogging()
        {
            // Early logging runs before the instance is known, so it uses the fixed NoInstance
            // trace folder.
            var traceLogFolder = Deployment.GetPathToTraceFolder("NoInstance");

            if (!Directory.Exists(traceLogFolder))
            {
                try
                {
                    Directory.CreateDirectory(traceLogFolder);
                }
                catch
                {
                    // should no instance folder be not accessible by some reason,
                    // early logging should be redirected to place where importer application started
                    traceLogFolder = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                }
            }

            // Early logs always use the detailed level so the whole start-up failure is recorded.
            return new TextLogger(LogLevel.InfoDetailed, "0", "NoInstance", traceLogFolder, 25);
        }

        /// <summary>
        /// Gets the command line arguments representation in browsable form
        /// </summary>
        /// <param name="args">Arguments array</param>
        /// <returns>Returns the string representation of launch parameter array</returns>
        public static string GetCommandLineArgumentsRepresentation(string[] args)
        {
            // The count is the raw argument count, which can differ from the number of key and
            // value pairs listed below.
            var log = new StringBuilder(string.Format("{0} started with {1} parameters:", Assembly.GetExecutingAssembly().GetName().Name, args.Length));
            foreach (var pair in CommandLineHelpers.BreakCommandLine(args, true))
            {
                // One line per parsed argument, in the form key:value; so it is easy to read in
                // the log.
                log.Append(System.Environment.NewLine + pair.Key + ":" + pair.Value + ";");
            }

            return log.ToString();
        }
    }
}
