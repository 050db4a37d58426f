namespace LabCalc.Tests.Editor
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using BRARANIX.LabCalc.Environment.Settings;
    using BRARANIX.LabCalc.Environment.Utilities;
    using BRARANIX.LabCalc.Equation.Library.Storage;
    using BRARANIX.LabCalc.Equation.Library.UI;
    using LabCalc.Tests.Equation;
    using Microsoft.VisualStudio.TestTools.UnitTesting;
    using EquationLibraryXml = BRARANIX.LabCalc.Equation.Library.StorageXML.EquationLibrary;

    /// <summary>024 File menu: new, open, save, save as (protected, selection), recent, unit database, instance.</summary>
    [TestClass]
    public class EditorFileTests
    {
        [TestMethod]
        public void Open_GoesThroughConnectAndIsRefusedByTheLicence()
        {
            string path = EditorFixture.Copy("Engine.xml", "Refused");
            // Going through ConstructEquationStorage reaches Connect, whose licence check refuses
            // here, so an error text comes back and no storage.
            Assert.AreNotEqual(string.Empty, new[] { path }.ConstructEquationStorage(new[] { "-i", EquationFixture.Instance }, out var storage));
            Assert.IsNull(storage);
        }

        [TestMethod]
        public void New_SavesAnEmptyLibraryFile()
        {
            EditorFixture.Init();
            // CreateLibraryFileName picks the new file's path inside the scratch folder.
            Assert.AreEqual(string.Empty, ELReusableOperations.CreateLibraryFileName(new DirectoryInfo(EquationFixture.Scratch("EditorNew")), out string path));
            IEquationAccessor el = new EquationLibraryXml();
            // Connection and the non-public Initialize are set and called by reflection before the
            // document opens over this accessor.
            el.GetType().GetProperty("Connection").SetValue(el, path);
            el.GetType().GetMethod("Initialize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(el, null);
            var doc = EditorFixture.Open(path, el);
            Assert.AreEqual(string.Empty, doc.EquationAccessor.Save());
            // The saved empty library still has its <elf root.
            StringAssert.Contains(File.ReadAllText(path), "<elf");
        }

        [TestMethod]
        public void Open_ShowsSectionsChannelsAndConditions()
        {
            var doc = EditorFixture.Open(EditorFixture.Copy("Engine.xml", "Open"));
            // Node asserts the condition is found, so this line alone checks three levels of
            // nesting.
            EditorFixture.Node(doc, "/[sect]Results/[ch]Load/[cond]High");
            // Nodes whose Tag is not an entity give null names, which the subset check ignores.
            CollectionAssert.IsSubsetOf(new[] { "Inputs", "Results", "Speed", "Power" }, doc.TreeList.GetNodeList().Select(n => (n.Tag as BRARANIX.LabCalc.Equation.Library.DataModel.EquationStorageEntity)?.Name).ToList());
        }

        [TestMethod]
        public void SaveAsProtected_OpensReadOnly_NoNewSection()
        {
            string path = EditorFixture.Copy("Engine.xml", "Protected");
            var doc = EditorFixture.Open(path);
            string peql = Path.ChangeExtension(path, ".peql"), flat = Path.ChangeExtension(path, ".flat.xml");
            // The library is flattened to plain XML first, and that flat file is what gets
            // encrypted.
            Assert.AreEqual(string.Empty, doc.FlattenAll(flat, true));
            Assert.AreEqual(string.Empty, EditorFixture.Call(doc, "EncryptFile", flat, peql));
            // The protected file must not hold the sections as readable XML.
            Assert.IsFalse(File.ReadAllText(peql).Contains("<sect"));
            Assert.IsTrue(EquationLibraryXml.IsProtectedEquationLibrary(peql));

            // Connect(peql) after its check: decrypted and parsed from memory.
            var xml = BRARANIX.LabCalc.Equation.Library.StorageXML.StringEncryptor.DecryptStringFromBase64(File.ReadAllText(peql));
            // Parsed from the decrypted text in memory. Connection is then pointed at the .peql so
            // the document stands for that file.
            var el = EquationFixture.LoadText(xml);
            el.GetType().GetProperty("Connection").SetValue(el, peql);
            var protectedDoc = EditorFixture.Open(peql, el);
            EditorFixture.Call(protectedDoc, "SetReadOnlyMode", true);
            // The empty URI focuses the root: a protected library offers no New there, but a
            // section still allows a new channel.
            EditorFixture.Focus(protectedDoc, string.Empty);
            protectedDoc.EnableMenuItems();
            Assert.IsFalse(protectedDoc.MenuNewEnabled, "no new section in a protected library");
            EditorFixture.Focus(protectedDoc, "/[sect]Inputs");
            protectedDoc.EnableMenuItems();
            Assert.IsTrue(protectedDoc.MenuNewEnabled, "a new channel may still be added");
        }

        [TestMethod]
        public void Save_WritesTheNewSection_SaveAsAndSelectionWriteNewFiles()
        {
            string path = EditorFixture.Copy("Engine.xml", "Save");
            var doc = EditorFixture.Open(path);
            EditorFixture.CreateNode(doc, string.Empty, "Extra");
            Assert.IsTrue(doc.IsChanged);
            // Saving must write the new section to the original path and clear IsChanged.
            Assert.AreEqual(string.Empty, doc.SaveDocument(out string saved));
            StringAssert.Contains(File.ReadAllText(path), "<sect name=\"Extra\"");
            Assert.IsFalse(doc.IsChanged);

            string copy = Path.Combine(Path.GetDirectoryName(path), "Copy.xml"), part = Path.Combine(Path.GetDirectoryName(path), "Part.xml");
            Assert.AreEqual(string.Empty, doc.FlattenAll(copy, true));
            EditorFixture.Focus(doc, "/[sect]Results/[ch]Power");
            // FlattenSelected writes only the focused channel.
            Assert.AreEqual(string.Empty, doc.FlattenSelected(part, true));
            StringAssert.Contains(File.ReadAllText(copy), "<sect name=\"Extra\"");
            StringAssert.Contains(File.ReadAllText(part), "<ch name=\"Power\"");
        }

        [TestMethod]
        public void Close_ChangedTempDocument_SaveDialogCancelled_KeepsTheDocumentAndItsFile()
        {
            // A fixed folder under the temp path; the assert below checks that the document counts
            // as a temp file.
            string dir = Path.Combine(Path.GetTempPath(), "LabCalcEditorTempClose");
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, "Engine.xml");
            // Overwrite is set because this fixed folder may survive an earlier run.
            File.Copy(Path.Combine(EditorFixture.DataDir, "Engine.xml"), path, true);
            var doc = EditorFixture.Open(path);
            EditorFixture.CreateNode(doc, string.Empty, "Extra");
            Assert.IsTrue(doc.IsTempFile && doc.IsChanged);

            // "Save changes?" Yes, then the save dialog is cancelled.
            var closing = new FormClosingEventArgs(CloseReason.UserClosing, false);
            // The Save changes prompt gets Yes and the SaveLibraryForm gets Cancel. The close must
            // then be cancelled and the file kept.
            EditorFixture.Answer(form => form is SaveLibraryForm ? DialogResult.Cancel : DialogResult.Yes, () => EditorFixture.Call(doc, "XtraTreeListFormFormClosing", doc, closing));
            Assert.IsTrue(closing.Cancel);
            Assert.IsTrue(File.Exists(path));
            // The folder is removed only after the asserts pass.
            Directory.Delete(dir, true);
        }

        [TestMethod]
        public void RecentFilesAndUnitDatabase_AreKeptInTheEditorSettings()
        {
            EditorFixture.Init();
            string path = EditorFixture.Copy("Engine.xml", "Recent");
            string udb = Path.Combine(Path.GetDirectoryName(path), "units.dat");
            File.WriteAllText(udb, string.Empty);
            Manager.Instance.ListRecentFiles.Insert(0, new RecentFileItem(path, new List<string> { path }));
            Manager.Instance.ApplicationSettings.LocalIniFileAccessor.WriteKey(Constants.Uri.UnitDb, udb);
            // Saved, cleared in memory, then reloaded, so both values must come back from the
            // settings files.
            Manager.Instance.Save();
            Manager.Instance.ListRecentFiles.Clear();
            Manager.Instance.InitializeConfig();
            Assert.AreEqual(path, Manager.Instance.ListRecentFiles[0].FileName);
            Assert.AreEqual(udb, Manager.Instance.UDB);
        }

        [TestMethod]
        public void CreateInstance_UnpacksTheTemplate()
        {
            EditorFixture.Init();
            string dir = EquationFixture.Scratch("EditorInstance"), zip = Path.Combine(dir, "Template.zip");
            Directory.CreateDirectory(Path.Combine(dir, "T", "CalculationLibrary"));
            File.Copy(Path.Combine(EditorFixture.DataDir, "Engine.xml"), Path.Combine(dir, "T", "CalculationLibrary", "Engine.xml"));
            // AddDirectory puts T's contents at the archive's top level, so CalculationLibrary
            // sits at the root of the zip.
            using (var z = new Ionic.Zip.ZipFile()) { z.AddDirectory(Path.Combine(dir, "T")); z.Save(zip); }
            // The form only carries the instance name and template path here.
            var form = new NewInstanceForm { InstanceName = "EditorNewInstance", TemplateName = zip };
            Assert.AreEqual(string.Empty, ELReusableOperations.CreateInstanceFromTemplate(form.InstanceName, form.TemplateName, true));
            string instance = Path.Combine(BRARANIX.LabCalc.Environment.Deployment.GetPathToDataFolder(), "EditorNewInstance");
            Assert.IsTrue(File.Exists(Path.Combine(instance, "CalculationLibrary", "Engine.xml")));
            // The instance is removed so the next run can create it again.
            Directory.Delete(instance, true);
        }
    }
}
