/*
 * Sets up the project page's editors, buttons and drop-down menus, and keeps a per-property error
 * pool in step with the save and execute commands. InitializeControls loads the icons first,
 * groups the page's controls into lists, styles the execute and save buttons, fills the combo
 * boxes and wires handlers, then hands off to InitializeOptionButtons for the per-field popup
 * menus. Errors live in currentProjectErrors keyed by property name; AddToErrorPool and
 * RemoveFromErrorPool edit it and then call HandleProjectState, which turns saving and execution
 * on or off. TrySetPropertyError and GetErrorForProperty read the same pool, and the remaining
 * helpers map exit codes to colours and shorten paths.
 */
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.LaunchPad.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace BRARANIX.LabCalc.LaunchPad.Forms {
    public partial class PageParticularProject : DevExpress.XtraEditors.XtraUserControl {

        #region Initialization

        /// <summary>
        /// Builds the page's control groups and wires their appearance and handlers. It must run
        /// before the page is used, because the save items, error handling and option buttons set
        /// up here are referenced by the other methods in this class.
        /// </summary>
        private void InitializeControls() {
            // Runs first because every icon lookup below resolves images by key in imageList16x16,
            // and those keys are assigned by LoadImages.
            LoadImages();
            
            // Grey caption labels that sit beside the editors; they are only recoloured at the end
            // of this method.
            this.descriptionLabels = new List<DevExpress.XtraEditors.LabelControl> 
            { 
                this.instanceDescriptionLabel,
                this.calculationSetDescriptionLabel,
                this.calculateRecalculateDescriptionLabel,
                this.importFolderOrFileDescriptionLabel,
                this.exportFolderDescriptionLabel,
                this.importMappingFileDescriptionLabel,
                this.exportMappingFileDescriptionLabel,
                this.testNameDescriptionLabel,
                this.unitDataBaseDescriptionLabel,
                this.testPersistenceDescriptionLabel,
                this.cleanTestDescriptionLabel,
                this.logLevelDescriptionLabel,
                this.commandLineDescriptionLabel,
                this.latestStatusDescriptionLabel
            };

            // The small options buttons beside each field; InitializeOptionButtons gives every one
            // of them the same icon, style and tooltip, then attaches a distinct popup menu to
            // each.
            this.configurationButtons = new List<DevExpress.XtraEditors.SimpleButton> 
            { 
                this.importFolderOrFileDropDownButton,
                this.exportFolderDropDownButton,
                this.importMappingFileDropDownButton,
                this.exportMappingFileDropDownButton,
                this.testNameDropDownButton,
                this.unitDataBaseDropDownButton,
                this.latestStatusTrackerButton,
                this.calcSetDropDownButton
            };

            // Editors whose values are validated: each of them gets the InputControl_Validating
            // handler near the end of this method.
            this.propertyControls = new List<DevExpress.XtraEditors.BaseEdit> 
            { 
                this.importFolderOrFileTextEdit,
                this.exportFolderTextEdit,
                this.importMappingFileTextEdit,
                this.exportMappingFileTextEdit,
                this.testNameTextEdit,
                this.unitDataBaseTextEdit,
                this.testPersistenceCheckEdit,
                this.cleanTestCheckEdit,
                this.logLevelComboBox,
                this.latestStatusTextEdit
            };

            // Controls grouped for switching off together, which covers the editors and their
            // option buttons as well as the save drop-down.
            this.controlsToDisable = new List<DevExpress.XtraEditors.BaseControl>
            {
                this.instanceTextEdit,
                this.сalculationSetTextEdit,
                this.calculateRecalculateComboBoxEdit,
                this.importFolderOrFileTextEdit,
                this.exportFolderTextEdit,
                this.exportFolderTextEdit,
                this.importMappingFileTextEdit,
                this.exportMappingFileTextEdit,
                this.testNameTextEdit,
                this.unitDataBaseTextEdit,
                this.testPersistenceCheckEdit,
                this.cleanTestCheckEdit,
                this.logLevelComboBox,
                this.executorCommandLineMemoEdit,
                this.latestStatusTextEdit,
                this.saveDropDownButton,
                this.importFolderOrFileDropDownButton,
                this.exportFolderDropDownButton,
                this.importMappingFileDropDownButton,
                this.exportMappingFileDropDownButton,
                this.exportFolderDropDownButton,
                this.testNameDropDownButton,
                this.unitDataBaseDropDownButton,
                this.latestStatusTrackerButton
            };

            // Starts empty; nothing is added to it in this method.
            this.controlsToEnable = new List<DevExpress.XtraEditors.BaseControl>();

            // The image is looked up by its key so the button does not depend on the position of
            // the icon in the list.
            this.executeButton.ImageOptions.Image = imageList16x16.Images[imageList16x16.Images.IndexOfKey("Execute.ico")];
            this.executeButton.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.executeButton.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            // The StyleController is cleared so that the UltraFlat border and look-and-feel set
            // just above apply to this button.
            this.executeButton.StyleController = null;
            // The shortcut text in the tooltip is a fixed literal combined with the localized
            // caption, e.g. "Execute (Ctrl + R)" when Strings.Execute is "Execute".
            this.executeButton.ToolTip = string.Format("{0} ({1})", Strings.Execute, "Ctrl + R");
            this.executeButton.Click += this.OnExecuteButton_Click;

            // The save drop-down holds two menu items, Save (Ctrl+S) and Save As (Ctrl+Shift+S).
            // Both are kept in fields because HandleProjectState enables and disables them
            // together with the drop-down button itself.
            var saveDropDown = new DevExpress.Utils.Menu.DXPopupMenu();
            saveButton = new DevExpress.Utils.Menu.DXMenuItem();
            saveButton.ImageOptions.Image = imageList16x16.Images[imageList16x16.Images.IndexOfKey("Save.ico")];
            saveButton.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
            saveButton.Caption = Strings.Save;
            saveButton.Click += this.OnSaveButton_Click;
            saveDropDown.Items.Add(saveButton);
            saveAsButton = new DevExpress.Utils.Menu.DXMenuItem();
            saveAsButton.ImageOptions.Image = imageList16x16.Images[imageList16x16.Images.IndexOfKey("SaveAs.ico")];
            saveAsButton.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftS;
            saveAsButton.Caption = Strings.SaveAs;
            saveAsButton.Click += this.OnSaveAsButton_Click;
            saveDropDown.Items.Add(saveAsButton);

            // Clicking the main part of the drop-down button saves directly, through the same
            // handler as the Save menu item; the arrow opens the menu with Save As.
            this.saveDropDownButton.DropDownControl = saveDropDown;
            this.saveDropDownButton.ImageOptions.Image = imageList16x16.Images[imageList16x16.Images.IndexOfKey("Save.ico")];
            this.saveDropDownButton.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.saveDropDownButton.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.saveDropDownButton.StyleController = null;
            // The tooltip shows "Ctrl + S" when the Save item's shortcut is CtrlS, and otherwise
            // falls back to the enum name of whatever shortcut is assigned.
            this.saveDropDownButton.ToolTip = string.Format("{0} ({1})", Strings.Save, this.saveButton.Shortcut.Equals(System.Windows.Forms.Shortcut.CtrlS) ? "Ctrl + S" : this.saveButton.Shortcut.ToString());
            this.saveDropDownButton.Click += this.OnSaveButton_Click;

            // Instance and calculation set are displayed here but not typed; the calculation set
            // is chosen through the calcSetDropDownButton menu instead.
            this.instanceTextEdit.ReadOnly = true;
            this.сalculationSetTextEdit.ReadOnly = true;
            // DisableTextEditor limits the combo box to its list entries, so its text is always
            // one of the two items added next: Calculate at index 0 and Recalculate at index 1.
            this.calculateRecalculateComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.calculateRecalculateComboBoxEdit.Properties.Items.Add(Strings.Calculate);
            this.calculateRecalculateComboBoxEdit.Properties.Items.Add(Strings.Recalculate);

            this.logLevelComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // The items are LogLevelInfo objects rather than plain strings, so each entry carries
            // both a LogLevel value and its localized caption. They are added in order from Zero
            // to Three.
            foreach(var item in new LogLevelInfo[] {
                new LogLevelInfo(Environment.Logging.LogLevel.Zero, Strings.LaunchPadLogLevel0),
                new LogLevelInfo(Environment.Logging.LogLevel.One, Strings.LaunchPadLogLevel1),
                new LogLevelInfo(Environment.Logging.LogLevel.Two, Strings.LaunchPadLogLevel2),
                new LogLevelInfo(Environment.Logging.LogLevel.Three, Strings.LaunchPadLogLevel3),
            }) {
                this.logLevelComboBox.Properties.Items.Add(item);
            }

            this.executorCommandLineMemoEdit.ReadOnly = true;
            this.latestStatusTextEdit.ReadOnly = true;

            // Description labels are greyed so that the editable values stand out next to them.
            descriptionLabels.ForEach(l => l.ForeColor = System.Drawing.Color.DarkGray);
            // Only the editors in propertyControls get the validation handler; the instance,
            // calculation set, calculate/recalculate and command line controls are not validated
            // through it.
            propertyControls.ForEach(c => c.Validating += this.InputControl_Validating);
            // Changes to the latest status text are forwarded to LatestStatusTextEdit_TextChanged.
            this.latestStatusTextEdit.TextChanged += LatestStatusTextEdit_TextChanged;
            // Called last, after configurationButtons has been filled above, because
            // InitializeOptionButtons iterates that list.
            InitializeOptionButtons();
        }

        /// <summary>
        /// Gives every options button a shared look, then builds a separate popup menu for each
        /// field and assigns it as that button's DropDownControl. Each menu item's Click is bound
        /// to the handler for that field and action.
        /// </summary>
        private void InitializeOptionButtons() {
            // The icon index is looked up once and shared, because these buttons take their image
            // through ImageList plus ImageIndex rather than through an Image of their own.
            var iconIndex = imageList16x16.Images.IndexOfKey("Configuration.ico");
            this.configurationButtons.ForEach(b => {
                b.ImageOptions.ImageList = this.imageList16x16;
                b.ImageOptions.ImageIndex = iconIndex;
                b.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
                b.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
                b.StyleController = null;
                b.ToolTip = Strings.Options;
            });

            // Folder or file 
            var importFolderOrFileDropDown = new DevExpress.Utils.Menu.DXPopupMenu();
            // The import file and folder items, like the import mapping file item further down,
            // are stored in fields, whereas the other menu items live only in local variables and
            // are reached through their popup menus.
            this.importFolderOrFileFileButton = new DevExpress.Utils.Menu.DXMenuItem();
            this.importFolderOrFileFileButton.ImageOptions.Image = imageList16x16.Images[imageList16x16.Images.IndexOfKey("File.ico")];
            this.importFolderOrFileFileButton.Caption = string.Format("{0}...", Strings.File);
            this.importFolderOrFileFileButton.Click += this.OnImportFolderOrFileFileButton_Click;
            importFolderOrFileDropDown.Items.Add(this.importFolderOrFileFileButton);
            this.importFolderOrFileFolderButton = new DevExpress.Utils.Menu.DXMenuItem();
            this.importFolderOrFileFolderButton.ImageOptions.Image = imageList16x16.Images[imageList16x16.Images.IndexOfKey("Folder.ico")];
            this.importFolderOrFileFolderButton.Caption = string.Format("{0}...", Strings.Folder);
            this.importFolderOrFileFolderButton.Click += this.OnImportFolderOrFileFolderButton_Click;
            importFolderOrFileDropDown.Items.Add(this.importFolderOrFileFolderButton);
            this.importFolderOrFileDropDownButton.DropDownControl = importFolderOrFileDropDown;

            // Export folder
            var exportFolderDropDown = new DevExpress.Utils.Menu.DXPopupMenu();
            var exportFolderFolderButton = new DevExpress.Utils.Menu.DXMenuItem();
            exportFolderFolderButton.ImageOptions.Image = imageList16x16.Images[imageList16x16.Images.IndexOfKey("Folder.ico")];
            exportFolderFolderButton.Caption = string.Format("{0}...", Strings.Folder);
            exportFolderFolderButton.Click += this.OnExportFolderFolderButton_Click;
            exportFolderDropDown.Items.Add(exportFolderFolderButton);
            var exportFolderMenuItemAuto = new DevExpress.Utils.Menu.DXMenuItem();
            exportFolderMenuItemAuto.ImageOptions.Image = imageList16x16.Images[imageList16x16.Images.IndexOfKey("File.ico")];
            // The "*Auto" caption is a fixed literal and is not localized, unlike the captions of
            // the neighbouring items.
            exportFolderMenuItemAuto.Caption = "*Auto";
            exportFolderMenuItemAuto.Click += this.OnExportFolderMenuItemAuto_Click;
            exportFolderDropDown.Items.Add(exportFolderMenuItemAuto);
            var exportFolderMenuItemClipboard = new DevExpress.Utils.Menu.DXMenuItem();
            exportFolderMenuItemClipboard.ImageOptions.Image = imageList16x16.Images[imageList16x16.Images.IndexOfKey("Copy.ico")];
            exportFolderMenuItemClipboard.Caption = Strings.CopyToClipboard;
            exportFolderMenuItemClipboard.Click += this.OnExportFolderMenuItemCB_Click;
            exportFolderDropDown.Items.Add(exportFolderMenuItemClipboard);
            this.exportFolderDropDownButton.DropDownControl = exportFolderDropDown;

            // Import mapping file
            var importMappingFileDropDown = new DevExpress.Utils.Menu.DXPopupMenu();
            this.importMappingFileFileButton = new DevExpress.Utils.Menu.DXMenuItem();
            this.importMappingFileFileButton.ImageOptions.Image = imageList16x16.Images[imageList16x16.Images.IndexOfKey("File.ico")];
            this.importMappingFileFileButton.Caption = string.Format("{0}...", Strings.File);
            this.importMappingFileFileButton.Click += this.OnImportMappingFileFileButton_Click;
            importMappingFileDropDown.Items.Add(this.importMappingFileFileButton);
            this.importMappingFileDropDownButton.DropDownControl = importMappingFileDropDown;

            // Export mapping file
            var exportMappingFileDropDown = new DevExpress.Utils.Menu.DXPopupMenu();
            var exportMappingFileFileButton = new DevExpress.Utils.Menu.DXMenuItem();
            exportMappingFileFileButton.ImageOptions.Image = imageList16x16.Images[imageList16x16.Images.IndexOfKey("File.ico")];
            exportMappingFileFileButton.Caption = string.Format("{0}...", Strings.File);
            exportMappingFileFileButton.Click += this.OnExportMappingFileFileButton_Click;
            exportMappingFileDropDown.Items.Add(exportMappingFileFileButton);
            this.exportMappingFileDropDownButton.DropDownControl = exportMappingFileDropDown;

            // Test name
            var testNameDropDown = new DevExpress.Utils.Menu.DXPopupMenu();
            var testNameMenuItemFolder = new DevExpress.Utils.Menu.DXMenuItem();
            testNameMenuItemFolder.ImageOptions.Image = imageList16x16.Images[imageList16x16.Images.IndexOfKey("Folder.ico")];
            testNameMenuItemFolder.Caption = string.Format("{0}...", Strings.Test);
            // Despite its variable name this item is captioned with Strings.Test and is handled by
            // SelectTestButtonClick.
            testNameMenuItemFolder.Click += this.SelectTestButtonClick;
            testNameDropDown.Items.Add(testNameMenuItemFolder);
            var testNameMenuItemAuto = new DevExpress.Utils.Menu.DXMenuItem();
            testNameMenuItemAuto.ImageOptions.Image = imageList16x16.Images[imageList16x16.Images.IndexOfKey("File.ico")];
            testNameMenuItemAuto.Caption = "*Auto";
            testNameMenuItemAuto.Click += this.OnTestNameMenuItemAuto_Click;
            testNameDropDown.Items.Add(testNameMenuItemAuto);
            this.testNameDropDownButton.DropDownControl = testNameDropDown;

            // Unit data base
            var unitDataBaseDropDown = new DevExpress.Utils.Menu.DXPopupMenu();
            var unitDataBaseSetButton = new DevExpress.Utils.Menu.DXMenuItem();
            unitDataBaseSetButton.ImageOptions.Image = imageList16x16.Images[imageList16x16.Images.IndexOfKey("File.ico")];
            unitDataBaseSetButton.Caption = string.Format("{0}...", Strings.Set);
            unitDataBaseSetButton.Click += this.OnUnitDataBaseSetButton_Click;
            unitDataBaseDropDown.Items.Add(unitDataBaseSetButton);
            this.unitDataBaseDropDownButton.DropDownControl = unitDataBaseDropDown;

            // Latest status file tracker
            var latestStatusTrackerDropDown = new DevExpress.Utils.Menu.DXPopupMenu();
            // The tracker menu offers six entries: the tracker file, followed by the executor,
            // import, calculation, export and clean log files, each with its own click handler.
            var latestStatusTrackerMenuItem = new DevExpress.Utils.Menu.DXMenuItem();
            latestStatusTrackerMenuItem.ImageOptions.Image = imageList16x16.Images[imageList16x16.Images.IndexOfKey("File.ico")];
            latestStatusTrackerMenuItem.Caption = string.Format("{0}...", Strings.LaunchPadTrackerFile);
            latestStatusTrackerMenuItem.Click += this.OnLatestStatusTrackerMenuItem_Click;
            latestStatusTrackerDropDown.Items.Add(latestStatusTrackerMenuItem);
            var latestStatusTrackerMenuItemExecutorLog = new DevExpress.Utils.Menu.DXMenuItem();
            latestStatusTrackerMenuItemExecutorLog.ImageOptions.Image = imageList16x16.Images[imageList16x16.Images.IndexOfKey("File.ico")];
            latestStatusTrackerMenuItemExecutorLog.Caption = string.Format("{0}...", Strings.LaunchPadLogExecutorFile);
            latestStatusTrackerMenuItemExecutorLog.Click += this.OnLatestStatusExecutorLogMenuItem_Click;
            latestStatusTrackerDropDown.Items.Add(latestStatusTrackerMenuItemExecutorLog);
            var latestStatusTrackerMenuItemImportLog = new DevExpress.Utils.Menu.DXMenuItem();
            latestStatusTrackerMenuItemImportLog.ImageOptions.Image = imageList16x16.Images[imageList16x16.Images.IndexOfKey("File.ico")];
            latestStatusTrackerMenuItemImportLog.Caption = string.Format("{0}...", Strings.LaunchPadLogImportFile);
            latestStatusTrackerMenuItemImportLog.Click += this.OnLatestStatusImportLogMenuItem_Click;
            latestStatusTrackerDropDown.Items.Add(latestStatusTrackerMenuItemImportLog);
            var latestStatusTrackerMenuItemCalculationLog = new DevExpress.Utils.Menu.DXMenuItem();
            latestStatusTrackerMenuItemCalculationLog.ImageOptions.Image = imageList16x16.Images[imageList16x16.Images.IndexOfKey("File.ico")];
            latestStatusTrackerMenuItemCalculationLog.Caption = string.Format("{0}...", Strings.LaunchPadLogCalculationFile);
            latestStatusTrackerMenuItemCalculationLog.Click += this.OnLatestStatusCalculationLogMenuItem_Click;
            latestStatusTrackerDropDown.Items.Add(latestStatusTrackerMenuItemCalculationLog);
            var latestStatusTrackerMenuItemExportLog = new DevExpress.Utils.Menu.DXMenuItem();
            latestStatusTrackerMenuItemExportLog.ImageOptions.Image = imageList16x16.Images[imageList16x16.Images.IndexOfKey("File.ico")];
            latestStatusTrackerMenuItemExportLog.Caption = string.Format("{0}...", Strings.LaunchPadLogExportFile);
            latestStatusTrackerMenuItemExportLog.Click += this.OnLatestStatusExportLogMenuItem_Click;
            latestStatusTrackerDropDown.Items.Add(latestStatusTrackerMenuItemExportLog);
            var latestStatusTrackerMenuItemCleanLog = new DevExpress.Utils.Menu.DXMenuItem();
            latestStatusTrackerMenuItemCleanLog.ImageOptions.Image = imageList16x16.Images[imageList16x16.Images.IndexOfKey("File.ico")];
            latestStatusTrackerMenuItemCleanLog.Caption = string.Format("{0}...", Strings.LaunchPadLogCleanFile);
            latestStatusTrackerMenuItemCleanLog.Click += this.OnLatestStatusCleanLogMenuItem_Click;
            latestStatusTrackerDropDown.Items.Add(latestStatusTrackerMenuItemCleanLog);
            this.latestStatusTrackerButton.DropDownControl = latestStatusTrackerDropDown;

            // Calculation set
            var calcSetDropDown = new DevExpress.Utils.Menu.DXPopupMenu();
            var calcSetOpenMenuItem = new DevExpress.Utils.Menu.DXMenuItem();
            calcSetOpenMenuItem.ImageOptions.Image = imageList16x16.Images[imageList16x16.Images.IndexOfKey("File.ico")];
            calcSetOpenMenuItem.Caption = string.Format("{0}...", Strings.CalculationSet);
            calcSetOpenMenuItem.Click += this.OnCalcSetOpenMenuItem_Click;
            calcSetDropDown.Items.Add(calcSetOpenMenuItem);
            this.calcSetDropDownButton.DropDownControl = calcSetDropDown;
        }

        /// <summary>
        /// Prepares the 16x16 image list: slot 0 is named "NotFound.ico" first, then UIImageLoader
        /// fills icons32 and imageList16x16 from the application's base directory.
        /// </summary>
        private void LoadImages() {
            var appPath = AppDomain.CurrentDomain.BaseDirectory;

            // Naming slot 0 before the dynamic load gives the first image in the list a fixed key,
            // so later lookups can still reach it by the name "NotFound.ico".
            imageList16x16.Images.SetKeyName(0, "NotFound.ico");
            UIImageLoader.DynamicImageListLoad(appPath, icons32, imageList16x16);
        }

        #endregion

        #region Layout Management

        /// <summary>
        /// Formats the localized "could not read property" message with the given property name
        /// substituted into it.
        /// </summary>
        private string ErrorMessageForProperty(string propertyName) {
            return string.Format(Strings.CouldNotReadPropertyFromProjectFile, propertyName);
        }
        #endregion

        #region Execution

        /// <summary>
        /// Shows the command line built by the current project, or the reason it could not be
        /// built. On success the text is black and the "ExecutorCommandLine" error is cleared; if
        /// reading the property throws, its message is shown in dark red and stored under that same
        /// key. Either path calls HandleProjectState through the pool methods.
        /// </summary>
        private void RefreshExecutorCommandLineProperty() {
            try {
                this.executorCommandLineMemoEdit.ForeColor = Color.Black;
                this.executorCommandLineMemoEdit.Text = this.currentProject.ExecutorCommandLine;
                this.RemoveFromErrorPool("ExecutorCommandLine");
            } catch(Exception ex) {
                this.executorCommandLineMemoEdit.ForeColor = Color.DarkRed;
                this.executorCommandLineMemoEdit.Text = ex.Message;
                this.AddToErrorPool("ExecutorCommandLine", ex.Message);
            }

            // When any property error is pooled, including the one just recorded, the memo is
            // blanked, so a command line is only displayed while the whole project is error-free.
            if(this.currentProjectErrors.Count > 0) {
                this.executorCommandLineMemoEdit.Text = string.Empty;
            }
        }

        #endregion

        #region Error Handling

        /// <summary>
        /// Sets a control's ErrorText from the pool, using the control's Tag string as the property
        /// key. It clears the text when the control has no Tag, when the pool is empty or when the
        /// key is absent. For example, a control tagged "TestName" shows the message pooled under
        /// "TestName" and an empty string otherwise. A null control is ignored.
        /// </summary>
        private void TrySetPropertyError(DevExpress.XtraEditors.BaseEdit control) {
            if(control == null) { return; }

            if(this.currentProjectErrors.Count == 0) {
                control.ErrorText = string.Empty;
                return;
            }

            string tag = control.Tag as string;
            if(string.IsNullOrWhiteSpace(tag)) {
                control.ErrorText = string.Empty;
                return;
            }

            if(this.currentProjectErrors.ContainsKey(tag)) {
                control.ErrorText = this.currentProjectErrors[tag];
                return;
            }

            control.ErrorText = string.Empty;
        }

        /// <summary>
        /// Records or overwrites the message for a property, so each property holds at most one
        /// error, and then refreshes the enabled state of the save and execute commands.
        /// </summary>
        private void AddToErrorPool(string propertyName, string value) {
            if(this.currentProjectErrors.ContainsKey(propertyName)) {
                this.currentProjectErrors[propertyName] = value;
            } else {
                this.currentProjectErrors.Add(propertyName, value);
            }
            this.HandleProjectState();
        }

        /// <summary>
        /// Removing a key that is not present is harmless; HandleProjectState still runs so the
        /// buttons reflect the current pool.
        /// </summary>
        private void RemoveFromErrorPool(string propertyName) {
            if(this.currentProjectErrors.ContainsKey(propertyName)) {
                this.currentProjectErrors.Remove(propertyName);
            }
            this.HandleProjectState();
        }

        /// <summary>
        /// Enables Save, Save As, the save drop-down and Execute only when the page is valid and no
        /// execution is running. When it is invalid all four are disabled; when it is valid but
        /// executing they are left exactly as they are.
        /// </summary>
        private void HandleProjectState() {
            if(this.IsValid) {
                if(!this.isExecuting) {
                    this.saveButton.Enabled = true;
                    this.saveAsButton.Enabled = true;
                    this.saveDropDownButton.Enabled = true;
                    this.executeButton.Enabled = true;
                }
            } else {
                this.saveButton.Enabled = false;
                this.saveAsButton.Enabled = false;
                this.saveDropDownButton.Enabled = false;
                this.executeButton.Enabled = false;
            }
        }
        #endregion

        #region General Helpers

        /// <summary>
        /// Maps a console exit code to a status colour by its integer value: 0 gives LightGreen and
        /// 1 gives Black. Any value above 1 gives Yellow, for example 2 or 5, and any negative
        /// value gives DarkRed, for example -1.
        /// </summary>
        private Color GetStatusColor(ConsoleExitCode exitCode) {
            switch(((int)exitCode)) {
                case 0:
                    return Color.LightGreen;
                case 1:
                    return Color.Black;
                default:
                    return ((int)exitCode > 1) ? Color.Yellow : Color.DarkRed;
            }
        }

        /// <summary>
        /// Returns the pooled message for a property, or an empty string when the pool is empty,
        /// the key is missing or the stored message is blank or whitespace. It never returns null.
        /// </summary>
        private string GetErrorForProperty(string propertyName) {
            string propertyError = string.Empty;
            if(this.currentProjectErrors.Count > 0) {
                var message = string.Empty;
                if(this.currentProjectErrors.TryGetValue(propertyName, out message)) {
                    if(!string.IsNullOrWhiteSpace(message)) {
                        propertyError = message;
                    }
                }
            }
            return propertyError;
        }

        /// <summary>
        /// Turns the path into one relative to the deployment data folder, using
        /// PathHelpers.GetRelativePath with the data folder as the base.
        /// </summary>
        private string ShortenPath(string path) {
            return PathHelpers.GetRelativePath(Deployment.GetPathToDataFolder(), path);
        }
        #endregion
    }
}
