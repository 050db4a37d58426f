namespace LabCalc.Tests.Equation
{
    using System.Collections.Generic;
    using System.Linq;
    using BRARANIX.LabCalc.Environment.Utilities;
    using BRARANIX.LabCalc.Equation.Library;
    using BRARANIX.LabCalc.Equation.Library.DataModel;
    using BRARANIX.LabCalc.Equation.Library.Parsers;
    using BRARANIX.LabCalc.TestData.Cache;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>008's equation data model over a 014 library: find, hashtags, clipboard.</summary>
    [TestClass]
    public class EquationStorageTests
    {
        [ClassInitialize]
        public static void Init(TestContext c) { var core = EquationFixture.Core; }

        static EquationStorage Demo()
        {
            return EquationStorage.GetEquationStorage(EquationFixture.LoadDemo(), EquationFixture.Core);
        }

        [TestMethod]
        public void Find_ByNameOrDescription()
        {
            var storage = Demo();
            Assert.AreEqual(string.Empty, storage.Find("fuel", false, out string[] uris));
            CollectionAssert.IsSubsetOf(new[] { "/[sect]Trans/[ch]tFuel", "/[sect]Trans/[ch]pFuel", "/[sect]Results/[ch]tFuelAbs" }, uris);
            Assert.AreEqual(string.Empty, storage.Find("tFuel", true, out uris));
            CollectionAssert.AreEqual(new[] { "/[sect]Trans/[ch]tFuel" }, uris);
            Assert.AreNotEqual(string.Empty, storage.Find("", false, out uris));
        }

        /// <summary>Demo with stored links: Attributes' control vector is Trans:tFuel, Sum's ELSE links to High.</summary>
        static EquationStorage Linked()
        {
            string xml = System.IO.File.ReadAllText(System.IO.Path.Combine(EquationFixture.DataDir, "Demo.xml"))
                .Replace("<sect name=\"Attributes\" scv=\"\">", "<sect name=\"Attributes\" scv=\"Trans:tFuel\">")
                .Replace("name=\"ELSE\" link=\"\"", "name=\"ELSE\" link=\"High\"");
            return EquationStorage.GetEquationStorage(EquationFixture.LoadText(xml), EquationFixture.Core);
        }

        [TestMethod]
        public void StoredLinks_SetBeforeTheirFirstRead_AreKept()
        {
            var storage = Linked();
            var pFuel = storage.Sections["Trans"].Channels["pFuel"];
            storage.Sections["Attributes"].SectionControlVector = pFuel;
            Assert.AreSame(pFuel, storage.Sections["Attributes"].SectionControlVector);

            storage = Linked();
            storage.Sections["Attributes"].SectionControlVector = null;
            Assert.IsNull(storage.Sections["Attributes"].SectionControlVector);
            var condition = storage.Sections["Results"].Channels["Sum"].Conditions["ELSE"];
            condition.LinkedTo = null;
            Assert.IsNull(condition.LinkedTo);
        }

        /// <summary>A section moved to another library takes its stored control vector along, though it was never read.</summary>
        [TestMethod]
        public void UnreadControlVector_IsSavedWithTheSection()
        {
            var section = Linked().Sections["Attributes"];
            section.Detach();
            section.Name = "Moved";
            var target = Demo();
            target.Sections.Add(section);
            Assert.AreEqual(string.Empty, target.Provider.GetProperties("/[sect]Moved", PropertyKind.All, out var props));
            Assert.AreEqual("Trans:tFuel", props.First(p => p.Name == "Scv").Value);
        }

        /// <summary>A channel that the store reports moved to another section is listed under that section.</summary>
        [TestMethod]
        public void ReportedMove_ListsTheEntityUnderItsNewFather()
        {
            var storage = Demo();
            var pFuel = storage.Sections["Trans"].Channels["pFuel"];
            var results = storage.Sections["Results"];
            Assert.IsFalse(results.Channels.Contains(pFuel));
            Assert.AreEqual(string.Empty, storage.Provider.SetFathers(new[] { pFuel.Uri }, results.Uri, out _, out _, out var changed));
            EquationStorageEntity.ProcessURIStatuses(changed, EquationFixture.Core);
            Assert.AreSame(results, pFuel.Father);
            CollectionAssert.Contains(results.Channels.ToList(), pFuel);
        }

        /// <summary>A channel whose attach fails is left unbound, so that it can be attached again.</summary>
        [TestMethod]
        public void FailedAttach_LeavesTheEntityUnbound()
        {
            var storage = Demo();
            var channel = new EquationChannel("tNew", EquationFixture.Core);
            Assert.AreNotEqual(string.Empty, channel.Attach("/[sect]Missing", storage.Provider));
            Assert.IsNull(channel.Provider);
            Assert.AreEqual(string.Empty, channel.Attach("/[sect]Trans", storage.Provider));
            CollectionAssert.Contains(storage.Sections["Trans"].Channels.Select(c => c.Name).ToList(), "tNew");
        }

        /// <summary>An entity that the store neither holds nor can create is refused, not bound.</summary>
        [TestMethod]
        public void Bind_ThatCannotCreateTheEntity_Throws()
        {
            var library = EquationFixture.LoadDemo();
            Assert.ThrowsException<LabCalcException>(() => new EquationCondition("/[sect]Results/[ch]Missing/[cond]High", library, EquationFixture.Core));
        }

        [TestMethod]
        public void Hashtags_AreReadRenamedAndDeleted()
        {
            var storage = Demo();
            CollectionAssert.AreEqual(new[] { "fuel", "result", "temperature" }, storage.UsedTags.ToList());
            var channel = storage.Sections.First(s => s.Name == "Trans").Channels.First(c => c.Name == "tFuel");
            channel.Description = HashtagParser.RenameTagsWithNewTag(channel.Description, new List<string> { "temperature" }, "temp", out bool renamed);
            Assert.IsTrue(renamed);
            Assert.AreEqual("Fuel inlet temperature #fuel #temp", channel.Description);
            channel.Description = HashtagParser.DeleteTags(channel.Description, new List<string> { "fuel" }, false, out bool deleted);
            Assert.IsTrue(deleted);
            CollectionAssert.AreEqual(new[] { "temp" }, channel.Tags.ToList());
            CollectionAssert.AreEqual(new[] { "fuel", "result", "temp" }, storage.UsedTags.ToList());
        }

        /// <summary>
        /// The clipboard payload is the section XML that CopyToClipBoard builds; CopyFromClipBoard
        /// connects it through the licence check, which refuses here, so the paste goes on from
        /// there. (Mono's X11 clipboard keeps no custom objects, so the payload is not read back from it.)
        /// </summary>
        [TestMethod]
        public void Clipboard_SectionIsPastedUnderAFreeName()
        {
            var source = Demo();
            var section = source.Sections.First(s => s.Name == "Trans");
            Assert.AreEqual(string.Empty, new CalcSetXMLBuilder().BuildELInMemory(new List<EquationSection> { section }, null, out string xml));
            Assert.AreNotEqual(string.Empty, EquationStorageEntity.CopyFromClipBoard(out var refused, EquationFixture.Core));
            Assert.AreEqual(0, refused.Count);

            var library = EquationFixture.LoadText(xml);
            var entities = new List<EquationStorageEntity> { EquationStorageEntity.GetInstanceByUri(section.Uri, library, EquationFixture.Core) };
            var target = Demo();
            Assert.AreEqual(string.Empty, target.CopyAsNewChildren(entities, false));
            var names = target.Sections.Select(s => s.Name).ToList();
            Assert.AreEqual(4, names.Count, string.Join(",", names));
            Assert.AreNotEqual("Trans", names[3]);
            CollectionAssert.AreEqual(new[] { "tFuel", "pFuel" }, target.Sections.Last().Channels.Select(c => c.Name).ToList());
            Assert.AreEqual("Fuel pressure #fuel", target.Sections.Last().Channels.Last().Description);
        }
    }
}
