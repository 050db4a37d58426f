using System;
using System.Collections.Generic;
using System.IO;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Environment.Settings;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.TestData.Cache;
using BRARANIX.LabCalc.TestData.Import.ASCII;

namespace BRARANIX.LabCalc.TestData.Import.ASCII
{
    /// <summary>
    /// Console application to support ASCII import functionality.
    /// </summary>
    public class ASCIIImporterKernel : ImporterKernel
    {
        /// <summary>
        /// Must be overriden in child classes. Returns import folder name
        /// </summary>
        protected override string GetImportFolderName
        {
            // Folder name the base kernel uses for this importer.
            get
            {
                return "ASCII";
            }
        }

        /// <summary>
        /// Import procedure method. Implement import procedure specific code here and return as a string a console finish result.
        /// </summary>
        /// <param name="arguments"> Input arguments.</param>
        /// <param name="exitCode"> result exit code of import procedure.</param>
        /// <returns> Return result of import in format "FileName . {Message}" that would be logged in console at the end.</returns>
        public override string ImportProcedure(
            IDictionary<string, string> arguments,
            out ConsoleExitCode exitCode)
        {            
            // Every key is read with the indexer, so a missing argument throws
            // KeyNotFoundException.
            string directoryPath = arguments[Constants.Uri.KeyS];
            string testName = arguments[Constants.Uri.KeyN];
            string testCase = arguments[Constants.Uri.KeyTdb];
            string serverSchema = arguments[Constants.Uri.KeySsid];
            string serverName = arguments[Constants.Uri.KeyI];
            string description = arguments[Constants.Uri.KeyM];

            base.OutputToConsole(null);
            exitCode = ConsoleExitCode.Success;

            string[] files;

            // A path naming a file imports just that file; a folder imports its top-level *.csv
            // files only.
            if (File.Exists(directoryPath))
            {
                files = new string[] { directoryPath };
            }
            else if (Directory.Exists(directoryPath))
            {
                files = Directory.GetFiles(directoryPath, ConstantsImport.FileExtension, SearchOption.TopDirectoryOnly);
            }
            else
            {
                // Neither a file nor a folder: return before any cache connection is opened.
                exitCode = ConsoleExitCode.InvalidPath;
                return  string.Format(Strings.FileOrFolderNotFoundForImport_, directoryPath);
            }

            CSVImporter importer = new CSVImporter();

            string con = string.Format(Constants.Cache.ConnectionStringFormat, serverName, serverSchema);
            // The cache stays connected for the whole import and is closed afterwards.
            Core.Instance.Cache.Connect(con);

            // Import returns an empty string even when single files fail; those errors go to the
            // log.
            string error = importer.Import(files, testName);

            // Reached only when Import returns; an exception leaves the cache connected.
            Core.Instance.Cache.Disconnect();

            return error;
        }
    }
}
