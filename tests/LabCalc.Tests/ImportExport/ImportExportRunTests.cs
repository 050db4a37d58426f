namespace LabCalc.Tests.ImportExport
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using BRARANIX.LabCalc.Environment;
    using BRARANIX.LabCalc.Environment.Localizaton;
    using BRARANIX.LabCalc.Environment.Settings;
    using BRARANIX.LabCalc.Environment.Utilities;
    using BRARANIX.LabCalc.TestData.Cache;
    using BRARANIX.LabCalc.TestData.DataModel;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>
    /// 001, 034 and 033 run as deployed programs against a Cache (016) child process on a loopback port, for a
    /// temporary instance; the test data is read back through the 008 data model.
    /// </summary>
    [TestClass]
    public class ImportExportRunTests
    {
        internal static readonly string Deploy = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", ".."));
        private const string ITest = "Importer/iTest/BRARANIX.LabCalc.ImporterITest.exe", Ascii = "Importer/ASCII/BRARANIX.LabCalc.ImporterASCII.exe",
            Export = "Exporter/ITest/BRARANIX.LabCalc.ExporterITest.exe", Calc = "Calculator/BRARANIX.LabCalc.Calculator.exe";
        private static string s_instance, s_dir;
        private static int s_port;
        private static Process s_cache;
        private static ITestDataAccessor s_accessor;

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>A fresh instance: the no-op unit provider, a Cache port of its own and no tracker server; the iTest importer's sections.</summary>
        internal static string NewInstance(string name)
        {
            System.Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Deployment.EntryAssemblyName = "BRARANIX.LabCalc.Calculator";
            AppDomain.CurrentDomain.AssemblyResolve += new AssemblyResolver(Path.Combine("..", "..")).OnAssemblyResolve;
            DeleteInstance(name);
            string config = Path.Combine(Deploy, "Data", name + Process.GetCurrentProcess().Id, "Configuration");
            s_port = FreePort();
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(config, "Shared")).FullName, "BRARANIX.LabCalc.EnvironmentConfig.ini"),
                "[UnitProvider]\nAssembly=BRARANIX.LabCalc.TestData.Transformation.UnitProviderDummy.dll\n" +
                "Type=BRARANIX.LabCalc.TestData.Transformation.UnitProviderDummy.UnitProvider\n[Cache]\nPort=" + s_port +
                "\n[CalculationTracker]\nPort=" + FreePort() + "\nConnectionToServerTimeOut=1\n");
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(config, "Importer", "iTest")).FullName, "BRARANIX.LabCalc.ImporterITestConfig.ini"),
                "[General]\nVectSection=Results\nAttributesSection=Attributes\n");
            return name + Process.GetCurrentProcess().Id;
        }

        internal static void DeleteInstance(string name)
        {
            string data = Path.Combine(Deploy, "Data", name + Process.GetCurrentProcess().Id);
            if (Directory.Exists(data)) Directory.Delete(data, true);
        }

        [ClassInitialize]
        public static void Init(TestContext context)
        {
            s_instance = NewInstance("ImportExport");
            Core.Instance = Core.StandAloneInitialize(new ApplicationSettings(new[] { "-i", s_instance, "-l", "0" }, true));
            s_dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), s_instance)).FullName;
            string binary = Directory.CreateDirectory(Path.Combine(Deploy, "Data", s_instance, "CalculationSets", "HDDT_DEMO", "Binary")).FullName;
            File.Copy(Path.Combine(Deploy, "Data", "Demo", "CalculationSets", "HDDT_DEMO", "Binary", "HDDT_DEMO.dll"), Path.Combine(binary, "HDDT_DEMO.dll"));
            // The Cache's one-at-a-time lock lives in the temp folder: one of its own keeps other Caches out.
            s_cache = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Deploy, "Binary", "Cache", "BRARANIX.LabCalc.Cache.exe") +
                "\" -i " + s_instance + " -ssid t -tdb Cache -l 0 -p 0") { UseShellExecute = false, EnvironmentVariables = { { "TMPDIR", s_dir } } });
            for (DateTime end = DateTime.Now.AddSeconds(30); ; Thread.Sleep(200))
            {
                Assert.IsFalse(s_cache.HasExited, "Cache exited");
                Assert.IsTrue(DateTime.Now < end, "Cache did not start serving in 30 s");
                try { using (new TcpClient("127.0.0.1", s_port)) break; } catch (SocketException) { }
            }

            // While this accessor is connected the Cache keeps the instance's tests.
            s_accessor = new TestDataAccessorCOMobject();
            Assert.AreEqual(string.Empty, s_accessor.Connect("-i " + s_instance + " -ssid \"t\""));
        }

        [ClassCleanup]
        public static void Cleanup()
        {
            s_accessor?.Disconnect();
            if (s_cache != null && !s_cache.HasExited) s_cache.Kill();
            s_cache?.WaitForExit(10000);
            Directory.Delete(s_dir, true);
            DeleteInstance("ImportExport");
        }

        /// <summary>Runs a deployed program under mono; its exit status and its console text.</summary>
        private static int Run(string exe, out string output, params string[] args)
        {
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Deploy, "Binary", exe) + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (Process p = Process.Start(psi))
            {
                var err = p.StandardError.ReadToEndAsync();
                var text = p.StandardOutput.ReadToEndAsync();
                if (!p.WaitForExit(180000)) { p.Kill(); Assert.Fail(exe + " did not finish"); }
                output = text.Result + err.Result;
                return p.ExitCode;
            }
        }

        private static int Import(string exe, out string output, string source, string test, params string[] more) =>
            Run(exe, out output, new[] { "-i", s_instance, "-ssid", "t", "-s", source, "-tdb", "Cache", "-udb", "none", "-n", test, "-l", "3" }.Concat(more).ToArray());

        private static int Status(ConsoleExitCode code) => (int)code & 0xFF;

        private static Channel Read(string test, string section, string channel) =>
            (Channel)DataModelBase.GetInstanceByUri("/[Test]" + test + "/[Section]" + section + "/[Channel]" + channel, s_accessor);

        private static T[] Values<T>(Channel channel, DataType type)
        {
            Assert.AreEqual(string.Empty, channel.VectorRead(0, channel.Unit, type, out VectorBase vector, out bool more));
            return ((TypedVectorBase<T>)vector).ToArray();
        }

        private static string Folder(string name) => Directory.CreateDirectory(Path.Combine(s_dir, name)).FullName;

        private static string LastLog(string sub) =>
            File.ReadAllText(new DirectoryInfo(Path.Combine(Deploy, "Data", s_instance, "Trace", sub)).GetFiles("*.log").OrderBy(f => f.LastWriteTimeUtc).Last().FullName);

        [TestMethod]
        public void ITestImport_FolderOfDatFiles_IsJoinedInTimeOrder()
        {
            string folder = Folder("joined");
            DatFileSupportTests.Dat(folder, "a.dat", 1600000010, "30.5", "31.5");
            DatFileSupportTests.Dat(folder, "b.dat", 1600000000, "20.5", "21.5");
            Assert.AreEqual(0, Import(ITest, out string text, folder, "Joined"), text);
            Channel temp = Read("Joined", "Results", "Temp");
            Assert.AreEqual("C", temp.Unit);
            CollectionAssert.AreEqual(new[] { 20.5, 21.5, 30.5, 31.5 }, Values<double>(temp, DataType.Double));
            CollectionAssert.AreEqual(new[] { "n0", "n1", "n0", "n1" }, Values<string>(Read("Joined", "Results", "Note"), DataType.String));
            CollectionAssert.AreEqual(new[] { "b.dat" }, Values<string>(Read("Joined", "Attributes", "TestName"), DataType.String));
            CollectionAssert.AreEqual(new[] { 1600000000.0, 1600000001, 1600000010, 1600000011 }, Values<double>(Read("Joined", "Results", "EpochTime"), DataType.Double));
        }

        [TestMethod]
        public void ITestImport_FirstRun_TakesTheDefaultSections()
        {
            string ini = Path.Combine(Deploy, "Data", s_instance, "Configuration", "Importer", "iTest", "BRARANIX.LabCalc.ImporterITestConfig.ini");
            string kept = File.ReadAllText(ini);
            File.Delete(ini); // as before the importer's first run
            try
            {
                Assert.AreEqual(0, Import(ITest, out string text, DatFileSupportTests.Dat(Folder("defaults"), "d.dat", 100, "4.5"), "Defaults"), text);
            }
            finally { File.WriteAllText(ini, kept); }
            CollectionAssert.AreEqual(new[] { 4.5 }, Values<double>(Read("Defaults", "OnlineResults", "Temp"), DataType.Double));
            CollectionAssert.AreEqual(new[] { "R1" }, Values<string>(Read("Defaults", "Attributes", "Rig"), DataType.String));
        }

        [TestMethod]
        public void ITestImport_MapFile_GivesSectionNameAndUnit()
        {
            string dat = DatFileSupportTests.Dat(Folder("mapped"), "m.dat", 100, "1.5");
            string map = Path.ChangeExtension(dat, ".map");
            File.WriteAllText(map, "<labcalcmaps><map><lcname>Engine:TempOil</lcname><lcunit>K</lcunit><datname>Temp</datname></map></labcalcmaps>");
            Assert.AreEqual(0, Import(ITest, out string text, dat, "Mapped", "-m", map), text);
            Channel oil = Read("Mapped", "Engine", "TempOil");
            Assert.AreEqual("K", oil.Unit);
            CollectionAssert.AreEqual(new[] { 1.5 }, Values<double>(oil, DataType.Double));
        }

        [TestMethod]
        public void ITestImport_MapLcnameWithoutSection_IsWarnedAndTheIniSectionUsed()
        {
            string dat = DatFileSupportTests.Dat(Folder("badmap"), "m.dat", 100, "2.5");
            string map = Path.ChangeExtension(dat, ".map");
            File.WriteAllText(map, "<labcalcmaps><map><lcname>TempOil</lcname><datname>Temp</datname></map></labcalcmaps>");
            Assert.AreEqual(0, Import(ITest, out string text, dat, "BadMap", "-m", map), text);
            StringAssert.Contains(LastLog(Path.Combine("Importer", "iTest")), string.Format(Strings.InvalidLCName0, "TempOil"));
            CollectionAssert.AreEqual(new[] { 2.5 }, Values<double>(Read("BadMap", "Results", "Temp"), DataType.Double));
        }

        [TestMethod]
        public void ITestImport_EncodingParameter_IsTheDatFilesEncoding()
        {
            string dat = Path.Combine(Folder("encoded"), "e.dat");
            File.WriteAllText(dat, "TestName=e.dat\r\n\t\tPARAMS\tTemp\r\n\t\tUNITS\t°C\r\n1\t100\tDATA\t1.5\r\n", Encoding.GetEncoding(1252));
            Assert.AreEqual(0, Import(ITest, out string text, dat, "Encoded", "-e", "Windows-1252"), text);
            Assert.AreEqual("°C", Read("Encoded", "Results", "Temp").Unit);
        }

        [TestMethod]
        public void ITestImport_Slice_TakesTheLastRowIntoSectionSlice()
        {
            string dat = DatFileSupportTests.Dat(Folder("slice"), "s.dat", 100, "1", "2", "3");
            Assert.AreEqual(0, Import(ITest, out string text, dat, "Sliced", "-slice", "(-1)"), text);
            CollectionAssert.AreEqual(new[] { "3" }, Values<string>(Read("Sliced", "Slice", "Temp"), DataType.String));
        }

        [TestMethod]
        public void ITestImport_PreImportActions_RunBeforeTheImport()
        {
            string staged = DatFileSupportTests.Dat(Folder("staged"), "staged.dat", 100, "7.5");
            string bat = Path.Combine(Deploy, "Data", s_instance, "Configuration", "Importer", "iTest", "PreImportActions.bat");
            File.WriteAllText(bat, "cp \"" + staged + "\" \"$1\"\n");
            try
            {
                Assert.AreEqual(0, Import(ITest, out string text, Folder("prepared"), "Prepared"), text);
            }
            finally { File.Delete(bat); }
            CollectionAssert.AreEqual(new[] { 7.5 }, Values<double>(Read("Prepared", "Results", "Temp"), DataType.Double));
        }

        [TestMethod]
        public void Imports_MissingSource_EndWithTheirOwnCode()
        {
            string missing = Path.Combine(s_dir, "missing.dat");
            Assert.AreEqual(Status(ConsoleExitCode.FolderNotFound), Import(ITest, out string text, missing, "None"), text);
            StringAssert.Contains(text, string.Format(Strings.FileOrFolderNotFoundForImport_, missing));
            Assert.AreEqual(Status(ConsoleExitCode.InvalidPath), Import(Ascii, out text, missing, "None"), text);
            StringAssert.Contains(text, nameof(ConsoleExitCode.InvalidPath));
            StringAssert.Contains(LastLog(Path.Combine("Importer", "ASCII")), string.Format(Strings.ImportFailed_, missing, string.Format(Strings.FileOrFolderNotFoundForImport_, missing)));
        }

        [TestMethod]
        public void AsciiImport_CsvHeaderRowsAndValues_IntoSectionChannels()
        {
            string csv = Path.Combine(Folder("csv"), "c.csv");
            File.WriteAllText(csv, "VectorUri;/[Section]S1;/[Section]S1\nVectorName;Temp;Tag\nVectorCount;3;2\nVectorType;Double;String\n" +
                "VectorUnit;C;\nVectorValue;20.5;a\n;21.5;b\n;22.5;\n");
            Assert.AreEqual(0, Import(Ascii, out string text, csv, "Csv"), text);
            Channel temp = Read("Csv", "S1", "Temp");
            Assert.AreEqual("C", temp.Unit);
            CollectionAssert.AreEqual(new[] { 20.5, 21.5, 22.5 }, Values<double>(temp, DataType.Double));
            CollectionAssert.AreEqual(new[] { "a", "b" }, Values<string>(Read("Csv", "S1", "Tag"), DataType.String));
        }

        [TestMethod]
        public void AsciiImport_RowWithOtherFieldCount_StopsTheFileButKeepsItsChannels()
        {
            string csv = Path.Combine(Folder("short"), "c.csv");
            File.WriteAllText(csv, "VectorUri;/[Section]S2\nVectorName;Temp\nVectorCount;3\nVectorType;Double\nVectorUnit;C\nVectorValue;1\n;2\n;3;4\n");
            Assert.AreEqual(0, Import(Ascii, out string text, csv, "Short"), text);
            CollectionAssert.AreEqual(new[] { 1.0, 2.0, 0.0 }, Values<double>(Read("Short", "S2", "Temp"), DataType.Double));
        }

        /// <summary>The calc set HDDT_DEMO computed by the Calculator over a test written through the data model.</summary>
        private static void Calculated(string test)
        {
            var t = new Test(test);
            t.Sections.Add(new Section("Trans"));
            var fuel = new Channel("tEng1FuelInlet", "°C", DataType.Double, "fuel inlet temperature");
            t.Sections[0].Channels.Add(fuel);
            fuel.Vector = new Vector<double>(Enumerable.Range(0, 12061).Select(i => 20.0 + i % 11).ToArray());
            Assert.AreEqual(string.Empty, t.Attach("", s_accessor));
            Assert.AreEqual(0, Run(Calc, out string text, "-i", s_instance, "-ssid", "s1", "-cs", "HDDT_DEMO", "-tdb", "Cache", "-udb", "none", "-l", "0", "-n", test), text);
        }

        private static int ExportTo(string folder, string test, params string[] more) =>
            Run(Export, out string text, new[] { "-i", s_instance, "-ssid", "s1", "-tdb", "Cache", "-udb", "none", "-n", test, "-cs", "HDDT_DEMO", "-t", folder, "-l", "0" }.Concat(more).ToArray());

        [TestMethod]
        public void Export_CalculatedTest_WritesTheOutputChannelsAndTheReportList()
        {
            Calculated("Exported");
            string folder = Folder("export");
            Assert.AreEqual(0, ExportTo(folder, "Exported"));
            string[] lines = File.ReadAllLines(Path.Combine(folder, "Exported_PhaseResults.dat"));
            Assert.AreEqual(3, lines.Length);
            string[] names = lines[0].Split('\t');
            CollectionAssert.IsSubsetOf(new[] { "Temp_Fuel_Min", "Temp_Fuel_Max" }, names);
            CollectionAssert.AreEqual(names.Select(n => "°C").ToArray(), lines[1].Split('\t'));
            double[] row = lines[2].Split('\t').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            for (int i = 0; i < names.Length; i++)
            {
                Assert.AreEqual(Values<double>(Read("Exported", "PhaseResults", names[i]), DataType.Double).Single(), row[i], 1e-9, names[i]);
            }
            Assert.AreEqual(30.0, row[Array.IndexOf(names, "Temp_Fuel_Max")]);
            string[] report = File.ReadAllLines(Path.Combine(Deploy, "Data", s_instance, "iTestFIL", "HDDT_DEMO.wrpp"));
            CollectionAssert.Contains(report, "Temp_Fuel_Min\t\t8\t°C");
        }

        [TestMethod]
        public void Export_ValueThatDoesNotConvert_KeepsTheLinesWrittenBefore()
        {
            var t = new Test("NotConverted");
            t.Sections.Add(new Section("PhaseResults"));
            var min = new Channel("Temp_Fuel_Min", "°C", DataType.String, "minimum");
            t.Sections[0].Channels.Add(min);
            min.Vector = new Vector<string>(new[] { "n/a" });
            Assert.AreEqual(string.Empty, t.Attach("", s_accessor));
            string folder = Folder("notconverted");
            Assert.AreEqual(Status(ConsoleExitCode.ExportDatGeneralDataError), ExportTo(folder, "NotConverted"));
            CollectionAssert.AreEqual(new[] { "Temp_Fuel_Min", "°C" }, File.ReadAllLines(Path.Combine(folder, "NotConverted_PhaseResults.dat")));
        }

        /// <summary>A test whose sections each hold a Temp_Fuel_Min: 1.5 °C in the first, 2.5 °C in the second...</summary>
        private static void Attached(string test, params string[] sections)
        {
            var t = new Test(test);
            for (int i = 0; i < sections.Length; i++)
            {
                t.Sections.Add(new Section(sections[i]));
                var min = new Channel("Temp_Fuel_Min", "°C", DataType.Double, "minimum");
                t.Sections[i].Channels.Add(min);
                min.Vector = new Vector<double>(new[] { 1.5 + i });
            }
            Assert.AreEqual(string.Empty, t.Attach("", s_accessor));
        }

        /// <summary>Exports the test with the exporter's ini holding these predefined columns; the folder of its files.</summary>
        private static string ExportWithColumns(string test, string columns, params string[] more)
        {
            string ini = Path.Combine(Deploy, "Data", s_instance, "Configuration", "Exporter", "ITest", "BRARANIX.LabCalc.ExporterITestConfig.ini");
            File.WriteAllText(ini, columns);
            string folder = Folder(test);
            try { Assert.AreEqual(0, ExportTo(folder, test, more)); }
            finally { File.Delete(ini); }
            return folder;
        }

        [TestMethod]
        public void Export_ChannelColumnsNamedInOtherCase_TakeTheChannelOfTheirSection()
        {
            Attached("CasedColumns", "PhaseResults", "Other");
            string folder = ExportWithColumns("CasedColumns", "[General]\nNumberOfPreDefinedColumns=2\n[Column0]\nType=2\nName=Min\nValue=PhaseResults:temp_fuel_min\n" +
                "[Column1]\nType=2\nName=Other\nValue=Other:temp_fuel_min\n", "-allchannels");
            CollectionAssert.AreEqual(new[] { "Min\tOther\tTemp_Fuel_Min", "\t\t°C", "1.5\t2.5\t1.5" }, File.ReadAllLines(Path.Combine(folder, "CasedColumns_PhaseResults.dat")));
        }

        [TestMethod]
        public void Export_ChannelColumnOfAMappedSection_TakesItsDefault()
        {
            Attached("MappedColumn", "PhaseResults");
            string map = Path.Combine(Folder("MappedColumn"), "m.map");
            File.WriteAllText(map, "<labcalcmaps><map><lcname>PhaseResults:Temp_Fuel_Min</lcname><datname>Mapped:Min</datname></map></labcalcmaps>");
            string folder = ExportWithColumns("MappedColumn", "[General]\nNumberOfPreDefinedColumns=1\n[Column0]\nType=2\nName=Serial\nValue=%SectionName%:Serial\nDefault=none\n", "-m", map);
            CollectionAssert.AreEqual(new[] { "Serial\tMin", "\t°C", "none\t1.5" }, File.ReadAllLines(Path.Combine(folder, "MappedColumn_Mapped.dat")));
        }

        [TestMethod]
        public void Export_AllChannels_WritesEverySectionOfTheTest()
        {
            Calculated("ExportedAll");
            string folder = Folder("exportall");
            Assert.AreEqual(0, ExportTo(folder, "ExportedAll", "-allchannels"));
            string[] lines = File.ReadAllLines(Path.Combine(folder, "ExportedAll_Trans.dat"));
            Assert.AreEqual(2 + 12061, lines.Length);
            CollectionAssert.AreEqual(new[] { "tEng1FuelInlet", "°C", "20", "21" }, lines.Take(4).ToArray());
            StringAssert.Contains(File.ReadAllText(Path.Combine(folder, "ExportedAll_PhaseResults.dat")), "Temp_Fuel_Mean");
        }
    }
}
