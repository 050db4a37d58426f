namespace LabCalc.Tests.Equation
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using BRARANIX.LabCalc.Calculation;
    using BRARANIX.LabCalc.Equation.Library;
    using BRARANIX.LabCalc.Equation.Library.DataModel;
    using BRARANIX.LabCalc.Equation.Library.Parsers;
    using BRARANIX.LabCalc.Equation.Library.Storage;
    using BRARANIX.LabCalc.Equation.Library.StorageXML;
    using BRARANIX.LabCalc.TestData.Cache;
    using BRARANIX.LabCalc.TestData.DataModel;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>Dependency tree and its layers (008), the calc set XML of chosen channels, read back by 014.</summary>
    [TestClass]
    public class CalcTreeTests
    {
        [ClassInitialize]
        public static void Init(TestContext c) { var core = EquationFixture.Core; }

        static EquationStorage Demo() => EquationStorage.GetEquationStorage(EquationFixture.LoadDemo(), EquationFixture.Core);

        [TestMethod]
        public void DependencyTree_Layers()
        {
            Assert.AreEqual(string.Empty, CalculationTreeBuilder.CreateCalcTree(new List<string> { "Results:Sum" }, Demo(), out var tree));
            Assert.AreEqual(string.Empty, tree.GetLayeredCalcTree(false, out var layers));
            var byLayer = layers.Select(g => string.Join(",", g.Select(c => c.Name).OrderBy(n => n))).ToList();
            CollectionAssert.AreEqual(new[] { "pFuel,tFuel", "tFuelAbs", "Sum" }, byLayer, string.Join(" | ", byLayer));
            Assert.AreEqual(string.Empty, tree.GetLayeredCalcTree(true, out layers));
            Assert.AreEqual("Sum", layers.First().Single().Name);

            Assert.AreEqual(string.Empty, tree.GetFunctions(null, "", true, out var functions));
            CollectionAssert.Contains(functions.SelectMany(f => f).Select(f => f.Name).ToList(), "ABS");
            Assert.AreEqual(string.Empty, CalculationTreeBuilder.CreateCalcTree(new List<string> { "Results:NoSuchChannel" }, Demo(), out tree));
            Assert.AreEqual(string.Empty, tree.GetLayeredCalcTree(false, out layers));
            Assert.AreEqual(0, layers.Count, "an unknown channel adds nothing");
        }

        /// <summary>Functions equal by name, namespace, types and arguments are one element of a set, whatever their Uri.</summary>
        [TestMethod]
        public void EqualFunctions_AreOneElementOfASet()
        {
            var set = new HashSet<Function> { new Function("MAX", "a.dll", "", "N", "/[Fun]MAX/[Asm]a.dll", FunctionType.Native, "Channel") };
            Assert.IsTrue(set.Contains(new Function("MAX", "b.dll", "", "N", "/[Fun]MAX/[Asm]b.dll", FunctionType.Native, "Channel")));
            Assert.IsTrue(set.Add(new Function("MIN", "a.dll", "", "N", null, FunctionType.Native, "Channel")));
        }

        [TestMethod]
        public void ToNullableType_GivesTypesThatHoldNull()
        {
            Assert.AreEqual(typeof(bool?), BRARANIX.LabCalc.Environment.Utilities.TypeExtensions.ToNullableType(DataType.Boolean));
            Assert.AreEqual(typeof(double?), BRARANIX.LabCalc.Environment.Utilities.TypeExtensions.ToNullableType(DataType.Double));
            Assert.AreEqual(typeof(int?), BRARANIX.LabCalc.Environment.Utilities.TypeExtensions.ToNullableType(DataType.Int32));
            Assert.AreEqual(typeof(string), BRARANIX.LabCalc.Environment.Utilities.TypeExtensions.ToNullableType(DataType.String));
        }

        [TestMethod]
        public void CalcSetXml_ForChosenChannels_IsReadByCalcsetDefinition()
        {
            string file = Path.Combine(EquationFixture.Scratch("CalcSet"), "CS.xml");
            var output = new List<OutputChannel> { new OutputChannel("Results:Sum", DataType.Double, "-") };
            var context = new CalcSetXMLBuilderContext(new List<string> { "Results:Sum" }, output, file, Demo());
            Assert.AreEqual(string.Empty, new CalcSetXMLBuilder().Build(context));
            string xml = File.ReadAllText(file);
            StringAssert.Contains(xml, "tFuelAbs");
            Assert.IsFalse(xml.Contains("Conc_"), "channels that are not needed stay out");

            // CalcsetDefinition.Connect checks the licence first; the file is read as it goes on from there.
            var definition = new CalcsetDefinition();
            typeof(CalcsetDefinition).GetField("connection", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(definition, file);
            using (var fs = File.OpenRead(file))
            {
                typeof(CalcsetDefinition).GetMethod("ParseContent", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(definition, new object[] { fs });
            }
            IEquationAccessor cs = definition;
            Assert.AreEqual(string.Empty, cs.GetProperties("", PropertyKind.All, out var props));
            CollectionAssert.AreEqual(new[] { "Results:Sum" }, (string[])props.First(p => p.Name == "OutputName").Value);
            CollectionAssert.AreEqual(new[] { "Results:Sum" }, (string[])props.First(p => p.Name == "CalculationRoots").Value);
            Assert.AreEqual(string.Empty, cs.ListChildren("/[sect]Results", "", EquationEntity.Channel, out string[] channels));
            CollectionAssert.AreEquivalent(new[] { "/[sect]Results/[ch]tFuelAbs", "/[sect]Results/[ch]Sum" }, channels);
        }
    }
}
