/*
 * Integration tests for the tracker log. They write tracker files through TrackerFile,
 * TrackerSection and TrackerContext, read them back by project, test and session name, and check
 * the result status that an external executor records. Every test first runs Init, and all but the
 * status test also start a ServerClass on port 49002 before touching tracker files. The write and
 * read tests come in pairs that share project, test and session IDs, so each read test expects the
 * file its partner wrote to be on disk already. The status test instead launches the executor
 * three times and reads the file each run leaves.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using BRARANIX.LabCalc;
using BRARANIX.LabCalc.Calculation.Tracker.File;
using BRARANIX.LabCalc.Calculation.Tracker.TCPServer;
using BRARANIX.LabCalc.Calculation.Tracker;
using Utilities = BRARANIX.LabCalc.Environment.Utilities;

namespace BRARANIX.LabCalc.Calculation.TrackerServer
{
    // <summary>
    // Test_Calculation_TrackerServer(s).
    // </summary>
    [TestClass]
    public class Test_Calculation_TrackerServer
    {
        public Test_Calculation_TrackerServer()
        {
        }

        #region test data
        /// <summary>
        /// Source values for the double dump. indDouble and sizeDouble pick the slice that
        /// IntegrationTest_Write_Dump stores and IntegrationTest_Read_Dump checks: start 1 and
        /// length 4 select 2.2, 3.3, 4.4 and 5.5. The read test indexes arr0[indDouble + i], so
        /// index plus size must stay within the array's 9 elements.
        /// </summary>
        private double[] arr0 = new double[] { 1.1, 2.2, 3.3, 4.4, 5.5, 6.6, 7.7, 8.8, 9.9 };
        private int indDouble = 1;
        private int sizeDouble = 4;

        /// <summary>
        /// String source: start 1 and length 2 select "Test2" and "Test3". Index plus size must not
        /// pass the 3 elements, or the read test's comparison goes out of range.
        /// </summary>
        private string[] arr1 = new string[] { "Test1", "Test2", "Test3" };
        private int indString = 1;
        private int sizeString = 2;

        /// <summary>
        /// Integer source: start 2 and length 5 select 3, 4, 5, 6 and 7.
        /// </summary>
        private int[] arr2 = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 };
        private int indInt = 2;
        private int sizeInt = 5;

        /// <summary>
        /// Boolean source: start 1 and length 2 select false, then true.
        /// </summary>
        private bool[] arr3 = new bool[] { true, false, true };
        private int indBool = 1;
        private int sizeBool = 2;
        #endregion test data

        // <summary>
        // Init - copies all assemblies neccessary for T*** testing to Util folder.
        // </summary>
        private void Init()
        {
            // Each line copies one named library from Binary\Shared into
            // Utilities\IntegrationTests, both under Constants_IT.relativePath. Every test calls
            // Init first, so any single test can run on its own.
            Utilities.Tools_IT.FileCopy(Constants_IT.relativePath + "Binary\\Shared", Constants_IT.relativePath + "Utilities\\IntegrationTests", "hasp_windows_x64_85342.dll");
            Utilities.Tools_IT.FileCopy(Constants_IT.relativePath + "Binary\\Shared", Constants_IT.relativePath + "Utilities\\IntegrationTests", "INIx64.dll");
            Utilities.Tools_IT.FileCopy(Constants_IT.relativePath + "Binary\\Shared", Constants_IT.relativePath + "Utilities\\IntegrationTests", "Mailboxx64.dll");
            Utilities.Tools_IT.FileCopy(Constants_IT.relativePath + "Binary\\Shared", Constants_IT.relativePath + "Utilities\\IntegrationTests", "ntx64.dll");
            Utilities.Tools_IT.FileCopy(Constants_IT.relativePath + "Binary\\Shared", Constants_IT.relativePath + "Utilities\\IntegrationTests", "ptlibx64.dll");
            Utilities.Tools_IT.FileCopy(Constants_IT.relativePath + "Binary\\Shared", Constants_IT.relativePath + "Utilities\\IntegrationTests", "REMOTEDBx64.dll");
        }

        // <summary>
        // Write_TrackerFile.
        // </summary>
        [TestMethod]
        [Priority(1)]
        public void IntegrationTest_Write_TrackerFile()
        {
            Init();

            // Create Server
            int port = 49002;
            // A new server object is started in each test that needs one, always on the same port
            // with room for 10 clients.
            ServerClass objserver = new ServerClass();
            int maxClients = 10;
            objserver.Start(port, maxClients);

            // create Tracker session
            string sessionID = "my_SSID01";
            string projectName = "IntegrationTest_TrackerServer";
            string testName = "my_TestName_1";
            string channelName1 = "[sect]Constants/[ch]Numerator.DilFactor.Fuel/[cond]ELSE";


            // add user tagged message(s)
            string message_01 = "my message01";
            string message_02 = "my message02";

            // create tracker file                 
            TrackerFile        trckFile = null;
            // Create makes a new tracker file for this project, test name and session ID and
            // returns it through the out parameter. Open uses the same three values later to find
            // the file again.
            TrackerFile.Create(projectName, testName, sessionID, out trckFile);

            // create tracker section
            TrackerSection section = null;
            // The section gets the generic calculator type; the value 1001 is passed unchanged to
            // every create and Add call in these tests.
            trckFile.CreateSection(ApplicationType.CalculatorGeneric, 1001, out section);

            // create context context
            TrackerContext context = null;
            // The context is registered under the channel URI and handed out for the message added
            // below.
            section.CreateContext(ContextType.ChannelCalculation, channelName1, ContextResult.Ok, 1001, out context);

            // Reads back before closing: the type of section 0 and the URI of the first context,
            // taken from a slice that runs from 0 to ContextSize. If the slice comes back null,
            // channel1_0 stays empty and the URI assertion fails instead of throwing.
            ApplicationType appType0 = trckFile.Sections[0].SectionType;
            IList<TrackerContext> myContext = null;
            if (trckFile.Sections[0] != null)
            {
                trckFile.Sections[0].GetContextSlice(0, trckFile.Sections[0].ContextSize, out myContext);
            }
            string channel1_0 = string.Empty;
            if (myContext != null)
            {
                channel1_0 = myContext[0].ContextUri;
            }
            Assert.AreEqual(appType0.ToString(), "CalculatorGeneric");
            Assert.AreEqual(channel1_0, channelName1);


            Tuple<string, string, ContextResult> tuple0 = new Tuple<string, string, ContextResult>(message_01, message_02, ContextResult.Ok);

            // The message pair is added after the in-memory check, so that check covers only the
            // section and context. The message itself is verified from the reopened file below.
            context.Add(message_01, message_02, ContextResult.Ok, 1001);

            // The file is closed before any reopening, so the checks that follow go through a
            // separate Open.
            trckFile.Close();

            // Open for read only
            TrackerFile.Open(projectName, testName, sessionID, out trckFile);
            string fileName = string.Empty;
            if (trckFile != null)
            {
                fileName = trckFile.FullPathToFile;
            }
            // The path-based Open supplies the object whose contents are asserted.
            TrackerFile.Open(fileName, out trckFile);

            if (trckFile.Sections[0] != null)
            {
                trckFile.Sections[0].GetContextSlice(0, trckFile.Sections[0].ContextSize, out myContext);
            }
            // Entry 0 is the pair added above: Item1 and Item2 are the two strings, and Item3 is
            // the result, compared by its enum name.
            IList<Tuple<string, string, ContextResult>> mymessages = myContext[0].UserTaggedMessages;
            Assert.AreEqual(mymessages[0].Item1, message_01);
            Assert.AreEqual(mymessages[0].Item2, message_02);
            Assert.AreEqual(mymessages[0].Item3.ToString(), "Ok");

            trckFile.Close();
        }

        // <summary>
        // Read_TrackerFile.
        // </summary>
        [TestMethod]
        [Priority(1)]
        public void IntegrationTest_Read_TrackerFile()
        {
            Init();

            // Create Server
            int port = 49002;
            ServerClass objserver = new ServerClass();
            int maxClients = 10;
            objserver.Start(port, maxClients);

            // create Tracker session
            string sessionID = "my_SSID01";
            string projectName = "IntegrationTest_TrackerServer";
            string testName = "my_TestName_1";
            string channelName1 = "[sect]Constants/[ch]Numerator.DilFactor.Fuel/[cond]ELSE";


            // add user tagged message(s)
            string message_01 = "my message01";
            string message_02 = "my message02";

            // open tracker file                 
            TrackerFile    trckFile = null;
            TrackerFile    trckFileForRead = null;
            // No file is created here: this expects the file that
            // IntegrationTest_Write_TrackerFile wrote under the same project, test and session
            // IDs.
            TrackerFile.Open(projectName, testName, sessionID, out trckFile);
            string fileName = string.Empty;
            if (trckFile != null)
            {
                fileName = trckFile.FullPathToFile;
            }
            // The path-based Open returns a string, and null or empty counts as success. The
            // assertion stops the test before trckFileForRead is used if Open reports anything.
            Assert.AreEqual(string.IsNullOrEmpty(TrackerFile.Open(fileName, out trckFileForRead)), true);
            ApplicationType appType0 = trckFileForRead.Sections[0].SectionType;
            IList<TrackerContext> myContext = null;
            if (trckFileForRead.Sections[0] != null)
            {
                trckFileForRead.Sections[0].GetContextSlice(0, trckFileForRead.Sections[0].ContextSize, out myContext);
            }
            string channel1_0 = string.Empty;
            if (myContext != null)
            {
                channel1_0 = myContext[0].ContextUri;
            }
            // The expected type, URI and messages repeat what the write test stores, so changing
            // strings in one test needs the same change in the other.
            Assert.AreEqual(appType0.ToString(), "CalculatorGeneric");
            Assert.AreEqual(channel1_0, channelName1);

            IList<Tuple<string, string, ContextResult>> mymessages = myContext[0].UserTaggedMessages;
            Assert.AreEqual(mymessages[0].Item1, message_01);
            Assert.AreEqual(mymessages[0].Item2, message_02);
            Assert.AreEqual(mymessages[0].Item3.ToString(), "Ok");

            trckFileForRead.Close();
        }

        // <summary>
        // IntegrationTest_Write_Dump.
        // </summary>
        [TestMethod]
        [Priority(1)]
        public void IntegrationTest_Write_Dump()
        {
            Init();

            // Create Server
            int port = 49002;
            ServerClass objserver = new ServerClass();
            int maxClients = 10;
            objserver.Start(port, maxClients);

            // create Tracker session
            string sessionID = "my_SSID02";
            string projectName = "IntegrationTest_TrackerServer";
            string testName = "TestName_Dump";
            string channelName1 = "[sect]Constants/[ch]Numerator.DilFactor.Fuel/[cond]ELSE";
            string channelName2 = "[sect]Properties/[ch]TestName/[cond]ELSE";
            string channelName3 = "[sect]Properties/[ch]TestType/[cond]ELSE";
            string channelName4 = "[sect]Properties/[ch]Result/[cond]ELSE";

            // add user tagged message(s)
            string message_01 = "my message01";
            string message_02 = "my message02";

            // create tracker file                 
            TrackerFile trckFile = null;
            // Uses session my_SSID02 and test name TestName_Dump, so this file is kept apart from
            // the one written by the plain write and read tests.
            TrackerFile.Create(projectName, testName, sessionID, out trckFile);

            // create tracker section
            TrackerSection section = null;
            trckFile.CreateSection(ApplicationType.CalculatorGeneric, 1001, out section);

            // create context context
            TrackerContext context1 = null;
            TrackerContext context2 = null;
            TrackerContext context3 = null;
            TrackerContext context4 = null;
            section.CreateContext(ContextType.ChannelCalculation, channelName1, ContextResult.Ok, 1001, out context1);
            {
                ApplicationType appType = trckFile.Sections[0].SectionType;
                IList<TrackerContext> myContext = null;
                if (trckFile.Sections[0] != null)
                {
                    trckFile.Sections[0].GetContextSlice(0, trckFile.Sections[0].ContextSize, out myContext);
                }
                string channelUri = string.Empty;
                if (myContext != null)
                {
                    channelUri = myContext[0].ContextUri;
                }
			}

            //addding dumped channel: double vector
            BRARANIX.LabCalc.TestData.DataModel.Channel channel = new BRARANIX.LabCalc.TestData.DataModel.Channel(
                    "Numerator.DilFactor.Fuel",
                    "",
                    BRARANIX.LabCalc.TestData.DataModel.DataType.Double,
                    "double channel");

            // CreateVector wraps the whole array; the slice to store is chosen later by start
            // index and size in Add.
            BRARANIX.LabCalc.TestData.DataModel.VectorBase vector = BRARANIX.LabCalc.TestData.DataModel.Channel.CreateVector(arr0);

            channel.Vector = vector;

            {
                Tuple<BRARANIX.LabCalc.TestData.DataModel.Channel, int, int, string, ContextResult> tuple0 =
                    new Tuple<BRARANIX.LabCalc.TestData.DataModel.Channel, int, int, string, ContextResult>
                        (channel, indDouble, sizeDouble, "Dumped Channel 000", ContextResult.Ok);
            }


            Tuple<string, string, ContextResult> myMessage = new Tuple<string, string, ContextResult>(message_01, message_02, ContextResult.Ok);
            context1.Add(message_01, message_02, ContextResult.Ok, 1001);
            // This overload dumps sizeDouble elements of the channel from indDouble onward under
            // the label "Dumped Channel 000". The read test looks for them at context 0, dumped
            // channel 0.
            context1.Add(channel, indDouble, sizeDouble, "Dumped Channel 000", ContextResult.Ok, 1001);

            

            // Each further context gets its own URI, one message pair and one dumped channel. The
            // order of creation fixes the context indices 1, 2 and 3 that
            // IntegrationTest_Read_Dump reads for the string, integer and boolean dumps.
            section.CreateContext(ContextType.ChannelCalculation, channelName2, ContextResult.Ok, 1001, out context2);
            context2.Add(message_01, message_02, ContextResult.Ok, 1001);

            //addding dumped channel: string vector
            BRARANIX.LabCalc.TestData.DataModel.Channel channel1 = new BRARANIX.LabCalc.TestData.DataModel.Channel(
                "TestName",
                "",
                BRARANIX.LabCalc.TestData.DataModel.DataType.String,
                "string channel");

            BRARANIX.LabCalc.TestData.DataModel.VectorBase vector1 = BRARANIX.LabCalc.TestData.DataModel.Channel.CreateVector(arr1);

            channel1.Vector = vector1;
            Tuple<BRARANIX.LabCalc.TestData.DataModel.Channel, int, int, string, ContextResult> tuple1 =
                new Tuple<BRARANIX.LabCalc.TestData.DataModel.Channel, int, int, string, ContextResult>
                    (channel1, indString, sizeString, "Dumped Channel 001", ContextResult.Ok);

            // Stores "Test2" and "Test3" (start 1, length 2) from the string vector.
            context2.Add(channel1, indString, sizeString, "Dumped Channel 001", ContextResult.Ok, 1001);

            section.CreateContext(ContextType.ChannelCalculation, channelName3, ContextResult.Ok, 1001, out context3);
            context3.Add(message_01, message_02, ContextResult.Ok, 1001);

            //addding dumped channel: int vector
            BRARANIX.LabCalc.TestData.DataModel.Channel channel2 = new BRARANIX.LabCalc.TestData.DataModel.Channel(
                "TestType",
                "",
                BRARANIX.LabCalc.TestData.DataModel.DataType.Int32,
                "integer channel");

            BRARANIX.LabCalc.TestData.DataModel.VectorBase vector2 = BRARANIX.LabCalc.TestData.DataModel.Channel.CreateVector(arr2);

            channel2.Vector = vector2;
            Tuple<BRARANIX.LabCalc.TestData.DataModel.Channel, int, int, string, ContextResult> tuple2 =
                new Tuple<BRARANIX.LabCalc.TestData.DataModel.Channel, int, int, string, ContextResult>
                    (channel2, indInt, sizeInt, "Dumped Channel 002", ContextResult.Ok);

            // Stores 3 to 7 (start 2, length 5) from the integer vector.
            context3.Add(channel2, indInt, sizeInt, "Dumped Channel 002", ContextResult.Ok, 1001);

            section.CreateContext(ContextType.ChannelCalculation, channelName4, ContextResult.Ok, 1001, out context4);
            context4.Add(message_01, message_02, ContextResult.Ok, 1001);

            //addding dumped channel: bool vector
            BRARANIX.LabCalc.TestData.DataModel.Channel channel3 = new BRARANIX.LabCalc.TestData.DataModel.Channel(
                "Result",
                "",
                BRARANIX.LabCalc.TestData.DataModel.DataType.Boolean,
                "boolean channel");

            BRARANIX.LabCalc.TestData.DataModel.VectorBase vector3 = BRARANIX.LabCalc.TestData.DataModel.Channel.CreateVector(arr3);

            channel3.Vector = vector3;
            Tuple<BRARANIX.LabCalc.TestData.DataModel.Channel, int, int, string, ContextResult> tuple3 =
                new Tuple<BRARANIX.LabCalc.TestData.DataModel.Channel, int, int, string, ContextResult>
                    (channel3, indBool, sizeBool, "Dumped Channel 003", ContextResult.Ok);

            // Stores false and true (start 1, length 2) from the boolean vector.
            context4.Add(channel3, indBool, sizeBool, "Dumped Channel 003", ContextResult.Ok, 1001);

            // The file is closed before it is copied and compared.
            trckFile.Close();

            //...Copy TCP tracker file to Constants...\CalculationResults\TestName_Dump\TrackerLog folder
            Utilities.Tools_IT.FileCopy(Constants_IT.dataPath + "IntegrationTest_TrackerServer\\" + 
			"CalculationResults\\TestName_Dump\\TrackerLog", Constants_IT.dataPath + "IntegrationTest_TrackerServer\\" +
			"CalculationResults\\TestName_Dump\\TrackerLog_copy", "TestName_Dump_IntegrationTest_TrackerServer_my_SSID02_Ok.ltf");

            string First_TrackerFile = Constants_IT.dataPath + "IntegrationTest_TrackerServer\\" + 
			"CalculationResults\\TestName_Dump\\TrackerLog_copy\\TestName_Dump_IntegrationTest_TrackerServer_my_SSID02_Ok.ltf";

            string Reference_TrackerFile = Constants_IT.dataPath + "IntegrationTest\\IntegrationTestsData\\ReferenceFiles\\" +
                "Reference_TC_TrackerServer\\Test_Dump\\TestName_Dump_IntegrationTest_TrackerServer_my_SSID02_Ok_REFERENCE.ltf";
            // FilesEqual compares the copy with the stored reference file. Any change in what the
            // tracker writes for these four contexts (values, labels, messages or order) needs a
            // matching reference file.
            Assert.IsTrue(Utilities.Tools_IT.FilesEqual(First_TrackerFile, Reference_TrackerFile), "Tracker: files are not equal " + First_TrackerFile + " and " + Reference_TrackerFile);

            //...refresh the TCP tracker file in Constants...\CalculationResults\TestName_Dump\TrackerLog folder
            const String FileFolder = "TrackerLog_copy";

            // The copy folder is emptied and removed so the next run copies into a fresh folder.
            // DirectoryInfo.Delete without arguments throws on a non-empty folder, which is why
            // the files are deleted first. If the comparison fails, these lines do not run and the
            // folder stays.
            var fps = new System.IO.DirectoryInfo(Constants_IT.dataPath + "IntegrationTest_TrackerServer\\" + "CalculationResults\\TestName_Dump\\" + FileFolder);
            foreach (var f in fps.GetFiles())
                f.Delete();
            fps.Delete();
        }


        // <summary>
        // IntegrationTest_Read_Dump.
        // </summary>
        [TestMethod]
        [Priority(1)]
        public void IntegrationTest_Read_Dump()
        {
            Init();

            // Create Server
            int port = 49002;
            ServerClass objserver = new ServerClass();
            int maxClients = 10;
            objserver.Start(port, maxClients);

            // create Tracker session
            string sessionID = "my_SSID02";
            string projectName = "IntegrationTest_TrackerServer";
            string testName = "TestName_Dump";

            // open tracker file                 
            TrackerFile    trckFile = null;
            TrackerFile    trckFileForRead = null;
            // Expects the file IntegrationTest_Write_Dump wrote under the same IDs. A null
            // trckFile here makes the FullPathToFile access below throw.
            TrackerFile.Open(projectName, testName, sessionID, out trckFile);
            // The path-based Open must report null or empty for the test to go on to the contexts.
            Assert.AreEqual(string.IsNullOrEmpty(TrackerFile.Open(trckFile.FullPathToFile, out trckFileForRead)), true);
            var section0 = trckFileForRead.Sections[0];
            IList<TrackerContext> myContext = null;
            if (trckFileForRead.Sections[0] != null)
            {
                trckFileForRead.Sections[0].GetContextSlice(0, trckFileForRead.Sections[0].ContextSize, out myContext);
            }

            //checking dumped channel: double vector=
            BRARANIX.LabCalc.TestData.DataModel.TypedVectorBase<double> typedVector0 = myContext[0].DumpedChannels[0].Item1.Vector as BRARANIX.LabCalc.TestData.DataModel.TypedVectorBase<double>;
            double[] arr0_kopia = typedVector0.GetSubarray(0, typedVector0.Size);
            // Only the first sizeDouble elements are compared, each against arr0[indDouble + i].
            // So the stored vector must begin at the dumped start: i = 0 expects 2.2 and i = 3
            // expects 5.5. The delta of 0 demands exact equality.
            for (int i = 0; i < sizeDouble; i++)
            {
                Assert.AreEqual(arr0_kopia[i], arr0[indDouble + i], 0, "Dump (double) is not correct");
            }

            //checking dumped channel: string vector=
            BRARANIX.LabCalc.TestData.DataModel.TypedVectorBase<string> typedVector1 = myContext[1].DumpedChannels[0].Item1.Vector as BRARANIX.LabCalc.TestData.DataModel.TypedVectorBase<string>;
            string[] arr1_kopia = typedVector1.GetSubarray(0, typedVector1.Size);
            for (int i = 0; i < sizeString; i++)
            {
                Assert.AreEqual(arr1_kopia[i], arr1[indString + i], "Dump (string) is not correct");
            }

            //checking dumped channel: int vector=
            BRARANIX.LabCalc.TestData.DataModel.TypedVectorBase<int> typedVector2 = myContext[2].DumpedChannels[0].Item1.Vector as BRARANIX.LabCalc.TestData.DataModel.TypedVectorBase<int>;
            int[] arr2_kopia = typedVector2.GetSubarray(0, typedVector2.Size);
            for (int i = 0; i < sizeInt; i++)
            {
                Assert.AreEqual(arr2_kopia[i], arr2[indInt + i], "Dump (integer) is not correct");
            }

            //checking dumped channel: bool vector=
            BRARANIX.LabCalc.TestData.DataModel.TypedVectorBase<bool> typedVector3 = myContext[3].DumpedChannels[0].Item1.Vector as BRARANIX.LabCalc.TestData.DataModel.TypedVectorBase<bool>;
            bool[] arr3_kopia = typedVector3.GetSubarray(0, typedVector3.Size);
            for (int i = 0; i < sizeBool; i++)
            {
                Assert.AreEqual(arr3_kopia[i], arr3[indBool + i], "Dump (boolean) is not correct");
            }

            trckFileForRead.Close();
        }

        // <summary>
        // IntegrationTest_TrackerFiles_with_statuses.
        // Execute command strings like:
        // (1) "-i IntegrationTest_TrackerFiles_with_statuses -tid BuildCS -s ChassisDynoEU_CalcSet -p 1 -l 2"
        // (2) "-i IntegrationTest_TrackerFiles_with_statuses -tid CalcTest -s <dataPath>IntegrationTest\\IntegrationTestsData\\InputFiles\\TrackerFiles_with_statuses\\Status_Failed
        //                                                                                                      -n TrackerFile_Failed -cs ChassisDynoEU_CalcSet -udb uuu -l 2 -SSID TrackerFile_Failed"
        // </summary>
        [TestMethod]
        [Priority(1)]
        public void IntegrationTest_TrackerFiles_with_statuses()
        {
            Init();

            // copy Executor-ScriptingEnv folder to Constants folder
            Utilities.Tools_IT.DirectoryCopy(Constants_IT.dataPath + "_Instance_\\" + "CalculationLibrary", Constants_IT.dataPath + "IntegrationTest_TrackerFiles_with_statuses\\" + "CalculationLibrary", true);
            Utilities.Tools_IT.DirectoryCopy(Constants_IT.dataPath + "_Instance_\\" + "CalculationSets\\ChassisDynoEU_CalcSet", Constants_IT.dataPath + "IntegrationTest_TrackerFiles_with_statuses\\" + "CalculationSets\\ChassisDynoEU_CalcSet", true);
            Utilities.Tools_IT.DirectoryCopy(Constants_IT.dataPath + "_Instance_\\" + "Configuration", Constants_IT.dataPath + "IntegrationTest_TrackerFiles_with_statuses\\" + "Configuration", true);

            // KillCache runs before each executor launch.
            Utilities.Tools_IT.KillCache();

            //...run compile to project "IntegrationTest_TrackerFiles_with_statuses" and wait for end of compilation
            Assert.IsTrue(System.Diagnostics.Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_TrackerFiles_with_statuses -tid BuildCS -s ChassisDynoEU_CalcSet -p 1 -l 2")
                .WaitForExit(300 * 1000), "Compilation failed: Executor was closed due to time-out");

            Utilities.Tools_IT.KillCache();


            //...run calculation raw file "Status_Failed" to project "IntegrationTest_TrackerFiles_with_statuses" and wait for end of calculation
            Assert.IsTrue(System.Diagnostics.Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_TrackerFiles_with_statuses -tid CalcTest -s " + Constants_IT.dataPath + "IntegrationTest\\IntegrationTestsData\\InputFiles\\TrackerFiles_with_statuses\\Status_Failed -n TrackerFile_Failed -cs ChassisDynoEU_CalcSet -udb uuu -l 2 -SSID TrackerFile_Failed")
                .WaitForExit(300 * 1000), "CalcTest failed: Executor was closed due to time-out");

            // The expected name is <-n>_<-i>_<-SSID>_<result>.ltf, so this run must end with the
            // suffix Failed. The loop checks up to 30 times, 1 s apart, which waits about 30 s at
            // most after the executor exits.
            string calcFilePath = (Constants_IT.dataPath + "IntegrationTest_TrackerFiles_with_statuses\\" + "CalculationResults\\TrackerFile_Failed\\TrackerLog\\TrackerFile_Failed_IntegrationTest_TrackerFiles_with_statuses_TrackerFile_Failed_Failed.ltf");
            for (int i = 0; i < 30; i++)
            {
                if (System.IO.File.Exists(calcFilePath)) break;
                System.Threading.Thread.Sleep(1000);
            }
            Assert.IsTrue(System.IO.File.Exists(calcFilePath), "Cannot find file " + calcFilePath);


            //...Analysis of calculation result while Status_Failed
            TrackerFile    trckFile = null;
            TrackerFile    trckFileForRead = null;
            // Project, test name and session are the -i, -n and -SSID values of the command above.
            TrackerFile.Open("IntegrationTest_TrackerFiles_with_statuses", "TrackerFile_Failed", "TrackerFile_Failed", out trckFile);
            Assert.AreEqual(string.IsNullOrEmpty(TrackerFile.Open(trckFile.FullPathToFile, out trckFileForRead)), true);
            // status starts as "undefined" and becomes empty only if the FileResult name equals
            // the expected result. The assertion therefore passes only for a match.
            string status = "undefined";
            if (trckFileForRead.FileResult.ToString() == "Failed")
            {
                status = "";
            }
            Assert.AreEqual(string.IsNullOrEmpty(status), true);


            //...run calculation raw file "Status_Warning" to project "IntegrationTest_TrackerFiles_with_statuses" and wait for end of calculation
            Utilities.Tools_IT.KillCache();

            // Same run on the Status_Warning input with test name and session TrackerFile_Warning.
            Assert.IsTrue(System.Diagnostics.Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_TrackerFiles_with_statuses -tid CalcTest -s " + Constants_IT.dataPath + "IntegrationTest\\IntegrationTestsData\\InputFiles\\TrackerFiles_with_statuses\\Status_Warning -n TrackerFile_Warning -cs ChassisDynoEU_CalcSet -udb uuu -l 2 -SSID TrackerFile_Warning")
                .WaitForExit(300 * 1000), "CalcTest failed: Executor was closed due to time-out");

            // The expected file now ends with the result suffix Warning.
            calcFilePath = (Constants_IT.dataPath + "IntegrationTest_TrackerFiles_with_statuses\\" + "CalculationResults\\TrackerFile_Warning\\TrackerLog\\TrackerFile_Warning_IntegrationTest_TrackerFiles_with_statuses_TrackerFile_Warning_Warning.ltf");
            for (int i = 0; i < 30; i++)
            {
                if (System.IO.File.Exists(calcFilePath)) break;
                System.Threading.Thread.Sleep(1000);
            }
            Assert.IsTrue(System.IO.File.Exists(calcFilePath), "Cannot find file " + calcFilePath);


            //...Analysis of calculation result while Status_Warning
            trckFile = null;
            trckFileForRead = null;
            // For this run and the Ok run, the error string checked comes from the name-based
            // Open, not from the path-based one.
            string errorString = TrackerFile.Open("IntegrationTest_TrackerFiles_with_statuses", "TrackerFile_Warning", "TrackerFile_Warning", out trckFile);
            TrackerFile.Open(trckFile.FullPathToFile, out trckFileForRead);
            Assert.AreEqual(string.IsNullOrEmpty(errorString), true);
            status = "undefined";
            if (trckFileForRead.FileResult.ToString() == "Warning")
            {
                status = "";
            }
            Assert.AreEqual(string.IsNullOrEmpty(status), true);


            //...run calculation raw file "Status_Ok" to project "IntegrationTest_TrackerFiles_with_statuses" and wait for end of calculation
            Utilities.Tools_IT.KillCache();

            // Same run on the Status_Ok input with test name and session TrackerFile_Ok.
            Assert.IsTrue(System.Diagnostics.Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_TrackerFiles_with_statuses -tid CalcTest -s " + Constants_IT.dataPath + "IntegrationTest\\IntegrationTestsData\\InputFiles\\TrackerFiles_with_statuses\\Status_Ok -n TrackerFile_Ok -cs ChassisDynoEU_CalcSet -udb uuu -l 2 -SSID TrackerFile_Ok")
                .WaitForExit(300 * 1000), "CalcTest failed: Executor was closed due to time-out");

            // The expected file ends with the result suffix Ok; the polling works as for the other
            // two runs.
            calcFilePath = (Constants_IT.dataPath + "IntegrationTest_TrackerFiles_with_statuses\\" + "CalculationResults\\TrackerFile_Ok\\TrackerLog\\TrackerFile_Ok_IntegrationTest_TrackerFiles_with_statuses_TrackerFile_Ok_Ok.ltf");
            for (int i = 0; i < 30; i++)
            {
                if (System.IO.File.Exists(calcFilePath)) break;
                System.Threading.Thread.Sleep(1000);
            }
            Assert.IsTrue(System.IO.File.Exists(calcFilePath), "Cannot find file " + calcFilePath);


            //...Analysis of calculation result while Status_Ok
            trckFile = null;
            trckFileForRead = null;
            errorString = TrackerFile.Open("IntegrationTest_TrackerFiles_with_statuses", "TrackerFile_Ok", "TrackerFile_Ok", out trckFile);
            TrackerFile.Open(trckFile.FullPathToFile, out trckFileForRead);
            Assert.AreEqual(string.IsNullOrEmpty(errorString), true);
            status = "undefined";
            // Passes only if the Ok run recorded Ok as its file result.
            if (trckFileForRead.FileResult.ToString() == "Ok")
            {
                status = "";
            }
            Assert.AreEqual(string.IsNullOrEmpty(status), true);
        }
    }
}
