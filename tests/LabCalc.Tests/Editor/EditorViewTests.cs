namespace LabCalc.Tests.Editor
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using BRARANIX.LabCalc.Environment.Logging;
    using BRARANIX.LabCalc.Environment.Utilities;
    using BRARANIX.LabCalc.Equation.Library.DataModel;
    using BRARANIX.LabCalc.Equation.Library.Storage;
    using BRARANIX.LabCalc.Equation.Library.UI;
    using BRARANIX.LabCalc.TestData.DataModel;
    using BRARANIX.LabCalc.TestData.Transformation.UnitProvider;
    using DevExpress.XtraEditors;
    using LabCalc.Tests.Equation;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>024 View panels: properties (storage, section, channel, condition, several nodes), dependencies, output, completion.</summary>
    [TestClass]
    public class EditorViewTests
    {
        static EntityNodeEventArgs Args(DocumentForm doc, string uri)
        {
            return new EntityNodeEventArgs(EditorFixture.Node(doc, uri), EditorFixture.Field<IntelliSenseProviderAccessor>(doc, "intelliSenseProvider"));
        }

        static void Edit(Control panel, string box, string text)
        {
            EditorFixture.Field<Control>(panel, box).Text = text;
            ((ContainerControl)panel).ValidateChildren(ValidationConstraints.None);
        }

        [TestMethod]
        public void PropertyPanels_EditStorageSectionChannelAndCondition()
        {
            var doc = EditorFixture.Open(EditorFixture.Copy("Engine.xml", "Panels"));
            var storagePanel = new StoragePropertiesControl();
            storagePanel.SetModel(Args(doc, string.Empty));
            Edit(storagePanel, "DescriptionMemoEdit", "Engine library, edited");
            Assert.AreEqual("Engine library, edited", doc.Storage.Description);

            var sectionPanel = new SectionPropertiesControl();
            sectionPanel.SetModel(Args(doc, "/[sect]Inputs"));
            Edit(sectionPanel, "DescriptionMemoEdit", "Inputs, edited");
            Assert.AreEqual("Inputs, edited", doc.Storage.Sections["Inputs"].Description);

            var channelPanel = new ChannelPropertiesControl();
            channelPanel.SetModel(Args(doc, "/[sect]Inputs/[ch]Speed"), string.Empty);
            Edit(channelPanel, "NameTextEdit", "Rpm");
            Assert.IsNotNull(doc.Storage.Sections["Inputs"].Channels["Rpm"]);

            var conditionPanel = new ConditionPropertiesControl();
            conditionPanel.SetModel(Args(doc, "/[sect]Results/[ch]Power/[cond]DEFAULT"));
            Edit(conditionPanel, "EquationMemoEdit", "Inputs:Torque * 2");
            Assert.AreEqual("Inputs:Torque * 2", doc.Storage.Sections["Results"].Channels["Power"].Conditions[0].Equation.Trim());
        }

        [TestMethod]
        public void ChannelPanel_ShowingAnotherChannel_KeepsOneUnitList()
        {
            var doc = EditorFixture.Open(EditorFixture.Copy("Engine.xml", "Units"));
            var provider = doc.Storage.Core.UnitProvider;
            doc.Storage.Core.UnitProvider = new UnitList();
            try
            {
                var panel = new ChannelPropertiesControl();
                panel.SetModel(Args(doc, "/[sect]Inputs/[ch]Speed"), string.Empty);
                panel.SetModel(Args(doc, "/[sect]Inputs/[ch]Torque"), string.Empty);
                var units = EditorFixture.Field<ComboBoxEdit>(panel, "UnitComboBoxEdit").Properties.Items;
                CollectionAssert.AreEqual(new[] { "rpm", "Nm" }, units);
            }
            finally { doc.Storage.Core.UnitProvider = provider; }
        }

        /// <summary>A unit provider that lists two units.</summary>
        sealed class UnitList : IUnitProvider
        {
            public IEnumerable<System.Tuple<LogMessageType, string>> InitializationLog => null;
            public string UDB => null;
            public string GetDirective(string source, string target, out UnitConversionDirective directive) { directive = null; return string.Empty; }
            public string ContainsUnits(string start, string[] units, out int[] failed) { failed = new int[0]; return string.Empty; }
            public string GetInitialUnitList(string start, out System.Tuple<string, string[]>[] groups) { groups = new[] { System.Tuple.Create("Torque", new[] { "Nm" }), System.Tuple.Create("Speed", new[] { "rpm" }) }; return string.Empty; }
        }

        [TestMethod]
        public void ChannelPanel_PatternedChannelAfterAPlainOne_UnlocksThePermutationBox()
        {
            var doc = EditorFixture.Open(EditorFixture.Copy("Engine.xml", "Permutation"));
            var torque = Args(doc, "/[sect]Inputs/[ch]Torque");
            var channel = (EquationChannel)torque.Node.Tag;
            var name = new[] { new EquationPropertyValue("Name", false, DataType.String, "Torque_{Inputs:Speed}") };
            ELReusableOperations.UpdateProperties(new Dictionary<EquationStorageEntity, EquationPropertyValue[]> { { channel, name } }, out var failed);
            Assert.IsTrue(channel.IsPatterned);
            var panel = new ChannelPropertiesControl();
            panel.SetModel(Args(doc, "/[sect]Inputs/[ch]Speed"), string.Empty);
            panel.SetModel(torque, string.Empty);
            Assert.IsFalse(EditorFixture.Field<ComboBoxEdit>(panel, "PermutationTypeComboBoxEdit").ReadOnly);
        }

        [TestMethod]
        public void ChannelPanel_EscapeInABoxWithNoOldValue_EmptiesTheBox()
        {
            var doc = EditorFixture.Open(EditorFixture.Copy("Engine.xml", "Escape"));
            var panel = new ChannelPropertiesControl();
            panel.SetModel(Args(doc, "/[sect]Inputs/[ch]Speed"), string.Empty);
            // The DevExpress combo boxes are TextEdits. This one shows its first value, so its OldEditValue is null.
            var box = new TextEdit { EditValue = "rpm" };
            EditorFixture.Call(panel, "Edit_KeyDown", box, new KeyEventArgs(Keys.Escape));
            Assert.AreEqual(string.Empty, box.Text);
        }

        [TestMethod]
        public void MainEditor_SelectingASection_FillsTheSectionPanel()
        {
            EditorFixture.Init();
            var main = new MainEditorForm();
            var storage = EquationStorage.GetEquationStorage(EquationFixture.Open(EditorFixture.Copy("Engine.xml", "SectionPanel")), EquationFixture.Core);
            var doc = (DocumentForm)EditorFixture.Call(main, "CreateDocument", storage);
            EditorFixture.Focus(doc, "/[sect]Results");
            var panel = EditorFixture.Field<SectionPropertiesControl>(main, "sectionPropertiesView");
            Assert.AreEqual("Results", EditorFixture.Field<Control>(panel, "NameTextEdit").Text);
            Assert.AreEqual("Derived values", EditorFixture.Field<Control>(panel, "DescriptionMemoEdit").Text);
            main.Close();
        }

        [TestMethod]
        public void MultipleSelectionPanel_SetsTheDataTypeOfAllChannels()
        {
            var doc = EditorFixture.Open(EditorFixture.Copy("Engine.xml", "Multiple"));
            var inputs = doc.Storage.Sections["Inputs"].Channels.Cast<EquationStorageEntity>().ToList();
            var panel = new MultipleSelectionPropertiesControl();
            panel.SetModel(inputs);
            EditorFixture.Field<ComboBox>(panel, "dataTypeComboBox").SelectedItem = DataType.Int32;
            EditorFixture.Call(panel, "ApplyButtonClick", panel, System.EventArgs.Empty);
            Assert.IsTrue(doc.Storage.Sections["Inputs"].Channels.All(c => c.DataType == DataType.Int32));
            panel.IsReadOnly = true;
            Assert.IsFalse(EditorFixture.Field<Control>(panel, "channelPanel").Enabled);
        }

        [TestMethod]
        public void Dependencies_And_Output()
        {
            var doc = EditorFixture.Open(EditorFixture.Copy("Engine.xml", "Dependencies"));
            var panel = new DependenciesControl();
            Assert.AreEqual(string.Empty, panel.SetDependencies(EditorFixture.Node(doc, "/[sect]Results/[ch]Power")));
            var channel = doc.Storage.Sections["Results"].Channels["Power"];
            CollectionAssert.AreEquivalent(new[] { "Speed", "Torque" }, channel.ChildrenChannels.Select(c => c.Name).ToArray());

            var output = new ErrorPanelControl();
            output.WriteLog("compiled\n");
            StringAssert.Contains(string.Join(" ", Controls(output).Select(c => c.Text)), "compiled");
        }

        [TestMethod]
        public void Completion_PopsUpInAnEquationBox_AndAppliesTheItem()
        {
            var doc = EditorFixture.Open(EditorFixture.Copy("Engine.xml", "Completion"));
            var accessor = EditorFixture.Field<IntelliSenseProviderAccessor>(doc, "intelliSenseProvider");
            var form = new Form();
            var box = new TextBox { Width = 300 };
            form.Controls.Add(box);
            box.KeyPress += accessor.IntelliSenceProvider_KeyPress;
            box.KeyDown += accessor.IntelliSenceProvider_KeyDown;
            form.Show();
            box.Focus();
            foreach (char c in "Inp")
            {
                var e = new KeyPressEventArgs(c);
                box.Text += c; box.SelectionStart = box.Text.Length - 1;
                EditorFixture.Call(box, "OnKeyPress", e);
                box.SelectionStart = box.Text.Length;
                Application.DoEvents();
            }

            Assert.IsTrue(accessor.IntelliSenseProvider.IsActive, "the completion list is shown");
            EditorFixture.Call(box, "OnKeyPress", new KeyPressEventArgs('\r'));
            StringAssert.StartsWith(box.Text, "Inputs:");
            form.Close();
        }

        static IEnumerable<Control> Controls(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Controls(x)));
        }
    }
}
