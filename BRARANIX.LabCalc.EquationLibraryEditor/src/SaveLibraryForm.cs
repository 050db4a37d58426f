/*
 * Lets the user pick a LabCalc instance and a folder in its calculation library, then asks for a
 * save path in a standard save dialog. The constructor stores the accessor, builds the designer
 * controls and fills the instance tree under one fixed root node. It also takes a default file
 * name from the accessor's connection. Focusing an instance fills the explorer tree with that
 * instance's library folders, and focusing a folder sets the dialog's start directory. OK stores
 * the chosen full path, which File then returns.
 */
namespace BRARANIX.LabCalc.Equation.Library.UI {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.IO;
	using System.Windows.Forms;

	using DevExpress.Data;
	using DevExpress.Utils;
	using DevExpress.XtraEditors;
	using DevExpress.XtraGrid.Columns;
	using DevExpress.XtraLayout;
	using DevExpress.XtraTreeList.Nodes;

	using Environment;
	using Environment.Settings;
	using Environment.Utilities;
	using Environment.Localizaton;


	using Equation.Library.Storage;
	using Equation.Library.UI.Utilities;
	using DevExpress.XtraTreeList;
	using DevExpress.XtraTreeList.Columns;

	/// <summary>
	/// Displays calculation lists.
	/// </summary>
	public class SaveLibraryForm: XtraForm {
		/// <summary>
		/// Must match instanceColumn.FieldName set in InitializeComponent, because SetValue looks
		/// the column up by this name.
		/// </summary>
		const string INSTANCES_COLUMN_NAME = "Instances";
		/// <summary>
		/// Subfolder joined to an instance's root path in ExploreInstance to find the folders to
		/// list.
		/// </summary>
		const string LibraryLocationName = "CalculationLibrary";
		/// <summary>
		/// Swapped onto the default file name by Path.ChangeExtension when IsProtectedFile is set.
		/// </summary>
		const string PROTECTED_EXTENSION = ".peql";

		readonly IEquationAccessor accessor;
		List<string> instances;
		IContainer components;
		SimpleButton okSimpleButton;
		LayoutControl commonLayoutControl;
		SplitContainerControl splitContainer;
		TreeList instanceList;
		TreeList explorerList;
		TreeListColumn NameCol;
		TreeListColumn PathCol;
		SimpleButton CancelSimpleButton;
		LayoutControlGroup commonLayoutGroup;
		LayoutControlItem layoutControlItem4;
		LayoutControlItem layoutControlItem5;
		EmptySpaceItem emptySpaceItem2;
		LayoutControlItem layoutControlItem1;
		TreeListColumn instanceColumn;
		DevExpress.Utils.Behaviors.BehaviorManager folderBehavior;
		/// <summary>
		/// Marker meaning no instance is chosen; the root node sets it again when focused.
		/// </summary>
		string selectedInstance = "NoInstance";
		/// <summary>
		/// Holds only a file name until OK succeeds, then the full path picked in the save dialog.
		/// </summary>
		string libraryFileName = string.Empty;
		/// <summary>
		/// Start directory for the save dialog: the data folder, or the path of the last focused
		/// explorer node.
		/// </summary>
		string localFolderName = string.Empty;

		/// <summary>
		/// Initializes instance of SaveLibraryForm
		/// </summary>
		/// <param name="file">The given equation accessor.</param>
		public SaveLibraryForm(IEquationAccessor file) {
			accessor = file;
			// InitializeComponent must run first so the controls exist before InitializeControls
			// fills them.
			InitializeComponent();
			InitializeControls();
		}

		/// <summary>
		/// The library xml file name.
		/// </summary>
		public string File {
			get { return libraryFileName; }
		}

		/// <summary>
		/// Protect The Save File.
		/// </summary>
		public bool IsProtectedFile { get; set; }

		/// <summary>
		/// Initializes controls.
		/// </summary>
		void InitializeControls() {
			InitializeInstancesList();
			selectedInstance = "NoInstance";
			// A connection of C:\Libs\Eq.xml gives Eq.xml; a null accessor makes GetFileName
			// return null, so the fallback name is used.
			libraryFileName = Path.GetFileName(accessor?.Connection) ?? "EquationLibrary.xml";
			localFolderName = Deployment.GetPathToDataFolder();
			LocalizeUI();
			ValidateChildren();
		}


		/// <summary>
		/// Initializes instance list
		/// </summary>
		void InitializeInstancesList() {
			// BeginUpdate and EndUpdate batch the node additions into one redraw, and ExpandAll
			// then shows every instance.
			instanceList.BeginUpdate();

			// The single root node is labelled Instances, and every instance is added as its
			// child. It is therefore the only node with no parent, which is how
			// InstanceListNodeCellStyle and the Left key find it.
			TreeListNode arbitrary = instanceList.AppendNode(null, null);
			arbitrary.SetValue(INSTANCES_COLUMN_NAME, "Instances");
			instances = new List<string>(Deployment.GetLabCalcInstanceList(true).Keys);
			// The ordinal compare puts uppercase first, so Zeta sorts before alpha.
			instances.Sort(delegate(string a, string b) { return string.Compare(a, b, StringComparison.Ordinal); });

			foreach (string instance in instances) {
				                TreeListNode idNode = instanceList.AppendNode(null, arbitrary);
				                idNode.SetValue(INSTANCES_COLUMN_NAME, instance);
			                }

			instanceList.BestFitColumns();
			instanceList.EndUpdate();
			instanceList.ExpandAll();
		}

		/// <summary>
		/// Setups localization
		/// </summary>
		void LocalizeUI() {
			Text = Strings.SelectInstance;

			CancelSimpleButton.Text = Strings.CancelButtonText;
			okSimpleButton.Text = Strings.OKButtonText;
			splitContainer.Panel1.Text = Strings.Instances;
			splitContainer.Panel2.Text = Strings.InstanceContents;

			NameCol.Caption = Strings.NameCaption;
			PathCol.Caption = Strings.CaptionPath;
			instanceColumn.Caption = Strings.Instances;
		}

		/// <summary>
		/// Prints instance blocks to explorerList
		/// </summary>
		void ExploreInstance() {
			explorerList.ClearNodes();
			// Looks up the focused instance's root folder by name in the instance list and adds
			// the library subfolder.
			var root = new DirectoryInfo(
				Path.Combine(
					Deployment.GetLabCalcInstanceList(true)[selectedInstance],
					LibraryLocationName));

			                var subFolders = Manager.Instance.SortRootDirectories(root.GetDirectories());

			                foreach (DirectoryInfo subFolder in subFolders)
			                {
				                AddLibraryFiles(subFolder);
			                }
			explorerList.ExpandAll();
		}

		/// <summary>
		/// Adds one top-level node per folder, with its name and full path as the two column
		/// values. The loop returns on its first pass, so it runs at most once. A folder with no
		/// matching files still gets a node, just without the Patches children.
		/// </summary>
		void AddLibraryFiles(DirectoryInfo di) {
			TreeListNode node = null;
			var panels = di.GetFiles(Constants.Editor.ExtensionsSearchPattern, SearchOption.AllDirectories);
			if (panels.Length == 0) {
				explorerList.AppendNode(new object[] { di.Name, di.FullName }, null);
				return;
			}

			foreach (var panel in panels) {
				// The comparison is case-sensitive, so only a folder named exactly Patches gets
				// its subfolders added as children.
				if (di.Name.Equals("Patches")) {
					node = explorerList.AppendNode(new object[] { di.Name, di.FullName }, null);
					GetSubFoldersFromFolder(di, node);
					return;
				}

				node = explorerList.AppendNode(new object[] { di.Name, di.FullName }, null);
				return;
			}
		}

		/// <summary>
		/// Appends each subfolder of di as a child of root, sorted with DirectoryInfoComparer and
		/// then reversed, so the order is descending.
		/// </summary>
		void GetSubFoldersFromFolder(DirectoryInfo di, TreeListNode root) {
			var subFolders = new List<DirectoryInfo>(di.GetDirectories());
			                subFolders.Sort(new DirectoryInfoComparer());
			                subFolders.Reverse();

			                foreach (DirectoryInfo subFolder in subFolders)
			                {
				                explorerList.AppendNode(new object[] { subFolder.Name, subFolder.FullName }, root);
				                ELReusableOperations.GetSortedFilesFromFolder(subFolder, false);
			                }
		}


		/// <summary>
		/// Handles Cancel_button click event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void CancelButton_Click(object sender, EventArgs e) {
			DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Sets instanceList value
		/// </summary>
		void InstanceList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e) {
			if (instanceList.FocusedValue == null) {
				return;
			}
			// Both fixed labels reset the selection; any other text is taken as an instance name.
			if (instanceList.FocusedValue.ToString().Equals("Arbitrary Files") || instanceList.FocusedValue.ToString().Equals("Instances")) {
				                selectedInstance = "NoInstance";
			                }
			else {
				                selectedInstance = instanceList.FocusedValue.ToString();
			                }

			// Focusing the root empties the explorer and sends the save dialog back to the data
			// folder.
			if (instanceList.FocusedValue.ToString() == "Instances") {
				                explorerList.ClearNodes();
				                localFolderName = Deployment.GetPathToDataFolder();
			                }
			else {
				                ExploreInstance();
			                }
		}

		/// <summary>
		/// Handles Ok_button click event
		/// </summary>
		void OkButton_Click(object sender, EventArgs e) {
			// In protected mode, EquationLibrary.xml becomes EquationLibrary.peql and only the
			// .peql filter is offered.
			var saveFileDialog = new SaveFileDialog { InitialDirectory = localFolderName, FileName = IsProtectedFile ? Path.ChangeExtension(libraryFileName, PROTECTED_EXTENSION) : libraryFileName, OverwritePrompt = true, Filter = IsProtectedFile ? "Protected Equation Library files (*.peql)|*.peql" : "xml files (*.xml)|*.xml|CalcSet dll files (*.dll)|*.dll|Protected Equation Library files (*.peql)|*.peql", DefaultExt = IsProtectedFile ? Constants.Editor.ExtensionsSearchPattern : Constants.Editor.ProtectedExtensionsSearchPattern };
			// The form is hidden so only the save dialog shows. Setting DialogResult afterwards
			// closes this modal form either way.
			Hide();
			if (saveFileDialog.ShowDialog(ParentForm) != DialogResult.OK) {
				                DialogResult = DialogResult.Cancel;
			                }
			else
			{
				// Replaces the short default name with the full path, which File then returns to
				// the caller.
				libraryFileName = saveFileDialog.FileName;
				DialogResult = DialogResult.OK;
			}
		}

		/// <summary>
		/// Sets Bold font for the root node
		/// </summary>
		void InstanceListNodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e) {
			// Only the single root node has no parent, so only it is drawn bold.
			if (e.Node.ParentNode == null) {
				e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
			}
		}

		void ExplorerList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e) {
			TreeList treeList = sender as TreeList;
			// Ignores events raised by any tree other than explorerList.
			if (treeList != explorerList) {
				return;
			}

			if (treeList.FocusedNode == null) {
				return;
			}
			if (explorerList?.FocusedNode != null)
				localFolderName = explorerList.FocusedNode.GetValue(PathCol).ToString();
		}

		/// <summary>
		/// Controlls keypress event
		/// </summary>
		void TreeList_KeyDown(object sender, KeyEventArgs e) {
			// Shared by both trees to give tree-style arrow key navigation.
			var treeList = sender as TreeList;
			if (treeList == null) {
				return;
			}

			// Does nothing while a cell is being edited or no node is focused.
			if ((treeList.FocusedNode == null) || (treeList.State == TreeListState.Editing)) {
				return;
			}

			switch (e.KeyCode) {
				case Keys.Left:
				// Left on a collapsed root stays put; otherwise it collapses the node, or moves to
				// the parent if already collapsed.
				if (treeList.IsRootNode(treeList.FocusedNode) && !treeList.FocusedNode.Expanded) {
					break;
				}
				if (treeList.FocusedNode.Expanded) {
					treeList.FocusedNode.Expanded = false;
				}
				else {
					treeList.FocusedNode = treeList.FocusedNode.ParentNode;
				}
				break;
				case Keys.Right:
				if (treeList.Equals(explorerList)) {
					// The key press is suppressed only for the explorer tree.
					e.SuppressKeyPress = true;
				}

				// Right expands a collapsed node that has children; otherwise it moves to the next
				// node.
				if (!treeList.FocusedNode.Expanded && treeList.FocusedNode.HasChildren) {
					treeList.FocusedNode.Expanded = true;
				}
				else {
					treeList.MoveNext();
				}
				break;
				case Keys.Tab:
				// Tab always moves focus to explorerList, even when pressed in explorerList
				// itself.
				e.SuppressKeyPress = true;
				explorerList.Focus();
				break;
			}
		}

		/// <summary>
		/// Disposes resources.
		/// </summary>
		/// <param name="disposing">True if resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			// components owns the designer-created folderBehavior, so disposing it releases that
			// too.
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SaveLibraryForm));
			this.okSimpleButton = new DevExpress.XtraEditors.SimpleButton();
			this.commonLayoutControl = new DevExpress.XtraLayout.LayoutControl();
			this.CancelSimpleButton = new DevExpress.XtraEditors.SimpleButton();
			this.splitContainer = new DevExpress.XtraEditors.SplitContainerControl();
			this.instanceList = new DevExpress.XtraTreeList.TreeList();
			this.instanceColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.explorerList = new DevExpress.XtraTreeList.TreeList();
			this.NameCol = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.PathCol = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.commonLayoutGroup = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			this.folderBehavior = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
			((System.ComponentModel.ISupportInitialize)(this.commonLayoutControl)).BeginInit();
			this.commonLayoutControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
			this.splitContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.instanceList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.explorerList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.commonLayoutGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.folderBehavior)).BeginInit();
			this.SuspendLayout();
			// 
			// okSimpleButton
			// 
			resources.ApplyResources(this.okSimpleButton, "okSimpleButton");
			this.okSimpleButton.Name = "okSimpleButton";
			this.okSimpleButton.StyleController = this.commonLayoutControl;
			this.okSimpleButton.Click += new System.EventHandler(this.OkButton_Click);
			// 
			// commonLayoutControl
			// 
			this.commonLayoutControl.Controls.Add(this.splitContainer);
			this.commonLayoutControl.Controls.Add(this.CancelSimpleButton);
			this.commonLayoutControl.Controls.Add(this.okSimpleButton);
			resources.ApplyResources(this.commonLayoutControl, "commonLayoutControl");
			this.commonLayoutControl.Name = "commonLayoutControl";
			this.commonLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(814, 148, 650, 400);
			this.commonLayoutControl.Root = this.commonLayoutGroup;
			// 
			// CancelSimpleButton
			// 
			this.CancelSimpleButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.CancelSimpleButton, "CancelSimpleButton");
			this.CancelSimpleButton.Name = "CancelSimpleButton";
			this.CancelSimpleButton.StyleController = this.commonLayoutControl;
			this.CancelSimpleButton.Click += new System.EventHandler(this.CancelButton_Click);
			// 
			// splitContainer
			// 
			resources.ApplyResources(this.splitContainer, "splitContainer");
			this.splitContainer.Name = "splitContainer";
			// 
			// splitContainer.Panel1
			// 
			this.splitContainer.Panel1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			this.splitContainer.Panel1.Controls.Add(this.instanceList);
			// 
			// splitContainer.Panel2
			// 
			this.splitContainer.Panel2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			this.splitContainer.Panel2.Controls.Add(this.explorerList);
			this.splitContainer.Panel2.MinSize = 65;
			this.splitContainer.SplitterPosition = 223;
			// 
			// instanceList
			// 
			resources.ApplyResources(this.instanceList, "instanceList");
			this.instanceList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.instanceList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.instanceColumn});
			this.instanceList.CustomizationFormBounds = new System.Drawing.Rectangle(354, 383, 260, 232);
			this.instanceList.Name = "instanceList";
			this.instanceList.OptionsBehavior.Editable = false;
			this.instanceList.OptionsBehavior.ReadOnly = true;
			this.instanceList.OptionsCustomization.AllowColumnMoving = false;
			this.instanceList.OptionsCustomization.AllowColumnResizing = false;
			this.instanceList.OptionsLayout.AddNewColumns = false;
			this.instanceList.OptionsSelection.InvertSelection = true;
			this.instanceList.OptionsSelection.KeepSelectedOnClick = false;
			this.instanceList.OptionsSelection.SelectNodesOnRightClick = true;
			this.instanceList.OptionsView.ShowColumns = false;
			this.instanceList.OptionsView.ShowHorzLines = false;
			this.instanceList.OptionsView.ShowIndicator = false;
			this.instanceList.OptionsView.ShowVertLines = false;
			this.instanceList.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.InstanceListNodeCellStyle);
			this.instanceList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.InstanceList_FocusedNodeChanged);
			this.instanceList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TreeList_KeyDown);
			// 
			// instanceColumn
			// 
			resources.ApplyResources(this.instanceColumn, "instanceColumn");
			this.instanceColumn.FieldName = "Instances";
			this.instanceColumn.Name = "instanceColumn";
			// 
			// explorerList
			// 
			resources.ApplyResources(this.explorerList, "explorerList");
			this.explorerList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.explorerList.CheckBoxFieldName = "NameCol";
			this.explorerList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.NameCol,
            this.PathCol});
			this.explorerList.Cursor = System.Windows.Forms.Cursors.Default;
			this.explorerList.Name = "explorerList";
			this.explorerList.OptionsBehavior.Editable = false;
			this.explorerList.OptionsBehavior.ReadOnly = true;
			this.explorerList.OptionsCustomization.AllowColumnMoving = false;
			this.explorerList.OptionsLayout.AddNewColumns = false;
			this.explorerList.OptionsSelection.InvertSelection = true;
			this.explorerList.OptionsSelection.KeepSelectedOnClick = false;
			this.explorerList.OptionsSelection.SelectNodesOnRightClick = true;
			this.explorerList.OptionsView.ShowHorzLines = false;
			this.explorerList.OptionsView.ShowIndicator = false;
			this.explorerList.OptionsView.ShowVertLines = false;
			this.explorerList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.ExplorerList_FocusedNodeChanged);
			this.explorerList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TreeList_KeyDown);
			// 
			// NameCol
			// 
			this.NameCol.FieldName = "NameCol";
			this.NameCol.Name = "NameCol";
			resources.ApplyResources(this.NameCol, "NameCol");
			// 
			// PathCol
			// 
			this.PathCol.FieldName = "PathCol";
			this.PathCol.Name = "PathCol";
			this.PathCol.OptionsColumn.AllowEdit = false;
			this.PathCol.OptionsColumn.AllowFocus = false;
			this.PathCol.OptionsColumn.ReadOnly = true;
			resources.ApplyResources(this.PathCol, "PathCol");
			// 
			// commonLayoutGroup
			// 
			this.commonLayoutGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.commonLayoutGroup.GroupBordersVisible = false;
			this.commonLayoutGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.emptySpaceItem2,
            this.layoutControlItem1});
			this.commonLayoutGroup.Name = "Root";
			this.commonLayoutGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.commonLayoutGroup.Size = new System.Drawing.Size(699, 384);
			// 
			// layoutControlItem4
			// 
			this.layoutControlItem4.Control = this.okSimpleButton;
			this.layoutControlItem4.Location = new System.Drawing.Point(501, 358);
			this.layoutControlItem4.MaxSize = new System.Drawing.Size(98, 26);
			this.layoutControlItem4.MinSize = new System.Drawing.Size(98, 26);
			this.layoutControlItem4.Name = "layoutControlItem4";
			this.layoutControlItem4.Size = new System.Drawing.Size(98, 26);
			this.layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
			this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem4.TextVisible = false;
			// 
			// layoutControlItem5
			// 
			this.layoutControlItem5.Control = this.CancelSimpleButton;
			this.layoutControlItem5.Location = new System.Drawing.Point(599, 358);
			this.layoutControlItem5.MaxSize = new System.Drawing.Size(100, 26);
			this.layoutControlItem5.MinSize = new System.Drawing.Size(100, 26);
			this.layoutControlItem5.Name = "layoutControlItem5";
			this.layoutControlItem5.Size = new System.Drawing.Size(100, 26);
			this.layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			resources.ApplyResources(this.layoutControlItem5, "layoutControlItem5");
			this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem5.TextVisible = false;
			// 
			// emptySpaceItem2
			// 
			this.emptySpaceItem2.AllowHotTrack = false;
			this.emptySpaceItem2.Location = new System.Drawing.Point(0, 358);
			this.emptySpaceItem2.Name = "emptySpaceItem2";
			this.emptySpaceItem2.Size = new System.Drawing.Size(501, 26);
			this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.splitContainer;
			this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem1.MinSize = new System.Drawing.Size(1, 1);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlItem1.Size = new System.Drawing.Size(699, 358);
			this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem1.TextVisible = false;
			// 
			// SaveLibraryForm
			// 
			this.Appearance.Options.UseFont = true;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.commonLayoutControl);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SaveLibraryForm";
			this.ShowIcon = false;
			((System.ComponentModel.ISupportInitialize)(this.commonLayoutControl)).EndInit();
			this.commonLayoutControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
			this.splitContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.instanceList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.explorerList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.commonLayoutGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.folderBehavior)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
