/*
 * Runs the launch pad main window. It has a hamburger accordion menu on the left, a fluent
 * container that hosts project pages, and an output panel docked at the bottom. The constructor
 * first fixes the workspace layout file path. It then builds and restores the model, registers the
 * .launch association, opens files given on the command line, loads the menu icons and fills the
 * recent-projects menu. Opening and creating a project follow one sequence: offer to save a dirty
 * current project, read or create the project, then have the model view it by path, with each slow
 * step inside a spinner and each error logged and shown in a flyout. The model's
 * ExecutionStateChanged event reaches every project page in the container and rebuilds the recent
 * menu. Closing asks to save, is refused while any executor process is recorded, and otherwise
 * stores the model.
 */
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.LaunchPad.Forms;
using BRARANIX.LabCalc.LaunchPad.Models;
using BRARANIX.LabCalc.LaunchPad.Utilities;
using DevExpress.XtraBars.Docking2010.Customization;
using DevExpress.XtraBars.FluentDesignSystem;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Uri = BRARANIX.LabCalc.Environment.Settings.Constants.Uri;

namespace BRARANIX.LabCalc.LaunchPad
{
    public class LaunchPadForm : FluentDesignForm
    {
        /// <summary>
        /// Written to the ini when the workspace key is empty; the persistence behavior later
        /// combines it with the "NoInstance" configuration folder.
        /// </summary>
        private const string DefaultWorkspaceXmlFileName = "Workspace.xml";
        /// <summary>
        /// Filled by LoadIcons and read by name in UpdateRecentProjectsMenu; it is null until
        /// LoadIcons runs, which is why those lookups use the null-conditional operator.
        /// </summary>
        private DevExpress.Utils.ImageCollection hamburgerIcons;

        /// <summary>
        /// The same delegate is exposed through KeyFired and is raised for every command key in
        /// ProcessCmdKey.
        /// </summary>
        public event KeyEventHandler keyFiredEvent;

        /// <summary>
        /// Each entry is both a file name under the Ico folder and the key the image is stored
        /// under, so UpdateRecentProjectsMenu's lookups of the three Recent*.ico keys depend on
        /// these exact names.
        /// </summary>
        private readonly string[] hamburgerIconsNames = new string[] { "RecentFailed.ico", "RecentOk.ico", "RecentRunning.ico", "NewProject.ico", "RecentGroup.ico", "OpenProject.ico", "AllInstances.ico", "AppSettings.ico" };

        /// <summary>
        /// Constructor
        /// </summary>
        public LaunchPadForm()
        {       
            #region Skin Settings for Eccentricity style
            // The skin is switched only when skins are registered and one exists under that name;
            // otherwise the default look stays.
            if (DevExpress.Skins.SkinManager.Default?.Skins?.Count > 0 && DevExpress.Skins.SkinManager.Default.Skins["AP Default"] != null)
            {
                DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle("AP Default");
            }
            #endregion Skin Settings for Eccentricity style

            // Initialization forms Components
            InitializeComponent();

            // Seeding the key here guarantees the reads below return a file name whenever the ini
            // accessor is available.
            if (string.IsNullOrEmpty(Core.Instance.ApplicationSettings?.LocalIniFileAccessor?.ReadKey(Uri.WorkspaceXmlFileKey)))
            {
                Core.Instance.ApplicationSettings?.LocalIniFileAccessor?.WriteKey(Uri.WorkspaceXmlFileKey, DefaultWorkspaceXmlFileName);
            }
            // When no file exists at the stored value, the window opens maximized; File.Exists
            // also gives false for a null value.
            if (!File.Exists(Core.Instance.ApplicationSettings?.LocalIniFileAccessor?.ReadKey(Uri.WorkspaceXmlFileKey)))
            {
                WindowState = FormWindowState.Maximized;
            }
            // The persistence behavior saves and restores the form layout at this path. If the
            // settings or the ini accessor are missing, the read yields null and Path.Combine
            // throws.
            behaviorManager.GetBehavior<DevExpress.Utils.Behaviors.Common.PersistenceBehavior>(this).Properties.Path = Path.Combine(Deployment.GetPathToConfiguratonApplicationFolder("NoInstance"), Core.Instance.ApplicationSettings?.LocalIniFileAccessor?.ReadKey(Uri.WorkspaceXmlFileKey));

            // Created before the model so that OutputBox is already set when this form is passed
            // to the model's constructor.
            OutputBox = new OutputControl() { Dock = DockStyle.Fill, Visible = true };

            // Create the Main Model of LaunchPad
            LaunchPadModel = new Models.LaunchPadModel(this);
            // Restore Project states & Settings 
            string restoreError = LaunchPadModel.Restore();
            // A restore failure is only logged; startup continues with whatever state the model
            // holds.
            if (!string.IsNullOrEmpty(restoreError))
            {
                LaunchPadModel?.GlobalCore?.Logger?.WriteLogMessage(LogMessageType.Error, LogLevel.Critical, restoreError);
            }

            // Attach the output to the dock panel
            outputPanelContainer.Controls.Add(OutputBox);
            // Handler events from the BLL
            LaunchPadModel.ExecutionStateChanged += ProjectExecutionStatusChanged;

            // Attach events to GUI controls.
            accNewLaunchProj.Click += AccordionNewLaunchProj_Click;
            // Only these two items get click handlers here; recent-project entries get theirs when
            // UpdateRecentProjectsMenu builds them.
            accOpenLaunchProj.Click += AccordionOpenLaunchProj_Click;

            // Set Text controls
            accRecentProj.Text = Strings.LaunchPadRecentProjects;
            accOpenLaunchProj.Text = Strings.LaunchPadOpenProject;
            accNewLaunchProj.Text = Strings.LaunchPadNewProject;
            accAllInstances.Text = BRARANIX.LabCalc.Environment.Localizaton.Strings.LaunchPadAllInstances;
            accSettings.Text = BRARANIX.LabCalc.Environment.Localizaton.Strings.LaunchPadSettings;

            // Selection and tooltips are enabled so the Hint texts set below appear on hover.
            accordionControl1.AllowItemSelection = true;
            accordionControl1.ShowToolTips = true;
            accNewLaunchProj.Hint = Strings.LaunchPadNewProjectTip;
            accOpenLaunchProj.Hint = Strings.LaunchPadOpenProjectTip;
            // If the model or its list is null, string.Format renders the null count as empty,
            // giving a caption such as "Recently executed ()".
            accRecentProj.Text = string.Format("{0} ({1})", BRARANIX.LabCalc.Environment.Localizaton.Strings.RecentlyExecuted, LaunchPadModel?.RecentProjects?.Count);

            Text = BRARANIX.LabCalc.Environment.Localizaton.Strings.LaunchPad;

            // Make LaunchPadProjetc as Default for .Launch extention.
            try
            {
                // The association is registered for the current user only, and only when the test
                // reports it missing. Any exception is logged as a warning, and startup goes on.
                if (!FileExtentionController.TestAssociation(".launch", KeyHiveSmall.HKEY_CURRENT_USER))
                {
                    // Arguments in order: the entry point's type name as the program id, the
                    // extension, the display name, the executable as the open command, and the
                    // executable with ",0" as its first icon resource.
                    FileExtentionController.CreateAssociation(
                        System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType.FullName, 
                        ".launch", 
                        Strings.LaunchPad, 
                        System.Reflection.Assembly.GetExecutingAssembly().Location, 
                        System.Reflection.Assembly.GetExecutingAssembly().Location + ",0", 
                        KeyHiveSmall.HKEY_CURRENT_USER);
                }
            }
            catch (Exception exp)
            {
                LaunchPadModel.GlobalCore?.Logger?.WriteLogMessage(LogMessageType.Warning, LogLevel.Critical, exp.ToString());
            }
        
            // Check if the Launch Pad was invoked with the project file as input parameter
            var arg = System.Environment.GetCommandLineArgs();
            // Element 0 of GetCommandLineArgs is the executable path, so arg[1] is the first file
            // passed in.
            if (arg != null && arg.Length > 1)
            {
                // Every file after the first starts its own process. For "LaunchPad.exe a.launch
                // b.launch c.launch", this window opens a.launch and two new processes receive
                // b.launch and c.launch.
                for (int argIndex = 2; argIndex < arg.Length; argIndex++)
                {
                    // Quoting keeps a path that contains spaces as one argument for the new
                    // process.
                    string instance = "\"" + arg[argIndex] + "\"";
                    // Start as new Instance if there are input files
                    System.Diagnostics.Process.Start(System.Reflection.Assembly.GetExecutingAssembly().Location, instance);
                }

                // Open first Project
                OpenLaunchProject(arg[1]);
            }

            // Load Icons
            LoadIcons();

            // Update Recent projects Menu
            UpdateRecentProjectsMenu();
        }

        /// <summary>
        /// KeyFiredEvent
        /// </summary>
        public KeyEventHandler KeyFired
        {
            // The property reads and writes the delegate directly, so assigning to it replaces
            // every existing subscriber instead of adding one.
            get { return keyFiredEvent; }
            set { keyFiredEvent = value; }
        }

        /// <summary>
        /// LaunchPadModel
        /// </summary>
        private LaunchPadModel LaunchPadModel { get; }
        /// <summary>
        /// OutputBox
        /// </summary>
        public OutputControl OutputBox { get; } 

        /// <summary>
        /// ProjectExecutionStatusChanged
        /// </summary>
        /// <param name="project"></param>
        /// <param name="status"></param>
        private void ProjectExecutionStatusChanged(LaunchProject project, ProjectExecutionStatusEnum status)
        {
            // Any exception while forwarding the status is caught, and only its stack trace is
            // logged.
            try
            {
                // Update recent Project List
                // Open New Tab                
                foreach (var tab in ControlContainer.Controls)
                {
                    // An exact type comparison, so only controls whose runtime type is
                    // PageParticularProject itself receive the status.
                    if (tab.GetType() == typeof(PageParticularProject))
                    {
                        PageParticularProject runControl = (PageParticularProject)tab;
                        if (runControl != null)
                        {
                            runControl.ProjectStatusChanged(project, status);
                        }
                    }
                }
                
                // Only Executing changes the panel caption, e.g. project "Calib" gives "Output -
                // Calib"; other statuses leave the last caption in place.
                switch(status)
                {
                    case ProjectExecutionStatusEnum.Executing: outputPanelContainer.Text = "Output - " + project.Name; break;
                }
                // The menu is rebuilt on every status change so the running, ok and failed icons
                // follow the new state.
                UpdateRecentProjectsMenu();
            }
            catch (Exception exp)
            {
                LaunchPadModel.GlobalCore.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.Critical, exp.StackTrace);
            }
        }

        /// <summary>
        /// Load Project event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AccordionOpenLaunchProj_Click(object sender, EventArgs e)
        {
            // OpenFile returns false when the dialog is cancelled, and then nothing is opened.
            if (OpenFile(false, out string openFile))
            {
                OpenLaunchProject(openFile);
            }
        }

        /// <summary>
        /// OpenLaunchProject 
        /// </summary>
        /// <param name="openFile"></param>
        private void OpenLaunchProject(string openFile)
        {
            // Holds the error string of each step in turn; an empty or null value means that step
            // succeeded.
            string error;
            // Save Current Project if dirty
            if (LaunchPadModel != null && LaunchPadModel.CurrentProject != null)
            {
                // Yes saves and continues only if the save succeeded, No continues without saving,
                // and Cancel abandons the open.
                if(LaunchPadModel.CurrentProject.IsDirty)
                {
                    string message = Strings.DoYouWantSaveCurrentLaunchProj + "\r\n" + LaunchPadModel?.CurrentProject.Name;
                    System.Windows.Forms.DialogResult saveAnswer = FlyoutDialog.Show(this, message, MessageBoxButtons.YesNoCancel);
                    if (saveAnswer == System.Windows.Forms.DialogResult.Yes)
                    {
                        Spinner.Show(Strings.SavingProject, Strings.PleaseWait);
                        // Save reports failure as a non-empty string rather than by throwing, so
                        // the spinner is hidden on both outcomes.
                        error = LaunchPadModel.CurrentProject.Save();
                        Spinner.Hide();

                        // Save Failed
                        if (!string.IsNullOrEmpty(error))
                        {
                            LaunchPadModel.GlobalCore.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.Critical, "Save Project File Failed" + " : " + error);
                            FlyoutDialog.Show(this, string.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.LaunchPadTitle0, BRARANIX.LabCalc.Environment.Localizaton.Strings.Error + " - "), string.Format(Strings.LaunchPadCannotSaveProject0Error1, LaunchPadModel.CurrentProject.Name, error), MessageBoxButtons.OK);
                            return;
                        }
                    }
                    else if(saveAnswer == System.Windows.Forms.DialogResult.Cancel)
                    {
                        return;
                    }                   
                }
            }    

            // Open Selected Launch Project file.
            Spinner.Show(Strings.OpeningProject, Strings.PleaseWait);
            // ReadProject fills a new LaunchProject; only its FullProjectPath is used afterwards,
            // to ask the model to view it.
            error = LaunchProject.ReadProject(openFile, out LaunchProject currentProject);
            Spinner.Hide();
            // Read Failed
            if (!string.IsNullOrEmpty(error))
            {
                LaunchPadModel.GlobalCore.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.Critical, "Read Project File Failed" + " : " + error);
                FlyoutDialog.Show(this, string.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.LaunchPadTitle0, BRARANIX.LabCalc.Environment.Localizaton.Strings.Error + " - "), string.Format(Strings.LaunchPadCannotReadProject0Error1, Path.GetFileName(openFile), error), MessageBoxButtons.OK);
                return;
            }
            Spinner.Show(Strings.OpeningProject, Strings.PleaseWait);
            // The model receives the path rather than the object read above.
            error = LaunchPadModel.ViewCurrentProject(currentProject.FullProjectPath);
            Spinner.Hide();
            //View Failed
            if (!string.IsNullOrEmpty(error))
            {
                LaunchPadModel.GlobalCore.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.Critical, "View Project File Failed" + " : " + error);
                // A view failure reuses the "cannot read" message text, with the file name only,
                // not the full path.
                FlyoutDialog.Show(this, string.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.LaunchPadTitle0, BRARANIX.LabCalc.Environment.Localizaton.Strings.Error + " - "), string.Format(Strings.LaunchPadCannotReadProject0Error1, Path.GetFileName(openFile), error), MessageBoxButtons.OK);
                return;
            }
        }

        /// <summary>
        /// Closing Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LaunchPadForm_FormClosing(object sender, FormClosingEventArgs e)
        {            
            // The comparison with true treats a missing model or project the same as a clean one.
            if (LaunchPadModel?.CurrentProject?.IsDirty == true)
            {
                string message = Strings.DoYouWantSaveCurrentLaunchProj + "\r\n" + LaunchPadModel?.CurrentProject.Name;
                System.Windows.Forms.DialogResult saveAnswer = FlyoutDialog.Show(this, message, MessageBoxButtons.YesNoCancel);
                if (saveAnswer == System.Windows.Forms.DialogResult.Yes)
                {
                    Spinner.Show(Strings.SavingProject, Strings.PleaseWait);
                    string error = LaunchPadModel.CurrentProject.Save();
                    Spinner.Hide();
                    // A failed save on close is logged and shown, but closing is not cancelled, so
                    // the running-process check and Store still run.
                    if (!string.IsNullOrEmpty(error))
                    {
                        LaunchPadModel.GlobalCore?.Logger?.WriteLogMessage(LogMessageType.Error, LogLevel.Critical, "Save Project File Failed: " + LaunchPadModel.CurrentProject.Name + " : " + error);
                        FlyoutDialog.Show(this, string.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.LaunchPadTitle0, BRARANIX.LabCalc.Environment.Localizaton.Strings.Error + " - "), string.Format(Strings.LaunchPadCannotSaveProject0Error1, LaunchPadModel.CurrentProject.Name, error), MessageBoxButtons.OK);
                    }
                }
                else if (saveAnswer == System.Windows.Forms.DialogResult.Cancel)
                {
                    // Cancelling the save prompt keeps the window open, and the configuration is
                    // not stored.
                    e.Cancel = true;
                    return;
                }
            }

            // The loop returns on its first key, so one message names a single running project,
            // even when several are running, and the close is cancelled.
            if (LaunchPadModel?.CurrentExecutorProcesses?.Keys != null)
            {
                foreach (LaunchProject project in LaunchPadModel.CurrentExecutorProcesses.Keys)
                {                
                    FlyoutDialog.Show(this, string.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.LaunchPadCannotCloseDueToRunningPrject0, project.Name), MessageBoxButtons.OK);
                    e.Cancel = true;
                    return;
                }
            }

            // Save configuration
            string storeError = LaunchPadModel.Store();
            // Store runs only when nothing above cancelled the close; its error is logged, and the
            // form still closes.
            if (!string.IsNullOrEmpty(storeError))
            {
                LaunchPadModel.GlobalCore.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.Critical, storeError);
            }
        }

        /// <summary>
        /// Create New Project
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AccordionNewLaunchProj_Click(object sender, EventArgs e)
        {
            // Save Current Project if dirty
            if (LaunchPadModel != null && LaunchPadModel.CurrentProject != null)
            {
                // Same save prompt as OpenLaunchProject: Yes must succeed, No goes on, Cancel
                // stops before the DLL dialog opens.
                if (LaunchPadModel.CurrentProject.IsDirty)
                {
                    string message = Strings.DoYouWantSaveCurrentLaunchProj + "\r\n" + LaunchPadModel?.CurrentProject.Name;
                    System.Windows.Forms.DialogResult saveAnswer = FlyoutDialog.Show(this, message, MessageBoxButtons.YesNoCancel);
                    if (saveAnswer == System.Windows.Forms.DialogResult.Yes)
                    {
                        Spinner.Show(Strings.SavingProject, Strings.PleaseWait);
                        string error = LaunchPadModel.CurrentProject.Save();
                        Spinner.Hide();

                        // Save Failed
                        if (!string.IsNullOrEmpty(error))
                        {
                            LaunchPadModel.GlobalCore.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.Critical, "Save Project File Failed" + " : " + error);
                            // As in OpenLaunchProject, a failed save returns, so creating a new
                            // project stops after the error is shown.
                            FlyoutDialog.Show(this, string.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.LaunchPadTitle0, BRARANIX.LabCalc.Environment.Localizaton.Strings.Error + " - "), string.Format(Strings.LaunchPadCannotSaveProject0Error1, LaunchPadModel.CurrentProject.Name, error), MessageBoxButtons.OK);
                            return;
                        }
                    }
                    else if (saveAnswer == System.Windows.Forms.DialogResult.Cancel)
                    {
                        return;
                    }
                }
            }
            // Open *.DLL CalcSet file
            if (OpenFile(true, out string openDLLFile))
            {
                // Creat New Project 
                Spinner.Show(Strings.CreatingNewProject, Strings.PleaseWait);
                // The new project is built from the chosen CalcSet DLL, with both remaining text
                // arguments left empty.
                string error = LaunchProject.CreateNewProject(openDLLFile, string.Empty, string.Empty, out LaunchProject newProject);
                Spinner.Hide();
                if (!string.IsNullOrEmpty(error))
                {
                    LaunchPadModel.GlobalCore.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.Critical, "Create Project File Failed" + " : " + error);
                    FlyoutDialog.Show(this, string.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.LaunchPadTitle0, BRARANIX.LabCalc.Environment.Localizaton.Strings.Error + " - "), string.Format(Strings.LaunchPadCannotCreateProject0Error1, Path.GetFileName(openDLLFile), error), MessageBoxButtons.OK);
                    return;
                }
                Spinner.Show(Strings.CreatingNewProject, Strings.PleaseWait);
                // As with opening, the model is asked to view the new project by its full path.
                error = LaunchPadModel.ViewCurrentProject(newProject.FullProjectPath);
                Spinner.Hide();
                if (!string.IsNullOrEmpty(error))
                {
                    LaunchPadModel.GlobalCore.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.Critical, "View Project File Failed" + " : " + error);
                    FlyoutDialog.Show(this, string.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.LaunchPadTitle0, BRARANIX.LabCalc.Environment.Localizaton.Strings.Error + " - "), string.Format(Strings.LaunchPadCannotCreateProject0Error1, Path.GetFileName(openDLLFile), error), MessageBoxButtons.OK);
                    return;
                }
            }
        }

        /// <summary>
        /// LoadIcons
        /// </summary>
        private void LoadIcons()
        {
            // Receives the loaded icon, if any, from the out parameter on the call below.
            Icon icon = null;

            // Set Forms icon
            if (string.IsNullOrEmpty(UIImageLoader.FactoryApplicationIcon("LaunchPad.ico", out icon)))
            {
                // The form icon is replaced only when the loader returns an empty error string.
                Icon = icon;
            }

            #region Set Menu icons - hamburger
            // Icons are read from an Ico folder beside the application's base directory, not from
            // the configuration folder.
            string iconsFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Ico");
            hamburgerIcons = new DevExpress.Utils.ImageCollection();
            // Every image in the collection is shown at 16 by 16.
            hamburgerIcons.ImageSize = new Size(16, 16);
            for(int iconindex=0; iconindex < hamburgerIconsNames.Length; ++ iconindex)
            {
                try
                {
                    // The file name is also the image key, which is what the recent menu's lookups
                    // use.
                    hamburgerIcons.Images.Add(Image.FromFile(Path.Combine(iconsFolder, hamburgerIconsNames[iconindex])), hamburgerIconsNames[iconindex]);
                }
                catch
                {
                    // A missing or unreadable icon is replaced by NotFound.ico under the same key;
                    // if that file also fails, the exception leaves LoadIcons and the constructor.
                    hamburgerIcons.Images.Add(Image.FromFile(Path.Combine(iconsFolder, "NotFound.ico")), hamburgerIconsNames[iconindex]);
                }

            }
            #endregion Set Menu icons
        }

        /// <summary>
        /// Open File Dialog
        /// </summary>
        /// <param name="filterDLL"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private bool OpenFile(bool filterDLL, out string fileName)
        {
            // Stays empty whenever the method returns false.
            fileName = string.Empty;
            string openFilter = filterDLL ? "CalcSet dll File (*.dll)|*.dll" : "Launch project File (*.launch)|*.launch";
            // DLL and .launch dialogs remember separate last folders, both kept on the model.
            string lastFileFolder = filterDLL ? LaunchPadModel.LastOpenCalcSetFolder : LaunchPadModel.LastOpenLaunchFileFolder;
            string windowHeader = filterDLL ? Strings.LaunchPadNewProjectTip : Strings.LaunchPadOpenProjectTip;
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.InitialDirectory = lastFileFolder;
                openFileDialog.Filter = openFilter;
                openFileDialog.FilterIndex = 1;
                // Restores the process's current directory after the dialog closes, so later
                // relative paths are not affected by the folder browsed.
                openFileDialog.RestoreDirectory = true;
                openFileDialog.ValidateNames = false;
                openFileDialog.Title = windowHeader;

                // On OK, the chosen path is returned and its folder becomes the starting folder
                // for the next dialog of the same kind.
                if (openFileDialog.ShowDialog() == DialogResult.OK && openFileDialog.CheckFileExists)
                {
                    // Get the path of specified file
                    fileName = openFileDialog.FileName;

                    // Save Last open Folder
                    if(filterDLL)
                    {
                        LaunchPadModel.LastOpenCalcSetFolder = Path.GetDirectoryName(fileName);
                    }
                    else
                    {
                        LaunchPadModel.LastOpenLaunchFileFolder = Path.GetDirectoryName(fileName);
                    }
                    return true;
                }
            }
            return false;
        }
       
        /// <summary>
        /// Update Recent projects Menu
        /// </summary>
        private void UpdateRecentProjectsMenu()
        {
            // Nothing is rebuilt when the list is null or empty, so the existing caption and
            // entries remain.
            if(LaunchPadModel != null && LaunchPadModel.RecentProjects != null && LaunchPadModel.RecentProjects.Count > 0)
            {
                accRecentProj.Text = string.Format("{0} ({1})", BRARANIX.LabCalc.Environment.Localizaton.Strings.RecentlyExecuted, LaunchPadModel.RecentProjects.Count);
                // Clearing first stops repeated calls, one per status change, from stacking
                // duplicate entries; the old elements leave with their Click handlers.
                accRecentProj.Elements.Clear();
                for (int projectIndex = 0; projectIndex < LaunchPadModel.RecentProjects.Count; projectIndex++)
                {
                    // The Tag carries the project object for OpenRecentProjectClick. The Text
                    // drops the extension, e.g. Name "Calib.launch" shows as "Calib", and the hint
                    // shows the full path.
                    AccordionControlElement newMenu = new AccordionControlElement()
                    {
                        Text = Path.GetFileNameWithoutExtension(LaunchPadModel.RecentProjects[projectIndex].Name),
                        Hint = LaunchPadModel.RecentProjects[projectIndex].FullProjectPath,
                        Tag = LaunchPadModel.RecentProjects[projectIndex],
                        Style = ElementStyle.Item
                    };
                    // A project listed among the executor processes shows the running icon first.
                    // Otherwise an exit code of Success shows ok, and any other exit code shows
                    // failed.
                    if(LaunchPadModel.CurrentExecutorProcesses.ContainsKey(LaunchPadModel.RecentProjects[projectIndex]))
                    {
                        newMenu.Image = hamburgerIcons?.Images["RecentRunning.ico"];
                    }
                    else if(LaunchPadModel.RecentProjects[projectIndex].ExitCode == ConsoleExitCode.Success)
                    {
                        newMenu.Image = hamburgerIcons?.Images["RecentOk.ico"];
                    }
                    else
                    {
                        newMenu.Image = hamburgerIcons?.Images["RecentFailed.ico"];
                    }
                    newMenu.Click += OpenRecentProjectClick;
                    accRecentProj.Elements.Add(newMenu);
                }
                // Expanded after each rebuild so the refreshed list is visible.
                accRecentProj.Expanded = true;
            }            
        }

        /// <summary>
        /// OpenRecentProjectClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenRecentProjectClick(object sender, EventArgs e)
        {
            // Clicks from elements that a later rebuild removed from the recent menu are ignored.
            if (sender is AccordionControlElement menu && accRecentProj.Elements.Contains(menu))
            {
                // The project opens through its stored path, so it is read from disk again rather
                // than reused from the menu.
                if(menu.Tag is LaunchProject project)
                {
                    OpenLaunchProject(project.FullProjectPath);
                }
            }
        }

        /// <summary>
        /// OpenAllRecentProjectsClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenAllRecentProjectsClick(object sender, EventArgs e)
        {

        }



        /// <summary>
        /// ProcessCmdKey
        /// 
        /// Captures the keyboard event
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Subscribers are notified before normal processing, and the base result is returned
            // unchanged, so listeners cannot mark a key as handled.
            this.KeyFired?.Invoke(this, new KeyEventArgs(keyData));
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns the behavior manager and dock manager
            // created with it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LaunchPadForm));
            accordionControl1 = new AccordionControl();
            accNewLaunchProj = new AccordionControlElement();
            accOpenLaunchProj = new AccordionControlElement();
            accRecentProj = new AccordionControlElement();
            accAllInstances = new AccordionControlElement();
            accSettings = new AccordionControlElement();
            accordionControlSeparator2 = new AccordionControlSeparator();
            fluentDesignFormControl1 = new FluentDesignFormControl();
            accordionControlSeparator1 = new AccordionControlSeparator();
            behaviorManager = new DevExpress.Utils.Behaviors.BehaviorManager(components);
            fluentDesignFormContainer1 = new FluentDesignFormContainer();
            dockManager1 = new DevExpress.XtraBars.Docking.DockManager(components);
            outputPanelContainer = new DevExpress.XtraBars.Docking.DockPanel();
            dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            ((System.ComponentModel.ISupportInitialize)accordionControl1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)fluentDesignFormControl1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)behaviorManager).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dockManager1).BeginInit();
            outputPanelContainer.SuspendLayout();
            SuspendLayout();
            // 
            // accordionControl1
            // 
            accordionControl1.Dock = DockStyle.Left;
            accordionControl1.Elements.AddRange(new AccordionControlElement[] { accNewLaunchProj, accOpenLaunchProj, accRecentProj, accAllInstances, accSettings });
            accordionControl1.Location = new System.Drawing.Point(0, 31);
            accordionControl1.Name = "accordionControl1";
            accordionControl1.OptionsMinimizing.NormalWidth = 303;
            accordionControl1.ScrollBarMode = DevExpress.XtraBars.Navigation.ScrollBarMode.Touch;
            accordionControl1.Size = new System.Drawing.Size(260, 536);
            accordionControl1.TabIndex = 1;
            accordionControl1.ViewType = AccordionControlViewType.HamburgerMenu;
            // 
            // accNewLaunchProj
            // 
            accNewLaunchProj.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("accNewLaunchProj.ImageOptions.Image");
            accNewLaunchProj.Name = "accNewLaunchProj";
            accNewLaunchProj.Style = ElementStyle.Item;
            accNewLaunchProj.Text = "New Launch Project ...";
            // 
            // accOpenLaunchProj
            // 
            accOpenLaunchProj.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("accOpenLaunchProj.ImageOptions.Image");
            accOpenLaunchProj.Name = "accOpenLaunchProj";
            accOpenLaunchProj.Style = ElementStyle.Item;
            accOpenLaunchProj.Text = "Open Launch Project ...";
            // 
            // accRecentProj
            // 
            accRecentProj.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("accRecentProj.ImageOptions.Image");
            accRecentProj.Name = "accRecentProj";
            accRecentProj.Text = "Recently executed";
            // 
            // accAllInstances
            // 
            accAllInstances.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("accAllInstances.ImageOptions.Image");
            accAllInstances.Name = "accAllInstances";
            accAllInstances.Text = "All Instances";
            accAllInstances.Visible = false;
            // 
            // accSettings
            // 
            accSettings.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("accSettings.ImageOptions.Image");
            accSettings.Name = "accSettings";
            accSettings.Style = ElementStyle.Item;
            accSettings.Text = "Settings";
            accSettings.Visible = false;
            // 
            // accordionControlSeparator2
            // 
            accordionControlSeparator2.Name = "accordionControlSeparator2";
            accordionControlSeparator2.Visible = false;
            // 
            // fluentDesignFormControl1
            // 
            fluentDesignFormControl1.FluentDesignForm = this;
            fluentDesignFormControl1.Location = new System.Drawing.Point(0, 0);
            fluentDesignFormControl1.Name = "fluentDesignFormControl1";
            fluentDesignFormControl1.Size = new System.Drawing.Size(851, 31);
            fluentDesignFormControl1.TabIndex = 2;
            fluentDesignFormControl1.TabStop = false;
            // 
            // accordionControlSeparator1
            // 
            accordionControlSeparator1.Name = "accordionControlSeparator1";
            // 
            // fluentDesignFormContainer1
            // 
            fluentDesignFormContainer1.Dock = DockStyle.Fill;
            fluentDesignFormContainer1.Location = new System.Drawing.Point(260, 31);
            fluentDesignFormContainer1.Name = "fluentDesignFormContainer1";
            fluentDesignFormContainer1.Size = new System.Drawing.Size(591, 536);
            fluentDesignFormContainer1.TabIndex = 3;
            // 
            // dockManager1
            // 
            dockManager1.Form = this;
            dockManager1.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] { outputPanelContainer });
            dockManager1.Style = DevExpress.XtraBars.Docking2010.Views.DockingViewStyle.Light;
            dockManager1.TopZIndexControls.AddRange(new string[] { "DevExpress.XtraBars.BarDockControl", "DevExpress.XtraBars.StandaloneBarDockControl", "System.Windows.Forms.StatusBar", "System.Windows.Forms.MenuStrip", "System.Windows.Forms.StatusStrip", "DevExpress.XtraBars.Ribbon.RibbonStatusBar", "DevExpress.XtraBars.Ribbon.RibbonControl", "DevExpress.XtraBars.Navigation.OfficeNavigationBar", "DevExpress.XtraBars.Navigation.TileNavPane", "DevExpress.XtraBars.TabFormControl", "DevExpress.XtraBars.FluentDesignSystem.FluentDesignFormControl" });
            // 
            // outputPanelContainer
            // 
            outputPanelContainer.Controls.Add(dockPanel1_Container);
            outputPanelContainer.Dock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
            outputPanelContainer.ID = new System.Guid("385e8316-971a-412b-b760-dce3f133da40");
            outputPanelContainer.Location = new System.Drawing.Point(0, 567);
            outputPanelContainer.Name = "outputPanelContainer";
            outputPanelContainer.Options.AllowDockFill = false;
            outputPanelContainer.Options.AllowFloating = false;
            outputPanelContainer.Options.FloatOnDblClick = false;
            outputPanelContainer.Options.ShowAutoHideButton = false;
            outputPanelContainer.Options.ShowCloseButton = false;
            outputPanelContainer.Options.ShowMaximizeButton = false;
            outputPanelContainer.OriginalSize = new System.Drawing.Size(200, 200);
            outputPanelContainer.Size = new System.Drawing.Size(851, 200);
            outputPanelContainer.Text = "Output";
            // 
            // dockPanel1_Container
            // 
            dockPanel1_Container.Location = new System.Drawing.Point(0, 24);
            dockPanel1_Container.Name = "dockPanel1_Container";
            dockPanel1_Container.Size = new System.Drawing.Size(851, 176);
            dockPanel1_Container.TabIndex = 0;
            // 
            // LaunchPadForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            behaviorManager.SetBehaviors(this, new DevExpress.Utils.Behaviors.Behavior[] { DevExpress.Utils.Behaviors.Common.PersistenceBehavior.Create(typeof(DevExpress.Utils.BehaviorSource.PersistenceBehaviorSourceForForm)) });
            ClientSize = new System.Drawing.Size(851, 767);
            ControlContainer = fluentDesignFormContainer1;
            Controls.Add(fluentDesignFormContainer1);
            Controls.Add(accordionControl1);
            Controls.Add(outputPanelContainer);
            Controls.Add(fluentDesignFormControl1);
            EnableAcrylicAccent = false;
            FluentDesignFormControl = fluentDesignFormControl1;
            Name = "LaunchPadForm";
            NavigationControl = accordionControl1;
            Text = "BRARANIX.LabCalc.LaunchPad";
            TransparencyKey = System.Drawing.Color.FromArgb(250, 250, 255);
            FormClosing += LaunchPadForm_FormClosing;
            ((System.ComponentModel.ISupportInitialize)accordionControl1).EndInit();
            ((System.ComponentModel.ISupportInitialize)fluentDesignFormControl1).EndInit();
            ((System.ComponentModel.ISupportInitialize)behaviorManager).EndInit();
            ((System.ComponentModel.ISupportInitialize)dockManager1).EndInit();
            outputPanelContainer.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private AccordionControl accordionControl1;
        private AccordionControlElement accRecentProj;
        private FluentDesignFormControl fluentDesignFormControl1;
        private AccordionControlElement accOpenLaunchProj;
        private AccordionControlElement accNewLaunchProj;
        private AccordionControlSeparator accordionControlSeparator2;
        private AccordionControlElement accAllInstances;
        private AccordionControlElement accSettings;
        private AccordionControlSeparator accordionControlSeparator1;
        private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager;
        private FluentDesignFormContainer fluentDesignFormContainer1;
        private DevExpress.XtraBars.Docking.DockManager dockManager1;
        /// <summary>
        /// Hosts OutputBox, added in the constructor; its Text is the caption that
        /// ProjectExecutionStatusChanged sets while a project executes.
        /// </summary>
        private DevExpress.XtraBars.Docking.DockPanel outputPanelContainer;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
    }    
}
