/*
 * Runs the main window of the equation library editor. It opens library files, alone or stacked
 * with patch files, into tabbed DocumentForm children and keeps the menus and toolbar in step with
 * the active tab and its selected tree node. Save, flatten, calc-set and mapping-file commands are
 * routed to the active document. Node-selection events raised by each DocumentForm choose one of
 * several property panes that share one dock container, and currentPropertiesControl remembers
 * which pane is showing. Documents are opened through OpenFile and CreateDocument, which also
 * update the recent-files list held by Manager.Instance. While a TreeListSelectionForm is open,
 * EditorState is SelectionChannels, and OnEditorStateChanged_Handler locks the menus and tabs
 * until that form closes.
 */
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Equation.Library.DataModel;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Environment.Settings;
using BRARANIX.LabCalc.Environment.Utilities;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraTreeList;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace BRARANIX.LabCalc.Equation.Library.UI
{
  public partial class MainEditorForm : XtraForm
  {
    #region Private fields
    // Panes/Views:
    private readonly ChannelPropertiesControl channelPropertiesView = new ChannelPropertiesControl { Dock = DockStyle.Fill, Visible = false, IsReadOnly = true };
    /// <summary>
    /// The panes are created once and reused for every selection. InitializeControls puts the five
    /// property panes into PropertiesDockPanelContainer with Fill docking, so they overlap, and the
    /// Show* methods keep just the current one visible.
    /// </summary>
    private readonly SectionPropertiesControl sectionPropertiesView = new SectionPropertiesControl { Dock = DockStyle.Fill, Visible = false, IsReadOnly = true };
    private readonly ConditionPropertiesControl conditionPropertiesView = new ConditionPropertiesControl { Dock = DockStyle.Fill, Visible = false };
    /// <summary>
    /// The same error pane is given to Manager.Instance.OutputPanel in the constructor and to every
    /// TreeListSelectionForm. Messages written from those places therefore end up in this form's
    /// Output dock.
    /// </summary>
    private readonly ErrorPanelControl errorPanelView = new ErrorPanelControl { Dock = DockStyle.Fill, Visible = true };
    private readonly MultipleSelectionPropertiesControl multipleSelectionPropertiesView = new MultipleSelectionPropertiesControl { Dock = DockStyle.Fill, Visible = false };
    private readonly StoragePropertiesControl storagePropertiesView = new StoragePropertiesControl { Dock = DockStyle.Fill, Visible = false, IsReadOnly = true };
    private readonly DependenciesControl dependenciesView = new DependenciesControl { Dock = DockStyle.Fill, Visible = false };
    /// <summary>
    /// Holds the property pane that is currently in front, and is null until the first single-node
    /// selection. Each Show* method hides the previous pane before it replaces this reference, and
    /// ClearSelectedNodeDependentViews hides the pane but keeps the reference.
    /// </summary>
    private XtraUserControl currentPropertiesControl = null;
    /// <summary>
    /// Created in the constructor and reused by CreateDocument for every load. Each place that
    /// closes it first checks IsSplashFormVisible, because several paths (InitializeControls,
    /// Shown, CreateDocument's catch and finally) can try to close the same wait form.
    /// </summary>
    private SplashScreenManager splashScreen = null;
    private string waitFormDescription = string.Empty;
    /// <summary>
    /// Holds the last SearchForm opened by FindItemClick. Tab activation and the closing of the
    /// last tab close it while it is visible, so it does not stay attached to a document that is no
    /// longer active.
    /// </summary>
    private SearchForm searchForm = null;

    /// <summary>
    /// Filled in MainEditorFormLoad with the FileName of each entry in
    /// Manager.Instance.ListRecentFiles. Duplicates are skipped, and because each name is inserted
    /// at index 0 the order comes out reversed.
    /// </summary>
    private List<string> recentFiles = new List<string>();
    #endregion
    #region Constructor
    /// <summary>
    /// The wait form is shown before InitializeComponent, so it covers designer setup, control
    /// initialization and config loading, and InitializeControls closes it at its end. The whole
    /// body is inside one catch-all, so if a step fails (for example opening a file from the
    /// command line) the window is still created, without that document.
    /// </summary>
    public MainEditorForm()
    {
      try
      {
        splashScreen = new SplashScreenManager(this, typeof(WaitForm), true, true);
        splashScreen.ShowWaitForm();
        splashScreen.SetWaitFormCaption(Strings.PleaseWait);
        splashScreen.SetWaitFormDescription($"{Strings.Loading} {Strings.MainWindow}");
        InitializeComponent();
        InitializeControls();
        tabbedView1.DocumentActivated += DocumentManagerDocumentActivate;
        // The Manager config has to be loaded here because MainEditorFormLoad, which runs after
        // the constructor, reads RenderingFeatures, ListRecentFiles and WorkspaceXmlFilePath from
        // it.
        Manager.Instance.InitializeConfig();
        Manager.Instance.OutputPanel = errorPanelView;
        Manager.Instance.OnEditorStateChanged += OnEditorStateChanged_Handler;
        // get the arguments from the command line:
        string[] args = System.Environment.GetCommandLineArgs();
        // GetCommandLineArgs puts the executable path at index 0, so a length above 1 means at
        // least one real argument. For example, with the arguments a.xml b.xml c.xml, a.xml opens
        // in this window and two more editor processes are started for b.xml and c.xml.
        if (args != null & args.Length > 1)
        {
          // every argument after the first one is opened in a new instance of the application:
          for (int i = 2; i < args.Length; i++)
          {
            string flag = args[i];
            // Each extra path is wrapped in quotes so that a path containing spaces reaches the
            // new process as a single argument. The returned Process is discarded.
            _ = System.Diagnostics.Process.Start(Assembly.GetExecutingAssembly().Location, "\"" + flag + "\"");
          }
          // the first argument is the path to the library.
          var path = args[1];
          string instance = string.Empty;
          // The instance name is derived from the library's file path and is passed on as the -i
          // tag that OpenFile builds.
          Deployment.GetInstanceNameFromFilePath(path, out instance);
          _ = OpenFile(new[] { path }, instance);
        }
      }
      catch (Exception)
      {
      }
    }
    /// <summary>
    /// Evaluates to null when no tab is active or when the active tab's control is not a
    /// DocumentForm. It is read again on every access, so after a tab closes or OpenFile runs it
    /// already points at whichever tab is active then. SaveActiveDocument and Flatten depend on
    /// that.
    /// </summary>
    private DocumentForm ActiveDocument => tabbedView1?.ActiveDocument == null ? null : tabbedView1?.ActiveDocument?.Control as DocumentForm;
    /// <summary>
    /// Runs when Manager.Instance.EditorState changes. Normal enables the four top menus and the
    /// seven toolbar buttons and lets each tab close, activate, float and dock again.
    /// SelectionChannels turns all of these off, so the document a TreeListSelectionForm is working
    /// on cannot be switched away from or closed while that form is open. Any other state returns
    /// without changing anything.
    /// </summary>
    private void OnEditorStateChanged_Handler(object sender, System.EventArgs e)
    {
      // Both lists are built from the current fields on each call, so the handler always acts on
      // the live bar items.
      var menuButtons = new List<BarSubItem> { FileMenuItem, EditMenuItem, ViewMenuItem, HelpMenuItem };
      var barButtons = new List<BarButtonItem> { barButtonCreateNew, barButtonItemOpen, barButtonSaveToOrigin, barButtonFilter, barButtonDelete, newCalcSetBarButton, calcSetFromDllBarButton };
      EditorState state = Manager.Instance.EditorState;
      switch (state)
      {
        case EditorState.Normal:
          foreach (var item in menuButtons)
          {
            item.Enabled = true;
          }

          foreach (var item in barButtons)
          {
            item.Enabled = true;
          }
          // Documents are unlocked through their tab properties rather than their controls, so
          // floating and docking tabs work again as well.
          foreach (var document in tabbedView1.Documents)
          {
            document.Properties.AllowClose = DefaultBoolean.True;
            document.Properties.AllowActivate = DefaultBoolean.True;
            document.Properties.AllowFloat = DefaultBoolean.True;
            document.Properties.AllowDock = DefaultBoolean.True;
          }
          break;
        case EditorState.SelectionChannels:
          foreach (var item in menuButtons)
          {
            item.Enabled = false;
          }
          foreach (var item in barButtons)
          {
            item.Enabled = false;
          }
          foreach (var document in tabbedView1.Documents)
          {
            document.Properties.AllowClose = DefaultBoolean.False;
            document.Properties.AllowActivate = DefaultBoolean.False;
            document.Properties.AllowFloat = DefaultBoolean.False;
            document.Properties.AllowDock = DefaultBoolean.False;
          }
          break;
        default: return;
      }
    }
    /// <summary>
    /// Localize strings in menu items etc.
    /// </summary>
    private void LocalizeUI()
    {
      try
      {
        // ErrorPanel.Text and barToggleErrorPanelItem.Caption are assigned again further down, and
        // those later assignments (Strings.Output) are the values that remain. The catch-all means
        // a string lookup that throws leaves the rest of the captions at their designer values.
        barToggleErrorPanelItem.Caption = Strings.MainEditorForm_BarToggle_ErrorPanelTitle;
        ErrorPanel.Text = Strings.MainEditorForm_ErrorPanelTitle;
        barButtonCreateNew.Caption = Strings.NewLibButtonTooltip;
        barButtonItemOpen.Caption = Strings.Open_Equation_library;
        barButtonSaveToOrigin.Caption = Strings.SaveLibButtonTooltip;
        barButtonFilter.Caption = Strings.EquationLibraryEditor_FilterByTags;
        // menu:
        FileMenuItem.Caption = Strings.File;
        barMenuFileNew.Caption = Strings.New;

        createInstanceMenu.Caption = Strings.CreateInstanceCaption;
        setupUDB.Caption = Strings.MenuItemSetupUDBParameter;

        barMenuFileOpen.Caption = Strings.Open;

        barMenuCreateNewCalcSet.Caption = Strings.NewThreeDots;

        barMenuCreateCalcSetFromDll.Caption = Strings.FromDll;

        barMenuFileSave.Caption = Strings.Save;
        barMenuFileToOrigin.Caption = Strings.Save;

        barMenuFileSaveSnippetAs.Caption = Strings.SaveSnippetAs;

        barMenuFileSaveAs.Caption = Strings.SaveAs;

        barMenuFileSaveProtectedLibrary.Caption = Strings.SaveAsProtectedLibrary;

        barMenuRecentFilesSubItem.Caption = Strings.RecentFiles;
        barMenuFileExit.Caption = Strings.Exit;

        EditMenuItem.Caption = Strings.Edit;

        barSubItemNew.Caption = Strings.New;

        barSectionButton.Caption = Strings.Section;
        barChannelButton.Caption = Strings.Channel;
        barIFCondScalarButton.Caption = Strings.IfScalar;
        barElseCondButton.Caption = Strings.ElseCondition;
        barIFCondButton.Caption = Strings.IfCondition;

        Delete_MenuItem.Caption = Strings.Delete;
        ViewMenuItem.Caption = Strings.View;
        barSubItem1.Caption = Strings.Tree;

        barToggleSwitchItem1.Caption = Strings.ShowDataType;
        barToggleShowUnit.Caption = Strings.ShowUnit;

        barToggleSwitchItem3.Caption = Strings.ShowProperties;

        barGeneralPropertiesSubItem.Caption = Strings.Panels;

        barButtonPanelProps.Caption = Strings.Properties;

        barDependencyItem.Caption = Strings.Dependencies;

        barButtonErrPanel.Caption = Strings.Output;

        HelpMenuItem.Caption = Strings.Help;

        barMenuHelpDocumentation.Caption = Strings.Documentation;

        barMenuHelpAbout.Caption = Strings.About;
        // bar buttons translation:
        barButtonDelete.Caption = Strings.DeleteTooltip;
        barButtonDelete.Hint = Strings.DeleteTooltip;

        newCalcSetBarButton.Caption = Strings.CreateNewCalcSet;

        calcSetFromDllBarButton.Caption = Strings.CreateCalcSetFromDll;
        ErrorPanel.Text = Strings.Output;
        barToggleErrorPanelItem.Caption = Strings.Output;
        Text = Strings.EquationLibraryEditorName;
        barDefaultCondButton.Caption = Strings.StringDefaultCondition;
        barToolFirst.Text = Strings.ELOpsCaption;
        barMenu.Text = Strings.MainMenuSettingsCaption;
        barToolSecond.Text = Strings.ELNodeOpsCaption;
        PropertiesDockPanel.Text = Strings.Properties;
        DependenciesDockPanel.Text = Strings.Dependencies;
        barMenuCreateCalcSet.Caption = Strings.CreateCalcSet;
        barMenuCreateMappingFile.Caption = Strings.CreateMappingFile;
        barMenuCreateNewMappingFile.Caption = Strings.NewThreeDots;
        fromMapMenuItem.Caption = Strings.FromMapMenuCaption;
        // Items that open a dialog get "..." appended at run time, while the other captions come
        // straight from Strings.
        findMenuItem.Caption = $"{Strings.Find}...";
        filterByTagsMenuItem.Caption = $"{Strings.EquationLibraryEditor_FilterByTags}...";
        deleteTagsMenuItem.Caption = $"{Strings.EquationLibraryEditor_DeleteTags}...";
        renameTagsMenuItem.Caption = $"{Strings.EquationLibraryEditor_RenameTags}...";
      }
      catch (Exception)
      {
      }
    }
    /// <summary>
    /// SaveActiveDocument asks the active DocumentForm to save itself. SaveDocument returns error
    /// text, empty on success, and puts the path it actually wrote into connection. Temp-file
    /// documents (new libraries) pass true as the extra argument. If the save landed at a different
    /// path, the tab is closed and reopened from that path, so the editor then points at the saved
    /// file and the file is listed in recent files.
    /// </summary>
    private void SaveActiveDocument()
    {
      string errorSaving = string.Empty;
      string connection = string.Empty;
      try
      {
        if (ActiveDocument == null)
        {
          return;
        }
        // Only the non-temp branch refreshes the save buttons directly. After a temp save, the
        // reopen block below sets them from the new document.
        if (ActiveDocument.IsTempFile)
        {
          errorSaving = ActiveDocument.SaveDocument(out connection, true);
        }
        else
        {
          errorSaving = ActiveDocument.SaveDocument(out connection);
          // After a successful save IsChanged is expected to be false, so both Save-to-origin
          // items grey out until the next edit.
          barMenuFileToOrigin.Enabled = ActiveDocument.IsChanged;
          barButtonSaveToOrigin.Enabled = ActiveDocument.IsChanged;
        }
        // Example: a new library at a temp path saved to C:\Libs\x.xml returns that path. It
        // differs from the accessor's temp connection and there is no error, so the temp tab
        // closes and x.xml opens in a fresh tab under its own instance name.
        if (!ActiveDocument.EquationAccessor.Connection.Equals(connection) && string.IsNullOrWhiteSpace(errorSaving))
        {
          string instance;
          Deployment.GetInstanceNameFromFilePath(connection, out instance);
          // The old tab is closed before OpenFile runs, so the new document is used through newDoc
          // and not through ActiveDocument.
          ActiveDocument.Close();
          waitFormDescription = Strings.LoadingLibrary;
          var selectedfilePath = new[] { connection };
          var newDoc = OpenFile(selectedfilePath, instance);
          // The reopened document is saved once more straight away and the returned error text is
          // ignored. Its IsChanged then drives the two save items below.
          _ = newDoc.SaveDocument(out connection);
          this.tabbedView1.ActivateDocument(newDoc);
          barButtonSaveToOrigin.Enabled = newDoc.IsChanged;
          barMenuFileToOrigin.Enabled = newDoc.IsChanged;
        }
        // The message box appears only for error text returned by SaveDocument or for a
        // NullReferenceException. Other exceptions end the save without a message.
        if (!string.IsNullOrEmpty(errorSaving))
        {
          XtraMessageBox.Show(errorSaving,
            Strings.SaveFileFailed + " - " + Strings.LibraryEditor, MessageBoxButtons.OK);
        }
      }
      catch (NullReferenceException exception)
      {
        XtraMessageBox.Show(exception.Message,
          Strings.SaveFileFailed + " - " + Strings.LibraryEditor, MessageBoxButtons.OK);
      }
      catch (Exception)
      {
      }
    }
    /// <summary>
    /// direction is passed as SelectNextControl's forward flag, with tabStopOnly off and nested and
    /// wrap on. A Tab key inside a document's tree therefore moves focus to the next or previous
    /// control after that document in the form's tab order. The loop finds the tab whose control is
    /// the same object as currentDoc.
    /// </summary>
    private void TreeViewTabKeyPressed(bool direction, DocumentForm currentDoc)
    {
      try
      {
        foreach (var doc in tabbedView1.Documents)
        {
          if (doc.Control is DocumentForm && (DocumentForm)doc.Control == currentDoc)
          {
            this.SelectNextControl(doc.Control, direction, false, true, true);
          }
        }
      }
      catch (Exception)
      {
      }
    }
    /// <summary>
    /// Puts the accessor at the top of Manager.Instance.ListRecentFiles and returns docHeader,
    /// which CreateDocument passes to InitializeTree as the document caption. A library with
    /// stacked patches becomes a "Collection" entry that lists every file, and a plain library
    /// becomes a single-path entry named after its path.
    /// </summary>
    private void SaveFileToRecent(Storage.IEquationAccessor accessor, out string docHeader)
    {
      var filePaths = new List<string>();
      docHeader = string.Empty;
      // add all file paths from the stack to the filePaths list starting with the bottom element.
      var stack = accessor.StackOfPatches;
      // A non-empty StackOfPatches means the document is a base library with patches on top. Stack
      // elements that are null or have an empty Connection are left out.
      if (stack.Length != 0)
      {
        foreach (var elem in stack)
        {
          if (elem == null || string.IsNullOrEmpty(elem.Connection))
          {
            continue;
          }
          filePaths.Add(elem.Connection);
        }
        filePaths.Add(accessor.Connection);
        // Example: a stack [p0, p1] gives [p0, p1, main] before Reverse and [main, p1, p0] after
        // it. MenuRecentFileClick rebuilds the list in this same order when it looks for an open
        // tab, and FilesPaths[0], the main file, supplies the instance name.
        filePaths.Reverse();
        // Each pass removes whatever is at index 9 until the count is 10. With 12 entries, two
        // passes bring it to 10, and the insert below then makes 11.
        while (Manager.Instance.ListRecentFiles.Count > 10)
        {
          Manager.Instance.ListRecentFiles.RemoveAt(9);
        }

        // The header includes DateTime.Now, so two openings of the same collection produce
        // different captions. Older matching entries are found with RecentFileItem.Equals against
        // newDocument, not by comparing header text.
        docHeader = $"Collection ( {DateTime.Now.ToString()} ) {Path.GetFileNameWithoutExtension(accessor.Connection)}";
        var newDocument = new RecentFileItem(docHeader, filePaths);
        // The list is iterated through a ToArray copy so that entries can be removed from the live
        // list during the loop.
        foreach (var element in Manager.Instance.ListRecentFiles.ToArray())
        {
          if (!element.Equals(newDocument))
          {
            continue;
          }

          Manager.Instance.ListRecentFiles.Remove(element);
        }
        // A second RecentFileItem with the same header and paths is inserted here, while
        // newDocument served only for the comparison.
        Manager.Instance.ListRecentFiles.Insert(0, new RecentFileItem(docHeader, filePaths)); // put the current collection on the top of the list.
        return;
      }

      while (Manager.Instance.ListRecentFiles.Count > 10)
      {
        Manager.Instance.ListRecentFiles.RemoveAt(9);
      }
      // For a single file, any entry whose FileName equals the path under ordinal, case-sensitive
      // string.Equals is removed, and the path is then inserted at the top. Reopening C:\L\a.xml
      // thus moves it to the front, and docHeader becomes a.xml.
      foreach (var rents in Manager.Instance.ListRecentFiles.ToArray())
      {
        if (rents.FileName.Equals(accessor.Connection))
        {
          Manager.Instance.ListRecentFiles.Remove(rents);
        }
      }
      Manager.Instance.ListRecentFiles.Insert(0, new RecentFileItem(accessor.Connection, new List<string> { accessor.Connection })); // put the current file on the top of the list.
      docHeader = Path.GetFileName(accessor.Connection);
    }
    /// <summary>
    /// Reads the saved rendering flags into the three Tree toggles, disables the node-creation and
    /// delete items until a node is selected, restores the saved bar layout and then localizes.
    /// LocalizeUI runs after the restore, so the localized captions are the last ones set.
    /// </summary>
    private void MainEditorFormLoad(object sender, EventArgs e)
    {
      try
      {
        barToggleSwitchItem1.Checked = (Manager.Instance.RenderingFeatures).HasFlag(NodeRenderingFeatures.ShowDataType);
        barToggleShowUnit.Checked = (Manager.Instance.RenderingFeatures).HasFlag(NodeRenderingFeatures.ShowUnit);
        barToggleSwitchItem3.Checked = (Manager.Instance.RenderingFeatures).HasFlag(NodeRenderingFeatures.ShowProperties);
        barSubItemNew.Enabled = false;
        barSectionButton.Enabled = false;
        barChannelButton.Enabled = false;
        barElseCondButton.Enabled = false;
        barDefaultCondButton.Enabled = false;
        barIFCondButton.Enabled = false;
        barIFCondScalarButton.Enabled = false;
        Delete_MenuItem.Enabled = false;
        RestoreDocumentManagerLayout();
        LocalizeUI();
        // Skips names already in recentFiles, so a path that appears twice in the Manager list is
        // kept once.
        foreach (RecentFileItem item in Manager.Instance.ListRecentFiles)
        {
          if (recentFiles.Contains(item.FileName))
          {
            continue;
          }

          recentFiles.Insert(0, item.FileName);
        }
      }
      catch (Exception)
      {
      }
    }
    /// <summary>
    /// Only ORs in the flags of toggles that are checked. The toggle handlers already clear a flag
    /// as soon as its switch is turned off, so Manager's value is current before it is saved. The
    /// layout goes to the same WorkspaceXmlFilePath that RestoreDocumentManagerLayout reads at the
    /// next start.
    /// </summary>
    private void MainEditorFormFormClosed(object sender, FormClosedEventArgs e)
    {
      try
      {
        if (barToggleSwitchItem1.Checked)
        {
          Manager.Instance.RenderingFeatures |= NodeRenderingFeatures.ShowDataType;
        }
        if (barToggleShowUnit.Checked)
        {
          Manager.Instance.RenderingFeatures |= NodeRenderingFeatures.ShowUnit;
        }
        if (barToggleSwitchItem3.Checked)
        {
          Manager.Instance.RenderingFeatures |= NodeRenderingFeatures.ShowProperties;
        }
        // save config settings
        Manager.Instance.Save();
        // save the layout of the workspace
        barManager1.SaveLayoutToXml(Manager.Instance.WorkspaceXmlFilePath);
      }
      catch (Exception)
      {
      }
    }
    /// <summary>
    /// Attached to GetItemData in InitializeControls, so the Recent Files submenu is rebuilt from
    /// Manager.Instance.ListRecentFiles each time it opens. A collection with more than one path
    /// becomes a nested submenu whose items open single files, and a one-path entry becomes a plain
    /// button. BeginUpdate and EndUpdate batch the changes into one redraw.
    /// </summary>
    private void BarRecentFilesSubItemOnPopup(object sender, EventArgs e)
    {
      try
      {
        barManager1.BeginUpdate();
        // Existing links are cleared first so that rebuilding the submenu does not add a second
        // copy of every entry.
        barMenuRecentFilesSubItem.ClearLinks();
        if (Manager.Instance.ListRecentFiles.Count > 0)
        {
          foreach (var element in Manager.Instance.ListRecentFiles)
          {
            if (element.FilesPaths.Count > 1)
            {
              var link = new BarSubItem(barManager1, element.FileName);
              link.Tag = element;
              // Clicking the collection submenu itself opens the whole stack through
              // MenuRecentFileClick, while the child items open one file each through
              // OpenSingleRecentPatch.
              link.ItemClick += MenuRecentFileClick;
              barMenuRecentFilesSubItem.AddItems(new BarItem[] { link });
              foreach (var path in element.FilesPaths)
              {
                var item = new BarButtonItem(barManager1, path);
                item.Tag = path;
                item.ItemClick += OpenSingleRecentPatch;
                link.AddItem(item);
              }
            }
            else
            {
              var link = new BarButtonItem(barManager1, element.FileName);
              link.Tag = element;
              link.ItemClick += MenuRecentFileClick;
              barMenuRecentFilesSubItem.AddItems(new BarItem[] { link });
            }
          }
        }
        else
        {
          // With no recent files, a single blank item is added so the submenu still has something
          // to drop down.
          var item = new BarButtonItem(barManager1, string.Empty);
          barMenuRecentFilesSubItem.AddItems(new BarItem[] { item });
        }
        barManager1.EndUpdate();
      }
      catch (Exception)
      {
      }
    }
    /// <summary>
    /// Opens a recent entry. If a tab already shows the same file stack, the entry moves to the top
    /// of the list and that tab is activated. Otherwise all of the entry's paths are opened
    /// together as one document. The RecentFileItem comes from the clicked item's Tag, set in
    /// BarRecentFilesSubItemOnPopup.
    /// </summary>
    private void MenuRecentFileClick(object sender, ItemClickEventArgs e)
    {
      var manager = sender as BarManager;
      manager?.CloseMenus();
      var tag = e?.Item?.Tag as RecentFileItem;
      if (tag == null)
      {
        return;
      }

      try
      {
        // Searches the open tabs for one whose file stack matches the clicked entry before
        // anything is opened again.
        if (tabbedView1.Documents != null && tabbedView1.Documents.Count > 0)
        {
          foreach (var doc in tabbedView1.Documents)
          {
            var form = doc.Control as DocumentForm;
            if ((form) is null || form.EquationAccessor == null)
            {
              continue;
            }

            // Rebuilds the open tab's paths in the same order SaveFileToRecent stores them. A
            // stack [p0, p1] reversed and prefixed with the main connection gives [main, p1, p0].
            var paths = new List<string>();
            if (form.EquationAccessor.StackOfPatches.Length != 0)
            {
              foreach (var element in form.EquationAccessor.StackOfPatches)
              {
                paths.Add(element.Connection);
              }
            }
            paths.Reverse();
            paths.Insert(0, form.EquationAccessor.Connection);
            var visitedDocument = new RecentFileItem(form.EquationAccessor.Connection, paths);

            // Whether the open tab matches the clicked entry is left to RecentFileItem.Equals.
            if (!tag.Equals(visitedDocument))
            {
              continue;
            }

            var elem = tag;
            // The existing entry object moves to the top of the list, so its header and timestamp
            // stay as they were.
            _ = Manager.Instance.ListRecentFiles.Remove(tag);
            Manager.Instance.ListRecentFiles.Insert(0, elem);
            this.tabbedView1.Controller.Activate(doc);
            return;
          }
        }
        // FilesPaths[0] is the main library path, so the instance name is derived from that file.
        string instance = null;
        waitFormDescription = Strings.LoadingLibrary;
        Deployment.GetInstanceNameFromFilePath(tag.FilesPaths[0], out instance);
        DocumentForm newDoc = OpenFile(tag.FilesPaths.ToArray(), instance);
        
        // If OpenFile returns null because the library failed to load, dereferencing newDoc
        // throws, and the catch below ends the click without a message.
        barMenuFileToOrigin.Enabled = newDoc.IsChanged;
        barButtonSaveToOrigin.Enabled = newDoc.IsChanged;
      }
      catch (Exception)
      {
        return;
      }
    }
    /// <summary>
    /// Opens one file taken from a collection entry on its own. A file that no longer exists
    /// produces a message and has its link removed from the submenu that is open. A tab counts as a
    /// match only when it shows exactly this file with no patches, so a collection that includes
    /// the file does not match.
    /// </summary>
    private void OpenSingleRecentPatch(object sender, ItemClickEventArgs e)
    {
      string filePath = e.Item.Tag as string;
      if (!File.Exists(filePath))
      {
        XtraMessageBox.Show(string.Format(Strings.OpenFileError, filePath),
          Strings.FileIsRemovedOrLocked, MessageBoxButtons.OK);
        barMenuRecentFilesSubItem.RemoveLink(e.Link);
        return;
      }
      if (tabbedView1.Documents != null && tabbedView1.Documents.Count > 0)
      {
        foreach (var doc in tabbedView1.Documents)
        {
          var form = doc.Control as DocumentForm;
          if ((form) is null || !form.EquationAccessor.Connection.Equals(filePath) || form.EquationAccessor.StackOfPatches.Length != 0)
          {
            continue;
          }

          // A one-path item equal to this file is built so that the existing entry can be found
          // with Remove and moved to the top.
          var elem = new RecentFileItem(filePath, new List<string> { filePath });
          _ = Manager.Instance.ListRecentFiles.Remove(elem);
          Manager.Instance.ListRecentFiles.Insert(0, elem);
          this.tabbedView1.Controller.Activate(doc);
          return;
        }
      }
      // When no matching tab exists, the file opens by itself, and OpenFile then records it in
      // recent files through CreateDocument.
      Deployment.GetInstanceNameFromFilePath(filePath, out var instance);
      OpenFile(new[] { filePath }, instance);
    }
    /// <summary>
    /// Runs when the focused node of a document's tree changes. Multi-selections return at once,
    /// since MultipleNodesSelected handles them. A null node or tag clears the panes. Otherwise the
    /// save items are refreshed, validation errors of the selected entity go to the output pane,
    /// the pane for that entity type is shown, and the dependencies pane is filled.
    /// </summary>
    private void TreeViewCurrentNodeChangedHandler(object sender, EntityNodeEventArgs e)
    {
      try
      {
        // Any exception from reading the event arguments is ignored, and processing continues with
        // the checks below.
        if (e != null && !e.OneOrLessNodesSelected)
        {
          return;
        }
      }
      catch
      {
        // ignored
      }
      // Reached with a null e only if the check above threw; in that case this line throws outside
      // the try blocks.
      if (e.Node == null || e.Node.Tag == null)
      {
        ClearViews();
        return;
      }
      try
      {
        if (ActiveDocument != null)
        {
          // Save to origin is enabled only for a library that is not a calc set and has unsaved
          // changes. The non-short-circuit & evaluates both operands.
          barButtonSaveToOrigin.Enabled = !ActiveDocument.Storage.IsCalcSet & ActiveDocument.IsChanged;
          barMenuFileToOrigin.Enabled = !ActiveDocument.Storage.IsCalcSet & ActiveDocument.IsChanged;
        }
        // The tag is cast to EquationStorageEntity to read EntityType, and each case then casts it
        // again to the concrete type it needs.
        var entity = (e.Node.Tag as EquationStorageEntity).EntityType;
        switch (entity)
        {
          case Storage.EquationEntity.Storage:
            ShowStoragePropertiesView(e);
            barButtonDelete.Enabled = false;
            break;
          case Storage.EquationEntity.Section:
            var section = e.Node.Tag as EquationSection;
            // For a section, the dependency errors of every invalid channel it contains are
            // written, not just those of the first invalid one.
            if (section.Channels != null && section.Channels.Count > 0)
            {
              foreach (var channel in section.Channels)
              {
                if (channel.Valid)
                {
                  continue;
                }

                foreach (string error in channel.DependencyErrors)
                {
                  errorPanelView.WriteLog(error + "\n");
                }
              }
            }
            ShowSectionPropertiesView(e);
            break;
          case Storage.EquationEntity.Channel:
            // add channel errors to the output panel.
            var channel2 = e.Node.Tag as EquationChannel;
            if (!channel2.Valid)
            {
              foreach (string error in channel2.DependencyErrors)
              {
                errorPanelView.WriteLog(error + "\n");
              }
            }
            ShowChannelPropertiesView(e);
            break;
          case Storage.EquationEntity.Condition:
            var condition = e.Node.Tag as EquationCondition;
            // Only vector logical-expression conditions write their two error texts. Each text is
            // followed by a newline, so an empty error still adds a blank line.
            if (condition.ConditionType == EquationConditionType.LogicalExpressionVector)
            {
              errorPanelView.WriteLog(condition.EquationConditionError + "\n");
              errorPanelView.WriteLog(condition.EquationExpressionError + "\n");
            }
            ShowConditionPropertiesView(e);
            break;
          // Entity types other than these four hide the panes and skip the dependency refresh
          // below.
          default:
            ClearSelectedNodeDependentViews();
            return;
        }
        // SetDependencies fills the dependencies pane from the node and returns error text, which
        // is empty on success.
        var dependencyError = dependenciesView.SetDependencies(e.Node);
        if (!string.IsNullOrEmpty(dependencyError))
        {
          errorPanelView.WriteLog(dependencyError);
        }
      }
      catch (Exception exception)
      {
        Trace.WriteLine(exception.StackTrace);
      }
    }
    /// <summary>
    /// Detaches the four single-entity panes from their models and disables Delete and the New
    /// submenu. It then hides whichever pane is in front and the dependencies pane. Called when no
    /// node is selected and when the active document closes.
    /// </summary>
    private void ClearViews()
    {
      try
      {
        if (storagePropertiesView != null)
        {
          storagePropertiesView.SetModel(null);
        }
        if (sectionPropertiesView != null)
        {
          sectionPropertiesView.SetModel(null);
        }
        if (channelPropertiesView != null)
        {
          string errorText = string.Empty;
          channelPropertiesView.SetModel(null, errorText);
        }
        if (conditionPropertiesView != null)
        {
          conditionPropertiesView.SetModel(null);
        }
        // With no node selected there is nothing to delete or to add children to, so these stay
        // off until the next selection turns them on.
        Delete_MenuItem.Enabled = false;
        barButtonDelete.Enabled = false;
        barSubItemNew.Enabled = false;
        ClearSelectedNodeDependentViews();
      }
      catch
      {
        // ignored
      }
    }
    /// <summary>
    /// Keeps the ShowDataType bit in Manager.Instance.RenderingFeatures in step with the switch,
    /// then repaints the tree in every open tab, not just the active one.
    /// </summary>
    private void ShowChannelDataTypeCheckedChanged(object sender, ItemClickEventArgs e)
    {
      try
      {
        if (e.Item is BarToggleSwitchItem item)
        {
          if (item.Checked)
          {
            Manager.Instance.RenderingFeatures |= NodeRenderingFeatures.ShowDataType;
          }
          else
          {
            // ANDing with the complement clears only this bit. ShowDataType|ShowUnit with
            // ShowDataType removed leaves ShowUnit.
            Manager.Instance.RenderingFeatures &= ~NodeRenderingFeatures.ShowDataType; // remove type feature.
          }

          // Invalidate repaints each tree, so every document shows the changed rendering at once.
          foreach (var doc in tabbedView1.Documents)
          {
            if (doc.Control is DocumentForm)
            {
              (doc.Control as DocumentForm).TreeList.Invalidate();
            }
          }
        }
      }
      catch (Exception)
      {
      }
    }
    /// <summary>
    /// Works the same way as the data-type switch, but for the ShowUnit bit.
    /// </summary>
    private void ShowChannelUnitCheckedChanged(object sender, ItemClickEventArgs e)
    {
      try
      {
        if (e.Item is BarToggleSwitchItem item)
        {
          if (item.Checked)
          {
            Manager.Instance.RenderingFeatures |= NodeRenderingFeatures.ShowUnit;
          }
          else
          {
            Manager.Instance.RenderingFeatures &= ~NodeRenderingFeatures.ShowUnit; // remove units feature.
          }

          foreach (var doc in tabbedView1.Documents)
          {
            if (doc.Control is DocumentForm)
            {
              (doc.Control as DocumentForm).TreeList.Invalidate();
            }
          }
        }
      }
      catch (Exception)
      {
      }
    }
    /// <summary>
    /// Works the same way as the data-type switch, but for the ShowProperties bit.
    /// </summary>
    private void ShowPropertiesCheckedChanged(object sender, ItemClickEventArgs e)
    {
      try
      {
        if (e.Item is BarToggleSwitchItem item)
        {
          if (item.Checked)
          {
            Manager.Instance.RenderingFeatures |= NodeRenderingFeatures.ShowProperties;
          }
          else
          {
            Manager.Instance.RenderingFeatures &= ~NodeRenderingFeatures.ShowProperties; // remove properties feature.
          }
          foreach (var doc in tabbedView1.Documents)
          {
            if (doc.Control is DocumentForm)
            {
              (doc.Control as DocumentForm).TreeList.Invalidate();
            }
          }
        }
      }
      catch (Exception)
      {
      }
    }
    /// <summary>
    /// Show brings the Properties panel back after the user has closed or hidden it.
    /// </summary>
    private void MenuPanelsPropertiesClick(object sender, ItemClickEventArgs e)
    {
      try
      {
        PropertiesDockPanel.Show();
      }
      catch (Exception)
      {
      }
    }
    /// <summary>
    /// OpenForm supplies an EquationStorage. If a tab for that storage already exists, it is
    /// activated and moved to the top of recent files. Otherwise a new document is created, put
    /// into read-only mode for a protected library, shown, and given the window title and
    /// save-button state.
    /// </summary>
    private void MenuOpenItemClick(object sender, ItemClickEventArgs e)
    {
      try
      {
        var form = new OpenForm(LookAndFeel);
        var result = form.ShowDialog(this);
        if (result == DialogResult.Cancel)
        {
          return;
        }
        DocumentForm activeDoc = null;
        // newDoc serves only as the lookup key for GetBaseDocument, and when a tab is found it is
        // not shown or added.
        var newDoc = new DocumentForm(form.Storage);
        var doc = tabbedView1.GetBaseDocument(newDoc);
        if (doc != null)
        {
          this.tabbedView1.Controller.Activate(doc);
          activeDoc = doc.Control as DocumentForm;
          SaveFileToRecent(activeDoc.EquationAccessor, out _);
          return;
        }
        // CreateDocument records the file in recent files and returns null if loading fails, which
        // the null checks below allow for.
        activeDoc = CreateDocument(form.Storage);
        // Protection is decided from the storage's connection path, and a protected library opens
        // read-only.
        if (StorageXML.EquationLibrary.IsProtectedEquationLibrary(form.Storage.Provider.Connection))
        {
          activeDoc?.SetReadOnlyMode(true);
        }
        activeDoc?.Show();
        if (activeDoc != null)
        {
          this.Text = string.Format(Strings.EquationLibraryEditorFileName, $"{activeDoc.Text}") +
                      (string.IsNullOrWhiteSpace(Manager.Instance.UDB)
                        ? string.Empty
                        : " [UDB: " + Manager.Instance.UDB + "]");
          this.barMenuFileToOrigin.Enabled = activeDoc.IsChanged;
          this.barButtonSaveToOrigin.Enabled = activeDoc.IsChanged;
        }
      }
      catch (Exception exception)
      {
        this.errorPanelView.WriteLog(exception.Message);
      }
    }
    /// <summary>
    /// Reserves a new library file name in the system temp folder, opens it under the instance name
    /// "NoInstance" and saves it at once so that the file exists on disk. Because the document is a
    /// temp file, CreateDocument keeps it out of recent files, and its first Save to origin goes
    /// through the temp branch of SaveActiveDocument.
    /// </summary>
    private void MenuNewEquationLibraryClick(object sender, ItemClickEventArgs e)
    {
      try
      {
        string filePath = string.Empty;
        // The helper returns error text, empty on success, and gives the chosen path through
        // filePath.
        string fileCreationError = ELReusableOperations.CreateLibraryFileName(new DirectoryInfo(Path.GetTempPath()), out filePath);
        if (string.IsNullOrWhiteSpace(fileCreationError))
        {
          waitFormDescription = Strings.CreatingEquationLibrary;
          // OpenFile can return null, so the save is skipped when the document failed to load.
          var doc = OpenFile(new[] { filePath }, "NoInstance");
          doc?.EquationAccessor.Save();
        }
        else
        {
          XtraMessageBox.Show(fileCreationError, Strings.CreateNewLibrary,
            MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
      }
      catch (Exception)
      {
      }
    }
    /// <summary>
    /// Both the toolbar button and the File &gt; Save to origin item, each bound to Ctrl+S, end up
    /// here.
    /// </summary>
    private void MenuSaveToOriginClick(object sender, ItemClickEventArgs e)
    {
      this.SaveActiveDocument();
    }
    private void MenuPanelsDependenciesClick(object sender, ItemClickEventArgs e)
    {
      try
      {
        DependenciesDockPanel.Show();
      }
      catch (Exception)
      {
      }
    }
    /// <summary>
    /// Save as goes through Flatten with its defaults: the active document is written to the chosen
    /// file with FlattenAll and then reopened from that file.
    /// </summary>
    private void SaveAsClick(object sender, ItemClickEventArgs e)
    {
      try
      {
        this.Flatten();
      }
      catch (Exception)
      {

      }
    }
    /// <summary>
    /// Same as Save as, except that Flatten writes a temporary flattened file, encrypts it to the
    /// chosen name and deletes the temporary file.
    /// </summary>
    private void SaveProtectedLibraryClick(object sender, ItemClickEventArgs e)
    {
      try
      {
        this.Flatten(saveProtected: true);
      }
      catch (Exception)
      {

      }
    }
    /// <summary>
    /// Opens the selection form that saves a subset of the active document as a snippet. At most
    /// one TreeListSelectionForm is kept, found by name in Application.OpenForms, and an existing
    /// one is shown again. The calc-set and mapping commands are switched off afterwards. The form
    /// receives the lists of those items and the output pane.
    /// </summary>
    private void OnSaveSnippetAsClick(object sender, ItemClickEventArgs e)
    {
      // The lookup is by the form's Name, so a disposed or closed instance is replaced with a new
      // one.
      var openForm = System.Windows.Forms.Application.OpenForms["TreeListSelectionForm"] as TreeListSelectionForm;
      if (openForm == null || openForm.IsDisposed)
      {
        var snippetViewModel = new ELSnippetViewModel(ActiveDocument.Storage);
        // EditorState is set before the form is built, so the editor-state handler locks menus and
        // tabs while the selection is in progress. The FormClosed lambda sets it back to Normal.
        Manager.Instance.EditorState = EditorState.SelectionChannels;
        var form = new TreeListSelectionForm(ActiveDocument, snippetViewModel, LookAndFeel, new List<BarButtonItem> { newCalcSetBarButton, calcSetFromDllBarButton },
          new List<BarButtonItem> { barMenuCreateNewCalcSet, barMenuCreateCalcSetFromDll, barMenuCreateNewMappingFile },
          new List<BarSubItem> { barMenuCreateCalcSet, barMenuCreateMappingFile }, errorPanelView);
        form.ShowInTaskbar = true;
        // Resetting EditorState here is what unlocks the main window, whichever way the selection
        // form is closed.
        form.FormClosed += (o, ee) =>
        {
          Manager.Instance.EditorState = EditorState.Normal;
        };
        form.Show(this);
      }
      else
      {
        openForm.Show(this);
      }
      // These items stay off while a selection form is open, so a second calc-set or snippet
      // selection cannot start in parallel.
      newCalcSetBarButton.Enabled = false;
      calcSetFromDllBarButton.Enabled = false;
      barMenuCreateNewCalcSet.Enabled = false;
      barMenuCreateCalcSet.Enabled = false;
      barMenuCreateCalcSetFromDll.Enabled = false;
      barMenuCreateMappingFile.Enabled = false;
      barMenuCreateNewMappingFile.Enabled = false;
    }
    /// <summary>
    /// A null base and an empty name start a calc set from scratch. The DLL route passes a base
    /// storage and the DLL's name instead.
    /// </summary>
    private void MenuCreateCalcSetButtonClickEventHandler(object sender, ItemClickEventArgs e)
    {
      this.CreateCalcSet(null, string.Empty);
    }
    /// <summary>
    /// The documentation is expected at Help\index.html under the LabCalc deployment root. A
    /// missing folder or entry file produces an error box, and otherwise the file is opened through
    /// the shell.
    /// </summary>
    private void MenuDocumentationClick(object sender, ItemClickEventArgs e)
    {
      try
      {
        // path to deployment root folder + Help
        var pathToDocumentation = Path.Combine(Deployment.PathToRootFolderLabCalc, "Help");
        if (!Directory.Exists(pathToDocumentation))
        {
          XtraMessageBox.Show(
            string.Format(Strings.CouldNotFindDirectory0, pathToDocumentation),
            Strings.ErrorOpenHelp, MessageBoxButtons.OK, MessageBoxIcon.Hand);
          return;
        }
        var entryPointDocumentation = Path.Combine(pathToDocumentation, "index.html");
        if (!File.Exists(entryPointDocumentation))
        {
          XtraMessageBox.Show(string.Format(Strings.CouldNotFindFile0, entryPointDocumentation),
            Strings.ErrorOpenHelp, MessageBoxButtons.OK, MessageBoxIcon.Hand);
          return;
        }
        // Process.Start with a file path opens it with the program the system associates with
        // .html files.
        _ = System.Diagnostics.Process.Start(entryPointDocumentation);
      }
      catch (Exception)
      {
      }
    }
    private void MenuAboutClick(object sender, ItemClickEventArgs e)
    {
      try
      {
        AboutBox about = new AboutBox();
        about.ShowDialog();
      }
      catch (Exception)
      {
      }
    }
    private void MenuFileExitItemClick(object sender, ItemClickEventArgs e)
    {
      try
      {
        Close();
      }
      catch (Exception)
      {
      }
    }
    /// <summary>
    /// Asks for confirmation only while AskAQuestionWhenTheMainFormIsClosing is true, and cancels
    /// the close on No. The flag is set back to true afterwards, so a caller that cleared it to
    /// skip the question skips it only once.
    /// </summary>
    private void MainEditorFormFormClosing(object sender, FormClosingEventArgs e)
    {
      try
      {
        if (Manager.Instance.AskAQuestionWhenTheMainFormIsClosing)
        {
          var res = XtraMessageBox.Show(Strings.Wouldyouliketoexit, Strings.CalculationTracker_ButtonExit + " - " + Strings.LibraryEditor, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
          if (res == DialogResult.No)
          {
            e.Cancel = true;
          }
        }
        Manager.Instance.AskAQuestionWhenTheMainFormIsClosing = true;
      }
      catch (Exception)
      {
      }
    }
    /// <summary>
    /// Attached to both the designer's DocumentActivate event and, in the constructor, to
    /// tabbedView1.DocumentActivated, so it runs for each of those events. With an active document
    /// it sets the title and enables the commands that fit that document. A null document means no
    /// tab is active, and the document commands are switched off.
    /// </summary>
    private void DocumentManagerDocumentActivate(object sender, DevExpress.XtraBars.Docking2010.Views.DocumentEventArgs e)
    {
      try
      {
        if (e == null)
        {
          return;
        }

        // The filter button is refreshed first. It may also set the window title, which the
        // assignment below then overwrites with the full title.
        SetFilterButtonState(e.Document?.Control as DocumentForm);
        if (e.Document != null)
        {
          var activeDocument = e.Document.Control as DocumentForm;
          this.Text = string.Format(Strings.EquationLibraryEditorFileName, $"{activeDocument.Text}") +
                      (string.IsNullOrWhiteSpace(Manager.Instance.UDB)
                        ? string.Empty
                        : " [UDB: " + Manager.Instance.UDB + "]");
          // A multi-selection kept from before is applied again so the multiple-selection pane is
          // shown for this tab.
          if (activeDocument.TreeList != null && activeDocument.TreeList.Selection.Count > 1)
          {
            activeDocument.HandleMultipleNodesSelection();
          }
          activeDocument.EnableMenuItems();
          findMenuItem.Enabled = true;
          filterByTagsMenuItem.Enabled = true;
          // Tag delete and rename are enabled only while no tag filter is active on the document.
          deleteTagsMenuItem.Enabled = activeDocument.FilterTags.Count == 0;
          renameTagsMenuItem.Enabled = activeDocument.FilterTags.Count == 0;
          // Calc sets cannot be saved from the Save submenu, and read-only documents cannot use
          // Save as or Save selection as.
          barMenuFileSave.Enabled = !activeDocument.Storage.IsCalcSet;
          var isReadOnlyMode = activeDocument?.IsReadOnlyMode ?? false;
          barMenuFileSaveAs.Enabled = !isReadOnlyMode;
          barMenuFileSaveSnippetAs.Enabled = !isReadOnlyMode;
          barButtonSaveToOrigin.Enabled = !activeDocument.Storage.IsCalcSet & activeDocument.IsChanged;
          barMenuFileToOrigin.Enabled = !activeDocument.Storage.IsCalcSet & activeDocument.IsChanged;
          barSubItemNew.Enabled = activeDocument.MenuNewEnabled;
          Delete_MenuItem.Enabled = !activeDocument.MenuDeleteEnabled;
          newCalcSetBarButton.Enabled = true;
          calcSetFromDllBarButton.Enabled = true;
          barMenuCreateNewCalcSet.Enabled = true;
          barMenuCreateCalcSet.Enabled = true;
          barMenuCreateCalcSetFromDll.Enabled = true;
          barMenuCreateMappingFile.Enabled = true;
          barMenuCreateNewMappingFile.Enabled = true;
          // The search form belongs to the previously active document. It is closed and a new one
          // opened through FindItemClick, which ignores its arguments, for the newly active
          // document.
          if (searchForm != null && searchForm.Visible)
          {
            searchForm.Close();
            FindItemClick(this, null);
          }
        }
        else
        {
          // From here on no tab is active, so the title returns to the plain editor name and the
          // document commands are disabled.
          this.Text = Strings.EquationLibraryEditorName;
          barButtonFilter.Enabled = false;
          // Index 13 is filter.ico in the order that InitializeControls loads the images.
          barButtonFilter.ImageIndex = 13;
          barMenuFileSave.Enabled = false;
          barMenuFileSaveAs.Enabled = false;
          barMenuFileSaveSnippetAs.Enabled = false;
          barButtonSaveToOrigin.Enabled = false;
          barSubItemNew.Enabled = false;
          Delete_MenuItem.Enabled = false;
          newCalcSetBarButton.Enabled = false;
          calcSetFromDllBarButton.Enabled = false;
          barMenuCreateNewCalcSet.Enabled = false;
          barMenuCreateCalcSet.Enabled = false;
          barMenuCreateCalcSetFromDll.Enabled = false;
          barMenuCreateMappingFile.Enabled = false;
          barMenuCreateNewMappingFile.Enabled = false;

          if (searchForm != null && searchForm.Visible)
          {
            searchForm.Close();
          }
        }
      }
      catch (Exception exception)
      {
        this.errorPanelView.WriteLog(exception.Message);
      }
    }
    /// <summary>
    /// Both this check item and the Output entry of the View menu just make the hidden error panel
    /// visible.
    /// </summary>
    private void BarToggleErrorPanelItem_ItemClick(object sender, ItemClickEventArgs e)
    {
      try
      {
        this.ErrorPanel.Visibility = DockVisibility.Visible;
      }
      catch (Exception)
      {
      }
    }
    /// <summary>
    /// The Section and Channel buttons share this handler and pass an empty expression. Which kind
    /// of node is created is left to TreeList_CreateNewNode.
    /// </summary>
    private void BarNewItem_Click(object sender, ItemClickEventArgs e)
    {
      try
      {
        ActiveDocument?.TreeList_CreateNewNode("");
      }
      catch (Exception)
      {
      }
    }
    /// <summary>
    /// Deletes the selected nodes of the active document. The same call sits behind the toolbar
    /// Delete button.
    /// </summary>
    private void Delete_MenuItemClick(object sender, ItemClickEventArgs e)
    {
      try
      {
        ActiveDocument?.TreeList_DeleteNodes();
      }
      catch (Exception exception)
      {
        BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(LogMessageType.SimEngStatus, LogLevel.Verbose, string.Format(Strings.CopyToClipboardFailed, exception.Message));
      }
    }
    /// <summary>
    /// Copy, paste and cut pass the bar event straight on to the active document's tree handlers,
    /// and failures are logged at verbose level.
    /// </summary>
    private void CopyMenuButton_ItemClick(object sender, ItemClickEventArgs e)
    {
      try
      {
        ActiveDocument?.CopyTreeListNodeEventHandler(sender, e);
      }
      catch (Exception exception)
      {
        BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(LogMessageType.SimEngStatus, LogLevel.Verbose, string.Format(Strings.CopyToClipboardFailed, exception.Message));
      }
    }
    private void PasteMenuButton_ItemClick(object sender, ItemClickEventArgs e)
    {
      try
      {
        ActiveDocument?.PasteTreeListNodeEventHandler(sender, e);
      }
      catch (Exception exception)
      {
        BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(LogMessageType.SimEngStatus, LogLevel.Verbose, string.Format(Strings.PasteFromClipboardFailed, exception.Message));
      }
    }
    private void CutMenuButton_ItemClick(object sender, ItemClickEventArgs e)
    {
      try
      {
        ActiveDocument?.CutTreeListNodeEventHandler(sender, e);
      }
      catch (Exception exception)
      {
        BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(LogMessageType.SimEngStatus, LogLevel.Verbose, string.Format(Strings.PasteFromClipboardFailed, exception.Message));
      }
    }
    private void BarErrorPanel_ItemClick(object sender, ItemClickEventArgs e)
    {
      try
      {
        this.ErrorPanel.Visibility = DockVisibility.Visible;
      }
      catch (Exception)
      {
      }
    }
    /// <summary>
    /// The scalar If button passes the same ExpressionIf constant as the regular If button.
    /// BarMenuEdit_Popup shows the scalar one under a condition node and the regular one under a
    /// channel node.
    /// </summary>
    private void BarIFCondScalarButton_ItemClick(object sender, ItemClickEventArgs e)
    {
      try
      {
        ActiveDocument?.TreeList_CreateNewNode(Constants.EL.ExpressionIf);
      }
      catch (Exception)
      {
      }
    }
    private void BarDefaultCondButton_ItemClick(object sender, ItemClickEventArgs e)
    {
      try
      {
        ActiveDocument?.TreeList_CreateNewNode(Constants.EL.ExpressionDefault);
      }
      catch (Exception)
      {
      }
    }
    /// <summary>
    /// Inserts an If condition under the focused channel.
    /// </summary>
    private void BarIFCondButton_ItemClick(object sender, ItemClickEventArgs e)
    {
      try
      {
        ActiveDocument?.TreeList_CreateNewNode(Constants.EL.ExpressionIf);
      }
      catch (Exception)
      {
      }
    }
    /// <summary>
    /// Bound to the Else condition button and inserts an else expression.
    /// </summary>
    private void BarInitCondButton_ItemClick(object sender, ItemClickEventArgs e)
    {
      try
      {
        ActiveDocument?.TreeList_CreateNewNode(Constants.EL.ExpressionElse);
      }
      catch (Exception)
      {
      }
    }
    /// <summary>
    /// Bound to ItemPress rather than ItemClick and does the same as the Edit &gt; Delete item.
    /// </summary>
    private void BarButtonDelete_Click(object sender, ItemClickEventArgs e)
    {
      try
      {
        ActiveDocument?.TreeList_DeleteNodes();
      }
      catch (Exception)
      {
      }
    }
    /// <summary>
    /// to initialize additional settings that are not possible to be made with code generation of the designer
    /// </summary>
    private void InitializeControls()
    {
      // Finishes the setup that the designer code cannot do. It applies the skin, loads the icon
      // files into imageList1 in a fixed order, places the panes into their dock containers, sets
      // the window icon, hooks the recent-files submenu and disables the document commands until a
      // document is active. The wait form is closed at the end, and also in the catch.
      try
      {
        // The skin is applied to the default look and feel, so every form that uses it changes
        // appearance.
        UserLookAndFeel.Default.SetSkinStyle("AP Default");
        var pathToDirWithIconFile = AppDomain.CurrentDomain.BaseDirectory;
        // The position in this array must match the ImageIndex values used by the bar items: 0
        // New, 1 Open, 2 Save, 10 DeleteSelected, 11 CreateCalcSet, 12 CreateCalcSetFromDll and 13
        // filter.
        string[] imagesNames = new[] { "New.ico", "Open.ico", "Save.ico", "Tag.ico", "Remove.ico", "Redo.ico",
          "ArrowPrev.ico", "ArrowNext.ico", "ArrowLevelUp.ico", "ApplicationIcon.ico", "DeleteSelected.ico", "CreateCalcSet.ico", "CreateCalcSetFromDll.ico", "filter.ico", "filter_clear.ico" };
        // placeholder keys, as we need to preserve the order.
        imageList1.Images.SetKeyName(0, "NotFound.ico");
        imageList1.Images.SetKeyName(1, "NotFound.ico");
        imageList1.Images.SetKeyName(2, "NotFound.ico");
        imageList1.Images.SetKeyName(3, "NotFound.ico");
        imageList1.Images.SetKeyName(4, "NotFound.ico");
        imageList1.Images.SetKeyName(5, "NotFound.ico");
        imageList1.Images.SetKeyName(6, "NotFound.ico");
        imageList1.Images.SetKeyName(7, "NotFound.ico");
        imageList1.Images.SetKeyName(8, "NotFound.ico");
        imageList1.Images.SetKeyName(9, "NotFound.ico");
        imageList1.Images.SetKeyName(10, "NotFound.ico");
        imageList1.Images.SetKeyName(11, "NotFound.ico");
        imageList1.Images.SetKeyName(12, "NotFound.ico");
        imageList1.Images.SetKeyName(13, "NotFound.ico");
        imageList1.Images.SetKeyName(14, "NotFound.ico");
        // Icons are read from the application's base directory. SetFilterButtonState later fetches
        // the filter images by the keys filter.ico and filter_clear.ico, while the buttons use the
        // indices above.
        UIImageLoader.DynamicImageListLoad(pathToDirWithIconFile, imagesNames, imageList1);
        // All five property panes go into one container with Fill docking. Only the Visible flag,
        // driven by the Show* methods, decides which one is seen.
        this.PropertiesDockPanelContainer.Controls.Add(this.channelPropertiesView);
        this.PropertiesDockPanelContainer.Controls.Add(this.sectionPropertiesView);
        this.PropertiesDockPanelContainer.Controls.Add(this.conditionPropertiesView);
        this.PropertiesDockPanelContainer.Controls.Add(this.storagePropertiesView);
        this.PropertiesDockPanelContainer.Controls.Add(this.multipleSelectionPropertiesView);
        this.ErrorPanelContainer.Controls.Add(this.errorPanelView);
        this.DependenciesDockPanelContainer.Controls.Add(this.dependenciesView);
        Icon icon = null;
        // Returns error text, empty on success. On failure the form keeps its current icon.
        var result = UIImageLoader.FactoryApplicationIcon("ApplicationIcon.ico", out icon);
        if (string.IsNullOrEmpty(result))
        {
          this.Icon = icon;
        }
        // GetItemData fires just before the submenu opens, so its contents reflect the current
        // recent-files list.
        this.barMenuRecentFilesSubItem.GetItemData += BarRecentFilesSubItemOnPopup;
        this.Delete_MenuItem.Enabled = false;
        this.barButtonDelete.Enabled = false;
        this.barSubItemNew.Enabled = false;
        this.newCalcSetBarButton.Enabled = false;
        this.calcSetFromDllBarButton.Enabled = false;
        this.barMenuCreateNewCalcSet.Enabled = false;
        this.barMenuCreateCalcSet.Enabled = false;
        this.barMenuCreateCalcSetFromDll.Enabled = false;
        this.barMenuCreateMappingFile.Enabled = false;
        this.barMenuCreateNewMappingFile.Enabled = false;
        this.findMenuItem.Enabled = false;
        this.filterByTagsMenuItem.Enabled = false;
        this.deleteTagsMenuItem.Enabled = false;
        this.renameTagsMenuItem.Enabled = false;
        this.barButtonFilter.Enabled = false;
        // The wait form opened in the constructor closes here once the controls are built.
        // MainEditorWindow_Shown closes it too if it is still visible.
        if (this.splashScreen.IsSplashFormVisible)
        {
          this.splashScreen.CloseWaitForm();
        }
      }
      catch (Exception)
      {
        if (this.splashScreen.IsSplashFormVisible)
        {
          this.splashScreen.CloseWaitForm();
        }
      }
    }
    /// <summary>
    /// Hides the current property pane and the dependencies pane but keeps
    /// currentPropertiesControl, so the next Show* call can bring that pane back.
    /// </summary>
    private void ClearSelectedNodeDependentViews()
    {
      try
      {
        currentPropertiesControl?.Hide();
        dependenciesView?.Hide();
      }
      catch (Exception)
      {
      }
    }
    /// <summary>
    /// Binds the storage pane to the selected node, makes it read-only for calc sets or a read-only
    /// document, brings it to the front in place of the previous pane and forces an immediate
    /// repaint with Update.
    /// </summary>
    private void ShowStoragePropertiesView(EntityNodeEventArgs e)
    {
      storagePropertiesView.SetModel(e);
      var storage = e.Node.Tag as EquationStorage;
      // Comparing with == true treats a null storage or a null active document as false, so the
      // pane stays editable in those cases.
      storagePropertiesView.IsReadOnly = storage?.IsCalcSet == true || this.ActiveDocument?.IsReadOnlyMode == true;
      if (currentPropertiesControl != storagePropertiesView)
      {
        currentPropertiesControl?.Hide();
        currentPropertiesControl = storagePropertiesView;
      }
      if (!currentPropertiesControl.Visible)
      {
        currentPropertiesControl.Show();
      }
      storagePropertiesView.Update();
    }
    /// <summary>
    /// Works like the storage pane, but read-only is taken from the section's owning storage.
    /// </summary>
    private void ShowSectionPropertiesView(EntityNodeEventArgs e)
    {
      sectionPropertiesView.SetModel(e);
      var section = e.Node.Tag as EquationSection;
      sectionPropertiesView.IsReadOnly = section?.EquationStorage.IsCalcSet == true || this.ActiveDocument?.IsReadOnlyMode == true;
      if (currentPropertiesControl != sectionPropertiesView)
      {
        currentPropertiesControl?.Hide();
        currentPropertiesControl = sectionPropertiesView;
      }
      if (!currentPropertiesControl.Visible)
      {
        currentPropertiesControl.Show();
      }
    }
    /// <summary>
    /// &amp;&amp; binds tighter than ||, so the pane is read-only for a calc-set channel, or for a
    /// read-only document unless the channel's ReadOnly text is "false" in any letter case.
    /// Example: a read-only document with ReadOnly "False" stays editable, while ReadOnly "true" or
    /// null is locked.
    /// </summary>
    private void ShowChannelPropertiesView(EntityNodeEventArgs e, string error = "")
    {
      channelPropertiesView.SetModel(e, error);
      var channel = e.Node.Tag as EquationChannel;
      channelPropertiesView.IsReadOnly = channel?.Section.EquationStorage.IsCalcSet == true ||
                                         (this.ActiveDocument?.IsReadOnlyMode ?? false) &&
                                         string.Compare(channel?.ReadOnly, "false", true) != 0;
      if (currentPropertiesControl != channelPropertiesView)
      {
        currentPropertiesControl?.Hide();
        currentPropertiesControl = channelPropertiesView;
      }
      if (!currentPropertiesControl.Visible)
      {
        currentPropertiesControl.Show();
      }
    }
    /// <summary>
    /// The multiple-selection pane takes the whole list of selected entities, and read-only depends
    /// only on the document.
    /// </summary>
    private void ShowMultipleSelectionPropertiesView(List<EquationStorageEntity> equationStorageEntities)
    {
      multipleSelectionPropertiesView.SetModel(equationStorageEntities);
      multipleSelectionPropertiesView.IsReadOnly = (this.ActiveDocument?.IsReadOnlyMode == true);
      if (currentPropertiesControl != multipleSelectionPropertiesView)
      {
        currentPropertiesControl?.Hide();
        currentPropertiesControl = multipleSelectionPropertiesView;
      }
      if (!currentPropertiesControl.Visible)
      {
        currentPropertiesControl.Show();
      }
    }
    /// <summary>
    /// Unlike the other panes, the condition pane is disabled as a whole instead of being put into
    /// read-only mode. A condition whose ReadOnly text is "false" in any case stays enabled even in
    /// a read-only document.
    /// </summary>
    private void ShowConditionPropertiesView(EntityNodeEventArgs e)
    {
      conditionPropertiesView.SetModel(e);
      var condition = e.Node.Tag as EquationCondition;
      bool isEditCancelled = this.ActiveDocument?.IsReadOnlyMode == true &&
                                         string.Compare(condition?.ReadOnly, "false", true) != 0;
      conditionPropertiesView.Enabled = !isEditCancelled;
      if (currentPropertiesControl != conditionPropertiesView)
      {
        currentPropertiesControl?.Hide();
        currentPropertiesControl = conditionPropertiesView;
      }
      if (!currentPropertiesControl.Visible)
      {
        currentPropertiesControl.Show();
      }
    }
    /// <summary>
    /// Builds an EquationStorage from one or more file paths plus instance and UDB tags, creates
    /// and shows its tab, sets the window title and locks protected libraries. Manager.Save then
    /// writes the updated recent-files list. Returns null when the document could not be loaded.
    /// </summary>
    private DocumentForm OpenFile(string[] filePaths, string instance = "_Instance_")
    {
      DocumentForm returnedForm = null;
      EquationStorage storage = null;
      // Example: instance "Lab1" with an empty UDB gives the tags {"-i", "Lab1", "-udb", ""}.
      var tags = new[] { "-i", instance, "-udb", Manager.Instance.UDB };
      // The call's return value is ignored. If storage stays null, the first line of
      // CreateDocument throws inside its try, shows the error box and returns null.
      Storage.StorageExtensions.ConstructEquationStorage(filePaths, tags, out storage);
      returnedForm = CreateDocument(storage);
      // The title is set even when loading failed, in which case the formatted part receives an
      // empty file name.
      this.Text = string.Format(Strings.EquationLibraryEditorFileName, $"{returnedForm?.Text}") +
                  (string.IsNullOrWhiteSpace(Manager.Instance.UDB)
                    ? string.Empty
                    : " [UDB: " + Manager.Instance.UDB + "]");
      if (returnedForm != null)
      {
        // Read-only mode is applied before Show, so a protected library is never displayed in an
        // editable state.
        if (StorageXML.EquationLibrary.IsProtectedEquationLibrary(storage.Provider.Connection))
        {
          returnedForm.SetReadOnlyMode(true);
        }
        returnedForm.Show();
      }
      // save the recentFiles to the ini file:
      Manager.Instance.Save();
      return returnedForm;
    }
    /// <summary>
    /// Creates the tab for a storage. It shows the wait form with the file name, subscribes to the
    /// document's four events (DocumentClosed undoes them), makes it an MDI child so the tabbed
    /// view picks it up, records it in recent files unless it is a temp file, and builds its tree.
    /// Returns null when loading throws or when the document was closed because of a fatal error.
    /// </summary>
    private DocumentForm CreateDocument(EquationStorage storage)
    {
      DocumentForm form = null;
      try
      {
        var caption = System.IO.Path.GetFileName(storage.Provider.Connection);
        this.splashScreen.ShowWaitForm();
        this.splashScreen.SetWaitFormCaption(Strings.PleaseWait);
        this.splashScreen.SetWaitFormDescription(Strings.LoadingLibrary + "\n" + caption);
        // Setting MdiParent to this form is what lets documentManager1, whose MdiParent is this
        // form, show the document as a tab.
        form = new DocumentForm(storage) { Dock = DockStyle.Fill };
        form.MultipleNodesSelected += MultipleNodesSelected;
        form.CurrentNodeChanged += TreeViewCurrentNodeChangedHandler;
        form.TabKeyPressed += TreeViewTabKeyPressed;
        form.FormClosed += DocumentClosed;
        form.MdiParent = this;
        string connection = string.Empty;
        // Temp files stay out of recent files, and their caption is just the file name.
        if (!form.IsTempFile)
        {
          SaveFileToRecent(form.EquationAccessor, out connection);
        }
        else
        {
          connection = Path.GetFileName(form.EquationAccessor.Connection);
        }
        // InitializeTree receives the caption from SaveFileToRecent or the plain file name and
        // returns error text, which is empty on success.
        var error = form.InitializeTree(connection);
        SetFilterButtonState(form);
        if (!string.IsNullOrEmpty(error))
        {
          this.errorPanelView.WriteLog(error);
          // Only the function-name ambiguity error is fatal and closes the document. Any other
          // error is logged and the document stays open.
          if (string.Equals(error, Strings.CannotResolveAmbiguityOfMathFunctionNames))
          {
            if (this.splashScreen.IsSplashFormVisible)
            {
              this.splashScreen.CloseWaitForm();
            }
            XtraMessageBox.Show(error, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            form.Close();
          }
        }
      }
      catch (Exception exception)
      {
        if (this.splashScreen.IsSplashFormVisible)
        {
          this.splashScreen.CloseWaitForm();
        }
        XtraMessageBox.Show(exception.Message,
            Strings.ErrorOpenXML, MessageBoxButtons.OK, MessageBoxIcon.Error);
        form = null;
      }
      finally
      {
        // The finally closes the wait form on every path, including the early closing of the
        // document above.
        if (this.splashScreen.IsSplashFormVisible)
        {
          this.splashScreen.CloseWaitForm();
        }
      }
      // The unit-provider log is written only while this form has at most one MDI child. It
      // therefore appears for the first document, and opening a second tab (two children) skips
      // it.
      if (storage != null && !(this.MdiChildren?.Length > 1))
      {
        var initializationLog = storage.Core.UnitProvider.InitializationLog;
        if (initializationLog != null)
        {
          foreach (var message in initializationLog)
          {
            BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(message.Item1, LogLevel.Critical, message.Item2);
          }
        }
      }
      // A document closed by the ambiguity error is disposed, so the caller gets null, just as
      // when loading throws.
      return form == null || form.IsDisposed ? null : form;
    }
    /// <summary>
    /// Runs when a document closes. The closing document still counts in Documents, so a count of
    /// one or less means the last tab is going, and the calc-set, mapping, find and tag commands
    /// are turned off. The handlers are detached and the panes cleared only when the closing
    /// document is the active one.
    /// </summary>
    private void DocumentClosed(object sender, FormClosedEventArgs e)
    {
      try
      {
        // SetFilterButtonState gets a null or closing document here and disables the filter button
        // and the calc-set items.
        if (this.tabbedView1.Documents.Count <= 1)
        {
          SetFilterButtonState(ActiveDocument);
          newCalcSetBarButton.Enabled = false;
          barMenuCreateCalcSet.Enabled = false;
          calcSetFromDllBarButton.Enabled = false;
          barMenuCreateMappingFile.Enabled = false;
          barMenuCreateNewMappingFile.Enabled = false;
          findMenuItem.Enabled = false;
          deleteTagsMenuItem.Enabled = false;
          renameTagsMenuItem.Enabled = false;
          if (searchForm != null && searchForm.Visible)
          {
            searchForm.Close();
          }
        }
        // For an inactive tab that closes, the four subscriptions made in CreateDocument stay
        // attached.
        if (sender is DocumentForm form && ActiveDocument == form)
        {
          this.ClearViews();
          form.MultipleNodesSelected -= MultipleNodesSelected;
          form.CurrentNodeChanged -= TreeViewCurrentNodeChangedHandler;
          form.TabKeyPressed -= TreeViewTabKeyPressed;
          form.FormClosed -= DocumentClosed;
        }
      }
      catch (Exception exception)
      {
        System.Diagnostics.Trace.WriteLine(exception.StackTrace);
      }
    }
    /// <summary>
    /// Handles a selection of several nodes. The single-node panes are hidden, and creating new
    /// nodes is disabled for two or more nodes. Delete is enabled only when every selected entity
    /// has the same type as the first. The multiple-selection pane is then shown.
    /// </summary>
    private void MultipleNodesSelected(List<EquationStorageEntity> entityCollection)
    {
      ClearSelectedNodeDependentViews();
      this.dependenciesView.Visible = false;
      try
      {
        // With a single entity the New items keep their current state.
        if (entityCollection.Count > 1)
        {
          this.barSubItemNew.Enabled = false;
          this.barSectionButton.Enabled = false;
          this.barChannelButton.Enabled = false;
          this.barElseCondButton.Enabled = false;
          this.barDefaultCondButton.Enabled = false;
          this.barIFCondButton.Enabled = false;
          this.barIFCondScalarButton.Enabled = false;
        }
        // Example: [Channel, Channel, Section] enables Delete for the first two and then disables
        // it at the Section and stops. An empty list skips the loop, so entityCollection[0] is
        // never read and Delete keeps its state.
        foreach (var entity in entityCollection)
        {
          if (entity.EntityType == entityCollection[0].EntityType)
          {
            this.Delete_MenuItem.Enabled = true;
            this.barButtonDelete.Enabled = true;
            continue;
          }

          this.Delete_MenuItem.Enabled = false;
          this.barButtonDelete.Enabled = false;
          break;
        }
        this.ShowMultipleSelectionPropertiesView(entityCollection);
      }
      catch (Exception exception)
      {
        System.Diagnostics.Trace.WriteLine(exception.StackTrace);
      }
    }
    /// <summary>
    /// Restores the bar layout saved when the form closed, if that file exists. The mapping-file
    /// submenu is made visible after the restore, so a saved layout cannot leave it hidden.
    /// </summary>
    private void RestoreDocumentManagerLayout()
    {
      try
      {
        if (File.Exists(Manager.Instance.WorkspaceXmlFilePath))
        {
          barManager1.RestoreLayoutFromXml(Manager.Instance.WorkspaceXmlFilePath);
        }
        barMenuCreateMappingFile.Visibility = BarItemVisibility.Always;
      }
      catch (Exception)
      {
      }
    }
    /// <summary>
    /// Creates a data instance from a template chosen in NewInstanceForm. The template file must
    /// exist and the name must be non-blank and contain no backslash. If the instance folder
    /// already exists, Yes passes true as the overwrite flag and No passes false. A new folder
    /// passes true. The helper returns error text, empty on success.
    /// </summary>
    private void CreateNewInstanceMenuClick(object sender, ItemClickEventArgs e)
    {
      var fmsg = string.Empty;
      var frmNewInstance = new NewInstanceForm();
      frmNewInstance.ShowInTaskbar = false;
      frmNewInstance.ShowDialog();
      if (frmNewInstance.DialogResult == DialogResult.OK)
      {
        var instanceName = frmNewInstance.InstanceName;
        var templatePath = frmNewInstance.TemplateName;
        if (!File.Exists(frmNewInstance.TemplateName))
        {
          fmsg = String.Format(Strings.TemplFileNotExist, frmNewInstance.TemplateName);
          XtraMessageBox.Show(fmsg, Strings.CreateNewInstance, MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
        // A backslash would make the instance name a nested path under the data folder, so such
        // names are rejected.
        if (String.IsNullOrWhiteSpace(frmNewInstance.InstanceName) || frmNewInstance.InstanceName.Contains("\\"))
        {
          XtraMessageBox.Show(Strings.InstanceNameInvalid, Strings.CreateNewInstance, MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
        if (Directory.Exists(Path.Combine(Deployment.GetPathToDataFolder(), instanceName)))
        {
          fmsg = String.Format(Strings.InstanceExistOwerwrite, instanceName, System.Environment.NewLine);
          if (XtraMessageBox.Show(fmsg, Strings.CreateNewInstance, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
          {
            fmsg = ELReusableOperations.CreateInstanceFromTemplate(frmNewInstance.InstanceName, frmNewInstance.TemplateName, true);
          }
          else
          {
            fmsg = ELReusableOperations.CreateInstanceFromTemplate(frmNewInstance.InstanceName, frmNewInstance.TemplateName, false);
          }
        }
        else
        {
          fmsg = ELReusableOperations.CreateInstanceFromTemplate(frmNewInstance.InstanceName, frmNewInstance.TemplateName, true);
        }

        // Success is reported silently. Only error text produces a message box.
        if (!string.IsNullOrWhiteSpace(fmsg))
        {
          XtraMessageBox.Show(fmsg, Strings.InstanceCreateErr, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }
    }
    /// <summary>
    /// Lets the user pick a unit database (.dat) file and stores its path under the UnitDb key of
    /// the local ini file. When a value is already set, the user can keep it by pressing Cancel. A
    /// confirmation appears only when the new path differs from the old one, ignoring case.
    /// </summary>
    private void SetupUDBMenuItemClick(object sender, ItemClickEventArgs e)
    {
      var currentUDB = Manager.Instance.ApplicationSettings.LocalIniFileAccessor.ReadKey(Constants.Uri.UnitDb);
      // With no current value the question is skipped and the file dialog opens at once.
      if (!string.IsNullOrWhiteSpace(currentUDB) && XtraMessageBox.Show(string.Format(Strings.CurrentUDBParameter_0, currentUDB), Strings.MenuItemSetupUDBParameter, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
      {
        return;
      }

      using (var open = new OpenFileDialog())
      {
        open.Filter = "Unit dat files (*.dat)|*.dat";
        open.Title = Strings.SelectUnitDatFile;
        open.InitialDirectory = Deployment.GetPathToUnitFolderiTest("NoInstance");
        if (open.ShowDialog(this) == DialogResult.Cancel)
        {
          return;
        }

        // The key is written before the comparison, so choosing the same file again still rewrites
        // the value.
        Manager.Instance.ApplicationSettings.LocalIniFileAccessor.WriteKey(Constants.Uri.UnitDb, open.FileName);
        if (!string.Equals(currentUDB, open.FileName, StringComparison.InvariantCultureIgnoreCase))
        {
          _ = XtraMessageBox.Show(string.Format(Strings.NewUDBParameter_0, open.FileName), Strings.MenuItemSetupUDBParameter, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
      }
    }
    /// <summary>
    /// Writes the active document to a file chosen in SaveLibraryForm and reopens it from there.
    /// For a protected save, the flattened output first goes to a temp .xml file, is encrypted into
    /// the chosen file, and the temp file is deleted in the finally even after an error. Any
    /// failure ends the command without replacing the open tab.
    /// </summary>
    private void Flatten(bool ifSelected = false, bool saveProtected = false)
    {
      try
      {
        if (ActiveDocument == null)
        {
          XtraMessageBox.Show(Strings.NoDocumentToFlatten, Strings.FlattenAllFailed, MessageBoxButtons.OK);
          return;
        }

        // SaveLibraryForm reads from the active document's accessor, and IsProtectedFile tells it
        // which kind of file is being saved.
        var saveLibForm = new SaveLibraryForm(ActiveDocument.EquationAccessor);
        saveLibForm.IsProtectedFile = saveProtected;
        var resultSaveForm = saveLibForm.ShowDialog(this);
        if (resultSaveForm == DialogResult.Cancel || string.IsNullOrWhiteSpace(saveLibForm.File))
        {
          return;
        }
        // An unprotected save flattens straight into the chosen file. A protected save uses a temp
        // path with a .xml extension as an intermediate file.
        var fileName = (!saveProtected) ? saveLibForm.File : Path.ChangeExtension(Path.GetTempFileName(), ".xml");
        try
        {
          // FlattenSelected is used when ifSelected is true, otherwise the whole document is
          // flattened. Both return error text, empty on success.
          var errStr = (!ifSelected) ? ActiveDocument.FlattenAll(fileName, true) : ActiveDocument.FlattenSelected(fileName, true);
          if (!string.IsNullOrEmpty(errStr))
          {
            XtraMessageBox.Show(Strings.NoDocumentToFlatten, Strings.FlattenAllFailed, MessageBoxButtons.OK);
            return;
          }
          // EncryptFile reads the temporary flattened file and writes the protected library to the
          // name the user chose.
          if (saveProtected)
          {
            var encryptedFName = saveLibForm.File;
            errStr = ActiveDocument.EncryptFile(fileName, encryptedFName);
            if (!string.IsNullOrEmpty(errStr))
            {
              XtraMessageBox.Show(errStr, Strings.FlattenAllFailed, MessageBoxButtons.OK);
              return;
            }
          }
        }
        finally
        {
          // The temp file is deleted only for a protected save. In the other case fileName is the
          // user's file and must be kept.
          if (saveProtected)
          {
            try
            {
              File.Delete(fileName);
            }
            catch
            {
              
            }
          }
        }
        // The saved file is opened before the old tab closes. After OpenFile the new tab is the
        // active document, so the old tab is taken before OpenFile and closed after it.
        Deployment.GetInstanceNameFromFilePath(saveLibForm.File, out var instance);
        waitFormDescription = Strings.LoadingLibrary;
        var oldDoc = ActiveDocument;
        var newDoc = OpenFile(new[] { saveLibForm.File }, instance);
        ((Form)oldDoc).Close();
        barMenuFileToOrigin.Enabled = newDoc.IsChanged;
        barButtonSaveToOrigin.Enabled = newDoc.IsChanged;
      }
      catch (Exception)
      {
      }
    }
    /// <summary>
    /// A last chance to close the constructor's wait form once the window is first shown. Failures
    /// are logged with the method name, message and stack trace.
    /// </summary>
    private void MainEditorWindow_Shown(object sender, EventArgs e)
    {
      try
      {
        if (splashScreen.IsSplashFormVisible)
        {
          splashScreen.CloseWaitForm();
        }
      }
      catch (Exception exc)
      {
        var errorMessage = string.Format("{0}: an error occurred.\nMessage: \"{1}\".\nStackTrace: {2}", "MainEditorWindow_Shown", exc.Message, exc.StackTrace);
        BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(LogMessageType.Default, LogLevel.Verbose, errorMessage);
      }
    }
    /// <summary>
    /// Refreshes the Edit menu each time it opens. Cut, copy, paste, delete and the tag items
    /// follow the active document's flags. The New submenu shows only the child kinds that fit the
    /// focused node: Section under the storage, Channel under a section, Else, Default and If under
    /// a channel, and Else and scalar If under a condition. With no document, the editing items are
    /// disabled.
    /// </summary>
    private void BarMenuEdit_Popup(object sender, EventArgs e)
    {
      try
      {
        // The handler returns unless the Edit submenu itself raised the event.
        if (sender != EditMenuItem)
        {
          return;
        }

        if (ActiveDocument != null)
        {
          ActiveDocument.EnableMenuItems();
          barSubItemNew.Enabled = ActiveDocument.MenuNewEnabled;
          cutMenuButton.Enabled = ActiveDocument.MenuCutEnabled;
          copyMenuButton.Enabled = ActiveDocument.MenuCopyEnabled;
          pasteMenuButton.Enabled = ActiveDocument.MenuPasteEnabled;
          Delete_MenuItem.Enabled = ActiveDocument.MenuDeleteEnabled;
          renameTagsMenuItem.Enabled = ActiveDocument.FilterTags.Count == 0;
          deleteTagsMenuItem.Enabled = ActiveDocument.FilterTags.Count == 0;
          // Without a focused node carrying an entity, the visibility of the New items stays as it
          // was the last time the menu opened.
          var data = ActiveDocument.TreeList?.FocusedNode?.Tag as EquationStorageEntity;
          if (data is null)
          {
            return;
          }

          switch (data.EntityType)
          {
            case Storage.EquationEntity.Storage:
              barSectionButton.Visibility = BarItemVisibility.Always;
              // Adding a section is blocked for calc sets and for read-only documents.
              barSectionButton.Enabled = !(data as EquationStorage).IsCalcSet && !(this.ActiveDocument?.IsReadOnlyMode ?? false);
              barChannelButton.Visibility = BarItemVisibility.Never;
              barElseCondButton.Visibility = BarItemVisibility.Never;
              barDefaultCondButton.Visibility = BarItemVisibility.Never;
              barIFCondButton.Visibility = BarItemVisibility.Never;
              barIFCondScalarButton.Visibility = BarItemVisibility.Never;
              break;
            case Storage.EquationEntity.Section:
              barSectionButton.Visibility = BarItemVisibility.Never;
              barChannelButton.Visibility = BarItemVisibility.Always;
              barChannelButton.Enabled = !this.ActiveDocument.Storage.IsCalcSet;
              barElseCondButton.Visibility = BarItemVisibility.Never;
              barDefaultCondButton.Visibility = BarItemVisibility.Never;
              barIFCondButton.Visibility = BarItemVisibility.Never;
              barIFCondScalarButton.Visibility = BarItemVisibility.Never;
              break;
            case Storage.EquationEntity.Channel:
              barSectionButton.Visibility = BarItemVisibility.Never;
              barChannelButton.Visibility = BarItemVisibility.Never;
              // The Else caption is set again in both branches that show this button.
              barElseCondButton.Caption = Strings.ElseCondition;
              barElseCondButton.Visibility = BarItemVisibility.Always;
              barElseCondButton.Enabled = ActiveDocument.MenuElseEnabled;
              barDefaultCondButton.Visibility = BarItemVisibility.Always;
              barDefaultCondButton.Enabled = ActiveDocument.MenuDefaultEnabled;
              barIFCondButton.Visibility = BarItemVisibility.Always;
              barIFCondButton.Enabled = ActiveDocument.MenuIfEnabled;
              barIFCondScalarButton.Visibility = BarItemVisibility.Never;
              break;
            case Storage.EquationEntity.Condition:
              barSectionButton.Visibility = BarItemVisibility.Never;
              barChannelButton.Visibility = BarItemVisibility.Never;
              barElseCondButton.Caption = Strings.ElseCondition;
              barElseCondButton.Visibility = BarItemVisibility.Always;
              barElseCondButton.Enabled = ActiveDocument.MenuElseEnabled;
              barDefaultCondButton.Visibility = BarItemVisibility.Never;
              barIFCondButton.Visibility = BarItemVisibility.Never;
              barIFCondScalarButton.Visibility = BarItemVisibility.Always;
              barIFCondScalarButton.Enabled = ActiveDocument.MenuIfEnabled;
              break;
          }
        }
        else
        {
          // filterByTagsMenuItem is disabled only in this branch. With a document active, its
          // state is left to DocumentActivate.
          barSubItemNew.Enabled = false;
          cutMenuButton.Enabled = false;
          copyMenuButton.Enabled = false;
          pasteMenuButton.Enabled = false;
          Delete_MenuItem.Enabled = false;
          filterByTagsMenuItem.Enabled = false;
          renameTagsMenuItem.Enabled = false;
          deleteTagsMenuItem.Enabled = false;
        }
      }
      catch (Exception exception)
      {
        var msg = string.Format("Edit pop-up failed. Reason: {0}", exception.Message);
        BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(LogMessageType.SimEngStatus, LogLevel.Verbose, msg);
      }
    }
    /// <summary>
    /// Both the File menu item and the toolbar button open the same dialog.
    /// </summary>
    private void OnCalcSetFromDllBarButton_Click(object sender, ItemClickEventArgs e)
    {
      ShowCreateCalcSetFromDllWindow();
    }
    /// <summary>
    /// Builds a calc set on top of an existing calc-set DLL. It offers to save pending changes,
    /// opens a file dialog prefilled with the DLL last used for this library, and starts in the
    /// CalculationSets folder of the library's instance. The choice is checked with
    /// ValidateCalcSet. On OK it remembers the DLL, loads it as a storage and starts CreateCalcSet
    /// with the DLL's name without extension, so C:\...\Pump.dll gives "Pump".
    /// </summary>
    private void ShowCreateCalcSetFromDllWindow()
    {
      // PromptToSaveActiveDocument only asks, and the dialog opens whatever the answer is.
      // CreateCalcSet then asks again through CheckActiveDocumentIsSaved if changes are still
      // pending.
      this.PromptToSaveActiveDocument();
      using (var form = new OpenFileForm())
      {
        // Index 12 is CreateCalcSetFromDll.ico in the order loaded by InitializeControls.
        form.Icon = Icon.FromHandle(((Bitmap)this.imageList1.Images[12]).GetHicon());
        form.Text = $"{this.tabbedView1.ActiveDocument.Caption} - {Strings.CreateCalcSetFromDll}";
        form.BrowseLabelTitle = Strings.CalcsetDllNameColon;
        // The DLL path is looked up by the active library's full path in the ini-stored list.
        form.FileName = this.GetMruRegeneratedCalcSetDllPath();
        string instanceName;
        Deployment.GetInstanceNameFromFilePath(this.ActiveDocument.FullFilePath, out instanceName);
        // Example: a library in instance Lab1 opens the dialog at <data
        // folder>\Lab1\CalculationSets.
        form.DefaultInitialDirectory = Path.Combine(Deployment.GetPathToDataFolder(), instanceName,  "CalculationSets");
        form.Filter = "CalcSet dll File (*.dll)|*.dll";
        form.RestoreDirectory = true;
        form.ValidateNames = true;
        // The dialog calls ValidateCalcSet with the chosen path. An empty return means the DLL is
        // accepted.
        form.Validator = this.ValidateCalcSet;
        if (form.ShowDialog() == DialogResult.OK)
        {
          this.UpdateMruRegeneratedCalcSetDllPath(form.FileName);
          EquationStorage baseCalcSet;
          var result = Storage.StorageExtensions.CreateStorageFromCalcSetDll(form.FileName, out baseCalcSet);
          if (string.IsNullOrWhiteSpace(result))
          {
            // CreateCalcSet runs only when building the storage returned no error text.
            this.CreateCalcSet(baseCalcSet, Path.GetFileNameWithoutExtension(form.FileName));
          }
        }
      }
    }
    /// <summary>
    /// Reads the ini value that maps libraries to DLLs. Entries are separated by ';' and the parts
    /// inside an entry by '*', for example "C:\L\a.xml*C:\D\a.dll;C:\L\b.xml*C:\D\b.dll". Returns
    /// the DLL of the first entry whose library part equals the active library path, compared
    /// ordinally and case-sensitively, or an empty string when none matches or reading fails.
    /// </summary>
    private string GetMruRegeneratedCalcSetDllPath()
    {
      try
      {
        var currentItems =
          Manager.Instance.ApplicationSettings.LocalIniFileAccessor.ReadKey(Constants.Uri.ListRecentlyReCreatedDlls)
            .Split(new char[] {';'}, StringSplitOptions.RemoveEmptyEntries).Select(e => e.Split(new char[] {'*'}, StringSplitOptions.RemoveEmptyEntries)).ToList();
        var currentDb = GetActiveDocumentForm().FullFilePath;
        foreach (var item in currentItems)
        {
          // Entries with only one part have no DLL and are skipped.
          if (item.Length > 1 && string.Equals(item[0], currentDb))
          {
            return item[1];
          }
        }
      }
      catch (Exception exc)
      {
        var msgErr = string.Format("Could not get MRU regenerated CalcSet Dll Path. Reason: {0}", exc.Message);
        BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(LogMessageType.LabCalcFramework, LogLevel.Verbose, msgErr);
      }
      return string.Empty;
    }
    /// <summary>
    /// Rewrites the ini list with fileName as the DLL for the active library. Entries with only a
    /// library part are padded with an empty DLL, a matching entry has its DLL replaced, and the
    /// pair is appended at the end when no entry matches. Example: "a.xml*old.dll;" with a.xml
    /// active and new.dll chosen becomes "a.xml*new.dll;".
    /// </summary>
    private void UpdateMruRegeneratedCalcSetDllPath(string fileName)
    {
      try
      {
        var currentItems =
          Manager.Instance.ApplicationSettings.LocalIniFileAccessor.ReadKey(Constants.Uri.ListRecentlyReCreatedDlls)
            .Split(new char[] {';'}, StringSplitOptions.RemoveEmptyEntries).Select(e => e.Split(new char[] {'*'}, StringSplitOptions.RemoveEmptyEntries)).ToList();
        var currentDb = GetActiveDocumentForm().FullFilePath;
        var mruList = new StringBuilder();
        bool isOk = false;
        for (int i = 0; i < currentItems.Count; i++)
        {
          string[] item = currentItems[i];
          // Empty entries are not possible here because RemoveEmptyEntries drops them, but the
          // check keeps item[0] from throwing.
          if (item.Length > 0)
          {
            if (item.Length == 1)
            {
              currentItems[i] = new[] {item[0], string.Empty};
              item = currentItems[i];
            }
            // Entries are matched with ordinal, case-sensitive string.Equals, just as in
            // GetMruRegeneratedCalcSetDllPath, so the read and the write look entries up the same
            // way.
            if (string.Equals(item[0], currentDb))
            {
              item[1] = fileName;
              isOk = true;
            }
            mruList.Append(string.Format("{0}{1}{2}{3}", item[0], '*', item[1], ';'));
          }
        }
        if (!isOk)
        {
          mruList.Append(string.Format("{0}{1}{2}{3};", currentDb, '*', fileName, ';'));
        }
        Manager.Instance.ApplicationSettings.LocalIniFileAccessor.WriteKey(Constants.Uri.ListRecentlyReCreatedDlls, mruList.ToString());
      }
      catch (Exception exc)
      {
        var msgErr = string.Format("Could not update MRU regenerated CalcSet Dll Path. Reason: {0}", exc.Message);
        BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(LogMessageType.LabCalcFramework, LogLevel.Verbose, msgErr);
      }
    }
    /// <summary>
    /// Asks whether to save the active document before a calc set is built from a DLL, and saves it
    /// on Yes. Nothing happens when there is no document or it has no unsaved changes.
    /// </summary>
    private void PromptToSaveActiveDocument()
    {
      if (this.ActiveDocument != null && this.ActiveDocument.IsChanged)
      {
        var releaseMessageBoxTitle = $"{Strings.SaveLibrary} - {Strings.LibraryEditor}";
        if (XtraMessageBox.Show(string.Format(Strings.ContinueCreateCalcSet, this.tabbedView1.ActiveDocument.Caption),
          releaseMessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
        {
          this.SaveActiveDocument();
        }
      }
    }
    /// <summary>
    /// Same as ActiveDocument but without its null checks, so calling it with no active tab throws.
    /// Its callers catch that and log it.
    /// </summary>
    private DocumentForm GetActiveDocumentForm()
    {
      return this.tabbedView1.ActiveDocument.Control as DocumentForm;
    }
    /// <summary>
    /// Delegates to StorageExtensions.ValidateCalcSetDll. The return is error text, empty when the
    /// DLL is accepted.
    /// </summary>
    private string ValidateCalcSet(string filepath)
    {
      return Storage.StorageExtensions.ValidateCalcSetDll(filepath);
    }
    /// <summary>
    /// Opens the channel-selection form for a new calc set after the active document has been
    /// saved. baseCalcSet is null for a calc set built from scratch or holds the storage loaded
    /// from a DLL. Channels of the base that are not in the library are reported and logged first.
    /// EditorState stays SelectionChannels until the selection form closes. An exception logs the
    /// message and resets the state to Normal.
    /// </summary>
    private void CreateCalcSet(EquationStorage baseCalcSet, string calcSetName)
    {
      try
      {
        // CheckActiveDocumentIsSaved can return false even after it saved, and in that case the
        // user has to start the command again.
        if (!this.CheckActiveDocumentIsSaved(Strings.CreateCalcSet))
        {
          return;
        }
        // At most one selection form exists. If one is already open, it is brought forward and no
        // new view model is built.
        var openForm = System.Windows.Forms.Application.OpenForms["TreeListSelectionForm"] as TreeListSelectionForm;
        if (openForm == null || openForm.IsDisposed)
        {
          var viewModel = new CalcSetViewModel(baseCalcSet, calcSetName, ActiveDocument.Storage);
          // NotFoundChannels holds base calc-set channels that are not in the library. They appear
          // as details in a warning dialog and are written to the error log as a single ";
          // "-separated string.
          if (viewModel.NotFoundChannels.Count > 0)
          {
            var messageForm = new MessageForm(string.Format(Strings.ChannelsNotFoundIn, ActiveDocument.Text,
              calcSetName + ".dll"));
            var channelsNotFoundInELLog = String.Empty;
            foreach (var notFoundChannel in viewModel.NotFoundChannels)
            {
              messageForm.DetailsModel.Add(notFoundChannel);
              channelsNotFoundInELLog += notFoundChannel + "; ";
            }
            messageForm.MessageIcon = IconSelector.Warning;
            messageForm.Text = Strings.CreateCalcSetFromDll;

            BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteStdError(
              string.Format(Strings.ELNotContainChannels, ActiveDocument.Text, channelsNotFoundInELLog));

            messageForm.ShowDialog();
          }
          // The state changes before the form is constructed, so the editor-state handler locks
          // the main window first.
          Manager.Instance.EditorState = EditorState.SelectionChannels;
          var form = new TreeListSelectionForm(ActiveDocument, viewModel, LookAndFeel, new List<BarButtonItem> { newCalcSetBarButton, calcSetFromDllBarButton },
          new List<BarButtonItem> { barMenuCreateNewCalcSet, barMenuCreateCalcSetFromDll, barMenuCreateNewMappingFile },
          new List<BarSubItem> { barMenuCreateCalcSet, barMenuCreateMappingFile }, errorPanelView);
          form.ShowInTaskbar = true;
          form.FormClosed += (o, ee) =>
          {
            Manager.Instance.EditorState = EditorState.Normal;
          };
          form.Show(this);
        }
        else
        {
          openForm.Show(this);
        }
        // These items stay off while the selection form is open, and the lists passed to the form
        // contain them.
        newCalcSetBarButton.Enabled = false;
        calcSetFromDllBarButton.Enabled = false;
        barMenuCreateNewCalcSet.Enabled = false;
        barMenuCreateCalcSet.Enabled = false;
        barMenuCreateCalcSetFromDll.Enabled = false;
        barMenuCreateMappingFile.Enabled = false;
        barMenuCreateNewMappingFile.Enabled = false;
      }
      catch (Exception exc)
      {
        BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteStdException(exc.Message);
        // EditorState goes back to Normal so a failure after the state change does not leave the
        // main window locked.
        Manager.Instance.EditorState = EditorState.Normal;
      }
    }
    /// <summary>
    /// Returns true when the active document can be used for the operation, meaning it has no
    /// unsaved changes or it is a saved library whose save the user just confirmed. A temp document
    /// yields false even after it is saved, because the save can reopen it as a different tab, so
    /// the operation has to be started again. No document, or a document without a tree, also
    /// yields false.
    /// </summary>
    private bool CheckActiveDocumentIsSaved(string operationDescription)
    {
      if (ActiveDocument == null)
      {
        var message = $"{operationDescription} - {Strings.Failed}";
        XtraMessageBox.Show(Strings.DocumentIsEmpty, message,
          MessageBoxButtons.OK);
        return false;
      }
      if (ActiveDocument.TreeList == null)
      {
        return false;
      }
      // An edit still open in a tree cell is closed first, so IsChanged is read after that edit
      // has been handled.
      if (ActiveDocument.TreeList.State == TreeListState.Editing)
      {
        ActiveDocument.TreeList.CloseEditor();
      }
      if (ActiveDocument.IsChanged)
      {
        // For a temp document, both OK (after saving) and Cancel return false.
        if (ActiveDocument.IsTempFile)
        {
          if (XtraMessageBox.Show(
            string.Format(Strings.ELShouldBeSaved, operationDescription, ActiveDocument.Text),
            Strings.ConfirmSave, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
          {
            SaveActiveDocument();
            return false;
          }
          return false;
        }

        // For an ordinary file, Cancel aborts. OK saves, refreshes the save items and lets the
        // operation continue.
        if (XtraMessageBox.Show(string.Format(Strings.ELShouldBeSaved, operationDescription, ActiveDocument.Text),
          Strings.ConfirmSave, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
        {
          return false;
        }
        SaveActiveDocument();
        barButtonSaveToOrigin.Enabled = ActiveDocument.IsChanged;
        barMenuFileToOrigin.Enabled = ActiveDocument.IsChanged;
      }
      return true;
    }
    /// <summary>
    /// Builds a new mapping file. The library must be saved, and the user picks the .dat files. A
    /// MappingFileModel is then filled from the library storage and the chosen files and opened in
    /// MappingEditorForm as a modal dialog.
    /// </summary>
    private void BarMenuCreateNewMappingFile_ItemClick(object sender, ItemClickEventArgs e)
    {
      if (!this.CheckActiveDocumentIsSaved(Strings.CreateMappingFile))
      {
        return;
      }
      var selectDatFiles = new OpenDatFilesForm();
      if (selectDatFiles.ShowDialog() != DialogResult.OK)
      {
        return;
      }

      // The library data is loaded before the dat-file data, and the editor works on the model
      // once both are loaded.
      var mappingFileModel = new BRARANIX.LabCalc.ITest.DatFileSupport.Mapping.MappingFileModel();
      mappingFileModel.LoadLabCalcInfo(ActiveDocument.Storage);
      mappingFileModel.LoadDatFileInfo(selectDatFiles.LoadedDatFiles.ImportDatFilesSet);

      var mappingForm = new MappingEditorForm(mappingFileModel);
      mappingForm.ShowDialog();
    }
    /// <summary>
    /// Used as the validator of the map-file dialog in FromMapMenuItem_ItemClick. A file that fails
    /// validation shows an error and returns the message. Parse-log entries are written to the log
    /// and the user may continue with OK, which returns an empty string and accepts the file, or
    /// stop with Cancel, which returns the message.
    /// </summary>
    private string ValidateMapFile(string fileName)
    {
      string[] parseLog;
      string error = BRARANIX.LabCalc.ITest.DatFileSupport.Mapping.MappingFileModel.ValidateMappingFile(fileName, out parseLog);
      if (!string.IsNullOrEmpty(error))
      {
        var err = string.Format(Strings.ValidationMapFileFailedDueTo0, fileName, error);
        XtraMessageBox.Show(err, Strings.ValidationError, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return err;
      }
      // The message for parse errors names the error count, the log location and the instance's
      // config ini path where the log level can be raised.
      if (parseLog.Length != 0)
      {
        error = string.Format(Strings.CountErrorsOccuredOnParsingFile1, parseLog.Length, fileName);
        string currentInstanceName = ActiveDocument.Core.ApplicationSettings.KeyInstanceName;
        string message = string.Format(Strings.ValidationMapFileFailedDueTo0, fileName, error) + System.Environment.NewLine +
                                  string.Format(Strings.VerificationLogCanBeFoundAt0, ActiveDocument.Core.Logger.LogLocation) + System.Environment.NewLine +
                                  string.Format(Strings.IfNoLogFileSetLogLevelInConfig0, Path.Combine(Deployment.GetPathToConfiguratonApplicationFolder(currentInstanceName), "BRARANIX.LabCalc.EquationLibraryEditorConfig.ini"))  + System.Environment.NewLine + System.Environment.NewLine +

        Strings.PressOkToContinueCreateMapFile;
             
        foreach (var msg in parseLog)
        {
          ActiveDocument.Core.Logger.WriteStdError(msg);
        }
        // Cancel returns the non-empty message, which makes the dialog reject the file.
        if (XtraMessageBox.Show(message, Strings.ValidationError, MessageBoxButtons.OKCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
        {
          return message;
        }
      }
      return string.Empty;
    }
    /// <summary>
    /// Sets the filter toolbar button and the Filter by tags menu caption from the document's tag
    /// filter. With an active filter, the button is pressed, shows the clear-filter icon and reads
    /// Clear filter. Without one, it is released and reads Filter by tags. With no usable document
    /// it resets to Filter by tags and disables the filter and calc-set buttons.
    /// </summary>
    private void SetFilterButtonState(DocumentForm document)
    {
      // Any of the three missing parts (no document, no storage, no tree) puts the button in the
      // disabled state.
      if (document is null || document.Storage == null || document.TreeList == null)
      {
        barButtonFilter.Down = false;
        barButtonFilter.Caption = Strings.EquationLibraryEditor_FilterByTags;
        barButtonFilter.Glyph = this.imageList1.Images["filter.ico"];
        barButtonFilter.Enabled = false;
        filterByTagsMenuItem.Caption = $"{Strings.EquationLibraryEditor_FilterByTags}...";
        this.newCalcSetBarButton.Enabled = false;
        this.calcSetFromDllBarButton.Enabled = false;
        this.barMenuCreateCalcSet.Enabled = false;
        return;
      }
      barButtonFilter.Enabled = true;
      document.EnableMenuItems();
      // The button acts as a toggle: FilterByTagsItemClick treats a press while tags are set as a
      // request to clear the filter.
      if (document.FilterTags.Count > 0)
      {
        barButtonFilter.Down = true;
        barButtonFilter.Caption = Strings.ClearFilter;
        barButtonFilter.Glyph = this.imageList1.Images["filter_clear.ico"];
        filterByTagsMenuItem.Caption = $"{Strings.ClearFilter}...";
      }
      else
      {
        barButtonFilter.Down = false;
        barButtonFilter.Caption = Strings.EquationLibraryEditor_FilterByTags;
        barButtonFilter.Glyph = this.imageList1.Images["filter.ico"];
        filterByTagsMenuItem.Caption = $"{Strings.EquationLibraryEditor_FilterByTags}...";
      }
      // Sets the window title to the bare document text. DocumentActivate and OpenFile then
      // replace it with the formatted title including any UDB suffix.
      this.Text = document.Text;
    }
    /// <summary>
    /// Creates a mapping file starting from an existing .map file. The library must be saved, and
    /// the .map file is chosen in a dialog that starts in the instance's CalculationLibrary folder
    /// and is checked by ValidateMapFile. After the .dat files are chosen, the model loads the
    /// library, the dat files and the map file and opens in MappingEditorForm.
    /// </summary>
    private void FromMapMenuItem_ItemClick(object sender, ItemClickEventArgs e)
    {
      if (!this.CheckActiveDocumentIsSaved(Strings.CreateMappingFile))
      {
        return;
      }
      var openMapFile = new OpenFileForm();
      openMapFile.Icon = Icon.FromHandle(((Bitmap)this.imageList1.Images[1]).GetHicon());
      openMapFile.Text = Strings.CreateMapFileFromMap;
      openMapFile.BrowseLabelTitle = Strings.MappingFileName + ":";
      // The dialog is prefilled with the map file last opened successfully, taken from the local
      // ini.
      openMapFile.FileName = Manager.Instance.ApplicationSettings.LocalIniFileAccessor.ReadKey(Constants.Uri.LastOpendMappingFile);
      string instanceName;
      Deployment.GetInstanceNameFromFilePath(ActiveDocument.FullFilePath, out instanceName);
      // Example: a library in instance Lab1 starts the dialog at <data
      // folder>\Lab1\CalculationLibrary.
      openMapFile.DefaultInitialDirectory = Path.Combine(Deployment.GetPathToDataFolder(), instanceName, "CalculationLibrary");
      openMapFile.Filter = "Map File (*.map)|*.map";
      openMapFile.RestoreDirectory = true;
      openMapFile.ValidateNames = true;
      openMapFile.ShowMessage = false;
      // ShowMessage is off because ValidateMapFile shows its own message boxes.
      openMapFile.Validator = this.ValidateMapFile;
      if (openMapFile.ShowDialog() == DialogResult.OK)
      {
        var selectDatFiles = new OpenDatFilesForm();
        if (selectDatFiles.ShowDialog() != DialogResult.OK)
        {
          return;
        }
        var mappingFileModel = new BRARANIX.LabCalc.ITest.DatFileSupport.Mapping.MappingFileModel();
        mappingFileModel.LoadLabCalcInfo(ActiveDocument.Storage);
        mappingFileModel.LoadDatFileInfo(selectDatFiles.LoadedDatFiles.ImportDatFilesSet);
        // Load returns error text, empty on success. The path is stored as the last opened map
        // file only when loading succeeded, but the editor opens either way.
        var openMapResult = mappingFileModel.Load(openMapFile.FileName);
        if (string.IsNullOrEmpty(openMapResult))
        {
          Manager.Instance.ApplicationSettings.LocalIniFileAccessor.WriteKey(Constants.Uri.LastOpendMappingFile, openMapFile.FileName);
        }
        var mappingForm = new MappingEditorForm(mappingFileModel);
        mappingForm.MapFileFullName = openMapFile.FileName;
        mappingForm.ShowDialog();
      }
    }
    /// <summary>
    /// A new SearchForm bound to the active document is created on each call, and searchForm points
    /// at the newest one. Nothing happens without a document, storage or tree.
    /// </summary>
    private void FindItemClick(object sender, ItemClickEventArgs e)
    {
      if (ActiveDocument == null || ActiveDocument.Storage == null || ActiveDocument.TreeList == null)
      {
        return;
      }
      // Owner keeps the search window above the main form and lets it close together with it.
      searchForm = new SearchForm(ActiveDocument);
      searchForm.Owner = this;
      searchForm.Show();
    }
    /// <summary>
    /// With no filter active, the user picks tags in TagRUDForm and the tree is filtered by them,
    /// or the command ends on cancel. With a filter active, no dialog opens and an empty list is
    /// passed, which is how the clear action reaches TreeFilterChange. The button state is then
    /// refreshed and the chosen tags are logged.
    /// </summary>
    private void FilterByTagsItemClick(object sender, ItemClickEventArgs e)
    {
      if (ActiveDocument == null || ActiveDocument.Storage == null || ActiveDocument.TreeList == null)
      {
        return;
      }
      var tags = new List<string>();
      // FilterTags.Count drives the mode: zero means picking new tags, more than zero means
      // clearing.
      if (ActiveDocument.FilterTags.Count == 0)
      {
        var form = new TagRUDForm(ActiveDocument, TagOperations.Filter, ActiveDocument.FilterTags) { Owner = this };
        form.ShowDialog(this);
        if (form.DialogResult == DialogResult.OK)
        {
          tags = form.SelectedTags;
        }
        else
        {
          return;
        }
      }
      // An empty tags list here always comes from the clear branch, because a cancelled dialog
      // returns before this line.
      ActiveDocument.TreeFilterChange(tags);
      this.SetFilterButtonState(ActiveDocument);      
      BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(LogMessageType.Operations, LogLevel.Verbose, 
        Strings.TagRUD_SelectToFilter + ": " + String.Join(", ", tags));
    }
    /// <summary>
    /// Lets the user pick tags in TagRUDForm and removes them from the active library's storage.
    /// DeleteHashChars from the form is passed along and logged as "hash chars only". Error text
    /// from DeleteHashTags is logged and shown, and success stays silent.
    /// </summary>
    private void DeleteTagsItemClick(object sender, ItemClickEventArgs e)
    {
      var form = new TagRUDForm(ActiveDocument, TagOperations.Delete) { Owner = this };
      if (form.ShowDialog(this) == DialogResult.Cancel)
      {
        return;
      }
      var tags = form.SelectedTags;
      var deleteHashChars = form.DeleteHashChars;
      
      BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(LogMessageType.Operations, LogLevel.Verbose,
        Strings.TagRUD_SelectToDelete + ": " + String.Join(", ", tags) + ", hash chars only =" + deleteHashChars);
      // The deletion works on the storage directly, and the tree is not refreshed here.
      var err = TagRUDForm.DeleteHashTags(ActiveDocument.Storage, tags, deleteHashChars);
      if (!string.IsNullOrEmpty(err))
      {        
        BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(LogMessageType.LabCalcFramework, LogLevel.Verbose, 
          Strings.TagRUD_SelectToDelete + ": error = " + err);
        XtraMessageBox.Show(err, Strings.TagRUD_SelectToDelete, MessageBoxButtons.OK, MessageBoxIcon.Error);

      }
    }
    /// <summary>
    /// Lets the user pick tags and a new name in TagRUDForm, then renames those tags throughout the
    /// active library's storage. The selection and the new name are logged. Error text from
    /// RenameHashTags is logged and shown, and success stays silent.
    /// </summary>
    private void RenameTagsItemClick(object sender, ItemClickEventArgs e)
    {
      var form = new TagRUDForm(ActiveDocument, TagOperations.Rename) { Owner = this };
      if (form.ShowDialog(this) == DialogResult.Cancel)
      {
        return;
      }
      var tags = form.SelectedTags;
      var newName = form.NewTagsName;
      
      BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(LogMessageType.Operations, LogLevel.Verbose,
        Strings.TagRUD_SelectToRename + ": " + String.Join(", ", tags) + ", new hash name =" + newName);
      // The rename works on the storage directly, and the tree is not refreshed here.
      var err = TagRUDForm.RenameHashTags(ActiveDocument.Storage, tags, newName);
      if (!string.IsNullOrEmpty(err))
      {        
        BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(LogMessageType.LabCalcFramework, LogLevel.Verbose, 
          Strings.TagRUD_SelectToDelete + ": error = " + err);
        XtraMessageBox.Show(err, Strings.TagRUD_SelectToDelete, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }
    #endregion
  }
}
