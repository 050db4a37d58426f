/*
 * Runs an iTest import and decides the process exit code. ConfigureParams fills in default local
 * ini keys. ImportProcedure builds a cache connection string from the parsed arguments and
 * connects to the cache. It then runs an optional pre-import shell script from the instance's
 * configuration folder, runs the dat file importer and disconnects. Finally it logs the elapsed
 * time and replaces a success exit code when the importer still returned text.
 */
namespace BRARANIX.LabCalc.TestData.Import.ITest
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using BRARANIX.LabCalc.Environment;
    using BRARANIX.LabCalc.Environment.Localizaton;
    using BRARANIX.LabCalc.Environment.Logging;
    using BRARANIX.LabCalc.Environment.Settings;
    using BRARANIX.LabCalc.Environment.Utilities;
    using BRARANIX.LabCalc.ITest.DatFileSupport.Import;

    /// <inheritdoc />
    public class ITestImporterKernel : ImporterKernel
    {
        /// <inheritdoc />
        public override void ConfigureParams(ApplicationSettings applicationSettings)
        {
            foreach (KeyValuePair<string, string> pair in ImporterConstants.ConfiguredParams)
            {
                // A key is written only when its value is null or empty, so existing settings are
                // kept and a second run changes nothing.
                if (string.IsNullOrEmpty(applicationSettings.LocalIniFileAccessor.ReadKey(pair.Key)))
                {
                    applicationSettings.LocalIniFileAccessor.WriteKey(pair.Key, pair.Value);
                }
            }
        }

        /// <inheritdoc />
        protected override string GetImportFolderName => "iTest";

        /// <inheritdoc />
        public override string ImportProcedure(IDictionary<string, string> arguments, out ConsoleExitCode exitCode)
        {
            // These indexer reads throw when a key is absent, so callers must supply them; the
            // optional value read below uses TryGetValue and stays null instead.
            string applicationLanguage = arguments[Constants.Uri.KeySsid];
            string instance = arguments[Constants.Uri.KeyI];
            string connectionString = string.Format(Constants.Cache.ConnectionStringFormat, instance, applicationLanguage);

            string udb = arguments[Constants.Uri.KeyUdb];
            // A whitespace-only value is ignored; a value of X appends " -udb X" to the connection
            // string.
            if (!string.IsNullOrWhiteSpace(udb))
            {
                connectionString = string.Format("{0} {1} {2}", connectionString, "-udb", udb);
            }

            string distCalc;
            arguments.TryGetValue(Constants.Uri.KeyS, out distCalc);

            // Ticks count 100 ns units; the division below turns them into milliseconds before the
            // cast, so 12,345,678 ticks log as 1234.
            long distImportStartTime = DateTime.Now.Ticks;

            DatFileImporter datImporter = new DatFileImporter(arguments);
            Core.Instance.Cache.Connect(connectionString);

            string pathPreAlgorithm = Deployment.GetPathToConfiguratonApplicationFolder(instance, Path.Combine("Importer", "iTest", "PreImportActions.bat"));
            if (File.Exists(pathPreAlgorithm))
            {
                try
                {
                    // Quotes are stripped and one pair is added so the value reaches the script as
                    // a single argument; with no value the script gets none.
                    string param = distCalc != null ? "\"" + distCalc.Replace("\"", string.Empty) + "\"" : string.Empty;
                    var process = System.Diagnostics.Process.Start("sh", "\"" + pathPreAlgorithm + "\" " + param);
                    if (process != null)
                    {
                        Core.Instance.Logger.WriteLogMessage(LogMessageType.ApplicationInformation, LogLevel.InfoDetailed, string.Format(Strings.UtilityStarted_, pathPreAlgorithm, DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss.fff")));
                        // The import waits for the script to end; the script's exit code is only
                        // logged and never stops the import.
                        process.WaitForExit();
                        Core.Instance.Logger.WriteLogMessage(LogMessageType.ApplicationInformation, LogLevel.InfoDetailed, string.Format(Strings.UtilityFinished_, pathPreAlgorithm, DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss.fff"), process.ExitCode));
                    }
                }
                catch (Exception unknowException)
                {
                    // A failure to start or run the script is logged as an error, and the import
                    // still goes ahead.
                    string message = string.Format(Strings.UnknownErrorOccurredGetStackTrace, unknowException.Message, unknowException.StackTrace);
                    Core.Instance.Logger.WriteLogMessage(LogMessageType.ErrorMessage, LogLevel.InfoDetailed, message);
                }
            }

            string results = datImporter.Import(out exitCode);

            Core.Instance.Cache.Disconnect();

            var executionTime = (double)((DateTime.Now.Ticks - distImportStartTime) / 10000);
            Core.Instance.Logger.WriteLogMessage(LogMessageType.ImportExportOut, LogLevel.InfoSummary, string.Format(Strings.ImportTime, executionTime));

            // If the import reported success but still returned messages - set custom exit code.
            if ((int)exitCode == 0 && !string.IsNullOrWhiteSpace(results))
            {
                exitCode = ConsoleExitCode.ErrorIncorrectInput;
            }

            // Only an empty string is skipped, so whitespace-only results are still printed.
            if (results != string.Empty)
            {
                Console.WriteLine(results);
            }

            return results;
        }
    }
}
