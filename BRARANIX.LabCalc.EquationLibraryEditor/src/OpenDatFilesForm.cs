/*
 * A dialog that builds a list of ITest .dat file paths, lets the user pick a text encoding, and on
 * OK imports the list into an ImportDatFiles object that callers read through LoadedDatFiles.
 * Paths come from the constructor argument, a multi-select file dialog, or the manager's
 * recent-files list, which is loaded when the form loads. LoadFiles merges each batch into
 * dataSource without duplicates and rebinds the grid. OkButton_Click resolves the encoding, passes
 * every listed path to AddFiles, and closes with OK only when no errors come back. The Ok and
 * Remove All buttons are enabled exactly when dataSource has rows.
 */
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.ITest.DatFileSupport.Import;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace BRARANIX.LabCalc.Equation.Library.UI
{
    /// <summary>
    /// Provide dialog for importing ITest datafiles.
    /// </summary>
    public class OpenDatFilesForm : XtraForm
    {
        /// <summary>
        /// Filled only by AddFiles in OkButton_Click; set to null when Escape is pressed, so
        /// LoadedDatFiles can return null afterwards.
        /// </summary>
        private ImportDatFiles datFiles;
        /// <summary>
        /// Starts as Encoding.Default and is replaced from the combo text each time OK is pressed.
        /// </summary>
        private Encoding selectedEncoding;
        /// <summary>
        /// Backing list for the grid; Contains and Remove use DatFileRecord's equality, so
        /// duplicate skipping and row removal follow whatever that comparison treats as equal.
        /// </summary>
        private List<DatFileRecord> dataSource;
        /// <summary>
        /// Exposed read-only through UnitDbPath.
        /// </summary>
        private string unitDbPath;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl MainLayoutControl;
        private DevExpress.XtraGrid.GridControl FilesGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView FileGridView;
        private DevExpress.XtraGrid.Columns.GridColumn FileNameCol;
        private DevExpress.XtraGrid.Columns.GridColumn PathCol;
        private DevExpress.XtraGrid.Columns.GridColumn RemoveCol;
        private DevExpress.XtraEditors.SimpleButton AddFileButton;
        private DevExpress.XtraEditors.SimpleButton RemoveAllButton;
        private DevExpress.XtraEditors.SimpleButton BrowseUdbButton;
        private DevExpress.XtraEditors.TextEdit UdbPathEdit;
        private DevExpress.XtraEditors.SimpleButton OkButton;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraLayout.LayoutControlGroup MainLayoutControlGroup;
        private DevExpress.XtraLayout.LayoutControlItem AddFilesLayout;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem RemoveAllLayout;
        private DevExpress.XtraLayout.LayoutControlItem BrowsUDBButtLayout;
        private DevExpress.XtraLayout.LayoutControlItem BrowseUdbControlLayout;
        private DevExpress.XtraLayout.LayoutControlItem OkLayout;
        private DevExpress.XtraLayout.LayoutControlItem FilesGridLayout;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.LayoutControlItem CancelButtLayout;
        private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit RemoveButtonEdit;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraEditors.SimpleButton AddRecentButton;
        private DevExpress.XtraLayout.LayoutControlItem AddRecentLayout;
        private DevExpress.XtraEditors.ComboBoxEdit EncodingCombo;
        private DevExpress.XtraLayout.LayoutControlItem EncodingComboLayout;

        /// <summary>
        /// Create form with empty list.
        /// </summary>
        public OpenDatFilesForm()
        {
            InitializeComponent();
            LocalizeUI();
            datFiles = new ImportDatFiles();
            dataSource = new List<DatFileRecord>();
            unitDbPath = String.Empty;
            // Fills the combo with the name of every encoding the runtime reports; the combo is
            // sorted, so the order of GetEncodings does not matter.
            foreach (EncodingInfo ei in Encoding.GetEncodings())
            {
                EncodingCombo.Properties.Items.Add(ei.Name);
            }
            // Preselects the default encoding by its web name, the same form of name that
            // EncodingInfo.Name supplies to the combo.
            EncodingCombo.SelectedItem = Encoding.Default.WebName;
            selectedEncoding = Encoding.Default;
            // The list is still empty here, so both buttons start disabled.
            RemoveAllButton.Enabled = dataSource.Count > 0;
            OkButton.Enabled = dataSource.Count > 0;
            // The grid's delete button is wired here rather than in InitializeComponent.
            RemoveButtonEdit.Click += GridRemoveItem_Click;
            // Points the form's persistence behavior at OpenDatFilesForm.xml inside the
            // configuration folder returned for "NoInstance".
            string configFileInDatFiles = System.IO.Path.Combine(Deployment.GetPathToConfiguratonApplicationFolder("NoInstance"), "OpenDatFilesForm.xml");
            behaviorManager.GetBehavior<DevExpress.Utils.Behaviors.Common.PersistenceBehavior>(this).Properties.Path = configFileInDatFiles;
        }

        /// <summary>
        /// Create form with list initialized by array of file paths.
        /// </summary>
        /// <param name="filePaths">File paths.</param>
        public OpenDatFilesForm(string[] filePaths) : this()
        {
            // Runs the parameterless constructor first; the Load handler later merges the
            // recent-files list into these paths, and duplicates are skipped.
            this.LoadFiles(filePaths);
        }

        /// <summary>
        /// Imported datafiles.
        /// </summary>
        public ImportDatFiles LoadedDatFiles
        {
            get
            {
                // Holds imported files only after a successful OK.
                return datFiles;
            }
        }

        public string UnitDbPath
        {
            get
            {
                return unitDbPath;
            }
        }

        private void BrowseFileButton_Click(object sender, EventArgs e)
        {
            // Cancelling the dialog leaves the list unchanged.
            OpenFileDialog browsFileDialogue = new OpenFileDialog();
            browsFileDialogue.RestoreDirectory = true;
            browsFileDialogue.Filter = "ITest data files (*.dat)|*.dat";
            browsFileDialogue.Multiselect = true;
            if (browsFileDialogue.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.LoadFiles(browsFileDialogue.FileNames);
            }
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            List<string> filesToLoad = new List<string>();
            foreach (DatFileRecord drecord in dataSource)
            {
                filesToLoad.Add(drecord.FullPath);
            }
            try
            {
                // GetEncoding throws ArgumentException for an unknown name; the user is told and
                // the dialog stays open with the list intact.
                this.selectedEncoding = System.Text.Encoding.GetEncoding(this.EncodingCombo.Text);
            }
            catch (ArgumentException)
            {

                XtraMessageBox.Show(
                     string.Format(Strings.NotValidEncodingName, EncodingCombo.Text),
                     Strings.Encoding,
                     MessageBoxButtons.OK,
                     MessageBoxIcon.Error);
                return;
            }

            string[] errors;
            Cursor.Current = Cursors.WaitCursor;
            // AddFiles reports failures through the out array rather than by throwing, and the
            // wait cursor is shown for the duration of the call.
            datFiles.AddFiles(filesToLoad.ToArray(), this.selectedEncoding, out errors);
            Cursor.Current = Cursors.Default;
            // On any failure the error count and details are shown and DialogResult is left unset,
            // so the dialog stays open.
            if (errors.Length > 0)
            {
                new MessageForm(String.Format(Strings.ErrLoadDatFileSeeDetails, errors.Length))
                {
                    Header = Strings.ImportDataFiles,
                    DetailsModel = errors.ToList<string>(),
                    MessageIcon = IconSelector.Error
                }.ShowDialog();
                return;
            }
            else
            {
                // Replaces the recent list with the full names from ImportDatFilesSet, which the
                // Load handler and Add Recent read on the next opening.
                Manager.Instance.LastOpenedDatFiles = new List<string>();
                foreach (ImportDatFileInfo datFile in datFiles.ImportDatFilesSet)
                {
                    Manager.Instance.LastOpenedDatFiles.Add(datFile.FullFileName);
                }
            }
            // Setting DialogResult on a modal form closes it.
            DialogResult = DialogResult.OK;
        }

        private void RemoveAllButton_Click(object sender, EventArgs e)
        {
            // Clearing happens only after the user confirms.
            if (XtraMessageBox.Show(Strings.QClearExtDatFilesList,
                Strings.RemoveAll,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) == DialogResult.Yes)
            {
                dataSource.Clear();
                this.FilesGrid.RefreshDataSource();
                RemoveAllButton.Enabled = false;
                OkButton.Enabled = false;
            }
        }

        private void FileGridView_MouseDown(object sender, MouseEventArgs e)
        {
            // A plain click clears the previous selection; with Ctrl or Shift held the existing
            // selection is kept.
            if (ModifierKeys == Keys.None)
            {
                FileGridView.ClearSelection();
            }
        }

        private void AddRecentButton_Click(object sender, EventArgs e)
        {
            // Does nothing when the recent list is null or empty.
            if (Manager.Instance.LastOpenedDatFiles != null && Manager.Instance.LastOpenedDatFiles.Count > 0)
            {
                this.LoadFiles(Manager.Instance.LastOpenedDatFiles.ToArray());
            }
        }

        private void OpenDatFilesForm_Load(object sender, EventArgs e)
        {
            // Preloads the files recorded by the last successful OK.
            if (Manager.Instance.LastOpenedDatFiles != null && Manager.Instance.LastOpenedDatFiles.Count > 0)
            {
                this.LoadFiles(Manager.Instance.LastOpenedDatFiles.ToArray());
            }
        }

        private void GridRemoveItem_Click(object sender, EventArgs e)
        {
            // Reads the path from the focused row; PathCol is bound to FullPath in LoadFiles.
            object val = FileGridView.GetFocusedRowCellValue(PathCol);
            if (XtraMessageBox.Show(
                string.Format(Strings.QRemoveFile0FromList, val.ToString()),
                Strings.Remove,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Removes by building a new record from the path, then updates the buttons before
                // the grid is refreshed.
                dataSource.Remove(new DatFileRecord(val.ToString()));
                this.RemoveAllButton.Enabled = dataSource.Count > 0;
                this.OkButton.Enabled = dataSource.Count > 0;
                this.FilesGrid.RefreshDataSource();
            }
        }

        private void OpenDatFilesForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Return is ignored while the list is empty, matching the disabled Ok button.
                if (OkButton.Enabled)
                {
                    OkButton_Click(this, e);
                }
            }
            else if (e.KeyCode == Keys.Escape)
            {
                // Unlike the Cancel button, which only returns Cancel, Escape also discards
                // datFiles.
                this.datFiles = null;
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            else if (e.KeyCode == Keys.A && e.Modifiers == Keys.Alt)
            {
                /* Alt+A key combination 
                 * it is the shortcut for Browse Files Button in dialgue
                 * add a file. */
                BrowseFileButton_Click(this, e);
            }
            else if (e.KeyCode == Keys.R && e.Modifiers == Keys.Alt)
            {
                /* Alt+R key combination 
                 * it is the shortcut for remove all files form list*/
                RemoveAllButton_Click(this, e);
            }
        }

        /// <summary>
        /// Collects all problems in one list and shows them once at the end. For a null array the
        /// empty-list message is added, the foreach then throws NullReferenceException, and its
        /// message is added too, giving a count of 2. An empty array adds one error, and the grid
        /// is still rebound.
        /// </summary>
        private void LoadFiles(string[] filePaths)
        {
            List<string> errors = new List<string>();
            if (filePaths == null || filePaths.Length == 0)
            {
                errors.Add("File list cannot be empty.");
            }
            try
            {
                // Merges without duplicates: loading [a, b] and then [b, c] leaves [a, b, c].
                foreach (string path in filePaths)
                {
                    DatFileRecord drecord = new DatFileRecord(path);
                    if (!dataSource.Contains(drecord))
                    {
                        dataSource.Add(drecord);
                    }
                }
                // Binds the columns to DatFileRecord's FileName and FullPath properties before the
                // list is attached.
                this.FileNameCol.FieldName = "FileName";
                this.PathCol.FieldName = "FullPath";
                this.FilesGrid.DataSource = dataSource;
                this.FilesGrid.RefreshDataSource();
                RemoveAllButton.Enabled = dataSource.Count > 0;
                // Focus moves to Ok when rows exist, otherwise back to Add File.
                if (dataSource.Count > 0)
                {
                    this.OkButton.Enabled = true;
                    OkButton.Select();
                }
                else
                {
                    this.OkButton.Enabled = false;
                    AddFileButton.Select();
                }
            }
            catch (Exception e)
            {
                errors.Add(e.Message);
            }
            // The error dialog comes after the grid update, so paths that were added successfully
            // stay in the list.
            if (errors.Count > 0)
            {
                new MessageForm(String.Format(Strings.ErrLoadDatFileSeeDetails, errors.Count))
                {
                    DetailsModel = errors,
                    MessageIcon = IconSelector.Error
                }.ShowDialog();
            }
        }

        /// <summary>
        /// Besides setting localized captions, this hides the Add Recent button and the
        /// unit-database row, so recent files arrive only through the Load handler.
        /// </summary>
        private void LocalizeUI()
        {
            AddFileButton.Text = BRARANIX.LabCalc.Environment.Localizaton.Strings.AddFile;
            AddRecentButton.Text = BRARANIX.LabCalc.Environment.Localizaton.Strings.AddRecent;
            AddRecentLayout.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            BrowsUDBButtLayout.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            BrowseUdbControlLayout.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            BrowseUdbButton.Text = BRARANIX.LabCalc.Environment.Localizaton.Strings.BrowseButtonText;
            RemoveAllButton.Text = BRARANIX.LabCalc.Environment.Localizaton.Strings.RemoveAll;
            FileNameCol.Caption = BRARANIX.LabCalc.Environment.Localizaton.Strings.NameCaption;
            PathCol.Caption = BRARANIX.LabCalc.Environment.Localizaton.Strings.FullPath;
            RemoveCol.Caption = BRARANIX.LabCalc.Environment.Localizaton.Strings.Remove;
            EncodingComboLayout.Text = BRARANIX.LabCalc.Environment.Localizaton.Strings.ExtDatEncod;
            BrowseUdbControlLayout.Text = BRARANIX.LabCalc.Environment.Localizaton.Strings.ExtUdbFile;
            this.Text = BRARANIX.LabCalc.Environment.Localizaton.Strings.ExternalDataSources;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns the behavior manager.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout: it creates the controls, registers the Click, MouseDown, Load and
        /// KeyDown handlers, makes the grid read-only, and sets OkButton as AcceptButton and
        /// cancelButton as CancelButton with a Cancel result.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpenDatFilesForm));
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            this.MainLayoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.EncodingCombo = new DevExpress.XtraEditors.ComboBoxEdit();
            this.AddRecentButton = new DevExpress.XtraEditors.SimpleButton();
            this.FilesGrid = new DevExpress.XtraGrid.GridControl();
            this.FileGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.RemoveCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.RemoveButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.FileNameCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.PathCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.AddFileButton = new DevExpress.XtraEditors.SimpleButton();
            this.RemoveAllButton = new DevExpress.XtraEditors.SimpleButton();
            this.BrowseUdbButton = new DevExpress.XtraEditors.SimpleButton();
            this.UdbPathEdit = new DevExpress.XtraEditors.TextEdit();
            this.OkButton = new DevExpress.XtraEditors.SimpleButton();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.MainLayoutControlGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.AddFilesLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.RemoveAllLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.BrowsUDBButtLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.BrowseUdbControlLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.OkLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.FilesGridLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.CancelButtLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.AddRecentLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.EncodingComboLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.behaviorManager = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.MainLayoutControl)).BeginInit();
            this.MainLayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.EncodingCombo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FilesGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FileGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RemoveButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UdbPathEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MainLayoutControlGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AddFilesLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RemoveAllLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BrowsUDBButtLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BrowseUdbControlLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OkLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FilesGridLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CancelButtLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AddRecentLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EncodingComboLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager)).BeginInit();
            this.SuspendLayout();
            // 
            // MainLayoutControl
            // 
            this.MainLayoutControl.AllowCustomization = false;
            this.MainLayoutControl.Controls.Add(this.EncodingCombo);
            this.MainLayoutControl.Controls.Add(this.AddRecentButton);
            this.MainLayoutControl.Controls.Add(this.FilesGrid);
            this.MainLayoutControl.Controls.Add(this.AddFileButton);
            this.MainLayoutControl.Controls.Add(this.RemoveAllButton);
            this.MainLayoutControl.Controls.Add(this.BrowseUdbButton);
            this.MainLayoutControl.Controls.Add(this.UdbPathEdit);
            this.MainLayoutControl.Controls.Add(this.OkButton);
            this.MainLayoutControl.Controls.Add(this.cancelButton);
            this.MainLayoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainLayoutControl.Location = new System.Drawing.Point(0, 0);
            this.MainLayoutControl.Name = "MainLayoutControl";
            this.MainLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(253, 0, 844, 1050);
            this.MainLayoutControl.Root = this.MainLayoutControlGroup;
            this.MainLayoutControl.Size = new System.Drawing.Size(784, 211);
            this.MainLayoutControl.TabIndex = 0;
            this.MainLayoutControl.Text = "MainLayoutControl";
            // 
            // EncodingCombo
            // 
            this.EncodingCombo.Location = new System.Drawing.Point(131, 127);
            this.EncodingCombo.Name = "EncodingCombo";
            this.EncodingCombo.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.EncodingCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.EncodingCombo.Properties.Sorted = true;
            this.EncodingCombo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.EncodingCombo.Size = new System.Drawing.Size(641, 20);
            this.EncodingCombo.StyleController = this.MainLayoutControl;
            this.EncodingCombo.TabIndex = 15;
            // 
            // AddRecentButton
            // 
            this.AddRecentButton.Location = new System.Drawing.Point(116, 12);
            this.AddRecentButton.MaximumSize = new System.Drawing.Size(100, 22);
            this.AddRecentButton.MinimumSize = new System.Drawing.Size(100, 22);
            this.AddRecentButton.Name = "AddRecentButton";
            this.AddRecentButton.Size = new System.Drawing.Size(100, 22);
            this.AddRecentButton.StyleController = this.MainLayoutControl;
            this.AddRecentButton.TabIndex = 14;
            this.AddRecentButton.Text = "Add &Recent...";
            this.AddRecentButton.Click += new System.EventHandler(this.AddRecentButton_Click);
            // 
            // FilesGrid
            // 
            this.FilesGrid.Location = new System.Drawing.Point(12, 38);
            this.FilesGrid.MainView = this.FileGridView;
            this.FilesGrid.Name = "FilesGrid";
            this.FilesGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.RemoveButtonEdit});
            this.FilesGrid.Size = new System.Drawing.Size(760, 85);
            this.FilesGrid.TabIndex = 7;
            this.FilesGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.FileGridView});
            // 
            // FileGridView
            // 
            this.FileGridView.Appearance.ColumnFilterButton.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.FileGridView.Appearance.ColumnFilterButton.BackColor2 = System.Drawing.Color.Gray;
            this.FileGridView.Appearance.ColumnFilterButton.Options.UseBackColor = true;
            this.FileGridView.AutoFillColumn = this.RemoveCol;
            this.FileGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.FileNameCol,
            this.PathCol,
            this.RemoveCol});
            this.FileGridView.GridControl = this.FilesGrid;
            this.FileGridView.Name = "FileGridView";
            this.FileGridView.OptionsBehavior.ReadOnly = true;
            this.FileGridView.OptionsCustomization.AllowColumnMoving = false;
            this.FileGridView.OptionsCustomization.AllowFilter = false;
            this.FileGridView.OptionsCustomization.AllowGroup = false;
            this.FileGridView.OptionsNavigation.AutoFocusNewRow = true;
            this.FileGridView.OptionsView.ShowGroupPanel = false;
            this.FileGridView.OptionsView.ShowIndicator = false;
            this.FileGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FileGridView_MouseDown);
            // 
            // RemoveCol
            // 
            this.RemoveCol.Caption = "Remove";
            this.RemoveCol.ColumnEdit = this.RemoveButtonEdit;
            this.RemoveCol.FieldName = "RemoveCol";
            this.RemoveCol.Name = "RemoveCol";
            this.RemoveCol.OptionsColumn.AllowMove = false;
            this.RemoveCol.OptionsColumn.AllowShowHide = false;
            this.RemoveCol.OptionsColumn.AllowSize = false;
            this.RemoveCol.OptionsColumn.FixedWidth = true;
            this.RemoveCol.Visible = true;
            this.RemoveCol.VisibleIndex = 2;
            this.RemoveCol.Width = 50;
            // 
            // RemoveButtonEdit
            // 
            this.RemoveButtonEdit.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            this.RemoveButtonEdit.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("RemoveButtonEdit.Appearance.Image")));
            this.RemoveButtonEdit.Appearance.Options.UseFont = true;
            this.RemoveButtonEdit.Appearance.Options.UseForeColor = true;
            this.RemoveButtonEdit.Appearance.Options.UseImage = true;
            this.RemoveButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete, "", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "Remove file from list.", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.RemoveButtonEdit.ContextImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            this.RemoveButtonEdit.Name = "RemoveButtonEdit";
            this.RemoveButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // FileNameCol
            // 
            this.FileNameCol.Caption = "File Name";
            this.FileNameCol.Name = "FileNameCol";
            this.FileNameCol.OptionsColumn.AllowEdit = false;
            this.FileNameCol.OptionsColumn.AllowFocus = false;
            this.FileNameCol.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.FileNameCol.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.FileNameCol.OptionsColumn.AllowMove = false;
            this.FileNameCol.OptionsColumn.AllowShowHide = false;
            this.FileNameCol.OptionsColumn.ReadOnly = true;
            this.FileNameCol.OptionsColumn.ShowInCustomizationForm = false;
            this.FileNameCol.OptionsColumn.ShowInExpressionEditor = false;
            this.FileNameCol.Visible = true;
            this.FileNameCol.VisibleIndex = 0;
            this.FileNameCol.Width = 133;
            // 
            // PathCol
            // 
            this.PathCol.Caption = "File Path";
            this.PathCol.Name = "PathCol";
            this.PathCol.OptionsColumn.AllowEdit = false;
            this.PathCol.OptionsColumn.AllowFocus = false;
            this.PathCol.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.PathCol.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.PathCol.OptionsColumn.AllowMove = false;
            this.PathCol.OptionsColumn.AllowShowHide = false;
            this.PathCol.OptionsColumn.ReadOnly = true;
            this.PathCol.OptionsColumn.ShowInCustomizationForm = false;
            this.PathCol.OptionsColumn.ShowInExpressionEditor = false;
            this.PathCol.Visible = true;
            this.PathCol.VisibleIndex = 1;
            this.PathCol.Width = 565;
            // 
            // AddFileButton
            // 
            this.AddFileButton.Location = new System.Drawing.Point(12, 12);
            this.AddFileButton.MaximumSize = new System.Drawing.Size(100, 22);
            this.AddFileButton.MinimumSize = new System.Drawing.Size(100, 22);
            this.AddFileButton.Name = "AddFileButton";
            this.AddFileButton.Size = new System.Drawing.Size(100, 22);
            this.AddFileButton.StyleController = this.MainLayoutControl;
            this.AddFileButton.TabIndex = 4;
            this.AddFileButton.Text = "Add &File...";
            this.AddFileButton.ToolTip = "Browse for imort ITest data files to get a list of channels, that will be mapped in current equation library.";
            this.AddFileButton.Click += new System.EventHandler(this.BrowseFileButton_Click);
            // 
            // RemoveAllButton
            // 
            this.RemoveAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.RemoveAllButton.Location = new System.Drawing.Point(672, 12);
            this.RemoveAllButton.MaximumSize = new System.Drawing.Size(100, 22);
            this.RemoveAllButton.MinimumSize = new System.Drawing.Size(100, 22);
            this.RemoveAllButton.Name = "RemoveAllButton";
            this.RemoveAllButton.Size = new System.Drawing.Size(100, 22);
            this.RemoveAllButton.StyleController = this.MainLayoutControl;
            this.RemoveAllButton.TabIndex = 6;
            this.RemoveAllButton.Text = "Remove &All";
            this.RemoveAllButton.ToolTip = "Clear import files list.";
            this.RemoveAllButton.Click += new System.EventHandler(this.RemoveAllButton_Click);
            // 
            // BrowseUdbButton
            // 
            this.BrowseUdbButton.Location = new System.Drawing.Point(672, 151);
            this.BrowseUdbButton.MaximumSize = new System.Drawing.Size(100, 22);
            this.BrowseUdbButton.MinimumSize = new System.Drawing.Size(100, 22);
            this.BrowseUdbButton.Name = "BrowseUdbButton";
            this.BrowseUdbButton.Size = new System.Drawing.Size(100, 22);
            this.BrowseUdbButton.StyleController = this.MainLayoutControl;
            this.BrowseUdbButton.TabIndex = 9;
            this.BrowseUdbButton.Text = "&Browse";
            // 
            // UdbPathEdit
            // 
            this.UdbPathEdit.Location = new System.Drawing.Point(131, 151);
            this.UdbPathEdit.Name = "UdbPathEdit";
            this.UdbPathEdit.Size = new System.Drawing.Size(537, 20);
            this.UdbPathEdit.StyleController = this.MainLayoutControl;
            this.UdbPathEdit.TabIndex = 10;
            // 
            // OkButton
            // 
            this.OkButton.Location = new System.Drawing.Point(568, 177);
            this.OkButton.MaximumSize = new System.Drawing.Size(100, 22);
            this.OkButton.MinimumSize = new System.Drawing.Size(100, 22);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(100, 22);
            this.OkButton.StyleController = this.MainLayoutControl;
            this.OkButton.TabIndex = 11;
            this.OkButton.Text = "Ok";
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(672, 177);
            this.cancelButton.MaximumSize = new System.Drawing.Size(100, 22);
            this.cancelButton.MinimumSize = new System.Drawing.Size(100, 22);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(100, 22);
            this.cancelButton.StyleController = this.MainLayoutControl;
            this.cancelButton.TabIndex = 12;
            this.cancelButton.Text = "Cancel";
            // 
            // MainLayoutControlGroup
            // 
            this.MainLayoutControlGroup.AllowCustomizeChildren = false;
            this.MainLayoutControlGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.MainLayoutControlGroup.GroupBordersVisible = false;
            this.MainLayoutControlGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.AddFilesLayout,
            this.emptySpaceItem1,
            this.RemoveAllLayout,
            this.BrowsUDBButtLayout,
            this.BrowseUdbControlLayout,
            this.OkLayout,
            this.FilesGridLayout,
            this.emptySpaceItem3,
            this.CancelButtLayout,
            this.AddRecentLayout,
            this.EncodingComboLayout});
            this.MainLayoutControlGroup.Name = "Root";
            this.MainLayoutControlGroup.Size = new System.Drawing.Size(784, 211);
            this.MainLayoutControlGroup.TextVisible = false;
            // 
            // AddFilesLayout
            // 
            this.AddFilesLayout.Control = this.AddFileButton;
            this.AddFilesLayout.Location = new System.Drawing.Point(0, 0);
            this.AddFilesLayout.Name = "AddFilesLayout";
            this.AddFilesLayout.Size = new System.Drawing.Size(104, 26);
            this.AddFilesLayout.TextSize = new System.Drawing.Size(0, 0);
            this.AddFilesLayout.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(208, 0);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(452, 26);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // RemoveAllLayout
            // 
            this.RemoveAllLayout.Control = this.RemoveAllButton;
            this.RemoveAllLayout.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.RemoveAllLayout.Location = new System.Drawing.Point(660, 0);
            this.RemoveAllLayout.Name = "RemoveAllLayout";
            this.RemoveAllLayout.Size = new System.Drawing.Size(104, 26);
            this.RemoveAllLayout.TextSize = new System.Drawing.Size(0, 0);
            this.RemoveAllLayout.TextVisible = false;
            // 
            // BrowsUDBButtLayout
            // 
            this.BrowsUDBButtLayout.Control = this.BrowseUdbButton;
            this.BrowsUDBButtLayout.Location = new System.Drawing.Point(660, 139);
            this.BrowsUDBButtLayout.Name = "BrowsUDBButtLayout";
            this.BrowsUDBButtLayout.Size = new System.Drawing.Size(104, 26);
            this.BrowsUDBButtLayout.TextSize = new System.Drawing.Size(0, 0);
            this.BrowsUDBButtLayout.TextVisible = false;
            // 
            // BrowseUdbControlLayout
            // 
            this.BrowseUdbControlLayout.Control = this.UdbPathEdit;
            this.BrowseUdbControlLayout.Location = new System.Drawing.Point(0, 139);
            this.BrowseUdbControlLayout.Name = "BrowseUdbControlLayout";
            this.BrowseUdbControlLayout.Size = new System.Drawing.Size(660, 26);
            this.BrowseUdbControlLayout.Text = "External unit data base:";
            this.BrowseUdbControlLayout.TextSize = new System.Drawing.Size(116, 13);
            // 
            // OkLayout
            // 
            this.OkLayout.Control = this.OkButton;
            this.OkLayout.Location = new System.Drawing.Point(556, 165);
            this.OkLayout.Name = "OkLayout";
            this.OkLayout.Size = new System.Drawing.Size(104, 26);
            this.OkLayout.TextSize = new System.Drawing.Size(0, 0);
            this.OkLayout.TextVisible = false;
            // 
            // FilesGridLayout
            // 
            this.FilesGridLayout.Control = this.FilesGrid;
            this.FilesGridLayout.Location = new System.Drawing.Point(0, 26);
            this.FilesGridLayout.Name = "FilesGridLayout";
            this.FilesGridLayout.Size = new System.Drawing.Size(764, 89);
            this.FilesGridLayout.TextSize = new System.Drawing.Size(0, 0);
            this.FilesGridLayout.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 165);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(556, 26);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // CancelButtLayout
            // 
            this.CancelButtLayout.Control = this.cancelButton;
            this.CancelButtLayout.Location = new System.Drawing.Point(660, 165);
            this.CancelButtLayout.Name = "CancelButtLayout";
            this.CancelButtLayout.Size = new System.Drawing.Size(104, 26);
            this.CancelButtLayout.TextSize = new System.Drawing.Size(0, 0);
            this.CancelButtLayout.TextVisible = false;
            // 
            // AddRecentLayout
            // 
            this.AddRecentLayout.Control = this.AddRecentButton;
            this.AddRecentLayout.Location = new System.Drawing.Point(104, 0);
            this.AddRecentLayout.Name = "AddRecentLayout";
            this.AddRecentLayout.Size = new System.Drawing.Size(104, 26);
            this.AddRecentLayout.TextSize = new System.Drawing.Size(0, 0);
            this.AddRecentLayout.TextVisible = false;
            // 
            // EncodingComboLayout
            // 
            this.EncodingComboLayout.Control = this.EncodingCombo;
            this.EncodingComboLayout.Location = new System.Drawing.Point(0, 115);
            this.EncodingComboLayout.Name = "EncodingComboLayout";
            this.EncodingComboLayout.Size = new System.Drawing.Size(764, 24);
            this.EncodingComboLayout.Text = "External data encoding:";
            this.EncodingComboLayout.TextSize = new System.Drawing.Size(116, 13);
            // 
            // gridColumn1
            // 
            this.gridColumn1.Caption = "Delete";
            this.gridColumn1.ColumnEdit = this.RemoveButtonEdit;
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowMove = false;
            this.gridColumn1.OptionsColumn.AllowShowHide = false;
            this.gridColumn1.OptionsColumn.AllowSize = false;
            this.gridColumn1.OptionsColumn.FixedWidth = true;
            this.gridColumn1.OptionsColumn.ReadOnly = true;
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 2;
            this.gridColumn1.Width = 50;
            // 
            // gridColumn2
            // 
            this.gridColumn2.Caption = "Delete";
            this.gridColumn2.ColumnEdit = this.RemoveButtonEdit;
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.AllowMove = false;
            this.gridColumn2.OptionsColumn.AllowShowHide = false;
            this.gridColumn2.OptionsColumn.AllowSize = false;
            this.gridColumn2.OptionsColumn.FixedWidth = true;
            this.gridColumn2.OptionsColumn.ReadOnly = true;
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 2;
            this.gridColumn2.Width = 50;
            // 
            // gridColumn3
            // 
            this.gridColumn3.Caption = "Delete";
            this.gridColumn3.ColumnEdit = this.RemoveButtonEdit;
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.OptionsColumn.AllowMove = false;
            this.gridColumn3.OptionsColumn.AllowShowHide = false;
            this.gridColumn3.OptionsColumn.AllowSize = false;
            this.gridColumn3.OptionsColumn.FixedWidth = true;
            this.gridColumn3.OptionsColumn.ReadOnly = true;
            this.gridColumn3.Visible = true;
            this.gridColumn3.VisibleIndex = 2;
            this.gridColumn3.Width = 50;
            // 
            // OpenDatFilesForm
            // 
            this.AcceptButton = this.OkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.behaviorManager.SetBehaviors(this, new DevExpress.Utils.Behaviors.Behavior[] {
            ((DevExpress.Utils.Behaviors.Behavior)(DevExpress.Utils.Behaviors.Common.PersistenceBehavior.Create(typeof(DevExpress.Utils.BehaviorSource.PersistenceBehaviorSourceForForm), null, DevExpress.Utils.Behaviors.Common.Storage.Registry, DevExpress.Utils.DefaultBoolean.Default)))});
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(784, 211);
            this.Controls.Add(this.MainLayoutControl);
            this.FormBorderEffect = DevExpress.XtraEditors.FormBorderEffect.Shadow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 200);
            this.Name = "OpenDatFilesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "External data properties";
            this.Load += new System.EventHandler(this.OpenDatFilesForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OpenDatFilesForm_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.MainLayoutControl)).EndInit();
            this.MainLayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.EncodingCombo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FilesGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FileGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RemoveButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UdbPathEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MainLayoutControlGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AddFilesLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RemoveAllLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BrowsUDBButtLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BrowseUdbControlLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OkLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FilesGridLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CancelButtLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AddRecentLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EncodingComboLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
