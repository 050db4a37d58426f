/*
 * Shows the importer/exporter contexts of the currently opened tracker file as a three-level tree
 * of tests, sections and channels, and shows the focused node's model in a property grid on the
 * right. InitializeTree finds the first TestingExporter section and sorts its contexts by type. It
 * then handles test contexts before section contexts before channel contexts, so each child finds
 * its parent in the shared `tests` dictionary, and the resulting models become tree nodes. Focus
 * and selection events, and the end of InitializeTree, send the focused node's Tag to the property
 * grid and, when the values viewer is visible, fill it with a caption and values. The constructor
 * must run InitializeComponent before InitializeControls, and Close tears everything down once,
 * guarded by a flag.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BRARANIX.LabCalc;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.TestData.Cache;
using BRARANIX.LabCalc.Calculation.Tracker.File;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Text;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraLayout;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraVerticalGrid.Rows;

#endregion

namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    /// <summary>
    /// Left side: a header with a label and buttons above the tree. Right side: a layout control
    /// whose tab group holds the property grid panel. A splitter sits between the two sides.
    /// </summary>
    public class DatImporter : XtraUserControl
    {
        #region Data

        /// <summary>
        /// Set by Close before anything is disposed, so any later Close call does nothing. Inside
        /// Dispose the parameter of the same name hides this field.
        /// </summary>
        private bool disposing;
        /// <summary>
        /// The tracker file the tree was last built from. It is null after InitializeControls, so a
        /// first InitializeTree call with no open file returns at once and leaves the tree empty.
        /// </summary>
        private TrackerFile lastInitializedTrackerFile;
        /// <summary>
        /// Test models keyed by test name and kept in key order, which is the order the test nodes
        /// appear in the tree. Section and channel models hang off these entries, so the later
        /// parsing passes reach them only through this dictionary.
        /// </summary>
        private SortedDictionary<string, ImporterExporterTreeTestNodeModel> tests;

        #endregion Data

        #region Constructors

        /// <summary>
        /// InitializeComponent must come first, because InitializeControls loads icons into image
        /// lists and adds the property grid to a panel that InitializeComponent creates.
        /// </summary>
        public DatImporter()
        {
            InitializeComponent();
            InitializeControls();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Rebuilds the tree only when the opened tracker file has changed since the last build.
        /// Errors are logged rather than thrown, so a failure part-way can leave a partly built
        /// tree.
        /// </summary>
        public void InitializeTree()
        {
            try
            {
                // Compared with ==, so reopening the same file object keeps the existing tree and
                // the current property grid selection.
                if (lastInitializedTrackerFile == Manager.Instance.CurrentlyOpenedTrackerFile)
                    return;

                // Cleared first so the grid never shows a model from the previous file while the
                // new tree is built or if the build stops early.
                propertiesControlValue.SelectedObject = null;

                lastInitializedTrackerFile = Manager.Instance.CurrentlyOpenedTrackerFile;

                // The tree nodes and the tests dictionary are both cleared, so only the new
                // file's tests are shown.
                treeList1.ClearNodes();
                tests.Clear();

                if (Manager.Instance.CurrentlyOpenedTrackerFile == null)
                    return;

                // Only a List<TrackerSection> is read this way; a null or other collection type
                // becomes an empty list, and the method then returns at the test-section check.
                var sections = Manager.Instance.CurrentlyOpenedTrackerFile.Sections as List<TrackerSection> ?? new List<TrackerSection>();

                TrackerSection testSection = null;

                // Null entries are skipped, and only the first TestingExporter section is used;
                // any later ones are ignored.
                foreach (var section in sections)
                {
                    if (section != null &&
                        section.SectionType == SectionType.TestingExporter)
                    {
                        testSection = section;
                        break;
                    }
                }

                if (testSection == null)
                    return;

                IList<TrackerContext> contexts = null;

                // Reads every context of the section, from index 0 up to its ContextSize.
                testSection.GetContextSlice(0, testSection.ContextSize, out contexts);

                // An empty or null slice leaves the tree and the dictionary empty.
                if (contexts == null || contexts.Count <= 0)
                    return;

                // The three lists hold test, section and channel contexts; context types other
                // than these three are dropped by the switch.
                var testingExporterContext = new List<TrackerContext>();
                var exportSectionContext = new List<TrackerContext>();
                var exportMapContext = new List<TrackerContext>();

                foreach (var context in contexts)
                {
                    try
                    {
                        switch (context.ContextType)
                        {
                            case ContextType.TestImportExport:
                                testingExporterContext.Add(context);
                                break;
                            case ContextType.SectionImportExport:
                                exportSectionContext.Add(context);
                                break;
                            case ContextType.ChannelImportExport:
                                exportMapContext.Add(context);
                                break;
                        }
                    }
                    catch
                    {
                    }
                }

                // Concatenating the lists in this order puts test contexts first, then sections,
                // then channels. Sections and channels attach only to parents already in `tests`,
                // so a channel stored before its test in the file still finds its parent.
                var max = new List<TrackerContext>();

                max.AddRange(testingExporterContext);
                max.AddRange(exportSectionContext);
                max.AddRange(exportMapContext);

                foreach (var context in max)
                {
                    // The handler is created in its own try block, so one bad URI skips only that
                    // entry.
                    UriHandler resource;
                    try
                    {
                        resource = UriHandler.Create(context.ContextUri);
                    }
                    catch
                    {
                        continue;
                    }

                    // Each branch has its own empty catch, so a context whose entity URI cannot be
                    // resolved is skipped without stopping the others.
                    if (context.ContextType == ContextType.TestImportExport)
                    {
                        try
                        {
                            // If the test entity URI is blank, the raw ContextUri is used as the
                            // test name. Two contexts that resolve to the same name are merged
                            // into one node.
                            string testUri = resource.GetEntityUri(Entity.Test);
                            string testName = context.ContextUri;

                            if (!string.IsNullOrWhiteSpace(testUri))
                                testName = UriHandler.Create(testUri).Name;

                            ImporterExporterTreeTestNodeModel testNode = null;

                            if (tests.TryGetValue(testName, out testNode))
                            {
                                testNode.MergeContext(context);
                            }
                            else
                            {
                                // A new test model is built from the first context seen for that
                                // name. Later contexts with the same name go through MergeContext
                                // instead.
                                testNode = new ImporterExporterTreeTestNodeModel(context)
                                { Name = testName };

                                tests.Add(testName, testNode);
                            }
                        }
                        catch
                        {
                        }
                    }
                    else if (context.ContextType == ContextType.SectionImportExport)
                    {
                        try
                        {
                            // When ContextUri is not blank, both keys come from the section entity
                            // URI. For example, a URI whose Name is S1 and whose Parent.Name is T1
                            // is stored at tests["T1"].Sections["S1"]. When ContextUri is blank,
                            // the test key stays empty.
                            string sectionUri = resource.GetEntityUri(Entity.Section);
                            string testName = string.Empty;
                            string sectionName = context.ContextUri;

                            if (!string.IsNullOrWhiteSpace(sectionName))
                            {
                                testName = UriHandler.Create(sectionUri).Parent.Name;
                                sectionName = UriHandler.Create(sectionUri).Name;
                            }

                            ImporterExporterTreeTestNodeModel testNode = null;

                            // A section whose test was not found among the test contexts is
                            // dropped silently.
                            if (tests.TryGetValue(testName, out testNode))
                            {
                                ImporterExporterTreeSectionNodeModel sectionNode = null;

                                if (testNode.Sections.TryGetValue(sectionName, out sectionNode))
                                {
                                    sectionNode.MergeContext(context);
                                }
                                else
                                {
                                    // The section model gets its test model as parent; a repeated
                                    // section name under the same test merges instead.
                                    sectionNode = new ImporterExporterTreeSectionNodeModel(context, testNode)
                                    { Name = sectionName };
                                    testNode.Sections.Add(sectionName, sectionNode);
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    else if (context.ContextType == ContextType.ChannelImportExport)
                    {
                        try
                        {
                            string channelUri = resource.GetEntityUri(Entity.Channel);
                            string testName = string.Empty;
                            string sectionName = string.Empty;
                            string channelName = context.ContextUri;

                            // The channel entity URI is read three levels up: Parent.Parent.Name
                            // gives the test key, Parent.Name the section key and Name the channel
                            // key.
                            if (!string.IsNullOrWhiteSpace(channelName))
                            {
                                testName = UriHandler.Create(channelUri).Parent.Parent.Name;
                                sectionName = UriHandler.Create(channelUri).Parent.Name;
                                channelName = UriHandler.Create(channelUri).Name;
                            }

                            ImporterExporterTreeTestNodeModel testNode = null;

                            // A channel is attached only if both its test and its section already
                            // exist; otherwise it is silently dropped.
                            if (tests.TryGetValue(testName, out testNode))
                            {
                                ImporterExporterTreeSectionNodeModel sectionNode = null;

                                if (testNode.Sections.TryGetValue(sectionName, out sectionNode))
                                {
                                    ImporterExporterTreeChannelNodeModel channelNode = null;

                                    if (sectionNode.Channels.TryGetValue(channelName, out channelNode))
                                    {
                                        channelNode.MergeContext(context);
                                    }
                                    else
                                    {
                                        channelNode = new ImporterExporterTreeChannelNodeModel(context, sectionNode)
                                        { Name = channelName };
                                        sectionNode.Channels.Add(channelName, channelNode);
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                // Tree nodes are built from the models. The "name" value matches the column's
                // FieldName, and Tag holds the model, which the selection handler and the tooltip
                // read back later.
                foreach (var test in tests)
                {
                    TreeListNode testNode = treeList1.AppendNode(null, null);
                    testNode.SetValue("name", test.Value.Name);
                    testNode.Tag = test.Value;

                    try
                    {
                        // The icon key is looked up first by the model's Status and then by
                        // context type. A missing key throws and is caught here, so the node keeps
                        // its default image index. GetImageIndex returns -1 for a key that is not
                        // in the list.
                        testNode.ImageIndex = GetImageIndex(
                            ProjectConstants.TreeIconsDictionaryByContextResult[test.Value.Status][ContextType.TestImportExport],
                            imageList16x16);

                        // The selected image is set to the same index, so the icon does not change
                        // when the node is selected.
                        testNode.SelectImageIndex = testNode.ImageIndex;
                    }
                    catch
                    {
                    }

                    foreach (var section in test.Value.Sections)
                    {
                        TreeListNode sectionNode = treeList1.AppendNode(null, testNode);
                        sectionNode.SetValue("name", section.Value.Name);
                        sectionNode.Tag = section.Value;

                        try
                        {
                            sectionNode.ImageIndex =
                                GetImageIndex(ProjectConstants.TreeIconsDictionaryByContextResult[section.Value.Status]
                                    [ContextType.SectionImportExport], imageList16x16);

                            sectionNode.SelectImageIndex = sectionNode.ImageIndex;
                        }
                        catch
                        {
                        }

                        foreach (var channel in section.Value.Channels)
                        {
                            TreeListNode channelNode = treeList1.AppendNode(null, sectionNode);
                            channelNode.SetValue("name", channel.Value.Name);
                            channelNode.Tag = channel.Value;

                            try
                            {
                                channelNode.ImageIndex =
                                    GetImageIndex(ProjectConstants.TreeIconsDictionaryByContextResult[channel.Value.Status]
                                        [ContextType.ChannelImportExport], imageList16x16);

                                channelNode.SelectImageIndex = channelNode.ImageIndex;
                            }
                            catch
                            {
                            }
                        }
                    }
                }

                // Focuses the first test and fills the property grid directly, so the grid does
                // not depend on whether setting FocusedNode raises the focus event.
                if (treeList1.Nodes.Count > 0)
                {
                    treeList1.FocusedNode = treeList1.Nodes[0];
                    TreeList1_SelectionChanged(treeList1, null);
                }
            }
            catch (Exception e1)
            {
                Core.Instance.Logger.WriteLogMessage(LogMessageType.WinformsException, LogLevel.Error, e1.ToString());
            }
        }

        /// <summary>
        /// Disposes the icon lists and every child control itself and then runs Dispose(true).
        /// Errors are logged, not thrown.
        /// </summary>
        public void Close()
        {
            try
            {
                if (!disposing)
                {
                    // The flag is set before any disposal, so if a later step throws, a second
                    // Close still does nothing.
                    disposing = true;

                    tests.Clear();

                    imageList1.Images.Clear();
                    imageList1.Dispose();
                    imageList16x16.Images.Clear();
                    imageList16x16.Dispose();
                    defaultIcons.Images.Clear();
                    defaultIcons.Dispose();

                    sectionButton.Dispose();
                    graphViewButton.Dispose();
                    arrowUpButton.Dispose();
                    sectionLabel.Dispose();
                    panelLeftTopHeader.Dispose();
                    treeList1.Dispose();
                    layoutControlGroup1.Dispose();
                    tabbedControlGroup1.Dispose();
                    panelControl1.Dispose();
                    splitterControl1.Dispose();
                    propertiesControlValue.Dispose();
                    toolTipController1.Dispose();
                    panelRight.Dispose();
                    layoutControl1.Dispose();
                    layoutTab1.Dispose();
                    layoutControlItem1.Dispose();
                    layoutTab2.Dispose();
                    panelLeft.Dispose();
                    treeListImporterExporter.Dispose();

                    Dispose(true);
                }
            }
            catch (Exception ex)
            {
                Core.Instance.Logger.WriteLogMessage(LogMessageType.WinformsException, LogLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Resets the state fields, loads the icons, creates the property grid and applies the
        /// localized label. Any exception is logged with a localized prefix, which can leave the
        /// control partly set up.
        /// </summary>
        private void InitializeControls()
        {
            try
            {
                disposing = false;

                lastInitializedTrackerFile = null;
                tests = new SortedDictionary<string, ImporterExporterTreeTestNodeModel>();

                // Icons are looked up by file name relative to the application base directory.
                string resourcesPath = AppDomain.CurrentDomain.BaseDirectory;

                // The key list covers the NotFound icon, the application icons in four states, and
                // the tree icons for each of the three context types in four states. These keys
                // are what GetImage and GetImageIndex search for later.
                string[] generalIcons =
                {
                    ProjectConstants.OkGeneralIconsByGeneralIconType[GeneralIconType.NotFound],
                    ProjectConstants.OkApplicationIconsByApplicationType[ApplicationType.ImporterDAT],
                    ProjectConstants.FailedApplicationIconsByApplicationType[ApplicationType.ImporterDAT],
                    ProjectConstants.WarningApplicationIconsByApplicationType[ApplicationType.ImporterDAT],
                    ProjectConstants.UndefinedApplicationIconsByApplicationType[ApplicationType.ImporterDAT],
                    ProjectConstants.OkTreeIconByContextType[ContextType.TestImportExport],
                    ProjectConstants.OkTreeIconByContextType[ContextType.SectionImportExport],
                    ProjectConstants.OkTreeIconByContextType[ContextType.ChannelImportExport],
                    ProjectConstants.FailedTreeIconByContextType[ContextType.TestImportExport],
                    ProjectConstants.FailedTreeIconByContextType[ContextType.SectionImportExport],
                    ProjectConstants.FailedTreeIconByContextType[ContextType.ChannelImportExport],
                    ProjectConstants.WarningTreeIconByContextType[ContextType.TestImportExport],
                    ProjectConstants.WarningTreeIconByContextType[ContextType.SectionImportExport],
                    ProjectConstants.WarningTreeIconByContextType[ContextType.ChannelImportExport],
                    ProjectConstants.UndefinedTreeIconByContextType[ContextType.TestImportExport],
                    ProjectConstants.UndefinedTreeIconByContextType[ContextType.SectionImportExport],
                    ProjectConstants.UndefinedTreeIconByContextType[ContextType.ChannelImportExport]
                };

                UIImageLoader.DynamicImageListLoad(resourcesPath, generalIcons, imageList1);
                UIImageLoader.DynamicImageListLoad(resourcesPath, generalIcons, imageList16x16);

                // GetImage falls back to the NotFound icon from defaultIcons when the key was not
                // loaded.
                sectionButton.ImageOptions.Image = GetImage(ProjectConstants.OkApplicationIconsByApplicationType[ApplicationType.ImporterDAT], imageList16x16);

                // The property grid is created here rather than in InitializeComponent, so the
                // field is null until this point. It then fills panelControl1.
                propertiesControlValue =
                    new GeneralPropertiesControl
                    {
                        Cursor = Cursors.Hand,
                        Dock = DockStyle.Fill,
                        Location = new Point(2, 2),
                        Name = "propertyGridControl",
                        Size = new Size(454, 355),
                        TabIndex = 0,
                        Padding = new System.Windows.Forms.Padding(0),
                        Margin = new System.Windows.Forms.Padding(0),
                        BorderStyle = BorderStyles.NoBorder,
                        RecordWidth = 100
                    };

                // NoSort shows the properties in the order the grid receives them instead of
                // alphabetically.
                propertiesControlValue.OptionsBehavior.PropertySort = DevExpress.XtraVerticalGrid.PropertySort.NoSort;

                panelControl1.Controls.Add(propertiesControlValue);

                Localize();
            }
            catch (Exception ex)
            {
                string exceptionMessage = ex.ToString();

                // The localized format string takes the page name as its single argument, and the
                // exception text is appended after a space.
                string exceptionWasThrown = string.Format(
                    Strings.CalculationTracker_ExceptionOccurredDuring0Initialization,
                    Strings.CalculationTracker_PageDatImporter);

                string exceptionThrownMessage = string.Format("{0} {1}", exceptionWasThrown, exceptionMessage);

                Core.Instance.Logger.WriteLogMessage(LogMessageType.WinformsException, LogLevel.Error, exceptionThrownMessage);
            }
        }

        /// <summary>
        /// Replaces the designer's fixed label text with the localized page name.
        /// </summary>
        private void Localize()
        {
            sectionLabel.Text = Strings.CalculationTracker_PageDatImporter;
        }

        /// <summary>
        /// Paints each node cell itself. A focused node gets an orange fill and a selected,
        /// unfocused node an amber fill. Text is black only on selected nodes, so a focused but
        /// unselected node gets white text on orange. Handled is set last, so if painting throws,
        /// the default drawing still runs.
        /// </summary>
        private void TreeList1_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            try
            {
                // Left inset in pixels between the cell edge and the text; the text also starts 2
                // pixels below the top.
                int nodePrefix = 5;

                if (e.Node.Focused)
                {
                    var percentFocus = new SolidBrush(Color.FromArgb(255, 165, 6));
                    e.Graphics.FillRectangle(percentFocus, e.Bounds);
                }
                else if (e.Node.Selected)
                {
                    var percentSelected = new SolidBrush(Color.FromArgb(254, 205, 60));
                    e.Graphics.FillRectangle(percentSelected, e.Bounds);
                }

                SolidBrush brush = null;

                if (e.Node.Selected)
                {
                    brush = new SolidBrush(Color.Black);
                }
                else
                {
                    brush = new SolidBrush(Color.White);
                }

                Font exceptionsFont = e.Appearance.Font;
                var name = e.Node.GetValue("name");

                // The text rectangle is sized to the measured string, so DrawString gets the exact
                // space the name needs at the cell's font.
                Size labelSize =
                    TextUtils.GetStringSize(
                        e.Graphics, name.ToString(), exceptionsFont, e.Appearance.GetTextOptions().GetStringFormat());

                Rectangle recName = new Rectangle(
                    new Point(e.Bounds.X + nodePrefix, e.Bounds.Y + 2), labelSize);

                e.Appearance.DrawString(e.Cache, name.ToString(), recName, exceptionsFont, brush,
                    e.Appearance.GetTextOptions().GetStringFormat());

                e.Handled = true;
            }
            catch (Exception ex)
            {
                Core.Instance.Logger.WriteLogMessage(LogMessageType.WinformsException, LogLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Shows the node model's ToString() as a tooltip while the pointer is over a cell. The
        /// cell info object identifies the node and column, so moving to another cell gives a new
        /// tooltip.
        /// </summary>
        private void ToolTipController1_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            try
            {
                if (e.SelectedControl is TreeList)
                {
                    TreeListHitInfo hi = ((TreeList)e.SelectedControl).CalcHitInfo(e.ControlMousePosition);

                    if (hi.HitInfoType == HitInfoType.Cell)
                    {
                        object o = new TreeListCellToolTipInfo(hi.Node, hi.Column, null);
                        string hint = hi.Node.Tag.ToString();
                        e.Info = new ToolTipControlInfo(o, hint);
                    }
                }
            }
            catch (Exception ex)
            {
                Core.Instance.Logger.WriteLogMessage(LogMessageType.WinformsException, LogLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Finds an image by key. A missing key falls back to the NotFound icon in defaultIcons. If
        /// an exception occurs, it returns the list's first image, or null when that also fails.
        /// </summary>
        private Image GetImage(string iconKey, ImageList imageList)
        {
            try
            {
                var index = imageList.Images.IndexOfKey(iconKey);

                if (index == -1)
                    return GetImage(ProjectConstants.OkGeneralIconsByGeneralIconType[GeneralIconType.NotFound], defaultIcons);

                return imageList.Images[index];
            }
            catch (Exception ex)
            {
                Core.Instance.Logger.WriteLogMessage(LogMessageType.WinformsException, LogLevel.Error, ex.ToString());

                try
                {
                    return imageList.Images[0];
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns -1 when the key is absent; a node with index -1 shows no image.
        /// </summary>
        private int GetImageIndex(string iconKey, ImageList imageList)
        {
            return imageList.Images.IndexOfKey(iconKey);
        }

        /// <summary>
        /// Sends the focused node's model to the property grid. Test and section nodes fill the
        /// values viewer with a "not available" caption and an empty list. Channel nodes fill it
        /// with their own caption and dump values.
        /// </summary>
        private void TreeList1_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                TreeList treeList = sender as TreeList;

                if (treeList == null)
                    return;

                TreeListNode node = treeList.FocusedNode;

                // Declared dynamic so the channel model's Name, LongName, Unit and GetDumpValues
                // are bound at run time.
                dynamic setValue = null;

                if (node.Tag is ImporterExporterTreeTestNodeModel)
                {
                    setValue = node.Tag as ImporterExporterTreeTestNodeModel;

                    if (Manager.Instance.ValuesViewer != null && Manager.Instance.ValuesViewer.Visible)
                    {
                        var text1 = Strings.TrackerUI_not_available;
                        var text2 = string.Empty;

                        // The second slot is empty, so the caption reads "<not available text>
                        // []".
                        Manager.Instance.ValuesViewer.FillGrid(string.Format("{0} [{1}]", text1, text2), new List<string>());
                    }
                }
                else if (node.Tag is ImporterExporterTreeSectionNodeModel)
                {
                    setValue = node.Tag as ImporterExporterTreeSectionNodeModel;

                    if (Manager.Instance.ValuesViewer != null && Manager.Instance.ValuesViewer.Visible)
                    {
                        var text1 = Strings.TrackerUI_not_available;
                        var text2 = string.Empty;

                        Manager.Instance.ValuesViewer.FillGrid(string.Format("{0} [{1}]", text1, text2), new List<string>());
                    }
                }
                else if (node.Tag is ImporterExporterTreeChannelNodeModel)
                {
                    setValue = node.Tag as ImporterExporterTreeChannelNodeModel;

                    try
                    {
                        if (Manager.Instance.ValuesViewer != null && Manager.Instance.ValuesViewer.Visible)
                        {
                            // The blank test uses Name but the caption shows LongName. For
                            // example, Name "Ch1", LongName "Voltage 1" and Unit "V" give "Voltage
                            // 1 [V]", and a blank unit gives "Voltage 1 []". Errors from the
                            // viewer are swallowed so the property grid still updates.
                            string value = string.IsNullOrWhiteSpace(setValue.Name) ? Strings.TrackerUI_not_available : setValue.LongName;
                            string unit = string.IsNullOrWhiteSpace(setValue.Unit) ? string.Empty : setValue.Unit;

                            Manager.Instance.ValuesViewer.FillGrid(string.Format("{0} [{1}]", value, unit), setValue.GetDumpValues());
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                // Both branches assign the grid. Only a non-null model also gets its rows adjusted
                // and fitted.
                if (setValue == null)
                {
                    propertiesControlValue.SelectedObject = setValue;
                }
                else
                {
                    propertiesControlValue.SelectedObject = setValue;

                    // Hides every row named rowMappedTargetUnit, but only among the direct
                    // children of top-level rows; deeper rows are not searched.
                    foreach (BaseRow row in propertiesControlValue.Rows)
                    {
                        IEnumerable<BaseRow> childRows = from r in row.ChildRows
                                                                                                  select r;

                        foreach (BaseRow childRow in childRows.Where(r => string.Equals(r.Name, "rowMappedTargetUnit")))
                        {
                            childRow.Visible = false;
                        }
                    }

                    // Resizes the grid columns to fit the newly loaded rows.
                    propertiesControlValue.BestFit();
                }
            }
            catch (Exception e1)
            {
                Core.Instance.Logger.WriteLogMessage(LogMessageType.WinformsException, LogLevel.Error, e1.ToString());
            }
        }

        /// <summary>
        /// Passes treeList1 as the sender because the shared handler returns at once for any sender
        /// that is not a TreeList.
        /// </summary>
        private void TreeList1_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            try
            {
                this.TreeList1_SelectionChanged(treeList1, null);
            }
            catch (Exception ex)
            {
                Core.Instance.Logger.WriteLogMessage(LogMessageType.WinformsException, LogLevel.Error, ex.ToString());
            }
        }

        #endregion

        #region General

        /// <summary>
        /// Disposes the designer container, which owns the image lists and the tooltip controller,
        /// and then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Not created in InitializeComponent; InitializeControls creates it and adds it to
        /// panelControl1.
        /// </summary>
        private GeneralPropertiesControl propertiesControlValue;
        private DevExpress.XtraEditors.PanelControl panelLeft;
        private DevExpress.XtraEditors.PanelControl panelRight;
        private DevExpress.XtraEditors.SplitterControl splitterControl1;
        private DevExpress.XtraEditors.PanelControl panelLeftTopHeader;
        private System.Windows.Forms.ImageList imageList1;
        private DevExpress.XtraEditors.LabelControl sectionLabel;
        private System.Windows.Forms.ImageList imageList16x16;
        private DevExpress.XtraEditors.SimpleButton graphViewButton;
        private DevExpress.XtraEditors.SimpleButton sectionButton;
        private DevExpress.XtraEditors.SimpleButton arrowUpButton;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.TabbedControlGroup tabbedControlGroup1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutTab1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutTab2;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private System.Windows.Forms.ImageList defaultIcons;
        private DevExpress.XtraTreeList.TreeList treeList1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListImporterExporter;

        /// <summary>
        /// Designer layout. The tree's single "name" column is bound to the handlers for focus
        /// changes, selection changes, custom cell drawing and tooltips. The arrow and graph
        /// buttons are hidden, the tab headers are hidden, and the Dependencies tab is never
        /// visible, so only the Properties tab is shown.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatImporter));
            this.imageList16x16 = new System.Windows.Forms.ImageList(this.components);
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.panelLeftTopHeader = new DevExpress.XtraEditors.PanelControl();
            this.arrowUpButton = new DevExpress.XtraEditors.SimpleButton();
            this.graphViewButton = new DevExpress.XtraEditors.SimpleButton();
            this.sectionButton = new DevExpress.XtraEditors.SimpleButton();
            this.sectionLabel = new DevExpress.XtraEditors.LabelControl();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panelLeft = new DevExpress.XtraEditors.PanelControl();
            this.treeList1 = new DevExpress.XtraTreeList.TreeList();
            this.treeListImporterExporter = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.panelRight = new DevExpress.XtraEditors.PanelControl();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.tabbedControlGroup1 = new DevExpress.XtraLayout.TabbedControlGroup();
            this.layoutTab1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutTab2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.splitterControl1 = new DevExpress.XtraEditors.SplitterControl();
            this.defaultIcons = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.panelLeftTopHeader)).BeginInit();
            this.panelLeftTopHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelLeft)).BeginInit();
            this.panelLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelRight)).BeginInit();
            this.panelRight.SuspendLayout();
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
            // 
            // toolTipController1
            // 
            this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.ToolTipController1_GetActiveObjectInfo);
            // 
            // panelLeftTopHeader
            // 
            this.panelLeftTopHeader.Controls.Add(this.arrowUpButton);
            this.panelLeftTopHeader.Controls.Add(this.graphViewButton);
            this.panelLeftTopHeader.Controls.Add(this.sectionButton);
            this.panelLeftTopHeader.Controls.Add(this.sectionLabel);
            this.panelLeftTopHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelLeftTopHeader.Location = new System.Drawing.Point(2, 2);
            this.panelLeftTopHeader.Name = "panelLeftTopHeader";
            this.panelLeftTopHeader.Size = new System.Drawing.Size(295, 33);
            this.panelLeftTopHeader.TabIndex = 1;
            // 
            // arrowUpButton
            // 
            this.arrowUpButton.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.arrowUpButton.Appearance.Options.UseBackColor = true;
            this.arrowUpButton.Appearance.Options.UseImage = true;
            this.arrowUpButton.ImageOptions.ImageIndex = 7;
            this.arrowUpButton.ImageOptions.ImageList = this.imageList16x16;
            this.arrowUpButton.Location = new System.Drawing.Point(175, 5);
            this.arrowUpButton.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.arrowUpButton.LookAndFeel.UseDefaultLookAndFeel = false;
            this.arrowUpButton.Name = "arrowUpButton";
            this.arrowUpButton.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.arrowUpButton.Size = new System.Drawing.Size(24, 24);
            this.arrowUpButton.TabIndex = 5;
            this.arrowUpButton.Visible = false;
            // 
            // graphViewButton
            // 
            this.graphViewButton.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.graphViewButton.Appearance.Options.UseBackColor = true;
            this.graphViewButton.Appearance.Options.UseImage = true;
            this.graphViewButton.ImageOptions.ImageIndex = 6;
            this.graphViewButton.ImageOptions.ImageList = this.imageList16x16;
            this.graphViewButton.Location = new System.Drawing.Point(148, 5);
            this.graphViewButton.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.graphViewButton.LookAndFeel.UseDefaultLookAndFeel = false;
            this.graphViewButton.Name = "graphViewButton";
            this.graphViewButton.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.graphViewButton.Size = new System.Drawing.Size(24, 24);
            this.graphViewButton.TabIndex = 4;
            this.graphViewButton.Visible = false;
            // 
            // sectionButton
            // 
            this.sectionButton.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.sectionButton.Appearance.Options.UseBackColor = true;
            this.sectionButton.Appearance.Options.UseImage = true;
            this.sectionButton.AutoSize = true;
            this.sectionButton.ImageOptions.ImageIndex = 1;
            this.sectionButton.ImageOptions.ImageList = this.imageList16x16;
            this.sectionButton.Location = new System.Drawing.Point(7, 6);
            this.sectionButton.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.sectionButton.LookAndFeel.UseDefaultLookAndFeel = false;
            this.sectionButton.Name = "sectionButton";
            this.sectionButton.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.sectionButton.Size = new System.Drawing.Size(24, 22);
            this.sectionButton.TabIndex = 3;
            this.sectionButton.TabStop = false;
            // 
            // sectionLabel
            // 
            this.sectionLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.sectionLabel.Appearance.Options.UseFont = true;
            this.sectionLabel.Location = new System.Drawing.Point(32, 9);
            this.sectionLabel.Name = "sectionLabel";
            this.sectionLabel.Size = new System.Drawing.Size(75, 13);
            this.sectionLabel.TabIndex = 2;
            this.sectionLabel.Text = "Dat Importer";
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
            // treeList1
            // 
            this.treeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListImporterExporter});
            this.treeList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList1.Location = new System.Drawing.Point(2, 35);
            this.treeList1.Name = "treeList1";
            this.treeList1.OptionsBehavior.Editable = false;
            this.treeList1.OptionsBehavior.EditorShowMode = DevExpress.XtraTreeList.TreeListEditorShowMode.MouseDownFocused;
            this.treeList1.OptionsBehavior.SmartMouseHover = false;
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
            // 
            // treeListImporterExporter
            // 
            this.treeListImporterExporter.Caption = "treeListColumn1";
            this.treeListImporterExporter.FieldName = "name";
            this.treeListImporterExporter.Name = "treeListImporterExporter";
            this.treeListImporterExporter.Visible = true;
            this.treeListImporterExporter.VisibleIndex = 0;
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
            this.tabbedControlGroup1.HeaderAutoFill = DevExpress.Utils.DefaultBoolean.True;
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
            // defaultIcons
            // 
            this.defaultIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("defaultIcons.ImageStream")));
            this.defaultIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.defaultIcons.Images.SetKeyName(0, "NotFound.ico");
            // 
            // DatImporter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitterControl1);
            this.Controls.Add(this.panelRight);
            this.Controls.Add(this.panelLeft);
            this.Name = "DatImporter";
            this.Size = new System.Drawing.Size(809, 411);
            this.Tag = "Dat Importer";
            ((System.ComponentModel.ISupportInitialize)(this.panelLeftTopHeader)).EndInit();
            this.panelLeftTopHeader.ResumeLayout(false);
            this.panelLeftTopHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelLeft)).EndInit();
            this.panelLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelRight)).EndInit();
            this.panelRight.ResumeLayout(false);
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

        #endregion
    }
}
