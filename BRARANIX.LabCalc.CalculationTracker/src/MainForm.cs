/*
 * Runs the main window of a tracker-file viewer. It opens .ltf files from the command line, the
 * Open button, Ctrl+O or the Home page, keeps a list of recently generated .ltf files, and swaps
 * page user controls into the central panel. Page controls are cached in fields and built lazily
 * by properties that XtraControlByPageType picks per PageType; StartPageSelecting and SelectPage
 * then display the chosen page. Each wait dialog depends on the volatile dataIsLoading flag: a
 * BackgroundWorker spins while the flag is true, and its completion closes the dialog, so every
 * loading path clears the flag in a finally block. A third worker rebuilds the recent-files list
 * every five seconds and pushes it to the Home page, while the open file and its contexts are
 * shared with other pages through Manager.Instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Input;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Environment.Settings;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraSplashScreen;
using BRARANIX.LabCalc.Calculation.Tracker.File;
using DevExpress.XtraBars.Navigation;
using System.Windows.Forms;


namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    public partial class MainForm : XtraForm
    {
        /// <summary>
        /// The page properties below fill these fields on first use; all of them except Home are
        /// closed and set back to null by FreeControlsResources.
        /// </summary>
        Home homePageControlValue;
        GenericCalculator genericCalculatorControlValue;
        DatImporter datImporterPageControlValue;
        Properties propertiesPageControlValue;
        DatExporter datExporterPageControlValue;
        AsciiExporter asciiExporterPageControlValue;
        /// <summary>
        /// Page currently docked in panelMainControl; SelectPage closes it first when it is a
        /// BrowseCalculation that is being left.
        /// </summary>
        private XtraUserControl selectedPage;
        /// <summary>
        /// Runs the BackgroundWorker_DoWork spin loop that keeps the start-up wait dialog in
        /// splashScreen open.
        /// </summary>
        private BackgroundWorker backgroundWorker;
        /// <summary>
        /// Runs the same spin loop for the page-loading dialog in splashScreenForPages; it is
        /// started again each time that dialog is created.
        /// </summary>
        private BackgroundWorker backgroundWorker2;
        /// <summary>
        /// Latched by OnKeyPressed when Ctrl is seen and cleared only after a shortcut runs.
        /// </summary>
        private bool controlButtonPressed;
        private bool altButtonPressed;
        /// <summary>
        /// Unlike the other page fields, this one is rebuilt on every read of
        /// BrowseCalculationPageControl instead of being reused.
        /// </summary>
        private BrowseCalculation browseCalculationPageControlValue;
        /// <summary>
        /// Endless worker that rebuilds the recent .ltf list every five seconds and reports
        /// progress so that the Home page refreshes its view.
        /// </summary>
        private BackgroundWorker ltfFileListUpdater;
        /// <summary>
        /// The worker threads' spin loop reads this flag while the UI thread writes it. Volatile
        /// makes each loop iteration see the latest value, and setting it to false ends the loop
        /// and closes the wait dialog.
        /// </summary>
        private volatile bool dataIsLoading;
        /// <summary>
        /// File shown by this form. It is kept separate from
        /// Manager.Instance.CurrentlyOpenedTrackerFile so that a failed open can put the earlier
        /// file back.
        /// </summary>
        private TrackerFile trackerFile;
        /// <summary>
        /// False while the Open dialog is up, which keeps Ctrl+O from starting a second dialog.
        /// </summary>
        private bool openFileSessionEnded;
        /// <summary>
        /// Keyboard hook created in MainForm_Load; its key events feed OnKeyPressed.
        /// </summary>
        private NativeMethods keyboardListener;
        /// <summary>
        /// Start-up wait dialog; the first BackgroundWorker_Completed call closes it and sets it to
        /// null.
        /// </summary>
        private SplashScreenManager splashScreen;
        /// <summary>
        /// Wait dialog for page loads and file opens. It is null when none is showing, and
        /// StartPageSelecting uses that to decide whether to create one.
        /// </summary>
        private SplashScreenManager splashScreenForPages;

        /// <summary>
        /// Maps a section's ApplicationType to the handler that PopulateNavigationPanel attaches to
        /// its tile; the Undefined entry serves any type that is not listed.
        /// </summary>
        private Dictionary<ApplicationType, Action<object, TileItemEventArgs>> eventHandlersByApplicationType;

        /// <summary>
        /// The order matters: controls must exist before LocalizeStrings and InitializeControls use
        /// them, and splashScreen must exist before SetBackgroundWorkers shows it.
        /// </summary>
        public MainForm()
        {
            try
            {
                InitializeComponent();
                Manager.Instance.InitializeConfig();
                IsMdiContainer = true;
                // Created here because SetBackgroundWorkers hands it to the start-up worker and
                // shows it.
                splashScreen = new SplashScreenManager(this, typeof(WaitForm), true, true);
                LocalizeStrings();
                InitializeControls();
            }
            catch (Exception ex)
            {
                string exception = ex.ToString();
                // If start-up fails, the logged message joins a localized prefix naming the main
                // window with the full exception text.
                string exceptionInitializingCore = string.Format(
                    Strings.CalculationTracker_ExceptionOccurredDuring0Initialization,
                    Strings.MainWindow);
                string msg = string.Format("{0} {1}", exceptionInitializingCore, exception);

                try
                {
                    // Core is initialized with fixed arguments so that the log call below has an
                    // instance to write through; any failure here is swallowed.
                    Core.Initialize(new ApplicationSettings(new[] { "-l 3" }, true));
                }
                catch
                {
                    // ignored
                }

                Core.Instance.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.MinLevel, msg);
            }
        }

        /// <summary>
        /// Represents Whether form is active.
        /// </summary>
        public bool FormActive { get; set; }

        /// <summary>
        /// Represents SplashScreenManager instance used to display a wait dialog while loading a page.
        /// </summary>
        public SplashScreenManager SplashScreenForPages { get; set; }

        /// <summary> 
        /// PageControl for Browse Calculation page.
        /// </summary>
        internal BrowseCalculation BrowseCalculationPageControl
        {
            // Each read closes the previous BrowseCalculation page and builds a new one from the
            // tree node focused in Manager.Instance, so every caller gets a page for the current
            // selection.
            get
            {
                if (browseCalculationPageControlValue != null)
                {
                    browseCalculationPageControlValue.Close(false);
                    browseCalculationPageControlValue = null;
                }

                browseCalculationPageControlValue = new BrowseCalculation(Manager.Instance.CurrentlyFocusedTreeListNode);
                return browseCalculationPageControlValue;
            }
        }

        /// <summary>
        /// Represents Generic Calculator user control page.
        /// </summary>
        internal GenericCalculator GenericCalculatorPageControl
        {
            // The control is built once, but InitializeTree runs on every read, including the
            // first.
            get
            {
                if (genericCalculatorControlValue == null)
                {
                    genericCalculatorControlValue = new GenericCalculator();
                }
                genericCalculatorControlValue.InitializeTree();
                return genericCalculatorControlValue;
            }
        }

        Home HomePageControl
        {
            // OpenNewFileEvent is subscribed only when the control is created, so the handler is
            // attached once. FreeControlsResources never clears this field, so the same Home
            // control lasts for the life of the form.
            get
            {
                if (homePageControlValue == null)
                {
                    homePageControlValue = new Home();
                    homePageControlValue.OpenNewFileEvent += new EventHandler<OpenTrackerFileEventArgs>(OpenNewTrackerFileHandler);
                }
                return homePageControlValue;
            }
        }

        DatImporter DatImporterPageControl
        {
            // Same pattern as the generic calculator: one cached control whose tree is initialized
            // again on every read.
            get
            {
                if (datImporterPageControlValue == null)
                {
                    datImporterPageControlValue = new DatImporter();
                }
                datImporterPageControlValue.InitializeTree();
                return datImporterPageControlValue;
            }
        }

        Properties PropertiesPageControl
        {
            // Built from the file open in Manager.Instance at creation time, and the cached page
            // keeps that file until FreeControlsResources clears the field.
            // OpenNewTrackerFileHandler does that before showing Properties for a new file.
            get
            {
                if (propertiesPageControlValue == null)
                {
                    propertiesPageControlValue = new Properties(Manager.Instance.CurrentlyOpenedTrackerFile);
                }
                return propertiesPageControlValue;
            }
        }

        DatExporter DatExporterPageControl
        {
            // One cached control, with InitializeTree run on every read.
            get
            {
                if (datExporterPageControlValue == null)
                {
                    datExporterPageControlValue = new DatExporter();
                }
                datExporterPageControlValue.InitializeTree();
                return datExporterPageControlValue;
            }
        }

        AsciiExporter AsciiExporterPageControl
        {
            // Cached control with no per-read initialization.
            get
            {
                if (asciiExporterPageControlValue == null)
                {
                    asciiExporterPageControlValue = new AsciiExporter();
                }
                return asciiExporterPageControlValue;
            }
        }

        /// <summary>
        /// Replaces the content of panelMainControl with page and closes a BrowseCalculation page
        /// that is being left. A null page makes the Dock assignment throw; the catch logs the
        /// error and the panel keeps its old content.
        /// </summary>
        internal void SelectPage(XtraUserControl page)
        {
            try
            {
                if (selectedPage != null)
                {
                    if (selectedPage is BrowseCalculation)
                    {
                        (selectedPage as BrowseCalculation).Close(false);
                    }
                }
                selectedPage = page;
                selectedPage.Dock = DockStyle.Fill;
                // Controls.Clear removes the old page from the panel without disposing it, so a
                // cached page control can be shown again later.
                panelMainControl.Controls.Clear();
                panelMainControl.Controls.Add(selectedPage);
            }
            catch (Exception ex)
            {
                // On failure the loading flag is dropped, so that a running wait dialog still
                // closes.
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.MinLevel, ex.ToString());
                dataIsLoading = false;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Shows a wait dialog, then builds and displays the page for pageType. If no page dialog
        /// is showing, it creates one and starts backgroundWorker2 to spin on dataIsLoading. The
        /// finally block clears the flag, which ends the worker and lets BackgroundWorker_Completed
        /// close the dialog. When this runs while a file is opening, it reuses the existing dialog
        /// and changes only its text.
        /// </summary>
        internal void StartPageSelecting(PageType pageType)
        {
            try
            {
                // Simulates a click on the File Content tile, which owns the section drop-down,
                // before the page changes.
                HideDropDownPanel();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                if (splashScreenForPages == null)
                {
                    // Set before the worker starts, so that its spin loop does not exit at once.
                    dataIsLoading = true;
                    splashScreenForPages = new SplashScreenManager(this, typeof(WaitForm), true, true);
                    splashScreenForPages.Properties.UseFadeInEffect = false;
                    // The worker is started before the dialog is shown and keeps running until
                    // dataIsLoading turns false.
                    backgroundWorker2.RunWorkerAsync(splashScreenForPages);
                    splashScreenForPages.ShowWaitForm();
                    splashScreenForPages.SetWaitFormCaption(Strings.PleaseWait);
                }
                string applicationName;
                // A PageType with no name entry leaves the application name empty, so the
                // description shows only the localized loading word followed by a space.
                ProjectConstants.ApplicationNamesByPageType.TryGetValue(pageType, out applicationName);
                if (string.IsNullOrEmpty(applicationName))
                {
                    applicationName = string.Empty;
                }
                splashScreenForPages.SetWaitFormCaption(Strings.PleaseWait);
                splashScreenForPages.SetWaitFormDescription(string.Format("{0} {1}", Strings.Loading, applicationName));
                // Also records pageType as Manager.Instance.CurrentPage before the page is built.
                XtraUserControl pageControlToLoad = XtraControlByPageType(pageType);
                SelectPage(pageControlToLoad);
            }
            catch (Exception ex)
            {
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.MinLevel, ex.ToString());
                dataIsLoading = false;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            finally
            {
                // This runs after the catch as well, so the flag is cleared on every path and the
                // wait dialog closes.
                dataIsLoading = false;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Sets up the workers, the window state and the icons, then either opens files from the
        /// command line or shows Home. SetBackgroundWorkers comes first because it shows the
        /// start-up wait dialog that the rest of the set-up runs under, and the finally block
        /// releases that dialog by clearing dataIsLoading.
        /// </summary>
        private void InitializeControls()
        {
            try
            {
                SetBackgroundWorkers();
                Text = string.Format("Calculation Tracker");
                // The upper navigation panel stays hidden until a tracker file has been opened.
                ResetTilesVisibility();
                panelUpControl.Height = 89;
                tileNavBar.Height = 89;
                // Allows Ctrl+O before any Open dialog has been shown.
                openFileSessionEnded = true;
                // Fills the recent list once before Home is built, so Home has data in its first
                // view.
                UpdateRecentlyGeneratedFiles();
                InitializeIcons();
                DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle("AP Default");
                // Only these five types get their own tile handler. PopulateNavigationPanel sends
                // any other section type to the Undefined entry, TileUndefined_Click.
                eventHandlersByApplicationType = new Dictionary<ApplicationType, Action<object, TileItemEventArgs>>()
                {
                    { ApplicationType.CalculatorGeneric, TileGenericCalculator_Click },
                    { ApplicationType.ExporterASCII, TileAsciiExporter_Click },
                    { ApplicationType.ExporterDAT, TileDatExporter_Click },
                    { ApplicationType.ImporterDAT, TileDatImporter_Click },
                    { ApplicationType.Undefined, TileUndefined_Click },
                };

                // Parse command line arguments
                var args = System.Environment.GetCommandLineArgs();
                // args[0] is the path of the executable, so a length above one means at least one
                // file was passed.
                if (args != null && args.Length > 1)
                {
                    // Every file after the first is handed to a new process of this executable.
                    // For "app.exe a.ltf b.ltf c.ltf", b.ltf and c.ltf each start another window,
                    // and a.ltf opens in this one.
                    for (int i = 2; i < args.Length; i++)
                    {
                        var filePath = args[i];
                        // The path is wrapped in quotes so that a path containing spaces reaches
                        // the new process as a single argument.
                        Process.Start(Assembly.GetExecutingAssembly().Location, "\"" + filePath + "\"");
                    }
                    OpenTrackerFileEventArgs e = new OpenTrackerFileEventArgs(args[1]);
                    OpenNewTrackerFileHandler(this, e);
                }
                else
                {
                    // With no file arguments, the Home page is shown.
                    StartPageSelecting(PageType.Home);
                }
            }
            catch (Exception ex)
            {
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.MinLevel, ex.ToString());
                dataIsLoading = false;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            finally
            {
                dataIsLoading = false;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Method to create a background worker with separate thread.
        /// This thread shows a wait dialog while other processes are being executed.
        /// </summary>
        private void SetBackgroundWorkers()
        {
            try
            {
                backgroundWorker = new BackgroundWorker();
                backgroundWorker.DoWork += new DoWorkEventHandler(BackgroundWorker_DoWork);
                backgroundWorker.RunWorkerCompleted += BackgroundWorker_Completed;
                backgroundWorker.WorkerSupportsCancellation = true;
                // The start-up worker begins spinning before the wait dialog appears and stops
                // only when dataIsLoading turns false.
                backgroundWorker.RunWorkerAsync(splashScreen);

                // backgroundWorker2 is only configured here; StartPageSelecting and
                // OpenNewTrackerFileHandler start it.
                backgroundWorker2 = new BackgroundWorker();
                backgroundWorker2.WorkerSupportsCancellation = true;
                backgroundWorker2.DoWork += new DoWorkEventHandler(BackgroundWorker_DoWork);
                backgroundWorker2.RunWorkerCompleted += BackgroundWorker_Completed;

                // Set before ShowWaitForm so that the worker started above keeps spinning while
                // the dialog is up.
                dataIsLoading = true;
                splashScreen.Properties.UseFadeInEffect = false;
                splashScreen.ShowWaitForm();
                splashScreen.SetWaitFormCaption(Strings.PleaseWait);
                splashScreen.SetWaitFormDescription(string.Format("{0} {1}", Strings.Loading, "Calculation Tracker"));
                // Copies the field's current value, which is null at start-up; later assignments
                // to splashScreenForPages do not change this property.
                SplashScreenForPages = splashScreenForPages;

                // Runs StartBackgroundUpdateLtfFilesList for as long as the process lives;
                // ProgressChanged carries each refresh to UpdateView.
                ltfFileListUpdater = new BackgroundWorker();
                ltfFileListUpdater.DoWork += StartBackgroundUpdateLtfFilesList;
                ltfFileListUpdater.ProgressChanged += UpdateView;
                ltfFileListUpdater.WorkerReportsProgress = true;
                ltfFileListUpdater.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.MinLevel, ex.ToString());
            }
        }

        /// <summary>
        /// Handles initial waiting period per session when wait dialog is displayed.
        /// </summary>
        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Spins without waiting until another thread clears dataIsLoading; the worker then
            // completes and BackgroundWorker_Completed closes the dialog. The worker argument is
            // not read.
            do
            {
            } while (dataIsLoading);
        }

        /// <summary>
        /// Event that stops the wait dialog when the background process (BackgroundWorker_DoWork) ends.
        /// </summary>
        private void BackgroundWorker_Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            // Both wait-dialog workers share this handler, so it closes whichever dialogs still
            // exist.
            try
            {
                // The null check ensures the start-up dialog and its worker are disposed only
                // once, by the first completion.
                if (splashScreen != null)
                {
                    splashScreen.CloseWaitForm();
                    splashScreen.Dispose();
                    splashScreen = null;
                    backgroundWorker.Dispose();
                }

                // Setting the field to null lets StartPageSelecting create a new dialog on the
                // next page load.
                if (splashScreenForPages != null)
                {
                    splashScreenForPages.CloseWaitForm();
                    splashScreenForPages.Dispose();
                    splashScreenForPages = null;
                }
            }
            catch (Exception ex)
            {
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.MinLevel, ex.ToString());
            }
        }

        /// <summary>
        /// Runs on a worker thread and never returns; the loop ends only when the process exits.
        /// </summary>
        private void StartBackgroundUpdateLtfFilesList(object sender, DoWorkEventArgs args)
        {
            BackgroundWorker worker = sender as BackgroundWorker;

            // Loop and report back to the main thread periodically.
            while (true)
            {
                UpdateRecentlyGeneratedFiles();

                // Report back to listeners all the completion.
                worker.ReportProgress(100);

                // Sleep a while to avoid burning up the processor.
                Thread.Sleep(5000);
            }
        }

        /// <summary>
        /// ProgressChanged is raised on the thread that started the worker, which is the UI thread
        /// here, so the Home control can be updated directly. Nothing happens until Home has been
        /// built.
        /// </summary>
        private void UpdateView(object sender, ProgressChangedEventArgs args)
        {
            if (homePageControlValue != null)
            {
                homePageControlValue.FillRecentlyGeneratedFilesNames();
            }
        }

        /// <summary>
        /// Loads icon files from the application folder into the image lists, then assigns the
        /// images for the window, the buttons and the tiles.
        /// </summary>
        private void InitializeIcons()
        {
            try
            {
                System.Drawing.Icon icon;
                // The window icon changes only when the loader returns an empty string; otherwise
                // the icon from the resources stays.
                if (string.IsNullOrEmpty(UIImageLoader.FactoryApplicationIcon(ProjectConstants.OkGeneralIconsByGeneralIconType[GeneralIconType.Application], out icon)))
                {
                    Icon = icon;
                }

                string path = AppDomain.CurrentDomain.BaseDirectory;
                List<string> listAppIconNames = new List<string>();

                // Application icons for all four result states go into applicationIcons.
                listAppIconNames.AddRange(ProjectConstants.OkApplicationIconsByApplicationType.Values);
                listAppIconNames.AddRange(ProjectConstants.FailedApplicationIconsByApplicationType.Values);
                listAppIconNames.AddRange(ProjectConstants.WarningApplicationIconsByApplicationType.Values);
                listAppIconNames.AddRange(ProjectConstants.UndefinedApplicationIconsByApplicationType.Values);
                UIImageLoader.DynamicImageListLoad(path, listAppIconNames.ToArray(), applicationIcons);

                // The list is extended rather than rebuilt, so generalIcons receives the
                // application icon names as well as the general ones.
                listAppIconNames.AddRange(ProjectConstants.OkGeneralIconsByGeneralIconType.Values);
                listAppIconNames.AddRange(ProjectConstants.FailedGeneralIconsByGeneralIconType.Values);
                listAppIconNames.AddRange(ProjectConstants.WarningGeneralIconsByGeneralIconType.Values);
                listAppIconNames.AddRange(ProjectConstants.UndefinedGeneralIconsByGeneralIconType.Values);
                UIImageLoader.DynamicImageListLoad(path, listAppIconNames.ToArray(), generalIcons);

                // Set navigation panel icons
                ButtonHome.ImageOptions.Image = GetImage(ProjectConstants.OkGeneralIconsByGeneralIconType[GeneralIconType.ButtonHome], generalIcons);
                // Each button image is looked up by key in generalIcons, and GetImage falls back
                // to the not-found image when a key is missing.
                ButtonHelp.ImageOptions.Image = GetImage(ProjectConstants.OkGeneralIconsByGeneralIconType[GeneralIconType.ButtonHelp], generalIcons);
                // The Open button uses the ButtonNew key, and the Exit button below uses
                // ButtonErase.
                ButtonOpen.ImageOptions.Image = GetImage(ProjectConstants.OkGeneralIconsByGeneralIconType[GeneralIconType.ButtonNew], generalIcons);
                ButtonAbout.ImageOptions.Image = GetImage(ProjectConstants.OkGeneralIconsByGeneralIconType[GeneralIconType.ButtonAbout], generalIcons);
                ButtonExit.ImageOptions.Image = GetImage(ProjectConstants.OkGeneralIconsByGeneralIconType[GeneralIconType.ButtonErase], generalIcons);

                // Initial tile images; UpdatePropertyIcon replaces them with images for the file's
                // result once a file opens.
                tileFileContent.Image = GetImage(ProjectConstants.OkGeneralIconsByGeneralIconType[GeneralIconType.Display], generalIcons);
                tileProperties.Image = GetImage(ProjectConstants.OkGeneralIconsByGeneralIconType[GeneralIconType.Properties], generalIcons);
            }
            catch (Exception ex)
            {
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.MinLevel, ex.ToString());
            }
        }

        /// <summary>
        /// Hides the file menu's of the panel.
        /// </summary>
        private void ResetTilesVisibility()
        {
            // Hides the whole upper panel, including the File Content tile; only a successful open
            // in OpenNewTrackerFileHandler shows it again.
            panelUpControl.Visible = false;
        }

        /// <summary>
        /// Updates the recently generated .ltf files list. The UI thread and the background
        /// updater both run it, so the list is replaced and refilled under a lock on Manager.
        /// </summary>
        private void UpdateRecentlyGeneratedFiles()
        {
            // The lock covers the whole try block, so only one caller of this method rebuilds the
            // list at a time.
            lock (Manager.Instance)
            try
            {
                // A non-empty list is replaced by a new empty instance rather than cleared; an
                // empty list is reused as it is.
                if (Manager.Instance.ListRecentlyGeneratedFiles.Count > 0)
                {
                    Manager.Instance.ListRecentlyGeneratedFiles = new List<Tuple<string, GeneratedFileState>>();
                }
                // Returns null if the folder search fails. The next call then catches the
                // resulting error and returns no entries, so the list stays empty.
                string[] allRecentlyGeneratedFilesPaths = GetGeneratedLtfFiles();
                var recentlyGeneratedFilesPathsAndDates = GetRecentlyGeneratedFilesPathsAndDates(allRecentlyGeneratedFilesPaths);
                // If the sort fails, the list keeps its unsorted order and the refresh still goes
                // ahead.
                try
                {
                    recentlyGeneratedFilesPathsAndDates = SortList(recentlyGeneratedFilesPathsAndDates);
                }
                catch (Exception)
                {
                    // ignored
                }
                // Holds the ids of files that have a .lctmp counterpart. For example, if
                // RunLabCalc_1.ltf and RunLabCalc_2.lctmp both exist, both give the id "Run", so
                // the .ltf file is marked InProgress.
                var inProgressFileIds = GetInProgressLtfFileIds();
                foreach (var dateAndFilePath in recentlyGeneratedFilesPathsAndDates)
                {
                    var fileId = GetTrackerFileId(dateAndFilePath.Item2);

                    // A file name without the marker gets an empty id, which is never in
                    // inProgressFileIds, so such a file is listed as Generated.
                    if (inProgressFileIds.Contains(fileId))
                    {
                        Manager.Instance.ListRecentlyGeneratedFiles.Add(new Tuple<string, GeneratedFileState>(dateAndFilePath.Item2, GeneratedFileState.InProgress));
                    }
                    else
                    {
                        Manager.Instance.ListRecentlyGeneratedFiles.Add(new Tuple<string, GeneratedFileState>(dateAndFilePath.Item2, GeneratedFileState.Generated));
                    }

                }
            }
            catch (Exception ex)
            {
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.MinLevel, ex.ToString());
            }
        }

        /// <summary>
        /// Pairs each path with its last write time and keeps the input order. An exception stops
        /// the loop but keeps the entries already added; a null array throws in the foreach and
        /// yields an empty list.
        /// </summary>
        private List<Tuple<DateTime, string>> GetRecentlyGeneratedFilesPathsAndDates(string[] allRecentlyGeneratedFilesPaths)
        {
            List<Tuple<DateTime, string>> fileDetailList = new List<Tuple<DateTime, string>>();
            DateTime lastModifiedDate = new DateTime();
            try
            {
                foreach (var filePath in allRecentlyGeneratedFilesPaths)
                {
                    lastModifiedDate = System.IO.File.GetLastWriteTime(filePath);
                    fileDetailList.Add(new Tuple<DateTime, string>(lastModifiedDate, filePath));
                }
            }
            catch (Exception ex)
            {
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.MinLevel, ex.ToString());
            }

            return fileDetailList;
        }

        /// <summary>
        /// Returns the latest of the given dates, or DateTime.MinValue when none are passed.
        /// </summary>
        private DateTime GetMaxDate(params DateTime[] dates)
        {
            DateTime maxValue = DateTime.MinValue;

            foreach (DateTime date in dates)
            {
                if (maxValue < date)
                    maxValue = date;
            }
            return maxValue;
        }

        /// <summary>
        /// Takes the file name without its extension and cuts it before the last "LabCalc_". For
        /// MyProjectLabCalc_7.ltf the marker starts at index 9, so the id is "MyProject".
        /// </summary>
        private string GetTrackerFileId(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                return string.Empty;
            }

            string fileName = Path.GetFileNameWithoutExtension(path);
            var lastIndexOfTilde = fileName.LastIndexOf("LabCalc_");
            // A marker that is not found (-1) or that sits at the very start (0) gives an empty
            // id, because no prefix would remain.
            if (lastIndexOfTilde <= 0)
            {
                return string.Empty;
            }

            return fileName.Substring(0, lastIndexOfTilde);
        }

        /// <summary>
        /// Searches the recent-files folder and all of its subfolders. Any failure, such as a
        /// missing folder, returns null instead of throwing.
        /// </summary>
        private string[] GetGeneratedLtfFiles(string searchPattern = "*.ltf")
        {
            try
            {
                return Directory.GetFiles(Manager.Instance.RecentlyGeneratedFilesSearchFolder, searchPattern, SearchOption.AllDirectories);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Gets unique In Progress tracker file Ids. Id of a tracker file generated/being generated by LabCalc is its title without time stamp. (e.g: MyProject).
        /// </summary>
        private List<string> GetInProgressLtfFileIds()
        {
            // Any failure during the search returns an empty list, and then every file is shown as
            // Generated.
            List<string> result = new List<string>();
            try
            {
                var inProgressTrackerFiles = Directory.GetFiles(Manager.Instance.RecentlyGeneratedFilesSearchFolder, "*.lctmp", SearchOption.AllDirectories);
                if (inProgressTrackerFiles != null && inProgressTrackerFiles.Length > 0)
                {
                    foreach (var inProgressTrackerFile in inProgressTrackerFiles)
                    {
                        var fileId = GetTrackerFileId(inProgressTrackerFile);
                        // Empty ids and repeated ids are skipped, so each id appears only once.
                        if (string.IsNullOrEmpty(fileId) == false && result.Contains(fileId) == false)
                        {
                            result.Add(fileId);
                        }
                    }
                }
            }
            catch (Exception)
            {
                return new List<string>();
            }

            return result;
        }

        /// <summary>
        /// Sorts List by date. Latest come first when sorting descending.
        /// </summary>
        private List<Tuple<DateTime, string>> SortList(List<Tuple<DateTime, string>> list, bool sortDescending = true)
        {
            // Sorts the list in place into ascending date order by swapping adjacent pairs, then
            // reverses it for descending order; the same list object is also returned. For
            // example, with t1<t2<t3, [t3, t1, t2] becomes [t1, t2, t3] after the first pass, the
            // second pass changes nothing, and Reverse gives [t3, t2, t1].
            try
            {
                bool madeChanges = false;
                Tuple<DateTime, string> valueFirst = null;
                do
                {
                    madeChanges = false;
                    for (int i = 0; i < list.Count - 1; i++)
                    {
                        // The strict comparison leaves equal dates unswapped, so the passes stop
                        // once no adjacent pair is out of order.
                        if (list[i].Item1 > list[i + 1].Item1)
                        {
                            valueFirst = list[i];
                            list.RemoveAt(i);
                            list.Insert(i + 1, valueFirst);
                            madeChanges = true;
                        }
                    }
                }
                while (madeChanges);
                // After Reverse, files with equal dates appear in the opposite of their input
                // order.
                if (sortDescending)
                {
                    list.Reverse();
                }
            }
            catch (Exception ex)
            {
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.MinLevel, ex.ToString());
            }

            return list;
        }

        /// <summary>
        /// Wired to the About button in the designer; shows the about box modally.
        /// </summary>
        private void ButtonOpenHelpFolder(object sender, EventArgs e)
        {
            try
            {

                AboutBox aboutBox = new AboutBox();
                aboutBox.ShowDialog();
            }
            catch (Exception ex)
            {
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.MinLevel, ex.ToString());
            }
        }

        /// <summary>
        /// Returning to Home releases everything tied to the open file: the cached pages, the
        /// form's file reference, and the shared file and contexts in Manager.Instance, followed by
        /// a forced garbage collection. If Home is already showing, that step is skipped, but the
        /// recent list is refreshed in both cases.
        /// </summary>
        private void ButtonHome_Click(object sender, EventArgs e)
        {
            if (!(selectedPage is Home))
            {
                FreeControlsResources();
                // Home is shown before the file state is cleared; the Home control itself stays
                // cached and is not freed.
                StartPageSelecting(PageType.Home);
                ResetTilesVisibility();
                SelectTrackerFile(string.Empty);
                trackerFile = null;
                Manager.Instance.CurrentlyOpenedTrackerFile?.Dispose();
                Manager.Instance.ListOfTrackerContexts?.Clear();
                Manager.Instance.CurrentlyOpenedTrackerFile = null;
                Manager.Instance.ListOfTrackerContexts = null;
                // Collects, waits for finalizers, then collects again, so objects released by
                // finalizers are reclaimed as well.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }
            UpdateRecentlyGeneratedFiles();
        }

        /// <summary>
        /// Sends the chosen file through the same handler that the Home page and the command line
        /// use.
        /// </summary>
        private void OpenFileDialogPressed(object sender, EventArgs e)
        {
            string fileName = string.Empty;
            // Cleared while the dialog is open, so OnKeyPressed ignores Ctrl+O until OpenFile
            // returns.
            openFileSessionEnded = false;
            // OpenFile returns false only on an exception. A cancelled dialog returns true with an
            // empty name, which OpenNewTrackerFileHandler treats as nothing to open.
            openFileSessionEnded = OpenFile(out fileName);
            if (!openFileSessionEnded)
            {
                return;
            }
            OpenTrackerFileEventArgs args = new OpenTrackerFileEventArgs(fileName);
            OpenNewTrackerFileHandler(this, args);
        }

        /// <summary>
        /// Opens a file selection dialog for user to select a tracker file to open.
        /// </summary>
        private bool OpenFile(out string fileName)
        {
            fileName = string.Empty;
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                // The dialog starts in the folder of the last file that was opened.
                openFileDialog.InitialDirectory = Manager.Instance.LastOpenFolder;
                openFileDialog.Filter = "LabCalc Tracker File (*.ltf)|*.ltf";
                openFileDialog.FilterIndex = 1;
                openFileDialog.RestoreDirectory = true;
                openFileDialog.ValidateNames = false;
                try
                {
                    if (openFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        if (openFileDialog.CheckFileExists)
                        {
                            fileName = openFileDialog.FileName;
                        }
                        else
                        {
                            Manager.Instance.ListLastOpenedFiles.Remove(fileName);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The error is logged and shown to the user, and false tells the caller not to
                    // continue.
                    Core.Instance.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.MinLevel, ex.ToString());
                    XtraMessageBox.Show(string.Format(Strings.CalculationTracker_CannotOpenTrackerFile_0, ex.Message), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Opens filePath and, if that succeeds, makes it the file shared by this form and
        /// Manager.Instance, then shows its Properties page. The page wait dialog is shown first,
        /// and every exit passes through the finally block, which clears dataIsLoading so the
        /// dialog closes. A failed open keeps or restores the earlier state, as described at each
        /// return below.
        /// </summary>
        private void OpenNewTrackerFileHandler(object sender, OpenTrackerFileEventArgs e)
        {
            string filePath = e.FilePath;
            try
            {
                dataIsLoading = true;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                splashScreenForPages = new SplashScreenManager(this, typeof(WaitForm), true, true);
                // The worker must be running before the dialog appears; it stops once the finally
                // block clears the flag.
                backgroundWorker2.RunWorkerAsync(splashScreenForPages);
                splashScreenForPages.ShowWaitForm();
                splashScreenForPages.SetWaitFormCaption(Strings.PleaseWait);
                splashScreenForPages.SetWaitFormDescription(Strings.LoadingTrackerFile);

                // An empty or blank path, such as the one from a cancelled Open dialog, ends here,
                // and the finally block closes the dialog.
                if ((string.IsNullOrEmpty(filePath)) ||
                    (string.IsNullOrWhiteSpace(filePath)))
                {
                    return;
                }

                string errorMessage = string.Empty;
                // A missing file is removed from the last-opened list so that Home stops offering
                // it, and both Home lists are then refreshed.
                if (!System.IO.File.Exists(filePath))
                {
                    dataIsLoading = false;
                    if (Manager.Instance.ListLastOpenedFiles != null && Manager.Instance.ListLastOpenedFiles.Count > 0)
                    {
                        if (Manager.Instance.ListLastOpenedFiles.Contains(filePath))
                        {
                            Manager.Instance.ListLastOpenedFiles.Remove(filePath);
                        }
                    }
                    errorMessage = string.Format(Strings.Tracker_file_not_found_0, filePath);
                    XtraMessageBox.Show(errorMessage, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // The log entry joins the localized "could not be opened" text with a "not
                    // found" reason, which differs from the text shown in the dialog.
                    errorMessage = Strings.CalculationTracker_TrackerFileNotFound;
                    var openFileErrorMessage = string.Format(Strings.Tracker_file_0_could_not_be_opened, filePath);
                    var concatenatedErrorMsg = string.Format("{0} {1}", openFileErrorMessage, errorMessage);
                    Core.Instance.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.Normal, concatenatedErrorMsg);
                    HomePageControl.FillLastOpenedFilesNames();
                    UpdateRecentlyGeneratedFiles();
                    return;
                }
                // Asking to open the file that is already shown does nothing beyond showing the
                // wait dialog.
                if (trackerFile != null)
                {
                    if (!string.IsNullOrEmpty(trackerFile.FullPathToFile) && trackerFile.FullPathToFile.Equals(filePath))
                    {
                        return;
                    }
                }
                // The previous file stays loaded until the new one is read, so a failed open
                // leaves this form on the file it showed.
                TrackerFile previousFile = trackerFile;
                // Open reports failure through a non-empty message. It also overwrites trackerFile
                // through the out parameter, which is why the earlier file was saved first.
                errorMessage = TrackerFile.Open(filePath, out trackerFile);
                if (!string.IsNullOrWhiteSpace(errorMessage))
                {
                    dataIsLoading = false;
                    // Puts the earlier file back, so the form stays on it.
                    trackerFile = previousFile;
                    var openFileErrorMessage = string.Format(Strings.Tracker_file_0_could_not_be_opened, filePath);
                    XtraMessageBox.Show(openFileErrorMessage, Strings.Error, MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    var concatenatedErrorMsg = string.Format("{0} {1}", openFileErrorMessage, errorMessage);
                    Core.Instance.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.Normal, concatenatedErrorMsg);
                   
                    // When Home was never built, as after a failed open from the command line,
                    // Home is shown so that the window has a page.
                    if (homePageControlValue == null)
                    {
                        StartPageSelecting(PageType.Home);
                    }
                    return;
                }
                // A null result with no message releases the shared file and contexts in
                // Manager.Instance, while this form's trackerFile stays null.
                if (trackerFile == null)
                {
                    dataIsLoading = false;
                    var openFileErrorMessage = string.Format(Strings.Tracker_file_0_could_not_be_opened, filePath);
                    XtraMessageBox.Show(
                        openFileErrorMessage,
                        Strings.Error,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    errorMessage = Strings.CalculationTracker_TheReadingTrackerFileOperationEndedWithANullResult;
                    var concatenatedErrorMsg = string.Format("{0} {1}", openFileErrorMessage, errorMessage);
                    Core.Instance.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.Normal, concatenatedErrorMsg);

                    Manager.Instance.CurrentlyOpenedTrackerFile?.Dispose();
                    Manager.Instance.ListOfTrackerContexts?.Clear();
                    Manager.Instance.ListOfTrackerContexts = null;
                    Manager.Instance.CurrentlyOpenedTrackerFile = null;
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    return;
                }
                // On success, the old file is released only now, after the new one has loaded.
                previousFile?.Dispose();
                Manager.Instance.CurrentlyOpenedTrackerFile?.Dispose();
                Manager.Instance.ListOfTrackerContexts?.Clear();
                Manager.Instance.ListOfTrackerContexts = null;
                Manager.Instance.CurrentlyOpenedTrackerFile = null;
                // Set before FreeControlsResources and StartPageSelecting run, because
                // PropertiesPageControl builds its new page from this value.
                Manager.Instance.CurrentlyOpenedTrackerFile = trackerFile;

                // Remembered for the next Open dialog and for the Home list of last-opened files,
                // then saved.
                Manager.Instance.LastOpenFolder = Path.GetDirectoryName(filePath);
                Manager.Instance.AddLastOpenedFile(filePath);
                Manager.Instance.Save();

                // Drops the pages built for the old file, so each one is rebuilt for the new file
                // the next time it is used.
                FreeControlsResources(true);
                SelectTrackerFile(filePath);
                HomePageControl.FillLastOpenedFilesNames();

                Manager.Instance.Save();
                // The section tiles are rebuilt from the new file before the Properties page is
                // shown.
                PopulateNavigationPanel();
                // splashScreenForPages is still set, so StartPageSelecting reuses this dialog and
                // only updates its text.
                StartPageSelecting(PageType.Properties);
                // The upper panel that ResetTilesVisibility hides becomes visible only on this
                // success path.
                panelUpControl.Visible = true;
            }
            finally
            {
                dataIsLoading = false;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Closes every cached page except Home and sets its field to null, so the page properties
        /// build fresh controls. The values viewer in Manager.Instance is closed, but its reference
        /// is left in place.
        /// </summary>
        private void FreeControlsResources(bool runGarbageCollection = false)
        {
            if (browseCalculationPageControlValue != null)
            {
                browseCalculationPageControlValue.Close(false);
                browseCalculationPageControlValue = null;
            }

            if (propertiesPageControlValue != null)
            {
                propertiesPageControlValue.Close();
                propertiesPageControlValue = null;
            }

            if (datImporterPageControlValue != null)
            {
                datImporterPageControlValue.Close();
                datImporterPageControlValue = null;
            }

            if (datExporterPageControlValue != null)
            {
                datExporterPageControlValue.Close();
                datExporterPageControlValue = null;
            }

            if (asciiExporterPageControlValue != null)
            {
                asciiExporterPageControlValue.Close();
                asciiExporterPageControlValue = null;
            }

            if (genericCalculatorControlValue != null)
            {
                genericCalculatorControlValue.Close();
                genericCalculatorControlValue = null;
            }

            if (Manager.Instance.ValuesViewer != null)
            {
                Manager.Instance.ValuesViewer.CloseForm(false);
            }

            // Garbage collection here is optional: the open-file path requests it, while
            // ButtonHome_Click runs its own.
            if (runGarbageCollection)
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }
        }

        /// <summary>
        /// Rebuilds the section tiles in the File Content drop-down, one for each section of
        /// trackerFile, after the Properties tile. A tile's icon is chosen first by the section's
        /// result and then by its type, and a missing result map or type entry falls back to the
        /// Undefined Ok icon. The text comes from the type's name or from Undefined's name, and the
        /// click handler from eventHandlersByApplicationType or its Undefined entry.
        /// </summary>
        private void PopulateNavigationPanel()
        {
            // Must run first, so that tiles from a previously opened file do not pile up.
            RemovePreviouslyCreatedSectionTiles();

            foreach (var trackerSection in trackerFile.Sections)
            {
                var tileItemElement = new TileItemElement();
                tileItemElement.ImageOptions.ImageAlignment = TileItemContentAlignment.MiddleCenter;
                string sectionIdentifier = string.Empty;
                IDictionary<ApplicationType, string> resultSpecificTypeIdentifiers = null;
                // When either the result lookup or the type lookup misses, sectionIdentifier ends
                // up null or empty, and the Undefined Ok key is used instead.
                ProjectConstants.ApplicationIconsDictionaryByContextResult.TryGetValue(trackerSection.SectionResult, out resultSpecificTypeIdentifiers);
                if (resultSpecificTypeIdentifiers != null)
                {
                    resultSpecificTypeIdentifiers.TryGetValue(trackerSection.SectionType, out sectionIdentifier);
                }
                sectionIdentifier = string.IsNullOrEmpty(sectionIdentifier) ?
                    ProjectConstants.OkApplicationIconsByApplicationType[ApplicationType.Undefined] : sectionIdentifier;
                // GetImage returns the not-found image when the key is not in applicationIcons.
                tileItemElement.ImageOptions.Image = GetImage(sectionIdentifier, applicationIcons);

                string sectionTypeString = string.Empty;
                ProjectConstants.ApplicationNamesByApplicationType.TryGetValue(trackerSection.SectionType, out sectionTypeString);

                tileItemElement.Text = string.IsNullOrEmpty(sectionTypeString) ?
                    ProjectConstants.ApplicationNamesByApplicationType[ApplicationType.Undefined] : sectionTypeString;

                var tileNavPanelSection = new TileBarItem();
                tileNavPanelSection.AppearanceItem.Normal.Font = new Font("Tahoma", 10F);
                tileNavPanelSection.AppearanceItem.Normal.Options.UseFont = true;
                tileNavPanelSection.DropDownOptions.BeakColor = Color.Empty;
                tileNavPanelSection.Elements.Add(tileItemElement);
                // Every section tile gets the same Id of 1.
                tileNavPanelSection.Id = 1;
                tileNavPanelSection.ItemSize = DevExpress.XtraBars.Navigation.TileBarItemSize.Wide;
                // Name is the type's display name, or an empty string when the type has no name
                // entry.
                tileNavPanelSection.Name = sectionTypeString;
                tileNavPanelSection.Padding = new System.Windows.Forms.Padding(8, 6, 6, 6);

                Action<object, DevExpress.XtraEditors.TileItemEventArgs> eventHandlerForApplicationType = null;
                eventHandlersByApplicationType.TryGetValue(trackerSection.SectionType, out eventHandlerForApplicationType);
                if (eventHandlerForApplicationType != null)
                {
                    // The Action is adapted to the TileItemClickEventHandler delegate through its
                    // Invoke method.
                    tileNavPanelSection.ItemClick += new TileItemClickEventHandler(eventHandlerForApplicationType.Invoke);
                }
                else
                {
                    eventHandlerForApplicationType = eventHandlersByApplicationType[ApplicationType.Undefined];
                    tileNavPanelSection.ItemClick += new TileItemClickEventHandler(eventHandlerForApplicationType.Invoke);
                }

                tileDropDownBarGroup.Items.Add(tileNavPanelSection);
            }
            // Failures while updating icons are ignored, so the tiles built above stay in place.
            try
            {
                UpdatePropertyIcon();
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Keeps only the first item in the group, the Properties tile from the designer, and
        /// removes every section tile. The Properties tile must therefore stay at index 0, and an
        /// empty group would make the index access throw.
        /// </summary>
        private void RemovePreviouslyCreatedSectionTiles()
        {
            var propertiesTile = tileDropDownBarGroup.Items[0];
            tileDropDownBarGroup.Items.Clear();
            tileDropDownBarGroup.Items.Add(propertiesTile);
        }

        /// <summary>
        /// Sets the Properties and File Content tile images from the icon map for the file's
        /// overall result. When the result has no map, both keys stay empty and GetImage returns
        /// the not-found image.
        /// </summary>
        private void UpdatePropertyIcon()
        {
            try
            {
                // Restores the default Properties image first; the code below then overwrites it.
                ResetIcons();
                string propertiesIconKey = string.Empty;
                IDictionary<GeneralIconType, string> generalIconsDictionary = null;
                ProjectConstants.GeneralIconsDictionaryByContextResult.TryGetValue(trackerFile.FileResult, out generalIconsDictionary);
                if (generalIconsDictionary != null)
                {
                    generalIconsDictionary.TryGetValue(GeneralIconType.Properties, out propertiesIconKey);
                }
                tileProperties.Image = GetImage(propertiesIconKey, generalIcons);

                if (generalIconsDictionary != null)
                {
                    // The same variable is reused for the Display key. If the map has no Display
                    // entry, TryGetValue sets it to null and GetImage falls back to the not-found
                    // image.
                    generalIconsDictionary.TryGetValue(GeneralIconType.Display, out propertiesIconKey);
                }
                tileFileContent.Image = GetImage(propertiesIconKey, generalIcons);
            }
            catch (Exception ex)
            {
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.MinLevel, ex.ToString());
            }
        }

        /// <summary>
        /// Looks up iconKey in imageList and returns that image; if the key is missing, it returns
        /// the NotFound icon from defaultIcons.
        /// </summary>
        private System.Drawing.Image GetImage(string iconKey, System.Windows.Forms.ImageList imageList)
        {
            int idx = imageList.Images.IndexOfKey(iconKey);
            if (idx == -1) // Not found in list
            {
                return GetImage(ProjectConstants.OkGeneralIconsByGeneralIconType[GeneralIconType.NotFound], defaultIcons);
            }
            return imageList.Images[idx];
        }

        private void ResetIcons()
        {
            tileProperties.Image = GetImage(ProjectConstants.OkGeneralIconsByGeneralIconType[GeneralIconType.Properties], generalIcons);
        }

        /// <summary>
        /// Sets the window title: an empty name gives the plain application title, otherwise the
        /// file name comes first, so a path ending in a.ltf gives "a.ltf — Calculation Tracker".
        /// </summary>
        private void SelectTrackerFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                Text = string.Format("Calculation Tracker");
                return;
            }
            string fileNameWithExt = Path.GetFileName(fileName);
            Text = string.Format("{0} — {1}", fileNameWithExt, "Calculation Tracker");
        }

        private void ButtonExit_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, so the exit confirmation still applies to this button.
            Close();
        }

        /// <summary>
        /// Asks for confirmation on every close, including the Exit button; choosing Cancel sets
        /// e.Cancel and keeps the window open.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            DialogResult result = XtraMessageBox.Show(Strings.Wouldyouliketoexit,
                "CalculationTracker", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (result == DialogResult.Cancel)
            {
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// Registered in eventHandlersByApplicationType for CalculatorGeneric sections.
        /// </summary>
        private void TileGenericCalculator_Click(object sender, DevExpress.XtraEditors.TileItemEventArgs e)
        {
            StartPageSelecting(PageType.GenericCalculator);
        }

        private void TileNavBar_Click(object sender, EventArgs e)
        {
            // Any click on the navigation bar goes through HideDropDownPanel.
            HideDropDownPanel();
        }

        private void HideDropDownPanel()
        {
            // Simulates a click on the File Content tile, whose drop-down is
            // tileBarDropDownContainer, so the drop-down reacts as it would to a user click.
            tileFileContent.PerformItemClick();
        }

        private void MainForm_Resize(object sender, EventArgs e)
        {
            // Tracks whether the form is minimized, then centres the bottom button panel
            // horizontally.
            if (WindowState == FormWindowState.Minimized)
            {
                FormActive = false;
            }
            else
            {
                FormActive = true;
            }

            int screenWidth = Width;
            int widthPanel = panelButtonsOnCenter.Width / 2;
            // For example, a width of 830 and a button panel width of 365 give 365/2 = 182 and
            // 830/2 - 182 = 233, so the panel starts at x = 233; integer division drops the
            // halves.
            int posicion = (screenWidth / 2) - widthPanel;
            panelButtonsOnCenter.Location = new System.Drawing.Point(posicion,
                panelButtonsOnCenter.Location.Y);
        }

        private void TileDatExporter_Click(object sender, DevExpress.XtraEditors.TileItemEventArgs e)
        {
            StartPageSelecting(PageType.DatExporter);
        }

        private void TileAsciiExporter_Click(object sender, DevExpress.XtraEditors.TileItemEventArgs e)
        {
            StartPageSelecting(PageType.AsciiExporter);
        }

        private void TileDatImporter_Click(object sender, DevExpress.XtraEditors.TileItemEventArgs e)
        {
            StartPageSelecting(PageType.DatImporter);
        }

        /// <summary>
        /// Sections with no matching handler run HideDropDownPanel only and open no page.
        /// </summary>
        private void TileUndefined_Click(object sender, DevExpress.XtraEditors.TileItemEventArgs e)
        {
            HideDropDownPanel();
        }

        private void TileProperties_ItemClick(object sender, DevExpress.XtraEditors.TileItemEventArgs e)
        {
            // Wired in the designer to the Properties tile, which
            // RemovePreviouslyCreatedSectionTiles always keeps.
            StartPageSelecting(PageType.Properties);
        }

        /// <summary>
        /// Tile and button captions come from localized strings, while ButtonHelp keeps its text
        /// from the designer.
        /// </summary>
        private void LocalizeStrings()
        {
            // Tiles
            tileProperties.Text = Strings.CalculationTracker_PagePropertiesLabel;
            tileFileContent.Text = Strings.CalculationTracker_FileContent;

            // Buttons
            ButtonHome.Text = Strings.CalculationTracker_ButtonHome;
            ButtonOpen.Text = Strings.CalculationTracker_ButtonOpenFile;
            ButtonAbout.Text = Strings.CalculationTracker_ButtonAbout;
            ButtonExit.Text = Strings.CalculationTracker_ButtonExit;
        }

        /// <summary>
        /// Maximizes the window and starts the keyboard hook that drives the shortcuts in
        /// OnKeyPressed.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Maximized;
            keyboardListener = new NativeMethods();
            keyboardListener.OnKeyPressed += new EventHandler<KeyPressedArgs>(OnKeyPressed);
            keyboardListener.HookKeyboard();
        }

        private void MainForm_Deactivate(object sender, EventArgs e)
        {
            // FormActive follows activation here, and MainForm_Resize also updates it.
            FormActive = false;
        }

        private void MainForm_Activated(object sender, EventArgs e)
        {
            FormActive = true;
        }

        /// <summary>
        /// Records pageType in Manager.Instance before building the page, then returns the page
        /// property that matches it. A PageType that is not listed returns null, which SelectPage
        /// cannot dock.
        /// </summary>
        private XtraUserControl XtraControlByPageType(PageType pageType)
        {
            Manager.Instance.CurrentPage = pageType;
            switch (pageType)
            {
                case PageType.Home:
                    return HomePageControl;
                case PageType.Properties:
                    return PropertiesPageControl;
                case PageType.DatImporter:
                    return DatImporterPageControl;
                case PageType.GenericCalculator:
                    return GenericCalculatorPageControl;
                case PageType.AsciiExporter:
                    return AsciiExporterPageControl;
                case PageType.DatExporter:
                    return DatExporterPageControl;
                case PageType.BrowseCalculation:
                    // Reading this property closes any current BrowseCalculation page and builds a
                    // new one.
                    return BrowseCalculationPageControl;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Turns hooked key presses into shortcuts: Ctrl+O opens a file, Ctrl+H goes Home, F1 opens
        /// help, and Backspace closes a BrowseCalculation page. The Ctrl and Alt flags are latched
        /// when the key is pressed and reset only after a shortcut runs, so a Ctrl press followed
        /// later by O still counts as Ctrl+O.
        /// </summary>
        private void OnKeyPressed(object sender, KeyPressedArgs e)
        {
            if (e.KeyPressed == Key.LeftCtrl | e.KeyPressed == Key.RightCtrl)
            {
                if (!controlButtonPressed)
                {
                    controlButtonPressed = true;
                }
            }

            if (e.KeyPressed == Key.LeftAlt | e.KeyPressed == Key.RightAlt)
            {
                if (!altButtonPressed)
                {
                    altButtonPressed = true;
                }
            }

            // Skipped while an Open dialog is already running, because openFileSessionEnded is
            // false at that time.
            if (e.KeyPressed == Key.O && controlButtonPressed && openFileSessionEnded)
            {
                OpenFileDialogPressed(sender, e);
                controlButtonPressed = false;
                altButtonPressed = false;
            }
            else if (e.KeyPressed == Key.H && controlButtonPressed)
            {
                ButtonHome_Click(sender, e);
                controlButtonPressed = false;
                altButtonPressed = false;
            }

            if (e.KeyPressed == Key.F1)
            {
                ButtonHelp_Click(sender, e);
                controlButtonPressed = false;
                altButtonPressed = false;
            }

            // Uses Close(true) here, unlike the Close(false) used when switching pages.
            if (e.KeyPressed == Key.Back && selectedPage is BrowseCalculation)
            {
                (selectedPage as BrowseCalculation).Close(true);
                controlButtonPressed = false;
                altButtonPressed = false;
            }
        }

        /// <summary>
        /// Opens index.html in the Help folder under the LabCalc root folder. A missing folder or
        /// file shows an error message and stops.
        /// </summary>
        private void ButtonHelp_Click(object sender, EventArgs e)
        {
            var helpFolderPath = Path.Combine(Deployment.PathToRootFolderLabCalc, "Help");
            if (!Directory.Exists(helpFolderPath))
            {
                XtraMessageBox.Show(string.Format(
                    Strings.CouldNotFindDirectory0,
                    helpFolderPath),
                    Strings.ErrorOpenHelp,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }

            var indexFilePath = Path.Combine(helpFolderPath, "index.html");
            if (!System.IO.File.Exists(indexFilePath))
            {
                XtraMessageBox.Show(string.Format(
                    Strings.CouldNotFindFile0,
                    indexFilePath),
                    Strings.ErrorOpenHelp,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }

            // Reached only when both the Help folder and its index file exist.
            Process.Start(indexFilePath);
        }
    }
}
