using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Communication.Executor;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Environment.Settings;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.Environment.Utilities.Ini;
using BRARANIX.LabCalc.Equation.Library.Storage;
using BRARANIX.LabCalc.ITest.DatFileSupport.Mapping;
using BRARANIX.LabCalc.TestData.Transformation.UnitProvider;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace BRARANIX.LabCalc.LaunchPad.Models
{
    /// <summary>
    /// Represents class for working with LaunchProject
    /// </summary>
    public class LaunchProject
    {
        #region static helpers members

        /// <summary>
        /// Holds pool of already known projects
        /// Filter by Hash from ToUpperInvariant
        /// </summary>
        private static readonly Dictionary<int, LaunchProject> poolProjects = new Dictionary<int, LaunchProject>();

        #endregion static helpers members

        // pointer to associated file
        private IniFile launchFile;

        // values pending save in launch project file
        private string instanceName;

        private string sourceLocation;
        private string targetLocation;
        private string mapInput;
        private string mapOutput;
        private string unitDb;
        private string testName;
        private string encoding;
        private int persistance;
        private bool cleanUpTest;
        private string cmdLineValue;
        private string trackerLog;
        private LogLevel logLevel;
        private bool isDirty;

        private CancellationTokenSource tokenSource;
        private IUnitProvider unitProvider;

        /// <summary>
        /// Represent private constructor to ensure correct member creation and hash function call
        /// </summary>
        /// <param name="fullPathToProjectFile"> fill path to project file </param>
        private LaunchProject(string fullPathToProjectFile)
        {
            // The id is the hash of the upper-invariant path, so the same file reached with
            // different letter case maps to one pool entry; Dictionary.Add throws if that id is
            // already pooled, so callers must look the pool up before constructing.
            ID = MakeId(fullPathToProjectFile);
            poolProjects.Add(ID, this);
        }

        /// <summary>
        /// Occurs when dirty falg changed.
        /// </summary>
        public event Notify IsDirtyChanged;

        #region helpers

        /// <summary>
        /// Create hash, converting to upper invariant string before calling GetHashCode interface
        /// </summary>
        /// <param name="fullPathToProjectFile"> full path to project file </param>
        /// <returns>hash of the upper invariant path</returns>
        private static int MakeId(string fullPathToProjectFile)
        {
            // Two different paths can share a hash code, in which case the pool treats them as the
            // same project; string hash codes are also not stable across processes, so this id
            // must never be stored in a file.
            return fullPathToProjectFile.ToUpperInvariant().GetHashCode();
        }

        #endregion helpers

        #region management APIs

        /// <summary>
        /// Creates new LaunchProject from input file
        /// </summary>
        /// <param name="calcSetURI">path to the assembly which contains user calculation or just the name of assembly (will be resolved to data project path)</param>
        /// <param name="optionalTestName">test name</param>
        /// <param name="optionalUserName">some user defined part of project file name (aka postfix)</param>
        ///<param name="launchProject">out parameter of create LaunchProject</param>
        /// <returns>Empty string if succeded, otherwise an error message</returns>
        public static string CreateNewProject(string calcSetURI, string optionalTestName, string optionalUserName, out LaunchProject launchProject)
        {
            launchProject = null;
            string result = string.Empty;

            // validate we don't have invalid symbols in the calc set name
            result = ValidateCalcSetDll(calcSetURI);
            if (!string.IsNullOrEmpty(result))
            {
                return string.Format(Strings.CouldNotCreateLaunchProjectFor0Col1, calcSetURI, result);
            }

            string fullFolderPath = Path.GetDirectoryName(calcSetURI);

            // generate proper name for recommended name
            result = GenerateRecommendedName(calcSetURI, optionalTestName, optionalUserName, out string generatedName);
            if (!string.IsNullOrEmpty(result))
            {
                return result;
            }

            // generate possibly name of project file
            string fullPathToProjectFile = Path.Combine(fullFolderPath, generatedName);
            int id = MakeId(fullPathToProjectFile);
            // A pooled project is returned as it stands, without rereading the file or applying
            // the test name and user part passed in here.
            if (poolProjects.ContainsKey(id))
            {
                launchProject = poolProjects[id];
                return string.Empty;
            }

            launchProject = new LaunchProject(fullPathToProjectFile);
            launchProject.Name = Path.GetFileName(fullPathToProjectFile);
            launchProject.FullFolderPath = fullFolderPath;
            // A non-empty result means the path could not be mapped to an instance folder, so the
            // project is marked arbitrary; instanceName is still taken from the out value,
            // whatever it holds in that case.
            if (!string.IsNullOrEmpty(Deployment.GetInstanceNameFromFilePath(fullPathToProjectFile, out string instanceName)))
            {
                launchProject.IsArbitraryProject = true;
            }

            launchProject.instanceName = instanceName;
            launchProject.IsNew = true;

            // make attempt to find settings from current instance on system in case of a predefined project tree.
            string pathToInstanceConfig = Path.Combine(Deployment.GetPathToDataFolder(), instanceName, "Configuration", "CalculationExecutor", "BRARANIX.LabCalc.ExecutorConfig.ini");
            if (File.Exists(pathToInstanceConfig))
            {
                IniFile fileInstanceConfig = new IniFile(pathToInstanceConfig);
                result = launchProject.ReadSettings(fileInstanceConfig);
                if (!string.IsNullOrEmpty(result))
                {
                    // The constructor already added the project to the pool, so a failed read must
                    // remove it again, or later calls would get back a half-initialised project.
                    poolProjects.Remove(launchProject.ID);
                    launchProject = null;
                    return string.Format(Strings.CouldNotCreateLaunchProjectFor0Col1, calcSetURI, result);
                }
            }

            // set dynamic values
            launchProject.DllName = launchProject.IsArbitraryProject ? calcSetURI : Path.GetFileNameWithoutExtension(calcSetURI);

            // trim and resolve defaults
            launchProject.sourceLocation = string.Empty;
            // "*Auto" is a marker value, not a real name, and the command line and validation
            // treat it specially; together with an empty source location it selects the
            // recalculation mode.
            launchProject.testName = "*Auto";
            launchProject.targetLocation = "*Auto";

            // set running values
            launchProject.ExecutionStamp = Constants.EpochUnix;
            launchProject.ExitCode = ConsoleExitCode.Undefined;
            launchProject.ExitCodeCleanUpTest = ConsoleExitCode.Undefined;
            launchProject.cleanUpTest = false;
            launchProject.LogFileCalculation = string.Empty;
            launchProject.LogFileExecutor = string.Empty;
            launchProject.LogFileImport = string.Empty;
            launchProject.LogFileExport = string.Empty;
            // "*Auto" here means no run has happened yet; TryGetTrackerFileName refuses to search
            // while Ssid still holds it.
            launchProject.Ssid = "*Auto";
            launchProject.SsidCleanUpTest = "*Auto";

            // both pairs of cmd line and ipc messages generated on the fly but assures that every open Launcher always use latest data
            result = launchProject.BuildCommandLine();
            launchProject.Save();

            // Save has just cleared IsNew, so it is set again to mark the project as freshly
            // created for the caller.
            launchProject.IsNew = true;
            launchProject.DefaultImportFolder = Deployment.GetPathToImportFolder(launchProject.instanceName, "iTest");
            launchProject.DefaultExportFolder = Deployment.GetPathToExportFolder(launchProject.instanceName, "iTest");

            return string.Empty;
        }

        /// <summary>
        /// Read project
        /// </summary>
        /// <param name="projectURI">full path to project file</param>
        /// <param name="launchProject">out parameter set if successful</param>
        /// <returns>Empty string if succeded, otherwise an error message</returns>
        public static string ReadProject(string projectURI, out LaunchProject launchProject)
        {
            string result = string.Empty;
            int id = MakeId(projectURI);
            // The pool lookup comes before the existence check, so a pooled project is returned
            // even if its file has since been deleted, and any unsaved edits in it are kept.
            if (poolProjects.ContainsKey(id))
            {
                launchProject = poolProjects[id];
                return string.Empty;
            }

            launchProject = null;
            if (!File.Exists(projectURI))
            {
                return string.Format(Strings.FileDoesNotExist, projectURI);
            }

            // edit selected project
            launchProject = new LaunchProject(projectURI);
            launchProject.launchFile = new IniFile(projectURI);
            // ReadSettings must run before ReadLastRunStatus, because both set Ssid and the
            // last-run section has to win; a file without a LastRunStatus section is rejected.
            result = launchProject.ReadSettings(launchProject.launchFile);
            if (!string.IsNullOrEmpty(result))
            {
                poolProjects.Remove(launchProject.ID);
                launchProject = null;
                return string.Format(Strings.CouldNotReadLaunchProject0Col1, projectURI, result);
            }

            result = launchProject.ReadLastRunStatus(launchProject.launchFile);
            if (!string.IsNullOrEmpty(result))
            {
                poolProjects.Remove(launchProject.ID);
                launchProject = null;
                return string.Format(Strings.CouldNotReadLaunchProject0Col1, projectURI, result);
            }

            launchProject.Name = Path.GetFileName(projectURI);
            launchProject.FullFolderPath = Path.GetDirectoryName(projectURI);
            result = Deployment.GetInstanceNameFromFilePath(projectURI, out string instanceName);
            if (!string.IsNullOrWhiteSpace(result))
            {
                launchProject.IsArbitraryProject = true;
            }

            launchProject.instanceName = instanceName;

            // both pairs of cmd line and ipc messages generated on the fly but assures that every open Launcher always use latest data
            launchProject.BuildCommandLine();

            // These flags are set last because BuildCommandLine and the property reads above do
            // not go through the dirty-tracking setters, so the loaded project starts clean.
            launchProject.IsNew = false;
            launchProject.IsDirty = false;
            launchProject.DefaultImportFolder = Deployment.GetPathToImportFolder(launchProject.instanceName, "iTest");
            launchProject.DefaultExportFolder = Deployment.GetPathToExportFolder(launchProject.instanceName, "iTest");

            return string.Empty;
        }

        /// <summary>
        /// Generates recommended project name
        /// </summary>
        /// <param name="calcSetNameOrURI"> calc set name or full URI to calcSetNameOrURI assembly</param>
        /// <param name="optionalTestName">test name</param>
        /// <param name="optionalUserName">some user defined part of project file name (aka postfix), could be empty</param>
        /// <param name="generatedName">out parameter, recommend project file name on success</param>
        /// <returns>Empty string if succeded, otherwise an error message</returns>
        public static string GenerateRecommendedName(string calcSetNameOrURI, string optionalTestName, string optionalUserName, out string generatedName)
        {
            generatedName = string.Empty;
            if (string.IsNullOrWhiteSpace(calcSetNameOrURI))
            {
                return Strings.CalcSetNameCouldNotBeEmpty;
            }

            // Null or empty optional parts are allowed and simply left out of the name; only parts
            // that are present are checked for characters that cannot appear in a file name.
            if (!string.IsNullOrEmpty(optionalTestName) && optionalTestName.IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
            {
                return string.Format(Strings.TestNameHasInvalidChars, optionalTestName);
            }

            if (!string.IsNullOrEmpty(optionalUserName) && optionalUserName.IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
            {
                return string.Format(Strings.UserDefPartHasInvalidChars, optionalUserName);
            }

            // project name defined only by calcSetNameOrURI
            StringBuilder builder = new StringBuilder(Path.GetFileNameWithoutExtension(calcSetNameOrURI));
            if (!string.IsNullOrWhiteSpace(optionalTestName))
            {
                builder.Append("." + optionalTestName);
            }

            if (!string.IsNullOrWhiteSpace(optionalUserName))
            {
                builder.Append("." + optionalUserName);
            }

            // predict next name which does not existed in the folder
            string pathToCalcSet = Path.GetDirectoryName(calcSetNameOrURI);
            if (Directory.Exists(pathToCalcSet))
            {
                // The mask also matches longer names that begin with the same text, such as
                // "MyCalc.T01.Bob2.launch"; any match at all switches to numbered names.
                string[] projectList = Directory.GetFiles(pathToCalcSet, builder.ToString() + "*.launch");
                if (projectList != null && projectList.Length > 0)
                {
                    int index = 0;
                    string attempted = string.Format("{0}.{1}{2}", builder.ToString(), index, ".launch");
                    // Directory.GetFiles returns full paths, so the candidate is combined with the
                    // folder before comparing; the comparison is case-sensitive. With
                    // "MyCalc.0.launch" and "MyCalc.1.launch" present, index ends at 2.
                    while (projectList.Contains(Path.Combine(pathToCalcSet, attempted)))
                    {
                        index++;
                        attempted = string.Format("{0}.{1}{2}", builder.ToString(), index, ".launch");
                    }

                    // The plain name without a number is never offered once any matching file
                    // exists, even if that exact name is free; numbering starts at 0.
                    builder.Append(string.Format(".{0}", index));
                }
            }

            builder.Append(".launch");

            generatedName = builder.ToString();
            return string.Empty;
        }

        /// <summary>
        /// Validate whether project file is correct or not
        /// </summary>
        /// <param name="projectURI">full path to project file</param>
        /// <param name="errors">out parameter, if project file has errors method filled errors dict</param>
        /// <returns>Empty string if succeded with no errors, otherwise an error message</returns>
        public static string ValidateProject(string projectURI, out Dictionary<string, string> errors)
        {
            string result = string.Empty;
            // The dictionary maps a property name to its message; each key is added at most once,
            // so Add cannot throw for a duplicate.
            errors = new Dictionary<string, string>();
            try
            {
                // ReadProject performs partial validation of configuration files syntax and required minimal properties
                result = ReadProject(projectURI, out LaunchProject project);
                if (!string.IsNullOrEmpty(result))
                {
                    return result;
                }

                // verify instance name
                if (string.IsNullOrWhiteSpace(project.instanceName))
                {
                    errors.Add("InstanceName", Strings.InstanceNameCannotBeEmpty);
                }
                else if (!Deployment.GetLabCalcInstanceList(false).Keys.Contains(project.instanceName))
                {
                    errors.Add("InstanceName", "LabCalc data folder does not contain instance " + project.instanceName + ".");
                }

                string absoluteURICalcSet = string.Empty;
                // A bare name is resolved against the project folder, adding ".dll" only when no
                // extension is given: "MyCalc" in "C:\Sets" becomes "C:\Sets\MyCalc.dll".
                if (!Path.IsPathRooted(project.DllName))
                {
                    absoluteURICalcSet = Path.HasExtension(project.DllName) ? project.DllName : project.DllName + ".dll";
                    absoluteURICalcSet = Path.Combine(project.FullFolderPath, absoluteURICalcSet);
                }
                else
                {
                    absoluteURICalcSet = project.DllName;
                }

                // verify dll name
                result = ValidateCalcSetDll(absoluteURICalcSet);
                if (!string.IsNullOrEmpty(result))
                {
                    errors.Add("DllName", result);
                }

                // verify test name
                if (string.IsNullOrWhiteSpace(project.testName) || project.testName != "*Auto" && project.testName.IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
                {
                    errors.Add("TestName", "Test name is empty or contains invalid characters.");
                }
                else if (project.testName == "*Auto" && string.IsNullOrWhiteSpace(project.sourceLocation))
                {
                    errors.Add("TestName", "Test name cannot have the value *Auto in a recalculation mode.");
                }

                // verify test data base name
                if (string.IsNullOrWhiteSpace(project.TestDb))
                {
                    errors.Add("TestDb", "Test database name is empty.");
                }

                // verify source location
                if (!string.IsNullOrWhiteSpace(project.sourceLocation))
                {
                    // One leading backslash is removed so that a relative source such as "\Run1"
                    // combines under the instance Import\iTest folder instead of being taken as
                    // rooted.
                    string localPath = project.sourceLocation.StartsWith("\\") ? project.sourceLocation.Substring(1) : project.sourceLocation;
                    string pathToSource = !Deployment.IsPathAbsolute(localPath) ? Path.Combine(Deployment.GetPathToDataFolder(), project.instanceName, "Import", "iTest", localPath) : localPath;
                    if (pathToSource.IndexOfAny(Path.GetInvalidPathChars()) != -1)
                    {
                        errors.Add("SourceLocation", Strings.SourcePathHaveInvalidChars);
                    }
                    else if (!File.Exists(pathToSource) && !Directory.Exists(pathToSource))
                    {
                        errors.Add("SourceLocation", Strings.SourcePathNotExist);
                    }
                    else if (Directory.Exists(pathToSource) && Directory.GetFiles(pathToSource, "*.dat").Length == 0)
                    {
                        errors.Add("SourceLocation", Strings.SourceLocationNotContainDataFiles + "\n\r " + pathToSource);
                    }
                }

                // verify target location
                if (string.IsNullOrWhiteSpace(project.targetLocation) || project.targetLocation != "*Auto" && project.targetLocation.IndexOfAny(Path.GetInvalidPathChars()) != -1)
                {
                    errors.Add("TargetLocation", "Target location is not valid.");
                }

                // verify map input
                if (!string.IsNullOrWhiteSpace(project.mapInput))
                {
                    result = MappingFileModel.ValidateMappingFile(project.mapInput, out string[] errFlt);
                    if (!string.IsNullOrEmpty(result))
                    {
                        errors.Add("MapInput", result);
                    }
                    else if (errFlt.Length > 0)
                    {
                        errors.Add("MapInput", string.Format(Strings.MappingFileHave0MappingErrs, errFlt.Length) + "\n\r " + project.mapInput);
                    }
                }

                // verify map output
                if (!string.IsNullOrWhiteSpace(project.mapOutput))
                {
                    result = MappingFileModel.ValidateMappingFile(project.mapOutput, out string[] err);
                    if (!string.IsNullOrEmpty(result))
                    {
                        errors.Add("MapOutput", result);
                    }
                    else if (err.Length > 0)
                    {
                        errors.Add("MapOutput", string.Format(Strings.MappingFileHave0MappingErrs, err.Length) + "\n\r " + project.mapOutput);
                    }
                }

                // verify persistance
                if (project.Persistance != 0 && project.Persistance != 1)
                {
                    errors.Add("Persistance", Strings.PersistanceValueShouldBe0Or1);
                }

                // verify encoding
                try
                {
                    // GetEncoding accepts a name such as "Windows-1252" and throws
                    // ArgumentException for an unknown name.
                    _ = System.Text.Encoding.GetEncoding(project.encoding);
                }
                catch (ArgumentException ex)
                {
                    errors.Add("Encoding", "'" + project.encoding + "' is not a valid encoding value: " + ex.Message + ". Go to the site to get list of supported encodings. \n\r https://docs.microsoft.com/en-us/windows/win32/intl/code-page-identifiers");
                }

                // verify unitdb
                result = project.ValidateUnitDb(project.unitDb);
                if (!string.IsNullOrEmpty(result))
                {
                    errors.Add("UnitDb", "Could not initialize unit provider '" + project.unitProvider?.GetType().FullName + "' with the unit database. \n\r " + project.unitDb);
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

            if (errors.Count > 0)
            {
                // The message gives only how many properties failed; details are in the errors
                // dictionary, keyed by the names BuildCommandLine looks up.
                return string.Format(Strings.AtLeast0PropsInProjFileHaveIncorrectVals, errors.Count) + "\n\r " + projectURI;
            }
            else
            {
                return string.Empty;
            }
        }

        #endregion management APIs

        #region public read-only properties

        /// <summary>
        /// Gets name of the project
        /// </summary>
        public string Name
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets folder part of the project
        /// </summary>
        public string FullFolderPath
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets full path to project into
        /// </summary>
        public string FullProjectPath
        {
            get { return Path.Combine(FullFolderPath, Name); }
        }

        /// <summary>
        /// Gets whether or not project saved to file
        /// </summary>
        public bool IsNew
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets date and time when Run command were issued
        /// </summary>
        public DateTime ExecutionStamp
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets unique ID bind to hash code of project file
        /// </summary>
        private int ID
        {
            get;
        }

        /// <summary>
        /// Returns path to predefined import folder for instance and particular service, which could be used for launcher open or save file dialog
        /// </summary>
        public string DefaultImportFolder
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns path to predefined export folder for instance and particular service, which could be used for launcher open or save file dialog
        /// </summary>
        public string DefaultExportFolder
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns whether or not project file manage calculation set outside of application data path
        /// </summary>
        public bool IsArbitraryProject
        {
            get;
            private set;
        }

        #endregion public read-only properties

        #region public members of project

        /// <summary>
        /// Gets calculation set dll name or full path to it
        /// </summary>
        public string DllName
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets instance name
        /// Resets Dirty flag if changed
        /// </summary>
        public string InstanceName
        {
            get { return instanceName; }
            private set
            {
                // instanceName is compared first, so a null stored value throws here; a change
                // that differs only in letter case is ignored.
                if (instanceName.Equals(value, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }

                if (string.IsNullOrWhiteSpace(value))
                {
                    throw new LabCalcException(Strings.InstanceNameCannotBeEmpty, ConsoleExitCode.InvalidParameter);
                }

                if (!Deployment.GetLabCalcInstanceList(false).Keys.Contains(value))
                {
                    throw new LabCalcException(string.Format(Strings.LabCalcDataFolderNotContainInstance0, value), ConsoleExitCode.InvalidParameter);
                }

                instanceName = value;
                IsDirty = true;
            }
        }

        /// <summary>
        /// Gets or sets test name
        /// Resets Dirty flag if changed
        /// </summary>
        public string TestName
        {
            get { return testName; }
            private set
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    throw new LabCalcException(Strings.TestNameCouldNotBeEmpty, ConsoleExitCode.InvalidParameter);
                }

                if (value != "*Auto" && value.IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
                {
                    throw new LabCalcException(string.Format(Strings.TestName0HaveInvalidChars, value), ConsoleExitCode.InvalidParameter);
                }

                // This reads SourceLocation, so the source location must be cleared or set before
                // the test name when switching between modes.
                if ("*Auto" == value && string.IsNullOrWhiteSpace(SourceLocation))
                {
                    throw new LabCalcException(Strings.TestNameCanNotHaveAutoValueWhenSourceIsEmpty, ConsoleExitCode.InvalidParameter);
                }

                testName = value;
                IsDirty = true;
            }
        }

        /// <summary>
        /// Gets Executor.exe command line, rebuilt from current properties when project is dirty.
        /// </summary>
        public string ExecutorCommandLine
        {
            get
            {
                // A clean project returns the cached text; this relies on every change to the
                // settings going through a setter that marks the project dirty.
                if (!IsDirty)
                {
                    return cmdLineValue;
                }

                // detect to current properties
                string result = BuildCommandLine();
                if (!string.IsNullOrEmpty(result))
                {
                    // BuildCommandLine leaves cmdLineValue null on failure, so the error is raised
                    // here instead of returning a null command line.
                    throw new LabCalcException(result, ConsoleExitCode.InvalidParameter);
                }

                return cmdLineValue;
            }
        }

        /// <summary>
        /// Gets UnitProvider which correspond properties of project file
        /// </summary>
        public IUnitProvider UnitProvider
        {
            get
            {
                return unitProvider;
            }
        }

        /// <summary>
        /// Gets or sets value whether or not service should make a clean up in test bed
        /// Resets Dirty flag if changed
        /// </summary>
        public bool IsCleanUpTest
        {
            get { return cleanUpTest; }
            set
            {
                if (cleanUpTest == value)
                {
                    return;
                }

                // Turning clean-up on needs a test name, because the clean-up run works on that
                // test; turning it off always succeeds.
                if (value)
                {
                    if (string.IsNullOrWhiteSpace(testName))
                    {
                        throw new LabCalcException(Strings.TestNameCouldNotBeEmpty, ConsoleExitCode.InvalidParameter);
                    }

                    cleanUpTest = value;
                    IsDirty = true;
                    return;
                }

                cleanUpTest = value;
                IsDirty = true;
            }
        }

        /// <summary>
        /// Gets or sets dirty flag
        /// </summary>
        public bool IsDirty
        {
            get { return isDirty; }
            private set
            {
                isDirty = value;
                // The event fires on every assignment, even when the value does not change, so
                // Save and ReadProject notify listeners each time.
                IsDirtyChanged?.Invoke();
            }
        }

        /// <summary>
        /// Gets exit code after Executor.exe finish process call
        /// </summary>
        public ConsoleExitCode ExitCode
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets exit code of the clean up test call
        /// </summary>
        public ConsoleExitCode ExitCodeCleanUpTest
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets full path to import log
        /// </summary>
        public string LogFileImport
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets full path to export log
        /// </summary>
        public string LogFileExport
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets full path to calculation log
        /// </summary>
        public string LogFileCalculation
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets full path to executor log
        /// </summary>
        public string LogFileExecutor
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets full path to clean up log
        /// </summary>
        public string LogFileExecutorCleanUp
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets original test data location, CalcTest case only
        /// Resets Dirty flag if changed
        /// </summary>
        public string SourceLocation
        {
            get { return sourceLocation; }
            internal set
            {
                // Setting the same path again, in any letter case, does nothing and does not mark
                // the project dirty; a null stored value throws here.
                if (sourceLocation.Equals(value, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }

                // An empty value clears the source and so switches the project to recalculation
                // mode without any path check.
                if (string.IsNullOrEmpty(value))
                {
                    sourceLocation = value;
                    IsDirty = true;
                    return;
                }

                string localPath = value.StartsWith("\\") ? value.Substring(1) : value;
                // Relative paths are resolved under Data\<instance>\Import\iTest, as in
                // ValidateProject, so the setter and the validator accept the same inputs.
                string pathToSource = !Deployment.IsPathAbsolute(localPath) ? Path.Combine(Deployment.GetPathToDataFolder(), instanceName, "Import", "iTest", localPath) : localPath;
                if (pathToSource.IndexOfAny(Path.GetInvalidPathChars()) != -1)
                {
                    throw new LabCalcException(Strings.SourcePathHaveInvalidChars, ConsoleExitCode.InvalidParameter);
                }

                if (!File.Exists(pathToSource) && !Directory.Exists(pathToSource))
                {
                    throw new LabCalcException(Strings.SourcePathNotExist + "\n\r " + pathToSource, ConsoleExitCode.InvalidParameter);
                }

                if (Directory.Exists(pathToSource) && Directory.GetFiles(pathToSource, "*.dat").Length == 0)
                {
                    throw new LabCalcException(Strings.SourceLocationNotContainDataFiles + "\n\r " + pathToSource, ConsoleExitCode.InvalidParameter);
                }

                // The original value is stored, not the resolved path, so the file keeps the
                // relative form.
                sourceLocation = value;
                IsDirty = true;
            }
        }

        /// <summary>
        /// Gets or sets target test data location, could be either "*Auto" or full path to data folder
        /// Resets Dirty flag if changed
        /// </summary>
        public string TargetLocation
        {
            get { return targetLocation; }
            internal set
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    throw new LabCalcException("Target location is empty.", ConsoleExitCode.InvalidParameter);
                }

                // The result of this expression is discarded, so any non-blank string is stored as
                // the target location.
                _ = value != "*Auto" ? Path.IsPathRooted(value) : false;

                targetLocation = value;
                IsDirty = true;
            }
        }

        /// <summary>
        /// Gets or sets uint database location, could be either empty string or full URI to file
        /// Resets Dirty flag if changed
        /// </summary>
        public string UnitDb
        {
            get { return unitDb; }
            private set
            {
                if (unitDb.Equals(value, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }

                // Validating builds a new unit provider and stores it in the unitProvider field
                // before the value is accepted, so a rejected value still replaces the provider.
                string result = ValidateUnitDb(value);
                if (!string.IsNullOrEmpty(result))
                {
                    throw new LabCalcException(result, ConsoleExitCode.InvalidParameter);
                }

                unitDb = value;
                IsDirty = true;
            }
        }

        /// <summary>
        /// Gets Test Data Bank which should be used by service to save and manipulate with test data
        /// </summary>
        public string TestDb { get; private set; }

        /// <summary>
        /// Gets encoding used for reading and writting of import/export data files
        /// Falls back to Windows-1252 when the stored value is not valid
        /// </summary>
        public string Encoding
        {
            get { return encoding; }
        }

        /// <summary>
        /// Gets or sets mapping file for input data
        /// Resets Dirty flag if changed
        /// </summary>
        public string MapInput
        {
            get { return mapInput; }
            internal set
            {
                if (mapInput.Equals(value, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }

                // An empty value removes the input mapping and skips validation; the command line
                // then leaves out the -mi option.
                if (string.IsNullOrEmpty(value))
                {
                    mapInput = value;
                    IsDirty = true;
                    return;
                }

                string result;
                string[] errs;
                result = MappingFileModel.ValidateMappingFile(value, out errs);
                if (!string.IsNullOrEmpty(result))
                {
                    throw new LabCalcException(result, ConsoleExitCode.InvalidParameter);
                }

                // A file that loads but has mapping errors is still rejected, so only fully valid
                // mapping files are stored.
                if (errs.Length > 0)
                {
                    throw new LabCalcException(string.Format("Mapping file '{0}' have {1} mapping errors.", value, errs.Length), ConsoleExitCode.InvalidParameter);
                }

                mapInput = value;
                IsDirty = true;
            }
        }

        /// <summary>
        /// Gets or sets mapping file for output data
        /// Resets Dirty flag if changed
        /// </summary>
        public string MapOutput
        {
            get { return mapOutput; }
            internal set
            {
                if (mapOutput.Equals(value, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }

                // An empty value removes the output mapping; the command line then leaves out the
                // -mo option.
                if (string.IsNullOrEmpty(value))
                {
                    mapOutput = value;
                    IsDirty = true;
                    return;
                }

                string result;
                string[] errs;
                result = MappingFileModel.ValidateMappingFile(value, out errs);
                if (!string.IsNullOrEmpty(result))
                {
                    throw new LabCalcException(result, ConsoleExitCode.InvalidParameter);
                }

                if (errs.Length > 0)
                {
                    throw new LabCalcException(string.Format("Mapping file '{0}' have {1} mapping errors.", value, errs.Length), ConsoleExitCode.InvalidParameter);
                }

                mapOutput = value;
                IsDirty = true;
            }
        }

        /// <summary>
        /// Gets or sets persistance for test data in Test Databank that will survive over test
        /// Resets Dirty flag if changed
        /// </summary>
        public int Persistance
        {
            get { return persistance; }
            internal set
            {
                if (persistance == value)
                {
                    return;
                }

                // Only 0 and 1 are accepted: 1 keeps the test data in the test database and 0
                // removes it when the calculation finishes.
                if (value != 0 && value != 1)
                {
                    throw new LabCalcException(string.Format("'{0}' is not a valid test persistence value. Please set '1' to store test data in test database or '0' to remove it when calculation will be finished.", value), ConsoleExitCode.InvalidParameter);
                }

                persistance = value;
                IsDirty = true;
            }
        }

        /// <summary>
        /// Gets session id of the last run.
        /// </summary>
        public string Ssid
        {
            get; private set;
        }

        /// <summary>
        /// Gets cleanup test ssid of run.
        /// </summary>
        public string SsidCleanUpTest
        {
            get; private set;
        }

        /// <summary>
        /// Gets or sets logging level, all diagnostics messages at this level or higher will be logged
        /// Resets Dirty flag if changed
        /// </summary>
        public LogLevel LogLevel
        {
            get { return logLevel; }
            internal set
            {
                if (logLevel == value)
                {
                    return;
                }

                logLevel = value;
                IsDirty = true;
            }
        }

        #endregion public members of project

        #region run

        /// <summary>
        /// Executes the calculation with the current project settings
        /// </summary>
        /// <param name="output">text writer which will be used to redirect output stream of executed child process</param>
        public void Run(TextWriter output)
        {
            // Results of the previous run are cleared and saved before starting, so the file no
            // longer shows old logs or exit codes if this run fails.
            LogFileExecutor = string.Empty;
            LogFileExecutorCleanUp = string.Empty;
            LogFileImport = string.Empty;
            LogFileCalculation = string.Empty;
            LogFileExport = string.Empty;
            trackerLog = string.Empty;
            ExitCode = ConsoleExitCode.Undefined;
            ExitCodeCleanUpTest = ConsoleExitCode.Undefined;
            Save();

            // prepare to init and run service
            if (tokenSource != null)
            {
                tokenSource.Dispose();
            }

            tokenSource = new CancellationTokenSource();

            // initialize configuration of service
            Dictionary<string, string> keys = new Dictionary<string, string>();
            keys.Add(Constants.Uri.KeyI, instanceName);
            keys.Add(Constants.Uri.KeyN, testName);
            if (!string.IsNullOrWhiteSpace(sourceLocation))
            {
                keys.Add(Constants.Uri.KeyS, sourceLocation);
            }

            keys.Add(Constants.Uri.KeyT, targetLocation);
            // Empty values are still passed under some keys so the executor always receives the
            // full set.
            keys.Add(Constants.Uri.KeyM, string.Empty);
            keys.Add(Constants.Uri.KeyMI, mapInput);
            keys.Add(Constants.Uri.KeyMO, mapOutput);
            // The task id follows the same rule as the command line: a source location means
            // CalcTest, none means ReCalc.
            string taskId = !string.IsNullOrEmpty(sourceLocation) ? "CalcTest" : "ReCalc";
            keys.Add(Constants.Uri.KeyTid, taskId);
            keys.Add(Constants.Uri.KeyEncoding, encoding);
            keys.Add(Constants.Uri.KeyUdb, unitDb);
            keys.Add(Constants.Uri.KeyTdb, TestDb);
            keys.Add(Constants.Uri.KeyP, persistance.ToString());
            keys.Add(Constants.Uri.KeyL, ((int)logLevel).ToString());
            keys.Add(Constants.Uri.KeyCS, DllName);
            keys.Add(Constants.Uri.KeySlice, string.Empty);

            // just emulate server - client behavior when console application starts and return data back
            Executor executor = new Executor();
            ExecutionStamp = DateTime.Now;

            // perform clean up before actual calculation
            if (IsCleanUpTest == true)
            {
                // The clean-up step gets its own session id and core, so its logs can be told
                // apart from the calculation that follows.
                keys[Constants.Uri.KeySsid] = SettingsExtensions.GenerateSessionID();
                SsidCleanUpTest = keys[Constants.Uri.KeySsid];
                Core coreCleanUp = Core.StandAloneInitialize(new ApplicationSettings(new string[] { "-i", keys[Constants.Uri.KeyI], "-ssid", keys[Constants.Uri.KeySsid], "-l", keys[Constants.Uri.KeyL] }, true));
                // The clean-up exit code is recorded but not checked, so the calculation runs even
                // if clean-up fails.
                ExitCodeCleanUpTest = executor.ExecuteCommand(keys, "CleanUpTest", coreCleanUp, tokenSource.Token, output);
            }

            // A new session id is taken for each run; the log search below depends on it being
            // unique within the trace folders.
            keys[Constants.Uri.KeySsid] = SettingsExtensions.GenerateSessionID();
            Ssid = keys[Constants.Uri.KeySsid];
            Core core = Core.StandAloneInitialize(new ApplicationSettings(new string[] { "-i", keys[Constants.Uri.KeyI], "-ssid", keys[Constants.Uri.KeySsid], "-l", keys[Constants.Uri.KeyL] }, true));
            ExitCode = executor.ExecuteCommand(keys, taskId, core, tokenSource.Token, output);

            // fill up log properties - we do a scaning through trace folders for every log file
            string appTraceFolder = Path.Combine(Deployment.GetPathToDataFolder(), instanceName, "Trace");
            string path, fileFound;

            path = Path.Combine(appTraceFolder, Deployment.LabCalcAssemblyPaths["BRARANIX.LabCalc.LaunchPad"]);
            // The mask alone also matches names where the id is in the middle, so the base name
            // must end with the session id; the first match wins and a missing folder throws.
            fileFound = Directory.GetFiles(path, "*" + Ssid + ".log").Where(f => Path.GetFileNameWithoutExtension(f).EndsWith(Ssid)).FirstOrDefault();
            if (!string.IsNullOrEmpty(fileFound))
            {
                LogFileExecutor = fileFound;
            }

            if (IsCleanUpTest == true)
            {
                fileFound = Directory.GetFiles(path, "*" + SsidCleanUpTest + ".log").Where(f => Path.GetFileNameWithoutExtension(f).EndsWith(SsidCleanUpTest)).FirstOrDefault();
                if (!string.IsNullOrEmpty(fileFound))
                {
                    LogFileExecutorCleanUp = fileFound;
                }
            }

            path = Path.Combine(appTraceFolder, Deployment.LabCalcAssemblyPaths["BRARANIX.LabCalc.ImporterITest"]);
            fileFound = Directory.GetFiles(path, "*" + Ssid + ".log").Where(f => Path.GetFileNameWithoutExtension(f).EndsWith(Ssid)).FirstOrDefault();
            if (!string.IsNullOrEmpty(fileFound))
            {
                LogFileImport = fileFound;
            }

            path = Path.Combine(appTraceFolder, Deployment.LabCalcAssemblyPaths["BRARANIX.LabCalc.Calculator"]);
            fileFound = Directory.GetFiles(path, "*" + Ssid + ".log").Where(f => Path.GetFileNameWithoutExtension(f).EndsWith(Ssid)).FirstOrDefault();
            if (!string.IsNullOrEmpty(fileFound))
            {
                LogFileCalculation = fileFound;
            }

            path = Path.Combine(appTraceFolder, Deployment.LabCalcAssemblyPaths["BRARANIX.LabCalc.ExporterITest"]);
            fileFound = Directory.GetFiles(path, "*" + Ssid + ".log").Where(f => Path.GetFileNameWithoutExtension(f).EndsWith(Ssid)).FirstOrDefault();
            if (!string.IsNullOrEmpty(fileFound))
            {
                LogFileExport = fileFound;
            }

            // The saved file now holds the found log paths and exit codes, and the run's settings
            // are stored with them.
            Save();
        }

        /// <summary>
        /// Break executed thread
        /// </summary>
        public void Break()
        {
            // Before the first Run there is no source, so Break does nothing.
            if (tokenSource != null)
            {
                tokenSource.Cancel();
            }
        }

        /// <summary>
        /// Tries to get tracker log
        /// </summary>
        /// <param name="fileName">out parameter</param>
        /// <returns>Empty string if succeded, otherwise an error message</returns>
        public string TryGetTrackerFileName(out string fileName)
        {
            fileName = string.Empty;
            // "*Auto" means no run has taken place, so there is no session id to search for.
            if (string.IsNullOrWhiteSpace(Ssid) || Ssid == "*Auto")
            {
                return string.Format(Strings.SsidCouldNotBeEmptyOr0, "*Auto");
            }

            if (!Deployment.ResolveUtilitiesAutoValueKeyN(testName, SourceLocation, out string resolvedTestName))
            {
                return string.Format(Strings.TrackerLogCannotResolveTestName0, testName);
            }

            // Tracker files are named "<test>_<instance>_<ssid>" with any suffix, for example
            // "T01_Inst_abc123.ltf".
            string ssidSign = resolvedTestName + "_" + instanceName + "_" + Ssid + "*";
            string pathToFolder = Deployment.GetPathToTrackerLogFolder(instanceName, resolvedTestName);
            if (!Directory.Exists(pathToFolder))
            {
                return string.Format(Strings.TrackerLogFolderForTest0NotExistInInstance1, resolvedTestName, instanceName);
            }

            string[] files = Directory.GetFiles(pathToFolder, ssidSign);
            if (files.Length == 0)
            {
                return string.Format(Strings.TrackerLogNeverCreatedForTest0Ssid1, resolvedTestName, Ssid);
            }

            // see whether tracker log is in progress
            var inProgress = files.Where(n => n.EndsWith(".lctmp"));
            if (inProgress != null && inProgress.Count() > 0)
            {
                return string.Format(Strings.CreationOfTrackerLogIsInProgressForSsid0, Ssid);
            }

            // A file is returned only when exactly one ".ltf" file matches; otherwise the call
            // still succeeds with an empty name.
            if (files.Length == 1 && Path.GetExtension(files[0]) == ".ltf")
            {
                fileName = files[0];
            }

            // remember to project file
            trackerLog = fileName;
            Save();

            return string.Empty;
        }

        #endregion run

        #region saving and closing

        /// <summary>
        /// Save project to assigned name
        /// </summary>
        /// <returns>Empty string if succeded, otherwise an error message</returns>
        public string Save()
        {
            // A new project has no file yet, so the ini file is created at the current full path.
            if (IsNew || launchFile == null)
            {
                launchFile = new IniFile(FullProjectPath);
            }

            string result = WriteProperties(launchFile);
            if (!string.IsNullOrEmpty(result))
            {
                return result;
            }

            IsNew = false;
            // The dirty flag is cleared only after every key was written; on failure the project
            // stays dirty. The command line is rebuilt first, as a clean project returns it cached.
            if (IsDirty)
            {
                BuildCommandLine();
            }

            IsDirty = false;

            return string.Empty;
        }

        /// <summary>
        /// Save project to another file
        /// </summary>
        /// <param name="fullPathToFile">full path to project file</param>
        /// <param name="overrideExisting">allow overwritting</param>
        /// <returns>Empty string if succeded, otherwise an error message</returns>
        public string SaveAs(string fullPathToFile, bool overrideExisting)
        {
            string result = string.Empty;

            // The copy is written through its own ini file: the project keeps its own file, which
            // later Save calls write.
            IniFile copy = new IniFile(fullPathToFile);

            // overriding file is prohibited
            if (File.Exists(fullPathToFile) && !overrideExisting)
            {
                result = string.Format(Strings.FileAlreadyExist_Overwrite, fullPathToFile);
                return result;
            }

            result = WriteProperties(copy);
            if (!string.IsNullOrEmpty(result))
            {
                return result;
            }

            IsNew = false;
            if (IsDirty)
            {
                BuildCommandLine();
            }

            IsDirty = false;

            // this explicit call support editor to be correct after overriding another project file
            result = ReadProject(fullPathToFile, out LaunchProject launchProject);
            if (!string.IsNullOrEmpty(result))
            {
                return result;
            }

            return string.Empty;
        }

        #endregion saving and closing

        /// <summary>
        /// Overriden for using LaunchProject as hash key element
        /// </summary>
        /// <param name="obj">object to compare</param>
        /// <returns>Always true if object is LaunchProject with same full path</returns>
        public override bool Equals(object obj)
        {
            // Equality is by path id only; GetHashCode is not overridden here, so dictionaries and
            // sets will not use this comparison.
            if (obj is LaunchProject other && other.ID == this.ID)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns full path to project file
        /// </summary>
        /// <returns>full path to project file</returns>
        public override string ToString()
        {
            if (string.IsNullOrWhiteSpace(FullProjectPath))
            {
                return base.ToString();
            }

            return FullProjectPath;
        }

        #region helpers

        /// <summary>
        /// Verifies whether calcset is valid or not
        /// </summary>
        /// <param name="pathToCalcSetDll">full path to calc set dll</param>
        /// <returns>Empty string if so, otherwise an error</returns>
        private static string ValidateCalcSetDll(string pathToCalcSetDll)
        {
            if (string.IsNullOrEmpty(pathToCalcSetDll) || !Path.IsPathRooted(pathToCalcSetDll) || pathToCalcSetDll.IndexOfAny(Path.GetInvalidPathChars()) != -1 || !File.Exists(pathToCalcSetDll))
            {
                return string.Format(Strings.CalcSetAssembly0NotExist, pathToCalcSetDll);
            }

            // The outer check requires a rooted path to an existing file; the extension method
            // then does the further checks on the assembly.
            return pathToCalcSetDll.ValidateCalcSetDll();
        }

        /// <summary>
        /// Validate Unit database:
        /// First resolve unit provider class by instance configuration and instanciate it with path To unit database ,
        /// second perform call only if unit provider not fail due the call.
        /// </summary>
        /// <param name="udb">unit database</param>
        /// <returns>Empty string if it valid, otherwise an error</returns>
        private string ValidateUnitDb(string udb)
        {
            try
            {
                // resolve provider class and instantiate it with provided path to db file
                ApplicationSettings appSettings = new ApplicationSettings(new string[] { "-i", instanceName }, true);
                // The provider assembly and type come from the instance settings, so an empty or
                // unknown instance name fails here and is returned as an error message.
                string providerAssembly = appSettings.SharedOptions[Constants.Uri.UnitTransformationAssemblyKey];
                string providerType = appSettings.SharedOptions[Constants.Uri.UnitTransformationTypeKey];

                unitProvider = EnvironmentInitializer.InstantiateDescendant<IUnitProvider>(providerAssembly, providerType, new object[] { udb });

                // if there is errors get them
                if (unitProvider.InitializationLog != null && unitProvider.InitializationLog.Count() > 0)
                {
                    // Only error and fatal entries fail the check; warnings are allowed.
                    if (unitProvider.InitializationLog.Where(i => i.Item1 == LogMessageType._200_Error || i.Item1 == LogMessageType._300_Fatal).Count() > 0)
                    {
                        return string.Format(Strings.CoudNotInitUnitProvider0WithUdb1, providerType, udb);
                    }
                }
            }
            catch (Exception e)
            {
                return e.Message;
            }

            return string.Empty;
        }

        /// <summary>
        /// read launch project file from disk
        /// </summary>
        /// <param name="file">old fashion ini file to read from</param>
        /// <returns>Empty string if succeded, otherwise an error message</returns>
        private string ReadSettings(IniFile file)
        {
            if (!file.GetSections().Contains("Settings"))
            {
                return string.Format(Strings.Project0NotContainSect1, file.IniFileName, "Settings");
            }

            try
            {
                // read proper settings
                DllName = file.GetKey("Settings", "CalcSetLocation", string.Empty);
                sourceLocation = file.GetKey("Settings", "SourceLocation", string.Empty);
                targetLocation = file.GetKey("Settings", "TargetLocation", string.Empty);
                testName = file.GetKey("Settings", "TestName", string.Empty);
                TestDb = file.GetKey("Settings", "TestDataBase", "Cache");
                mapInput = file.GetKey("Settings", "MapInputFile", string.Empty);
                mapOutput = file.GetKey("Settings", "MapOutputFile", string.Empty);
                unitDb = file.GetKey("Settings", "UnitDataBase", string.Empty);
                encoding = file.GetKey("Settings", "Encoding", "Windows-1252");

                // just fix it
                try
                {
                    // An invalid stored encoding is replaced silently, so a read never fails
                    // because of the encoding.
                    _ = System.Text.Encoding.GetEncoding(encoding);
                }
                catch (Exception)
                {
                    encoding = "Windows-1252";
                }

                int iLogLevel = file.GetKey("Settings", "LogLevel", 2);
                // The integer is cast without a range check, so an unknown number gives a LogLevel
                // with no named value.
                logLevel = (LogLevel)iLogLevel;
                persistance = file.GetKey("Settings", "Persistance", 1);
                // The session id in LastRunStatus takes priority; the Settings key is read only
                // when that section is missing.
                Ssid = file.GetSections().Contains("LastRunStatus") ? file.GetKey("LastRunStatus", "SessionID", "*Auto") : file.GetKey("Settings", "SessionID", "*Auto");
            }
            catch (Exception ex)
            {
                return string.Format(Strings.ErrorReadLaunchProjFile01, file.IniFileName, ex.Message);
            }

            return string.Empty;
        }

        /// <summary>
        /// Read launch status of project
        /// </summary>
        /// <param name="file">old fashion ini file to read from</param>
        /// <returns>Empty string if succeded, otherwise an error message</returns>
        private string ReadLastRunStatus(IniFile file)
        {
            if (!file.GetSections().Contains("LastRunStatus"))
            {
                return string.Format(Strings.Project0NotContainSect1, file.IniFileName, "LastRunStatus");
            }

            try
            {
                // read proper settings
                string sValue = file.GetKey("LastRunStatus", "ExitCode", "Undefined");
                if (!string.IsNullOrWhiteSpace(sValue))
                {
                    // Enum.Parse throws for an unknown name, and the catch below turns that into a
                    // read error for the whole project.
                    ExitCode = (ConsoleExitCode)Enum.Parse(typeof(ConsoleExitCode), sValue);
                }

                sValue = file.GetKey("LastRunStatus", "ExitCodeCleanUpTest", "Undefined");
                if (!string.IsNullOrWhiteSpace(sValue))
                {
                    ExitCodeCleanUpTest = (ConsoleExitCode)Enum.Parse(typeof(ConsoleExitCode), sValue);
                }

                cleanUpTest = file.GetKey("LastRunStatus", "CleanUpTest", false);
                LogFileImport = file.GetKey("LastRunStatus", "LogFileImport", string.Empty);
                LogFileExport = file.GetKey("LastRunStatus", "LogFileExport", string.Empty);
                LogFileCalculation = file.GetKey("LastRunStatus", "LogFileCalculation", string.Empty);
                LogFileExecutor = file.GetKey("LastRunStatus", "LogFileExecutor", string.Empty);
                LogFileExecutorCleanUp = file.GetKey("LastRunStatus", "LogFileExecutorCleanUp", string.Empty);
                trackerLog = file.GetKey("LastRunStatus", "TrackerLog", string.Empty);
                SsidCleanUpTest = file.GetKey("LastRunStatus", "SessionIDCleanUpTest", string.Empty);
                string execStamp = file.GetKey("LastRunStatus", "ExecutionStamp", string.Empty);
                // The pattern is the one WriteProperties uses; "ms" there means minutes then
                // seconds, not milliseconds, so parsing matches writing. Unparsable text falls
                // back to the Unix epoch.
                ExecutionStamp = DateTime.TryParseExact(execStamp, "yyyyMMdd HH:mm:ss.ms", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime execStampParsed) ? execStampParsed : Constants.EpochUnix;
            }
            catch (Exception ex)
            {
                return string.Format(Strings.ErrorReadLaunchProjFile01, file.IniFileName, ex.Message);
            }

            return string.Empty;
        }

        /// <summary>
        /// Refreshes cmd line value
        /// </summary>
        /// <returns>Empty string if succeded, otherwise an error message</returns>
        private string BuildCommandLine()
        {
            Dictionary<string, string> errors;
            // ValidateProject goes through ReadProject, which returns this project from the pool,
            // so the current in-memory values are checked; validation also rebuilds the unit
            // provider.
            _ = ValidateProject(FullProjectPath, out errors);

            string pathToExecutable = Path.Combine(Deployment.PathToRootFolderLabCalc, "Binary", "CalculationExecutor", "BRARANIX.LabCalc.Executor.exe");

            // The cached value is cleared first, so an early return leaves it null instead of a
            // stale command line.
            cmdLineValue = null;
            StringBuilder cmdLine = new StringBuilder("\"" + pathToExecutable + "\"");
            if (!string.IsNullOrEmpty(sourceLocation))
            {
                // Each option starts with two spaces because a space is added before the format
                // text, which itself starts with one.
                cmdLine.Append(" " + string.Format(" {0} {1}", "-tid", "CalcTest"));
            }
            else
            {
                cmdLine.Append(" " + string.Format(" {0} {1}", "-tid", "ReCalc"));
            }

            // instance name
            if (errors.ContainsKey("InstanceName"))
            {
                return string.Format(Strings.CouldNotBuildExecutorCommandLine0, errors["InstanceName"]);
            }

            cmdLine.Append(" " + string.Format(" {0} \"{1}\"", "-i", instanceName));

            // calcSet
            if (errors.ContainsKey("DllName"))
            {
                return string.Format(Strings.CouldNotBuildExecutorCommandLine0, errors["DllName"]);
            }

            cmdLine.Append(" " + string.Format(" {0} \"{1}\"", "-cs", DllName));

            // test name
            if (errors.ContainsKey("TestName"))
            {
                return string.Format(Strings.CouldNotBuildExecutorCommandLine0, errors["TestName"]);
            }

            cmdLine.Append(" " + string.Format(" {0} \"{1}\"", "-n", testName));

            // test database
            if (errors.ContainsKey("TestDb"))
            {
                return string.Format(Strings.CouldNotBuildExecutorCommandLine0, errors["TestDb"]);
            }

            cmdLine.Append(" " + string.Format(" {0} {1}", "-tdb", TestDb));

            // test location
            if (!string.IsNullOrWhiteSpace(sourceLocation))
            {
                if (errors.ContainsKey("SourceLocation"))
                {
                    return string.Format(Strings.CouldNotBuildExecutorCommandLine0, errors["SourceLocation"]);
                }

                cmdLine.Append(" " + string.Format(" {0} \"{1}\"", "-s", sourceLocation));
            }

            if (errors.ContainsKey("TargetLocation"))
            {
                return string.Format(Strings.CouldNotBuildExecutorCommandLine0, errors["TargetLocation"]);
            }

            cmdLine.Append(" " + string.Format(" {0} \"{1}\"", "-t", targetLocation));
            if (!string.IsNullOrWhiteSpace(MapInput))
            {
                if (errors.ContainsKey("MapInput"))
                {
                    return string.Format(Strings.CouldNotBuildExecutorCommandLine0, errors["MapInput"]);
                }

                cmdLine.Append(" " + string.Format(" {0} \"{1}\"", "-mi", mapInput));
            }

            if (!string.IsNullOrWhiteSpace(MapOutput))
            {
                if (errors.ContainsKey("MapOutput"))
                {
                    return string.Format(Strings.CouldNotBuildExecutorCommandLine0, errors["MapOutput"]);
                }

                cmdLine.Append(" " + string.Format(" {0} \"{1}\"", "-mo", mapOutput));
            }

            if (errors.ContainsKey("Persistance"))
            {
                return string.Format(Strings.CouldNotBuildExecutorCommandLine0, errors["Persistance"]);
            }

            cmdLine.Append(" " + string.Format(" {0} {1}", "-p", persistance));

            // encoding and unitDb
            // whether its nesssary - example cache db can't use localized data of different kind - e.g. cs or pl
            // for simplicity we always pass encoding as parameter to be executed with correct encoding specified
            if (errors.ContainsKey("Encoding"))
            {
                return string.Format(Strings.CouldNotBuildExecutorCommandLine0, errors["Encoding"]);
            }

            cmdLine.Append(" " + string.Format(" {0} {1}", "-e", encoding));
            if (errors.ContainsKey("UnitDb"))
            {
                return string.Format(Strings.CouldNotBuildExecutorCommandLine0, errors["UnitDb"]);
            }

            cmdLine.Append(" " + string.Format(" {0} \"{1}\"", "-udb", unitDb));

            // log level
            cmdLine.Append(" " + string.Format(" {0} {1}", "-l", (int)LogLevel));

            cmdLineValue = cmdLine.ToString();

            return string.Empty;
        }

        /// <summary>
        /// Writes properties to opened ini file
        /// </summary>
        /// <param name="file">old fashion ini file to write to</param>
        /// <returns>Empty string if succeded, otherwise an error message</returns>
        private string WriteProperties(IniFile file)
        {
            // write status log result
            if (!file.WriteKey("LastRunStatus", "ExitCode", ExitCode.ToString()))
            {
                return string.Format(Strings.CouldNotWriteValue0Prop1File2, ExitCode, "ExitCode", file.IniFileName);
            }

            if (!file.WriteKey("LastRunStatus", "ExitCodeCleanUpTest", ExitCodeCleanUpTest.ToString()))
            {
                return string.Format(Strings.CouldNotWriteValue0Prop1File2, ExitCodeCleanUpTest, "ExitCodeCleanUpTest", file.IniFileName);
            }

            if (!file.WriteKey("LastRunStatus", "CleanUpTest", cleanUpTest))
            {
                return string.Format(Strings.CouldNotWriteValue0Prop1File2, cleanUpTest, "CleanUpTest", file.IniFileName);
            }

            if (!file.WriteKey("LastRunStatus", "LogFileImport", LogFileImport))
            {
                return string.Format(Strings.CouldNotWriteValue0Prop1File2, LogFileImport, "LogFileImport", file.IniFileName);
            }

            if (!file.WriteKey("LastRunStatus", "TrackerLog", trackerLog))
            {
                return string.Format(Strings.CouldNotWriteValue0Prop1File2, trackerLog, "TrackerLog", file.IniFileName);
            }

            if (!file.WriteKey("LastRunStatus", "LogFileExport", LogFileExport))
            {
                return string.Format(Strings.CouldNotWriteValue0Prop1File2, LogFileExport, "LogFileExport", file.IniFileName);
            }

            if (!file.WriteKey("LastRunStatus", "LogFileCalculation", LogFileCalculation))
            {
                return string.Format(Strings.CouldNotWriteValue0Prop1File2, LogFileCalculation, "LogFileCalculation", file.IniFileName);
            }

            if (!file.WriteKey("LastRunStatus", "LogFileExecutor", LogFileExecutor))
            {
                return string.Format(Strings.CouldNotWriteValue0Prop1File2, LogFileExecutor, "LogFileExecutor", file.IniFileName);
            }

            if (!file.WriteKey("LastRunStatus", "LogFileExecutorCleanUp", LogFileExecutorCleanUp))
            {
                return string.Format(Strings.CouldNotWriteValue0Prop1File2, LogFileExecutorCleanUp, "LogFileExecutorCleanUp", file.IniFileName);
            }

            // write ssid
            if (!file.WriteKey("LastRunStatus", "SessionID", Ssid))
            {
                return string.Format(Strings.CouldNotWriteValue0Prop1File2, Ssid, "SessionID", file.IniFileName);
            }

            // write ssid clean up test
            if (!file.WriteKey("LastRunStatus", "SessionIDCleanUpTest", SsidCleanUpTest))
            {
                return string.Format(Strings.CouldNotWriteValue0Prop1File2, SsidCleanUpTest, "SessionIDCleanUpTest", file.IniFileName);
            }

            // write execution stamp
            if (!file.WriteKey("LastRunStatus", "ExecutionStamp", ExecutionStamp.ToString("yyyyMMdd HH:mm:ss.ms")))
            {
                return string.Format(Strings.CouldNotWriteValue0Prop1File2, ExecutionStamp.ToString("yyyyMMdd HH:mm:ss.ms"), "ExecutionStamp", file.IniFileName);
            }

            // write settings
            if (!file.WriteKey("Settings", "CalcSetLocation", DllName))
            {
                return string.Format(Strings.CouldNotWriteValue0Prop1File2, DllName, "CalcSetLocation", file.IniFileName);
            }

            if (!file.WriteKey("Settings", "SourceLocation", sourceLocation))
            {
                return string.Format(Strings.CouldNotWriteValue0Prop1File2, sourceLocation, "SourceLocation", file.IniFileName);
            }

            if (!file.WriteKey("Settings", "TargetLocation", targetLocation))
            {
                return string.Format(Strings.CouldNotWriteValue0Prop1File2, targetLocation, "TargetLocation", file.IniFileName);
            }

            if (!file.WriteKey("Settings", "TestName", testName))
            {
                return string.Format(Strings.CouldNotWriteValue0Prop1File2, testName, "TestName", file.IniFileName);
            }

            if (!file.WriteKey("Settings", "TestDataBase", TestDb))
            {
                return string.Format(Strings.CouldNotWriteValue0Prop1File2, TestDb, "TestDataBase", file.IniFileName);
            }

            if (!file.WriteKey("Settings", "MapInputFile", mapInput))
            {
                return string.Format(Strings.CouldNotWriteValue0Prop1File2, mapInput, "MapInputFile", file.IniFileName);
            }

            if (!file.WriteKey("Settings", "MapOutputFile", mapOutput))
            {
                return string.Format(Strings.CouldNotWriteValue0Prop1File2, mapOutput, "MapOutputFile", file.IniFileName);
            }

            if (!file.WriteKey("Settings", "UnitDataBase", unitDb))
            {
                return string.Format(Strings.CouldNotWriteValue0Prop1File2, unitDb, "UnitDataBase", file.IniFileName);
            }

            if (!file.WriteKey("Settings", "Encoding", encoding))
            {
                return string.Format(Strings.CouldNotWriteValue0Prop1File2, encoding, "Encoding", file.IniFileName);
            }

            if (!file.WriteKey("Settings", "LogLevel", (int)logLevel))
            {
                return string.Format(Strings.CouldNotWriteValue0Prop1File2, logLevel, "LogLevel", file.IniFileName);
            }

            if (!file.WriteKey("Settings", "Persistance", persistance))
            {
                return string.Format(Strings.CouldNotWriteValue0Prop1File2, persistance, "Persistance", file.IniFileName);
            }

            return string.Empty;
        }

        #endregion helpers

        /// <summary>
        /// Represents delegate for dirty flags notifications
        /// </summary>
        public delegate void Notify();
    }
}
