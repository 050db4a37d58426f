namespace LabCalc.Tests.Calculator
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using BRARANIX.LabCalc.Environment.Utilities;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>025: the deployed Calculator run as a child process through its own Kernel.</summary>
    [TestClass]
    public class CalculatorTests
    {
        internal static readonly string Deploy = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", ".."));

        /// <summary>Runs the deployed Calculator under mono; its exit status and its console text.</summary>
        internal static int Calculator(out string output, params string[] args)
        {
            string exe = Path.Combine(Deploy, "Binary", "Calculator", "BRARANIX.LabCalc.Calculator.exe");
            var psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (Process p = Process.Start(psi))
            {
                var err = p.StandardError.ReadToEndAsync();
                var text = p.StandardOutput.ReadToEndAsync();
                if (!p.WaitForExit(120000)) { p.Kill(); Assert.Fail("Calculator did not finish"); }
                output = text.Result + err.Result;
                return p.ExitCode;
            }
        }

        internal static int Status(ConsoleExitCode code) => (int)code & 0xFF;

        /// <summary>A fresh instance folder, so that no earlier preset is read.</summary>
        internal static string FreshInstance(string name)
        {
            string data = Path.Combine(Deploy, "Data", name);
            if (Directory.Exists(data)) Directory.Delete(data, true);
            return name;
        }

        [TestMethod]
        public void Preset_WithoutAPresetOption_ListsTheAcceptedOnes()
        {
            Assert.AreEqual(Status(ConsoleExitCode.MissingRequiredOption), Calculator(out string text, "-i", FreshInstance("CalculatorPreset2"), "-preset", "-bogus", "1"));
            StringAssert.Contains(text, "-cs; ");
        }

        [TestMethod]
        public void Calculate_WithoutCalcSet_SaysWhichOptionIsMissing()
        {
            Assert.AreEqual(Status(ConsoleExitCode.RequiredOptionIsMissing), Calculator(out string text, "-i", FreshInstance("CalculatorMissing"), "-ssid", "s1", "-n", "T1"));
            StringAssert.Contains(text, "-cs");
        }

        [TestMethod]
        public void Calculate_UnknownCalcSet_EndsWithNotFoundCalcSetAssembly()
        {
            Assert.AreEqual(Status(ConsoleExitCode.NotFoundCalcSetAssembly), Calculator(out string text, "-i", "Demo", "-ssid", "s1", "-cs", "NoSuchSet", "-udb", "u", "-n", "T1"));
            StringAssert.Contains(text, Path.Combine("CalculationSets", "NoSuchSet", "Binary"));
        }
    }
}
