/*
 * A DevExpress WinForms user control shows the export contexts of the currently opened tracker
 * file as a three-level test, section and channel tree, with a property grid for the focused node.
 * InitializeTree reads the file from Manager, sorts the first data section's contexts by type, and
 * merges them by name into node models held in the tests dictionary. It then copies that model
 * into TreeList nodes with status icons. Focus and selection changes go to
 * TreeList1_SelectionChanged, which binds the node's model to the property grid and sends a header
 * and values to the shared values viewer. The constructor must run InitializeComponent before
 * InitializeControls, and Close tears everything down once, guarded by a flag.
 */
namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    #region [Imports]

    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraLayout;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Columns;
    using DevExpress.XtraTreeList.Nodes;
    using DevExpress.XtraTreeList.ViewInfo;
    using DevExpress.XtraVerticalGrid.Rows;
    using BRARANIX.LabCalc.Calculation.Tracker.File;
    using BRARANIX.LabCalc.Environment;
    using BRARANIX.LabCalc.Environment.Localizaton;
    using BRARANIX.LabCalc.Environment.Logging;
    using BRARANIX.LabCalc.Environment.Utilities;

    #endregion [Imports]

    /// <summary>
    /// DatExporter Control.
    /// </summary>
    public class DatExporter : XtraUserControl
    {
        #region [Private Fields]

        /// <summary>
        /// Set when Close starts, so later Close calls do nothing; InitializeControls resets it to
        /// false. Inside the Dispose override, the parameter of the same name hides this field.
        /// </summary>
        private bool disposing;

        /// <summary>
        /// The tracker file the tree was last built from. InitializeTree skips rebuilding when
        /// Manager still reports a file equal to this one, so a rebuild needs a different file, or
        /// null, to be reported first.
        /// </summary>
        private TrackerFile lastInitializedTrackerFile;

        /// <summary>
        /// Test node models keyed by test name; the SortedDictionary makes test nodes appear in key
        /// order under the default string comparer. Each model holds a Sections dictionary, which
        /// in turn holds Channels, so this field holds the whole model that the TreeList mirrors.
        /// It is created in InitializeControls and cleared on every rebuild and on Close.
        /// </summary>
        private SortedDictionary<String, ImporterExporterTreeTestNodeModel> tests;

        #endregion

        #region [Constructors & Destructors]

        /// <summary>
        /// Initializes a new instance of the <see cref="DatExporter"/> class.
        /// </summary>
        public DatExporter()
        {
            // InitializeComponent must run first, because InitializeControls loads icons into the
            // designer's image lists and adds the property grid to panelControl1. Otherwise these
            // would be null, and the resulting exception would only be logged.
            this.InitializeComponent();
            this.InitializeControls();
        }

        #endregion

        #region [Public Methods]

        /// <summary>
        /// Initializes tree view.
        /// </summary>
        public void InitializeTree()
        {
            // Every step below sits inside this try, so an exception anywhere is logged and leaves
            // the tree as far as it had been built.
            try
            {
                // Returns early when the file has not changed, so the tree, the grid and any focus
                // the user has set are kept.
                if (this.lastInitializedTrackerFile == Manager.Instance.CurrentlyOpenedTrackerFile)
                {
                    return;
                }

                // The grid is cleared and the new file recorded before the null check. A later
                // call that still sees a null file therefore returns at the top instead of
                // clearing again.
                this.propertiesControlValue.SelectedObject = null;
                this.lastInitializedTrackerFile = Manager.Instance.CurrentlyOpenedTrackerFile;
                this.treeList1.ClearNodes();
                this.tests.Clear();

                if (Manager.Instance.CurrentlyOpenedTrackerFile == null)
                {
                    return;
                }

                // The as cast gives null when the Sections object is not a List<TrackerSection>,
                // and that case is handled as an empty list.
                List<TrackerSection> sections = Manager.Instance.CurrentlyOpenedTrackerFile.Sections as List<TrackerSection>;
                if (sections == null)
                {
                    sections = new List<TrackerSection>();
                }

                TrackerSection currentSection = null;
                // Only the first non-null section of type DataSection is used; any later data
                // sections are ignored.
                foreach (TrackerSection s in sections)
                {
                    if (s != null && s.SectionType == SectionType.DataSection)
                    {
                        currentSection = s;
                        break;
                    }
                }

                IList<TrackerContext> contextSlice = null;
                // Asks for the full range, from index 0 through ContextSize, in one slice. A null
                // or empty result leaves the tree empty.
                currentSection.GetContextSlice(0, currentSection.ContextSize, out contextSlice);
                if (contextSlice == null || contextSlice.Count <= 0)
                {
                    return;
                }

                // Contexts are sorted into buckets so that every test is handled before any
                // section and every section before any channel. A section or channel can only be
                // attached to a parent that is already in tests.
                List<TrackerContext> contextsForTest = new List<TrackerContext>();
                List<TrackerContext> contextsForSection = new List<TrackerContext>();
                List<TrackerContext> contextsForChannel = new List<TrackerContext>();
                foreach (TrackerContext trackerContext in contextSlice)
                {
                    // A context that throws while being sorted is skipped without stopping the
                    // loop.
                    try
                    {
                        switch (trackerContext.ContextType)
                        {
                            case ContextType.TestImportExport:
                                contextsForTest.Add(trackerContext);
                                break;
                            case ContextType.SectionImportExport:
                                contextsForSection.Add(trackerContext);
                                break;
                            // ConditionCalculation contexts are rewritten in place to
                            // SectionImportExport, so the change stays on the context object
                            // itself. The section branch below finds them only because of this
                            // rewrite. Context types not listed here are dropped.
                            case ContextType.ConditionCalculation:
                                trackerContext.ContextType = ContextType.SectionImportExport;
                                contextsForSection.Add(trackerContext);
                                break;
                            case ContextType.ChannelImportExport:
                                contextsForChannel.Add(trackerContext);
                                break;
                        }
                    }
                    catch
                    {
                        // continue.
                    }
                }

                // The concatenation order, tests then sections then channels, is what lets parents
                // be found by name in the second loop.
                List<TrackerContext> orderedContexts = new List<TrackerContext>();
                orderedContexts.AddRange(contextsForTest);
                orderedContexts.AddRange(contextsForSection);
                orderedContexts.AddRange(contextsForChannel);

                foreach (TrackerContext context in orderedContexts)
                {
                    UriHandler handler;
                    try
                    {
                        // A context whose URI cannot be parsed is skipped.
                        handler = UriHandler.Create(context.ContextUri);
                    }
                    catch
                    {
                        // continue.
                        continue;
                    }

                    if (context.ContextType == ContextType.TestImportExport)
                    {
                        try
                        {
                            // Cache Test(1).
                            string testUri = handler.GetEntityUri(TestData.Cache.Entity.Test);
                            // The node key is the raw context URI when the test entity URI is
                            // blank, and otherwise the name parsed from that URI. Two contexts
                            // whose test URIs share a name therefore end up in one node.
                            string testName = context.ContextUri;
                            if (!string.IsNullOrWhiteSpace(testUri))
                            {
                                testName = UriHandler.Create(testUri).Name;
                            }

                            ImporterExporterTreeTestNodeModel test = null;
                            // A repeated name is merged through MergeContext instead of adding a
                            // second node. Add would throw on the duplicate key.
                            if (this.tests.TryGetValue(testName, out test))
                            {
                                // Merge with existing test.
                                test.MergeContext(context);
                            }
                            else
                            {
                                // New test.
                                test = new ImporterExporterTreeTestNodeModel(context)
                                {
                                    Name = testName,
                                };

                                this.tests.Add(testName, test);
                            }
                        }
                        catch
                        {
                            // continue.
                        }
                    }
                    else if (context.ContextType == ContextType.SectionImportExport)
                    {
                        try
                        {
                            // Cache Section(2).
                            string sectionUri = handler.GetEntityUri(TestData.Cache.Entity.Section);
                            // testName starts empty. The guard checks ContextUri, held in
                            // sectionName, not sectionUri. When ContextUri is not blank, both
                            // names come from the section entity URI: its parent's name becomes
                            // the test key and its own name becomes the section key.
                            string testName = string.Empty;
                            string sectionName = context.ContextUri;
                            if (!string.IsNullOrWhiteSpace(sectionName))
                            {
                                testName = UriHandler.Create(sectionUri).Parent.Name;
                                sectionName = UriHandler.Create(sectionUri).Name;
                            }

                            ImporterExporterTreeTestNodeModel test = null;
                            // A section whose test key is not in tests is dropped without a node
                            // or a log entry.
                            if (this.tests.TryGetValue(testName, out test))
                            {
                                ImporterExporterTreeSectionNodeModel section = null;

                                if (test.Sections.TryGetValue(sectionName, out section))
                                {
                                    // Merge with existing section.
                                    section.MergeContext(context);
                                }
                                else
                                {
                                    // New section.
                                    section = new ImporterExporterTreeSectionNodeModel(context, test)
                                    {
                                        Name = sectionName,
                                    };

                                    test.Sections.Add(sectionName, section);
                                }
                            }
                        }
                        catch
                        {
                            // continue.
                        }
                    }
                    else if (context.ContextType == ContextType.ChannelImportExport)
                    {
                        try
                        {
                            // Cache Channel(3).
                            string channelUri = handler.GetEntityUri(TestData.Cache.Entity.Channel);
                            string testName = string.Empty;
                            string sectionName = string.Empty;
                            string channelName = context.ContextUri;
                            if (!string.IsNullOrWhiteSpace(channelName))
                            {
                                // Channel names climb two levels. For example, a channel URI named
                                // Ch1 whose parent is S1 and whose grandparent is T1 is placed
                                // under tests["T1"].Sections["S1"].Channels["Ch1"].
                                testName = UriHandler.Create(channelUri).Parent.Parent.Name;
                                sectionName = UriHandler.Create(channelUri).Parent.Name;
                                channelName = UriHandler.Create(channelUri).Name;
                            }

                            ImporterExporterTreeTestNodeModel test = null;
                            // If the test or the section key is missing, the channel is dropped
                            // without a log entry.
                            if (this.tests.TryGetValue(testName, out test))
                            {
                                ImporterExporterTreeSectionNodeModel section = null;
                                if (test.Sections.TryGetValue(sectionName, out section))
                                {
                                    ImporterExporterTreeChannelNodeModel channel = null;

                                    if (section.Channels.TryGetValue(channelName, out channel))
                                    {
                                        // Merge with existing channel.
                                        channel.MergeContext(context);
                                    }
                                    else
                                    {
                                        // New channel.
                                        channel = new ImporterExporterTreeChannelNodeModel(context, section)
                                        {
                                            Name = channelName,
                                        };

                                        section.Channels.Add(channelName, channel);
                                    }
                                }
                            }
                        }
                        catch
                        {
                            // continue.
                        }
                    }
                }
                
                // Second pass: the model is copied into the TreeList. Each node keeps its text
                // under "name", which matches the column's FieldName, and its model in Tag, which
                // the tooltip and the property grid read.
                foreach (KeyValuePair<string, ImporterExporterTreeTestNodeModel> test in this.tests)
                {
                    TreeListNode testNode = this.treeList1.AppendNode(null, null);
                    testNode.SetValue("name", test.Value.Name);
                    testNode.Tag = test.Value;

                    try
                    {
                        // The icon key is chosen by node status and then by node level, and turned
                        // into an index in imageList16x16. A status or level missing from the
                        // dictionary throws, is caught, and leaves the node's default image. A key
                        // missing from the list gives -1.
                        testNode.ImageIndex = this.GetImageIndex(ProjectConstants.TreeIconsDictionaryByContextResult[test.Value.Status][ContextType.TestImportExport], this.imageList16x16);
                        testNode.SelectImageIndex = testNode.ImageIndex;
                    }
                    catch
                    {
                        // continue.
                    }

                    foreach (KeyValuePair<string, ImporterExporterTreeSectionNodeModel> section in test.Value.Sections)
                    {
                        TreeListNode sectionNode = this.treeList1.AppendNode(null, testNode);
                        sectionNode.SetValue("name", section.Value.Name);
                        sectionNode.Tag = section.Value;

                        try
                        {
                            sectionNode.ImageIndex = this.GetImageIndex(ProjectConstants.TreeIconsDictionaryByContextResult[section.Value.Status][ContextType.SectionImportExport], this.imageList16x16);
                            sectionNode.SelectImageIndex = sectionNode.ImageIndex;
                        }
                        catch
                        {
                            // continue.
                        }

                        foreach (KeyValuePair<string, ImporterExporterTreeChannelNodeModel> channel in section.Value.Channels)
                        {
                            TreeListNode channelNode = this.treeList1.AppendNode(null, sectionNode);
                            channelNode.SetValue("name", channel.Value.Name);
                            channelNode.Tag = channel.Value;

                            try
                            {
                                channelNode.ImageIndex = this.GetImageIndex(ProjectConstants.TreeIconsDictionaryByContextResult[channel.Value.Status][ContextType.ChannelImportExport], this.imageList16x16);
                                channelNode.SelectImageIndex = channelNode.ImageIndex;
                            }
                            catch
                            {
                                // continue.
                            }
                        }
                    }
                }

                // Focuses the first test node and calls the selection handler directly, so the
                // grid is filled for it. treeList1 is passed as sender because the handler returns
                // for any sender that is not a TreeList.
                if (this.treeList1.Nodes.Count > 0)
                {
                    this.treeList1.FocusedNode = this.treeList1.Nodes[0];
                    this.TreeList1_SelectionChanged(this.treeList1, null);
                }
            }
            catch (Exception ex)
            {
                Core.Instance.Logger.WriteLogMessage(LogMessageType.EnvironmentError, LogLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Close.
        /// </summary>
        public void Close()
        {
            try
            {
                // The flag makes Close run its teardown at most once.
                if (!this.disposing)
                {
                    this.disposing = true;

                    // Each image list is emptied and then disposed, and the child controls are
                    // disposed one by one before the control itself.
                    this.tests.Clear();

                    this.imageList1.Images.Clear();
                    this.imageList1.Dispose();

                    this.imageList16x16.Images.Clear();
                    this.imageList16x16.Dispose();

                    this.defaultIcons.Images.Clear();
                    this.defaultIcons.Dispose();

                    this.sectionButton.Dispose();
                    this.graphViewButton.Dispose();
                    this.arrowUpButton.Dispose();

                    this.sectionLabel.Dispose();

                    this.panelLeftTopHeader.Dispose();

                    this.treeList1.Dispose();

                    this.layoutControlGroup1.Dispose();

                    this.tabbedControlGroup1.Dispose();

                    this.panelControl1.Dispose();

                    this.splitterControl1.Dispose();

                    this.propertiesControlValue.Dispose();

                    this.toolTipController1.Dispose();

                    this.panelRight.Dispose();

                    this.layoutControl1.Dispose();

                    this.layoutTab1.Dispose();
                    this.layoutControlItem1.Dispose();

                    this.layoutTab2.Dispose();

                    this.panelLeft.Dispose();

                    this.treeListImporterExporter.Dispose();

                    // Dispose(true) runs the override below. It disposes the components container,
                    // which owns the three image lists and the tooltip controller already disposed
                    // above, and then the base control.
                    this.Dispose(true);
                }
            }
            catch (Exception ex)
            {
                Core.Instance.Logger.WriteLogMessage(LogMessageType.EnvironmentError, LogLevel.Error, ex.ToString());
            }
        }

        #endregion [Public Methods]

        #region [Private Methods]

        private void InitializeControls()
        {
            try
            {
                // Starting with no tracked file forces the first InitializeTree call with a
                // non-null file to build the tree.
                this.disposing = false;

                this.lastInitializedTrackerFile = null;
                this.tests = new SortedDictionary<String, ImporterExporterTreeTestNodeModel>();

                string baseDir = AppDomain.CurrentDomain.BaseDirectory;

                #region [Dependencies Tree view nodes.]

                // Icon keys to load: one fallback, four status icons for the exporter application,
                // then OK, Failed, Warning and Undefined icons for each of the three tree levels.
                // These are the keys that InitializeTree and GetImage look up.
                string[] imageNames =
                {
                    // Default icons.
                    ProjectConstants.OkGeneralIconsByGeneralIconType[GeneralIconType.NotFound],

                    // Dat Exporter icons.
                    ProjectConstants.OkApplicationIconsByApplicationType[ApplicationType.ExporterDAT],
                    ProjectConstants.FailedApplicationIconsByApplicationType[ApplicationType.ExporterDAT],
                    ProjectConstants.WarningApplicationIconsByApplicationType[ApplicationType.ExporterDAT],
                    ProjectConstants.UndefinedApplicationIconsByApplicationType[ApplicationType.ExporterDAT],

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
                    ProjectConstants.UndefinedTreeIconByContextType[ContextType.ChannelImportExport],
                };

                // The same names are loaded into both lists. The tree and the header button read
                // imageList16x16.
                UIImageLoader.DynamicImageListLoad(baseDir, imageNames, this.imageList1);
                UIImageLoader.DynamicImageListLoad(baseDir, imageNames, this.imageList16x16);

                #endregion [Dependencies Tree view nodes.]

                // When the key is not in imageList16x16, GetImage falls back to the NotFound icon
                // in defaultIcons.
                this.sectionButton.ImageOptions.Image = this.GetImage(ProjectConstants.OkApplicationIconsByApplicationType[ApplicationType.ExporterDAT], this.imageList16x16); 
                // The property grid is created here, not in InitializeComponent, and hosted in
                // panelControl1. Close and TreeList1_SelectionChanged both rely on this having
                // run.
                this.propertiesControlValue = new GeneralPropertiesControl()
                {
                    Cursor = Cursors.Hand,
                    Dock = DockStyle.Fill,
                    Location = new Point(2, 2),
                    Name = "propertyGridControl",
                    Size = new Size(454, 355),
                    TabIndex = 0,
                    BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder,
                    RecordWidth = 100,
                    Padding = new Padding(0),
                    Margin = new Padding(0),
                };

                // NoSort shows rows in the order the selected object exposes them rather than
                // sorting them alphabetically.
                this.propertiesControlValue.OptionsBehavior.PropertySort = DevExpress.XtraVerticalGrid.PropertySort.NoSort;
                this.panelControl1.Controls.Add(this.propertiesControlValue);

                this.Localize();
            }
            catch (Exception ex)
            {
                string exceptionDetails = ex.ToString();
                // Builds a message naming the page that failed to initialize, followed by the full
                // exception text.
                string exceptionMessage = string.Format(Strings.CalculationTracker_ExceptionOccurredDuring0Initialization, Strings.CalculationTracker_PageDatExporter);
                string logMessage = string.Format("{0} {1}", exceptionMessage, exceptionDetails);
                Core.Instance.Logger.WriteLogMessage(LogMessageType.EnvironmentError, LogLevel.Error, logMessage);
            }
        }

        /// <summary>
        /// Only the header label is localized; other texts come from the designer.
        /// </summary>
        private void Localize()
        {
            this.sectionLabel.Text = Strings.CalculationTracker_PageDatExporter;
        }

        /// <summary>
        /// Custom cell painting: a background chosen by focus and selection state, then the node's
        /// "name" text, drawn in place of the default rendering.
        /// </summary>
        private void TreeList1_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            try
            {
                TreeListNode node = e.Node;
                int offsetX;
                offsetX = 5;

                // Focus takes priority over selection. A focused node gets the darker orange fill,
                // a node that is selected but not focused gets the lighter one, and any other node
                // keeps its default background.
                if (e.Node.Focused)
                {
                    SolidBrush brush = new SolidBrush(Color.FromArgb(255, 165, 6));
                    e.Graphics.FillRectangle(brush, e.Bounds);
                }
                else if (e.Node.Selected)
                {
                    SolidBrush brush = new SolidBrush(Color.FromArgb(254, 205, 60));
                    e.Graphics.FillRectangle(brush, e.Bounds);
                }

                // Text is black on selected nodes and white on all others, so a node that is
                // focused but not selected gets white text on orange.
                SolidBrush textBrush = null;
                if (e.Node.Selected)
                {
                    textBrush = new SolidBrush(Color.Black);
                }
                else
                {
                    textBrush = new SolidBrush(Color.White);
                }

                Font font = e.Appearance.Font;
                // If the node has no "name" value, ToString throws. The exception is logged,
                // Handled stays false, and the default drawing is used for that cell.
                object text = e.Node.GetValue("name");

                Size size = DevExpress.Utils.Text.TextUtils.GetStringSize(e.Graphics, text.ToString(), font, e.Appearance.GetTextOptions().GetStringFormat());
                // The text box starts 5 px right of and 2 px below the cell's top-left corner and
                // has the measured size of the string.
                Rectangle rectangle = new Rectangle(new Point(e.Bounds.X + offsetX, e.Bounds.Y + 2), size);

                e.Appearance.DrawString(e.Cache, text.ToString(), rectangle, font, textBrush, e.Appearance.GetTextOptions().GetStringFormat());
                offsetX += size.Width;
                // Handled stops DevExpress from drawing the cell again over the custom painting.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                Core.Instance.Logger.WriteLogMessage(LogMessageType.EnvironmentError, LogLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Supplies a tooltip for any tree cell under the pointer, using the node's model as its
        /// text.
        /// </summary>
        private void ToolTipController1_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            try
            {
                if (e.SelectedControl is TreeList)
                {
                    TreeListHitInfo hitInfo = (e.SelectedControl as TreeList).CalcHitInfo(e.ControlMousePosition);
                    if (hitInfo.HitInfoType == HitInfoType.Cell)
                    {
                        // The identifier is built from node and column, so the controller can tell
                        // when the pointer moves to another cell. The text is the model's
                        // ToString; a node without a Tag throws, is logged, and shows no tooltip.
                        object identifier = new TreeListCellToolTipInfo(hitInfo.Node, hitInfo.Column, null);
                        string tooltip = hitInfo.Node.Tag.ToString();
                        e.Info = new ToolTipControlInfo(identifier, tooltip);
                    }
                }
            }
            catch (Exception ex)
            {
                Core.Instance.Logger.WriteLogMessage(LogMessageType.EnvironmentError, LogLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Looks up an image by key. A missing key restarts the lookup with the NotFound key in
        /// defaultIcons. An exception falls back to the first image of the given list, or to null
        /// if that fails too.
        /// </summary>
        private Image GetImage(string iconKey, ImageList imageList)
        {
            try
            {
                int iIndex = imageList.Images.IndexOfKey(iconKey);
                if (iIndex == -1)
                {
                    // Default.
                    return this.GetImage(ProjectConstants.OkGeneralIconsByGeneralIconType[GeneralIconType.NotFound], this.defaultIcons);
                }

                return imageList.Images[iIndex];
            }
            catch (Exception ex)
            {
                Core.Instance.Logger.WriteLogMessage(LogMessageType.EnvironmentError, LogLevel.Error, ex.ToString());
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
        /// Returns -1 when the key is not in the list; InitializeTree assigns that value as it is.
        /// </summary>
        private int GetImageIndex(string iconKey, ImageList imageList)
        {
            return imageList.Images.IndexOfKey(iconKey);
        }

        /// <summary>
        /// Shared path for selection changes, focus changes and the end of InitializeTree. It fills
        /// the values viewer and the property grid from the focused node's Tag.
        /// </summary>
        private void TreeList1_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // Callers in this control pass treeList1 with a null e. Any other sender returns
                // without changing anything.
                TreeList tree = sender as TreeList;
                if (tree == null)
                {
                    return;
                }

                TreeListNode focusedNode = tree.FocusedNode;
                object selectedObject = null;

                // For test and section nodes, the viewer, when visible, only gets a "not available
                // []" header and an empty list, which replaces any channel data shown before.
                if (focusedNode.Tag is ImporterExporterTreeTestNodeModel)
                {
                    selectedObject = focusedNode.Tag as ImporterExporterTreeTestNodeModel;

                    // Fill the grid values with default in this level, test.
                    if (Manager.Instance.ValuesViewer != null && Manager.Instance.ValuesViewer.Visible)
                    {
                        Manager.Instance.ValuesViewer.FillGrid(
                            string.Format(
                                "{0} [{1}]",
                                Strings.TrackerUI_not_available,
                                string.Empty),
                            new List<string>());
                    }
                }
                else if (focusedNode.Tag is ImporterExporterTreeSectionNodeModel)
                {
                    selectedObject = focusedNode.Tag as ImporterExporterTreeSectionNodeModel;

                    // Fill the grid values with default in this level, section|condition.
                    if (Manager.Instance.ValuesViewer != null && Manager.Instance.ValuesViewer.Visible)
                    {
                        Manager.Instance.ValuesViewer.FillGrid(string.Format(
                                "{0} [{1}]",
                                Strings.TrackerUI_not_available,
                                string.Empty),
                            new List<string>());
                    }
                }
                else if (focusedNode.Tag is ImporterExporterTreeChannelNodeModel)
                {
                    // The dynamic calls resolve Name, LongName, Unit and GetDumpValues at run
                    // time. A missing member throws, the inner catch swallows it, and the grid is
                    // still bound below.
                    selectedObject = focusedNode.Tag as ImporterExporterTreeChannelNodeModel;

                    // Fill the grid values with data in this level, channel.
                    try
                    {
                        if (Manager.Instance.ValuesViewer != null &&
                            Manager.Instance.ValuesViewer.Visible)
                        {
                            string nameToShow;
                            // Example: Name "Ch1", LongName "Temp" and Unit "V" give the header
                            // "Temp [V]". A blank Name gives "not available [V]", and a blank Unit
                            // gives "Temp []".
                            if (string.IsNullOrWhiteSpace((selectedObject as dynamic).Name))
                            {
                                nameToShow = Strings.TrackerUI_not_available;
                            }
                            else
                            {
                                nameToShow = (selectedObject as dynamic).LongName;
                            }

                            string unit;
                            if (string.IsNullOrWhiteSpace((selectedObject as dynamic).Unit))
                            {
                                unit = string.Empty;
                            }
                            else
                            {
                                unit = (selectedObject as dynamic).Unit;
                            }

                            Manager.Instance.ValuesViewer.FillGrid(
                                string.Format(
                                "{0} [{1}]",
                                    nameToShow,
                                    unit),
                                (selectedObject as dynamic).GetDumpValues());
                        }
                    }
                    catch (Exception)
                    {
                        // continue.
                    }
                }

                // A Tag of none of the three model types leaves selectedObject null and clears the
                // grid.
                this.propertiesControlValue.SelectedObject = selectedObject;

                // Hides child rows named rowMappedSourceUnit that sit one level below each top
                // row; deeper rows are not searched. BestFit then resizes the grid to the rows
                // left visible.
                foreach (BaseRow row in this.propertiesControlValue.Rows)
                {
                    foreach (BaseRow child in row.ChildRows.Select(r => r).Where(r => string.Equals(r.Name, "rowMappedSourceUnit")))
                    {
                        child.Visible = false;
                    }
                }

                this.propertiesControlValue.BestFit();
            }
            catch (Exception ex)
            {
                Core.Instance.Logger.WriteLogMessage(LogMessageType.EnvironmentError, LogLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Sends focus changes down the same path as selection changes, so either event refreshes
        /// the grid.
        /// </summary>
        private void TreeList1_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            try
            {
                this.TreeList1_SelectionChanged(this.treeList1, null);
            }
            catch (Exception ex)
            {
                Core.Instance.Logger.WriteLogMessage(LogMessageType.EnvironmentError, LogLevel.Error, ex.ToString());
            }
        }

        #endregion

        #region [Designer]

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Assigned in InitializeControls, not in InitializeComponent.
        /// </summary>
        private GeneralPropertiesControl propertiesControlValue;
        private DevExpress.XtraEditors.PanelControl panelLeft;
        private DevExpress.XtraEditors.PanelControl panelRight;
        private DevExpress.XtraEditors.SplitterControl splitterControl1;
        private DevExpress.XtraEditors.PanelControl panelLeftTopHeader;
        private System.Windows.Forms.ImageList imageList1;
        private DevExpress.XtraEditors.LabelControl sectionLabel;
        /// <summary>
        /// Tree node icons and button images; it starts with designer icons and has the names from
        /// InitializeControls loaded into it.
        /// </summary>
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
        /// <summary>
        /// Fallback list for GetImage, read by the NotFound key.
        /// </summary>
        private System.Windows.Forms.ImageList defaultIcons;
        private DevExpress.XtraTreeList.TreeList treeList1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListImporterExporter;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Here disposing is the parameter, not the field of the same name. The container
            // disposes the image lists and the tooltip controller it owns.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a left panel with a header and the tree, a splitter, and a right layout
        /// whose single visible tab hosts panelControl1. The tree's only column uses the field name
        /// "name", which InitializeTree writes with SetValue. Tab headers, the Dependencies tab and
        /// the two extra header buttons are hidden. The tree's focus, selection and custom draw
        /// events are wired here, along with the tooltip handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatExporter));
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
            this.sectionLabel.Size = new System.Drawing.Size(72, 13);
            this.sectionLabel.TabIndex = 2;
            this.sectionLabel.Text = "Dat Exporter";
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
            // DatExporter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitterControl1);
            this.Controls.Add(this.panelRight);
            this.Controls.Add(this.panelLeft);
            this.Name = "DatExporter";
            this.Size = new System.Drawing.Size(809, 411);
            this.Tag = "Dat Exporter";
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
