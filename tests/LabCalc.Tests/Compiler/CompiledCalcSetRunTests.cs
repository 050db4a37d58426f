namespace LabCalc.Tests.Compiler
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
    using BRARANIX.LabCalc.TestData.Cache;
    using BRARANIX.LabCalc.TestData.DataModel;
    using LabCalc.Tests.Calculator;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>
    /// The dll compiled from Data/CS.xml, run by the deployed Calculator (025) over a test in a running Cache (016) of
    /// a temporary instance, as CalculatorRunTests runs HDDT_DEMO.
    /// </summary>
    [TestClass]
    public class CompiledCalcSetRunTests
    {
        private static string s_instance, s_temp;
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
            s_instance = CalculatorTests.FreshInstance("CompilerRun" + Process.GetCurrentProcess().Id);
            string folder = CompilerFixture.CalcSetFolder(s_instance, "CalcRun");
            Assert.AreEqual(string.Empty, CompilerFixture.Build(folder, "CalcRun", false));

            System.Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Deployment.EntryAssemblyName = "BRARANIX.LabCalc.Calculator";
            int port = FreePort();
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(CalculatorTests.Deploy, "Data", s_instance, "Configuration", "Shared")).FullName, "BRARANIX.LabCalc.EnvironmentConfig.ini"),
                "[UnitProvider]\nAssembly=BRARANIX.LabCalc.TestData.Transformation.UnitProviderTest.dll\n" +
                "Type=BRARANIX.LabCalc.TestData.Transformation.UnitProviderTest.UnitProvider\n[Cache]\nPort=" + port +
                "\n[CalculationTracker]\nPort=" + FreePort() + "\nConnectionToServerTimeOut=1\n");
            Core.Instance = Core.StandAloneInitialize(new ApplicationSettings(new[] { "-i", s_instance, "-l", "0" }, true));
            AppDomain.CurrentDomain.AssemblyResolve += new AssemblyResolver(Path.Combine("..", "..")).OnAssemblyResolve;

            s_temp = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), s_instance)).FullName;
            s_cache = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(CalculatorTests.Deploy, "Binary", "Cache", "BRARANIX.LabCalc.Cache.exe") +
                "\" -i " + s_instance + " -ssid t -tdb Cache -l 0 -p 0") { UseShellExecute = false, EnvironmentVariables = { { "TMPDIR", s_temp } } });
            for (DateTime end = DateTime.Now.AddSeconds(30); ; Thread.Sleep(200))
            {
                Assert.IsFalse(s_cache.HasExited, "Cache exited");
                Assert.IsTrue(DateTime.Now < end, "Cache did not start serving in 30 s");
                try { using (new TcpClient("127.0.0.1", port)) break; } catch (SocketException) { }
            }

            s_accessor = new TestDataAccessorCOMobject();
            Assert.AreEqual(string.Empty, s_accessor.Connect("-i " + s_instance + " -ssid \"t\""));
            var test = new Test("T1");
            test.Sections.Add(new Section("Trans"));
            var fuel = new Channel("tFuel", "C", DataType.Double, "fuel temperature");
            var pressure = new Channel("pFuel", "", DataType.Double, "fuel pressure");
            test.Sections[0].Channels.Add(fuel);
            test.Sections[0].Channels.Add(pressure);
            fuel.Vector = new Vector<double>(new[] { -20.0, 10, -5, 30 });
            pressure.Vector = new Vector<double>(new[] { 0.5, 1.5, 3, 1 });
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

        private static double[] Values(string channel, string unit)
        {
            var read = (Channel)DataModelBase.GetInstanceByUri("/[Test]T1/[Section]Results/[Channel]" + channel, s_accessor);
            Assert.IsNotNull(read, channel);
            Assert.AreEqual(string.Empty, read.VectorRead(0, unit, DataType.Double, out VectorBase vector, out bool more));
            return ((TypedVectorBase<double>)vector).ToArray();
        }

        [TestMethod]
        public void CompiledCalcSet_ComputesItsChannels_InTheCalculator()
        {
            Assert.AreEqual(0, CalculatorTests.Calculator(out string text, "-i", s_instance, "-ssid", "s1", "-cs", "CalcRun", "-tdb", "Cache", "-udb", "none", "-l", "2", "-n", "T1"), text);
            CollectionAssert.AreEqual(new[] { 20.0, 10, 5, 30 }, Values("tFuelAbs", "C"));       // native ABS
            CollectionAssert.AreEqual(new[] { 20.0, 11.5, 8, 30 }, Values("Sum", ""));          // pFuel(i) > 1, ELSE
            CollectionAssert.AreEqual(new[] { 0.5, 1.5, 2, 1 }, Values("Capped", ""));          // pFuel(i) > 2, DEFAULT
            CollectionAssert.AreEqual(new[] { 50.0 }, Values("Exceed", ""));                    // custom FilterFaceVel
        }
    }
}
