namespace LabCalc.Tests.Calculator
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Threading;
    using BRARANIX.LabCalc.Environment;
    using BRARANIX.LabCalc.Environment.Settings;
    using BRARANIX.LabCalc.Environment.Utilities;
    using BRARANIX.LabCalc.TestData.Cache;
    using BRARANIX.LabCalc.TestData.DataModel;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>
    /// 025 with 007: the deployed Calculator runs the calc set HDDT_DEMO over a test in a running Cache (016)
    /// of a temporary instance; no tracker server listens on the instance's tracker port.
    /// </summary>
    [TestClass]
    public class CalculatorRunTests
    {
        private static readonly double[] s_fuel = Enumerable.Range(0, 12061).Select(i => 20.0 + i % 11).ToArray();
        private static string s_instance, s_temp;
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

        [ClassInitialize]
        public static void Init(TestContext context)
        {
            System.Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Deployment.EntryAssemblyName = "BRARANIX.LabCalc.Calculator";
            // The unit provider that the data model loads in this process is found in Binary/Shared.
            AppDomain.CurrentDomain.AssemblyResolve += new AssemblyResolver(Path.Combine("..", "..")).OnAssemblyResolve;
            s_instance = CalculatorTests.FreshInstance("CalculatorRun" + Process.GetCurrentProcess().Id);
            string data = Path.Combine(CalculatorTests.Deploy, "Data", s_instance);
            // The calc set as the build deploys it for the instance Demo, here under the temporary instance.
            string binary = Directory.CreateDirectory(Path.Combine(data, "CalculationSets", "HDDT_DEMO", "Binary")).FullName;
            File.Copy(Path.Combine(CalculatorTests.Deploy, "Data", "Demo", "CalculationSets", "HDDT_DEMO", "Binary", "HDDT_DEMO.dll"), Path.Combine(binary, "HDDT_DEMO.dll"));
            s_port = FreePort();
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(data, "Configuration", "Shared")).FullName, "BRARANIX.LabCalc.EnvironmentConfig.ini"),
                "[UnitProvider]\nAssembly=BRARANIX.LabCalc.TestData.Transformation.UnitProviderDummy.dll\n" +
                "Type=BRARANIX.LabCalc.TestData.Transformation.UnitProviderDummy.UnitProvider\n[Cache]\nPort=" + s_port +
                "\n[CalculationTracker]\nPort=" + FreePort() + "\nConnectionToServerTimeOut=1\n");
            Core.Instance = Core.StandAloneInitialize(new ApplicationSettings(new[] { "-i", s_instance, "-l", "0" }, true));

            // The Cache's one-at-a-time lock lives in the temp folder: one of its own keeps other Caches out.
            s_temp = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), s_instance)).FullName;
            s_cache = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(CalculatorTests.Deploy, "Binary", "Cache", "BRARANIX.LabCalc.Cache.exe") +
                "\" -i " + s_instance + " -ssid t -tdb Cache -l 0 -p 0") { UseShellExecute = false, EnvironmentVariables = { { "TMPDIR", s_temp } } });
            for (DateTime end = DateTime.Now.AddSeconds(30); ; Thread.Sleep(200))
            {
                Assert.IsFalse(s_cache.HasExited, "Cache exited");
                Assert.IsTrue(DateTime.Now < end, "Cache did not start serving in 30 s");
                try { using (new TcpClient("127.0.0.1", s_port)) break; } catch (SocketException) { }
            }

            // The test T1 stays in the Cache while this accessor holds it.
            s_accessor = new TestDataAccessorCOMobject();
            Assert.AreEqual(string.Empty, s_accessor.Connect("-i " + s_instance + " -ssid \"t\""));
            var test = new Test("T1");
            test.Sections.Add(new Section("Trans"));
            var fuel = new Channel("tEng1FuelInlet", "°C", DataType.Double, "fuel inlet temperature");
            test.Sections[0].Channels.Add(fuel);
            fuel.Vector = new Vector<double>(s_fuel);
            Assert.AreEqual(string.Empty, test.Attach("", s_accessor));
        }

        [ClassCleanup]
        public static void Cleanup()
        {
            s_accessor?.Disconnect();
            if (s_cache != null && !s_cache.HasExited) s_cache.Kill();
            s_cache?.WaitForExit(10000);
            Directory.Delete(Path.Combine(CalculatorTests.Deploy, "Data", s_instance), true);
            Directory.Delete(s_temp, true);
        }

        private static int Calculate(out string text, string test) =>
            CalculatorTests.Calculator(out text, "-i", s_instance, "-ssid", "s1", "-cs", "HDDT_DEMO", "-tdb", "Cache", "-udb", "none", "-l", "2", "-n", test);

        private static double Value(string channel)
        {
            var read = (Channel)DataModelBase.GetInstanceByUri("/[Test]T1/[Section]PhaseResults/[Channel]" + channel, s_accessor);
            Assert.AreEqual(string.Empty, read.VectorRead(0, "°C", DataType.Double, out VectorBase vector, out bool more));
            return ((TypedVectorBase<double>)vector).ToArray().Single();
        }

        [TestMethod]
        public void Calculate_WritesTheOutputChannelsIntoTheTest_WithoutATrackerServer()
        {
            Assert.AreEqual(0, Calculate(out string text, "T1"), text);
            Assert.AreEqual(s_fuel.Average(), Value("Temp_Fuel_Mean"), 1e-9);
            Assert.AreEqual(20.0, Value("Temp_Fuel_Min"));
            Assert.AreEqual(30.0, Value("Temp_Fuel_Max"));
        }

        [TestMethod]
        public void Calculate_TestNotInTheCache_EndsWithCalcMethodError()
        {
            Assert.AreEqual(CalculatorTests.Status(ConsoleExitCode.CalcMethodThrowsExceptionOnInvocation), Calculate(out string text, "NoSuchTest"), text);
        }
    }
}
