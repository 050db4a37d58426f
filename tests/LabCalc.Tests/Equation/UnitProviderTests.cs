namespace LabCalc.Tests.Equation
{
    using System.IO;
    using BRARANIX.LabCalc.Environment;
    using BRARANIX.LabCalc.Environment.Settings;
    using BRARANIX.LabCalc.TestData.DataModel;
    using BRARANIX.LabCalc.TestData.Transformation.UnitProvider;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>006, 038, 040: the unit provider named in the shared ini of an instance, loaded by Core.</summary>
    [TestClass]
    public class UnitProviderTests
    {
        [ClassInitialize]
        public static void Init(TestContext c) { var core = EquationFixture.Core; }

        /// <summary>A Core of a fresh instance whose shared ini names the provider deployed in Binary/Shared.</summary>
        static IUnitProvider Provider(string name, params string[] args)
        {
            string instance = "Units" + name;
            string shared = Path.Combine(EquationFixture.Deploy, "Data", instance, "Configuration", "Shared");
            if (Directory.Exists(Path.Combine(EquationFixture.Deploy, "Data", instance))) Directory.Delete(Path.Combine(EquationFixture.Deploy, "Data", instance), true);
            Directory.CreateDirectory(shared);
            string assembly = "BRARANIX.LabCalc.TestData.Transformation.UnitProvider" + name;
            File.WriteAllText(Path.Combine(shared, "BRARANIX.LabCalc.EnvironmentConfig.ini"), "[UnitProvider]\nAssembly=" +
                Path.Combine(EquationFixture.Deploy, "Binary", "Shared", assembly + ".dll") + "\nType=" + assembly + ".UnitProvider\n");
            var all = new string[args.Length + 2];
            all[0] = "-i"; all[1] = instance; args.CopyTo(all, 2);
            return Core.StandAloneInitialize(new ApplicationSettings(all, true)).UnitProvider;
        }

        static double Convert(UnitConversionDirective directive, double value)
        {
            Assert.AreEqual(string.Empty, directive.Convert(new Channel(new Vector<double>(new[] { value })), out Channel converted));
            return (double)converted[0];
        }

        [TestMethod]
        public void ITest_DirectivesFromTheUnitFile()
        {
            var provider = Provider("ITest", "-udb", Path.Combine(EquationFixture.DataDir, "Units.dat"));
            // The test folder holds a copy of this assembly too (DatFileSupport references it); whichever loads first serves both.
            Assert.AreEqual("BRARANIX.LabCalc.TestData.Transformation.UnitProviderITest", provider.GetType().Assembly.GetName().Name);
            Assert.AreEqual(string.Empty, provider.GetDirective("degC", "K", out var directive));
            Assert.AreEqual(373.15, Convert(directive, 100), 1e-9);
            Assert.AreEqual(string.Empty, provider.GetDirective("degF", "degC", out directive));
            Assert.AreEqual(100, Convert(directive, 212), 1e-9);
            Assert.AreEqual(string.Empty, provider.GetDirective("g", "kg", out directive));
            Assert.AreEqual(0.25, Convert(directive, 250), 1e-12);
            Assert.AreEqual(string.Empty, provider.GetDirective("kg", "K", out directive));
            Assert.IsFalse(directive.CanConvert, "mass and temperature do not convert");
            Assert.AreNotEqual(string.Empty, provider.GetDirective("furlong", "kg", out directive));
            Assert.AreEqual(string.Empty, provider.ContainsUnits("kg", new[] { "g", "K" }, out int[] failed));
            CollectionAssert.AreEqual(new[] { 1 }, failed);
            Assert.AreEqual(string.Empty, provider.GetInitialUnitList("K", out var groups));
            CollectionAssert.AreEqual(new[] { "degC", "degF", "K" }, groups[0].Item2);

            Assert.AreNotEqual(string.Empty, Provider("ITest").GetDirective("g", "kg", out directive), "no -udb, no units");
        }

        [TestMethod]
        public void Dummy_PassesValuesThrough()
        {
            var provider = Provider("Dummy");
            Assert.AreEqual(string.Empty, provider.GetDirective("degC", "K", out var directive));
            Assert.AreEqual(100, Convert(directive, 100));
        }

        [TestMethod]
        public void Test_FixedTable()
        {
            var provider = Provider("Test");
            Assert.AreEqual(string.Empty, provider.GetDirective("kg", "g", out var directive));
            Assert.AreEqual(2500, Convert(directive, 2.5));
            Assert.AreEqual(string.Empty, provider.GetDirective("km", "m", out directive));
            Assert.AreEqual(1500, Convert(directive, 1.5));
            Assert.AreEqual(string.Empty, provider.GetDirective("kg", "m", out directive));
            Assert.IsFalse(directive.CanConvert);
        }
    }
}
