namespace LabCalc.Tests.Editor
{
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using BRARANIX.LabCalc.Environment.Localizaton;
    using BRARANIX.LabCalc.Equation.Library.UI;
    using BRARANIX.LabCalc.ITest.DatFileSupport.Mapping;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>024 File > Create: a calc set (the Compiler it runs refuses here) and a mapping file.</summary>
    [TestClass]
    public class EditorCreateTests
    {
        [TestMethod]
        public void CreateCalcSet_WritesTheXml_AndShowsTheCompilersRefusal()
        {
            // Each test copies Engine.xml into a scratch folder of its own, so edits never reach
            // the shared data file.
            var doc = EditorFixture.Open(EditorFixture.Copy("Engine.xml", "CalcSet"));
            var model = new CalcSetViewModel(null, "EngineSet", doc.Storage);
            // Roots are given as Section:Channel.
            model.CalculationRoots.Add("Results:Power");
            var form = new CreateCalcSetForm(model, new DevExpress.LookAndFeel.UserLookAndFeel(), new ErrorPanelControl());
            // Every modal window is answered Yes, and the texts are kept so the compiler's message
            // can be checked.
            var messages = EditorFixture.Answer(DialogResult.Yes, () => EditorFixture.Call(form, "GenerateCalcSet"));
            // The calc set's XML lands at CalculationSets/<name>/XML/<name>.xml under the
            // instance's folder.
            string xml = Path.Combine(BRARANIX.LabCalc.Environment.Deployment.GetPathToCalculationSetsFolder(LabCalc.Tests.Equation.EquationFixture.Instance), "EngineSet", "XML", "EngineSet.xml");
            Assert.IsTrue(File.Exists(xml), xml);
            // The XML must exist even though compiling it fails; the messages go into the assert
            // text to show what was said instead.
            Assert.IsTrue(messages.Any(m => m.StartsWith(Strings.CalcSetCompilationFailed)), string.Join(" | ", messages));
        }

        [TestMethod]
        public void CreateMappingFile_FromDatFiles_InTheMappingEditor()
        {
            var doc = EditorFixture.Open(EditorFixture.Copy("Engine.xml", "Mapping"));
            string dat = Path.Combine(Path.GetDirectoryName(doc.EquationAccessor.Connection), "run.dat");
            // PARAMS and UNITS rows carry two leading tabs, so they line up with the DATA row's
            // two leading fields.
            File.WriteAllText(dat, "TestName=run\r\n\t\tPARAMS\tRevs\r\n\t\tUNITS\trpm\r\n1\t1600000000\tDATA\t800\r\n");
            var datForm = new OpenDatFilesForm(new[] { dat });
            // OkButton_Click is what fills LoadedDatFiles.
            EditorFixture.Call(datForm, "OkButton_Click", datForm, System.EventArgs.Empty);
            var model = new MappingFileModel();
            // An empty string from these loaders means success, and any other value is the error
            // text.
            Assert.AreEqual(string.Empty, model.LoadLabCalcInfo(doc.Storage));
            Assert.AreEqual(string.Empty, model.LoadDatFileInfo(datForm.LoadedDatFiles.ImportDatFilesSet));
            var editor = new MappingEditorForm(model);
            var mappingTree = EditorFixture.Field<MappingTreeListControl>(editor, "mappingTree");
            var datTree = EditorFixture.Field<AddMappingTreeListControl>(editor, "datTree");
            foreach (var n in mappingTree.GetNodeList()) n.Expanded = true;
            mappingTree.FocusedNode = mappingTree.FindNode(n => (n as MappingTreeListNode).Name == "Speed");
            // Reads MappingName by reflection on the node's runtime type.
            datTree.FocusedNode = datTree.FindNode(n => (string)n.GetType().GetProperty("MappingName").GetValue(n) == "Revs");
            // On failure the message lists every node's name and type, showing what the tree held.
            Assert.IsNotNull(mappingTree.FocusedNode, string.Join(",", mappingTree.GetNodeList().Select(n => (n as MappingTreeListNode).Name + ":" + (n as MappingTreeListNode).NodeType)));
            Assert.IsNotNull(datTree.FocusedNode, string.Join(",", datTree.GetNodeList().Select(n => n.GetType().GetProperty("MappingName").GetValue(n))));
            // Adding the mapping should open no window at all, and any that opens is reported with
            // its text.
            var answered = EditorFixture.Answer(DialogResult.OK, () => EditorFixture.Call(editor, "AddButtonClick", editor, System.EventArgs.Empty));
            Assert.AreEqual(0, answered.Count, string.Join(" | ", answered));
            string map = Path.ChangeExtension(dat, ".map");
            EditorFixture.Call(editor, "SaveMapFile", map);
            StringAssert.Contains(File.ReadAllText(map), "<lcname>Inputs:Speed</lcname>");
            // The saved map must pass the model's own validation, which returns empty on success.
            Assert.AreEqual(string.Empty, MappingFileModel.ValidateMappingFile(map, out _));
        }

        [TestMethod]
        public void DatFilesForm_RowsRemoveButton_TakesThatFileOffTheList()
        {
            EditorFixture.Init();
            string dir = LabCalc.Tests.Equation.EquationFixture.Scratch("EditorDatRemove"), a = Path.Combine(dir, "a.dat"), b = Path.Combine(dir, "b.dat");
            File.WriteAllText(a, string.Empty);
            File.WriteAllText(b, string.Empty);
            var form = new OpenDatFilesForm(new[] { a, b });
            // The form is shown because GetCellDisplayRectangle gives an empty rectangle for a
            // grid that is not displayed.
            form.Show();
            // FilesGrid is a wrapper control whose first child is the DataGridView.
            var grid = (DataGridView)EditorFixture.Field<Control>(form, "FilesGrid").Controls[0];
            var row = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["FullPath"].Value == b);
            var button = grid.GetCellDisplayRectangle(grid.Columns["RemoveCol"].Index, row.Index, false);
            // Clicks the centre of b's Remove cell, in grid client coordinates.
            var press = new MouseEventArgs(MouseButtons.Left, 1, button.X + button.Width / 2, button.Y + button.Height / 2, 0);
            // Down, click, up, in the order a real click raises them. The one confirmation
            // expected is answered Yes.
            var asked = EditorFixture.Answer(DialogResult.Yes, () => { EditorFixture.Call(grid, "OnMouseDown", press); EditorFixture.Call(grid, "OnMouseClick", press); EditorFixture.Call(grid, "OnMouseUp", press); });
            Assert.AreEqual(1, asked.Count, string.Join(" | ", asked));
            // Paths are read before Close disposes the grid.
            var left = grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["FullPath"].Value).ToList();
            form.Close();
            CollectionAssert.Contains(left, a);
            CollectionAssert.DoesNotContain(left, b);
        }
    }
}
