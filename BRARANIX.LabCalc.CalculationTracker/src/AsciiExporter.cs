using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BRARANIX.LabCalc.Calculation.Tracker.File;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Utilities;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    /// <summary>
    /// ASCII exporter page: the test, section and channel contexts of the ASCII exporter's section
    /// of the open tracker file as a tree, and the properties of the focused node.
    /// </summary>
    public class AsciiExporter : XtraUserControl
    {
        private readonly TreeList treeList = new TreeList { Dock = DockStyle.Fill };
        private readonly GeneralPropertiesControl propertiesControl = new GeneralPropertiesControl();

        public AsciiExporter()
        {
            treeList.Columns.AddRange(new[] { new TreeListColumn { FieldName = "name", Visible = true, VisibleIndex = 0 } });
            treeList.OptionsView.ShowColumns = false;
            // The properties pane follows the focused node's model; with no focused node it is
            // given null.
            treeList.FocusedNodeChanged += (sender, e) => propertiesControl.SelectedObject = treeList.FocusedNode?.Tag;
            SplitContainer split = new SplitContainer { Dock = DockStyle.Fill };
            split.Panel1.Controls.Add(treeList);
            split.Panel2.Controls.Add(propertiesControl);
            Controls.Add(split);
            // Added after the split, so this top-docked header is laid out first and the split
            // fills the space below it.
            Controls.Add(new Label { Text = Strings.CalculationTracker_PageAsciiExporter, Dock = DockStyle.Top, AutoSize = true, Font = Manager.Instance.FontHeader2, ForeColor = Manager.Instance.ColorHeader2 });
            // The tree is built once from the file open at construction; opening another file
            // later does not change it.
            InitializeTree();
        }

        /// <summary>
        /// Tests first, then sections, then channels, so each parent exists before its children
        /// look it up by name; a context whose parent is missing is left out.
        /// </summary>
        private void InitializeTree()
        {
            // No open file, or no ASCII exporter section in it, leaves the tree empty.
            TrackerSection section = Manager.Instance.CurrentlyOpenedTrackerFile == null ? null : Enumerable.FirstOrDefault(Manager.Instance.CurrentlyOpenedTrackerFile.Sections, s => s.SectionType == ApplicationType.ExporterASCII);
            // All contexts of the section are read in one slice; a non-empty returned string is
            // taken as failure and also leaves the tree empty.
            if (section == null || !string.IsNullOrEmpty(section.GetContextSlice(0, section.ContextSize, out IList<TrackerContext> contexts)) || contexts == null)
            {
                return;
            }

            ContextType[] levels = { ContextType.TestImportExport, ContextType.SectionImportExport, ContextType.ChannelImportExport };
            // Keyed by name, so tests appear sorted by name and a repeated name is merged instead
            // of being added twice.
            var tests = new SortedDictionary<string, ImporterExporterTreeTestNodeModel>();
            // Other context types are dropped; OrderBy is stable, so contexts of the same level
            // keep their order in the file.
            foreach (TrackerContext context in contexts.Where(c => levels.Contains(c.ContextType)).OrderBy(c => Array.IndexOf(levels, c.ContextType)))
            {
                // Names come from the URI path: a section's parent and a channel's grandparent
                // name the test, and a channel's parent names its section.
                UriHandler uri = UriHandler.Create(context.ContextUri);
                if (context.ContextType == ContextType.TestImportExport)
                {
                    if (tests.TryGetValue(uri.Name, out var test))
                        test.MergeContext(context);
                    else
                        tests.Add(uri.Name, new ImporterExporterTreeTestNodeModel(context) { Name = uri.Name });
                }
                else if (context.ContextType == ContextType.SectionImportExport && tests.TryGetValue(uri.Parent.Name, out var test))
                {
                    if (test.Sections.TryGetValue(uri.Name, out var sectionNode))
                        sectionNode.MergeContext(context);
                    else
                        test.Sections.Add(uri.Name, new ImporterExporterTreeSectionNodeModel(context, test) { Name = uri.Name });
                }
                else if (context.ContextType == ContextType.ChannelImportExport && tests.TryGetValue(uri.Parent.Parent.Name, out test) && test.Sections.TryGetValue(uri.Parent.Name, out var parent))
                {
                    if (parent.Channels.TryGetValue(uri.Name, out var channel))
                        channel.MergeContext(context);
                    else
                        parent.Channels.Add(uri.Name, new ImporterExporterTreeChannelNodeModel(context, parent) { Name = uri.Name });
                }
            }

            foreach (var test in tests.Values)
            {
                TreeListNode testNode = AppendNode(null, test.Name, test);
                foreach (var sectionNode in test.Sections.Values)
                {
                    TreeListNode node = AppendNode(testNode, sectionNode.Name, sectionNode);
                    foreach (var channel in sectionNode.Channels.Values)
                        AppendNode(node, channel.Name, channel);
                }
            }

            if (treeList.Nodes.Count > 0)
            {
                // Focusing the first node raises FocusedNodeChanged, so the properties pane shows
                // the first test at once.
                treeList.FocusedNode = treeList.Nodes[0];
            }
        }

        private TreeListNode AppendNode(TreeListNode parent, string name, object model)
        {
            TreeListNode node = treeList.AppendNode(null, parent);
            node.SetValue("name", name);
            node.Tag = model;
            return node;
        }

        public void Close()
        {
            Dispose();
        }
    }
}
