/*
 * Connects the launch pad form to the project pages, to project runs and to saved settings. The
 * View methods read or reuse a project, build a '?'-separated page URI with PageURIEncoder, add it
 * to pageViewQueue and put a new page into the form's container. Execute runs CurrentProject on a
 * single BackgroundWorker: it records the project in RunningProjects and raises
 * ExecutionStateChanged with Executing, and the completion handler removes the project and raises
 * Idle. Restore reads the folders, recent-list limit, log level and recent projects from the INI
 * file, and Store writes them back.
 */
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Logging;
using Localizaton = BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Settings;
using BRARANIX.LabCalc.LaunchPad.Forms;
using DevExpress.XtraBars.Docking2010.Views.Widget;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace BRARANIX.LabCalc.LaunchPad.Models
{
    /// <summary>
    /// Holds navigation and execution state for one LaunchPadForm. The form, its page container and
    /// its accordion all point back to this model through their Tag.
    /// </summary>
    public class LaunchPadModel
    {
        private static int NumberOfHamburgerChildren = 4;
        /// <summary>
        /// The recent-list limit starts at 10. Restore replaces it with a configured value only if
        /// that value is between 10 and 100.
        /// </summary>
        private int maxRecentProjectsCount = 10;
        /// <summary>
        /// Newest projects come first. AddRecentProject and Restore fill this list, and Store
        /// writes each entry's ToString joined with ';'.
        /// </summary>
        private List<LaunchProject> recentProjects;
        /// <summary>
        /// Restore parses this from the Settings\LogLevel key, with LogLevel.Info as the fallback,
        /// and Store writes it back as a number.
        /// </summary>
        private int logLevel;
        /// <summary>
        /// This is the only worker, so at most one project runs at a time.
        /// </summary>
        private BackgroundWorker executor;
        /// <summary>
        /// Set when the viewed project is already in the recent list. ViewRecentProjects encodes
        /// its path into the recent-projects page URI.
        /// </summary>
        private LaunchProject currentlySelectedRecent;
        /// <summary>
        /// Every page URI that has been viewed, in order. AddPageURI appends to it.
        /// </summary>
        private List<string> pageViewQueue;
        /// <summary>
        /// Execute invokes this with Executing on the caller's thread, and EndExecutionProcess
        /// invokes it with Idle when the worker completes.
        /// </summary>
        public Action<LaunchProject, ProjectExecutionStatusEnum> ExecutionStateChanged;


        /// <summary>
        /// Defines various running project instances and their execution status.
        /// </summary>
        /// <remarks>
        /// Running project with their execution status.
        /// </remarks>
        private ConcurrentDictionary<LaunchProject, ProjectExecutionStatusEnum> RunningProjects;

        #region Format strings for page URI.

        /// <summary>
        /// {0} is the selected project's full path, or empty when nothing is selected.
        /// </summary>
        private static readonly string FormatURIPageAllRecentProjects = "PageAllRecentProjects?{0}";

        private static readonly string FormatURIPageParticularProject = "PageParticularProject?{0}";

        /// <summary>
        /// {0} is a file path. PageURIDecoder reads the second placeholder as the item type,
        /// matching the name of SelectedItemTypeEnum.Project or CalcSet.
        /// </summary>
        private static readonly string FormatURIPageAllInstances = "PageAllInstances?{0}?{1}";

        /// <summary>
        /// Uses the same page name as the all-instances format. PageURIDecoder tells the two apart
        /// only by the part count: four parts instead of three, with the instance name last.
        /// </summary>
        private static readonly string FormatURIPageParticularInstance = "PageAllInstances?{0}?{1}?{2}";

        #endregion Format strings for page URI.

        #region Constructors

        public LaunchPadModel(LaunchPadForm launchPadForm)
        {
            MainLaunchPadForm = launchPadForm;
            // Each control's Tag points to this model, so code that holds only the form or a
            // control can reach the model.
            MainLaunchPadForm.Tag = this;
            MainPageContainer = MainLaunchPadForm.ControlContainer;
            MainPageContainer.Tag = this;
            MainAccordion = MainLaunchPadForm.NavigationControl;
            MainAccordion.Tag = this;
            recentProjects = new List<LaunchProject>();
            pageViewQueue = new List<string>();
            RunningProjects = new ConcurrentDictionary<LaunchProject, ProjectExecutionStatusEnum>();
            // Progress reporting is off and cancellation is allowed. ExecuteImplement does the
            // work and EndExecutionProcess cleans up after it.
            executor = new BackgroundWorker()
            {
                WorkerReportsProgress = false,
                WorkerSupportsCancellation = true
            };
            executor.DoWork += ExecuteImplement;
            executor.RunWorkerCompleted += EndExecutionProcess;
        }
        #endregion Constructors

        #region Properties

        public LaunchPageTypeEnum CurrentPageType
        {
            get;private set;
        }

        public DevExpress.XtraBars.FluentDesignSystem.FluentDesignFormContainer MainPageContainer
        {
            get;
        }

        public string LastOpenCalcSetFolder { get; set; } = string.Empty;

        public string LastOpenLaunchFileFolder { get; set; } = string.Empty;

        public LaunchPadForm MainLaunchPadForm
        {
            get;
        }

        public DevExpress.XtraBars.Navigation.AccordionControl MainAccordion
        {
            get;
        }

        /// <summary>
        /// Maximum number of recent openned projects.
        /// </summary>
        /// <remarks>
        /// Value is read from the application settings.
        /// </remarks>
        public int MaxRecentProjectsCount
        {
            get { return maxRecentProjectsCount; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns an empty string on success, otherwise the message from reading the project or
        /// encoding the URI.
        /// </summary>
        public string ViewCurrentProject(string projectURI)
        {
            string returnMessage;
            // The project is read from disk on every call. If the read fails, the method returns
            // before any state or page changes.
            returnMessage = LaunchProject.ReadProject(projectURI, out LaunchProject project);
            if (!string.IsNullOrEmpty(returnMessage))
                return returnMessage;
            returnMessage = PageURIEncoder(out string pageURI, FormatURIPageParticularProject, project.FullProjectPath);
            if (!string.IsNullOrEmpty(returnMessage))
                return returnMessage;
            // CurrentProject and the page type change only after the read and the encoding both
            // succeed, so a failure leaves the previous page and project in place.
            CurrentProject = project;
            CurrentPageType = LaunchPageTypeEnum.PageParticularProject;
            AddPageURI(pageURI);
            // Clean current page.
            for (int i = 0; i < MainPageContainer.Controls.Count; i++)
                MainPageContainer.Controls[i].Dispose();

            PageParticularProject projectPage = new PageParticularProject(this);
            MainPageContainer.Controls.Add(projectPage);
            projectPage.Dock = DockStyle.Fill;
            // Any active run makes the new page show CurrentProject as Executing. Only the count
            // is checked, not which project is running.
            if(RunningProjects.Count > 0)
                projectPage.ProjectStatusChanged(CurrentProject, ProjectExecutionStatusEnum.Executing);
            // Remembers the selection so that returning to the recent list can encode this
            // project's path.
            if (recentProjects.Contains(CurrentProject))
                currentlySelectedRecent = CurrentProject;
            return string.Empty;
        }

        public string ViewRecentProjects()
        {
            string returnMessage = string.Empty;
            // With no remembered selection the path is empty, which PageURIEncoder accepts. For
            // example, it gives "PageAllRecentProjects?".
            string fullProjectPath = currentlySelectedRecent != null ? currentlySelectedRecent.FullProjectPath : string.Empty;
            returnMessage = PageURIEncoder(out string pageURI, FormatURIPageAllRecentProjects, fullProjectPath);
            if (!string.IsNullOrEmpty(returnMessage))
                return returnMessage;

            CurrentPageType = LaunchPageTypeEnum.PageAllRecentProjects;
            AddPageURI(pageURI);
            // Clean current page.
            for (int i = 0; i < MainPageContainer.Controls.Count; i++)
                MainPageContainer.Controls[i].Dispose();

            PageAllRecentProjects projectPage = new PageAllRecentProjects(this);
            MainPageContainer.Controls.Add(projectPage);
            projectPage.Dock = DockStyle.Fill;
            if (RunningProjects.Count > 0)
                projectPage.ProjectStatusChanged(CurrentProject, ProjectExecutionStatusEnum.Executing);
            return string.Empty;
        }

        public string ViewAllInstances(bool filterProjects)
        {
            return string.Empty;
        }

        public string ViewParticularInstance(bool filterProjects, string instanceName)
        {
            return string.Empty;
        }

        /// <summary>
        /// Gets information about current edited project.
        /// </summary>
        /// <remarks>
        /// Project is read using method <see cref="LaunchProject.ReadProject(string, out LaunchProject)"/>.
        /// </remarks>
        public LaunchProject CurrentProject
        {
            get;
            private set;
        }

        public List<LaunchProject> RecentProjects
        {
            get { return recentProjects; }
        }

        public List<string> AllInstances
        {
            get;
        }

        public string GetTilesOfInstances(List<string> instances, bool filterProjects, out List<string> selectedURIs)
        {
            selectedURIs = new List<string>();
            return string.Empty;
        }

        /// <summary>
        /// Defines various running project instances and their execution status.
        /// </summary>
        public Dictionary<LaunchProject, ProjectExecutionStatusEnum> CurrentExecutorProcesses
        {
            get
            {
                // Returns a new Dictionary copied from the concurrent one, so callers can
                // enumerate or change it without touching RunningProjects.
                if (RunningProjects != null)
                    return new Dictionary<LaunchProject, ProjectExecutionStatusEnum>(RunningProjects);
                else
                    return new Dictionary<LaunchProject, ProjectExecutionStatusEnum>();
            }

        }

        /// <summary>
        /// Returns an empty string after starting or breaking a run, and also when an exception is
        /// caught and logged. Returns a message only when CurrentProject is null.
        /// </summary>
        public string Execute()
        {
            string result = string.Empty;
            // Defensive programming.
            if (CurrentProject == null)
                return "Project is null.";

            try
            {
                // A call made while the project is registered or the worker is busy goes to Break
                // instead. So the same command starts a run and then stops it, and the IsBusy
                // check keeps RunWorkerAsync from being called on a running worker.
                if (!RunningProjects.ContainsKey(CurrentProject) && !executor.IsBusy)
                {
                    MainLaunchPadForm.OutputBox.ClearOutput();
                    // The project is registered before the worker starts, so later Execute calls
                    // and the View methods already see it as running.
                    RunningProjects.TryAdd(CurrentProject, ProjectExecutionStatusEnum.Executing);

                    // The run moves the project to the front of the recent list.
                    AddRecentProject(CurrentProject);
                    ExecutionStateChanged.Invoke(CurrentProject, ProjectExecutionStatusEnum.Executing);

                    executor.RunWorkerAsync(CurrentProject);
                }
                else
                {
                    CurrentProject.Break();
                }

            }
            catch (Exception ex) 
            {
                GlobalCore.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.Error, ex.Message);

                return result; 
            }
            return string.Empty;
        }

        public Core GlobalCore { get { return Core.Instance; } }

        /// <summary>
        /// Store application state before close to the persistent storage.
        /// </summary>
        public string Store()
        {
            string returnMessage = string.Empty;
            // Any null in this chain leaves the accessor null. Each WriteKey below then yields
            // null, and the comparison with true counts that as a failure.
            IniFileAccessor iniFileAccessor = GlobalCore?.ApplicationSettings?.LocalIniFileAccessor;
            // The file name is used only in error messages. If settings give none, it falls back
            // to "BRARANIX.LabCalc.LaunchPadConfig.ini".
            string iniFileName = iniFileAccessor?.FileSettings?.IniFileName ??
                string.Format("{0}Config.ini", "BRARANIX.LabCalc.LaunchPad");
            string uri = string.Format("{0}\\{1}", "Settings", "LastOpenCalcSetFolder");
            // The first failed key gets the full localized message, and each later failed key is
            // appended after "; ". For example, two failures produce the message naming the first
            // key, followed by "; Settings\LastOpenLaunchFileFolder".
            if (iniFileAccessor?.WriteKey(uri, LastOpenCalcSetFolder) != true)
            {
                returnMessage = string.Format(Localizaton.Strings.WriteErrorToIniFile0ForKeys1,
                    iniFileName, uri);
            }
            uri = string.Format("{0}\\{1}", "Settings", "LastOpenLaunchFileFolder");
            if (iniFileAccessor?.WriteKey(uri, LastOpenLaunchFileFolder) != true)
            {
                if (string.IsNullOrEmpty(returnMessage))
                    returnMessage = string.Format(Localizaton.Strings.WriteErrorToIniFile0ForKeys1,
                        iniFileName, uri);
                else
                    returnMessage += "; " + uri;
            }
            if (iniFileAccessor?.WriteKey(Constants.Uri.MaxRecentlProjectsCountUri, maxRecentProjectsCount.ToString()) != true)
            {
                if (string.IsNullOrEmpty(returnMessage))
                    returnMessage = string.Format(Localizaton.Strings.WriteErrorToIniFile0ForKeys1,
                        iniFileName, Constants.Uri.MaxRecentlProjectsCountUri);
                else
                    returnMessage += "; " + Constants.Uri.MaxRecentlProjectsCountUri;
            }
            // string.Join<T> calls ToString on each LaunchProject. Restore later splits this value
            // on ';' and reads each part as a project URI.
            string recentProjectsString = string.Join<LaunchProject>(";", recentProjects);
            if (iniFileAccessor?.WriteKey(Constants.Uri.RecentlyExecutedProjectsUri, recentProjectsString) != true)
            {
                if (string.IsNullOrEmpty(returnMessage))
                    returnMessage = string.Format(Localizaton.Strings.WriteErrorToIniFile0ForKeys1,
                        iniFileName, Constants.Uri.RecentlyExecutedProjectsUri);
                else
                    returnMessage += "; " + Constants.Uri.RecentlyExecutedProjectsUri;
            }
            uri = string.Format("{0}\\{1}", "Settings", "LogLevel");
            if (iniFileAccessor?.WriteKey(uri, logLevel.ToString()) != true)
            {
                if (string.IsNullOrEmpty(returnMessage))
                    returnMessage = string.Format(Localizaton.Strings.WriteErrorToIniFile0ForKeys1,
                        iniFileName, uri);
                else
                    returnMessage += "; " + uri;
            }
            return returnMessage;
        }


        /// <summary>
        /// Returns an empty string when every key reads cleanly, otherwise one message that lists
        /// the keys that failed. Missing values are replaced with defaults, so the model stays
        /// usable either way.
        /// </summary>
        public string Restore()
        {
            string returnMessage = string.Empty;
            IniFileAccessor iniFileAccessor = GlobalCore?.ApplicationSettings?.LocalIniFileAccessor;
            string iniFileName = iniFileAccessor?.FileSettings?.IniFileName ??
                string.Format("{0}Config.ini", "BRARANIX.LabCalc.LaunchPad");
            string uri = string.Format("{0}\\{1}", "Settings", "LastOpenCalcSetFolder");
            LastOpenCalcSetFolder = iniFileAccessor?.ReadKey(uri);
            // A missing or blank folder falls back to the deployment data folder and is reported.
            if (string.IsNullOrWhiteSpace(LastOpenCalcSetFolder))
            {
                LastOpenCalcSetFolder = Deployment.GetPathToDataFolder();
                returnMessage = string.Format(Localizaton.Strings.ReadErrorFromIniFile0ForKeys1,
                    iniFileName, uri);
            }
            uri = string.Format("{0}\\{1}", "Settings", "LastOpenLaunchFileFolder");
            LastOpenLaunchFileFolder = iniFileAccessor?.ReadKey(uri);
            if (string.IsNullOrWhiteSpace(LastOpenLaunchFileFolder))
            {
                LastOpenLaunchFileFolder = Deployment.GetPathToDataFolder();
                if (string.IsNullOrEmpty(returnMessage))
                    returnMessage = string.Format(Localizaton.Strings.ReadErrorFromIniFile0ForKeys1,
                        iniFileName, uri);
                else
                    returnMessage += "; " + uri;
            }
            // Examples: "25" becomes 25. "5" or "200" falls back to 10 with the range message. A
            // missing value or "abc" falls back to 10 with the read error.
            string maxCountString = iniFileAccessor?.ReadKey(Constants.Uri.MaxRecentlProjectsCountUri);
            if (string.IsNullOrWhiteSpace(maxCountString) ||
                !int.TryParse(maxCountString, out int intValue))
            {
                maxRecentProjectsCount = 10;
                if (string.IsNullOrEmpty(returnMessage))
                    returnMessage = string.Format(Localizaton.Strings.ReadErrorFromIniFile0ForKeys1,
                        iniFileName, Constants.Uri.MaxRecentlProjectsCountUri);
                else
                    returnMessage += "; " + Constants.Uri.MaxRecentlProjectsCountUri;
            }
            else if (intValue < 10 || intValue > 100)
            {
                // The range message is used only when this is the first problem. Otherwise only
                // the key name is appended.
                maxRecentProjectsCount = 10;
                if (string.IsNullOrEmpty(returnMessage))
                    returnMessage = String.Format(Localizaton.Strings.ValueOf0ExeedsRange10to100DefaultValueOf10WillBeUsed,
                        "MaxRecentProjectsCount");
                else
                    returnMessage += "; " + Constants.Uri.MaxRecentlProjectsCountUri;
            }
            else
                maxRecentProjectsCount = intValue;
            uri = string.Format("{0}\\{1}", "Settings", "LogLevel");
            // TryParse fails on a null key value too, so a missing accessor or key leaves logLevel
            // at Info.
            if (!int.TryParse(iniFileAccessor?.ReadKey(uri), out logLevel))
            {
                logLevel = (int)LogLevel.Info;
                if (string.IsNullOrEmpty(returnMessage))
                    returnMessage = string.Format(Localizaton.Strings.ReadErrorFromIniFile0ForKeys1,
                        iniFileName, uri);
                else
                    returnMessage += "; " + uri;
            }

            // This local variable hides the recentProjects field, which is why the field is
            // written as this.recentProjects below.
            string recentProjects = iniFileAccessor?.ReadKey(Constants.Uri.RecentlyExecutedProjectsUri);
            if (!string.IsNullOrWhiteSpace(recentProjects))
            {
                List<string> projectURIs = new List<string>(recentProjects.Split(
               new char[] { ';' }));
                // At most maxRecentProjectsCount entries are read, so with a limit of 10 a stored
                // list of 15 loads only the first 10.
                int max = projectURIs.Count < maxRecentProjectsCount ? projectURIs.Count : maxRecentProjectsCount;
                for (int i = 0; i < max; i++)
                {
                    // A project that cannot be read is logged and skipped, so the loaded list can
                    // be shorter than the stored one.
                    string retMsg = LaunchProject.ReadProject(projectURIs[i], out LaunchProject project);
                    if (string.IsNullOrEmpty(retMsg))
                        this.recentProjects.Add(project);
                    else
                        GlobalCore.Logger.WriteLogMessage(LogMessageType.Info, LogLevel.Error,
                            retMsg);
                }
            }
            return returnMessage;
        }

        public string BeginPageURI()
        {
            return string.Empty;
        }

        public string NextPageURI()
        {
            return string.Empty;
        }

        public string EndPageURI()
        {
            return string.Empty;
        }

        public string PreviousPageURI()
        {
            return string.Empty;
        }

        /// <summary>
        /// Rejects a null or empty URI with a message. Otherwise it appends, and recreates the list
        /// if it is null.
        /// </summary>
        public string AddPageURI(string pageURI)
        {          
            if (string.IsNullOrEmpty(pageURI))
                return "Page URI is empty.";
            if (pageViewQueue == null)
                pageViewQueue = new List<string> { pageURI };
            else
                pageViewQueue.Add(pageURI);
            return string.Empty;
        }

        public string ViewPageFromNavigationQueue(string pageURI)
        {
            return string.Empty;
        }

        /// <summary>
        /// Moves a project that is already in the list to the front. Otherwise it inserts the
        /// project at the front and keeps the list no longer than maxRecentProjectsCount.
        /// </summary>
        private void AddRecentProject(LaunchProject project)
        {
            if (recentProjects.Contains(project))
            {
                recentProjects.Remove(project);
                recentProjects.Insert(0, project);
            }
            else
            {
                // When full, only the first max-1 entries are kept before the insert. With a limit
                // of 10 and 10 entries, 9 remain and the new one makes 10 again.
                if (recentProjects.Count >= maxRecentProjectsCount)
                {
                    List<LaunchProject> newOne = new List<LaunchProject>();
                    foreach (LaunchProject recent in recentProjects)
                    {
                        if (newOne.Count < (maxRecentProjectsCount - 1))
                            newOne.Add(recent);
                    }
                    recentProjects = newOne;
                }
                recentProjects.Insert(0, project);
            }
        }

        /// <summary>
        /// Fills pageURI and returns an empty string, or returns a message and leaves pageURI
        /// empty.
        /// </summary>
        private static string PageURIEncoder(out string pageURI, string formatURI, string fileURI, params string[] addArguments)
        {
            pageURI = string.Empty;
            if (string.IsNullOrEmpty(formatURI))
                return "Format string not specified.";
            // Only null is rejected. An empty path is valid and encodes a page with no selection.
            if (fileURI == null)
                return "File name not specified";
            // The format must split on '?' into 2 to 4 parts, and the first part must be one of
            // the known page names. Anything else returns an error.
            string[] parts = formatURI.Split(new char[] { '?' });
            if (parts == null || parts.Length < 2 || parts.Length > 4)
                return "Invalid format URI: '" + formatURI + "'.";
            switch (parts[0])
            {
                case "PageParticularProject":
                    pageURI = string.Format(FormatURIPageParticularProject, fileURI);
                    break;
                case "PageAllRecentProjects":
                    pageURI = string.Format(FormatURIPageAllRecentProjects, fileURI);
                    break;
                case "PageAllInstances":
                    if (addArguments.Length == 1)
                        pageURI = string.Format(FormatURIPageAllInstances, fileURI, addArguments[0]);
                    if (addArguments.Length == 2)
                        pageURI = string.Format(FormatURIPageParticularInstance,
                               fileURI, addArguments[0], addArguments[1]);
                    break;
                default:
                    return "Invalid page URI: '" + pageURI + "'.";
            }
            // The returned URI is formatURI with fileURI in place of {0}. For example, with a path
            // P the particular-project format gives "PageParticularProject?P".
            pageURI = string.Format(formatURI, fileURI);
            return string.Empty;
        }

        /// <summary>
        /// Decode page URI.
        /// </summary>
        /// <param name="pageURI">
        /// Page URI
        /// </param>
        /// <param name="pageType">
        /// Page type.
        /// </param>
        /// <param name="fileName">
        /// File name with full path if relevant.
        /// </param>
        /// <param name="fileIsProject">
        /// If true file is project, else it is calc set.
        /// </param>
        /// <param name="instanceName">
        /// Instance name if relevant.
        /// </param>
        /// <returns>
        /// Null if success, otherwise reason.
        /// </returns>
        private static string PageURIDecoder(string pageURI, out LaunchPageTypeEnum pageType,
             out string fileName, out bool fileIsProject, out string instanceName)
        {
            // Outputs start as empty strings, fileIsProject true and the type PageAllInstances, so
            // each early return still leaves every out value set.
            string returnMessage = string.Empty;
            pageType = LaunchPageTypeEnum.PageAllInstances;
            fileName = string.Empty;
            instanceName = string.Empty;
            fileIsProject = true;
            if (string.IsNullOrEmpty(pageURI))
                return "Page URI is empty.";
            // The first part is the page name and the rest are arguments. Because '?' separates
            // the fields, the file path is always parts[1].
            string[] parts = pageURI.Split(new char[] { '?' });
            if (parts == null || parts.Length < 2 || parts.Length > 4)
                return "Invalid page URI: '" + pageURI + "'.";
            // The same generic message is returned for every later failure in the decoding.
            returnMessage = "Invalid page URI: '" + pageURI + "'.";

            switch (parts[0])
            {
                case "PageParticularProject":
                    if (parts.Length != 2)
                        return "Invalid page URI: '" + pageURI + "'.";
                    pageType = LaunchPageTypeEnum.PageParticularProject;
                    fileName = parts[1];
                    if (!Path.HasExtension(fileName))
                    {
                        fileName = string.Empty;
                        return returnMessage;
                    }
                    fileIsProject = true;
                    if (!string.IsNullOrEmpty(Deployment.GetInstanceNameFromFilePath(fileName, out instanceName)))
                        return returnMessage;
                    break;
                // An empty file part, as in "PageAllRecentProjects?", is valid and means no
                // selection. A non-empty one must have an extension and yield an instance name.
                case "PageAllRecentProjects":
                    if (parts.Length != 2)
                        return "Invalid page URI: '" + pageURI + "'.";
                    pageType = LaunchPageTypeEnum.PageAllRecentProjects;
                    fileName = parts[1];
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        if (!Path.HasExtension(fileName))
                        {
                            fileName = string.Empty;
                            return returnMessage;
                        }
                        fileIsProject = true;
                        if (!string.IsNullOrEmpty(Deployment.GetInstanceNameFromFilePath(fileName, out instanceName)))
                            return returnMessage;
                    }
                    break;
                case "PageAllInstances":
                    if (parts.Length != 3 && parts.Length != 4)
                        return "Invalid page URI: '" + pageURI + "'.";
                    // Three parts give the all-instances page with the instance name taken from
                    // the path. Four parts give the particular-instance page with the name taken
                    // from the URI.
                    if (parts.Length == 3)
                    {
                        pageType = LaunchPageTypeEnum.PageAllInstances;
                        fileName = parts[1];
                        // An item type that matches neither name leaves fileIsProject at its
                        // default of true.
                        if (parts[2] == SelectedItemTypeEnum.Project.ToString())
                            fileIsProject = true;
                        if (parts[2] == SelectedItemTypeEnum.CalcSet.ToString())
                            fileIsProject = false;
                        // Unlike the other pages, a failure to get the instance name here is not
                        // reported.
                        Deployment.GetInstanceNameFromFilePath(fileName, out instanceName);
                    }
                    if (parts.Length == 4)
                    {
                        pageType = LaunchPageTypeEnum.PageParticularInstance;
                        fileName = parts[1];
                        if (parts[2] == SelectedItemTypeEnum.Project.ToString())
                            fileIsProject = true;
                        if (parts[2] == SelectedItemTypeEnum.CalcSet.ToString())
                            fileIsProject = false;
                        instanceName = parts[3];
                    }
                    break;
                default:
                    return "Invalid page URI: '" + pageURI + "'.";
            }

            return string.Empty;
        }

        #endregion Methods

        #region Execution

        private void ExecuteImplement(object sender, DoWorkEventArgs e)
        {
            // The project is set as the result before the run, so EndExecutionProcess receives it
            // whether or not Run throws.
            e.Result = e.Argument;
            try
            {
                ((LaunchProject)e.Argument).Run(MainLaunchPadForm.OutputBox.TextBoxWriter);
            }
            catch (Exception ex)
            {
                GlobalCore.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.Error, ex.Message);
            }
        }

        /// <summary>
        /// Raised after DoWork finishes. It clears the running entry for the project that ran and reports
        /// Idle, which lets Execute start a new run.
        /// </summary>
        private void EndExecutionProcess(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // e.Result is the project that was passed to RunWorkerAsync. It is still available
                // because ExecuteImplement catches its own exceptions.
                LaunchProject project = (LaunchProject)e.Result;
                if (RunningProjects.ContainsKey(project))
                {
                    ProjectExecutionStatusEnum status;
                    // Removing the entry lets the next Execute call start a new run instead of
                    // calling Break.
                    RunningProjects.TryRemove(project, out status);
                }
                ExecutionStateChanged.Invoke(project, ProjectExecutionStatusEnum.Idle);
            }
            catch (Exception ex)
            {
                GlobalCore.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.Error, ex.Message);
            }
        }
        #endregion Execution
    }
}
