extern alias CompilerLibrary;

namespace LabCalc.Tests.Compiler
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using BRARANIX.LabCalc.Calculation;
    using BRARANIX.LabCalc.Environment.Utilities;
    using CompilerLibrary::BRARANIX.LabCalc.Calculation.Compiler;
    using LabCalc.Tests.Equation;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>032 and 036: the licence refusal at the start, then each job from just behind the checks.</summary>
    [TestClass]
    public class CompilerTests
    {
        private const string Instance = "CompilerTests";

        [TestMethod]
        public void Start_WithoutLicence_RefusesWith205()
        {
            // The README's start command.
            var psi = new ProcessStartInfo("bash", "\"" + Path.Combine(EquationFixture.Deploy, "..", "run.sh") + "\" Compiler -h") { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(psi))
            {
                string text = p.StandardOutput.ReadToEnd();
                Assert.IsTrue(p.WaitForExit(60000));
                Assert.AreEqual(-205 & 0xFF, p.ExitCode, text);
                StringAssert.Contains(text, "3200");
                StringAssert.Contains(text, "terminated with error code -205");
            }
            Assert.AreEqual(-205, CompilerFixture.Refusal);
        }

        [TestMethod]
        public void Compile_ThroughTheKernel_StopsAtTheCalcSetDefinitionLicenceCheck()
        {
            string folder = CompilerFixture.CalcSetFolder(Instance, "Refused");
            int exit = CompilerFixture.Kernel(out string text, "-i", Instance, "-ssid", "s1", "-s", Path.Combine(folder, "XML", "Refused.xml"),
                "-t", folder, "-n", "Refused", "-p", "0", "-l", "0");
            Assert.AreEqual((int)ConsoleExitCode.Error_110_Compilation_error, exit, text);
            Assert.IsFalse(File.Exists(Path.Combine(folder, "Binary", "Refused.dll")));
        }

        [TestMethod]
        public void Compile_WritesTheCalcSetDll_WithTheXmlAndTheFunctionsEmbedded()
        {
            string folder = CompilerFixture.CalcSetFolder(Instance, "Plain");
            Assert.AreEqual(string.Empty, CompilerFixture.Build(folder, "Plain", false));
            string dll = Path.Combine(folder, "Binary", "Plain.dll");
            var resources = Assembly.Load(File.ReadAllBytes(dll)).GetManifestResourceNames();
            CollectionAssert.IsSubsetOf(new[] { "CalcSet.xml", "BRARANIX.LabCalc.Equation.Math.Native.dll", "BRARANIX.LabCalc.Equation.Math.Custom.Reg1065PassFail.dll" }, resources);
            Assert.IsFalse(File.Exists(Path.ChangeExtension(dll, ".pdb")));
            Assert.AreEqual(0, Directory.GetFiles(Path.Combine(folder, "Source"), "*.vb").Length);
        }

        [TestMethod]
        public void Compile_PreserveKeepsTheSourcesAndAPdb_AndRecompileBuildsFromThem()
        {
            string folder = CompilerFixture.CalcSetFolder(Instance, "Kept");
            Assert.AreEqual(string.Empty, CompilerFixture.Build(folder, "Kept", true));
            string source = Path.Combine(folder, "Source");
            CollectionAssert.AreEquivalent(new[] { "AssemblyInfo.vb", "MainDoCalculation.vb", "MainOutputChannel.vb", "SectionResults.vb", "SectionTrans.vb" },
                Directory.GetFiles(source, "*.vb").Select(Path.GetFileName).ToArray());
            Assert.IsTrue(File.Exists(Path.Combine(folder, "Binary", "Kept.pdb")));

            // -recompile compiles the kept sources as they are now, without generating them again.
            File.WriteAllText(Path.Combine(source, "Added.vb"), "Public Class AddedByHand\r\nEnd Class\r\n");
            File.Delete(Path.Combine(folder, "XML", "Kept.xml"));
            File.Copy(Path.Combine(CompilerFixture.DataDir, "Error.xml"), Path.Combine(folder, "XML", "Kept.xml"));
            Assert.AreEqual(string.Empty, CompilerFixture.Build(folder, "Kept", true, true));
            Assert.IsNotNull(Assembly.Load(File.ReadAllBytes(Path.Combine(folder, "Binary", "Kept.dll"))).GetType("AddedByHand"));
        }

        [TestMethod]
        public void Compile_EquationError_ReturnsTheCompilersErrors()
        {
            string folder = CompilerFixture.CalcSetFolder(Instance, "Faulty", "Error.xml");
            string errors = CompilerFixture.Build(folder, "Faulty", false);
            StringAssert.Contains(errors, "BC30451");
            StringAssert.Contains(errors, "MainDoCalculation.vb(line=");
            Assert.IsFalse(File.Exists(Path.Combine(folder, "Binary", "Faulty.dll")));
        }

        [TestMethod]
        public void Compile_ErrorsInAFolderWithABracket_AndErrorsWithoutAPosition_AreReported()
        {
            string folder = CompilerFixture.CalcSetFolder(Instance, "Faulty (2)", "Error.xml");
            StringAssert.Contains(CompilerFixture.Build(folder, "Faulty (2)", false), "MainDoCalculation.vb(line=");
            string missing = "error VBNC_CRASH: vbc : error BC2017: could not find library '/lib/Math (1).dll'"; // as Mono reports it
            Assert.AreEqual(missing, typeof(CalcSetBuilder).GetMethod("AddLineAndColumnInErrorString", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { missing }));
        }

        [TestMethod]
        public void Compile_PatternedChannel_IsCompiledForAllPatternValues()
        {
            string folder = CompilerFixture.CalcSetFolder(Instance, "Patterned", "Pattern.xml");
            Assert.AreEqual(string.Empty, CompilerFixture.Build(folder, "Patterned", false));
            Assert.IsTrue(File.Exists(Path.Combine(folder, "Binary", "Patterned.dll")));
        }

        [TestMethod]
        public void CompiledCalcSet_ListsItsOutputChannels()
        {
            string folder = CompilerFixture.CalcSetFolder(Instance, "Listed");
            Assert.AreEqual(string.Empty, CompilerFixture.Build(folder, "Listed", false));
            var calcSet = EnvironmentInitializer.InstantiateDescendant<CalcSet>(Assembly.Load(File.ReadAllBytes(Path.Combine(folder, "Binary", "Listed.dll"))));
            CollectionAssert.AreEqual(new[] { "Results:tFuelAbs", "Results:Sum", "Results:Capped", "Results:Exceed" },
                calcSet.GetOutputChannels("", false).Select(c => c.ChannelIndentifier).ToArray());
        }
    }
}
