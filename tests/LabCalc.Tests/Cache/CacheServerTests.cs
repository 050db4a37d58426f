namespace LabCalc.Tests.Cache
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Threading;
    using BRARANIX.LabCalc.Environment;
    using BRARANIX.LabCalc.Environment.Localizaton;
    using BRARANIX.LabCalc.Environment.Settings;
    using BRARANIX.LabCalc.Environment.Utilities;
    using BRARANIX.LabCalc.TestData.Cache;
    using BRARANIX.LabCalc.TestData.DataModel;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>016: the deployed Cache exe on a free loopback port with a temporary instance, used through the 008 data model.</summary>
    [TestClass]
    public class CacheServerTests
    {
        private static string s_deploy, s_instance, s_temp;
        private static int s_port;

        [ClassInitialize]
        public static void Init(TestContext context)
        {
            // Deployment takes the root two folders above the working directory for a hosted entry assembly.
            System.Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            s_deploy = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", ".."));
            Deployment.EntryAssemblyName = "BRARANIX.LabCalc.Calculator";
            AppDomain.CurrentDomain.AssemblyResolve += new AssemblyResolver(Path.Combine("..", "..")).OnAssemblyResolve;
            s_instance = "CacheTests" + Process.GetCurrentProcess().Id;
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            s_port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string shared = Path.Combine(s_deploy, "Data", s_instance, "Configuration", "Shared");
            Directory.CreateDirectory(shared);
            // The Cache's one-at-a-time lock lives in the temp folder: a folder of its own keeps other Caches on this machine out.
            s_temp = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), s_instance)).FullName;
            File.WriteAllText(Path.Combine(shared, "BRARANIX.LabCalc.EnvironmentConfig.ini"),
                "[UnitProvider]\nAssembly=BRARANIX.LabCalc.TestData.Transformation.UnitProviderTest.dll\n" +
                "Type=BRARANIX.LabCalc.TestData.Transformation.UnitProviderTest.UnitProvider\n[Cache]\nPort=" + s_port + "\n");
            Core.Instance = Core.StandAloneInitialize(new ApplicationSettings(new[] { "-i", s_instance, "-l", "0" }, true));
        }

        [ClassCleanup]
        public static void Cleanup()
        {
            Directory.Delete(Path.Combine(s_deploy, "Data", s_instance), true);
            if (Directory.Exists(Path.Combine(s_deploy, "Data", s_instance + "NoUdb"))) Directory.Delete(Path.Combine(s_deploy, "Data", s_instance + "NoUdb"), true);
            Directory.Delete(s_temp, true);
            Core.Instance = null;
        }

        [TestMethod]
        public void TestWrittenByOneClient_IsReadBackByAnother()
        {
            using (CacheProcess.Start("-p 0"))
            {
                ITestDataAccessor writer = Connected();
                WriteTest(writer, "Written");

                ITestDataAccessor reader = Connected(); // an accessor of its own, while the writer is still connected
                var test = (Test)DataModelBase.GetInstanceByUri("/[Test]Written", reader);
                Assert.AreEqual("Written", test.Name);
                Assert.AreEqual("S", test.GetListChildren(".*", Entity.Section).Single().Name);
                AssertMassChannel(reader, "Written");
                reader.Disconnect();
                writer.Disconnect();
            }
        }

        [TestMethod]
        public void PersistentTest_IsReadByANewCache_AndCleanUpRemovesIt()
        {
            string folder = Path.Combine(s_deploy, "Data", s_instance, "CalculationResults", "Kept");
            using (CacheProcess.Start("-p 1"))
            {
                ITestDataAccessor writer = Connected();
                WriteTest(writer, "Kept");
                writer.Disconnect();
            }
            Assert.IsTrue(File.Exists(Path.Combine(folder, "TestData", "Structure.dat")));

            using (CacheProcess.Start("-p 1"))
            {
                ITestDataAccessor reader = Connected();
                AssertMassChannel(reader, "Kept");
                reader.Disconnect();
            }

            Assert.AreEqual(0, CacheProcess.Run("-cleanUpTest -n Kept -ssid t -tdb Cache -l 0"));
            Assert.IsFalse(Directory.Exists(folder));
            Assert.AreEqual((int)ConsoleExitCode.Warning_NotFoundTest, CacheProcess.Run("-cleanUpTest -n Kept -ssid t -tdb Cache -l 0"));
        }

        /// <summary>Moving a bound channel's window reads the values from the new offset on.</summary>
        [TestMethod]
        public void MovedWindow_IsReadFromItsOffset()
        {
            using (CacheProcess.Start("-p 0"))
            {
                ITestDataAccessor accessor = Connected();
                WriteTest(accessor, "Window");
                var channel = (Channel)DataModelBase.GetInstanceByUri("/[Test]Window/[Section]S/[Channel]m", accessor);
                channel.CurrentOffset = 1;
                CollectionAssert.AreEqual(new[] { 2.5 }, ((TypedVectorBase<double>)channel.Vector).ToArray());
                Assert.AreEqual(1L, channel.CurrentOffset);
                accessor.Disconnect();
            }
        }

        /// <summary>A bound channel's indexer takes the element at its index, whichever window is loaded, and writes it back there.</summary>
        [TestMethod]
        public void Indexer_TakesTheIndexRelativeToTheWindow()
        {
            using (CacheProcess.Start("-p 0"))
            {
                ITestDataAccessor accessor = Connected();
                WriteTest(accessor, "Indexed");
                var channel = (Channel)DataModelBase.GetInstanceByUri("/[Test]Indexed/[Section]S/[Channel]m", accessor);
                channel.CurrentOffset = 1;
                Assert.AreEqual(2.5, (double)channel[1]);
                channel[1] = 3.5;
                Assert.AreEqual(1.5, (double)channel[0]); // the window moves back to 0
                Assert.AreEqual(string.Empty, channel.VectorRead(0, "kg", DataType.Double, out VectorBase values, out bool more));
                CollectionAssert.AreEqual(new[] { 1.5, 3.5 }, ((TypedVectorBase<double>)values).ToArray());
                accessor.Disconnect();
            }
        }

        [TestMethod]
        public void SecondCache_Refuses()
        {
            using (CacheProcess.Start("-p 0"))
            {
                Assert.AreEqual((int)ConsoleExitCode.CacheInstanceAlreadyIsRunning & 0xFF, CacheProcess.Run("-ssid t2 -p 0 -tdb Cache -l 0"));
            }
        }

        [TestMethod]
        public void CacheErrorHoldingAFormatItem_IsReturnedAsItIs()
        {
            // An instance of its own with only the Cache's port in its settings: the Cache checks its units with the ITest
            // unit provider, given no -udb.
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(s_deploy, "Data", s_instance + "NoUdb", "Configuration", "Shared")).FullName,
                "BRARANIX.LabCalc.EnvironmentConfig.ini"), "[Cache]\nPort=" + s_port + "\n");
            using (CacheProcess.Start("-p 0"))
            {
                ITestDataAccessor accessor = new TestDataAccessorCOMobject();
                Assert.AreEqual(string.Empty, accessor.Connect("-i " + s_instance + "NoUdb -ssid \"t\""));
                var test = new Test("NoUdb");
                test.Sections.Add(new Section("S"));
                Assert.AreEqual(string.Empty, test.Attach("", accessor));
                string error = new Channel("m", "kg", DataType.Double, "mass").Attach(test.Sections[0].Uri, accessor);
                StringAssert.Contains(error, Strings.UdbParameterWasNotSpecified); // the text holds "{0}"
                accessor.Disconnect();
            }
        }

        [TestMethod]
        public void SectionMove_ThatFailsOnAChannel_KeepsTheSourceSection()
        {
            using (CacheProcess.Start("-p 0"))
            {
                ITestDataAccessor accessor = Connected();
                var from = new Test("MoveFrom");
                from.Sections.Add(new Section("S"));
                from.Sections[0].Channels.Add(new Channel("m", "kg", DataType.Double, "mass"));
                from.Sections[0].Channels.Add(new Channel("n", "kg", DataType.Double, "mass"));
                Assert.AreEqual(string.Empty, from.Attach("", accessor));
                var to = new Test("MoveTo");
                to.Sections.Add(new Section("S"));
                to.Sections[0].Channels.Add(new Channel("n", "kg", DataType.Double, "mass"));
                Assert.AreEqual(string.Empty, to.Attach("", accessor));
                accessor.SetFathers(new[] { "/[Test]MoveFrom/[Section]S" }, "/[Test]MoveTo", out int[] failed, out _);
                CollectionAssert.AreEqual(new[] { 0 }, failed); // MoveTo's S already has a channel n
                accessor.ListChildren("/[Test]MoveFrom/[Section]S", string.Empty, Entity.Channel, out string[] left);
                CollectionAssert.AreEqual(new[] { "/[Test]MoveFrom/[Section]S/[Channel]n" }, left); // n was not moved and stays
                accessor.Disconnect();
            }
        }

        [TestMethod]
        public void CorruptStructureFile_IsNotOverwritten()
        {
            string structure = Path.Combine(s_deploy, "Data", s_instance, "CalculationResults", "Corrupt", "TestData", "Structure.dat");
            using (CacheProcess.Start("-p 1"))
            {
                ITestDataAccessor writer = Connected();
                WriteTest(writer, "Corrupt");
                writer.Disconnect();
            }
            File.WriteAllText(structure, "not a structure");
            using (CacheProcess.Start("-p 1"))
            {
                ITestDataAccessor writer = Connected();
                var test = new Test("Corrupt");
                test.Sections.Add(new Section("Other"));
                try { test.Attach("", writer); } catch (LabCalcException) { } // refused: the stored test cannot be read
                writer.Disconnect();
            }
            Assert.AreEqual("not a structure", File.ReadAllText(structure));
        }

        [TestMethod]
        public void StoredFileBinder_TakesOnlyTheCacheOwnTypes()
        {
            var binder = (SerializationBinder)Activator.CreateInstance(Assembly.LoadFrom(Path.Combine(s_deploy, "Binary", "Cache", "BRARANIX.LabCalc.Cache.exe"))
                .GetType("BRARANIX.LabCalc.TestData.Cache.TestValue+LoadingBinder"));
            Assert.AreEqual("TestValue", binder.BindToType("BRARANIX.LabCalc.Cache", "BRARANIX.LabCalc.TestData.Cache.TestValue").Name);
            Assert.ThrowsException<SerializationException>(() => binder.BindToType(typeof(Version).Assembly.FullName, typeof(Version).FullName));
        }

        private static ITestDataAccessor Connected()
        {
            ITestDataAccessor accessor = new TestDataAccessorCOMobject();
            Assert.AreEqual(string.Empty, accessor.Connect("-i " + s_instance + " -ssid \"t\""));
            return accessor;
        }

        private static void WriteTest(ITestDataAccessor accessor, string name)
        {
            var test = new Test(name);
            test.Sections.Add(new Section("S"));
            var channel = new Channel("m", "kg", DataType.Double, "mass");
            test.Sections[0].Channels.Add(channel);
            channel.Vector = new Vector<double>(new[] { 1.5, 2.5 });
            Assert.AreEqual(string.Empty, test.Attach("", accessor));
        }

        /// <summary>The channel keeps its unit and values; read in grams, the cache's values are converted.</summary>
        private static void AssertMassChannel(ITestDataAccessor accessor, string test)
        {
            var channel = (Channel)DataModelBase.GetInstanceByUri("/[Test]" + test + "/[Section]S/[Channel]m", accessor);
            Assert.AreEqual("kg", channel.Unit);
            Assert.AreEqual(2, channel.Size);
            VectorBase grams;
            bool more;
            Assert.AreEqual(string.Empty, channel.VectorRead(0, "g", DataType.Double, out grams, out more));
            CollectionAssert.AreEqual(new[] { 1500.0, 2500.0 }, ((TypedVectorBase<double>)grams).ToArray());
        }

        /// <summary>The deployed Cache exe run by mono for the test instance.</summary>
        private sealed class CacheProcess : IDisposable
        {
            private readonly Process _process;

            private CacheProcess(string args)
            {
                _process = Process.Start(new ProcessStartInfo("mono",
                    "\"" + Path.Combine(s_deploy, "Binary", "Cache", "BRARANIX.LabCalc.Cache.exe") + "\" -i " + s_instance + " " + args)
                { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, EnvironmentVariables = { { "TMPDIR", s_temp } } });
                _process.OutputDataReceived += (s, e) => { };
                _process.ErrorDataReceived += (s, e) => { };
                _process.BeginOutputReadLine();
                _process.BeginErrorReadLine();
            }

            /// <summary>Starts the server and waits (at most 30 s) until it accepts connections.</summary>
            public static CacheProcess Start(string args)
            {
                var cache = new CacheProcess("-ssid t -tdb Cache -l 0 " + args);
                for (DateTime end = DateTime.Now.AddSeconds(30); ; Thread.Sleep(200))
                {
                    Assert.IsFalse(cache._process.HasExited, "Cache exited with " + (cache._process.HasExited ? cache._process.ExitCode : 0));
                    Assert.IsTrue(DateTime.Now < end, "Cache did not start serving in 30 s");
                    try
                    {
                        using (new TcpClient("127.0.0.1", s_port))
                        {
                            return cache;
                        }
                    }
                    catch (SocketException)
                    {
                    }
                }
            }

            /// <summary>Runs a command to its end (at most 60 s) and returns the exit code.</summary>
            public static int Run(string args)
            {
                using (var cache = new CacheProcess(args))
                {
                    Assert.IsTrue(cache._process.WaitForExit(60000), "Cache did not finish in 60 s");
                    cache._process.WaitForExit();
                    return cache._process.ExitCode;
                }
            }

            public void Dispose()
            {
                if (!_process.HasExited)
                {
                    _process.Kill();
                }
                _process.WaitForExit(10000);
                _process.Dispose();
            }
        }
    }
}
