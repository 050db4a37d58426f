namespace LabCalc.Tests.IntelliSenseProvider
{
    using System.Collections.Generic;
    using System.Linq;
    using BRARANIX.LabCalc.Environment.IntelliSenseProvider;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>039: the completion tree behind the IntelliSense popup.</summary>
    [TestClass]
    public class ItemDictionaryTests
    {
        static ItemDictionary Tree()
        {
            var root = new ItemDictionary(string.Empty, string.Empty, null);
            root.AddItems(new List<string> { "Fuel.Mass", "Fuel.Flow", "Fan", "Torque", "Fuel.Mass" }, ".");
            return root;
        }

        static string Labels(IEnumerable<IntelliSenseListItem> items)
        {
            return string.Join(",", items.Select(i => i.ItemType + ":" + i.ItemLabel));
        }

        [TestMethod]
        public void GetListItems_FiltersByPrefix_TerminalsFirst()
        {
            Assert.AreEqual("Terminal:Fan,NonTerminal:Fuel", Labels(Tree().GetListItems("f", false)));
            Assert.AreEqual("Terminal:Fan,Terminal:Torque,NonTerminal:Fuel", Labels(Tree().GetListItems("", false)));
            Assert.AreEqual("Terminal:Fan,NonTerminal:Fuel", Labels(Tree().GetListItems("F", true)));
        }

        [TestMethod]
        public void AddItems_WithAnEmptyTokenizer_StoresWholeWords()
        {
            var root = new ItemDictionary(string.Empty, string.Empty, null);
            root.AddItems(new List<string> { "Fan", "Fuel.Mass" }, string.Empty);
            Assert.AreEqual("Terminal:Fan,Terminal:Fuel.Mass", Labels(root.GetListItems("", false)));
        }

        [TestMethod]
        public void ClearDictionary_EmptiesTerminalsAndChildren()
        {
            var root = new ItemDictionary(string.Empty, string.Empty, null);
            root.AddItem("Fan", ".");
            root.ClearDictionary(); // terminals but no child yet
            root = Tree();
            root.ClearDictionary();
            Assert.AreEqual(string.Empty, Labels(root.GetListItems("", false)));
        }

        [TestMethod]
        public void DeTokenize_WalksIntoTheChildAndKeepsTheTail()
        {
            List<IntelliSenseListItem> items = Tree().DeTokenize("fuel.m", false, out string tail);
            Assert.AreEqual("m", tail);
            Assert.AreEqual("Terminal:Mass", Labels(items)); // duplicate "Fuel.Mass" stored once
            Assert.AreEqual("Fuel.", items[0].OwningDictionary.GetItemString());
        }
    }
}
