namespace LabCalc.Tests.Equation
{
    using System.Linq;
    using BRARANIX.LabCalc.Equation.Library.Storage;
    using BRARANIX.LabCalc.TestData.Cache;
    using BRARANIX.LabCalc.TestData.DataModel;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>014: sections, channels and conditions by URI; their properties.</summary>
    [TestClass]
    public class EquationLibraryCrudTests
    {
        [ClassInitialize]
        public static void Init(TestContext c) { var core = EquationFixture.Core; }

        /// <summary>
        /// Lists child URIs and fails the test on any error text.
        /// </summary>
        static string[] Children(IEquationAccessor el, string uri, EquationEntity type)
        {
            Assert.AreEqual(string.Empty, el.ListChildren(uri, "", type, out string[] uris));
            return uris;
        }

        static object Get(IEquationAccessor el, string uri, string name)
        {
            Assert.AreEqual(string.Empty, el.GetProperties(uri, PropertyKind.All, out var props));
            return props.First(p => p.Name == name).Value;
        }

        static string[] Set(IEquationAccessor el, string uri, string name, object value)
        {
            // Sends a single string value; the returned messages are the per-item validation
            // errors.
            Assert.AreEqual(string.Empty, el.SetProperties(uri, new[] { new EquationPropertyValue(name, false, DataType.String, value) }, out _, out string[] messages, out _));
            return messages;
        }

        [TestMethod]
        public void CreateRenameMoveDelete_ByUri()
        {
            var el = EquationFixture.LoadDemo();
            // Sections go at the root, given by an empty URI.
            Assert.AreEqual(string.Empty, el.CreateChildren("", EquationEntity.Section, new[] { "S1", "S2" }, out int[] failed, out _, out _));
            Assert.AreEqual(string.Empty, el.CreateChildren("/[sect]S1", EquationEntity.Channel, new[] { "c1", "bad%name" }, out failed, out string[] errors, out _));
            // The call still succeeds overall; the rejected item comes back by its index, here 1.
            CollectionAssert.AreEqual(new[] { 1 }, failed, "invalid names are refused");
            Assert.AreEqual(string.Empty, el.CreateChildren("/[sect]S1/[ch]c1", EquationEntity.Condition, new[] { "DEFAULT" }, out failed, out _, out _));
            // A mistake in the kind of child fails the whole call, unlike a bad name.
            Assert.AreNotEqual(string.Empty, el.CreateChildren("/[sect]S1", EquationEntity.Section, new[] { "x" }, out _, out _, out _), "a section holds channels only");
            CollectionAssert.AreEqual(new[] { "/[sect]S1/[ch]c1/[cond]DEFAULT" }, Children(el, "/[sect]S1/[ch]c1", EquationEntity.Condition));

            // Renaming through the Name property gives no messages and changes the URI.
            CollectionAssert.AreEqual(new string[0], Set(el, "/[sect]S1/[ch]c1", "Name", "c2"));
            CollectionAssert.AreEqual(new[] { "/[sect]S1/[ch]c2" }, Children(el, "/[sect]S1", EquationEntity.Channel));
            Assert.AreEqual(1, Set(el, "/[sect]S2", "Name", "bad%name").Length);

            // Moving a channel carries its conditions along.
            Assert.AreEqual(string.Empty, el.SetFathers(new[] { "/[sect]S1/[ch]c2" }, "/[sect]S2", out failed, out errors, out _));
            Assert.AreEqual(0, Children(el, "/[sect]S1", EquationEntity.Channel).Length);
            CollectionAssert.AreEqual(new[] { "/[sect]S2/[ch]c2/[cond]DEFAULT" }, Children(el, "/[sect]S2/[ch]c2", EquationEntity.Condition));

            // The channel goes first, then S1; both should succeed, and any errors are shown.
            el.Delete(new[] { "/[sect]S2/[ch]c2", "/[sect]S1" }, out failed, out errors, out _);
            Assert.AreEqual(0, failed.Length, string.Join(";", errors));
            // Creation order is kept: Demo's sections, then S2.
            CollectionAssert.AreEqual(new[] { "/[sect]Trans", "/[sect]Attributes", "/[sect]Results", "/[sect]S2" }, Children(el, "", EquationEntity.Section));
            Assert.AreEqual(0, Children(el, "/[sect]S2", EquationEntity.Channel).Length);
        }

        [TestMethod]
        public void SetAndGetProperties()
        {
            var el = EquationFixture.LoadDemo();
            Assert.AreEqual("degC", Get(el, "/[sect]Trans/[ch]tFuel", "Unit"));
            // As read back here, Expression holds the test and Condition holds the formula.
            Assert.AreEqual("Trans:pFuel(i) > 1", Get(el, "/[sect]Results/[ch]Sum/[cond]High", "Expression"));
            Assert.AreEqual("Results:tFuelAbs(i) + Trans:pFuel(i)", Get(el, "/[sect]Results/[ch]Sum/[cond]High", "Condition"));

            CollectionAssert.AreEqual(new string[0], Set(el, "/[sect]Trans/[ch]tFuel", "Unit", "K"));
            CollectionAssert.AreEqual(new string[0], Set(el, "/[sect]Trans/[ch]tFuel", "Description", "Kelvin now #kelvin"));
            CollectionAssert.AreEqual(new string[0], Set(el, "/[sect]Results/[ch]Sum/[cond]High", "Condition", "Trans:pFuel(i)"));
            Assert.AreEqual("K", Get(el, "/[sect]Trans/[ch]tFuel", "Unit"));
            Assert.AreEqual("Kelvin now #kelvin", Get(el, "/[sect]Trans/[ch]tFuel", "Description"));
            // Tags come from the #words in the description: "#kelvin" gives "kelvin".
            CollectionAssert.AreEqual(new[] { "kelvin" }, (string[])Get(el, "/[sect]Trans/[ch]tFuel", "Tags"));
            Assert.AreEqual("Trans:pFuel(i)", Get(el, "/[sect]Results/[ch]Sum/[cond]High", "Condition"));
            // Dependencies and EntityUsing are the two directions of one link.
            CollectionAssert.Contains((string[])Get(el, "/[sect]Results/[ch]tFuelAbs", "Dependencies"), "/[sect]Trans/[ch]tFuel");
            CollectionAssert.Contains((string[])Get(el, "/[sect]Trans/[ch]tFuel", "EntityUsing"), "/[sect]Results/[ch]tFuelAbs");

            el.GetPropertyNames(EquationEntity.Channel, PropertyKind.All, out string[] names);
            CollectionAssert.IsSubsetOf(new[] { "Name", "Unit", "DataType", "Tags" }, names);
            // An unknown URI returns error text rather than an empty list.
            Assert.AreNotEqual(string.Empty, el.GetProperties("/[sect]Nowhere", PropertyKind.All, out _));
        }
    }
}
