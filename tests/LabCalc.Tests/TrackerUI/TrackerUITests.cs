extern alias TrackerUI;

namespace LabCalc.Tests.TrackerUI
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using BRARANIX.LabCalc.Calculation.Tracker.File;
    using TrackerUI::BRARANIX.LabCalc.Calculation.Tracker.UI;
    using BRARANIX.LabCalc.Environment;
    using BRARANIX.LabCalc.Environment.Localizaton;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Nodes;
    using Microsoft.Msagl.Drawing;
    using Microsoft.Msagl.GraphViewerGdi;
    using Microsoft.VisualStudio.TestTools.UnitTesting;
    using static TrackerUIFixture;

    /// <summary>
    /// 004, the tracker file viewer, from just behind its licence checks (Program's and
    /// TrackerFile's, which refuse here), on a file written by 003 (TrackerUIFixture).
    /// </summary>
    [TestClass]
    public class TrackerUITests
    {
        private static MainForm form;

        /// <summary>One main window with the file loaded, for the window and page tests.</summary>
        private static MainForm Form
        {
            get
            {
                if (form == null)
                {
                    if (System.Environment.GetCommandLineArgs().Length > 2) Assert.Inconclusive("MainForm opens the runner's arguments as tracker files (the second on in new processes): run with at most --filter=...");
                    _ = TrackerFilePath; // written first: the window lists it among the recently generated files
                    form = NewMainForm();
                    Load(form);
                }
                return form;
            }
        }

        /// <summary>Closed before the other classes run: a window left open would ask them "Would you like to exit?".</summary>
        [ClassCleanup(ClassCleanupBehavior.EndOfClass)]
        public static void Cleanup()
        {
            form?.Dispose();
            Manager.Instance.ValuesViewer.CloseForm(true);
        }

        [TestMethod]
        public void Export_WritesTheGenericCalculatorTree_AndWantsAnOutputName()
        {
            Manager.Instance.CurrentlyOpenedTrackerFile = Open();
            var calculator = new GenericCalculator();
            calculator.ConvertTrackerToTree();
            string json = Path.Combine(Path.GetDirectoryName(TrackerFilePath), "tree.json");
            calculator.ExportTree(json);

            string text = File.ReadAllText(json);
            StringAssert.StartsWith(text, "{\"tests\":[{\"name\":\"T1\"");
            StringAssert.Contains(text, "\"sections\":[{\"name\":\"S1\",\"description\":\"Engine data\"");
            StringAssert.Contains(text, "{\"name\":\"S1:B\",\"uri\":\"" + S + "/[Channel]B\"");
            StringAssert.Contains(text, "\"conditionEquation\":\"B = 2 * A\\r\\n\"");
            StringAssert.Contains(text, "\"targetUnit\":\"K\"");
            StringAssert.Contains(text, "\"values\":\"{3, 5, 7}\"");

            object[] args = { new[] { TrackerFilePath, "-export" }, 0 };
            Assert.AreEqual(true, typeof(Program).GetMethod("ProcessCommandLine", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args));
            Assert.AreEqual(2, args[1], "no output name");
        }

        [TestMethod]
        public void MainWindow_HomeOpenPropertiesAboutHelp()
        {
            MainForm main = Form;
            var home = (Home)Get(main, "homePageControlValue");
            Func<string, int> links = list => Find<LinkLabel>((Control)Get(home, list)).Count(l => l.Text == TrackerFilePath);
            // MainForm's background scan (every 5 s) empties the generated list before it fills it again, then refills Home: wait for a whole one.
            LabCalc.Tests.LaunchPad.LaunchPadFixture.Pump(() => links("recentlyGeneratedFiles") == 1, 60);
            Assert.AreEqual(1, links("recentlyGeneratedFiles"), "recently generated");
            Assert.AreEqual(1, links("lastOpenedFiles"), "last opened");
            Assert.AreEqual(Path.GetFileName(TrackerFilePath) + " — Calculation Tracker", main.Text);

            var properties = (Properties)Get(main, "selectedPage");
            var model = (TrackerFilePropertiesModel)Find<GeneralPropertiesControl>(properties).Single().SelectedObject;
            Assert.AreEqual(TrackerFilePath, model.FileLocation);
            Assert.AreEqual(File.GetLastWriteTime(TrackerFilePath).ToString(), model.FileDateModified);
            Assert.AreEqual("T1|" + Instance + "|S1", model.TestName + "|" + model.Instance + "|" + model.SessionID);
            Assert.AreEqual(Manager.Instance.CurrentlyOpenedTrackerFile.FileResult.ToString(), model.Status);

            string copy = Path.Combine(Path.GetTempPath(), "TrackerUITests_copy.ltf");
            File.Copy(TrackerFilePath, copy, true);
            string refused = string.Join("\n", Answer(DialogResult.OK, () => Call(main, "OpenNewTrackerFileHandler", main, new OpenTrackerFileEventArgs(copy))));
            StringAssert.Contains(refused, string.Format(Strings.Tracker_file_0_could_not_be_opened, copy), "TrackerFile.Open refuses without a licence");
            Assert.AreSame(properties, Get(main, "selectedPage"));
            Assert.AreSame(Manager.Instance.CurrentlyOpenedTrackerFile, Get(main, "trackerFile"), "the file shown stays loaded");
            Assert.AreEqual(4, Manager.Instance.CurrentlyOpenedTrackerFile.Sections.Count());

            StringAssert.Contains(string.Join("\n", Answer(DialogResult.OK, () => Call(main, "ButtonOpenHelpFolder", main, EventArgs.Empty))), Strings.CalculationTracker_AboutLabCalc);

            string help = Path.Combine(Deployment.PathToRootFolderLabCalc, "Help", "index.html");
            string shown = string.Empty;
            try { shown = string.Join("\n", Answer(DialogResult.OK, () => Call(main, "ButtonHelp_Click", main, EventArgs.Empty))); }
            catch (TargetInvocationException e) when (e.InnerException is Win32Exception) { } // the page is handed to the desktop's opener: none here
            Assert.AreEqual(File.Exists(help), shown == string.Empty, shown);
        }

        [TestMethod]
        public void Exit_AsksFirst()
        {
            MainForm main = Form;
            StringAssert.Contains(string.Join("\n", Answer(DialogResult.Cancel, () => Call(main, "ButtonExit_Click", main, EventArgs.Empty))), Strings.Wouldyouliketoexit);
            Assert.IsFalse(main.IsDisposed, "cancelled");
            var closing = new FormClosingEventArgs(CloseReason.UserClosing, false);
            Answer(DialogResult.OK, () => Call(main, "MainForm_FormClosing", main, closing));
            Assert.IsFalse(closing.Cancel, "confirmed: the window closes");
        }

        [TestMethod]
        public void Keyboard_CtrlHGoesHome()
        {
            MainForm main = Form;
            var listener = (NativeMethods)Get(main, "keyboardListener");
            foreach (int key in new[] { 0x11, 'H' })
            {
                Message down = Message.Create(main.Handle, 0x0100, (IntPtr)key, IntPtr.Zero);
                Assert.IsFalse(listener.PreFilterMessage(ref down), "the key goes on to its window");
            }
            Assert.IsInstanceOfType(Get(main, "selectedPage"), typeof(Home));
            Load(main);
        }

        [TestMethod]
        public void GenericCalculatorPage_TreePropertiesValues()
        {
            MainForm main = Form;
            Call(main, "TileGenericCalculator_Click", main, null);
            var calculator = (GenericCalculator)Get(main, "selectedPage");
            var tree = (TreeList)Get(calculator, "treeList1");
            tree.ExpandAll();
            Assert.AreEqual("T1 S1 S1:A S1:B", string.Join(" ", tree.GetNodeList().Select(Name)));

            Manager.Instance.ValuesViewer.Show();
            tree.FocusedNode = tree.FindNode(n => Name(n) == "S1:B");
            Call(calculator, "TreeList1_SelectionChanged", tree, EventArgs.Empty);
            var model = (TreeNodeModel)((GeneralPropertiesControl)Get(calculator, "propertyGridControl1")).SelectedObject;
            Assert.AreEqual("K|{3, 5, 7}|c1", model.TargetUnit + "|" + model.Values + "|" + model.ConditionName);
            var grid = Find<DataGridView>(Manager.Instance.ValuesViewer).Single();
            CollectionAssert.AreEqual(new[] { "3", "5", "7" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[1].Value).ToArray());
            Assert.AreEqual(string.Format(Strings.ValuesViewerTitle, "S1:B [K]"), Manager.Instance.ValuesViewer.Text);
            Manager.Instance.ValuesViewer.CloseForm(false);
        }

        [TestMethod]
        public void GenericCalculatorPage_ShowsOnlyTheFileOpenedLast()
        {
            TrackerFile shown = Manager.Instance.CurrentlyOpenedTrackerFile;
            try
            {
                Manager.Instance.CurrentlyOpenedTrackerFile = Open();
                var calculator = new GenericCalculator();
                calculator.InitializeTree();
                var tree = (TreeList)Get(calculator, "treeList1");
                Assert.AreEqual("T1", string.Join(" ", tree.Nodes.Cast<TreeListNode>().Select(Name)));
                TrackerFile second = Open(); // a file with no calculator section
                ((List<TrackerSection>)second.Sections).RemoveAll(s => s.SectionType == SectionType.GenericCalculator);
                Manager.Instance.CurrentlyOpenedTrackerFile = second;
                calculator.InitializeTree();
                Assert.AreEqual(0, tree.Nodes.Count, "the first file's tests are gone");
            }
            finally
            {
                Manager.Instance.CurrentlyOpenedTrackerFile = shown;
            }
        }

        [TestMethod]
        public void ImporterAndExporterPages_ShowTheirSections()
        {
            MainForm main = Form;
            foreach (string tile in new[] { "TileDatImporter_Click", "TileDatExporter_Click", "TileAsciiExporter_Click" })
            {
                Call(main, tile, main, null);
                var tree = Find<TreeList>((Control)Get(main, "selectedPage")).First();
                tree.ExpandAll();
                Assert.AreEqual("T1 S1 A", string.Join(" ", tree.GetNodeList().Select(n => n.GetValue("name"))), tile);
                var channel = (ImporterExporterTreeChannelNodeModel)tree.GetNodeList()[2].Tag;
                Assert.AreEqual("degC", channel.SourceUnit, tile);
            }
        }

        [TestMethod]
        public void BrowseCalculation_GraphZoomTooltipBack()
        {
            MainForm main = Form;
            Call(main, "TileGenericCalculator_Click", main, null);
            var calculator = (GenericCalculator)Get(main, "selectedPage");
            var tree = (TreeList)Get(calculator, "treeList1");
            tree.ExpandAll();
            tree.FocusedNode = tree.FindNode(n => Name(n) == "S1:B");
            Call(calculator, "BrowseCalculation_ItemClick", calculator, EventArgs.Empty);

            var browse = (BrowseCalculation)Get(main, "selectedPage");
            var graph = (GraphView)Get(browse, "mainGraphControl");
            var viewer = (GViewer)Get(graph, "graphViewer");
            CollectionAssert.AreEqual(new[] { "S1:B [K]", "S1:A [K]" }, GraphView.FullGraph.Nodes.Select(n => n.LabelText).ToArray());
            Assert.AreEqual("1", GraphView.FullGraph.FindNode("0").InEdges.Single().Source, "A feeds B");

            Call(graph, "ShowTooltip", viewer.Entities.Cast<IViewerNode>().Single(n => n.Node.Id == "1"));
            StringAssert.StartsWith(((ToolTip)Get(graph, "tooltip")).GetToolTip(viewer), Strings.GraphViewTooltip_Equation + ": A = 1.5 + INDEX");

            viewer.Refresh();
            Call(graph, "ContextMenuZoomIn_Click", graph, EventArgs.Empty);
            Assert.AreEqual(1.5, viewer.ZoomF, 1e-9);
            Call(graph, "ContextMenuZoomOut_Click", graph, EventArgs.Empty);
            Assert.AreEqual(1.0, viewer.ZoomF, 1e-9);
            Call(graph, "ContextMenuZoomIn_Click", graph, EventArgs.Empty);
            Call(graph, "ContextMenuZoomToFit_Click", graph, EventArgs.Empty);
            Assert.IsNull(viewer.Transform, "fitted at the next paint");
            Call(graph, "ResetLayout");
            Assert.AreEqual(2, GraphView.FullGraph.NodeCount, "laid out again from the same nodes");

            Call(graph, "ContextMenuReturnToTree_Click", graph, EventArgs.Empty);
            Assert.IsInstanceOfType(Get(main, "selectedPage"), typeof(GenericCalculator));
        }

        private static string Name(TreeListNode node)
        {
            return (node.Tag as TreeNodeModel)?.Name ?? (string)node.GetValue("name");
        }
    }
}
