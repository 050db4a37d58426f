namespace LabCalc.Tests.Executor
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using BRARANIX.LabCalc.Environment.Utilities;
    using Microsoft.VisualStudio.TestTools.UnitTesting;
    using Constants = BRARANIX.LabCalc.Environment.Settings.Constants;
    using LabCalcExecutor = BRARANIX.LabCalc.Environment.Communication.Executor.Executor;

    /// <summary>017/019: the deployed Executor run as a child process, and the rules its tasks rest on.</summary>
    [TestClass]
    public class ExecutorTests
    {
        internal static readonly string Binary = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "Binary"));
        const string Instance = "ExecutorTests";

        /// <summary>
        /// Runs a deployed program under mono in a session of its own (killed after the timeout), then ends what is left
        /// of that session: the processes it started keep its process group (the Executor's Cache outlives it).
        /// </summary>
        internal static int Run(out string output, string exe, params string[] args) => Run(out output, exe, null, args);

        internal static int Run(out string output, string exe, Action<Process, string> onLine, params string[] args)
        {
            var psi = new ProcessStartInfo("setsid", "mono \"" + exe + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            // The Cache's one-at-a-time lock lives in the temp folder: one of its own keeps other Caches on this machine out.
            psi.EnvironmentVariables["TMPDIR"] = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Instance + Process.GetCurrentProcess().Id)).FullName;
            var text = new System.Text.StringBuilder();
            using (Process p = Process.Start(psi))
            {
                DataReceivedEventHandler read = (s, e) => { lock (text) text.AppendLine(e.Data); if (e.Data != null) onLine?.Invoke(p, e.Data); };
                p.OutputDataReceived += read;
                p.ErrorDataReceived += read;
                p.BeginOutputReadLine();
                p.BeginErrorReadLine();
                bool done = p.WaitForExit(120000);
                foreach (string pid in Directory.GetDirectories("/proc").Select(Path.GetFileName).Where(n => n.All(char.IsDigit) && Stat(n, 3) == p.Id))
                {
                    try { Process.GetProcessById(int.Parse(pid)).Kill(); }
                    catch (Exception) { } // ended meanwhile
                }
                p.WaitForExit(); // and its output is read to the end, which the processes of its group held open
                lock (text) output = text.ToString();
                Assert.IsTrue(done, exe + " did not finish: " + output);
                return p.ExitCode;
            }
        }

        /// <summary>A number of /proc/[pid]/stat, counted after the name in parentheses (2: the parent, 3: the process group); 0 once the process has ended.</summary>
        internal static int Stat(string pid, int field)
        {
            try { return int.Parse(File.ReadAllText("/proc/" + pid + "/stat").Split(')').Last().Split(' ')[field]); }
            catch (Exception) { return 0; }
        }

        internal static int Executor(out string output, params string[] args) => Executor(out output, null, args);

        internal static int Executor(out string output, Action<Process, string> onLine, params string[] args) =>
            Run(out output, Path.Combine(Binary, "CalculationExecutor", "BRARANIX.LabCalc.Executor.exe"), onLine, args);

        internal static int Status(ConsoleExitCode code) => (int)code & 0xFF;

        static string Data => Path.Combine(Binary, "..", "Data", Instance);
        static string Dat => Path.Combine(Data, "Run.dat");
        static string Udb => Path.Combine(Binary, "..", "Data", "Demo", "units.dat"); // the shipped unit database
        static readonly Lazy<string> Imported = new Lazy<string>(() =>
            Executor(out string text, "-i", Instance, "-tid", "ImportOnly", "-s", Dat, "-n", "Stored", "-p", "1", "-udb", Udb, "-mi", Dat + ".map") + text);

        /// <summary>
        /// The instance: the calc set HDDT_DEMO as built for Demo, a .dat with 12061 rows of the channel FuelIn,
        /// a map file that imports it as Trans:tEng1FuelInlet, free ports for the Cache and the tracker.
        /// </summary>
        [ClassInitialize]
        public static void Init(TestContext context)
        {
            if (Directory.Exists(Data)) Directory.Delete(Data, true);
            string binary = Directory.CreateDirectory(Path.Combine(Data, "CalculationSets", "HDDT_DEMO", "Binary")).FullName;
            File.Copy(Path.Combine(Binary, "..", "Data", "Demo", "CalculationSets", "HDDT_DEMO", "Binary", "HDDT_DEMO.dll"), Path.Combine(binary, "HDDT_DEMO.dll"));
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(Data, "Configuration", "Shared")).FullName, "BRARANIX.LabCalc.EnvironmentConfig.ini"),
                "[Cache]\nPort=" + FreePort() +
                "\n[CalculationTracker]\nPort=" + FreePort() + "\nConnectionToServerTimeOut=1\n");
            File.WriteAllText(Dat, "1\t\t\t\tPARAMS\tFuelIn\r\n1\t\t\t\tUNITS\tC\r\n" +
                string.Concat(Enumerable.Range(0, 12061).Select(i => "1\t" + (1600000000 + i) + "\tLog\tT\tDATA\t" + (20 + i % 11) + "\r\n")));
            File.WriteAllText(Dat + ".map", "<labcalcmaps><map><lcname>Trans:tEng1FuelInlet</lcname><datname>FuelIn</datname></map></labcalcmaps>");
        }

        static int FreePort()
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            try { return ((System.Net.IPEndPoint)listener.LocalEndpoint).Port; }
            finally { listener.Stop(); }
        }

        /// <summary>The exported phase results: the mean, the minimum and the maximum of the imported channel.</summary>
        static void AssertExported(string folder, string test)
        {
            string[] lines = File.ReadAllLines(Path.Combine(folder, test + "_PhaseResults.dat"));
            Assert.AreEqual("Temp_Fuel_Mean\tTemp_Fuel_Min\tTemp_Fuel_Max", lines[0].TrimStart('\uFEFF'));
            Assert.AreEqual("24.9987563220297\t20\t30", lines[2]);
        }

        static string Export(string test) => Path.Combine(Data, "Export", "iTest", test + "_HDDT_DEMO");

        [TestMethod]
        public void CalcTest_ImportsCalculatesAndExports()
        {
            int rc = Executor(out string text, "-i", Instance, "-tid", "CalcTest", "-s", Dat, "-n", "Calc1", "-cs", "HDDT_DEMO", "-udb", Udb, "-mi", Dat + ".map");
            Assert.AreEqual(0, rc, text);
            StringAssert.Contains(text, "Sequence 'CalcTest' finished successfully");
            AssertExported(Export("Calc1"), "Calc1");
            StringAssert.Contains(File.ReadAllText(Path.Combine(Export("Calc1"), "DataFileList.dat")), Dat); // the run's file list
        }

        [TestMethod]
        public void ImportOnly_StoresTheTest()
        {
            StringAssert.StartsWith(Imported.Value, "0", Imported.Value);
            Assert.IsTrue(File.Exists(Path.Combine(Data, "CalculationResults", "Stored", "TestData", "Structure.dat")));
            Assert.IsFalse(File.Exists(Path.Combine(Data, "DataFileList.dat")));
            StringAssert.Contains(File.ReadAllText(Path.Combine(Data, "Export", "iTest", "Stored", "DataFileList.dat")), Dat); // -t *Auto: the test's own export folder
        }

        [TestMethod]
        public void CalcTest_StoppedWhileImporting_EndsWithTheCodeOfItsReason()
        {
            // A pre-import action that begins the run's file list and never ends: the importer waits for it, so the
            // stop finds it running and kills it. The export folder, where the list would be copied, is never made.
            string action = Path.Combine(Directory.CreateDirectory(Path.Combine(Data, "Configuration", "Importer", "iTest")).FullName, "PreImportActions.bat");
            File.WriteAllText(action, "echo FileList > \"" + Path.Combine(Data, "DataFileList.dat") + "\"\necho Waiting\nexec sleep infinity\n");
            try
            {
                int rc = Executor(out string text, (p, line) => { if (line == "Waiting") Process.Start("kill", "-INT " + p.Id).WaitForExit(); },
                    "-i", Instance, "-tid", "CalcTest", "-s", Dat, "-n", "Stopped", "-cs", "HDDT_DEMO", "-udb", "none", "-mi", Dat + ".map");
                StringAssert.Contains(text, "Reason: The process did not shut down in time and was killed.");
                Assert.AreEqual(Status(ConsoleExitCode.ProcessKilledAfterTimeout), rc, text);
            }
            finally { File.Delete(action); }
        }

        [TestMethod]
        public void ReCalc_CalculatesAndExportsTheStoredTest()
        {
            StringAssert.StartsWith(Imported.Value, "0", Imported.Value);
            Assert.AreEqual(0, Executor(out string text, "-i", Instance, "-tid", "ReCalc", "-n", "Stored", "-p", "1", "-cs", "HDDT_DEMO", "-udb", Udb), text);
            AssertExported(Export("Stored"), "Stored");
        }

        [TestMethod]
        public void ExportOnly_WritesTheStoredTestToTheTarget()
        {
            StringAssert.StartsWith(Imported.Value, "0", Imported.Value);
            Assert.AreEqual(0, Executor(out string text, "-i", Instance, "-tid", "ReCalc", "-n", "Stored", "-p", "1", "-cs", "HDDT_DEMO", "-udb", Udb), text);
            string target = Path.Combine(Data, "Exported");
            Assert.AreEqual(0, Executor(out text, "-i", Instance, "-tid", "ExportOnly", "-n", "Stored", "-p", "1", "-cs", "HDDT_DEMO", "-udb", Udb, "-t", target), text);
            AssertExported(target, "Stored");
        }

        [TestMethod]
        public void ImporterAndExporter_AreTakenFromTheIni_UnknownNamesFallBackToITest()
        {
            Assert.AreEqual(0, Executor(out string text, "-i", Instance, "-d"), text); // writes the local ini
            string ini = Path.Combine(Data, "Configuration", "CalculationExecutor", "BRARANIX.LabCalc.ExecutorConfig.ini");
            string stored = File.ReadAllText(ini);
            File.AppendAllText(ini, "\n[General]\nImport=BRARANIX.LabCalc.ImporterASCII\nExport=BRARANIX.LabCalc.Bogus\n");
            try { Executor(out text, "-i", Instance, "-tid", "CalcTest", "-s", Dat, "-n", "Ascii", "-cs", "HDDT_DEMO", "-udb", "none"); }
            finally { File.WriteAllText(ini, stored); }
            StringAssert.Contains(text, "Importer        : " + Path.Combine(Binary, "Importer", "ASCII", "BRARANIX.LabCalc.ImporterASCII.exe"));
            StringAssert.Contains(text, "Exporter        : " + Path.Combine(Binary, "Exporter", "ITest", "BRARANIX.LabCalc.ExporterITest.exe"));
            StringAssert.Contains(text, "\nBRARANIX.LabCalc.ImporterASCII\n"); // its own header: it ran
        }

        [TestMethod]
        public void ImporterFromAnIniWithCrLfLineEnds_IsTaken()
        {
            Assert.AreEqual(0, Executor(out string text, "-i", Instance, "-d"), text); // writes the local ini
            string ini = Path.Combine(Data, "Configuration", "CalculationExecutor", "BRARANIX.LabCalc.ExecutorConfig.ini");
            string stored = File.ReadAllText(ini);
            File.WriteAllText(ini, stored.Replace("\n", "\r\n") + "\r\n[General]\r\nImport=BRARANIX.LabCalc.ImporterASCII\r\n"); // as written on Windows
            try { Executor(out text, "-i", Instance, "-tid", "CalcTest", "-s", Dat, "-n", "AsciiCrLf", "-cs", "HDDT_DEMO", "-udb", "none"); }
            finally { File.WriteAllText(ini, stored); }
            StringAssert.Contains(text, "Importer        : " + Path.Combine(Binary, "Importer", "ASCII", "BRARANIX.LabCalc.ImporterASCII.exe"));
        }

        [TestMethod]
        public void Help_ListsTheTasks()
        {
            Assert.AreEqual(0, Executor(out string text, "-h"));
            StringAssert.Contains(text, "CalcTest, ReCalc, ImportOnly, ExportOnly, CleanUpTest or BuildCS");
        }

        [TestMethod]
        public void Preset_IsShownByDefaults()
        {
            string data = Path.Combine(Binary, "..", "Data", "ExecutorPreset");
            if (Directory.Exists(data)) Directory.Delete(data, true);
            Assert.AreEqual(0, Executor(out string text, "-i", "ExecutorPreset", "-preset", "-tid", "ReCalc", "-n", "Run7"), text);
            Assert.AreEqual(0, Executor(out text, "-i", "ExecutorPreset", "-d"), text);
            StringAssert.Contains(text, "-tid ReCalc");
            StringAssert.Contains(text, "-n Run7");
            StringAssert.Contains(text, "-tdb Cache"); // untouched default
            Assert.AreEqual(Status(ConsoleExitCode.InvalidParameter), Executor(out text, "-i", "ExecutorPreset", "-preset", "-bogus", "1"));
            StringAssert.Contains(text, "Nothing to preset");
        }

        [TestMethod]
        public void Preset_ValueHoldingAnEqualsSign_IsShownByDefaults()
        {
            string data = Path.Combine(Binary, "..", "Data", "ExecutorPresetEq");
            if (Directory.Exists(data)) Directory.Delete(data, true);
            Assert.AreEqual(0, Executor(out string text, "-i", "ExecutorPresetEq", "-preset", "-n", "Run=7"), text);
            Assert.AreEqual(0, Executor(out text, "-i", "ExecutorPresetEq", "-d"), text);
            StringAssert.Contains(text, "-n Run=7");
        }

        [TestMethod]
        public void UnknownTask_EndsWithExecutorTaskNotFound()
        {
            Assert.AreEqual(Status(ConsoleExitCode.ExecutorTaskNotFound), Executor(out string text, "-i", Instance, "-tid", "Bogus"));
            StringAssert.Contains(text, "Bogus");
        }

        [TestMethod]
        public void CleanUpTest_RemovesTheStoredTest_AndTheCachesWarningComesBack()
        {
            string test = Path.Combine(Binary, "..", "Data", Instance, "CalculationResults", "CleanMe");
            Directory.CreateDirectory(Path.Combine(test, "TestData"));
            Assert.AreEqual(0, Executor(out string text, "-i", Instance, "-tid", "CleanUpTest", "-n", "CleanMe", "-l", "0"), text);
            Assert.IsFalse(Directory.Exists(test));
            Assert.AreEqual(Status(ConsoleExitCode.Warning_NotFoundTest), Executor(out text, "-i", Instance, "-tid", "CleanUpTest", "-n", "CleanMe", "-l", "0"));
            StringAssert.Contains(text, "Sequence 'CleanUpTest' aborted/failed");
        }

        [TestMethod]
        public void BuildCS_ReturnsTheCompilersRefusal()
        {
            string xml = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            File.WriteAllText(xml, "<csd/>");
            try
            {
                int rc = Executor(out string text, "-i", Instance, "-tid", "BuildCS", "-s", xml, "-n", "Demo");
                Assert.AreEqual(Status(ConsoleExitCode.LicenseNotFound), rc, text);
                StringAssert.Contains(text, "Sequence 'BuildCS' aborted/failed");
            }
            finally { File.Delete(xml); }
        }

        [TestMethod]
        public void CtrlC_StopsTheRunningChildThroughTheTerminationProxy()
        {
            int rc = Executor(out string text, (p, line) => { if (line == "Step1") Process.Start("kill", "-INT " + p.Id).WaitForExit(); },
                "-i", Instance, "-tid", "ReCalc", "-n", "T1", "-l", "0");
            StringAssert.Contains(text, "Waiting for Calculation to shut down...\n");
            StringAssert.Contains(text, "Calculation shut down successfully.\n");
            StringAssert.Contains(text, "Sequence 'ReCalc' aborted/failed");
            Assert.AreNotEqual(0, rc);
        }

        [TestMethod]
        public void TerminationProxy_SendsCtrlCToTheProcess()
        {
            using (Process target = Process.Start(new ProcessStartInfo("sleep", "60") { UseShellExecute = false }))
            {
                Assert.AreEqual(0, Run(out string text, Path.Combine(Binary, "Shared", "BRARANIX.LabCalc.TerminationProxy.exe"), target.Id.ToString()), text);
                Assert.IsTrue(target.WaitForExit(10000));
                Assert.AreEqual(128 + 2, target.ExitCode); // ended by SIGINT
            }
        }

        static object Call(string name, params object[] args) =>
            typeof(LabCalcExecutor).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new LabCalcExecutor(), args);

        [TestMethod]
        public void TaskLookup_IgnoresCaseAndRefusesUndefinedNumbers()
        {
            Assert.AreEqual("CalcTest", Call("GetTaskName", "calctest").ToString());
            Assert.AreEqual("BuildCS", Call("GetTaskName", "3").ToString());
            Assert.AreEqual("None", Call("GetTaskName", "7").ToString());
            Assert.AreEqual("None", Call("GetTaskName", "Import").ToString());
        }

        [TestMethod]
        public void ChildExitStatus_IsMappedBackToItsCode()
        {
            foreach (var pair in new Dictionary<string, ConsoleExitCode> {
                { "0", ConsoleExitCode.Success }, { "51", ConsoleExitCode.LicenseNotFound },
                { "216", ConsoleExitCode.ExecutorTaskNotFound }, { "99", ConsoleExitCode.CanceledByUser } })
            {
                using (Process child = Process.Start(new ProcessStartInfo("sh", "-c \"exit " + pair.Key + "\"") { UseShellExecute = false }))
                    Assert.AreEqual((int)pair.Value, Call("WaitForExitOrTerminateOnSignal", child, "sh"), pair.Key);
            }
        }

        [TestMethod]
        public void StepArguments_QuoteSpacesAndTakeTheStepsMapFile()
        {
            var args = new Dictionary<string, string> { { Constants.Uri.KeyS, "a b.dat" }, { Constants.Uri.KeyUdb, "u b.dat" },
                { Constants.Uri.KeyM, "all.map" }, { Constants.Uri.KeyMI, "in.map" }, { Constants.Uri.KeyMO, "" } };
            var fixedArgs = (IDictionary<string, string>)Call("FixKeys", args);
            Assert.AreEqual("\"a b.dat\"", fixedArgs[Constants.Uri.KeyS]);
            Assert.AreEqual("u b.dat", fixedArgs[Constants.Uri.KeyUdb]); // -udb is passed as it is
            var importer = (IDictionary<string, string>)Call("GetArgsModifiedCopy", args, Constants.Uri.KeyMI, Constants.Uri.KeyM);
            Assert.AreEqual("in.map", importer[Constants.Uri.KeyM]);
            Assert.AreEqual("all.map", args[Constants.Uri.KeyM]); // the shared arguments stay
            Assert.IsNull(Call("GetArgsModifiedCopy", args, Constants.Uri.KeyMO, Constants.Uri.KeyM)); // empty -mo: -m stays
        }
    }
}
