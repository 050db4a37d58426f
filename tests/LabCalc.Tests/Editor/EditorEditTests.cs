namespace LabCalc.Tests.Editor
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using BRARANIX.LabCalc.Environment.Settings;
    using BRARANIX.LabCalc.Environment.Utilities;
    using BRARANIX.LabCalc.Equation.Library.DataModel;
    using BRARANIX.LabCalc.Equation.Library.Storage;
    using BRARANIX.LabCalc.Equation.Library.UI;
    using BRARANIX.LabCalc.TestData.DataModel;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>024 Edit menu: new section, channel and conditions, rename, delete, copy and paste, find, tags.</summary>
    [TestClass]
    public class EditorEditTests
    {
        [TestMethod]
        public void New_SectionChannelAndConditions_EnterTheLibrary()
        {
            var doc = EditorFixture.Open(EditorFixture.Copy("Engine.xml", "New"));
            // An empty parent URI focuses the root. Child URIs are built as /[sect]Name/[ch]Name.
            EditorFixture.CreateNode(doc, string.Empty, "Extra");
            EditorFixture.CreateNode(doc, "/[sect]Extra", "Fuel");
            // The expression argument picks the condition kind, and conditions keep the order they
            // were added.
            EditorFixture.CreateNode(doc, "/[sect]Extra/[ch]Fuel", "Rich", Constants.EL.ExpressionIf);
            EditorFixture.CreateNode(doc, "/[sect]Extra/[ch]Fuel", "Other", Constants.EL.ExpressionElse);
            var channel = doc.Storage.Sections["Extra"].Channels["Fuel"];
            CollectionAssert.AreEqual(new[] { "Rich", "Other" }, channel.Conditions.Select(c => c.Name).ToArray());
            Assert.AreEqual(EquationConditionType.Else, channel.Conditions["Other"].ConditionType);
        }

        [TestMethod]
        public void Rename_And_Delete_ChangeTheLibrary()
        {
            var doc = EditorFixture.Open(EditorFixture.Copy("Engine.xml", "Rename"));
            EditorFixture.Focus(doc, "/[sect]Inputs/[ch]Torque");
            EditorFixture.Rename(doc, "Moment");
            Assert.IsNotNull(doc.Storage.Sections["Inputs"].Channels["Moment"]);

            EditorFixture.Focus(doc, "/[sect]Results/[ch]Load");
            // Deleting asks for confirmation, which is answered OK.
            EditorFixture.Answer(DialogResult.OK, doc.TreeList_DeleteNodes);
            Assert.IsFalse(doc.Storage.Sections["Results"].Channels.Any(c => c.Name == "Load"));
        }

        [TestMethod]
        public void DeleteKey_OnALockedNodeInReadOnlyMode_KeepsTheChannel()
        {
            var doc = EditorFixture.Open(EditorFixture.Copy("Engine.xml", "DeleteLocked"));
            // In read-only mode the Delete key must leave a locked channel in place even when any
            // prompt is answered OK.
            EditorFixture.Call(doc, "SetReadOnlyMode", true);
            EditorFixture.Focus(doc, "/[sect]Results/[ch]Load");
            EditorFixture.Answer(DialogResult.OK, () => EditorFixture.Call(doc, "TreeList_KeyDown", doc.TreeList, new KeyEventArgs(Keys.Delete)));
            Assert.IsTrue(doc.Storage.Sections["Results"].Channels.Any(c => c.Name == "Load"));
        }

        [TestMethod]
        public void RenamedSection_KeepsItsNodeAndChannels()
        {
            var doc = EditorFixture.Open(EditorFixture.Copy("Engine.xml", "SectionRename"));
            var node = EditorFixture.Node(doc, "/[sect]Results");
            // Each tree node's Tag holds its library entity.
            var section = (EquationStorageEntity)node.Tag;
            var name = new[] { new EquationPropertyValue("Name", false, DataType.String, "Outputs") };
            // Renames through the property update path, not the tree editor; failed lists entities
            // whose update did not apply.
            ELReusableOperations.UpdateProperties(new Dictionary<EquationStorageEntity, EquationPropertyValue[]> { { section, name } }, out var failed);
            Assert.AreEqual(0, failed.Count);
            // The node's cell drawing updates it from its entity, and drops it when the entity is deleted.
            node.UpdateNodeTagAndImage(section);
            // The same node object must be found under the new URI, not a rebuilt one.
            Assert.AreSame(node, EditorFixture.Node(doc, "/[sect]Outputs"));
            // Children keep their order across the rename.
            CollectionAssert.AreEqual(new[] { "Power", "Load" }, node.Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().Select(n => ((EquationStorageEntity)n.Tag).Name).ToArray());
        }

        [TestMethod]
        public void CutCopyPaste_ClipboardHoldsTheChannel_PasteIsBehindConnectsCheck()
        {
            var doc = EditorFixture.Open(EditorFixture.Copy("Engine.xml", "Paste"));
            EditorFixture.Focus(doc, "/[sect]Inputs/[ch]Speed");
            // Copy works on the selection this call gathers, so it must run after focusing.
            doc.HandleMultipleNodesSelection();
            doc.CopyTreeListNodeEventHandler(this, null);
            Assert.IsTrue(Clipboard.GetDataObject().GetDataPresent(typeof(ClipBoardEquationLibraryStorage)));

            // Pasting reads the copied library through Connect, whose licence check refuses here.
            Assert.AreNotEqual(string.Empty, EquationStorageEntity.CopyFromClipBoard(out var copied, doc.Storage.Core));
            // The refused paste must leave Results without a Speed channel.
            EditorFixture.Focus(doc, "/[sect]Results");
            EditorFixture.Answer(DialogResult.OK, () => doc.PasteTreeListNodeEventHandler(this, null));
            Assert.IsFalse(doc.Storage.Sections["Results"].Channels.Any(c => c.Name == "Speed"));

            EditorFixture.Focus(doc, "/[sect]Inputs/[ch]Torque");
            doc.HandleMultipleNodesSelection();
            // Cut still removes Torque from its section although its paste would be refused.
            EditorFixture.Answer(DialogResult.OK, () => doc.CutTreeListNodeEventHandler(this, null));
            Assert.IsFalse(doc.Storage.Sections["Inputs"].Channels.Any(c => c.Name == "Torque"));
        }

        [TestMethod]
        public void Find_ListsTheMatchingChannels()
        {
            var doc = EditorFixture.Open(EditorFixture.Copy("Engine.xml", "Find"));
            var form = new SearchForm(doc);
            form.Show();
            // Sets the text on the form's own search box field, as typing would.
            EditorFixture.Field<DevExpress.XtraEditors.ComboBoxEdit>(form, "searchBox").Text = "Power";
            EditorFixture.Call(form, "FindAllButton_Click", form, System.EventArgs.Empty);
            var results = EditorFixture.Field<DevExpress.XtraEditors.ListBoxControl>(form, "allResultsListBox");
            Assert.IsTrue(results.Items.Cast<object>().Any(i => i.ToString().Contains("Power")), string.Join(";", results.Items.Cast<object>()));
            form.Close();
        }

        [TestMethod]
        public void Tags_FilterRenameAndDelete()
        {
            var doc = EditorFixture.Open(EditorFixture.Copy("Engine.xml", "Tags"));
            // Tag filtering is on "power": Speed is hidden and Power stays visible. The empty list
            // below clears the filter before the tags are edited.
            doc.TreeFilterChange(new List<string> { "power" });
            Assert.IsFalse(EditorFixture.Node(doc, "/[sect]Inputs/[ch]Speed").Visible);
            Assert.IsTrue(EditorFixture.Node(doc, "/[sect]Results/[ch]Power").Visible);
            doc.TreeFilterChange(new List<string>());

            // Empty means success. Load's description carries the tag, and it must now read
            // #energy.
            Assert.AreEqual(string.Empty, TagRUDForm.RenameHashTags(doc.Storage, new List<string> { "power" }, "energy"));
            StringAssert.Contains(doc.Storage.Sections["Results"].Channels["Load"].Description, "#energy");
            Assert.AreEqual(string.Empty, TagRUDForm.DeleteHashTags(doc.Storage, new List<string> { "energy" }, false));
            Assert.IsFalse(doc.Storage.Sections["Results"].Channels["Load"].Description.Contains("energy"));
        }
    }
}
