namespace LabCalc.Tests.Compiler { using Microsoft.VisualStudio.TestTools.UnitTesting;
[TestClass] public class ScratchPattern { [TestMethod] public void Pattern() {
 string f = CompilerFixture.CalcSetFolder("CompilerTests", "Pat", "Pattern.xml");
 Assert.AreEqual(string.Empty, CompilerFixture.Build(f, "Pat", true)); } } }