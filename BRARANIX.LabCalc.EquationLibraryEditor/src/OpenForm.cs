/*
 * Lets the user choose equation library or calculation set files to open and validates them into
 * an EquationStorage. The left tree lists Recent Files, the LabCalc instances with two file-type
 * children each, and Arbitrary Files; focusing a node calls ShowFilePaths, which fills the right
 * explorer tree or swaps in the arbitrary-files control. Checking nodes in the explorer enables
 * the open button, and OkButtonClick gathers the checked paths, orders them by library type and
 * passes them with the chosen instance name to ConstructEquationStorage. The dialog result becomes
 * OK only when that call returns no error, after which callers read the Storage property.
 */
namespace BRARANIX.LabCalc.Equation.Library.UI
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;

    using DevExpress.LookAndFeel;
    using DevExpress.Utils.Behaviors;
    using DevExpress.Utils.Behaviors.Common;
    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraSplashScreen;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Nodes;

    using BRARANIX.LabCalc.Environment;
    using BRARANIX.LabCalc.Environment.Localizaton;
    using BRARANIX.LabCalc.Environment.Settings;
    using BRARANIX.LabCalc.Equation.Library.DataModel;
    using BRARANIX.LabCalc.Equation.Library.Storage;

    /// <summary>
    /// This class implements a form for selecting the equation library files to open.
    /// </summary>
    public partial class OpenForm : XtraForm
    {
        /// <summary>
        /// Instance name passed after "-i" when the storage is built; set by ShowFilePaths at
        /// levels 1 and 2, by a double-click in the Instances view, from the first existing recent
        /// file, or to "NoInstance" for arbitrary files.
        /// </summary>
        private string currentlySelectedInstance;
        /// <summary>
        /// Set only when a level-2 node is shown; AfterCheckNode uses CalcSetDll to allow a single
        /// checked file, and the value persists until another level-2 node is shown.
        /// </summary>
        private OpenFileType fileType;
        /// <summary>
        /// Paths handed to ConstructEquationStorage; rebuilt from scratch on every click of the
        /// open button.
        /// </summary>
        private List<string> selectedFiles;
        /// <summary>
        /// Filled through the out parameter of ConstructEquationStorage in OkButtonClick.
        /// </summary>
        private EquationStorage storage;
        private SplashScreenManager splash;
        /// <summary>
        /// Instance name to instance folder; the folder is combined with "CalculationLibrary" or
        /// "CalculationSets" to find files, and the keys become the level-1 nodes.
        /// </summary>
        private Dictionary<string, string> instancesList;
        /// <summary>
        /// Shares Panel2 with the explorer tree; only one of the two is visible at a time, and it
        /// is shown only for the Arbitrary Files node.
        /// </summary>
        private OpenFormArbitraryModeControl arbitraryModeControl;

        /// <summary>
        /// Initializes a new instance of the OpenForm class.
        /// </summary>
        public OpenForm(UserLookAndFeel userLookAndFeel)
        {
            this.InitializeComponent();

            // Captions come from the localized Strings resources, replacing the designer defaults.
            this.openButton.Text = Strings.OpenButtonText;
            this.cancelButton.Text = Strings.CancelButtonText;

            this.Text = Strings.OpenELTitle;

            this.nameExplColumn.Caption = Strings.NameLabel;
            this.instancesColumn.Caption = Strings.OpenFormInstancesColTitle;

            // Must run after InitializeComponent because it works on the designer-created
            // imageList1.
            this.DynamicImageLoad();

            this.LookAndFeel.Assign(userLookAndFeel);
            // Created in code rather than in the designer and docked over the explorer tree in the
            // same panel, then hidden until Arbitrary Files is focused.
            this.arbitraryModeControl = new OpenFormArbitraryModeControl() { Dock = DockStyle.Fill };
            // The callback enables the open button from the grid row count, so the button follows
            // the number of arbitrary paths.
            this.arbitraryModeControl.EventHandler = new EventHandler(this.GridViewOnDataSourceChanged);
            this.splitContainerControl1.Panel2.Controls.Add(this.arbitraryModeControl);
            this.arbitraryModeControl.Hide();
            // Window size and position are persisted to OpenFormLayout.xml inside the
            // configuration folder of "NoInstance", shared by all instances.
            this.behaviorManager.GetBehavior<PersistenceBehavior>(this).Properties.Path = System.IO.Path.Combine(Deployment.GetPathToConfiguratonApplicationFolder("NoInstance"), "OpenFormLayout.xml");

            // Wait form shown while files are validated in OkButtonClick.
            this.splash = new SplashScreenManager(this, typeof(WaitForm), false, true);
            // Builds the left tree and immediately shows the recent files, so the explorer is
            // populated before the user clicks anything.
            this.InitializeInstancesList();
            // Nothing is checked yet, so opening is blocked until the user checks a file or adds
            // an arbitrary path.
            this.openButton.Enabled = false;

            this.fullPathExplColumn.Caption = Strings.FullPath;
        }

        /// <summary>Gets the Storage object</summary>
        public EquationStorage Storage
        {
            // Null until OkButtonClick has reached ConstructEquationStorage; callers read it after
            // the dialog returns OK.
            get
            {
                return this.storage;
            }
        }

        /// <summary>
        /// Initialize the instances list
        /// </summary>
        private void InitializeInstancesList()
        {
            // BeginUpdate/EndUpdate batch the node additions so the tree redraws once.
            this.instancesTreeList.BeginUpdate();

            // Root order matters: Nodes[0] is Recent Files, Nodes[1] is Instances and the last
            // root is Arbitrary Files, and the code below indexes the first two.
            TreeListNode node = this.instancesTreeList.AppendNode(null, null);
            node.SetValue("Instances", Strings.RecentFiles);
            node = this.instancesTreeList.AppendNode(null, null);
            // The literal "Instances" is compared in OkButtonClick, ShowFilePaths and the
            // double-click handler, so it must stay identical there.
            node.SetValue("Instances", "Instances");
            
            TreeListNode subNode = null;
            this.instancesList = Deployment.GetLabCalcInstanceList(false);
            var listInstances = new List<string>(this.instancesList.Keys);
            // Instances appear alphabetically regardless of the order returned by Deployment.
            listInstances.Sort();
            foreach (var instanceName in listInstances)
            {
                // Each instance becomes a level-1 node with two level-2 children, one for equation
                // libraries and one for calculation set DLLs; ShowFilePaths dispatches on these
                // levels.
                subNode = this.instancesTreeList.AppendNode(null, node);
                subNode.SetValue("Instances", instanceName);
                this.instancesTreeList.AppendNode(null, subNode).SetValue("Instances", Strings.OFELNodeText);
                this.instancesTreeList.AppendNode(null, subNode).SetValue("Instances", Strings.OFCSNodeText);
            }

            node = this.instancesTreeList.AppendNode(null, null);
            node.SetValue("Instances", "Arbitrary Files");

            this.instancesTreeList.EndUpdate();
            // Only the Instances root is expanded, showing the instance names at startup.
            this.instancesTreeList.Nodes[1].Expand();
            // Synthetic event arguments pointing at the Recent Files root give ShowFilePaths a
            // node whose level is 0, the same path a user focus change would take.
            var focusetNodeChangedArgs = new FocusedNodeChangedEventArgs(null, this.instancesTreeList.Nodes[0]);
            this.ShowFilePaths(Strings.RecentFiles, focusetNodeChangedArgs);
        }

        /// <summary>
        /// Dynamic image load.
        /// </summary>
        private void DynamicImageLoad()
        {
            // Renames the key of the designer image so the loader can replace it by name; if
            // loading fails the entry still holds the designer image.
            this.imageList1.Images.SetKeyName(0, "NotFound.ico");
            UIImageLoader.DynamicImageListLoad(AppDomain.CurrentDomain.BaseDirectory, new[] { "Open.ico" }, this.imageList1);
            // Converting the first image to an icon can fail; the exception is swallowed and the
            // form keeps its default icon.
            try
            {
                var bitImage = new Bitmap(this.imageList1.Images[0]);
                this.Icon = System.Drawing.Icon.FromHandle(bitImage.GetHicon());
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Appends an unbound node with the Name and FullPath cell values that the explorer columns
        /// and OkButtonClick read.
        /// </summary>
        private TreeListNode AddNode(TreeList viewList, TreeListNode parentNode, string name, string fullPath)
        {
            TreeListNode node = viewList.AppendNode(null, parentNode);
            node.SetValue("Name", name);
            node.SetValue("FullPath", fullPath);
            return node;
        }

        /// <summary>
        /// Adds one explorer node per file in the order the list already has, so the caller must
        /// sort beforehand.
        /// </summary>
        private void AddSortedFilesFromFolder(List<FileInfo> files, TreeListNode parent)
        {
            foreach (var file in files)
            {
                this.AddNode(this.explorerTreeList, parent, file.Name, file.FullName);
            }
        }

        /// <summary>Handles the click on the open button.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void OkButtonClick(object sender, EventArgs e)
        {
            // Uses the first selected node of the left tree as the mode: Instances root, Arbitrary
            // Files, Recent Files or an instance/type node.
            string selectedInstanceValue = this.instancesTreeList.Selection[0].GetValue("Instances").ToString();
            // The Instances root only lists instances and has no files to open, so the user is
            // told nothing is selected.
            if (selectedInstanceValue.Equals("Instances"))
            {
                XtraMessageBox.Show(Strings.OpenEL_NoFilesSelected, "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (this.selectedFiles == null)
            {
                this.selectedFiles = new List<string>();
            }
            
            // Arbitrary files have no instance, so "NoInstance" is passed to the storage
            // constructor.
            if (selectedInstanceValue.Equals("Arbitrary Files"))
            {
                this.selectedFiles = new List<string>();
                this.currentlySelectedInstance = "NoInstance";
                var arbitraryPaths = this.arbitraryModeControl.Paths;
                if (arbitraryPaths.Count == 0)
                {
                    XtraMessageBox.Show(Strings.OpenEL_NoFilesSelected, "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                foreach (var path in arbitraryPaths)
                {
                    var fileInfo = new System.IO.FileInfo(path);
                    // Zero-length files are left out; if every path is empty the list stays empty
                    // and the dialog stays open without a message.
                    if (fileInfo.Length > 0)
                    {
                        this.selectedFiles.Add(path);
                    }
                }
            }
            else
            {
                this.selectedFiles = new List<string>();
                // Checked nodes include folder nodes and placeholder rows, which the loop below
                // filters out.
                var checkedNodes = this.explorerTreeList.GetAllCheckedNodes();
                if (checkedNodes.Count == 0)
                {
                    XtraMessageBox.Show(Strings.OpenEL_NoFilesSelected, "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                string value = string.Empty;
                bool instanceWasObtained = false;
                foreach (var node in checkedNodes)
                {
                    value = node.GetValue("FullPath").ToString();
                    // Placeholder roots such as the "instance contains no files" row carry an
                    // empty path and are skipped.
                    if (node.ParentNode == null && string.IsNullOrEmpty(value))
                    {
                        continue;
                    }

                    // if the node is a file add it to selected files
                    if (Directory.Exists(value))
                    {
                        continue;
                    }

                    // Just to make sure that the file selected in the recent files combobox is correct
                    if (selectedInstanceValue.Equals(Strings.RecentFiles))
                    {
                        if (!File.Exists(value))
                        {
                            continue;
                        }

                        if (!instanceWasObtained)
                        {
                            Deployment.GetInstanceNameFromFilePath(value, out this.currentlySelectedInstance);
                            instanceWasObtained = true;
                        }
                    }
                    
                    this.selectedFiles.Add(value);
                }

                // Files are grouped by which EquationLibraryTypes entry their path contains; index
                // 2 goes first, then index 1 sorted, then index 0.
                List<string> customFiles = this.selectedFiles.FindAll(file => file.Contains(Manager.Instance.EquationLibraryTypes[0]));
                List<string> protectedFiles = this.selectedFiles.FindAll(file => file.Contains(Manager.Instance.EquationLibraryTypes[1]));
                List<string> fsFiles = this.selectedFiles.FindAll(file => file.Contains(Manager.Instance.EquationLibraryTypes[2]));
                protectedFiles.Sort();
                // When at least one path matches a type, the list is rebuilt from the three groups
                // only, so a path matching none of them is dropped; for example checked paths A
                // (type 0), B (type 2) and C (no match) become B, A.
                if (customFiles.Count > 0 || fsFiles.Count > 0 || protectedFiles.Count > 0)
                {
                    this.selectedFiles.Clear();
                    this.selectedFiles.AddRange(fsFiles);
                    this.selectedFiles.AddRange(protectedFiles);
                    this.selectedFiles.AddRange(customFiles);
                }
            }

            // Can be zero after filtering, in which case nothing happens and the dialog stays
            // open.
            if (this.selectedFiles.Count > 0)
            {
                this.splash.ShowWaitForm();
                this.splash.SetWaitFormCaption(Strings.PleaseWait);
                this.splash.SetWaitFormDescription(string.Format(Strings.ValidatingFile, selectedInstanceValue[0]));

                // Arguments are passed as command-line style flags: the instance name after "-i"
                // and the Manager UDB value after "-udb".
                string[] constructorArgs = new[] { "-i", this.currentlySelectedInstance, "-udb", Manager.Instance.UDB };
                // An empty or null returned string means validation passed and the storage was
                // built; any other text is the error to show.
                var validationResult = this.selectedFiles.ToArray().ConstructEquationStorage(constructorArgs, out this.storage);
                if (!string.IsNullOrEmpty(validationResult))
                {
                    // The wait form is closed before the message box so the error is not hidden
                    // behind it.
                    if (this.splash.IsSplashFormVisible)
                    {
                        this.splash.CloseWaitForm();
                    }

                    XtraMessageBox.Show(validationResult, Strings.ValidationError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (this.splash.IsSplashFormVisible)
                {
                    this.splash.CloseWaitForm();
                }

                // Setting DialogResult closes a dialog opened with ShowDialog; this is the only
                // place it becomes OK.
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>Handles the click on the cancel button.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void CancelButtonClick(object sender, EventArgs e)
        {
            // Redundant with the designer setting cancelButton.DialogResult, but makes the result
            // explicit.
            this.DialogResult = DialogResult.Cancel;
        }
        #region Instances TreeList

        private void InstancesTreeListFocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // FocusedValue can be null while the tree is being rebuilt or has no focused node;
            // nothing is shown in that case.
            if (this.instancesTreeList.FocusedValue == null)
            {
                return;
            }

            string selectedValue = this.instancesTreeList.FocusedValue.ToString();
            this.ShowFilePaths(selectedValue, e);
        }

        /// <summary>
        /// Rebuilds the explorer for the given left-tree node: level 0 is a root, level 1 an
        /// instance, level 2 a file-type node under an instance. The open button is disabled first
        /// and each branch re-enables it only when something is checked or an arbitrary path
        /// exists.
        /// </summary>
        private void ShowFilePaths(string selectedValue, FocusedNodeChangedEventArgs e)
        {
            this.explorerTreeList.ClearNodes();
            var folderList = new List<OpenFilesTreeListModel>();
            this.openButton.Enabled = false;
            int nodeLevel = e.Node.Level;
            switch (nodeLevel)
            {
                case 0:
                    // Arbitrary mode swaps the explorer tree for the arbitrary-files control; the
                    // button follows how many paths that control already holds.
                    if (selectedValue.Equals("Arbitrary Files", StringComparison.OrdinalIgnoreCase))
                    {
                        if (this.explorerTreeList.Visible)
                        {
                            this.explorerTreeList.Hide();
                        }

                        this.arbitraryModeControl.Show();
                        this.openButton.Enabled = this.arbitraryModeControl.Paths.Count > 0;
                        break;
                    }

                    // Lists every instance as a root with its folder as full path and no check
                    // boxes; double-clicking a row navigates to that instance.
                    if (selectedValue.Equals("Instances", StringComparison.OrdinalIgnoreCase))
                    {
                        folderList = new List<OpenFilesTreeListModel>();
                        foreach (KeyValuePair<string, string> instance in this.instancesList)
                        {
                            var folder = OpenFilesTreeListModel.AddRoot(instance.Key, instance.Value);
                            folderList.Add(folder);
                        }

                        if (this.arbitraryModeControl.Visible)
                        {
                            this.arbitraryModeControl.Hide();
                        }

                        this.explorerTreeList.DataSource = folderList;
                        this.explorerTreeList.OptionsView.ShowCheckBoxes = false;
                        this.explorerTreeList.Show();
                        this.openButton.Enabled = false;
                        break;
                    }

                    // A recent entry with more than one path becomes a group root named by the
                    // entry with one child per file; an entry with a single path becomes one root
                    // named by its file name. For example an entry with paths a.x and b.x yields a
                    // root plus children a.x and b.x.
                    if (selectedValue.Equals(Strings.RecentFiles, StringComparison.OrdinalIgnoreCase))
                    {
                        folderList = new List<OpenFilesTreeListModel>();
                        if (Manager.Instance.ListRecentFiles.Count > 0)
                        {
                            foreach (var recentFile in Manager.Instance.ListRecentFiles)
                            {
                                if (recentFile.FilesPaths.Count > 1)
                                {
                                    var folder = OpenFilesTreeListModel.AddRoot(recentFile.FileName, recentFile.FileName);
                                    folderList.Add(folder);
                                    foreach (var file in recentFile.FilesPaths)
                                    {
                                        var child = folder.AddChild(Path.GetFileName(file), file);
                                        folderList.Add(child);
                                    }
                                }
                                else
                                {
                                    folderList.Add(OpenFilesTreeListModel.AddRoot(Path.GetFileName(recentFile.FileName), recentFile.FileName));
                                }
                            }
                        }

                        this.explorerTreeList.DataSource = folderList;
                        this.explorerTreeList.Show();
                        this.arbitraryModeControl.Hide();
                        this.explorerTreeList.ExpandAll();
                        // Starts with nothing checked, so the user must pick an entry;
                        // AfterCheckNode then keeps only that entry and its children checked.
                        this.explorerTreeList.UncheckAll();
                        this.explorerTreeList.OptionsCustomization.AllowSort = false;
                        this.explorerTreeList.OptionsView.ShowCheckBoxes = true;
                        this.openButton.Enabled = false;
                        break;
                    }
                    
                    break;
                case 1:
                    // At level 1 the focused value is the instance name itself.
                    this.currentlySelectedInstance = this.instancesTreeList.FocusedValue.ToString();
                    // Guards against a focused value that is not a known instance.
                    if (!this.instancesList.ContainsKey(this.currentlySelectedInstance))
                    {
                        // when pressing dispose on the combo box
                        return;
                    }

                    // One row per child type node, each showing the instance CalculationLibrary
                    // folder as its path; double-clicking a row focuses the matching type node in
                    // the left tree.
                    foreach (var node in e.Node.Nodes)
                    {
                        var nodeObj = node as TreeListNode;
                        folderList.Add(OpenFilesTreeListModel.AddRoot(nodeObj.GetValue("Instances").ToString(), Deployment.GetPathToCalculationLibraryFolder(this.currentlySelectedInstance)));
                    }

                    this.explorerTreeList.DataSource = folderList;
                    this.explorerTreeList.OptionsView.ShowCheckBoxes = false;
                    if (this.arbitraryModeControl.Visible)
                    {
                        this.arbitraryModeControl.Hide();
                    }

                    this.explorerTreeList.Show();
                    this.openButton.Enabled = false;
                    break;
                case 2:
                    // At level 2 the instance name comes from the parent node, and all three file
                    // kinds are gathered before deciding which one to show.
                    this.currentlySelectedInstance = this.instancesTreeList.FocusedNode.ParentNode.GetValue("Instances").ToString();
                    var equationLibraryFiles = this.GetFilesFromInstance(this.currentlySelectedInstance, OpenFileType.EquationLibrary);
                    var calcSetDllFiles = this.GetFilesFromInstance(this.currentlySelectedInstance, OpenFileType.CalcSetDll);
                    var protectedEquationLibraryFiles = this.GetFilesFromInstance(this.currentlySelectedInstance, OpenFileType.ProtectedEquationLibrary);
                    equationLibraryFiles.AddRange(protectedEquationLibraryFiles);

                    var customFiles = new List<Tuple<string, string>>();
                    var patchesFiles = new List<Tuple<string, string>>();
                    var stfFiles = new List<Tuple<string, string>>();
                    foreach (var file in equationLibraryFiles)
                    {
                        // Item1 is the path relative to CalculationLibrary and starts with a
                        // separator, so index 1 is the top folder: "\Custom\a.x" splits into "",
                        // "Custom", "a.x".
                        string[] dirsInFileName = file.Item1.Split(Path.DirectorySeparatorChar);
                        if (dirsInFileName[1].Equals("Custom", StringComparison.OrdinalIgnoreCase))
                        {
                            customFiles.Add(file);
                        }
                        else if (dirsInFileName[1].Equals("Patches", StringComparison.OrdinalIgnoreCase))
                        {
                            patchesFiles.Add(file);
                        }
                        else if (dirsInFileName[1].Equals("Standard", StringComparison.OrdinalIgnoreCase))
                        {
                            stfFiles.Add(file);
                        }
                    }

                    // Rebuilt in the order Standard, Patches, Custom, which is the order the root
                    // folders are created in the explorer.
                    equationLibraryFiles.Clear();
                    equationLibraryFiles.AddRange(stfFiles);
                    equationLibraryFiles.AddRange(patchesFiles);
                    equationLibraryFiles.AddRange(customFiles);

                    if (selectedValue.Equals(Strings.OFELNodeText, StringComparison.OrdinalIgnoreCase))
                    {
                        var calculationLibraryFolder = new DirectoryInfo(Path.Combine(this.instancesList[this.currentlySelectedInstance], "CalculationLibrary"));

                        this.fileType = OpenFileType.EquationLibrary;
                        if (equationLibraryFiles.Count > 0)
                        {
                            foreach (var eFile in equationLibraryFiles)
                            {
                                // Empty entries are removed here, so index 0 is the top folder:
                                // "\Custom\Sub\a.x" gives "Custom", "Sub", "a.x".
                                string[] folderAndFileName = eFile.Item1.Split(new[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
                                if (folderAndFileName == null || folderAndFileName.Length == 0)
                                {
                                    continue;
                                }

                                string folderName = folderAndFileName[0];
                                if (folderName != "Standard" && folderName != "Patches" && folderName != "Custom")
                                {
                                    continue;
                                }

                                OpenFilesTreeListModel folder = null;
                                // Looks up an existing root for this top folder so files from the
                                // same folder share one root.
                                foreach (var treeFolder in folderList)
                                {
                                    if (treeFolder.Name == folderName)
                                    {
                                        folder = treeFolder;
                                    }
                                }

                                // sbFolder tracks the full path of the node being created; for
                                // "Custom", "Sub", "a.x" it becomes the library folder plus
                                // "\Custom\", then "\Custom\Sub\", then "\Custom\Sub\a.x" for the
                                // file node.
                                StringBuilder sbFolder = new StringBuilder();
                                sbFolder.Append(calculationLibraryFolder.FullName);
                                sbFolder.Append(Path.DirectorySeparatorChar);
                                sbFolder.Append(folderName);
                                sbFolder.Append(Path.DirectorySeparatorChar);
                                
                                // add the node if it did not exist before
                                if (folder == null)
                                {
                                    folder = OpenFilesTreeListModel.AddRoot(folderName, sbFolder.ToString());
                                    folderList.Add(folder);
                                }

                                // Walks the remaining segments, reusing a child with the same name
                                // or adding a new one, so each file hangs under its subfolder
                                // chain and the last segment is the file itself.
                                for (int i = 1; i < folderAndFileName.Length; i++)
                                {
                                    sbFolder.Append(folderAndFileName[i]);
                                    if (i < folderAndFileName.Length - 1)
                                    {
                                        sbFolder.Append(Path.DirectorySeparatorChar);
                                    }

                                    bool previouslyAdded = false;
                                    foreach (OpenFilesTreeListModel item in folder.Nodes)
                                    {
                                        if (item.Name == folderAndFileName[i])
                                        {
                                            folder = item;
                                            previouslyAdded = true;
                                            break;
                                        }
                                    }

                                    if (!previouslyAdded)
                                    {
                                        OpenFilesTreeListModel dir = folder.AddChild(folderAndFileName[i], sbFolder.ToString());
                                        // New child nodes are also added to the flat folderList
                                        // that becomes the DataSource.
                                        folderList.Add(dir);
                                        folder = dir;
                                    }
                                }
                            }

                            this.explorerTreeList.OptionsView.ShowCheckBoxes = true;
                            this.explorerTreeList.OptionsView.ShowColumns = true;
                            this.fullPathExplColumn.Visible = true;
                        }
                        else
                        {
                            // A placeholder root with an empty path; OkButtonClick skips it and
                            // check boxes are hidden so it cannot be selected.
                            OpenFilesTreeListModel noFiles = OpenFilesTreeListModel.AddRoot(Strings.InstanceNotContainELF, string.Empty);
                            folderList.Add(noFiles);
                            this.explorerTreeList.OptionsView.ShowCheckBoxes = false;
                            this.explorerTreeList.OptionsView.ShowColumns = false;
                            this.fullPathExplColumn.Visible = false;
                        }

                        for (int i = 0; i < folderList.Count; i++)
                        {
                            folderList[i].SortChildren();
                        }

                        this.explorerTreeList.DataSource = folderList;
                        // Every equation library file starts checked, so the button becomes
                        // enabled below whenever files exist.
                        this.explorerTreeList.CheckAll();
                        this.explorerTreeList.ExpandAll();
                    }
                    else if (selectedValue.Equals(Strings.OFCSNodeText))
                    {
                        this.fileType = OpenFileType.CalcSetDll;
                        if (calcSetDllFiles.Count > 0)
                        {
                            foreach (var dFile in calcSetDllFiles)
                            {
                                // DLLs are flat roots named by file name, none checked initially,
                                // so the button stays disabled until the user checks one.
                                OpenFilesTreeListModel file = OpenFilesTreeListModel.AddRoot(Path.GetFileName(dFile.Item2), dFile.Item2);
                                folderList.Add(file);
                            }

                            this.explorerTreeList.OptionsView.ShowCheckBoxes = true;
                            this.explorerTreeList.OptionsView.ShowColumns = true;
                            this.fullPathExplColumn.Visible = true;
                        }
                        else
                        {
                            OpenFilesTreeListModel noFiles = OpenFilesTreeListModel.AddRoot(Strings.InstanceNotContainCSD, string.Empty);
                            folderList.Add(noFiles);
                            this.explorerTreeList.OptionsView.ShowCheckBoxes = false;
                            this.explorerTreeList.OptionsView.ShowColumns = false;
                            this.fullPathExplColumn.Visible = false;
                        }

                        this.explorerTreeList.DataSource = folderList;
                    }

                    this.explorerTreeList.OptionsCustomization.AllowSort = false;
                    // Enabled only when the rebuilt tree has at least one checked node.
                    this.openButton.Enabled = this.explorerTreeList.GetAllCheckedNodes().Count > 0;
                    if (this.arbitraryModeControl.Visible)
                    {
                        this.arbitraryModeControl.Hide();
                    }

                    this.explorerTreeList.Show();
               break;
            }
        }

        private void GridViewOnDataSourceChanged(object sender, EventArgs eventArgs)
        {
            // Only GridView senders are handled; any other sender leaves the button unchanged.
            var view = sender as GridView;
            if (view == null)
            {
                return;
            }

            this.openButton.Enabled = view.RowCount > 0;
        }

        /// <summary>
        /// Returns pairs of (path relative to the type folder, full path) for the non-empty files
        /// matching the type pattern in all subfolders. For folder X\CalculationLibrary and file
        /// X\CalculationLibrary\Standard\f.x the pair is ("\Standard\f.x", full path).
        /// </summary>
        private List<Tuple<string, string>> GetFilesFromInstance(string instanceName, OpenFileType fileType)
        {
            var files = new List<Tuple<string, string>>();
            DirectoryInfo folder = null;
            string fileExtension = string.Empty;

            switch (fileType)
            {
                case OpenFileType.EquationLibrary:
                    folder = new DirectoryInfo(Path.Combine(this.instancesList[instanceName], "CalculationLibrary"));
                    fileExtension = Constants.Editor.ExtensionsSearchPattern;
                    break;
                case OpenFileType.CalcSetDll:
                    folder = new DirectoryInfo(Path.Combine(this.instancesList[instanceName], "CalculationSets"));
                    fileExtension = "*.dll";
                    break;
                case OpenFileType.ProtectedEquationLibrary:
                    folder = new DirectoryInfo(Path.Combine(this.instancesList[instanceName], "CalculationLibrary"));
                    fileExtension = Constants.Editor.ProtectedExtensionsSearchPattern;
                    break;
            }

            // A missing folder yields an empty list rather than an error.
            if (folder != null && folder.Exists)
            {
                foreach (var file in folder.GetFiles(fileExtension, SearchOption.AllDirectories))
                {
                    try
                    {
                        if (file.Length > 0)
                        {
                            // Splitting on the folder path removes the folder prefix, leaving the
                            // relative part with its leading separator as element 0.
                            string[] relativeToFolderPath = file.FullName.Split(new[] { folder.FullName }, StringSplitOptions.RemoveEmptyEntries);
                            files.Add(new Tuple<string, string>(relativeToFolderPath[0], file.FullName));
                        }
                    }
                    catch
                    {
                    }
                }
            }

            return files;
        }

        private void InstancesTreeListNodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            // Root nodes (Recent Files, Instances, Arbitrary Files) are drawn bold to set them
            // apart from instances and type nodes.
            if (e.Node.ParentNode == null)
            {
                e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
            }
        }
        #endregion Instances TreeList

        #region Explorer TreeList
        private void ExplorerTreeListMouseUp(object sender, MouseEventArgs e)
        {
        }

        private void ExplorerTreeListCustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
        }

        private void ExplorerTreeListAfterCheckNode(object sender, NodeEventArgs e)
        {
            // In recent-files mode only one entry may be checked: everything is cleared, then the
            // clicked node and its direct children are checked, so checking a group root selects
            // all its files.
            if (this.instancesTreeList.FocusedValue.ToString().Equals(Strings.RecentFiles))
            {
                this.explorerTreeList.UncheckAll();
                e.Node.Checked = true;
                foreach (var child in e.Node.Nodes)
                {
                    ((TreeListNode)child).Checked = true;
                }
            }
            else if (this.fileType == OpenFileType.CalcSetDll)
            {
                // Calculation set DLLs are opened one at a time, so checking one clears the
                // others.
                this.explorerTreeList.UncheckAll();
                e.Node.Checked = true;
            }

            this.openButton.Enabled = this.explorerTreeList.GetAllCheckedNodes().Count > 0;
        }

        private void ExplorerTreeList_DoubleClick(object sender, EventArgs e)
        {
            // The double-click event carries no position, so the current mouse position is
            // converted to tree coordinates to find the clicked node.
            var point = this.explorerTreeList.PointToClient(Control.MousePosition);
            TreeListHitInfo hitInfo = this.explorerTreeList.CalcHitInfo(point);
            if (hitInfo.Node != null)
            {
                string value = hitInfo.Node.GetValue(this.nameExplColumn).ToString();
                // In the Instances view the clicked name is an instance; focusing its node in the
                // left tree raises FocusedNodeChanged and shows that instance at level 1.
                if (this.instancesTreeList.FocusedValue.ToString().Equals("Instances", StringComparison.OrdinalIgnoreCase))
                {
                    this.currentlySelectedInstance = value;
                    var newNode = this.instancesTreeList.FindNodeByFieldValue("Instances", this.currentlySelectedInstance);
                    this.instancesTreeList.FocusedNode = newNode;
                    return;
                }

                // In other views the clicked name is matched against the children of the current
                // instance node, so a type row in the level-1 view navigates to that type at level
                // 2; names with no matching child do nothing.
                var parentNode = this.instancesTreeList.FindNodeByFieldValue("Instances", this.currentlySelectedInstance);
                if (parentNode == null)
                {
                    return;
                }

                foreach (var child in parentNode.Nodes)
                {
                    TreeListNode node = child as TreeListNode;
                    if (node.GetValue("Instances").ToString().Equals(value, StringComparison.OrdinalIgnoreCase))
                    {
                        this.instancesTreeList.FocusedNode = node;
                        return;
                    }
                }
            }
        }
        #endregion Explorer TreeList

        /// <summary>Dispose method.</summary>
        /// <param name="disposing">The disposing.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns imageList1 and behaviorManager, which were created with it in
            // InitializeComponent.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
