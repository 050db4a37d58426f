namespace LabCalc.Tests.LicenseChecker
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>012 LicenseChecker, run from its deployed place: there is no licence library here, so it refuses.</summary>
    [TestClass]
    public class LicenseCheckerTests
    {
        static string Run(string args)
        {
            // The tool is deployed under Binary/Tools two levels above the test binaries and is
            // started through mono.
            string exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "Binary", "Tools", "LicenseChecker.exe"));
            var psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + args) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(psi))
            {
                // All output is read before waiting, so a full pipe cannot keep the tool from
                // exiting.
                string output = p.StandardOutput.ReadToEnd();
                Assert.IsTrue(p.WaitForExit(60000));
                return output;
            }
        }

        [TestMethod]
        public void ProductAndFeature_ReportTheMissingLicenceLibrary()
        {
            // The first number is the product, the second the feature.
            string output = Run("3200 3201");
            StringAssert.Contains(output, "License dll not found on specified path");
            Assert.IsFalse(output.Contains("Successfully"));
        }

        [TestMethod]
        public void WrongArguments_PrintUsageOrRejectTheNumber()
        {
            // A single argument prints the usage, and a negative product number is rejected on the
            // first line.
            StringAssert.StartsWith(Run("3200"), "Usage: LicenseChecker");
            StringAssert.StartsWith(Run("-1 3201"), "ProductNumber not valid.");
        }
    }
}
