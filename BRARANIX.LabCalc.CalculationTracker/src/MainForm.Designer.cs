namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            DevExpress.XtraEditors.TileItemElement tileItemElement1 = new DevExpress.XtraEditors.TileItemElement();
            DevExpress.XtraEditors.TileItemElement tileItemElement2 = new DevExpress.XtraEditors.TileItemElement();
            DevExpress.XtraEditors.TileItemElement tileItemElement3 = new DevExpress.XtraEditors.TileItemElement();
            DevExpress.XtraEditors.TileItemElement tileItemElement4 = new DevExpress.XtraEditors.TileItemElement();
            this.defaultIcons = new System.Windows.Forms.ImageList(this.components);
            this.panelBottomControl = new DevExpress.XtraEditors.PanelControl();
            this.panelButtonsOnCenter = new DevExpress.XtraEditors.PanelControl();
            this.ButtonExit = new DevExpress.XtraEditors.SimpleButton();
            this.generalIcons = new System.Windows.Forms.ImageList(this.components);
            this.ButtonAbout = new DevExpress.XtraEditors.SimpleButton();
            this.ButtonHelp = new DevExpress.XtraEditors.SimpleButton();
            this.ButtonOpen = new DevExpress.XtraEditors.SimpleButton();
            this.ButtonHome = new DevExpress.XtraEditors.SimpleButton();
            this.panelMainControl = new DevExpress.XtraEditors.PanelControl();
            this.tileBarDropDownContainer = new DevExpress.XtraBars.Navigation.TileBarDropDownContainer();
            this.tileBarDropDown = new DevExpress.XtraBars.Navigation.TileBar();
            this.tileDropDownBarGroup = new DevExpress.XtraBars.Navigation.TileBarGroup();
            this.tileProperties = new DevExpress.XtraBars.Navigation.TileBarItem();
            this.applicationIcons = new System.Windows.Forms.ImageList(this.components);
            this.tileBarItem8 = new DevExpress.XtraBars.Navigation.TileBarItem();
            this.tileBarItem7 = new DevExpress.XtraBars.Navigation.TileBarItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.panelUpControl = new DevExpress.XtraEditors.PanelControl();
            this.layoutNavigationPanel = new DevExpress.XtraLayout.LayoutControl();
            this.tileNavBar = new DevExpress.XtraBars.Navigation.TileBar();
            this.tileBarGroup2 = new DevExpress.XtraBars.Navigation.TileBarGroup();
            this.tileFileContent = new DevExpress.XtraBars.Navigation.TileBarItem();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.tileDropDownContainer = new DevExpress.XtraBars.Navigation.TileBar();
            this.tileBar2 = new DevExpress.XtraBars.Navigation.TileBar();
            ((System.ComponentModel.ISupportInitialize)(this.panelBottomControl)).BeginInit();
            this.panelBottomControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtonsOnCenter)).BeginInit();
            this.panelButtonsOnCenter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelMainControl)).BeginInit();
            this.panelMainControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tileBarDropDownContainer)).BeginInit();
            this.tileBarDropDownContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelUpControl)).BeginInit();
            this.panelUpControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNavigationPanel)).BeginInit();
            this.layoutNavigationPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            this.SuspendLayout();
            // 
            // defaultIcons
            // 
            this.defaultIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("defaultIcons.ImageStream")));
            this.defaultIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.defaultIcons.Images.SetKeyName(0, "NotFound.ico");
            // 
            // panelBottomControl
            // 
            this.panelBottomControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelBottomControl.Controls.Add(this.panelButtonsOnCenter);
            this.panelBottomControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottomControl.Location = new System.Drawing.Point(0, 534);
            this.panelBottomControl.Margin = new System.Windows.Forms.Padding(0);
            this.panelBottomControl.Name = "panelBottomControl";
            this.panelBottomControl.Size = new System.Drawing.Size(830, 58);
            this.panelBottomControl.TabIndex = 1;
            // 
            // panelButtonsOnCenter
            // 
            this.panelButtonsOnCenter.AutoSize = true;
            this.panelButtonsOnCenter.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelButtonsOnCenter.Controls.Add(this.ButtonExit);
            this.panelButtonsOnCenter.Controls.Add(this.ButtonAbout);
            this.panelButtonsOnCenter.Controls.Add(this.ButtonHelp);
            this.panelButtonsOnCenter.Controls.Add(this.ButtonOpen);
            this.panelButtonsOnCenter.Controls.Add(this.ButtonHome);
            this.panelButtonsOnCenter.Location = new System.Drawing.Point(239, 3);
            this.panelButtonsOnCenter.Margin = new System.Windows.Forms.Padding(0);
            this.panelButtonsOnCenter.Name = "panelButtonsOnCenter";
            this.panelButtonsOnCenter.Size = new System.Drawing.Size(365, 55);
            this.panelButtonsOnCenter.TabIndex = 1;
            // 
            // ButtonExit
            // 
            this.ButtonExit.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.ButtonExit.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonExit.Appearance.ForeColor = System.Drawing.Color.White;
            this.ButtonExit.Appearance.Options.UseBackColor = true;
            this.ButtonExit.Appearance.Options.UseFont = true;
            this.ButtonExit.Appearance.Options.UseForeColor = true;
            this.ButtonExit.AutoSize = true;
            this.ButtonExit.Dock = System.Windows.Forms.DockStyle.Left;
            this.ButtonExit.ImageOptions.ImageIndex = 4;
            this.ButtonExit.ImageOptions.ImageList = this.generalIcons;
            this.ButtonExit.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.ButtonExit.Location = new System.Drawing.Point(297, 0);
            this.ButtonExit.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.ButtonExit.LookAndFeel.UseDefaultLookAndFeel = false;
            this.ButtonExit.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonExit.Name = "ButtonExit";
            this.ButtonExit.Size = new System.Drawing.Size(65, 55);
            this.ButtonExit.TabIndex = 15;
            this.ButtonExit.Text = "Exit";
            this.ButtonExit.Click += new System.EventHandler(this.ButtonExit_Click);
            // 
            // generalIcons
            // 
            this.generalIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("generalIcons.ImageStream")));
            this.generalIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.generalIcons.Images.SetKeyName(0, "NotFound.ico");
            this.generalIcons.Images.SetKeyName(1, "NotFound.ico");
            this.generalIcons.Images.SetKeyName(2, "NotFound.ico");
            this.generalIcons.Images.SetKeyName(3, "NotFound.ico");
            this.generalIcons.Images.SetKeyName(4, "NotFound.ico");
            this.generalIcons.Images.SetKeyName(5, "NotFound.ico");
            this.generalIcons.Images.SetKeyName(6, "NotFound.ico");
            this.generalIcons.Images.SetKeyName(7, "NotFound.ico");
            this.generalIcons.Images.SetKeyName(8, "NotFound.ico");
            this.generalIcons.Images.SetKeyName(9, "NotFound.ico");
            this.generalIcons.Images.SetKeyName(10, "NotFound.ico");
            this.generalIcons.Images.SetKeyName(11, "");
            this.generalIcons.Images.SetKeyName(12, "");
            // 
            // ButtonAbout
            // 
            this.ButtonAbout.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.ButtonAbout.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonAbout.Appearance.ForeColor = System.Drawing.Color.White;
            this.ButtonAbout.Appearance.Options.UseBackColor = true;
            this.ButtonAbout.Appearance.Options.UseFont = true;
            this.ButtonAbout.Appearance.Options.UseForeColor = true;
            this.ButtonAbout.AutoSize = true;
            this.ButtonAbout.Dock = System.Windows.Forms.DockStyle.Left;
            this.ButtonAbout.ImageOptions.ImageIndex = 3;
            this.ButtonAbout.ImageOptions.ImageList = this.generalIcons;
            this.ButtonAbout.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.ButtonAbout.Location = new System.Drawing.Point(219, 0);
            this.ButtonAbout.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.ButtonAbout.LookAndFeel.UseDefaultLookAndFeel = false;
            this.ButtonAbout.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonAbout.Name = "ButtonAbout";
            this.ButtonAbout.Size = new System.Drawing.Size(78, 55);
            this.ButtonAbout.TabIndex = 15;
            this.ButtonAbout.Text = "About";
            this.ButtonAbout.Click += new System.EventHandler(this.ButtonOpenHelpFolder);
            // 
            // ButtonHelp
            // 
            this.ButtonHelp.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.ButtonHelp.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.ButtonHelp.Appearance.ForeColor = System.Drawing.Color.White;
            this.ButtonHelp.Appearance.Options.UseBackColor = true;
            this.ButtonHelp.Appearance.Options.UseFont = true;
            this.ButtonHelp.Appearance.Options.UseForeColor = true;
            this.ButtonHelp.AutoSize = true;
            this.ButtonHelp.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.ButtonHelp.Dock = System.Windows.Forms.DockStyle.Left;
            this.ButtonHelp.ImageOptions.Image = global::BRARANIX.LabCalc.Tracker.UI.Properties.Resources.NotFound;
            this.ButtonHelp.ImageOptions.ImageIndex = 10;
            this.ButtonHelp.ImageOptions.ImageList = this.generalIcons;
            this.ButtonHelp.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopLeft;
            this.ButtonHelp.Location = new System.Drawing.Point(150, 0);
            this.ButtonHelp.Name = "ButtonHelp";
            this.ButtonHelp.Size = new System.Drawing.Size(69, 55);
            this.ButtonHelp.TabIndex = 14;
            this.ButtonHelp.Text = "Help";
            this.ButtonHelp.Click += new System.EventHandler(this.ButtonHelp_Click);
            // 
            // ButtonOpen
            // 
            this.ButtonOpen.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.ButtonOpen.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonOpen.Appearance.ForeColor = System.Drawing.Color.White;
            this.ButtonOpen.Appearance.Options.UseBackColor = true;
            this.ButtonOpen.Appearance.Options.UseFont = true;
            this.ButtonOpen.Appearance.Options.UseForeColor = true;
            this.ButtonOpen.AutoSize = true;
            this.ButtonOpen.Dock = System.Windows.Forms.DockStyle.Left;
            this.ButtonOpen.ImageOptions.ImageIndex = 2;
            this.ButtonOpen.ImageOptions.ImageList = this.generalIcons;
            this.ButtonOpen.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.ButtonOpen.Location = new System.Drawing.Point(77, 0);
            this.ButtonOpen.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.ButtonOpen.LookAndFeel.UseDefaultLookAndFeel = false;
            this.ButtonOpen.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonOpen.Name = "ButtonOpen";
            this.ButtonOpen.Size = new System.Drawing.Size(73, 55);
            this.ButtonOpen.TabIndex = 13;
            this.ButtonOpen.Tag = "Main Window";
            this.ButtonOpen.Text = "Open";
            this.ButtonOpen.Click += new System.EventHandler(this.OpenFileDialogPressed);
            // 
            // ButtonHome
            // 
            this.ButtonHome.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.ButtonHome.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonHome.Appearance.ForeColor = System.Drawing.Color.White;
            this.ButtonHome.Appearance.Options.UseBackColor = true;
            this.ButtonHome.Appearance.Options.UseFont = true;
            this.ButtonHome.Appearance.Options.UseForeColor = true;
            this.ButtonHome.AutoSize = true;
            this.ButtonHome.Dock = System.Windows.Forms.DockStyle.Left;
            this.ButtonHome.ImageOptions.ImageIndex = 1;
            this.ButtonHome.ImageOptions.ImageList = this.generalIcons;
            this.ButtonHome.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.ButtonHome.Location = new System.Drawing.Point(0, 0);
            this.ButtonHome.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.ButtonHome.LookAndFeel.UseDefaultLookAndFeel = false;
            this.ButtonHome.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonHome.Name = "ButtonHome";
            this.ButtonHome.Size = new System.Drawing.Size(77, 55);
            this.ButtonHome.TabIndex = 12;
            this.ButtonHome.Text = "Home";
            this.ButtonHome.Click += new System.EventHandler(this.ButtonHome_Click);
            // 
            // panelMainControl
            // 
            this.panelMainControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelMainControl.Controls.Add(this.tileBarDropDownContainer);
            this.panelMainControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMainControl.Location = new System.Drawing.Point(0, 114);
            this.panelMainControl.Name = "panelMainControl";
            this.panelMainControl.Size = new System.Drawing.Size(830, 420);
            this.panelMainControl.TabIndex = 2;
            // 
            // tileBarDropDownContainer
            // 
            this.tileBarDropDownContainer.AutoSize = true;
            this.tileBarDropDownContainer.Controls.Add(this.tileBarDropDown);
            this.tileBarDropDownContainer.Location = new System.Drawing.Point(29, 80);
            this.tileBarDropDownContainer.Margin = new System.Windows.Forms.Padding(0);
            this.tileBarDropDownContainer.Name = "tileBarDropDownContainer";
            this.tileBarDropDownContainer.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tileBarDropDownContainer.Size = new System.Drawing.Size(771, 90);
            this.tileBarDropDownContainer.TabIndex = 1;
            // 
            // tileBarDropDown
            // 
            this.tileBarDropDown.AllowDrag = false;
            this.tileBarDropDown.BackColor = System.Drawing.Color.FromArgb(235, 236, 239);
            this.tileBarDropDown.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tileBarDropDown.DropDownOptions.BeakColor = System.Drawing.Color.FromArgb(235, 236, 240);
            this.tileBarDropDown.Groups.Add(this.tileDropDownBarGroup);
            this.tileBarDropDown.Images = this.applicationIcons;
            this.tileBarDropDown.ItemPadding = new System.Windows.Forms.Padding(0);
            this.tileBarDropDown.Location = new System.Drawing.Point(0, 0);
            this.tileBarDropDown.Margin = new System.Windows.Forms.Padding(0);
            this.tileBarDropDown.MaxId = 8;
            this.tileBarDropDown.Name = "tileBarDropDown";
            this.tileBarDropDown.Padding = new System.Windows.Forms.Padding(18, 0, 0, 0);
            this.tileBarDropDown.ScrollMode = DevExpress.XtraEditors.TileControlScrollMode.ScrollButtons;
            this.tileBarDropDown.Size = new System.Drawing.Size(771, 90);
            this.tileBarDropDown.TabIndex = 16;
            this.tileBarDropDown.Text = "tileBar1";
            this.tileBarDropDown.WideTileWidth = 130;
            // 
            // tileDropDownBarGroup
            // 
            this.tileDropDownBarGroup.Items.Add(this.tileProperties);
            this.tileDropDownBarGroup.Name = "tileDropDownBarGroup";
            // 
            // tileProperties
            // 
            this.tileProperties.AppearanceItem.Normal.Font = new System.Drawing.Font("Tahoma", 10F);
            this.tileProperties.AppearanceItem.Normal.Options.UseFont = true;
            this.tileProperties.BorderVisibility = DevExpress.XtraEditors.TileItemBorderVisibility.Always;
            this.tileProperties.DropDownOptions.BeakColor = System.Drawing.Color.Empty;
            tileItemElement1.ImageOptions.ImageAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;
            tileItemElement1.ImageOptions.ImageIndex = 6;
            tileItemElement1.Text = "Properties";
            this.tileProperties.Elements.Add(tileItemElement1);
            this.tileProperties.Id = 7;
            this.tileProperties.ItemSize = DevExpress.XtraBars.Navigation.TileBarItemSize.Wide;
            this.tileProperties.Name = "tileProperties";
            this.tileProperties.Padding = new System.Windows.Forms.Padding(8, 6, 6, 6);
            this.tileProperties.ItemClick += new DevExpress.XtraEditors.TileItemClickEventHandler(this.TileProperties_ItemClick);
            // 
            // applicationIcons
            // 
            this.applicationIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("applicationIcons.ImageStream")));
            this.applicationIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.applicationIcons.Images.SetKeyName(0, "NotFound.ico");
            this.applicationIcons.Images.SetKeyName(1, "NotFound.ico");
            this.applicationIcons.Images.SetKeyName(2, "NotFound.ico");
            this.applicationIcons.Images.SetKeyName(3, "NotFound.ico");
            this.applicationIcons.Images.SetKeyName(4, "NotFound.ico");
            this.applicationIcons.Images.SetKeyName(5, "NotFound.ico");
            this.applicationIcons.Images.SetKeyName(6, "NotFound.ico");
            this.applicationIcons.Images.SetKeyName(7, "NotFound.ico");
            this.applicationIcons.Images.SetKeyName(8, "NotFound.ico");
            this.applicationIcons.Images.SetKeyName(9, "NotFound.ico");
            this.applicationIcons.Images.SetKeyName(10, "NotFound.ico");
            // 
            // tileBarItem8
            // 
            this.tileBarItem8.AppearanceItem.Normal.BackColor = System.Drawing.Color.White;
            this.tileBarItem8.AppearanceItem.Normal.Options.UseBackColor = true;
            this.tileBarItem8.DropDownOptions.BeakColor = System.Drawing.Color.Empty;
            tileItemElement2.Appearance.Normal.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            tileItemElement2.Appearance.Normal.ForeColor = System.Drawing.Color.FromArgb(2, 107, 172);
            tileItemElement2.Appearance.Normal.Options.UseFont = true;
            tileItemElement2.Appearance.Normal.Options.UseForeColor = true;
            tileItemElement2.Text = "Dat Importer";
            this.tileBarItem8.Elements.Add(tileItemElement2);
            this.tileBarItem8.Id = 1;
            this.tileBarItem8.ItemSize = DevExpress.XtraBars.Navigation.TileBarItemSize.Wide;
            this.tileBarItem8.Name = "tileBarItem8";
            this.tileBarItem8.Padding = new System.Windows.Forms.Padding(8, 6, 6, 6);
            // 
            // tileBarItem7
            // 
            this.tileBarItem7.AppearanceItem.Normal.BackColor = System.Drawing.Color.White;
            this.tileBarItem7.AppearanceItem.Normal.Options.UseBackColor = true;
            this.tileBarItem7.DropDownOptions.BeakColor = System.Drawing.Color.Empty;
            tileItemElement3.Appearance.Normal.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            tileItemElement3.Appearance.Normal.ForeColor = System.Drawing.Color.FromArgb(2, 107, 172);
            tileItemElement3.Appearance.Normal.Options.UseFont = true;
            tileItemElement3.Appearance.Normal.Options.UseForeColor = true;
            tileItemElement3.Text = "Dat Importer";
            this.tileBarItem7.Elements.Add(tileItemElement3);
            this.tileBarItem7.Id = 1;
            this.tileBarItem7.ItemSize = DevExpress.XtraBars.Navigation.TileBarItemSize.Wide;
            this.tileBarItem7.Name = "tileBarItem7";
            this.tileBarItem7.Padding = new System.Windows.Forms.Padding(8, 6, 6, 6);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(830, 73);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(50, 20);
            // 
            // panelUpControl
            // 
            this.panelUpControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelUpControl.Controls.Add(this.layoutNavigationPanel);
            this.panelUpControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelUpControl.Location = new System.Drawing.Point(0, 0);
            this.panelUpControl.Margin = new System.Windows.Forms.Padding(0);
            this.panelUpControl.MinimumSize = new System.Drawing.Size(0, 32);
            this.panelUpControl.Name = "panelUpControl";
            this.panelUpControl.Size = new System.Drawing.Size(830, 114);
            this.panelUpControl.TabIndex = 0;
            // 
            // layoutNavigationPanel
            // 
            this.layoutNavigationPanel.AllowCustomization = false;
            this.layoutNavigationPanel.Controls.Add(this.tileNavBar);
            this.layoutNavigationPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.layoutNavigationPanel.Location = new System.Drawing.Point(0, 0);
            this.layoutNavigationPanel.Name = "layoutNavigationPanel";
            this.layoutNavigationPanel.Root = this.layoutControlGroup1;
            this.layoutNavigationPanel.Size = new System.Drawing.Size(830, 91);
            this.layoutNavigationPanel.TabIndex = 0;
            this.layoutNavigationPanel.Text = "layoutControl1";
            // 
            // tileNavBar
            // 
            this.tileNavBar.AllowDrag = false;
            this.tileNavBar.DropDownOptions.BeakColor = System.Drawing.Color.Empty;
            this.tileNavBar.Groups.Add(this.tileBarGroup2);
            this.tileNavBar.GroupTextToItemsIndent = 0;
            this.tileNavBar.Images = this.generalIcons;
            this.tileNavBar.ItemPadding = new System.Windows.Forms.Padding(0);
            this.tileNavBar.Location = new System.Drawing.Point(2, 2);
            this.tileNavBar.Margin = new System.Windows.Forms.Padding(0);
            this.tileNavBar.MaxId = 5;
            this.tileNavBar.Name = "tileNavBar";
            this.tileNavBar.Padding = new System.Windows.Forms.Padding(18, 0, 0, 0);
            this.tileNavBar.ScrollMode = DevExpress.XtraEditors.TileControlScrollMode.ScrollButtons;
            this.tileNavBar.Size = new System.Drawing.Size(826, 87);
            this.tileNavBar.TabIndex = 4;
            this.tileNavBar.Text = "tileBar";
            this.tileNavBar.VerticalContentAlignment = DevExpress.Utils.VertAlignment.Center;
            this.tileNavBar.WideTileWidth = 130;
            this.tileNavBar.Click += new System.EventHandler(this.TileNavBar_Click);
            // 
            // tileBarGroup2
            // 
            this.tileBarGroup2.Items.Add(this.tileFileContent);
            this.tileBarGroup2.Name = "tileBarGroup2";
            // 
            // tileFileContent
            // 
            this.tileFileContent.AppearanceItem.Normal.Font = new System.Drawing.Font("Tahoma", 10F);
            this.tileFileContent.AppearanceItem.Normal.Options.UseFont = true;
            this.tileFileContent.AppearanceItem.Selected.BorderColor = System.Drawing.Color.Black;
            this.tileFileContent.AppearanceItem.Selected.Options.UseBorderColor = true;
            this.tileFileContent.DropDownControl = this.tileBarDropDownContainer;
            this.tileFileContent.DropDownOptions.BeakColor = System.Drawing.Color.FromArgb(235, 236, 240);
            this.tileFileContent.DropDownOptions.CloseOnOuterClick = DevExpress.Utils.DefaultBoolean.True;
            tileItemElement4.ImageOptions.ImageAlignment = DevExpress.XtraEditors.TileItemContentAlignment.TopLeft;
            tileItemElement4.ImageOptions.ImageIndex = 5;
            tileItemElement4.ImageOptions.ImageToTextIndent = 7;
            tileItemElement4.Text = "File Content";
            this.tileFileContent.Elements.Add(tileItemElement4);
            this.tileFileContent.Id = 3;
            this.tileFileContent.ItemSize = DevExpress.XtraBars.Navigation.TileBarItemSize.Wide;
            this.tileFileContent.Name = "tileFileContent";
            this.tileFileContent.Padding = new System.Windows.Forms.Padding(8, 6, 6, 6);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(830, 91);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.tileNavBar;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(830, 91);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // tileDropDownContainer
            // 
            this.tileDropDownContainer.AllowDrag = false;
            this.tileDropDownContainer.BackColor = System.Drawing.Color.FromArgb(235, 236, 240);
            this.tileDropDownContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tileDropDownContainer.DropDownOptions.BeakColor = System.Drawing.Color.Empty;
            this.tileDropDownContainer.Location = new System.Drawing.Point(0, 0);
            this.tileDropDownContainer.Name = "tileDropDownContainer";
            this.tileDropDownContainer.ScrollMode = DevExpress.XtraEditors.TileControlScrollMode.ScrollButtons;
            this.tileDropDownContainer.Size = new System.Drawing.Size(240, 150);
            this.tileDropDownContainer.TabIndex = 0;
            // 
            // tileBar2
            // 
            this.tileBar2.AllowDrag = false;
            this.tileBar2.BackColor = System.Drawing.Color.FromArgb(235, 236, 240);
            this.tileBar2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tileBar2.DropDownOptions.BeakColor = System.Drawing.Color.Empty;
            this.tileBar2.Location = new System.Drawing.Point(0, 0);
            this.tileBar2.Name = "tileBar2";
            this.tileBar2.ScrollMode = DevExpress.XtraEditors.TileControlScrollMode.ScrollButtons;
            this.tileBar2.Size = new System.Drawing.Size(240, 150);
            this.tileBar2.TabIndex = 0;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(830, 592);
            this.Controls.Add(this.panelMainControl);
            this.Controls.Add(this.panelBottomControl);
            this.Controls.Add(this.panelUpControl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.Tag = "Main Window";
            this.Text = " ";
            this.Activated += new System.EventHandler(this.MainForm_Activated);
            this.Deactivate += new System.EventHandler(this.MainForm_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.panelBottomControl)).EndInit();
            this.panelBottomControl.ResumeLayout(false);
            this.panelBottomControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtonsOnCenter)).EndInit();
            this.panelButtonsOnCenter.ResumeLayout(false);
            this.panelButtonsOnCenter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelMainControl)).EndInit();
            this.panelMainControl.ResumeLayout(false);
            this.panelMainControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tileBarDropDownContainer)).EndInit();
            this.tileBarDropDownContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelUpControl)).EndInit();
            this.panelUpControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutNavigationPanel)).EndInit();
            this.layoutNavigationPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraEditors.PanelControl panelBottomControl;
        private DevExpress.XtraEditors.PanelControl panelMainControl;
        private System.Windows.Forms.ImageList defaultIcons;
        private System.Windows.Forms.ImageList generalIcons;
        private DevExpress.XtraBars.Navigation.TileBarItem tileBarItem8;
        private DevExpress.XtraBars.Navigation.TileBarItem tileBarItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.PanelControl panelUpControl;
        private DevExpress.XtraLayout.LayoutControl layoutNavigationPanel;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraBars.Navigation.TileBarDropDownContainer tileBarDropDownContainer;
        private DevExpress.XtraBars.Navigation.TileBar tileBarDropDown;
        private DevExpress.XtraBars.Navigation.TileBarItem tileProperties;
        private DevExpress.XtraBars.Navigation.TileBar tileDropDownContainer;
        private DevExpress.XtraBars.Navigation.TileBar tileBar2;
        private DevExpress.XtraEditors.PanelControl panelButtonsOnCenter;
        private DevExpress.XtraEditors.SimpleButton ButtonExit;
        private DevExpress.XtraEditors.SimpleButton ButtonAbout;
        private DevExpress.XtraEditors.SimpleButton ButtonOpen;
        private DevExpress.XtraEditors.SimpleButton ButtonHome;
        private DevExpress.XtraBars.Navigation.TileBar tileNavBar;
        private DevExpress.XtraBars.Navigation.TileBarGroup tileBarGroup2;
        private DevExpress.XtraBars.Navigation.TileBarItem tileFileContent;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private System.Windows.Forms.ImageList applicationIcons;
        private DevExpress.XtraBars.Navigation.TileBarGroup tileDropDownBarGroup;
        private DevExpress.XtraEditors.SimpleButton ButtonHelp;
    }
}
