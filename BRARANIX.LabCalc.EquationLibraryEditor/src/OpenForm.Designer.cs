namespace BRARANIX.LabCalc.Equation.Library.UI
{
    public partial class OpenForm
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SimpleButton openButton;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraTreeList.TreeList explorerTreeList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn nameExplColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn fullPathExplColumn;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private System.Windows.Forms.ImageList imageList1;
        private DevExpress.XtraTreeList.TreeList instancesTreeList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn instancesColumn;
        private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpenForm));
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.instancesTreeList = new DevExpress.XtraTreeList.TreeList();
            this.instancesColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.explorerTreeList = new DevExpress.XtraTreeList.TreeList();
            this.nameExplColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.fullPathExplColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.openButton = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.behaviorManager = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
            ((System.ComponentModel.ISupportInitialize)this.layoutControl1).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.splitContainerControl1).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.instancesTreeList).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.explorerTreeList).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItem4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItem5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.emptySpaceItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.behaviorManager).BeginInit();
            this.SuspendLayout();

            // layoutControl1
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.splitContainerControl1);
            this.layoutControl1.Controls.Add(this.cancelButton);
            this.layoutControl1.Controls.Add(this.openButton);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(716, 179, 650, 400);
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(690, 468);
            this.layoutControl1.TabIndex = 24;
            this.layoutControl1.Text = "layoutControl1";

            // splitContainerControl1
            this.splitContainerControl1.Location = new System.Drawing.Point(2, 2);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.instancesTreeList);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Controls.Add(this.explorerTreeList);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(686, 438);
            this.splitContainerControl1.SplitterPosition = 267;
            this.splitContainerControl1.TabIndex = 23;
            this.splitContainerControl1.Text = "splitContainerControl1";

            // instancesTreeList
            this.instancesTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] { this.instancesColumn });
            this.instancesTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.instancesTreeList.Location = new System.Drawing.Point(0, 0);
            this.instancesTreeList.Name = "instancesTreeList";
            this.instancesTreeList.OptionsBehavior.AutoChangeParent = false;
            this.instancesTreeList.OptionsBehavior.Editable = false;
            this.instancesTreeList.OptionsSelection.InvertSelection = true;
            this.instancesTreeList.OptionsSelection.KeepSelectedOnClick = false;
            this.instancesTreeList.OptionsView.ShowColumns = false;
            this.instancesTreeList.OptionsView.ShowHorzLines = false;
            this.instancesTreeList.OptionsView.ShowIndicator = false;
            this.instancesTreeList.OptionsView.ShowVertLines = false;
            this.instancesTreeList.Size = new System.Drawing.Size(267, 438);
            this.instancesTreeList.TabIndex = 11;
            this.instancesTreeList.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.InstancesTreeListNodeCellStyle);
            this.instancesTreeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.InstancesTreeListFocusedNodeChanged);

            // instancesColumn
            this.instancesColumn.FieldName = "Instances";
            this.instancesColumn.Name = "instancesColumn";
            this.instancesColumn.Visible = true;
            this.instancesColumn.VisibleIndex = 0;

            // explorerTreeList
            this.explorerTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] { this.nameExplColumn, this.fullPathExplColumn });
            this.explorerTreeList.Cursor = System.Windows.Forms.Cursors.Default;
            this.explorerTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.explorerTreeList.Location = new System.Drawing.Point(0, 0);
            this.explorerTreeList.Name = "explorerTreeList";
            this.explorerTreeList.OptionsBehavior.AllowRecursiveNodeChecking = true;
            this.explorerTreeList.OptionsBehavior.Editable = false;
            this.explorerTreeList.OptionsClipboard.AllowCopy = DevExpress.Utils.DefaultBoolean.True;
            this.explorerTreeList.OptionsClipboard.AllowCsvFormat = DevExpress.Utils.DefaultBoolean.True;
            this.explorerTreeList.OptionsClipboard.AllowExcelFormat = DevExpress.Utils.DefaultBoolean.True;
            this.explorerTreeList.OptionsClipboard.CopyColumnHeaders = DevExpress.Utils.DefaultBoolean.False;
            this.explorerTreeList.OptionsCustomization.AllowFilter = false;
            this.explorerTreeList.OptionsCustomization.AllowSort = false;
            this.explorerTreeList.OptionsSelection.InvertSelection = true;
            this.explorerTreeList.OptionsSelection.MultiSelect = true;
            this.explorerTreeList.OptionsSelection.MultiSelectMode = DevExpress.XtraTreeList.TreeListMultiSelectMode.CellSelect;
            this.explorerTreeList.OptionsView.ShowCheckBoxes = true;
            this.explorerTreeList.OptionsView.ShowHorzLines = false;
            this.explorerTreeList.OptionsView.ShowIndicator = false;
            this.explorerTreeList.OptionsView.ShowVertLines = false;
            this.explorerTreeList.Size = new System.Drawing.Size(414, 438);
            this.explorerTreeList.TabIndex = 12;
            this.explorerTreeList.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.ExplorerTreeListAfterCheckNode);
            this.explorerTreeList.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.ExplorerTreeListCustomDrawNodeCell);
            this.explorerTreeList.DoubleClick += new System.EventHandler(this.ExplorerTreeList_DoubleClick);
            this.explorerTreeList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ExplorerTreeListMouseUp);

            // nameExplColumn
            this.nameExplColumn.FieldName = "Name";
            this.nameExplColumn.Name = "nameExplColumn";
            this.nameExplColumn.Visible = true;
            this.nameExplColumn.VisibleIndex = 0;

            // fullPathExplColumn
            this.fullPathExplColumn.Caption = "Full Path";
            this.fullPathExplColumn.FieldName = "FullPath";
            this.fullPathExplColumn.Name = "fullPathExplColumn";
            this.fullPathExplColumn.Visible = true;
            this.fullPathExplColumn.VisibleIndex = 1;

            // cancelButton
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(577, 444);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(111, 22);
            this.cancelButton.StyleController = this.layoutControl1;
            this.cancelButton.TabIndex = 6;
            this.cancelButton.Click += new System.EventHandler(this.CancelButtonClick);

            // openButton
            this.openButton.Location = new System.Drawing.Point(462, 444);
            this.openButton.Name = "openButton";
            this.openButton.Size = new System.Drawing.Size(111, 22);
            this.openButton.StyleController = this.layoutControl1;
            this.openButton.TabIndex = 5;
            this.openButton.Click += new System.EventHandler(this.OkButtonClick);

            // layoutControlGroup1
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { this.layoutControlItem1, this.layoutControlItem4, this.layoutControlItem5, this.emptySpaceItem1 });
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(690, 468);
            this.layoutControlGroup1.TextVisible = false;

            // layoutControlItem1
            this.layoutControlItem1.Control = this.splitContainerControl1;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(690, 442);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;

            // layoutControlItem4
            this.layoutControlItem4.Control = this.openButton;
            this.layoutControlItem4.Location = new System.Drawing.Point(460, 442);
            this.layoutControlItem4.MaxSize = new System.Drawing.Size(115, 26);
            this.layoutControlItem4.MinSize = new System.Drawing.Size(115, 26);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(115, 26);
            this.layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;

            // layoutControlItem5
            this.layoutControlItem5.Control = this.cancelButton;
            this.layoutControlItem5.Location = new System.Drawing.Point(575, 442);
            this.layoutControlItem5.MaxSize = new System.Drawing.Size(115, 26);
            this.layoutControlItem5.MinSize = new System.Drawing.Size(115, 26);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(115, 26);
            this.layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;

            // emptySpaceItem1
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 442);
            this.emptySpaceItem1.MaxSize = new System.Drawing.Size(0, 26);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(10, 26);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(460, 26);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);

            // imageList1
            this.imageList1.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");

            // OpenForm
            this.AcceptButton = this.openButton;
            this.Appearance.ForeColor = System.Drawing.Color.FromArgb(32, 31, 53);
            this.Appearance.Options.UseForeColor = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.behaviorManager.SetBehaviors(this, new DevExpress.Utils.Behaviors.Behavior[]
            {
                DevExpress.Utils.Behaviors.Common.PersistenceBehavior.Create(typeof(DevExpress.Utils.BehaviorSource.PersistenceBehaviorSourceForForm), null, DevExpress.Utils.Behaviors.Common.Storage.Registry, DevExpress.Utils.DefaultBoolean.True)
            });
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(690, 468);
            this.Controls.Add(this.layoutControl1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 400);
            this.Name = "OpenForm";
            ((System.ComponentModel.ISupportInitialize)this.layoutControl1).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.splitContainerControl1).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.instancesTreeList).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.explorerTreeList).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItem4).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItem5).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.emptySpaceItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.behaviorManager).EndInit();
            this.ResumeLayout(false);
        }
    }
}
