namespace LabCalc.Tests.Equation
{
    using System;
    using System.IO;
    using System.Linq;
    using BRARANIX.LabCalc.Equation.Library.StorageXML;
    using BRARANIX.LabCalc.Equation.Library.Storage;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>014 through Core.CreateEquationAccessor: open, create, save, flatten, patch.</summary>
    [TestClass]
    public class EquationLibraryFileTests
    {
        [ClassInitialize]
        public static void Init(TestContext c) { var core = EquationFixture.Core; }

        static string[] Children(IEquationAccessor el, string uri, EquationEntity type)
        {
            Assert.AreEqual(string.Empty, el.ListChildren(uri, "", type, out string[] uris));
            return uris;
        }

        [TestMethod]
        public void Connect_StaysBehindTheLicenceCheck()
        {
            var el = BRARANIX.LabCalc.Environment.Core.CreateEquationAccessor();
            string result;
            // Connect may fail by return value or by exception; either way the text must be
            // non-empty.
            try { result = el.Connect(Path.Combine(EquationFixture.DataDir, "Demo.xml"), false); }
            catch (Exception e) { result = e.Message; }
            Assert.AreNotEqual(string.Empty, result);
            // A refused Connect leaves no connection behind.
            Assert.AreEqual(string.Empty, el.Connection);
        }

        [TestMethod]
        public void OpenXml_ListsSectionsAndChannels()
        {
            var el = EquationFixture.LoadDemo();
            CollectionAssert.AreEqual(new[] { "/[sect]Trans", "/[sect]Attributes", "/[sect]Results" }, Children(el, "", EquationEntity.Section));
            // The filter "^t" keeps tFuel and drops pFuel, so it matches from the start of the
            // name.
            Assert.AreEqual(string.Empty, el.ListChildren("/[sect]Trans", "^t", EquationEntity.Channel, out string[] channels));
            CollectionAssert.AreEqual(new[] { "/[sect]Trans/[ch]tFuel" }, channels);
            // Conditions come back in file order, ELSE last.
            CollectionAssert.AreEqual(new[] { "/[sect]Results/[ch]Sum/[cond]High", "/[sect]Results/[ch]Sum/[cond]ELSE" }, Children(el, "/[sect]Results/[ch]Sum", EquationEntity.Condition));
        }

        [TestMethod]
        public void CreateNew_FlattenToXmlAndPeql_ReadBack()
        {
            string dir = EquationFixture.Scratch("Flatten");
            // A new accessor with no connection; Flatten gives it files.
            var el = BRARANIX.LabCalc.Environment.Core.CreateEquationAccessor();
            Assert.AreEqual(string.Empty, el.CreateChildren("", EquationEntity.Section, new[] { "In" }, out int[] failed, out string[] errors, out _));
            Assert.AreEqual(string.Empty, el.CreateChildren("/[sect]In", EquationEntity.Channel, new[] { "a", "b" }, out failed, out errors, out _));
            Assert.AreEqual(0, failed.Length, string.Join(";", errors));

            string xml = Path.Combine(dir, "New.xml"), peql = Path.Combine(dir, "New.peql");
            Assert.AreEqual(string.Empty, el.Flatten(xml, false));
            // With false, a second write to the same path is refused.
            Assert.AreNotEqual(string.Empty, el.Flatten(xml, false), "an existing file is not overwritten");
            Assert.AreEqual(string.Empty, el.Flatten(peql, false));

            StringAssert.Contains(File.ReadAllText(xml), "<ch name=\"b\"");
            string secret = File.ReadAllText(peql);
            Assert.IsFalse(secret.Contains("<ch"), "a .peql file is encrypted");
            // Decrypting the .peql text gives the same XML, which loads back into a library.
            var back = EquationFixture.LoadText(StringEncryptor.DecryptStringFromBase64(secret));
            CollectionAssert.AreEqual(new[] { "/[sect]In/[ch]a", "/[sect]In/[ch]b" }, Children(back, "/[sect]In", EquationEntity.Channel));
        }

        [TestMethod]
        public void Save_WritesToTheConnection()
        {
            string file = Path.Combine(EquationFixture.Scratch("Save"), "Demo.xml");
            File.Copy(Path.Combine(EquationFixture.DataDir, "Demo.xml"), file);
            var el = EquationFixture.Open(file);
            Assert.AreEqual(file, el.Connection);
            Assert.AreEqual(string.Empty, el.CreateChildren("", EquationEntity.Section, new[] { "Saved" }, out _, out _, out _));
            // Save writes to the connection path, so reopening the file shows the new section.
            Assert.AreEqual(string.Empty, el.Save());
            CollectionAssert.Contains(Children(EquationFixture.Open(file), "", EquationEntity.Section), "/[sect]Saved");
        }

        [TestMethod]
        public void Patch_AddsAndOverridesChannels()
        {
            var main = EquationFixture.LoadDemo();
            var patch = EquationFixture.LoadText("<?xml version=\"1.0\" encoding=\"utf-8\"?><elf><desc/>" +
                "<sect name=\"Trans\" scv=\"\"><desc/><ch name=\"pFuel\" dtype=\"Double\" unit=\"kPa\"><desc/></ch>" +
                "<ch name=\"nFuel\" dtype=\"Double\" unit=\"-\"><desc/></ch></sect></elf>");
            // The patch redefines pFuel, which Demo already has, so it is refused without
            // allowOverride.
            Assert.AreNotEqual(string.Empty, main.Patch(patch, false), "an override needs allowOverride");
            // A fresh library, so the allowed patch starts from the file as loaded.
            main = EquationFixture.LoadDemo();
            Assert.AreEqual(string.Empty, main.Patch(patch, true));
            Assert.AreEqual(1, main.StackOfPatches.Length);
            // tFuel stays, pFuel is overridden, nFuel is added.
            CollectionAssert.AreEquivalent(new[] { "/[sect]Trans/[ch]tFuel", "/[sect]Trans/[ch]pFuel", "/[sect]Trans/[ch]nFuel" }, Children(main, "/[sect]Trans", EquationEntity.Channel));
            Assert.AreEqual(string.Empty, main.GetProperties("/[sect]Trans/[ch]pFuel", BRARANIX.LabCalc.TestData.Cache.PropertyKind.All, out var props));
            Assert.AreEqual("kPa", props.First(p => p.Name == "Unit").Value);

            string flat = Path.Combine(EquationFixture.Scratch("Patch"), "Flat.xml");
            // Flattening with patches merged writes one file with no patch stack.
            Assert.AreEqual(string.Empty, main.Flatten(flat, true));
            var back = EquationFixture.Open(flat);
            Assert.AreEqual(0, back.StackOfPatches.Length);
            Assert.AreEqual(3, Children(back, "/[sect]Trans", EquationEntity.Channel).Length);
        }

        [TestMethod]
        public void Save_WithAnInvalidName_KeepsTheFile()
        {
            string file = Path.Combine(EquationFixture.Scratch("SaveInvalid"), "Bad.xml");
            string text = "<?xml version=\"1.0\" encoding=\"utf-8\"?><elf><desc/><sect name=\"9Bad\" scv=\"\"><desc/></sect></elf>";
            File.WriteAllText(file, text);
            // "9Bad" starts with a digit, which makes the name invalid, so Save fails.
            Assert.AreNotEqual(string.Empty, EquationFixture.Open(file).Save());
            // The failed save leaves the file exactly as written.
            Assert.AreEqual(text, File.ReadAllText(file));
        }

        [TestMethod]
        public void Revision_OfALoadedFile_IsTheNewest()
        {
            // Two revisions, the 1.1 entry listed first.
            var el = EquationFixture.LoadText("<?xml version=\"1.0\" encoding=\"utf-8\"?><elf><desc/><revs>" +
                "<rev major=\"1\" minor=\"1\" rev=\"Second\" auth=\"New\" time=\"2020-01-02T00:00:00\" />" +
                "<rev major=\"1\" minor=\"0\" rev=\"First\" auth=\"Old\" time=\"2020-01-01T00:00:00\" /></revs></elf>");
            Assert.AreEqual(string.Empty, el.GetProperties("", BRARANIX.LabCalc.TestData.Cache.PropertyKind.Scalar, out var props));
            Assert.AreEqual("New", props.First(p => p.Name == "Author").Value);
            // Author and RevisionString come from the 1.1 entry, not the 1.0 one.
            Assert.AreEqual("Second", props.First(p => p.Name == "RevisionString").Value);
        }

        [TestMethod]
        public void RenameSection_LeavesALongerSectionNameAlone()
        {
            var el = EquationFixture.LoadText("<?xml version=\"1.0\" encoding=\"utf-8\"?><elf><desc/>" +
                "<sect name=\"A\" scv=\"\"><desc/><ch name=\"x\" dtype=\"Double\" unit=\"-\"><desc/></ch></sect>" +
                "<sect name=\"BA\" scv=\"\"><desc/><ch name=\"x\" dtype=\"Double\" unit=\"-\"><desc/></ch></sect>" +
                "<sect name=\"R\" scv=\"\"><desc/><ch name=\"s\" dtype=\"Double\" unit=\"-\"><desc/>" +
                "<cond exp=\"DEFAULT\" name=\"DEFAULT\" link=\"\">A:x + BA:x</cond></ch></sect></elf>");
            Assert.AreEqual(string.Empty, el.SetProperties("/[sect]A", new[] { new EquationPropertyValue("Name", false, BRARANIX.LabCalc.TestData.DataModel.DataType.String, "C") }, out _, out string[] errors, out _));
            Assert.AreEqual(0, errors.Length, string.Join(";", errors));
            Assert.AreEqual(string.Empty, el.GetProperties("/[sect]R/[ch]s/[cond]DEFAULT", BRARANIX.LabCalc.TestData.Cache.PropertyKind.All, out var props));
            // Renaming A to C changes "A:x" only; "BA:x" keeps its name though it ends in A.
            Assert.AreEqual("C:x + BA:x", props.First(p => p.Name == "Condition").Value.ToString().Trim());
        }
    }
}
