namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
	partial class GenericCalculator
	{
		private DevExpress.XtraVerticalGrid.PropertyGridControl propertyGridControl1;
		private DevExpress.XtraEditors.PanelControl panelLeft;
		private DevExpress.XtraEditors.PanelControl panelRight;
		private DevExpress.XtraEditors.SplitterControl splitterControl1;
		private DevExpress.XtraEditors.PanelControl panelLeftTopHeader;
		private System.Windows.Forms.ImageList imageList1;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private System.Windows.Forms.ImageList imageList16x16;
		private DevExpress.XtraEditors.SimpleButton simpleButton2;
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		private DevExpress.XtraTreeList.TreeList treeList1;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnName;
		private DevExpress.XtraLayout.LayoutControl layoutControl1;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraLayout.TabbedControlGroup tabbedControlGroup1;
		private DevExpress.XtraLayout.LayoutControlGroup layoutTab1;
		private DevExpress.XtraLayout.LayoutControlGroup layoutTab2;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private DevExpress.Utils.ToolTipController toolTipController1;
		private System.ComponentModel.IContainer components;
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GenericCalculator));
			this.treeList1 = new DevExpress.XtraTreeList.TreeList();
			this.treeListColumnName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.imageList16x16 = new System.Windows.Forms.ImageList(this.components);
			this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
			this.panelLeftTopHeader = new DevExpress.XtraEditors.PanelControl();
			this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.panelLeft = new DevExpress.XtraEditors.PanelControl();
			this.panelRight = new DevExpress.XtraEditors.PanelControl();
			this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.tabbedControlGroup1 = new DevExpress.XtraLayout.TabbedControlGroup();
			this.layoutTab1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutTab2 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.splitterControl1 = new DevExpress.XtraEditors.SplitterControl();
			((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelLeftTopHeader)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelLeft)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelRight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutTab1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutTab2)).BeginInit();
			this.SuspendLayout();
			// 
			// treeList1
			// 
			this.treeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumnName});
			this.treeList1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeList1.HorzScrollVisibility = DevExpress.XtraTreeList.ScrollVisibility.Never;
			this.treeList1.Location = new System.Drawing.Point(2, 35);
			this.treeList1.Name = "treeList1";
			this.treeList1.OptionsBehavior.AutoChangeParent = false;
			this.treeList1.OptionsBehavior.AutoSelectAllInEditor = false;
			this.treeList1.OptionsBehavior.Editable = false;
			this.treeList1.OptionsBehavior.EditorShowMode = DevExpress.XtraTreeList.TreeListEditorShowMode.MouseDownFocused;
			this.treeList1.OptionsBehavior.SmartMouseHover = false;
			this.treeList1.OptionsSelection.KeepSelectedOnClick = false;
			this.treeList1.OptionsView.ShowColumns = false;
			this.treeList1.OptionsView.ShowHorzLines = false;
			this.treeList1.OptionsView.ShowIndicator = false;
			this.treeList1.OptionsView.ShowVertLines = false;
			this.treeList1.SelectImageList = this.imageList16x16;
			this.treeList1.Size = new System.Drawing.Size(295, 374);
			this.treeList1.TabIndex = 2;
			this.treeList1.ToolTipController = this.toolTipController1;
			this.treeList1.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.TreeList1_FocusedNodeChanged);
			this.treeList1.SelectionChanged += new System.EventHandler(this.TreeList1_SelectionChanged);
			this.treeList1.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.TreeList1_CustomDrawNodeCell);
			this.treeList1.PopupMenuShowing += new DevExpress.XtraTreeList.PopupMenuShowingEventHandler(this.TreeList1_PopupMenuShowing);
			this.treeList1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TreeList1_KeyDown);
			// 
			// treeListColumnName
			// 
			this.treeListColumnName.Caption = "Sections";
			this.treeListColumnName.FieldName = "name";
			this.treeListColumnName.Name = "treeListColumnName";
			this.treeListColumnName.Tag = "name";
			this.treeListColumnName.Visible = true;
			this.treeListColumnName.VisibleIndex = 0;
			// 
			// imageList16x16
			// 
			this.imageList16x16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList16x16.ImageStream")));
			this.imageList16x16.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList16x16.Images.SetKeyName(0, "NotFound.ico");
			this.imageList16x16.Images.SetKeyName(1, "NotFound.ico");
			this.imageList16x16.Images.SetKeyName(2, "NotFound.ico");
			this.imageList16x16.Images.SetKeyName(3, "NotFound.ico");
			this.imageList16x16.Images.SetKeyName(4, "NotFound.ico");
			this.imageList16x16.Images.SetKeyName(5, "NotFound.ico");
			this.imageList16x16.Images.SetKeyName(6, "NotFound.ico");
			this.imageList16x16.Images.SetKeyName(7, "NotFound.ico");
			this.imageList16x16.Images.SetKeyName(8, "NotFound.ico");
			this.imageList16x16.Images.SetKeyName(9, "NotFound.ico");
			// 
			// toolTipController1
			// 
			this.toolTipController1.AutoPopDelay = 30000;
			this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.ToolTipController1_GetActiveObjectInfo);
			// 
			// panelLeftTopHeader
			// 
			this.panelLeftTopHeader.Controls.Add(this.simpleButton2);
			this.panelLeftTopHeader.Controls.Add(this.simpleButton1);
			this.panelLeftTopHeader.Controls.Add(this.labelControl1);
			this.panelLeftTopHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelLeftTopHeader.Location = new System.Drawing.Point(2, 2);
			this.panelLeftTopHeader.Name = "panelLeftTopHeader";
			this.panelLeftTopHeader.Size = new System.Drawing.Size(295, 33);
			this.panelLeftTopHeader.TabIndex = 1;
			// 
			// simpleButton2
			// 
			this.simpleButton2.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.simpleButton2.Appearance.Options.UseBackColor = true;
			this.simpleButton2.Appearance.Options.UseImage = true;
			this.simpleButton2.ImageOptions.ImageIndex = 6;
			this.simpleButton2.ImageOptions.ImageList = this.imageList16x16;
			this.simpleButton2.Location = new System.Drawing.Point(148, 5);
			this.simpleButton2.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
			this.simpleButton2.LookAndFeel.UseDefaultLookAndFeel = false;
			this.simpleButton2.Name = "simpleButton2";
			this.simpleButton2.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
			this.simpleButton2.Size = new System.Drawing.Size(24, 24);
			this.simpleButton2.TabIndex = 4;
			this.simpleButton2.Click += new System.EventHandler(this.BrowseCalculation_ItemClick);
			// 
			// simpleButton1
			// 
			this.simpleButton1.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.simpleButton1.Appearance.Options.UseBackColor = true;
			this.simpleButton1.Appearance.Options.UseImage = true;
			this.simpleButton1.AutoSize = true;
			this.simpleButton1.Enabled = false;
			this.simpleButton1.ImageOptions.ImageIndex = 3;
			this.simpleButton1.ImageOptions.ImageList = this.imageList16x16;
			this.simpleButton1.Location = new System.Drawing.Point(7, 6);
			this.simpleButton1.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
			this.simpleButton1.LookAndFeel.UseDefaultLookAndFeel = false;
			this.simpleButton1.Name = "simpleButton1";
			this.simpleButton1.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
			this.simpleButton1.Size = new System.Drawing.Size(24, 22);
			this.simpleButton1.TabIndex = 3;
			this.simpleButton1.TabStop = false;
			// 
			// labelControl1
			// 
			this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.labelControl1.Appearance.Options.UseFont = true;
			this.labelControl1.Location = new System.Drawing.Point(32, 9);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(103, 13);
			this.labelControl1.TabIndex = 2;
			this.labelControl1.Text = "Generic Calculator";
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "CalculatorGeneric_Ok.ico");
			// 
			// panelLeft
			// 
			this.panelLeft.Controls.Add(this.treeList1);
			this.panelLeft.Controls.Add(this.panelLeftTopHeader);
			this.panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelLeft.Location = new System.Drawing.Point(0, 0);
			this.panelLeft.MinimumSize = new System.Drawing.Size(60, 60);
			this.panelLeft.Name = "panelLeft";
			this.panelLeft.Size = new System.Drawing.Size(299, 411);
			this.panelLeft.TabIndex = 0;
			// 
			// panelRight
			// 
			this.panelRight.Controls.Add(this.layoutControl1);
			this.panelRight.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelRight.Location = new System.Drawing.Point(299, 0);
			this.panelRight.MinimumSize = new System.Drawing.Size(60, 60);
			this.panelRight.Name = "panelRight";
			this.panelRight.Size = new System.Drawing.Size(510, 411);
			this.panelRight.TabIndex = 1;
			// 
			// layoutControl1
			// 
			this.layoutControl1.AllowCustomization = false;
			this.layoutControl1.Controls.Add(this.panelControl1);
			this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutControl1.Location = new System.Drawing.Point(2, 2);
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1154, 100, 650, 400);
			this.layoutControl1.Root = this.layoutControlGroup1;
			this.layoutControl1.Size = new System.Drawing.Size(506, 407);
			this.layoutControl1.TabIndex = 0;
			this.layoutControl1.Text = "layoutControl1";
			// 
			// panelControl1
			// 
			this.panelControl1.Location = new System.Drawing.Point(24, 24);
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(458, 359);
			this.panelControl1.TabIndex = 4;
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.tabbedControlGroup1});
			this.layoutControlGroup1.Name = "Root";
			this.layoutControlGroup1.Size = new System.Drawing.Size(506, 407);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// tabbedControlGroup1
			// 
			this.tabbedControlGroup1.CustomizationFormText = "tabbedControlGroup1";
			this.tabbedControlGroup1.HeaderAutoFill = DevExpress.Utils.DefaultBoolean.False;
			this.tabbedControlGroup1.Location = new System.Drawing.Point(0, 0);
			this.tabbedControlGroup1.Name = "tabbedControlGroup1";
			this.tabbedControlGroup1.SelectedTabPage = this.layoutTab1;
			this.tabbedControlGroup1.SelectedTabPageIndex = 0;
			this.tabbedControlGroup1.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
			this.tabbedControlGroup1.Size = new System.Drawing.Size(486, 387);
			this.tabbedControlGroup1.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutTab1,
            this.layoutTab2});
			// 
			// layoutTab1
			// 
			this.layoutTab1.CustomizationFormText = "Tab1";
			this.layoutTab1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
			this.layoutTab1.Location = new System.Drawing.Point(0, 0);
			this.layoutTab1.Name = "layoutTab1";
			this.layoutTab1.Size = new System.Drawing.Size(462, 363);
			this.layoutTab1.Text = "Properties";
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.panelControl1;
			this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Size = new System.Drawing.Size(462, 363);
			this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem1.TextVisible = false;
			// 
			// layoutTab2
			// 
			this.layoutTab2.CustomizationFormText = "Tab2";
			this.layoutTab2.Location = new System.Drawing.Point(0, 0);
			this.layoutTab2.Name = "layoutTab2";
			this.layoutTab2.Size = new System.Drawing.Size(462, 363);
			this.layoutTab2.Text = "Dependencies";
			this.layoutTab2.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			// 
			// splitterControl1
			// 
			this.splitterControl1.Location = new System.Drawing.Point(299, 0);
			this.splitterControl1.MinSize = 125;
			this.splitterControl1.Name = "splitterControl1";
			this.splitterControl1.Size = new System.Drawing.Size(5, 411);
			this.splitterControl1.TabIndex = 0;
			this.splitterControl1.TabStop = false;
			// 
			// GenericCalculator
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitterControl1);
			this.Controls.Add(this.panelRight);
			this.Controls.Add(this.panelLeft);
			this.Name = "GenericCalculator";
			this.Size = new System.Drawing.Size(809, 411);
			this.Tag = "Generic Calculator";
			this.Load += new System.EventHandler(this.GenericCalculator_Load);
			((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelLeftTopHeader)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelLeft)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelRight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutTab1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutTab2)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
