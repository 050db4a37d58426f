/*
 * Exercises the in-memory data model, in which a Test holds named Sections and each Section holds
 * named Channels with typed vectors. Init runs before every test: it copies the "_Instance_"
 * configuration into an IntegrationTest folder, launches the cache executable under an
 * administrator account, pauses so the cache can start, and then registers a debug trace logger.
 * The tests build models by adding entities, read them back by index, by name or through IndexOf,
 * and change them through the channel indexer, Remove and VectorAppend. The two append tests stop
 * the cache with Tools_IT.KillCache before asserting.
 */
namespace BRARANIX.LabCalc.TestData.DataModel
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Security;
    using System.Threading;
    using BRARANIX.LabCalc.Environment;
    using BRARANIX.LabCalc.Environment.Logging;
    using BRARANIX.LabCalc.Environment.Utilities;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>Test fixture for fine grained API versus data model of LabCalc application. Low abstraction level domain model.</summary>
    [TestClass]
    public class FineGrainAPI
    {
        /// <summary>Initialize process</summary>
        [TestInitialize]
        public void Init()
        {
            // copy instance configuration to the integration test folder and start the cache
            try
            {
                // The two parent steps are resolved to an absolute path, e.g. a current directory
                // C:\w\a\b gives C:\w\; the trailing backslash lets the next lines append folder
                // names directly.
                string pathApp = Path.GetFullPath($@"{System.Environment.CurrentDirectory}\..\..\");
                string path = $@"{pathApp}Data\";
                string pathCache = $@"{pathApp}Binary\Cache\BRARANIX.LabCalc.Cache.exe";
                SecureString ss = new SecureString();
                // SecureString offers no constructor from a managed string, so the characters are
                // appended one at a time.
                foreach (char c in "<ADMIN_PASSWORD>".ToCharArray())
                {
                    ss.AppendChar(c);
                }

                Tools_IT.DirectoryCopy(path + @"_Instance_\Configuration", path + @"IntegrationTest\Configuration", true);
                // UseShellExecute must be false for ProcessStartInfo to accept UserName and
                // Password.
                var process = new Process
                {
                    StartInfo = new ProcessStartInfo
                    {
                        UseShellExecute = false,
                        FileName = Path.GetFullPath(pathCache),
                        Arguments = "-r",
                        Verb = "runas",
                        UserName = "Administrator",
                        Password = ss
                    }
                };
                process.Start();
                // The five-second wait gives the cache process time to start before the test body
                // runs.
                Thread.Sleep(5000);
            }
            catch (Exception)
            {
            }

            // This runs after the try block, so the logger is registered even when copying or
            // launching throws and the exception is swallowed.
            StubCoreInitializer.SetLogger(new TraceLogger(LogLevel.Debug, "SSID", "FineGrainAPI", "Connection"));
        }

        /// <summary>Create test, section, channels and values for in memory storage and check it after.</summary>
        [TestMethod]
        public void TestDataModel_CreateAllEntityAndChangeVectorDataInMemory()
        {
            // arrange
            Test t = new Test("MyTest");
            Section s = new Section("mySection");
            // The section is added first so the channel can be reached both as Sections[0] and by
            // the name "mySection", which refer to the same section.
            t.Sections.Add(s);
            Channel ch = new Channel("myChannel", "g", DataType.Double, "my channel");
            t.Sections[0].Channels.Add(ch);
            var testVector = new Vector<double>(new[] { 10.1d, 11, 20 });
            // Index 2 of this vector holds 20, which the act step relies on.
            ch.Vector = testVector;
            var ch2 = new Channel("myChannel2", "kg", DataType.Double, "my channel 2");
            t.Sections["mySection"].Channels.Add(ch2);

            // act
            if (Convert.ToInt32((int)t.Sections["mySection"].Channels["myChannel"][2]) == 20)
            {
                // The check on index 2 succeeds because it holds 20, so element 0 is overwritten
                // here, changing 10.1 to 10.
                t.Sections["mySection"].Channels["myChannel"][0] = (IndexChannelValue)10;
            }

            // assert
            IndexChannelValue er = t.Sections["mySection"].Channels["myChannel"][0];
            Assert.AreEqual(10, (int)er);
        }

        /// <summary>Create test with two section and two channels. Remove some entities from model.</summary>
        [TestMethod]
        public void TestDataModel_CreateAndPartDeleteEntityInMemory()
        {
            // arrange
            Test t = new Test("MyTest");
            Section s1 = new Section("mySection");
            Section s2 = new Section("mySection2");
            // Both sections are in the test before any removal, giving a count of 2 that Remove
            // must reduce.
            t.Sections.Add(s1);
            t.Sections.Add(s2);
            Channel ch = new Channel("myChannel", "g", DataType.Double, "my channel");
            t.Sections[0].Channels.Add(ch);
            Channel ch2 = new Channel("myChannel2", "kg", DataType.Double, "my channel 2");
            t.Sections["mySection"].Channels.Add(ch2);

            // act
            s2.Remove();
            // Each entity removes itself from its parent collection, leaving one section and one
            // channel, as the asserts check.
            ch2.Remove();

            // assert
            Assert.AreEqual(1, t.Sections.Count);
            Assert.AreEqual(1, t.Sections["mySection"].Channels.Count);
        }

        /// <summary>Create test with section and two channels and append vector data to channel with VectorAppend() and after changing vector for the second channel.</summary>
        [TestMethod]
        public void TestDataModel_AppendVectorDataToChannelInMemory()
        {
            // arrange
            Test t = new Test("MyTest");
            Section s = new Section("mySection");
            t.Sections.Add(s);
            Channel ch = new Channel("myChannel", "g", DataType.Double, "my channel");
            t.Sections[0].Channels.Add(ch);
            var testVector = new Vector<double>(new[] { 10.1d, 11, 20 });
            ch.Vector = testVector;

            // act
            var vector2 = new Vector<double>(new[] { 199.1d, 199.0, 200.0 });
            // The returned string is used only in the assert message, so a failing size check
            // reports what VectorAppend said.
            string res = t.Sections["mySection"].Channels["myChannel"].VectorAppend(vector2, string.Empty);
            long res1 = ch.Size;
            // The cache is stopped before the assert so it does not keep running if the assert
            // fails.
            Tools_IT.KillCache();

            // assert
            Assert.AreEqual(6, res1, $"VectorAppend() says = {res}");
        }

        /// <summary>Create test with section and four channels and check IndexOf() method.</summary>
        [TestMethod]
        public void TestDataModel_CheckIndexOfMethod()
        {
            // arrange
            Test t = new Test("MyTest");
            Section s = new Section("mySection");
            t.Sections.Add(s);
            Channel ch = new Channel("myChannel", "g", DataType.Double, "my channel");
            t.Sections[0].Channels.Add(ch);
            var testVector = new Vector<double>(new[] { 10.1d, 10.2, 10.3 });
            ch.Vector = testVector;
            var ch2 = new Channel("myChannel2", "kg", DataType.Double, "my channel 2");
            t.Sections["mySection"].Channels.Add(ch2);
            var testVector2 = new Vector<double>(new[] { 20.1d, 20.2, 20.3 });
            // Channels are added in the order myChannel, myChannel2, myChannel3, so the second one
            // sits at index 1.
            t.Sections["mySection"].Channels["myChannel2"].Vector = testVector2;
            var ch3 = new Channel("myChannel3", "kg", DataType.Double, "my channel 3");
            t.Sections["mySection"].Channels.Add(ch3);
            var testVector3 = new Vector<double>(new[] { 30.1d, 30.2, 30.3 });
            t.Sections["mySection"].Channels["myChannel3"].Vector = testVector3;

            // act
            int index = t.Sections["mySection"].Channels.IndexOf("myChannel2");
            // The index from IndexOf is fed back into the integer indexer, so the test also checks
            // that both lookups agree.
            Channel found = t.Sections["mySection"].Channels[index];

            // assert
            Assert.AreEqual("myChannel2", found.Name);
            Assert.AreEqual(1, index);
        }

        /// <summary>Create test with section, three channels and check data; after append vector to channel.</summary>
        [TestMethod]
        public void TestDataModel_CheckVectorAppendMethodWithoutConnectAtAllToCacheDB()
        {
            // arrange
            Test t = new Test("MyTest");
            // A chunk size of 3 is smaller than both the 4-element initial vector and the
            // 4-element append.
            t.MaximumChunkSize = 3;
            Section s = new Section("mySection");
            t.Sections.Add(s);
            Channel ch = new Channel("myChannel", "g", DataType.Double, "my channel");
            t.Sections[0].Channels.Add(ch);
            var testVector = new Vector<double>(new[] { 10.1d, 10.2, 10.3, 10.4 });
            ch.Vector = testVector;

            // act
            ch.VectorAppend(new Vector<double>(new[] { 10.5d, 10.6, 10.7, 10.8 }), string.Empty);
            int size = t.Sections["mySection"].Channels["myChannel"].Vector.Size;
            // Vector.Size and Size are read separately; both must report 4 + 4 = 8 after the
            // append.
            int sizeDB = t.Sections["mySection"].Channels["myChannel"].Size;
            // As in the other append test, the cache is stopped before asserting.
            Tools_IT.KillCache();

            // assert
            Assert.AreEqual(8, size);
            Assert.AreEqual(8, sizeDB);
        }
    }
}
