using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Reflection;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Settings;

namespace BRARANIX.LabCalc.Environment
{
    /// <summary>
    /// Static path helpers for the LabCalc layout. Every path is derived from the root found by
    /// DeterminePaths, which splits the executable folder at the first "\Binary\" segment.
    /// </summary>
    public static class Deployment
    {
        /// <summary>
        /// Accepts a name made of word characters, commas, whitespace or hyphens, followed by
        /// exactly a three-letter extension, so "Set 1.xml" passes and "Set.json" does not.
        /// </summary>
        public const string FileNameValidationExpression = "^[\\w,\\s-]+\\.[A-Za-z]{3}$";
        public const string InstanceNameValidationExpression = "^[\\w,\\s-]+$";

        public const string LabCalcFolderName = "LabCalc";
        public const string DataFolderName = "Data";
        public const string BinaryFolderName = "Binary";
        public const string TraceFolderName = "Trace";
        public const string SharedFolderName = "Shared";
        public const string PatchesFolderName = "Patches";
        public const string StandardFolderName = "Standard";
        public const string CustomFolderName = "Custom";
        public const string ConfigurationFolderName = "Configuration";
        public const string CalculationLibraryFolderName = "CalculationLibrary";
        public const string CustomMathFolderName = "CustomMath";
        public const string NativeMathFolderName = "NativeMath";
        public const string XMLFolderName = "XML";
        public const string AssemblyLibraryExtension = ".dll";
        public const string CalcSetDefinitionFileExtension = ".xml";
        public const string GeneratedTestDataFileExtension = ".dat";
        public const string VBSourceFileExtension = ".vb";
        public const string TempFileExtension = ".tmp";
        public const string SourceFolderName = "Source";

        /// <summary>
        /// Formatted with an assembly name, so "BRARANIX.LabCalc.Cache" becomes
        /// "BRARANIX.LabCalc.Cache.Config.ini"... in fact "BRARANIX.LabCalc.CacheConfig.ini",
        /// because the template adds no dot.
        /// </summary>
        public const string ConfigFileNameTemplate = "{0}Config.ini";
        public const string SharedPrefixConfigFileName = "BRARANIX.LabCalc.Environment";
        /// <summary>
        /// The location templates begin with a directory separator and are appended straight to
        /// PathToRootFolderLabCalc, which carries no trailing separator.
        /// </summary>
        public static readonly string ApplicationInstanceFolder = Path.DirectorySeparatorChar + Path.Combine(DataFolderName, "{0}");
        public const string CalculationSetsFolderName = "CalculationSets";
        public static readonly string LocationCalculationSetDefinitionFile = Path.DirectorySeparatorChar + Path.Combine(DataFolderName, "{0}", CalculationSetsFolderName, "{1}", XMLFolderName);
        public static readonly string LocationImportFolder = Path.DirectorySeparatorChar + Path.Combine(DataFolderName, "{0}", "Import", "{1}");
        public static readonly string LocationExportFolder = Path.DirectorySeparatorChar + Path.Combine(DataFolderName, "{0}", "Export", "{1}");

        public const string ImporterTypeiTest = "iTest";
        public const string ExporterTypeiTest = "iTest";

        public static readonly string LocationCalcSetBinaryFolder = Path.DirectorySeparatorChar + Path.Combine(DataFolderName, "{0}", CalculationSetsFolderName, "{1}", BinaryFolderName);
        public static readonly string LocationCalcSetSourcesFolder = Path.DirectorySeparatorChar + Path.Combine(DataFolderName, "{0}", CalculationSetsFolderName, "{1}", SourceFolderName);
        public static readonly string LocationCalculationResultsFolder = Path.DirectorySeparatorChar + Path.Combine(DataFolderName, "{0}", "CalculationResults");
        public static readonly string LocationCalculationSetsFolder = Path.DirectorySeparatorChar + Path.Combine(DataFolderName, "{0}", CalculationSetsFolderName);
        public static readonly string LocationCalculationLibraryFolder = Path.DirectorySeparatorChar + Path.Combine(DataFolderName, "{0}", CalculationLibraryFolderName);
        public static readonly string LocationTrackerLogFolder = Path.DirectorySeparatorChar + Path.Combine(DataFolderName, "{0}", "CalculationResults", "{1}", "TrackerLog");
		
		public const string TestData = "TestData";
        public const string StructureDat = "Structure.dat";

        /// <summary>
        ///     Holds the Names of the assemblies to lookup the relative paths in LabCalcAssemblyPaths.
        /// </summary>
        public static class AssemblyName
        {
            public const string Main = "BRARANIX.LabCalc";
            public const string Cache = "BRARANIX.LabCalc.Cache";
            public const string CalculationCompiler = "BRARANIX.LabCalc.Calculation.Compiler";
            public const string CalculationExecutor = "BRARANIX.LabCalc.Executor";
            public const string Compiler = "BRARANIX.LabCalc.Compiler";
            public const string TrackerServer = "BRARANIX.LabCalc.Calculation.TrackerServer";
            public const string LaunchPad = "BRARANIX.LabCalc.LaunchPad";
            public const string CalculationTrackerFile = "BRARANIX.LabCalc.Calculation.Tracker.File";
            public const string CalculationTrackerClient = "BRARANIX.LabCalc.Calculation.Tracker.TCPClient";
            public const string Calculator = "BRARANIX.LabCalc.Calculator";
            public const string EnvironmentCommunicationExecutor = "BRARANIX.LabCalc.Environment.Communication.Executor";
            public const string EnvironmentLogging = "BRARANIX.LabCalc.Environment.Logging";
            public const string EquationLibrary = "BRARANIX.LabCalc.Equation.Library";
            public const string EquationLibraryStorageXML = "BRARANIX.LabCalc.Equation.Library.StorageXML";
            public const string EquationMathNative = "BRARANIX.LabCalc.Equation.Math.Native";
            public const string EquationMathCustom = "BRARANIX.LabCalc.Equation.Math.Custom";
            public const string Irony = "Irony";
            public const string TestDataTransformationUnitProviderDummy = "BRARANIX.LabCalc.TestData.Transformation.UnitProviderDummy";
            public const string TestDataTransformationUnitProviderITest = "BRARANIX.LabCalc.TestData.Transformation.UnitProviderITest";
            public const string TestDataTransformationUnitProviderTest = "BRARANIX.LabCalc.TestData.Transformation.UnitProviderTest";
            public const string EquationLibraryEditor = "BRARANIX.LabCalc.EquationLibraryEditor";
            public const string ExporterITest = "BRARANIX.LabCalc.ExporterITest";
            public const string ImporterITest = "BRARANIX.LabCalc.ImporterITest";
            public const string ImporterASCII = "BRARANIX.LabCalc.ImporterASCII";
            public const string ExporterASCII = "BRARANIX.LabCalc.ExporterASCII";
            public const string TerminationProxy = "BRARANIX.LabCalc.TerminationProxy";
            public const string CalculationTracker = "BRARANIX.LabCalc.CalculationTracker";

        }
        /// <summary>
        ///     Defines where which executables should read and store their configuration data based on their
        ///     relative path of the executed assembly in LabCalc/Binary.
        /// </summary>
        public static readonly IDictionary<string, IDictionary<string, string>> AssemblyConfigurationMapping = new Dictionary<string, IDictionary<string, string>>
		{
            {"BRARANIX.LabCalc.Cache", Constants.CacheCLI.CacheParameters},
            {"BRARANIX.LabCalc.Executor", Constants.Executor.ExecuteParameters},
            {"BRARANIX.LabCalc.Calculation.TrackerServer", Constants.CalculationTracker.CalculationTrackerParameters},
            {"BRARANIX.LabCalc.Calculator", Constants.Calculator.CalculateParameters},
            {"BRARANIX.LabCalc.Compiler", Constants.Compiler.CompileParameters},
            {"BRARANIX.LabCalc.ExporterITest", Constants.Exporter.ExportParameters},
            {"BRARANIX.LabCalc.ImporterITest", Constants.Importer.ImportParameters},
            {"BRARANIX.LabCalc.ImporterASCII", Constants.Importer.ImportParameters},
            {"BRARANIX.LabCalc.ExporterASCII", Constants.Exporter.ExportParameters},
        };

		 /// <summary>
        ///     Defines where the executables and modules are located relative to LabCalc/Binary.
        /// </summary>
        public static readonly IDictionary<string, string> LabCalcAssemblyPaths = new Dictionary<string,string> 
		{
            { "BRARANIX.LabCalc", "Shared" + Path.DirectorySeparatorChar }, 
            { "BRARANIX.LabCalc.Cache", "Cache" + Path.DirectorySeparatorChar }, 
            { "BRARANIX.LabCalc.Calculation.Compiler", "Compiler" + Path.DirectorySeparatorChar }, 
            { "BRARANIX.LabCalc.Calculation.Tracker.TCPClient", "Shared" + Path.DirectorySeparatorChar }, 
            { "BRARANIX.LabCalc.Calculation.Tracker.File", "Shared" + Path.DirectorySeparatorChar }, 
            { "BRARANIX.LabCalc.Calculator", "Calculator" + Path.DirectorySeparatorChar }, 
            { "BRARANIX.LabCalc.Environment.Communication.Executor", "CalculationExecutor" + Path.DirectorySeparatorChar }, 
            { "BRARANIX.LabCalc.Environment.Logging", "Shared" + Path.DirectorySeparatorChar }, 
            { "BRARANIX.LabCalc.Equation.Library", "Shared" + Path.DirectorySeparatorChar }, 
            { "BRARANIX.LabCalc.Equation.Library.StorageXML", "Shared" + Path.DirectorySeparatorChar }, 
            { "BRARANIX.LabCalc.Equation.Math.Native", Path.Combine("Shared", "NativeMath") + Path.DirectorySeparatorChar }, 
            { "Irony", "Shared" + Path.DirectorySeparatorChar }, 
            { "BRARANIX.LabCalc.TestData.Transformation.UnitProviderDummy", "Shared" + Path.DirectorySeparatorChar }, 
            { "BRARANIX.LabCalc.TestData.Transformation.UnitProviderITest", "Shared" + Path.DirectorySeparatorChar }, 
            { "BRARANIX.LabCalc.TestData.Transformation.UnitProviderTest", "Shared" + Path.DirectorySeparatorChar },
			{ "BRARANIX.LabCalc.Compiler", "Compiler" + Path.DirectorySeparatorChar },
            { "BRARANIX.LabCalc.Executor", "CalculationExecutor" + Path.DirectorySeparatorChar },
            { "BRARANIX.LabCalc.CalculationTracker", "CalculationTracker" + Path.DirectorySeparatorChar },
            { "BRARANIX.LabCalc.LaunchPad", "LaunchPad" + Path.DirectorySeparatorChar },
            { "BRARANIX.LabCalc.EquationLibraryEditor", "EquationLibraryEditor" + Path.DirectorySeparatorChar },
            { "BRARANIX.LabCalc.ExporterITest", Path.Combine("Exporter", "ITest") + Path.DirectorySeparatorChar},
            { "BRARANIX.LabCalc.ImporterITest", Path.Combine("Importer", "iTest") + Path.DirectorySeparatorChar},
            { "BRARANIX.LabCalc.ImporterASCII", Path.Combine("Importer", "ASCII") + Path.DirectorySeparatorChar},
            { "BRARANIX.LabCalc.ExporterASCII", Path.Combine("Exporter", "ASCII") + Path.DirectorySeparatorChar},
            { "BRARANIX.LabCalc.Calculation.TrackerServer", "CalculationTrackerServer" + Path.DirectorySeparatorChar }
        };

        /// <summary>
        /// Set only by DeterminePaths. The getters below re-run DeterminePaths while this is null
        /// or blank.
        /// </summary>
        private static string _pathToRootFolderLabCalc;

        /// <summary>
        /// Relative folder path from LabCalc/Binary ex: "Executor\" for the CalculationExecutor.exe
        /// </summary>
        private static string _relativePathFromBinaryFolder;

        ///<summary>
        /// Gets the Assembly where entry point of the Assembly that is being debugged.
        ///</summary>
        ///<remarks>
        /// There are restricions with the usage of this scenario, where the Entry Assembly is a well known
        /// assembly which are defined iun the Deployment class.
        /// If this artefact is not here the value will be null.
        /// </remarks>
        internal static string EntryAssemblyName
        {
            get { return _entryAssemblyName; }
            // Setting this recomputes every cached path at once. The name must be a key of
            // LabCalcAssemblyPaths, or DeterminePaths throws.
            set { _entryAssemblyName = value; DeterminePaths(); }
        }

        /// <summary>
        /// Gets the assembly name of the executed application (Entry Assmebly).
        /// </summary>
        private static string _exeAssemblyName;
        private static string _folderPathToExecutedAssembly;
        private static string _entryAssemblyName;

        /// <summary>
        /// Gets the root path where the LabCalc deployment is located.
        /// </summary>
        public static string PathToRootFolderLabCalc
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_pathToRootFolderLabCalc))
                {
                    DeterminePaths();
                }
                return _pathToRootFolderLabCalc;
            }
        }

        /// <summary>
        /// Gets the relative path to the executed assembly from the LabCalc\Binary through the ExecutedPath.
        /// </summary>
        public static string RelativePathToExeFromBinaryFolder
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_relativePathFromBinaryFolder))
                {
                    DeterminePaths();
                }
                return _relativePathFromBinaryFolder;
            }
        }

        public static string ExeAssemblyName
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_exeAssemblyName))
                {
                    DeterminePaths();
                }
                return _exeAssemblyName;
            }
        }

        /// <summary>
        /// This method should only be called once to set the paths first time the Deployment class is used.
        /// </summary>
        private static void DeterminePaths()
        {
            // Three sources for the executable folder: the real entry assembly, a test host
            // without one (CurrentDirectory two levels up plus "Binary"), or an explicitly set
            // EntryAssemblyName resolved through LabCalcAssemblyPaths.
            if (string.IsNullOrWhiteSpace(EntryAssemblyName))
            {
                var assembly = Assembly.GetEntryAssembly();
                if (assembly == null)
                {
                    // Entry Assembly is null, we are a test and neither LabCalc folder is standard.
                    _folderPathToExecutedAssembly = Path.GetFullPath(Path.Combine(System.Environment.CurrentDirectory, "..", "..") + Path.DirectorySeparatorChar) + BinaryFolderName + Path.DirectorySeparatorChar;
                    _exeAssemblyName = "test";
                }
                else
                {
                    _folderPathToExecutedAssembly = Path.GetDirectoryName(assembly.Location);
                    _exeAssemblyName = assembly.GetName().Name;
                }
            }
            else
            {
                if (!LabCalcAssemblyPaths.ContainsKey(EntryAssemblyName))
                {
                    throw new ArgumentException(
                        string.Format(Strings.ErrorDeploymentInvalidEntyAssembly_, EntryAssemblyName));
                }

                //  Entry Assembly is the Visual Studio Host Process of some kind.
                _folderPathToExecutedAssembly = Path.Combine(Path.GetFullPath(Path.Combine(System.Environment.CurrentDirectory, "..", "..") + Path.DirectorySeparatorChar), 
                    BinaryFolderName) + string.Format(@"{0}{1}", Path.DirectorySeparatorChar,
                    LabCalcAssemblyPaths[EntryAssemblyName]);
                _exeAssemblyName = EntryAssemblyName;
            }

            // On Windows this gives "\Binary\". The executable folder must contain it exactly
            // once, so "C:\LabCalc\Binary\Cache\" splits into "C:\LabCalc" and "Cache\".
            string subStringToBinary = string.Empty + Path.DirectorySeparatorChar + BinaryFolderName + Path.DirectorySeparatorChar;

            string[] splitResults = _folderPathToExecutedAssembly.Split(new string[] { subStringToBinary }, StringSplitOptions.None);
            // No "\Binary\" segment, or more than one, leaves the root ambiguous, so the method
            // fails here instead of guessing.
            if (splitResults.Length != 2)
            {
                throw new ArgumentException(
                    string.Format(Strings.ErrorDeployStructureInvalid_,
                                  subStringToBinary));
            }

            _pathToRootFolderLabCalc = splitResults[0];
            _relativePathFromBinaryFolder = splitResults[1];
        }

        /// <summary>
        /// A format string with four slots: {0}\Data\{1}\{2}\{3}. For example root "C:\LabCalc",
        /// instance "Lab1", folder "Trace" and relative "Cache\" give
        /// "C:\LabCalc\Data\Lab1\Trace\Cache\".
        /// </summary>
        private static readonly string _path =
            string.Format(@"{{0}}{0}{1}", Path.DirectorySeparatorChar, DataFolderName) +
            string.Format(@"{0}{{1}}{1}{{2}}{2}{{3}}", Path.DirectorySeparatorChar, Path.DirectorySeparatorChar, Path.DirectorySeparatorChar);

        /// <summary>
        /// Gets the path where files must be stored by actor.
        /// </summary>
        /// <param name="instanceName"></param>
        /// <returns></returns>
        public static string GetPathToTraceFolder(string instanceName)
        {
            // This reads the field directly, not the property, so it relies on an earlier access
            // having already run DeterminePaths.
            return string.Format(_path, PathToRootFolderLabCalc, instanceName, TraceFolderName, _relativePathFromBinaryFolder);
        }

        /// <summary>
        /// Gets the folder that has .vb files that must be bootstrapped into the native math assembly. 
        /// </summary>
        /// <param name="instanceName">Instance where the calucation sets are defined.</param>
        /// <returns></returns>
        public static string GetPathToCustomMathFolder(string instanceName)
        {
            return PathToRootFolderLabCalc + Path.DirectorySeparatorChar + DataFolderName +
                   Path.DirectorySeparatorChar + instanceName + Path.DirectorySeparatorChar + CalculationLibraryFolderName;
        }

        public static string GetPathToNativeMathFolder()
        {
            return PathToRootFolderLabCalc + Path.DirectorySeparatorChar + BinaryFolderName +
                   Path.DirectorySeparatorChar + SharedFolderName;
        }

        public static string GetPathToDataFolder()
        {
            return PathToRootFolderLabCalc + Path.DirectorySeparatorChar + DataFolderName;
        }
        public static string GetPathToBinaryFolder()
        {
            return PathToRootFolderLabCalc + Path.DirectorySeparatorChar + BinaryFolderName;
        }

        /// <summary>
        ///     Creates the folder structure of the application that is currently running based on its relative
        ///     folder position into the LabCalc/Binary.
        ///     Path to Application Folder: PathToRootFolderLabCalc/Configuration/_relativePathFromBinaryFolder
        ///     Configuration file: /applicationName/{applicationname}Config.ini
        ///     ex: LabCalc/Configuration/Executor/Executor/ExecutorConfig.ini
        /// </summary>
        public static string GetPathToConfiguratonApplicationFolder(string instanceName)
        {
            // Reads the lazy property, so the paths are determined on first use.
            return GetPathToConfiguratonApplicationFolder(instanceName, RelativePathToExeFromBinaryFolder);
        }

        public static string GetPathToConfiguratonApplicationFolder(string instanceName, string relativePathFromBinaryFolder)
        {
            return string.Format(_path, PathToRootFolderLabCalc, instanceName, ConfigurationFolderName, relativePathFromBinaryFolder);
        }

        /// <summary>
        ///     Gets the path to the configuration settings for the environment. Files will per convention
        ///     always start with Environments, but can be extended for assemblies own configuration settings
        ///     which will be loaded depending the exe that is executed.
        /// </summary>
        public static string GetPathToConfiguratonEnvironmentFolder(string instanceName)
        {
            return string.Format(_path, PathToRootFolderLabCalc, instanceName, ConfigurationFolderName, SharedFolderName);
        }

        /// <summary>
        /// Gets the path to valid dat files with calculation details. 
        /// </summary>
        /// <param name="instanceName">Instance where the calculations sets and dat files are defintion values.</param>
        /// <returns></returns>
        public static string GetPathToCalculationResultsFolder(string instanceName)
        {
            return PathToRootFolderLabCalc + string.Format(LocationCalculationResultsFolder, instanceName);
        }

        /// <summary>
        /// Gets the path to valid dat files with calculation details. 
        /// </summary>
        /// <param name="instanceName">Instance where the calculations sets and dat files are defintion values.</param>
        /// <returns></returns>
        public static string GetPathToCalculationLibraryFolder(string instanceName)
        {
            return PathToRootFolderLabCalc + string.Format(LocationCalculationLibraryFolder, instanceName);
        }

        /// <summary>
        /// Gets the path where the compiled Calculation Sets are stored.
        /// </summary>
        /// <param name="instanceName">Instance where the calculations sets and dat files are defintion values.</param>
        /// <returns></returns>
        public static string GetPathToCalculationSetsFolder(string instanceName)
        {
            return PathToRootFolderLabCalc + string.Format(LocationCalculationSetsFolder, instanceName);
        }

        /// <summary>
        ///     Gets the path to store the transactionlog.
        /// </summary>
        /// <param name="instanceName"></param>
        /// <param name="testName"></param>
        /// <returns></returns>
        public static string GetPathToTrackerLogFolder(string instanceName, string testName)
        {
            return PathToRootFolderLabCalc + string.Format(LocationTrackerLogFolder, instanceName, testName);
        }

        /// <summary>
        /// Gets the path to the import folder and by convention based on what importer type is used.
        /// Folder will be created automatically if it does not exist. Advice to clean this folder up once in a while.
        /// </summary>
        /// <param name="instanceName"></param>
        /// <param name="importerType"></param>
        /// <returns></returns>
        public static string GetPathToImportFolder(string instanceName, string importerType)
        {
            // Creates the folder as a side effect. Callers that only resolve the path still get
            // the directory created on disk.
            string path = PathToRootFolderLabCalc + string.Format(LocationImportFolder, instanceName, importerType);
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            return path;
        }

        /// <summary>
        /// Get the path and creates the folder if not existing. Export Folder.
        /// </summary>
        /// <param name="instanceName"></param>
        /// <param name="exporterType"></param>
        /// <returns></returns>
        public static string GetPathToExportFolder(string instanceName, string exporterType)
        {
            string path = PathToRootFolderLabCalc + string.Format(LocationExportFolder, instanceName, exporterType);
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            return path;
        }

        /// <summary>
        /// Gets the path to the data folder for the unit.
        /// By convention it uses the instanceName as root folder then the datafilenaname is appended as
        /// a subfolder in instanceName subfolder.
        /// </summary>
        /// <param name="instanceName"></param>
        /// <returns></returns>
        public static string GetPathToUnitFolderiTest(string instanceName)
        {
            return GetPathToDataFolder() + Path.DirectorySeparatorChar + instanceName;
        }

        /// <summary>
        /// Gets the path to the TestData Folder given the testDirectoryPath.
        /// This should be the subfolder of the Unit Folder, wtihe the DATI file naname set.
        /// :LabCalc/Data/[INSTNAME]/{DatiFileName}
        /// </summary>
        /// <param name="testDirectoryPath"></param>
        /// <returns></returns>
        public static string GetPathToStructureDatFileFromtestDirectory(string testDirectoryPath)
        {
            return Path.Combine(testDirectoryPath, TestData, StructureDat);
        }

        /// <summary>
        /// Ensures a structure for Equation Library, Calculator and other configurations are stored 
        /// in their correct subset in LabCalc/Configuration folder.
        /// </summary>
        public static void CreateConfigurationSubfoldersAndFiles(string instanceName)
        {
            // Configuration folders are created for every mapped assembly path. Several keys share
            // "Shared\", which is harmless because CreateDirectory is only called when the folder
            // is missing.
            foreach (KeyValuePair<string, string> kvpaths in LabCalcAssemblyPaths)
            {
                // There are no configuration keys for the native math - as of today.
                if (kvpaths.Key != "BRARANIX.LabCalc.Equation.Math.Native")
                {
                    string fPath = string.Format(_path, PathToRootFolderLabCalc, instanceName, ConfigurationFolderName, kvpaths.Value);
                    if (!Directory.Exists(fPath))
                    {
                        Directory.CreateDirectory(fPath);
                    }

                    // Ensure that the configration files are created.
                    string fName = Path.Combine(GetPathToConfiguratonApplicationFolder(instanceName, kvpaths.Value), string.Format(Deployment.ConfigFileNameTemplate, kvpaths.Key));
                    // Only assemblies with a parameter set in AssemblyConfigurationMapping get a
                    // default ini file. An existing file is never overwritten.
                    if (AssemblyConfigurationMapping.ContainsKey(kvpaths.Key))
                    {
                        if (!File.Exists(fName))
                        {
                            IniFileAccessor fileAccess = new IniFileAccessor(fName, kvpaths.Key);
                            fileAccess.ReadRestoreSettingFile(AssemblyConfigurationMapping[kvpaths.Key]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ensures a structure for Trace Logs.
        /// </summary>
        public static void CreateTraceSubfolders(string instanceName)
        {
            foreach (KeyValuePair<string, string> kvpaths in LabCalcAssemblyPaths)
            {
                // There are no configuration keys for the native math - as of today.
                if (kvpaths.Key != "BRARANIX.LabCalc.Equation.Math.Native")
                {
                    string fPath = string.Format(_path, PathToRootFolderLabCalc, instanceName, TraceFolderName, kvpaths.Value);
                    if (!Directory.Exists(fPath))
                    {
                        Directory.CreateDirectory(fPath);
                    }
                }
            }
        }

        /// <summary>
        /// Determines if the file path param is valid and within the LabCalc Deployment structure, 
        /// figures out the name of instance it uses.
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="instanceName"></param>
        /// <returns></returns>
        public static string GetInstanceNameFromFilePath(string filePath, out string instanceName)
        {
            instanceName = "NoInstance";
            // With a blank or invalid path, instanceName stays "NoInstance" and the return value
            // holds the error text. An empty return means success.
            if ((string.IsNullOrWhiteSpace(filePath) || filePath.IndexOfAny(Path.GetInvalidPathChars()) != -1))
            {
                return string.Format(Strings.InvalidFilePath0, filePath);
            }

            // The comparison ignores case, matching Windows path semantics. A sibling such as
            // "C:\LabCalc\DataX\..." would also pass this prefix test.
            if (!filePath.StartsWith(GetPathToDataFolder(), StringComparison.InvariantCultureIgnoreCase))
            {
                return string.Format(Strings.File0OutOfLabCalcDataDeployment, filePath);
            }

            //  +1 for the first DirectorySeparatorChar
            int indexStart = GetPathToDataFolder().Length + 1;
            // Takes the segment between "\Data\" and the next separator. If no separator follows
            // the instance name, IndexOf returns -1, the length turns negative, and Substring
            // throws.
            instanceName = filePath.Substring(indexStart,
                                              filePath.IndexOf(Path.DirectorySeparatorChar, indexStart) - indexStart);
            return string.Empty;
        }

        /// <summary>
        /// The instance name of a file inside the LabCalc data deployment ("NoInstance" when outside).
        /// </summary>
        public static string GetInstanceByPath(string filePath)
        {
            GetInstanceNameFromFilePath(filePath, out string instanceName);
            return instanceName;
        }

        /// <summary>
        /// The instance the running application was started for.
        /// </summary>
        public static string CurrentInstanceName
        {
            get { return Core.Instance.ApplicationSettings.KeyInstanceName; }
        }

        /// <summary>
        /// Determines if the absolut path to the file is in the LabCalc data folder.
        /// and strips off the instance name part off, and leaving part after.
        /// ex. absolutepath: c:\\LabCalc\\Data\\INSTNAMCE\\CalcSets
        /// Result: \\CalcSets
        /// </summary>
        /// <param name="fullPath"></param>
        /// <param name="relativePath"></param>
        /// <returns></returns>
        public static string GetRelativePathFromInstance(string fullPath, out string relativePath)
        {
            relativePath = null;
            if ((string.IsNullOrWhiteSpace(fullPath) || fullPath.IndexOfAny(Path.GetInvalidPathChars()) != -1))
            {
                return string.Format(Strings.InvalidFilePath0, fullPath);
            }

            if (!fullPath.StartsWith(GetPathToDataFolder(), StringComparison.InvariantCultureIgnoreCase))
            {
                return string.Format(Strings.File0OutOfLabCalcDataDeployment, fullPath);
            }
            // Skips the "Data\" separator, so "C:\LabCalc\Data\Lab1\CalcSets" yields
            // "Lab1\CalcSets", with the instance name still included.
            int indexStart = GetPathToDataFolder().Length+1;
            relativePath = fullPath.Substring(indexStart);
            return string.Empty;
        }

        /// <summary>
        ///     Returns the folder names (=instances, or possibly instances ;-) in the LabCalc Data folder,
        ///     where the labCalc data instance contains new CalcLibraries or CalculationSets folder with files in it.
        ///     You can overrule this filter by setting the parameter getEmptyInstances to true.
        /// </summary>
        /// <param name="getEmptyInstances">use true to also include instances that do not contain any file</param>
        /// <returns>Key is folder name, value is full path to data folder</returns>
        public static Dictionary<string, string> GetLabCalcInstanceList(bool getEmptyInstances = false)
        {
            var instances = new Dictionary<string, string>();
            try
            {
                var files = new List<string>();

                // If the Data folder is missing or unreadable, the exception is logged and an
                // empty or partial dictionary is returned; nothing is thrown.
                foreach (var dir in new DirectoryInfo(GetPathToDataFolder()).GetDirectories())
                {
                    files.Clear();

                    string calcLibFolder = Path.Combine(dir.FullName, Deployment.CalculationLibraryFolderName);
                    string calcSetFolder = Path.Combine(dir.FullName, Deployment.CalculationSetsFolderName);

                    bool calcLibExists = Directory.Exists(calcLibFolder);
                    bool calcSetFolderExists = Directory.Exists(calcSetFolder);

                    // Folders without CalculationLibrary or CalculationSets are never listed, even
                    // when getEmptyInstances is true.
                    if (calcLibExists || calcSetFolderExists)
                    {
                        if (getEmptyInstances == false)
                        {
                            if (calcLibExists)
                            {
                                files.AddRange(Directory.GetFiles(calcLibFolder,
                                    Constants.Editor.ExtensionsSearchPattern,
                                    SearchOption.AllDirectories));
                            }

                            if (calcSetFolderExists)
                            {
                                files.AddRange(Directory.GetFiles(calcSetFolder,
                                    Constants.Editor.ExtensionsSearchPattern,
                                    SearchOption.AllDirectories));
                            }

                            // DLLs count as content only under CalculationSets, so an instance
                            // holding only compiled sets is still listed.
                            if (calcSetFolderExists)
                            {
                                files.AddRange(Directory.GetFiles(calcSetFolder, "*.dll",
                                    SearchOption.AllDirectories));
                            }

                            if (files.Count > 0)
                                instances.Add(dir.Name, dir.FullName);
                        }
                        else
                        {
                            instances.Add(dir.Name, dir.FullName);
                        }


                    }
                }
            }
            catch (Exception ex)
            {
                //log error
                Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.Exception, Logging.LogLevel.StandardLocalAndCalculationTracker,
                                          "GetLabCalcInstanceList(): " + ex.Message);
            }

            return instances;
        }

        /// <summary>
        /// Determines whether the specified path is absolute path. Relative paths are assumed to be relative to LabCalc Deployment root folder.
        /// For empty, null, or the ones containing invalid characters returns false.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>
        ///   <c>true</c> if the specified path is absolute path; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsPathAbsolute(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            // Where paths have drives, the leading separator is stripped first, so "\Data\x" counts
            // as relative to the deployment root, not rooted on the current drive.
            return Path.IsPathRooted(Path.DirectorySeparatorChar == '\\' ? RemoveLeadingSlash(path.Trim()) : path.Trim());
        }

        /// <summary>
        /// Resolves the relative path, translates it to the full path based on the deployment root.
        /// If the path was invalid, returns null
        /// </summary>
        /// <param name="relative">The relative.</param>
        /// <returns>Full path where relative was as provided part of it</returns>
        public static string ResolveRelativePath(string relative)
        {
            if (string.IsNullOrEmpty(relative) || relative.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                return null;
            }
            // Path.Combine would discard the root if relative still looked rooted, so the leading
            // separator is removed first.
            return Path.Combine(PathToRootFolderLabCalc, RemoveLeadingSlash(relative.Trim()));
        }

        public static bool ResolveExporterAutoValueKeyT(string instanceName, string valueCS, string valueN, string valueT, out string result)
        {
            result = string.Empty;

            if (string.IsNullOrWhiteSpace(valueT))
                return false;

            // Any value other than the exact, case-sensitive "*Auto" is passed through unchanged.
            if (valueT != "*Auto")
            {
                result = valueT;
                return true;
            }

            if (string.IsNullOrWhiteSpace(instanceName) ||
                string.IsNullOrWhiteSpace(valueCS) ||
                string.IsNullOrWhiteSpace(valueN))
                return false;
            try
            {
                var dir = Path.GetFileNameWithoutExtension(valueCS);
                var pathToExport = Deployment.GetPathToExportFolder(instanceName, Deployment.ExporterTypeiTest);
                // For example valueN "N1" and valueCS "C:\sets\Alpha.xml" give "<export
                // folder>\N1_Alpha". Resolving the export folder may create it on disk.
                result = Path.Combine(pathToExport, valueN + "_" + dir);

                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool ResolveUtilitiesAutoValueKeyN(string valueN, string valueS, out string result)
        {
            result = string.Empty;

            if (string.IsNullOrWhiteSpace(valueN))
                return false;

            if (valueN != "*Auto")
            {
                result = valueN;
                return true;
            }

            if (string.IsNullOrWhiteSpace(valueS))
                return false;
            try
            {
                var ss = valueS.Split(Path.DirectorySeparatorChar);
                var dir = string.Empty;

                var i = ss.Length;
                // Walks backwards so trailing separators are skipped. "C:\runs\Test5\" yields
                // "Test5", and "C:\runs\Test5.dat" yields "Test5".
                while (i-- > 0)
                {
                    if (!string.IsNullOrWhiteSpace(ss[i]))
                    {
                        dir = ss[i];
                        break;
                    }
                }

                if (string.IsNullOrWhiteSpace(dir))
                    return false;

                dir = Path.GetFileNameWithoutExtension(dir);
                result = dir;

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Trims the path and removes only one leading separator, so "\\x" becomes "\x". A null
        /// path throws here.
        /// </summary>
        public static string RemoveLeadingSlash(string path)
        {
            string tild = path.Trim();
            if (tild.Length == 0 || tild[0] != Path.DirectorySeparatorChar)
            {
                return tild;
            }
            else
            {
                return tild.Substring(1);
            }
        }

        #region Audit
       
        /// <summary>
        /// provides the path of the DataFileList.dat file for a particular instance name
        /// </summary>
        /// <param name="instName"></param>
        /// <returns></returns>
        public static string GetDataFileListPath(string instName)
        {
            return Path.Combine(PathToRootFolderLabCalc, DataFolderName, instName, "DataFileList.dat");
        }

        /// <summary>
        ///  Reports the file name to the datafilelist.dat file located in the same folder as the tr2out and score.dat files
        /// </summary>
        /// <param name="instName"></param>
        /// <param name="filename"></param>
        public static void ReportFileName(string instName, string filename)
        {
            string strFilePath = GetDataFileListPath(instName);

            // Ensures the instance folder exists before the append stream opens, since
            // FileMode.Append cannot create missing folders.
            Directory.CreateDirectory(Path.GetDirectoryName(strFilePath));

            bool bNewFile = !File.Exists(strFilePath);

            using (FileStream fs = new FileStream(strFilePath, FileMode.Append, FileAccess.Write))
            {
                using (StreamWriter sw = new StreamWriter(fs, Encoding.Default))
                {
                    // The header line is written only when the file did not exist before this
                    // call. Two processes racing here could both write it.
                    if (bNewFile == true)
                    {
                        sw.WriteLine("1\t\t\t\tPARAMS\tFileList");
                    }

                    // One line per reported file, tab-separated, written in the system default
                    // ANSI encoding.
                    sw.WriteLine(string.Format("1\t0\tLabCalc\tT\tDATA\t{0}", filename));
                }
            }
        }



        #endregion

    }
}
