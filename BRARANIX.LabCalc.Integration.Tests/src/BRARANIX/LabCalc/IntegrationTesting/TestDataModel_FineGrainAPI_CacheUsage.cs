/*
 * Integration tests that build a Test, Section and Channel model in memory, bind it to a data
 * store through one shared ITestDataAccessor with Attach, and read it back by Uri. They check that
 * index writes, vector appends, detach and reattach, the chunk size limit and recalculated
 * channels reach the store. Each store test first copies the _Instance_ configuration into the
 * instance folder named by the -i argument, then brackets its work with Connect and Disconnect,
 * often reconnecting to reload. Most tests call Remove on what they stored, but Step2 reads the
 * data Step1 leaves behind, so those two expect to run in that order against the same instance.
 * The last test needs no store and checks VectorRead type conversion in memory.
 */
namespace BRARANIX.LabCalc.IntegrationTesting
{
    using System;
    using System.Collections.Generic;
    using BRARANIX.LabCalc.Environment;
    using BRARANIX.LabCalc.Environment.Logging;
    using BRARANIX.LabCalc.Environment.Utilities;
    using BRARANIX.LabCalc.TestData.Cache;
    using BRARANIX.LabCalc.TestData.DataModel;
    using BRARANIX.LabCalc.TestData.Transformation;
    using BRARANIX.LabCalc.TestData.Transformation.UnitProvider;
    using Microsoft.VisualStudio.TestTools.UnitTesting;


    /// <summary>
    /// Summary description for TestDataModel_FineGrainAPI_CacheUsage
    /// <see cref="https://www.guru99.com/using-attributes-unit-test.html"/> 
    /// <see cref="https://social.msdn.microsoft.com/Forums/vstudio/en-US/05cf53d1-23b6-40c7-8e30-e1788e4eaf6c/why-unit-testing-automation-ordered-test-case-execution-order-can-be-significant?forum=vstest"/> 
    /// <see cref="https://visualstudiomagazine.com/articles/2014/02/01/ordering-unit-tests.aspx"/> 
    /// </summary> 
    [TestClass]
    public class TestDataModel_FineGrainAPI_CacheUsage
    {
        /// <summary><see cref="https://stackoverflow.com/questions/28979435/run-order-of-unit-tests-in-test-class"/></summary>
        [TestInitialize]
        public void Init()
        {
            // MSTest runs this before every test method, so these static setters install a
            // debug-level trace logger, a stub unit provider and a calculation tracker client anew
            // for each test.
            BRARANIX.LabCalc.Environment.StubCoreInitializer.SetLogger(new TraceLogger(LogLevel.Debug, "SSID", "FineGrainAPI", "Connection"));
            StubCoreInitializer.SetUnitProvider(new TestData.Transformation.UnitProvider.StubUnitProvider(""));
            StubCoreInitializer.SetCalculationTrackerProvider(
                new Calculation.Tracker.TCPClient.CalculationTrackerClient(
                    BRARANIX.LabCalc.Calculation.Tracker.ApplicationType.Undefined, "", "", "", "", "", "", "", LogLevel.Debug));
        }

        /// <summary>
        /// Static, so every test in the class shares it: it is created on the first use of
        /// TestDataAccessor and kept for the rest of the run, and each test connects and
        /// disconnects this same instance.
        /// </summary>
        private static ITestDataAccessor _testDataAccessor = null;
        public static ITestDataAccessor TestDataAccessor
        {
            get
            {
                if (_testDataAccessor == null)
                {
                    // The as cast yields null rather than throwing when the created object does
                    // not implement ITestDataAccessor; the check below turns that case into a
                    // TypeInitializationException at first use.
                    _testDataAccessor = new TestDataAccessorCOMobject() as ITestDataAccessor;
                    if (_testDataAccessor == null)
                    {
                        throw new TypeInitializationException(typeof(ITestDataAccessor).ToString(), null);
                    }
                }

                return _testDataAccessor;
            }
        }
            
        [TestMethod]
        [Priority(1)]
        public void TestDataModel_UpdateValueByIndexToCacheDb()
        {
            // Overwrites the instance's Configuration folder with the copy under _Instance_, so
            // the instance chosen by -i IntegrationTest_FineGrainApiTesting starts from the same
            // configuration on each run.
            BRARANIX.LabCalc.Environment.Utilities.Tools_IT.DirectoryCopy(Constants_IT.dataPath + "_Instance_\\Configuration", Constants_IT.dataPath + "IntegrationTest_FineGrainApiTesting\\Configuration", true);
            {
                var test = new Test("MyTest");
                var section = new Section("mySection");
                // Connect comes before Attach so the model built so far is bound to a live
                // accessor; the index write below is then made on an attached channel.
                TestDataAccessor.Connect("-i IntegrationTest_FineGrainApiTesting -ssid \"SSID-FineGrainApi\" ");
                test.Attach("", TestDataAccessor);
                test.Sections.Add(section);
                var channel1 = new TestData.DataModel.Channel("myChannel", "g", DataType.Double, "my channel");
                test.Sections[0].Channels.Add(channel1);
                channel1.Vector = new Vector<double>(new double[] { 10.1, 11, 20 });


                /// If you see the log in UnitTesting -->TestResults, then BRARANIX_LabCalc_IntegrationTesting_dll.e47e397a_b519_469d_ae2c_19c3228ef238\Out\Custom\..\log\SSID-FineGrainApi_TestDataAccessor_trace.log. 
                /// you will notice that the "ChannelValue_Set myChannel[1]" is called only once.
                test.Sections["mySection"].Channels["myChannel"][1] = 15;
                TestDataAccessor.Disconnect();

                // Load from server to verify the change.
                TestDataAccessor.Connect("-i IntegrationTest_FineGrainApiTesting -ssid \"SSID-FineGrainApi\" ");
                // The test is looked up by the Uri of the local object in a fresh session, so the
                // assertions expect element 0 still 10.1, element 1 the written 15, and element 2
                // still 20.
                Test LoadFromServer = (Test)DataModelBase.GetInstanceByUri(test.Uri, TestDataAccessor); 
                double valueGetFromServer_0 = (double)LoadFromServer.Sections["mySection"].Channels["myChannel"][0];
                int valueGetFromServer_1 = (int)LoadFromServer.Sections["mySection"].Channels["myChannel"][1];
                int valueGetFromServer_2 = (int)LoadFromServer.Sections["mySection"].Channels["myChannel"][2];
                Assert.AreEqual(10.1, valueGetFromServer_0);
                Assert.AreEqual(15, valueGetFromServer_1);
                Assert.AreEqual(20, valueGetFromServer_2);
                // Remove is called while the accessor is still connected, before the closing
                // Disconnect.
                test.Remove();
                TestDataAccessor.Disconnect();
            }
        }

        [TestMethod]
        [Priority(1)]
        public void TestDataModel_CreateAllEntityAndChangeVectorDataByIndexInCache()
        {
            BRARANIX.LabCalc.Environment.Utilities.Tools_IT.DirectoryCopy(Constants_IT.dataPath + "_Instance_\\Configuration", Constants_IT.dataPath + "IntegrationTest_FineGrainApiTesting\\Configuration", true);
            {
                // Unlike the first test, the whole model, including the index write, is built
                // before any Connect or Attach, so Attach has to upload values that were already
                // changed.
                var test = new Test("MyTest");
                var section = new Section("mySection");
                test.Sections.Add(section);
                var channel1 = new TestData.DataModel.Channel("myChannel", "g", DataType.Double, "my channel");
                test.Sections[0].Channels.Add(channel1);
                channel1.Vector = new Vector<double>(new double[] { 10.1, 11, 20 });
                // myChannel2 is added without a vector, so only myChannel carries data.
                test.Sections["mySection"].Channels.Add(
                    new TestData.DataModel.Channel("myChannel2", "kg", DataType.Double, "my channel 2"));
                
                /// If you see the log in UnitTesting -->TestResults, then BRARANIX_LabCalc_IntegrationTesting_dll.e47e397a_b519_469d_ae2c_19c3228ef238\Out\Custom\..\log\SSID-FineGrainApi_TestDataAccessor_trace.log. 
                /// you will notice that the "ChannelValue_Set myChannel[0]" is called only once.
                if (Convert.ToInt32((int)test.Sections["mySection"].Channels["myChannel"][2]) == 20)
                {                    
                    // Element 2 of {10.1, 11, 20} is 20, so with the data set above this branch
                    // runs and element 0 changes from 10.1 to 10 before Attach.
                    test.Sections["mySection"].Channels["myChannel"][0] = 10;
                }

                // One Attach after all edits uploads both channels, with element 0 of myChannel
                // already at 10.
                TestDataAccessor.Connect("-i IntegrationTest_FineGrainApiTesting -ssid \"SSID-FineGrainApi\" ");
                test.Attach("", TestDataAccessor);
                TestDataAccessor.Disconnect();

                TestDataAccessor.Connect("-i IntegrationTest_FineGrainApiTesting -ssid \"SSID-FineGrainApi\" ");
                // Reads myChannel back on its own by channel1's Uri and takes element 0, expected
                // to be the 10 written before Attach.
                int valueGetFromServer = (int)(DataModelBase.GetInstanceByUri(channel1.Uri, TestDataAccessor) as TestData.DataModel.Channel)[0];
                test.Remove();
                TestDataAccessor.Disconnect();
                // The assertion follows Remove and Disconnect, so the stored test is removed and
                // the session closed even when the value differs.
                Assert.AreEqual(10, valueGetFromServer);

                // Forces a collection and waits for pending finalizers, so objects from this test
                // are finalized now rather than while a later test uses the shared accessor; the
                // other tests end the same way.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        [TestMethod]
        [Priority(1)]
        public void TestDataModel_AppendVectorDataToChannelInCache()
        {
            BRARANIX.LabCalc.Environment.Utilities.Tools_IT.DirectoryCopy(Constants_IT.dataPath + "_Instance_\\Configuration", Constants_IT.dataPath + "IntegrationTest_FineGrainApiTesting\\Configuration", true);
            {
                var test = new Test("MyTest");
                var section = new Section("mySection");
                test.Sections.Add(section);
                var channel1 = new TestData.DataModel.Channel("myChannel", "g", DataType.Double, "my channel");
                test.Sections[0].Channels.Add(channel1);
                channel1.Vector = new Vector<double>(new double[] { 10.1, 11, 20 });

                TestDataAccessor.Connect("-i IntegrationTest_FineGrainApiTesting -ssid \"SSID-FineGrainApi\" ");
                // Deletes any myChannel already stored under this path, so the size checked below
                // counts only this run's data; both out results are discarded.
                TestDataAccessor.Delete(new[] { "/[Test]MyTest/[Section]mySection/[Channel]myChannel" }, out _, out _);
                 
                // Attach uploads the three initial values; the append that follows is made on the
                // attached channel.
                test.Attach("", TestDataAccessor);
                Vector<double> appendedData = new Vector<double>(new double[] { 199.1, 199, 200 });
                /// If you see the log in UnitTesting -->TestResults, then BRARANIX_LabCalc_IntegrationTesting_dll.e47e397a_b519_469d_ae2c_19c3228ef238\Out\Custom\..\log\SSID-FineGrainApi_TestDataAccessor_trace.log. 
                /// you will notice that the "ChannelValue_VectorAppend myChannel" is called only once.
                test.Sections["mySection"].Channels["myChannel"].VectorAppend(appendedData, "g");
                // Reloads the channel by Uri and reads its Size: 3 initial values plus 3 appended
                // gives the 6 asserted below.
                TestData.DataModel.Channel checkChanged = (TestData.DataModel.Channel)DataModelBase.GetInstanceByUri(channel1.Uri, TestDataAccessor);
                string channelName = checkChanged.Name;
                DataType channelType = checkChanged.DataType;
                long numberOfItems = checkChanged.Size;
                TestDataAccessor.Disconnect();

                Assert.AreEqual((long)6, numberOfItems);

                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        [TestMethod]
        [Priority(1)]
        public void TestDataModel_AppendVectorDataToChannelInCacheBeforeAttach()
        {            
            BRARANIX.LabCalc.Environment.Utilities.Tools_IT.DirectoryCopy(Constants_IT.dataPath + "_Instance_\\Configuration", Constants_IT.dataPath + "IntegrationTest_FineGrainApiTesting\\Configuration", true);
            {
                /// To clear before or after a unit test
                /// <see cref="https://social.msdn.microsoft.com/Forums/vstudio/en-US/0a0f535a-1427-4aff-89c9-bdee08014e8f/order-tests-in-c-unit-test?forum=vstest"/> 
                TestDataAccessor.Connect("-i IntegrationTest_FineGrainApiTesting -ssid \"SSID-FineGrainApi\" ");
                // The stored channel is deleted in its own Connect and Disconnect session before
                // the model is built, because here the model stays unattached until after the
                // append.
                TestDataAccessor.Delete(new[] { "/[Test]MyTest/[Section]mySection/[Channel]myChannel" }, out _, out _);
                TestDataAccessor.Disconnect();

                var test = new Test("MyTest");
                var section = new Section("mySection");
                test.Sections.Add(section);
                var channel1 = new TestData.DataModel.Channel("myChannel", "g", DataType.Double, "my channel");
                test.Sections[0].Channels.Add(channel1);
                channel1.Vector = new Vector<double>(new double[] { 10.1, 11, 20 });

            
                // The append happens before Connect and Attach and passes string.Empty as unit, so
                // the in-memory vector must already hold 3 + 3 = 6 values when Attach uploads it.
                Vector<double> appendedData = new Vector<double>(new double[] { 199.1, 199, 200 });
                /// If you see the log in UnitTesting -->TestResults, then BRARANIX_LabCalc_IntegrationTesting_dll.e47e397a_b519_469d_ae2c_19c3228ef238\Out\Custom\..\log\SSID-FineGrainApi_TestDataAccessor_trace.log. 
                /// you will notice that the "ChannelValue_VectorAppend myChannel" is called only once.
                test.Sections["mySection"].Channels["myChannel"].VectorAppend(appendedData, string.Empty);

                TestDataAccessor.Connect("-i IntegrationTest_FineGrainApiTesting -ssid \"SSID-FineGrainApi\" ");
                test.Attach("", TestDataAccessor);
                TestData.DataModel.Channel checkChanged = (TestData.DataModel.Channel)DataModelBase.GetInstanceByUri(channel1.Uri, TestDataAccessor);
                string channelName = checkChanged.Name;
                DataType channelType = checkChanged.DataType;
                long numberOfItems = checkChanged.Size;

                test.Remove();
                TestDataAccessor.Disconnect();

                Assert.AreEqual((long)6, numberOfItems);

                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }


        /// <summary>SMALL surface calculation</summary>
        [TestMethod]
        [Priority(1)]
        public void TestDataModel_Step1AddedSevenChannelsWithVectorToCache()
        {            
            // Uses the separate IntegrationTest_FineGrainApiTestingStress instance, which Step2
            // and the detach test also use.
            BRARANIX.LabCalc.Environment.Utilities.Tools_IT.DirectoryCopy(Constants_IT.dataPath + "_Instance_\\Configuration", Constants_IT.dataPath + "IntegrationTest_FineGrainApiTestingStress\\Configuration", true);
            {
                var test = new Test("MyTest");
                var section = new Section("mySection");
                test.Sections.Add(section);
                var channel1 = new TestData.DataModel.Channel("myChannel", "g", DataType.Double, "my channel");
                test.Sections[0].Channels.Add(channel1);
                channel1.Vector = new Vector<double>(new double[] { 10.1, 10.2, 10.3 });

                test.Sections["mySection"].Channels.Add(
                    new TestData.DataModel.Channel("myChannel2", "kg", DataType.Double, "my channel 2"));
                test.Sections["mySection"].Channels["myChannel2"].Vector = new Vector<double>(new double[] { 20.1, 20.2, 20.3 });

                test.Sections["mySection"].Channels.Add(
                    new TestData.DataModel.Channel("myChannel3", "kg", DataType.Double, "my channel 3"));
                test.Sections["mySection"].Channels["myChannel3"].Vector = new Vector<double>(new double[] { 30.1, 30.2, 30.3 });

                test.Sections["mySection"].Channels.Add(
                    new TestData.DataModel.Channel("myChannel4", "kg", DataType.Double, "my channel 4"));
                test.Sections["mySection"].Channels["myChannel4"].Vector = new Vector<double>(new double[] { 40.1, 40.2, 40.3 });

                test.Sections["mySection"].Channels.Add(
                    new TestData.DataModel.Channel("myChannel5", "kg", DataType.Double, "my channel 5"));
                test.Sections["mySection"].Channels["myChannel5"].Vector = new Vector<double>(new double[] { 50.1, 50.2, 50.3 });

                // myChannel6 holds strings and myChannel7 Int32 values, so the seven channels
                // cover Double, String and Int32 data, each with three values.
                test.Sections["mySection"].Channels.Add(
                    new TestData.DataModel.Channel("myChannel6", "-", DataType.String, "my channel 6"));
                test.Sections["mySection"].Channels["myChannel6"].Vector = new Vector<string>(new string[] { "value 61", "value 62", "value 63" });

                test.Sections["mySection"].Channels.Add(
                    new TestData.DataModel.Channel("myChannel7", "gr", DataType.Int32, "my channel 7"));
                test.Sections["mySection"].Channels["myChannel7"].Vector = new Vector<int>(new int[] { 71, 72, 73 });

                TestDataAccessor.Connect("-i IntegrationTest_FineGrainApiTestingStress -ssid \"SSID-FineGrainApiStress\" ");
                // Attach uploads all seven channels at once; no Remove follows, so the test stays
                // in the store for Step2.
                test.Attach("", TestDataAccessor);

                Test LoadFromServer = (Test)DataModelBase.GetInstanceByUri(test.Uri, TestDataAccessor);
                // Despite its name, sectionCount holds the number of channels in mySection,
                // expected to be 7.
                int sectionCount = LoadFromServer.Sections["mySection"].Channels.Count;
                TestDataAccessor.Disconnect();

                Assert.AreEqual(7, sectionCount);
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        /// <summary>SMALL surface calculation</summary>
        [TestMethod]
        [Priority(1)]
        public void TestDataModel_Step2GetBackSevenChannelFormCacheCache()
        {
            BRARANIX.LabCalc.Environment.Utilities.Tools_IT.DirectoryCopy(Constants_IT.dataPath + "_Instance_\\Configuration", Constants_IT.dataPath + "IntegrationTest_FineGrainApiTestingStress\\Configuration", true);
            {
                // This Test is never attached; only its Uri is used, to look up the test that
                // Step1 stored under the name MyTest.
                var test = new Test("MyTest");

                TestDataAccessor.Connect("-i IntegrationTest_FineGrainApiTestingStress -ssid \"SSID-FineGrainApiStress\" ");
                Test LoadFromServer = (Test)DataModelBase.GetInstanceByUri(test.Uri, TestDataAccessor);
                int sectionCount = LoadFromServer.Sections["mySection"].Channels.Count;
                test.Remove();
                TestDataAccessor.Disconnect();

                Assert.AreEqual(7, sectionCount);
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        [TestMethod]
        [Priority(1)]
        public void TestDataModel_DetachFromTestAndAttachToAnotherTest()
        {
            BRARANIX.LabCalc.Environment.Utilities.Tools_IT.DirectoryCopy(Constants_IT.dataPath + "_Instance_\\Configuration", Constants_IT.dataPath + "IntegrationTest_FineGrainApiTestingStress\\Configuration", true);
            {
                var Test1 = new Test("MyTest1");
                var section = new Section("mySection");
                Test1.Sections.Add(section);
                var channel1 = new TestData.DataModel.Channel("myChannel", "g", DataType.Double, "my channel");
                Test1.Sections[0].Channels.Add(channel1);
                channel1.Vector = new Vector<double>(new double[] { 10.1, 10.2, 10.3 });

                TestDataAccessor.Connect("-i IntegrationTest_FineGrainApiTestingStress -ssid \"SSID-FineGrainApiStress\" ");
                // Test1 and its channel are uploaded under MyTest1 before the section is moved.
                Test1.Attach("", TestDataAccessor);

                // The section is detached from Test1 before Test1 is removed; it is then added to
                // Test2 and attached again, and its channel is expected to still report 3 values.
                DataModelBase.Detach(section, true);
                Test1.Remove();

                var Test2 = new Test("MyTest2");
                Test2.Sections.Add(section);
                Test2.Attach("", TestDataAccessor);
                long numberOfItems = Test2.Sections["mySection"].Channels["myChannel"].Size;
                Test1.Remove();

                TestDataAccessor.Disconnect();

                Assert.AreEqual((long)3, numberOfItems);
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        [TestMethod]
        [Priority(1)]
        public void TestDataModel_CheckVectorAppendMethodWithLastStepToAttachTestToCacheDB()
        {
            BRARANIX.LabCalc.Environment.Utilities.Tools_IT.DirectoryCopy(Constants_IT.dataPath + "_Instance_\\Configuration", Constants_IT.dataPath + "IntegrationTest_FineGrainApiTestingAppend\\Configuration", true);
            {
                var test = new Test("MyTest");
                // MaximumChunkSize is set before any data exists; 8 equals the 4 initial plus 4
                // appended values below.
                test.MaximumChunkSize = 8;


                var section = new Section("mySection");
                test.Sections.Add(section);
                var channel1 = new TestData.DataModel.Channel("myChannel", "g", DataType.Double, "my channel");
                test.Sections[0].Channels.Add(channel1);
                channel1.Vector = new Vector<double>(new double[] { 10.1, 10.2, 10.3, 10.4 });
                channel1.VectorAppend(new Vector<double>(new double[] { 10.5, 10.6, 10.7, 10.8 }), string.Empty); //Or simply send null

                TestDataAccessor.Connect("-i IntegrationTest_FineGrainApiTestingAppend -ssid \"SSID-FineGrainApiTestingAppend\" ");
                // Attach uploads all 8 values; the checks below compare the in-memory vector size,
                // the channel Size and the reloaded vector size against 8.
                test.Attach("", TestDataAccessor);

                // Not effect already uploaded data.
                int channelVectorActualSize = ((Vector<double>)test.Sections["mySection"].Channels["myChannel"].Vector).Size; 
                int channelSize = (int)test.Sections["mySection"].Channels["myChannel"].Size;
                Vector<double> LoadFromServer = (Vector<double>)((Test)DataModelBase.GetInstanceByUri(test.Uri, TestDataAccessor)).Sections["mySection"].Channels["myChannel"].Vector;
                test.Remove();
                TestDataAccessor.Disconnect();

                // The chuck size is effecting. 
                Assert.AreEqual(test.MaximumChunkSize, channelVectorActualSize);
                Assert.AreEqual(8, channelSize);
                Assert.AreEqual(8, LoadFromServer.Size);

                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }
        
        [TestMethod]
        [Priority(1)]
        public void TestDataModel_CaseSmallCalculation()
        {
            BRARANIX.LabCalc.Environment.Utilities.Tools_IT.DirectoryCopy(Constants_IT.dataPath + "_Instance_\\Configuration", Constants_IT.dataPath + "IntegrationTest_FineGrainApiTestingAppend\\Configuration", true);
            {
                var test = new Test("MyTest");
                TestDataAccessor.Connect("-i IntegrationTest_FineGrainApiTestingAppend -ssid \"SSID-FineGrainApiTestingAppend\" ");
                // Attaching and then removing an empty MyTest, before any section exists, clears
                // that name in this instance so the steps below start from an empty test.
                test.Attach("", TestDataAccessor);
                test.Remove();
                // The chunk size of 15000 is set after that Remove and before the section is
                // added; RowCount below, 12061, is smaller than it.
                test.MaximumChunkSize = 15000;

                var section = new Section("mySection");
                test.Sections.Add(section);
                TestDataAccessor.Connect("-i IntegrationTest_FineGrainApiTestingAppend -ssid \"SSID-FineGrainApiTestingAppend\" ");
                test.Attach("", TestDataAccessor);

                var channel2 = new TestData.DataModel.Channel("Temp_Fuel_Max", "°C", DataType.Double, "my channel Temp_Fuel_Max");
                test.Sections[0].Channels.Add(channel2);
                // Temp_Fuel_Max gets VectorBase.Null as its vector; the next session removes this
                // channel and adds a recalculated one with the same name.
                channel2.Vector = VectorBase.Null;
                TestDataAccessor.Disconnect();

                TestDataAccessor.Connect("-i IntegrationTest_FineGrainApiTestingAppend -ssid \"SSID-FineGrainApiTestingAppend\" ");
                Test LoadFromCalculationServer = (Test)DataModelBase.GetInstanceByUri(test.Uri, TestDataAccessor);
                LoadFromCalculationServer.Sections["mySection"].Channels["Temp_Fuel_Max"].Remove();

                int RowCount = 12061;
                // DEFINE builds a new channel expected to hold RowCount values; its unit and name
                // are then set to those of the removed channel, so the reload below finds it as
                // Temp_Fuel_Max.
                TestData.DataModel.Channel RecalculatedValue = BRARANIX.LabCalc.Equation.Math.Native.Transformation.DEFINE(RowCount, 1);
                RecalculatedValue.Description = "Recorder descriptionTemp_Fuel_Max";
                RecalculatedValue.Unit = "°C";
                RecalculatedValue.Name = "Temp_Fuel_Max";
                // Added to the test loaded from the store rather than to the local test, so the
                // later reload can only see it if the store copy was updated.
                LoadFromCalculationServer.Sections[0].Channels.Add(RecalculatedValue);
                TestDataAccessor.Disconnect();

                // Load from server to verify the change.
                TestDataAccessor.Connect("-i IntegrationTest_FineGrainApiTestingAppend -ssid \"SSID-FineGrainApiTestingAppend\" ");
                // Reloads by Uri in a new session; the asserted size is the 12061 rows built by
                // DEFINE.
                Vector<double> CalculatedDataSetFromServer = (Vector<double>)((Test)DataModelBase.GetInstanceByUri(test.Uri, TestDataAccessor)).Sections["mySection"].Channels["Temp_Fuel_Max"].Vector;
                test.Remove();
                TestDataAccessor.Disconnect();

                // Assert
                Assert.AreEqual(RowCount, CalculatedDataSetFromServer.Size);

                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        [TestMethod]
        [Priority(1)]
        public void TestDataModel_VectorRead_as_Int()
        {
            // Runs only in memory: no configuration copy, Connect or Attach.
            var test = new Test("MyTest");
            var section = new Section("mySection");
            test.Sections.Add(section);
            var channel1 = new TestData.DataModel.Channel("myChannel", "kg", DataType.Double, "my channel");
            test.Sections[0].Channels.Add(channel1);
            channel1.Vector = new Vector<double>(new double[] { 10.1, 11, 20.99999, 20.45, 100, -2.2, -2.9 });

            VectorBase forWrite;
            bool errorOccur;

            // No error occurs if, 
            // existing unit is same as target unit (sourceunit == targetunit)
            // change type from greater data type to smaller one.
            // roudning value.
            string result = channel1.VectorRead(0, "kg", DataType.Int32, out forWrite, out errorOccur);
            // An empty result string means VectorRead reported no problem; converting to Int32
            // rounds to the nearest integer, so 10.1 gives 10, 20.99999 gives 21, 20.45 gives 20,
            // -2.2 gives -2 and -2.9 gives -3.
            Assert.AreEqual(string.Empty, result);
            // GetSubArrayAsObject(0, Size) returns the whole converted vector as an object, which
            // is cast to int[].
            int[] values = (int[])forWrite.GetSubArrayAsObject(0, forWrite.Size);
            int[] valuesToAssert = new[] { 10, 11, 21, 20, 100, -2, -3 };
            Assert.AreEqual(values.Length, 7);
            Assert.AreEqual(values[0], 10);
            CollectionAssert.AreEqual(valuesToAssert, values, "int[] does not equals.");
            // Compares the same expected values once more in Vector<int> form through
            // VectorMath.Equals.
            Assert.IsTrue(VectorMath.Equals(new Vector<int>(valuesToAssert), forWrite), "Vector<int> does not equals.");

            // The same source is read again with DataType.String as target type and the same unit.
            result = channel1.VectorRead(0, "kg", DataType.String, out forWrite, out errorOccur);
            Assert.AreEqual(string.Empty, result);
            string[] stringValues = (string[])forWrite.GetSubArrayAsObject(0, forWrite.Size);
            // The expected strings are the source values scaled by 1000, for example 10.1 as
            // "10100" and -2.9 as "-2900".
            string[] stringValuesToAssert = new[] { "10100", "11000", "20999.99", "20450", "100000", "-2200", "-2900" };
            CollectionAssert.AreEqual(valuesToAssert, values, "int[] does not equals.");
        }
    }
}
