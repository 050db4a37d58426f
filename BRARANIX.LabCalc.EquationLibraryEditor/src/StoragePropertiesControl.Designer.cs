namespace BRARANIX.LabCalc.Equation.Library.UI
{
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.WinExplorer;
    partial class StoragePropertiesControl
    {
        private global::System.ComponentModel.IContainer components;
        private global::DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private global::DevExpress.XtraEditors.TextEdit NameTextEdit;
        private global::DevExpress.XtraLayout.LayoutControl LayoutControl;
        private global::DevExpress.XtraLayout.LayoutControlGroup Root;
        private global::DevExpress.XtraLayout.LayoutControlItem NameLayoutControlItem;
        private global::System.Windows.Forms.ImageList ImageList;
        private global::DevExpress.XtraEditors.LabelControl TitleLabelControl;
        private global::DevExpress.XtraLayout.LayoutControlItem TitleLayoutControlItem;
        private global::DevExpress.XtraLayout.LayoutControlGroup TitleLayoutControlGroup;
        private global::DevExpress.XtraEditors.MemoEdit DescriptionMemoEdit;
        private global::DevExpress.XtraLayout.LayoutControlItem DescriptionLayoutControlItem;
        private global::DevExpress.XtraGrid.GridControl historyGridControl;
        private global::DevExpress.XtraGrid.Views.Grid.GridView historyGridView;
        private global::DevExpress.XtraLayout.LayoutControlItem GridLayoutControlItem;
        private GridControl layersGridControl;
        private GridView layersGridView;
        private global::DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlGroup calculateAndExportLayout;
        private GridControl calcSetLayersGridControl;
        private WinExplorerView winExplorerView2;
        private GridView calcSetLayersGridView;
        private GridControl calcSetHistoryGridControl;
        private WinExplorerView winExplorerView3;
        private GridView calcSetHistoryGridView;
        private DevExpress.XtraLayout.LayoutControlGroup layersLayout;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlGroup historyLayout;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode2 = new DevExpress.XtraGrid.GridLevelNode();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StoragePropertiesControl));
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.NameTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.LayoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.layersGridControl = new DevExpress.XtraGrid.GridControl();
            this.layersGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.historyGridControl = new DevExpress.XtraGrid.GridControl();
            this.historyGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.DescriptionMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            this.TitleLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.ImageList = new System.Windows.Forms.ImageList(this.components);
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.NameLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.TitleLayoutControlGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.TitleLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.DescriptionLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.GridLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layersLayout = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.historyLayout = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.calculateAndExportLayout = new DevExpress.XtraLayout.LayoutControlGroup();
            this.winExplorerView2 = new DevExpress.XtraGrid.Views.WinExplorer.WinExplorerView();
            this.calcSetLayersGridControl = new DevExpress.XtraGrid.GridControl();
            this.calcSetLayersGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.winExplorerView3 = new DevExpress.XtraGrid.Views.WinExplorer.WinExplorerView();
            this.calcSetHistoryGridControl = new DevExpress.XtraGrid.GridControl();
            this.calcSetHistoryGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.winExplorerView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcSetLayersGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcSetLayersGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.winExplorerView3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcSetHistoryGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcSetHistoryGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NameTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutControl)).BeginInit();
            this.LayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layersGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layersGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.historyGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.historyGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DescriptionMemoEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NameLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TitleLayoutControlGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TitleLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DescriptionLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layersLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.historyLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calculateAndExportLayout)).BeginInit();
            this.SuspendLayout();
            // 
            // winExplorerView2
            // 
            this.winExplorerView2.GridControl = this.calcSetLayersGridControl;
            this.winExplorerView2.Name = "winExplorerView2";
            // 
            // calcSetLayersGridControl
            // 
            gridLevelNode1.LevelTemplate = this.winExplorerView2;
            gridLevelNode1.RelationName = "Level1";
            this.calcSetLayersGridControl.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.calcSetLayersGridControl.Location = new System.Drawing.Point(12, 435);
            this.calcSetLayersGridControl.MainView = this.calcSetLayersGridView;
            this.calcSetLayersGridControl.MinimumSize = new System.Drawing.Size(0, 100);
            this.calcSetLayersGridControl.Name = "calcSetLayersGridControl";
            this.calcSetLayersGridControl.Size = new System.Drawing.Size(435, 100);
            this.calcSetLayersGridControl.TabIndex = 5;
            this.calcSetLayersGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.calcSetLayersGridView,
            this.winExplorerView2});
            // 
            // calcSetLayersGridView
            // 
            this.calcSetLayersGridView.GridControl = this.calcSetLayersGridControl;
            this.calcSetLayersGridView.Name = "calcSetLayersGridView";
            this.calcSetLayersGridView.OptionsBehavior.AutoExpandAllGroups = true;
            this.calcSetLayersGridView.OptionsBehavior.Editable = false;
            this.calcSetLayersGridView.OptionsBehavior.ReadOnly = true;
            this.calcSetLayersGridView.OptionsClipboard.AllowCopy = DevExpress.Utils.DefaultBoolean.True;
            this.calcSetLayersGridView.OptionsClipboard.CopyColumnHeaders = DevExpress.Utils.DefaultBoolean.False;
            this.calcSetLayersGridView.OptionsCustomization.AllowFilter = false;
            this.calcSetLayersGridView.OptionsSelection.MultiSelect = true;
            this.calcSetLayersGridView.OptionsView.ShowGroupPanel = false;
            this.calcSetLayersGridView.OptionsView.ShowIndicator = false;
            // 
            // winExplorerView3
            // 
            this.winExplorerView3.GridControl = this.calcSetHistoryGridControl;
            this.winExplorerView3.Name = "winExplorerView3";
            // 
            // calcSetHistoryGridControl
            // 
            gridLevelNode2.LevelTemplate = this.winExplorerView3;
            gridLevelNode2.RelationName = "Level1";
            this.calcSetHistoryGridControl.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode2});
            this.calcSetHistoryGridControl.Location = new System.Drawing.Point(12, 465);
            this.calcSetHistoryGridControl.MainView = this.calcSetHistoryGridView;
            this.calcSetHistoryGridControl.MinimumSize = new System.Drawing.Size(0, 100);
            this.calcSetHistoryGridControl.Name = "calcSetHistoryGridControl";
            this.calcSetHistoryGridControl.Size = new System.Drawing.Size(435, 100);
            this.calcSetHistoryGridControl.TabIndex = 5;
            this.calcSetHistoryGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.calcSetHistoryGridView,
            this.winExplorerView3});
            // 
            // calcSetHistoryGridView
            // 
            this.calcSetHistoryGridView.GridControl = this.calcSetHistoryGridControl;
            this.calcSetHistoryGridView.Name = "calcSetHistoryGridView";
            this.calcSetHistoryGridView.OptionsBehavior.AutoExpandAllGroups = true;
            this.calcSetHistoryGridView.OptionsBehavior.Editable = false;
            this.calcSetHistoryGridView.OptionsBehavior.ReadOnly = true;
            this.calcSetHistoryGridView.OptionsClipboard.AllowCopy = DevExpress.Utils.DefaultBoolean.True;
            this.calcSetHistoryGridView.OptionsClipboard.CopyColumnHeaders = DevExpress.Utils.DefaultBoolean.False;
            this.calcSetHistoryGridView.OptionsCustomization.AllowFilter = false;
            this.calcSetHistoryGridView.OptionsSelection.MultiSelect = true;
            this.calcSetHistoryGridView.OptionsView.ShowGroupPanel = false;
            this.calcSetHistoryGridView.OptionsView.ShowIndicator = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 738);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(717, 25);
            this.layoutControlItem6.TextSize = new System.Drawing.Size(50, 20);
            // 
            // NameTextEdit
            // 
            this.NameTextEdit.Location = new System.Drawing.Point(12, 63);
            this.NameTextEdit.Name = "NameTextEdit";
            this.NameTextEdit.Size = new System.Drawing.Size(476, 20);
            this.NameTextEdit.StyleController = this.LayoutControl;
            this.NameTextEdit.TabIndex = 0;
            // 
            // LayoutControl
            // 
            this.LayoutControl.AllowCustomization = false;
            this.LayoutControl.Controls.Add(this.layersGridControl);
            this.LayoutControl.Controls.Add(this.historyGridControl);
            this.LayoutControl.Controls.Add(this.DescriptionMemoEdit);
            this.LayoutControl.Controls.Add(this.TitleLabelControl);
            this.LayoutControl.Controls.Add(this.NameTextEdit);
            this.LayoutControl.Controls.Add(this.calcSetLayersGridControl);
            this.LayoutControl.Controls.Add(this.calcSetHistoryGridControl);
            this.LayoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LayoutControl.Location = new System.Drawing.Point(0, 0);
            this.LayoutControl.Name = "LayoutControl";
            this.LayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(822, 0, 650, 1045);
            this.LayoutControl.Root = this.Root;
            this.LayoutControl.Size = new System.Drawing.Size(500, 503);
            this.LayoutControl.TabIndex = 8;
            this.LayoutControl.Text = "LayoutControl";
            // 
            // layersGridControl
            // 
            this.layersGridControl.Location = new System.Drawing.Point(12, 173);
            this.layersGridControl.MainView = this.layersGridView;
            this.layersGridControl.Name = "layersGridControl";
            this.layersGridControl.Size = new System.Drawing.Size(476, 103);
            this.layersGridControl.TabIndex = 16;
            this.layersGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.layersGridView});
            // 
            // layersGridView
            // 
            this.layersGridView.GridControl = this.layersGridControl;
            this.layersGridView.Name = "layersGridView";
            this.layersGridView.OptionsBehavior.Editable = false;
            this.layersGridView.OptionsCustomization.AllowFilter = false;
            this.layersGridView.OptionsCustomization.AllowSort = false;
            this.layersGridView.OptionsMenu.EnableColumnMenu = false;
            this.layersGridView.OptionsMenu.EnableFooterMenu = false;
            this.layersGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.layersGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.layersGridView.OptionsView.ShowGroupPanel = false;
            this.layersGridView.OptionsView.ShowIndicator = false;
            // 
            // historyGridControl
            // 
            this.historyGridControl.Location = new System.Drawing.Point(12, 296);
            this.historyGridControl.MainView = this.historyGridView;
            this.historyGridControl.MinimumSize = new System.Drawing.Size(0, 90);
            this.historyGridControl.Name = "historyGridControl";
            this.historyGridControl.Size = new System.Drawing.Size(476, 90);
            this.historyGridControl.TabIndex = 15;
            this.historyGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.historyGridView});
            // 
            // historyGridView
            // 
            this.historyGridView.GridControl = this.historyGridControl;
            this.historyGridView.Name = "historyGridView";
            this.historyGridView.OptionsBehavior.Editable = false;
            this.historyGridView.OptionsClipboard.AllowCopy = DevExpress.Utils.DefaultBoolean.True;
            this.historyGridView.OptionsClipboard.CopyCollapsedData = DevExpress.Utils.DefaultBoolean.True;
            this.historyGridView.OptionsClipboard.CopyColumnHeaders = DevExpress.Utils.DefaultBoolean.False;
            this.historyGridView.OptionsCustomization.AllowFilter = false;
            this.historyGridView.OptionsCustomization.AllowSort = false;
            this.historyGridView.OptionsMenu.EnableColumnMenu = false;
            this.historyGridView.OptionsMenu.EnableFooterMenu = false;
            this.historyGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.historyGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.historyGridView.OptionsSelection.MultiSelect = true;
            this.historyGridView.OptionsView.ShowGroupPanel = false;
            this.historyGridView.OptionsView.ShowIndicator = false;
            // 
            // DescriptionMemoEdit
            // 
            this.DescriptionMemoEdit.Location = new System.Drawing.Point(12, 103);
            this.DescriptionMemoEdit.MinimumSize = new System.Drawing.Size(54, 50);
            this.DescriptionMemoEdit.Name = "DescriptionMemoEdit";
            this.DescriptionMemoEdit.Size = new System.Drawing.Size(476, 50);
            this.DescriptionMemoEdit.StyleController = this.LayoutControl;
            this.DescriptionMemoEdit.TabIndex = 14;
            this.DescriptionMemoEdit.Validating += new System.ComponentModel.CancelEventHandler(this.DescriptionMemoEdit_Validating);
            // 
            // TitleLabelControl
            // 
            this.TitleLabelControl.Appearance.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TitleLabelControl.Appearance.ImageList = this.ImageList;
            this.TitleLabelControl.Appearance.Options.UseFont = true;
            this.TitleLabelControl.Appearance.Options.UseImageList = true;
            this.TitleLabelControl.ImageAlignToText = global::DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.TitleLabelControl.Location = new System.Drawing.Point(15, 15);
            this.TitleLabelControl.Name = "TitleLabelControl";
            this.TitleLabelControl.Size = new System.Drawing.Size(470, 25);
            this.TitleLabelControl.StyleController = this.LayoutControl;
            this.TitleLabelControl.TabIndex = 9;
            // 
            // ImageList
            // 
            this.ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList.ImageStream")));
            this.ImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.ImageList.Images.SetKeyName(0, "NotFound.ico");
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.NameLayoutControlItem,
            this.TitleLayoutControlGroup,
            this.DescriptionLayoutControlItem,
            this.GridLayoutControlItem,
            this.layoutControlItem1,
            this.layersLayout,
            this.historyLayout,
            this.calculateAndExportLayout});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(500, 503);
            this.Root.TextVisible = false;
            // 
            // NameLayoutControlItem
            // 
            this.NameLayoutControlItem.Control = this.NameTextEdit;
            this.NameLayoutControlItem.Location = new System.Drawing.Point(0, 35);
            this.NameLayoutControlItem.MaxSize = new System.Drawing.Size(0, 40);
            this.NameLayoutControlItem.MinSize = new System.Drawing.Size(54, 40);
            this.NameLayoutControlItem.Name = "NameLayoutControlItem";
            this.NameLayoutControlItem.Size = new System.Drawing.Size(480, 40);
            this.NameLayoutControlItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.NameLayoutControlItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.NameLayoutControlItem.TextSize = new System.Drawing.Size(143, 13);
            // 
            // TitleLayoutControlGroup
            // 
            this.TitleLayoutControlGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.TitleLayoutControlItem});
            this.TitleLayoutControlGroup.Location = new System.Drawing.Point(0, 0);
            this.TitleLayoutControlGroup.Name = "TitleLayoutControlGroup";
            this.TitleLayoutControlGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.TitleLayoutControlGroup.Size = new System.Drawing.Size(480, 35);
            this.TitleLayoutControlGroup.TextVisible = false;
            // 
            // TitleLayoutControlItem
            // 
            this.TitleLayoutControlItem.Control = this.TitleLabelControl;
            this.TitleLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.TitleLayoutControlItem.Name = "TitleLayoutControlItem";
            this.TitleLayoutControlItem.Size = new System.Drawing.Size(474, 29);
            this.TitleLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.TitleLayoutControlItem.TextVisible = false;
            // 
            // DescriptionLayoutControlItem
            // 
            this.DescriptionLayoutControlItem.Control = this.DescriptionMemoEdit;
            this.DescriptionLayoutControlItem.Location = new System.Drawing.Point(0, 75);
            this.DescriptionLayoutControlItem.Name = "DescriptionLayoutControlItem";
            this.DescriptionLayoutControlItem.Size = new System.Drawing.Size(480, 70);
            this.DescriptionLayoutControlItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.DescriptionLayoutControlItem.TextSize = new System.Drawing.Size(143, 13);
            // 
            // GridLayoutControlItem
            // 
            this.GridLayoutControlItem.Control = this.historyGridControl;
            this.GridLayoutControlItem.Location = new System.Drawing.Point(0, 268);
            this.GridLayoutControlItem.MinSize = new System.Drawing.Size(147, 110);
            this.GridLayoutControlItem.Name = "GridLayoutControlItem";
            this.GridLayoutControlItem.Size = new System.Drawing.Size(480, 110);
            this.GridLayoutControlItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.GridLayoutControlItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.GridLayoutControlItem.TextSize = new System.Drawing.Size(143, 13);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.layersGridControl;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 145);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(147, 110);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(480, 123);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.Text = "Layers :";
            this.layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(143, 13);
            // 
            // layersLayout
            // 
            this.layersLayout.CustomizationFormText = "LayoutControlGroup2";
            this.layersLayout.ExpandButtonVisible = true;
            this.layersLayout.Expanded = false;
            this.layersLayout.ExpandOnDoubleClick = true;
            this.layersLayout.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2});
            this.layersLayout.Location = new System.Drawing.Point(0, 423);
            this.layersLayout.Name = "layersLayout";
            this.layersLayout.Size = new System.Drawing.Size(480, 30);
            this.layersLayout.Text = "Layers:";
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.calcSetLayersGridControl;
            this.layoutControlItem2.CustomizationFormText = "LayoutControlItem2";
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(439, 104);
            this.layoutControlItem2.Text = "LayoutControlItem2";
            this.layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // historyLayout
            // 
            this.historyLayout.CustomizationFormText = "LayoutControlGroup2";
            this.historyLayout.ExpandButtonVisible = true;
            this.historyLayout.Expanded = false;
            this.historyLayout.ExpandOnDoubleClick = true;
            this.historyLayout.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem4});
            this.historyLayout.Location = new System.Drawing.Point(0, 453);
            this.historyLayout.Name = "historyLayout";
            this.historyLayout.Size = new System.Drawing.Size(480, 30);
            this.historyLayout.Text = "History:";
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.calcSetHistoryGridControl;
            this.layoutControlItem4.CustomizationFormText = "LayoutControlItem2";
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(439, 104);
            this.layoutControlItem4.Text = "LayoutControlItem2";
            this.layoutControlItem4.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // calculateAndExportLayout
            // 
            this.calculateAndExportLayout.CustomizationFormText = "LayoutControlGroup2";
            this.calculateAndExportLayout.ExpandButtonVisible = true;
            this.calculateAndExportLayout.ExpandOnDoubleClick = true;
            this.calculateAndExportLayout.Location = new System.Drawing.Point(0, 378);
            this.calculateAndExportLayout.Name = "calculateAndExportLayout";
            this.calculateAndExportLayout.Size = new System.Drawing.Size(480, 45);
            this.calculateAndExportLayout.Text = "Calculate and Export:";
            this.calculateAndExportLayout.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // StoragePropertiesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LayoutControl);
            this.Name = "StoragePropertiesControl";
            this.Size = new System.Drawing.Size(500, 503);
            ((System.ComponentModel.ISupportInitialize)(this.winExplorerView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcSetLayersGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcSetLayersGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.winExplorerView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcSetHistoryGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcSetHistoryGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NameTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutControl)).EndInit();
            this.LayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layersGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layersGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.historyGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.historyGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DescriptionMemoEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NameLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TitleLayoutControlGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TitleLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DescriptionLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layersLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.historyLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calculateAndExportLayout)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
