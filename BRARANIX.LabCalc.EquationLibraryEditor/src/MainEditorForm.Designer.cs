namespace BRARANIX.LabCalc.Equation.Library.UI
{
  partial class MainEditorForm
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

    #region Windows Form Designer generated code
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainEditorForm));
      this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
      this.barToolFirst = new DevExpress.XtraBars.Bar();
      this.barButtonCreateNew = new DevExpress.XtraBars.BarButtonItem();
      this.barButtonItemOpen = new DevExpress.XtraBars.BarButtonItem();
      this.barButtonSaveToOrigin = new DevExpress.XtraBars.BarButtonItem();
      this.barButtonFilter = new DevExpress.XtraBars.BarButtonItem();
      this.barMenu = new DevExpress.XtraBars.Bar();
      this.FileMenuItem = new DevExpress.XtraBars.BarSubItem();
      this.barMenuFileNew = new DevExpress.XtraBars.BarButtonItem();
      this.barMenuFileOpen = new DevExpress.XtraBars.BarButtonItem();
      this.barMenuFileSave = new DevExpress.XtraBars.BarSubItem();
      this.barMenuFileToOrigin = new DevExpress.XtraBars.BarButtonItem();
      this.barMenuFileSaveAs = new DevExpress.XtraBars.BarButtonItem();
      this.barMenuFileSaveProtectedLibrary = new DevExpress.XtraBars.BarButtonItem();
      this.barMenuFileSaveSnippetAs = new DevExpress.XtraBars.BarButtonItem();
      this.barMenuCreateCalcSet = new DevExpress.XtraBars.BarSubItem();
      this.barMenuCreateNewCalcSet = new DevExpress.XtraBars.BarButtonItem();
      this.barMenuCreateCalcSetFromDll = new DevExpress.XtraBars.BarButtonItem();
      this.barMenuCreateMappingFile = new DevExpress.XtraBars.BarSubItem();
      this.barMenuCreateNewMappingFile = new DevExpress.XtraBars.BarButtonItem();
      this.fromMapMenuItem = new DevExpress.XtraBars.BarButtonItem();
      this.createInstanceMenu = new DevExpress.XtraBars.BarButtonItem();
      this.setupUDB = new DevExpress.XtraBars.BarButtonItem();
      this.barMenuRecentFilesSubItem = new DevExpress.XtraBars.BarSubItem();
      this.barMenuFileExit = new DevExpress.XtraBars.BarButtonItem();
      this.EditMenuItem = new DevExpress.XtraBars.BarSubItem();
      this.barSubItemNew = new DevExpress.XtraBars.BarSubItem();
      this.barSectionButton = new DevExpress.XtraBars.BarButtonItem();
      this.barChannelButton = new DevExpress.XtraBars.BarButtonItem();
      this.barElseCondButton = new DevExpress.XtraBars.BarButtonItem();
      this.barIFCondButton = new DevExpress.XtraBars.BarButtonItem();
      this.barIFCondScalarButton = new DevExpress.XtraBars.BarButtonItem();
      this.barDefaultCondButton = new DevExpress.XtraBars.BarButtonItem();
      this.cutMenuButton = new DevExpress.XtraBars.BarButtonItem();
      this.copyMenuButton = new DevExpress.XtraBars.BarButtonItem();
      this.pasteMenuButton = new DevExpress.XtraBars.BarButtonItem();
      this.Delete_MenuItem = new DevExpress.XtraBars.BarButtonItem();
      this.findMenuItem = new DevExpress.XtraBars.BarButtonItem();
      this.filterByTagsMenuItem = new DevExpress.XtraBars.BarButtonItem();
      this.deleteTagsMenuItem = new DevExpress.XtraBars.BarButtonItem();
      this.renameTagsMenuItem = new DevExpress.XtraBars.BarButtonItem();
      this.ViewMenuItem = new DevExpress.XtraBars.BarSubItem();
      this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
      this.barToggleSwitchItem1 = new DevExpress.XtraBars.BarToggleSwitchItem();
      this.barToggleShowUnit = new DevExpress.XtraBars.BarToggleSwitchItem();
      this.barToggleSwitchItem3 = new DevExpress.XtraBars.BarToggleSwitchItem();
      this.barGeneralPropertiesSubItem = new DevExpress.XtraBars.BarSubItem();
      this.barButtonPanelProps = new DevExpress.XtraBars.BarButtonItem();
      this.barDependencyItem = new DevExpress.XtraBars.BarButtonItem();
      this.barButtonErrPanel = new DevExpress.XtraBars.BarButtonItem();
      this.HelpMenuItem = new DevExpress.XtraBars.BarSubItem();
      this.barMenuHelpDocumentation = new DevExpress.XtraBars.BarButtonItem();
      this.barMenuHelpAbout = new DevExpress.XtraBars.BarButtonItem();
      this.barToolSecond = new DevExpress.XtraBars.Bar();
      this.barButtonDelete = new DevExpress.XtraBars.BarButtonItem();
      this.newCalcSetBarButton = new DevExpress.XtraBars.BarButtonItem();
      this.calcSetFromDllBarButton = new DevExpress.XtraBars.BarButtonItem();
      this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
      this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
      this.ErrorPanel = new DevExpress.XtraBars.Docking.DockPanel();
      this.ErrorPanelContainer = new DevExpress.XtraBars.Docking.ControlContainer();
      this.DependenciesDockPanel = new DevExpress.XtraBars.Docking.DockPanel();
      this.DependenciesDockPanelContainer = new DevExpress.XtraBars.Docking.ControlContainer();
      this.PropertiesDockPanel = new DevExpress.XtraBars.Docking.DockPanel();
      this.PropertiesDockPanelContainer = new DevExpress.XtraBars.Docking.ControlContainer();
      this.imageList1 = new System.Windows.Forms.ImageList(this.components);
      this.barToggleErrorPanelItem = new DevExpress.XtraBars.BarCheckItem();
      this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
      this.documentManager1 = new DevExpress.XtraBars.Docking2010.DocumentManager(this.components);
      this.tabbedView1 = new DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView(this.components);
      this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
      this.bar1 = new DevExpress.XtraBars.Bar();
      this.barButtonItem3 = new DevExpress.XtraBars.BarButtonItem();
      ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
      this.ErrorPanel.SuspendLayout();
      this.DependenciesDockPanel.SuspendLayout();
      this.PropertiesDockPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.documentManager1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.tabbedView1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
      this.SuspendLayout();
      // 
      // barManager1
      // 
      this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barToolFirst,
            this.barMenu,
            this.barToolSecond});
      this.barManager1.DockControls.Add(this.barDockControlTop);
      this.barManager1.DockControls.Add(this.barDockControlBottom);
      this.barManager1.DockControls.Add(this.barDockControlLeft);
      this.barManager1.DockControls.Add(this.barDockControlRight);
      this.barManager1.DockManager = this.dockManager1;
      this.barManager1.Form = this;
      this.barManager1.Images = this.imageList1;
      this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonCreateNew,
            this.barButtonSaveToOrigin,
            this.FileMenuItem,
            this.EditMenuItem,
            this.ViewMenuItem,
            this.HelpMenuItem,
            this.barMenuFileOpen,
            this.barMenuFileToOrigin,
            this.barMenuFileExit,
            this.barMenuHelpAbout,
            this.barMenuHelpDocumentation,
            this.barMenuFileNew,
            this.barMenuFileSave,
            this.barMenuFileSaveAs,
            this.barMenuFileSaveProtectedLibrary,
            this.barMenuFileSaveSnippetAs,
            this.barButtonFilter,
            this.barToggleSwitchItem1,
            this.barToggleShowUnit,
            this.barToggleSwitchItem3,
            this.barGeneralPropertiesSubItem,
            this.barButtonPanelProps,
            this.barDependencyItem,
            this.barSubItem1,
            this.barMenuRecentFilesSubItem,
            this.barToggleErrorPanelItem,
            this.barSubItemNew,
            this.barSectionButton,
            this.barChannelButton,
            this.barElseCondButton,
            this.barIFCondButton,
            this.barDefaultCondButton,
            this.barIFCondScalarButton,
            this.Delete_MenuItem,
            this.barButtonErrPanel,
            this.barButtonDelete,
            this.newCalcSetBarButton,
            this.barMenuCreateNewCalcSet,
            this.barButtonItemOpen,
            this.copyMenuButton,
            this.pasteMenuButton,
            this.cutMenuButton,
            this.createInstanceMenu,
            this.setupUDB,
            this.barMenuCreateCalcSet,
            this.barButtonItem1,
            this.barMenuCreateCalcSetFromDll,
            this.calcSetFromDllBarButton,
            this.barMenuCreateMappingFile,
            this.barMenuCreateNewMappingFile,
            this.fromMapMenuItem,
            this.findMenuItem,
            this.filterByTagsMenuItem,
            this.deleteTagsMenuItem,
            this.renameTagsMenuItem});
      this.barManager1.MainMenu = this.barMenu;
      this.barManager1.MaxItemId = 104;
      // 
      // barToolFirst
      // 
      this.barToolFirst.BarName = "Custom 2";
      this.barToolFirst.DockCol = 0;
      this.barToolFirst.DockRow = 1;
      this.barToolFirst.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
      this.barToolFirst.FloatLocation = new System.Drawing.Point(41, 126);
      this.barToolFirst.HideWhenMerging = DevExpress.Utils.DefaultBoolean.True;
      this.barToolFirst.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonCreateNew),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemOpen),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonSaveToOrigin),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonFilter)});
      this.barToolFirst.OptionsBar.AllowQuickCustomization = false;
      this.barToolFirst.OptionsBar.DisableClose = true;
      this.barToolFirst.OptionsBar.DisableCustomization = true;
      this.barToolFirst.Text = "Custom 2";
      // 
      // barButtonCreateNew
      // 
      this.barButtonCreateNew.Caption = "Create new";
      this.barButtonCreateNew.Id = 0;
      this.barButtonCreateNew.ImageOptions.DisabledImageIndex = 0;
      this.barButtonCreateNew.ImageOptions.ImageIndex = 0;
      this.barButtonCreateNew.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N));
      this.barButtonCreateNew.Name = "barButtonCreateNew";
      this.barButtonCreateNew.ShortcutKeyDisplayString = "Ctrl + N";
      this.barButtonCreateNew.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MenuNewEquationLibraryClick);
      // 
      // barButtonItemOpen
      // 
      this.barButtonItemOpen.Caption = "Open";
      this.barButtonItemOpen.Id = 87;
      this.barButtonItemOpen.ImageOptions.DisabledImageIndex = 1;
      this.barButtonItemOpen.ImageOptions.ImageIndex = 1;
      this.barButtonItemOpen.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O));
      this.barButtonItemOpen.Name = "barButtonItemOpen";
      this.barButtonItemOpen.ShortcutKeyDisplayString = "Ctrl + O";
      this.barButtonItemOpen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MenuOpenItemClick);
      // 
      // barButtonSaveToOrigin
      // 
      this.barButtonSaveToOrigin.Caption = "Save to origin";
      this.barButtonSaveToOrigin.Enabled = false;
      this.barButtonSaveToOrigin.Id = 2;
      this.barButtonSaveToOrigin.ImageOptions.ImageIndex = 2;
      this.barButtonSaveToOrigin.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S));
      this.barButtonSaveToOrigin.Name = "barButtonSaveToOrigin";
      this.barButtonSaveToOrigin.ShortcutKeyDisplayString = "Ctrl + S ";
      this.barButtonSaveToOrigin.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MenuSaveToOriginClick);
      // 
      // barButtonFilter
      // 
      this.barButtonFilter.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      this.barButtonFilter.Caption = "Filter";
      this.barButtonFilter.Id = 34;
      this.barButtonFilter.ImageOptions.ImageIndex = 13;
      this.barButtonFilter.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T));
      this.barButtonFilter.Name = "barButtonFilter";
      this.barButtonFilter.ShortcutKeyDisplayString = "Ctrl+T";
      this.barButtonFilter.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.FilterByTagsItemClick);
      // 
      // barMenu
      // 
      this.barMenu.BarName = "Custom 3";
      this.barMenu.CanDockStyle = (DevExpress.XtraBars.BarCanDockStyle.Left | DevExpress.XtraBars.BarCanDockStyle.Top);
      this.barMenu.DockCol = 0;
      this.barMenu.DockRow = 0;
      this.barMenu.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
      this.barMenu.FloatLocation = new System.Drawing.Point(72, 274);
      this.barMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.FileMenuItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.EditMenuItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.ViewMenuItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.HelpMenuItem)});
      this.barMenu.OptionsBar.AllowQuickCustomization = false;
      this.barMenu.OptionsBar.MultiLine = true;
      this.barMenu.OptionsBar.UseWholeRow = true;
      this.barMenu.Text = "Custom 3";
      // 
      // FileMenuItem
      // 
      this.FileMenuItem.Caption = "File";
      this.FileMenuItem.Id = 7;
      this.FileMenuItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barMenuFileNew),
            new DevExpress.XtraBars.LinkPersistInfo(this.barMenuFileOpen),
            new DevExpress.XtraBars.LinkPersistInfo(this.barMenuFileSave),
            new DevExpress.XtraBars.LinkPersistInfo(this.barMenuCreateCalcSet, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barMenuCreateMappingFile),
            new DevExpress.XtraBars.LinkPersistInfo(this.createInstanceMenu),
            new DevExpress.XtraBars.LinkPersistInfo(this.setupUDB),
            new DevExpress.XtraBars.LinkPersistInfo(this.barMenuRecentFilesSubItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barMenuFileExit, true)});
      this.FileMenuItem.Name = "FileMenuItem";
      // 
      // barMenuFileNew
      // 
      this.barMenuFileNew.Caption = "New";
      this.barMenuFileNew.Id = 24;
      this.barMenuFileNew.Name = "barMenuFileNew";
      this.barMenuFileNew.ShortcutKeyDisplayString = "Ctrl + N";
      this.barMenuFileNew.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MenuNewEquationLibraryClick);
      // 
      // barMenuFileOpen
      // 
      this.barMenuFileOpen.Caption = "Open";
      this.barMenuFileOpen.Id = 18;
      this.barMenuFileOpen.Name = "barMenuFileOpen";
      this.barMenuFileOpen.ShortcutKeyDisplayString = "Ctrl + O";
      this.barMenuFileOpen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MenuOpenItemClick);
      // 
      // barMenuFileSave
      // 
      this.barMenuFileSave.Caption = "Save";
      this.barMenuFileSave.Enabled = false;
      this.barMenuFileSave.Id = 26;
      this.barMenuFileSave.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barMenuFileToOrigin),
            new DevExpress.XtraBars.LinkPersistInfo(this.barMenuFileSaveAs),
            new DevExpress.XtraBars.LinkPersistInfo(this.barMenuFileSaveProtectedLibrary),
            new DevExpress.XtraBars.LinkPersistInfo(this.barMenuFileSaveSnippetAs)});
      this.barMenuFileSave.Name = "barMenuFileSave";
      // 
      // barMenuFileToOrigin
      // 
      this.barMenuFileToOrigin.Caption = "Save to origin";
      this.barMenuFileToOrigin.Id = 19;
      this.barMenuFileToOrigin.Name = "barMenuFileToOrigin";
      this.barMenuFileToOrigin.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S));
      this.barMenuFileToOrigin.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MenuSaveToOriginClick);
      // 
      // barMenuFileSaveAs
      // 
      this.barMenuFileSaveAs.Caption = "Save as...";
      this.barMenuFileSaveAs.Enabled = false;
      this.barMenuFileSaveAs.Id = 27;
      this.barMenuFileSaveAs.Name = "barMenuFileSaveAs";
      this.barMenuFileSaveAs.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt) | System.Windows.Forms.Keys.S));
      this.barMenuFileSaveAs.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.SaveAsClick);
      // 
      // barMenuFileSaveProtectedLibrary
      // 
      this.barMenuFileSaveProtectedLibrary.Caption = "Save as Protected Library...";
      this.barMenuFileSaveProtectedLibrary.Id = 28;
      this.barMenuFileSaveProtectedLibrary.Name = "barMenuFileSaveProtectedLibrary";
      this.barMenuFileSaveProtectedLibrary.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt) | System.Windows.Forms.Keys.P));
      this.barMenuFileSaveProtectedLibrary.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.SaveProtectedLibraryClick);
      // 
      // barMenuFileSaveSnippetAs
      // 
      this.barMenuFileSaveSnippetAs.Caption = "Save selection as...";
      this.barMenuFileSaveSnippetAs.Enabled = false;
      this.barMenuFileSaveSnippetAs.Id = 29;
      this.barMenuFileSaveSnippetAs.Name = "barMenuFileSaveSnippetAs";
      this.barMenuFileSaveSnippetAs.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) | System.Windows.Forms.Keys.S));
      this.barMenuFileSaveSnippetAs.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnSaveSnippetAsClick);
      // 
      // barMenuCreateCalcSet
      // 
      this.barMenuCreateCalcSet.Caption = "Create CalcSet";
      this.barMenuCreateCalcSet.Id = 95;
      this.barMenuCreateCalcSet.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barMenuCreateNewCalcSet),
            new DevExpress.XtraBars.LinkPersistInfo(this.barMenuCreateCalcSetFromDll)});
      this.barMenuCreateCalcSet.Name = "barMenuCreateCalcSet";
      // 
      // barMenuCreateNewCalcSet
      // 
      this.barMenuCreateNewCalcSet.Caption = "New...";
      this.barMenuCreateNewCalcSet.Id = 83;
      this.barMenuCreateNewCalcSet.Name = "barMenuCreateNewCalcSet";
      this.barMenuCreateNewCalcSet.ShortcutKeyDisplayString = "Ctrl + U";
      this.barMenuCreateNewCalcSet.ShowItemShortcut = DevExpress.Utils.DefaultBoolean.True;
      this.barMenuCreateNewCalcSet.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MenuCreateCalcSetButtonClickEventHandler);
      // 
      // barMenuCreateCalcSetFromDll
      // 
      this.barMenuCreateCalcSetFromDll.Caption = "From Dll...";
      this.barMenuCreateCalcSetFromDll.Id = 97;
      this.barMenuCreateCalcSetFromDll.Name = "barMenuCreateCalcSetFromDll";
      this.barMenuCreateCalcSetFromDll.ShortcutKeyDisplayString = "Ctrl + Shift + U";
      this.barMenuCreateCalcSetFromDll.ShowItemShortcut = DevExpress.Utils.DefaultBoolean.True;
      this.barMenuCreateCalcSetFromDll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnCalcSetFromDllBarButton_Click);
      // 
      // barMenuCreateMappingFile
      // 
      this.barMenuCreateMappingFile.Caption = "Create Mapping File";
      this.barMenuCreateMappingFile.Id = 99;
      this.barMenuCreateMappingFile.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barMenuCreateNewMappingFile),
            new DevExpress.XtraBars.LinkPersistInfo(this.fromMapMenuItem)});
      this.barMenuCreateMappingFile.Name = "barMenuCreateMappingFile";
      // 
      // barMenuCreateNewMappingFile
      // 
      this.barMenuCreateNewMappingFile.Caption = "New...";
      this.barMenuCreateNewMappingFile.Id = 100;
      this.barMenuCreateNewMappingFile.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M));
      this.barMenuCreateNewMappingFile.Name = "barMenuCreateNewMappingFile";
      this.barMenuCreateNewMappingFile.ShortcutKeyDisplayString = "Ctrl + M";
      this.barMenuCreateNewMappingFile.ShowItemShortcut = DevExpress.Utils.DefaultBoolean.True;
      this.barMenuCreateNewMappingFile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BarMenuCreateNewMappingFile_ItemClick);
      // 
      // fromMapMenuItem
      // 
      this.fromMapMenuItem.Caption = "From Map";
      this.fromMapMenuItem.Id = 101;
      this.fromMapMenuItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) | System.Windows.Forms.Keys.M));
      this.fromMapMenuItem.Name = "fromMapMenuItem";
      this.fromMapMenuItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.FromMapMenuItem_ItemClick);
      // 
      // createInstanceMenu
      // 
      this.createInstanceMenu.Caption = "Create Instance";
      this.createInstanceMenu.Id = 93;
      this.createInstanceMenu.Name = "createInstanceMenu";
      this.createInstanceMenu.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CreateNewInstanceMenuClick);
      // 
      // setupUDB
      // 
      this.setupUDB.Caption = "Setup UDB";
      this.setupUDB.Id = 94;
      this.setupUDB.Name = "setupUDB";
      this.setupUDB.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.SetupUDBMenuItemClick);
      // 
      // barMenuRecentFilesSubItem
      // 
      this.barMenuRecentFilesSubItem.Caption = "Recent Files";
      this.barMenuRecentFilesSubItem.Id = 49;
      this.barMenuRecentFilesSubItem.Name = "barMenuRecentFilesSubItem";
      // 
      // barMenuFileExit
      // 
      this.barMenuFileExit.Caption = "Exit";
      this.barMenuFileExit.Id = 20;
      this.barMenuFileExit.Name = "barMenuFileExit";
      this.barMenuFileExit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MenuFileExitItemClick);
      // 
      // EditMenuItem
      // 
      this.EditMenuItem.Caption = "Edit";
      this.EditMenuItem.Id = 8;
      this.EditMenuItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemNew),
            new DevExpress.XtraBars.LinkPersistInfo(this.cutMenuButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.copyMenuButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.pasteMenuButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.Delete_MenuItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.findMenuItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.filterByTagsMenuItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.deleteTagsMenuItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.renameTagsMenuItem)});
      this.EditMenuItem.Name = "EditMenuItem";
      this.EditMenuItem.Popup += new System.EventHandler(this.BarMenuEdit_Popup);
      // 
      // barSubItemNew
      // 
      this.barSubItemNew.Caption = "New";
      this.barSubItemNew.Id = 59;
      this.barSubItemNew.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barSectionButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.barChannelButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.barElseCondButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.barIFCondButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.barIFCondScalarButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.barDefaultCondButton)});
      this.barSubItemNew.Name = "barSubItemNew";
      // 
      // barSectionButton
      // 
      this.barSectionButton.Caption = "Section";
      this.barSectionButton.Id = 60;
      this.barSectionButton.Name = "barSectionButton";
      this.barSectionButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BarNewItem_Click);
      // 
      // barChannelButton
      // 
      this.barChannelButton.Caption = "Channel";
      this.barChannelButton.Id = 61;
      this.barChannelButton.Name = "barChannelButton";
      this.barChannelButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BarNewItem_Click);
      // 
      // barElseCondButton
      // 
      this.barElseCondButton.Caption = "Else condition";
      this.barElseCondButton.Id = 62;
      this.barElseCondButton.Name = "barElseCondButton";
      this.barElseCondButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BarInitCondButton_ItemClick);
      // 
      // barIFCondButton
      // 
      this.barIFCondButton.Caption = "If condition";
      this.barIFCondButton.Id = 63;
      this.barIFCondButton.Name = "barIFCondButton";
      this.barIFCondButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BarIFCondButton_ItemClick);
      // 
      // barIFCondScalarButton
      // 
      this.barIFCondScalarButton.Caption = "If condition (scalar)";
      this.barIFCondScalarButton.Id = 65;
      this.barIFCondScalarButton.Name = "barIFCondScalarButton";
      this.barIFCondScalarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BarIFCondScalarButton_ItemClick);
      // 
      // barDefaultCondButton
      // 
      this.barDefaultCondButton.Caption = "Default condition";
      this.barDefaultCondButton.Id = 64;
      this.barDefaultCondButton.Name = "barDefaultCondButton";
      this.barDefaultCondButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BarDefaultCondButton_ItemClick);
      // 
      // cutMenuButton
      // 
      this.cutMenuButton.Caption = "Cut items";
      this.cutMenuButton.Id = 91;
      this.cutMenuButton.Name = "cutMenuButton";
      this.cutMenuButton.ShortcutKeyDisplayString = "Ctrl + X";
      this.cutMenuButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CutMenuButton_ItemClick);
      // 
      // copyMenuButton
      // 
      this.copyMenuButton.Caption = "Copy items";
      this.copyMenuButton.Id = 89;
      this.copyMenuButton.Name = "copyMenuButton";
      this.copyMenuButton.ShortcutKeyDisplayString = "Ctrl + C";
      this.copyMenuButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CopyMenuButton_ItemClick);
      // 
      // pasteMenuButton
      // 
      this.pasteMenuButton.Caption = "Paste items";
      this.pasteMenuButton.Id = 90;
      this.pasteMenuButton.Name = "pasteMenuButton";
      this.pasteMenuButton.ShortcutKeyDisplayString = "Ctrl + V";
      this.pasteMenuButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.PasteMenuButton_ItemClick);
      // 
      // Delete_MenuItem
      // 
      this.Delete_MenuItem.Caption = "Delete";
      this.Delete_MenuItem.Id = 67;
      this.Delete_MenuItem.Name = "Delete_MenuItem";
      this.Delete_MenuItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.Delete_MenuItemClick);
      // 
      // findMenuItem
      // 
      this.findMenuItem.Caption = "Find";
      this.findMenuItem.Id = 102;
      this.findMenuItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F));
      this.findMenuItem.Name = "findMenuItem";
      this.findMenuItem.ShortcutKeyDisplayString = "Ctrl + F";
      this.findMenuItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.FindItemClick);
      // 
      // filterByTagsMenuItem
      // 
      this.filterByTagsMenuItem.Caption = "Filter by tags...";
      this.filterByTagsMenuItem.Id = 103;
      this.filterByTagsMenuItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T));
      this.filterByTagsMenuItem.Name = "filterByTagsMenuItem";
      this.filterByTagsMenuItem.ShortcutKeyDisplayString = "Ctrl + T";
      this.filterByTagsMenuItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.FilterByTagsItemClick);
      // 
      // deleteTagsMenuItem
      // 
      this.deleteTagsMenuItem.Caption = "Delete tags...";
      this.deleteTagsMenuItem.Id = 104;
      this.deleteTagsMenuItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D));
      this.deleteTagsMenuItem.Name = "deleteTagsMenuItem";
      this.deleteTagsMenuItem.ShortcutKeyDisplayString = "Ctrl + D";
      this.deleteTagsMenuItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.DeleteTagsItemClick);
      // 
      // renameTagsMenuItem
      // 
      this.renameTagsMenuItem.Caption = "Rename tags...";
      this.renameTagsMenuItem.Id = 105;
      this.renameTagsMenuItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R));
      this.renameTagsMenuItem.Name = "renameTagsMenuItem";
      this.renameTagsMenuItem.ShortcutKeyDisplayString = "Ctrl + R";
      this.renameTagsMenuItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.RenameTagsItemClick);
      // 
      // ViewMenuItem
      // 
      this.ViewMenuItem.Caption = "View";
      this.ViewMenuItem.Id = 9;
      this.ViewMenuItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItem1),
            new DevExpress.XtraBars.LinkPersistInfo(this.barGeneralPropertiesSubItem)});
      this.ViewMenuItem.Name = "ViewMenuItem";
      // 
      // barSubItem1
      // 
      this.barSubItem1.Caption = "Tree";
      this.barSubItem1.Id = 46;
      this.barSubItem1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barToggleSwitchItem1),
            new DevExpress.XtraBars.LinkPersistInfo(this.barToggleShowUnit),
            new DevExpress.XtraBars.LinkPersistInfo(this.barToggleSwitchItem3)});
      this.barSubItem1.Name = "barSubItem1";
      // 
      // barToggleSwitchItem1
      // 
      this.barToggleSwitchItem1.Id = 39;
      this.barToggleSwitchItem1.Name = "barToggleSwitchItem1";
      this.barToggleSwitchItem1.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.ShowChannelDataTypeCheckedChanged);
      // 
      // barToggleShowUnit
      // 
      this.barToggleShowUnit.Caption = "Show units";
      this.barToggleShowUnit.Id = 40;
      this.barToggleShowUnit.Name = "barToggleShowUnit";
      this.barToggleShowUnit.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.ShowChannelUnitCheckedChanged);
      // 
      // barToggleSwitchItem3
      // 
      this.barToggleSwitchItem3.Id = 41;
      this.barToggleSwitchItem3.Name = "barToggleSwitchItem3";
      this.barToggleSwitchItem3.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.ShowPropertiesCheckedChanged);
      // 
      // barGeneralPropertiesSubItem
      // 
      this.barGeneralPropertiesSubItem.Caption = "Panels";
      this.barGeneralPropertiesSubItem.Id = 43;
      this.barGeneralPropertiesSubItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonPanelProps),
            new DevExpress.XtraBars.LinkPersistInfo(this.barDependencyItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonErrPanel)});
      this.barGeneralPropertiesSubItem.Name = "barGeneralPropertiesSubItem";
      // 
      // barButtonPanelProps
      // 
      this.barButtonPanelProps.Caption = "Show properties";
      this.barButtonPanelProps.Id = 44;
      this.barButtonPanelProps.Name = "barButtonPanelProps";
      this.barButtonPanelProps.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MenuPanelsPropertiesClick);
      // 
      // barDependencyItem
      // 
      this.barDependencyItem.Caption = "Show dependencies";
      this.barDependencyItem.Id = 45;
      this.barDependencyItem.Name = "barDependencyItem";
      this.barDependencyItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MenuPanelsDependenciesClick);
      // 
      // barButtonErrPanel
      // 
      this.barButtonErrPanel.Caption = "Show output";
      this.barButtonErrPanel.Id = 69;
      this.barButtonErrPanel.Name = "barButtonErrPanel";
      this.barButtonErrPanel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BarErrorPanel_ItemClick);
      // 
      // HelpMenuItem
      // 
      this.HelpMenuItem.Caption = "Help";
      this.HelpMenuItem.Id = 10;
      this.HelpMenuItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barMenuHelpDocumentation),
            new DevExpress.XtraBars.LinkPersistInfo(this.barMenuHelpAbout)});
      this.HelpMenuItem.Name = "HelpMenuItem";
      // 
      // barMenuHelpDocumentation
      // 
      this.barMenuHelpDocumentation.Caption = "Documentation";
      this.barMenuHelpDocumentation.Id = 22;
      this.barMenuHelpDocumentation.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F1);
      this.barMenuHelpDocumentation.Name = "barMenuHelpDocumentation";
      this.barMenuHelpDocumentation.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MenuDocumentationClick);
      // 
      // barMenuHelpAbout
      // 
      this.barMenuHelpAbout.Caption = "About";
      this.barMenuHelpAbout.Id = 21;
      this.barMenuHelpAbout.Name = "barMenuHelpAbout";
      this.barMenuHelpAbout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MenuAboutClick);
      // 
      // barToolSecond
      // 
      this.barToolSecond.BarName = "Custom 4";
      this.barToolSecond.DockCol = 1;
      this.barToolSecond.DockRow = 1;
      this.barToolSecond.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
      this.barToolSecond.FloatLocation = new System.Drawing.Point(632, 160);
      this.barToolSecond.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonDelete),
            new DevExpress.XtraBars.LinkPersistInfo(this.newCalcSetBarButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.calcSetFromDllBarButton)});
      this.barToolSecond.Offset = 162;
      this.barToolSecond.OptionsBar.AllowQuickCustomization = false;
      this.barToolSecond.Text = "Custom 4";
      // 
      // barButtonDelete
      // 
      this.barButtonDelete.AllowRightClickInMenu = false;
      this.barButtonDelete.Caption = "Delete";
      this.barButtonDelete.Enabled = false;
      this.barButtonDelete.Id = 71;
      this.barButtonDelete.ImageOptions.ImageIndex = 10;
      this.barButtonDelete.Name = "barButtonDelete";
      this.barButtonDelete.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
      this.barButtonDelete.ItemPress += new DevExpress.XtraBars.ItemClickEventHandler(this.BarButtonDelete_Click);
      // 
      // newCalcSetBarButton
      // 
      this.newCalcSetBarButton.Caption = "Create calcset";
      this.newCalcSetBarButton.Enabled = false;
      this.newCalcSetBarButton.Id = 70;
      this.newCalcSetBarButton.ImageOptions.ImageIndex = 11;
      this.newCalcSetBarButton.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.U));
      this.newCalcSetBarButton.Name = "newCalcSetBarButton";
      this.newCalcSetBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MenuCreateCalcSetButtonClickEventHandler);
      // 
      // calcSetFromDllBarButton
      // 
      this.calcSetFromDllBarButton.Caption = "Create calcset from dll";
      this.calcSetFromDllBarButton.Id = 98;
      this.calcSetFromDllBarButton.ImageOptions.ImageIndex = 12;
      this.calcSetFromDllBarButton.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) | System.Windows.Forms.Keys.U));
      this.calcSetFromDllBarButton.Name = "calcSetFromDllBarButton";
      this.calcSetFromDllBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnCalcSetFromDllBarButton_Click);
      // 
      // barDockControlTop
      // 
      this.barDockControlTop.CausesValidation = false;
      this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
      this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
      this.barDockControlTop.Manager = this.barManager1;
      this.barDockControlTop.Size = new System.Drawing.Size(1144, 46);
      // 
      // barDockControlBottom
      // 
      this.barDockControlBottom.CausesValidation = false;
      this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.barDockControlBottom.Location = new System.Drawing.Point(0, 745);
      this.barDockControlBottom.Manager = this.barManager1;
      this.barDockControlBottom.Size = new System.Drawing.Size(1144, 0);
      // 
      // barDockControlLeft
      // 
      this.barDockControlLeft.CausesValidation = false;
      this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
      this.barDockControlLeft.Location = new System.Drawing.Point(0, 46);
      this.barDockControlLeft.Manager = this.barManager1;
      this.barDockControlLeft.Size = new System.Drawing.Size(0, 699);
      // 
      // barDockControlRight
      // 
      this.barDockControlRight.CausesValidation = false;
      this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
      this.barDockControlRight.Location = new System.Drawing.Point(1144, 46);
      this.barDockControlRight.Manager = this.barManager1;
      this.barDockControlRight.Size = new System.Drawing.Size(0, 699);
      // 
      // dockManager1
      // 
      this.dockManager1.Form = this;
      this.dockManager1.HiddenPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.ErrorPanel});
      this.dockManager1.MenuManager = this.barManager1;
      this.dockManager1.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.DependenciesDockPanel,
            this.PropertiesDockPanel});
      this.dockManager1.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "System.Windows.Forms.MenuStrip",
            "System.Windows.Forms.StatusStrip",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl",
            "DevExpress.XtraBars.Navigation.OfficeNavigationBar",
            "DevExpress.XtraBars.Navigation.TileNavPane",
            "DevExpress.XtraBars.TabFormControl"});
      // 
      // ErrorPanel
      // 
      this.ErrorPanel.Controls.Add(this.ErrorPanelContainer);
      this.ErrorPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
      this.ErrorPanel.ID = new System.Guid("96e7abb1-a1fe-4734-abe1-ad91a6690935");
      this.ErrorPanel.Location = new System.Drawing.Point(0, 294);
      this.ErrorPanel.Name = "ErrorPanel";
      this.ErrorPanel.OriginalSize = new System.Drawing.Size(200, 200);
      this.ErrorPanel.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
      this.ErrorPanel.SavedIndex = 0;
      this.ErrorPanel.Size = new System.Drawing.Size(1144, 200);
      this.ErrorPanel.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
      // 
      // ErrorPanelContainer
      // 
      this.ErrorPanelContainer.Location = new System.Drawing.Point(4, 24);
      this.ErrorPanelContainer.Name = "ErrorPanelContainer";
      this.ErrorPanelContainer.Size = new System.Drawing.Size(1136, 172);
      this.ErrorPanelContainer.TabIndex = 0;
      // 
      // DependenciesDockPanel
      // 
      this.DependenciesDockPanel.Controls.Add(this.DependenciesDockPanelContainer);
      this.DependenciesDockPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
      this.DependenciesDockPanel.ID = new System.Guid("be8b00cc-8855-4cfc-a0e6-b6bc761ad774");
      this.DependenciesDockPanel.Location = new System.Drawing.Point(844, 46);
      this.DependenciesDockPanel.Name = "DependenciesDockPanel";
      this.DependenciesDockPanel.OriginalSize = new System.Drawing.Size(300, 200);
      this.DependenciesDockPanel.Size = new System.Drawing.Size(300, 699);
      // 
      // DependenciesDockPanelContainer
      // 
      this.DependenciesDockPanelContainer.Location = new System.Drawing.Point(4, 26);
      this.DependenciesDockPanelContainer.Name = "DependenciesDockPanelContainer";
      this.DependenciesDockPanelContainer.Size = new System.Drawing.Size(293, 670);
      this.DependenciesDockPanelContainer.TabIndex = 0;
      // 
      // PropertiesDockPanel
      // 
      this.PropertiesDockPanel.Controls.Add(this.PropertiesDockPanelContainer);
      this.PropertiesDockPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
      this.PropertiesDockPanel.ID = new System.Guid("6e7e62e2-1a92-4369-88ae-2a5a595f93b4");
      this.PropertiesDockPanel.Location = new System.Drawing.Point(544, 46);
      this.PropertiesDockPanel.Name = "PropertiesDockPanel";
      this.PropertiesDockPanel.OriginalSize = new System.Drawing.Size(300, 200);
      this.PropertiesDockPanel.Size = new System.Drawing.Size(300, 699);
      // 
      // PropertiesDockPanelContainer
      // 
      this.PropertiesDockPanelContainer.Location = new System.Drawing.Point(4, 26);
      this.PropertiesDockPanelContainer.Name = "PropertiesDockPanelContainer";
      this.PropertiesDockPanelContainer.Size = new System.Drawing.Size(293, 670);
      this.PropertiesDockPanelContainer.TabIndex = 0;
      // 
      // imageList1
      // 
      this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
      this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
      this.imageList1.Images.SetKeyName(0, "");
      this.imageList1.Images.SetKeyName(1, "");
      this.imageList1.Images.SetKeyName(2, "");
      this.imageList1.Images.SetKeyName(3, "");
      this.imageList1.Images.SetKeyName(4, "");
      this.imageList1.Images.SetKeyName(5, "");
      this.imageList1.Images.SetKeyName(6, "");
      this.imageList1.Images.SetKeyName(7, "");
      this.imageList1.Images.SetKeyName(8, "");
      this.imageList1.Images.SetKeyName(9, "");
      this.imageList1.Images.SetKeyName(10, "");
      this.imageList1.Images.SetKeyName(11, "");
      this.imageList1.Images.SetKeyName(12, "");
      this.imageList1.Images.SetKeyName(13, "");
      this.imageList1.Images.SetKeyName(14, "");
      // 
      // barToggleErrorPanelItem
      // 
      this.barToggleErrorPanelItem.Caption = "Show output";
      this.barToggleErrorPanelItem.Id = 57;
      this.barToggleErrorPanelItem.Name = "barToggleErrorPanelItem";
      this.barToggleErrorPanelItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BarToggleErrorPanelItem_ItemClick);
      // 
      // barButtonItem1
      // 
      this.barButtonItem1.Caption = "From dll";
      this.barButtonItem1.Id = 96;
      this.barButtonItem1.Name = "barButtonItem1";
      // 
      // documentManager1
      // 
      this.documentManager1.MdiParent = this;
      this.documentManager1.View = this.tabbedView1;
      this.documentManager1.ViewCollection.AddRange(new DevExpress.XtraBars.Docking2010.Views.BaseView[] {
            this.tabbedView1});
      this.documentManager1.DocumentActivate += new DevExpress.XtraBars.Docking2010.Views.DocumentEventHandler(this.DocumentManagerDocumentActivate);
      // 
      // popupMenu1
      // 
      this.popupMenu1.Manager = this.barManager1;
      this.popupMenu1.Name = "popupMenu1";
      // 
      // bar1
      // 
      this.bar1.BarName = "Custom 5";
      this.bar1.DockCol = 0;
      this.bar1.DockRow = 2;
      this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
      // 
      // barButtonItem3
      // 
      this.barButtonItem3.Enabled = false;
      this.barButtonItem3.Id = 70;
      this.barButtonItem3.ImageOptions.ImageIndex = 11;
      this.barButtonItem3.Name = "barButtonItem3";
      // 
      // MainEditorForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(1144, 745);
      this.Controls.Add(this.PropertiesDockPanel);
      this.Controls.Add(this.DependenciesDockPanel);
      this.Controls.Add(this.barDockControlLeft);
      this.Controls.Add(this.barDockControlRight);
      this.Controls.Add(this.barDockControlBottom);
      this.Controls.Add(this.barDockControlTop);
      this.IsMdiContainer = true;
      this.Name = "MainEditorForm";
      this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainEditorFormFormClosing);
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainEditorFormFormClosed);
      this.Load += new System.EventHandler(this.MainEditorFormLoad);
      this.Shown += new System.EventHandler(this.MainEditorWindow_Shown);
      ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
      this.ErrorPanel.ResumeLayout(false);
      this.DependenciesDockPanel.ResumeLayout(false);
      this.PropertiesDockPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.documentManager1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.tabbedView1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion

    private DevExpress.XtraBars.BarManager barManager1;
    private DevExpress.XtraBars.Bar barToolFirst;
    private DevExpress.XtraBars.BarDockControl barDockControlTop;
    private DevExpress.XtraBars.BarDockControl barDockControlBottom;
    private DevExpress.XtraBars.BarDockControl barDockControlLeft;
    private DevExpress.XtraBars.BarDockControl barDockControlRight;
    private DevExpress.XtraBars.BarButtonItem barButtonCreateNew;
    private DevExpress.XtraBars.Docking.DockManager dockManager1;
    private DevExpress.XtraBars.Docking.DockPanel PropertiesDockPanel;
    private DevExpress.XtraBars.Docking.ControlContainer PropertiesDockPanelContainer;
    private System.Windows.Forms.ImageList imageList1;
    private DevExpress.XtraBars.Docking2010.DocumentManager documentManager1;
    private DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView tabbedView1;
    private DevExpress.XtraBars.BarButtonItem barButtonSaveToOrigin;
    private DevExpress.XtraBars.Bar barMenu;
    private DevExpress.XtraBars.BarSubItem FileMenuItem;
    private DevExpress.XtraBars.BarSubItem EditMenuItem;
    private DevExpress.XtraBars.BarSubItem ViewMenuItem;
    private DevExpress.XtraBars.BarSubItem HelpMenuItem;
    private DevExpress.XtraBars.BarButtonItem barMenuFileOpen;
    private DevExpress.XtraBars.BarButtonItem barMenuFileToOrigin;
    private DevExpress.XtraBars.BarButtonItem barMenuFileExit;
    private DevExpress.XtraBars.BarButtonItem barMenuHelpDocumentation;
    private DevExpress.XtraBars.BarButtonItem barMenuHelpAbout;
    private DevExpress.XtraBars.BarButtonItem barMenuFileNew;
    private DevExpress.XtraBars.BarSubItem barMenuFileSave;
    private DevExpress.XtraBars.BarButtonItem barMenuFileSaveAs;
    private DevExpress.XtraBars.BarButtonItem barMenuFileSaveProtectedLibrary;
    private DevExpress.XtraBars.BarButtonItem barMenuFileSaveSnippetAs;
    private DevExpress.XtraBars.Bar barToolSecond;
    private DevExpress.XtraBars.BarButtonItem barButtonFilter;
    private DevExpress.XtraBars.Docking.DockPanel DependenciesDockPanel;
    private DevExpress.XtraBars.Docking.ControlContainer DependenciesDockPanelContainer;
    private DevExpress.XtraBars.BarToggleSwitchItem barToggleSwitchItem1;
    private DevExpress.XtraBars.BarToggleSwitchItem barToggleShowUnit;
    private DevExpress.XtraBars.BarToggleSwitchItem barToggleSwitchItem3;
    private DevExpress.XtraBars.BarSubItem barGeneralPropertiesSubItem;
    private DevExpress.XtraBars.BarButtonItem barButtonPanelProps;
    private DevExpress.XtraBars.BarButtonItem barDependencyItem;
    private DevExpress.XtraBars.BarSubItem barSubItem1;
    private DevExpress.XtraBars.BarSubItem barMenuRecentFilesSubItem;
    private DevExpress.XtraBars.Docking.ControlContainer ErrorPanelContainer;
    private DevExpress.XtraBars.BarCheckItem barToggleErrorPanelItem;
    private DevExpress.XtraBars.Docking.DockPanel ErrorPanel;
    private DevExpress.XtraBars.BarSubItem barSubItemNew;
    private DevExpress.XtraBars.BarButtonItem barSectionButton;
    private DevExpress.XtraBars.BarButtonItem barChannelButton;
    private DevExpress.XtraBars.BarButtonItem barElseCondButton;
    private DevExpress.XtraBars.BarButtonItem barDefaultCondButton;
    private DevExpress.XtraBars.BarButtonItem barIFCondButton;
    private DevExpress.XtraBars.BarButtonItem barIFCondScalarButton;
    private DevExpress.XtraBars.PopupMenu popupMenu1;
    private DevExpress.XtraBars.BarButtonItem Delete_MenuItem;
    private DevExpress.XtraBars.Bar bar1;
    private DevExpress.XtraBars.BarButtonItem barButtonErrPanel;
    private DevExpress.XtraBars.BarButtonItem barButtonDelete;
    private DevExpress.XtraBars.BarButtonItem newCalcSetBarButton;
    private DevExpress.XtraBars.BarButtonItem barMenuCreateNewCalcSet;
    private DevExpress.XtraBars.BarButtonItem barButtonItemOpen;
    private DevExpress.XtraBars.BarButtonItem copyMenuButton;
    private DevExpress.XtraBars.BarButtonItem pasteMenuButton;
    private DevExpress.XtraBars.BarButtonItem cutMenuButton;
    private DevExpress.XtraBars.BarButtonItem createInstanceMenu;
    private DevExpress.XtraBars.BarButtonItem setupUDB;
    private DevExpress.XtraBars.BarSubItem barMenuCreateCalcSet;
    private DevExpress.XtraBars.BarButtonItem barButtonItem1;
    private DevExpress.XtraBars.BarButtonItem barMenuCreateCalcSetFromDll;
    private DevExpress.XtraBars.BarButtonItem calcSetFromDllBarButton;
    private DevExpress.XtraBars.BarButtonItem barButtonItem3;
    private DevExpress.XtraBars.BarSubItem barMenuCreateMappingFile;
    private DevExpress.XtraBars.BarButtonItem barMenuCreateNewMappingFile;
    private DevExpress.XtraBars.BarButtonItem fromMapMenuItem;
    private DevExpress.XtraBars.BarButtonItem findMenuItem;
    private DevExpress.XtraBars.BarButtonItem filterByTagsMenuItem;
    private DevExpress.XtraBars.BarButtonItem deleteTagsMenuItem;
    private DevExpress.XtraBars.BarButtonItem renameTagsMenuItem;
  }
}
