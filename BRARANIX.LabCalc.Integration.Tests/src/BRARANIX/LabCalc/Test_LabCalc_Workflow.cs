/*
 * Runs end-to-end checks of a command-line executor. Each test stages input data, configuration
 * and calculation sets into its own instance folder under Constants_IT.dataPath, starts the
 * executor as a separate process for one task at a time, and inspects what that run leaves on
 * disk. The usual sequence is: copy inputs, call Helpers.SetUnitProviderDummyForInstance, call
 * Tools_IT.KillCache before each executor start, wait with WaitForExit, poll for the expected
 * folder or file, then copy a reference file next to the output and compare the two with
 * Tools_IT.FilesEqual. Multi-step tests chain tasks in a fixed order (import before export,
 * BuildCS before CalcTest or export, CalcTest before ReCalc), and each later step is given the -n
 * name or compiled dll of the earlier one. Tests share state through the file system: four tests
 * reuse the IntegrationTest_DistributedVector instance under different -n names, and one renames
 * the NativeMath folder under Constants_IT.relativePath while it runs.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.IO;
using System.Diagnostics;
using System.Threading;
using Environment = System.Environment;
using System.Linq;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.LaunchPad.Models;
using IntegrationTesting;

namespace BRARANIX.LabCalc
{
    /// <summary>
    /// Every test carries Priority(1), so filtering by priority cannot separate them. They depend
    /// on the executor named by Constants_IT.Executor_FileName, on the template folders under
    /// Constants_IT.dataPath and, in one case, on a tracker server process already running, so they
    /// pass only on a machine where that environment is installed.
    /// </summary>
    [TestClass]
    public class Test_LabCalc_Workflow
    {
        /*****************************************************Import & Export**************************/
        [TestMethod]
        [Priority(1)]
        public void IntegrationTest_ImportExport_Partial_Vector_Unhappy()
        {
            /* Creation of instance */
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\PartialVectorUnhappy",
                Constants_IT.dataPath + @"IntegrationTest_PartialVector\Import\iTest\PartialVectorUnhappy", true);
            // Unhappy-path import for a partial vector. Both the input data and the importer ini
            // come from the PartialVectorUnhappy folder, unlike the distributed-vector tests,
            // which borrow the ini from the BlackList input. The test passes when the executor
            // exits within the timeout and leaves no TestData folder for -n PartialVectorUnhappy.
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\PartialVectorUnhappy",
                Constants_IT.dataPath + @"IntegrationTest_PartialVector\Configuration\Importer\ITest\",
                "BRARANIX.LabCalc.ImporterITestConfig.ini");
            // Receives the same instance name that is passed as -i to the executor below. Here it
            // is called after the files are staged and before the first executor start.
            Helpers.SetUnitProviderDummyForInstance("IntegrationTest_PartialVector");
            /*---------------*/
            /* Import and check */
            Tools_IT.KillCache();
            // WaitForExit(120000) returns false if the process is still running after 120 000 ms,
            // which is two minutes. It does not stop the process, and the exit code is never read.
            // A run that fails but exits in time therefore passes this assert, and only the folder
            // check below decides the outcome.
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_PartialVector -tid ImportOnly -s " + Constants_IT.dataPath + @"IntegrationTest_PartialVector\Import\iTest\PartialVectorUnhappy -udb udb -n PartialVectorUnhappy -l 2 -p 1").WaitForExit(120000), "Import failed: Executor was closed due to time-out");
            // Absence is checked once, right after the process exits, with no polling. A TestData
            // folder left over from an earlier run of this test would make the assert fail, so the
            // instance must start without one.
            Assert.IsFalse(Directory.Exists(Constants_IT.dataPath + @"IntegrationTest_PartialVector\CalculationResults\PartialVectorUnhappy\TestData"), "Data import occurred");
            /*---------------*/
        }

        /// <summary>
        /// Happy-path import then export of a distributed vector with one section. ImportOnly must
        /// create CalculationResults\DistributedVectorOS\TestData. ExportOnly with the all-channels
        /// calculation set must then write DistributedVectorOS_OnlineResults.dat, and that file
        /// must equal the file from Reference_TC_DistributedVector_1.
        /// </summary>
        [TestMethod]
        [Priority(1)]
        public void IntegrationTest_ImportExport_Distributed_Vector_One_Section()
        {
            /* Creation of instance */
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\DistributedVectorOneSection",
                Constants_IT.dataPath + @"IntegrationTest_DistributedVector\Import\iTest\DistributedVectorOneSection", true);
            // The importer ini is taken from the BlackList input folder, not from
            // DistributedVectorOneSection. This test, the merging test and the multiple-section
            // test therefore import with the same importer settings as the BlackList test. The
            // destination is spelled Importer\ITest here and Importer\iTest elsewhere; on Windows'
            // default case-insensitive file system both name the same folder.
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\BlackList",
                Constants_IT.dataPath + @"IntegrationTest_DistributedVector\Configuration\Importer\ITest",
                "BRARANIX.LabCalc.ImporterITestConfig.ini");
            // All four distributed-vector tests call this with the same shared instance name,
            // IntegrationTest_DistributedVector.
            Helpers.SetUnitProviderDummyForInstance("IntegrationTest_DistributedVector");
            /*---------------*/
            /* Import and check */
            int counter;
            String path;
            String checkFile;
            String referenceFile;
            // Each executor start in this test follows a KillCache call. Keep that pairing when
            // adding a step: all executor steps in the class follow it except the CalcTest runs in
            // IntegrationTest_Export_With_Predefined and IntegrationTest_PatternCond.
            Tools_IT.KillCache();
            // The -n value names the test data set. DistributedVectorOS becomes the folder
            // CalculationResults\DistributedVectorOS polled below. It is also the prefix of the
            // export folder DistributedVectorOS_Allchannels and of the file names inside it.
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_DistributedVector -tid ImportOnly -s " + Constants_IT.dataPath + @"IntegrationTest_DistributedVector\Import\iTest\DistributedVectorOneSection -udb udb -n DistributedVectorOS -l 2 -p 1").WaitForExit(120000), "Import failed: Executor was closed due to time-out");
            path = Constants_IT.dataPath + @"IntegrationTest_DistributedVector\CalculationResults\DistributedVectorOS\TestData";
            // Polls once per second for at most 30 checks, about 30 seconds. If the folder appears
            // during the fourth sleep, the check with counter 4 finds it and the loop ends after
            // about 4 seconds. The loop never fails by itself; the assert after it decides.
            for (counter = 0; counter < 30; counter++)
            {
                if (Directory.Exists(path))
                {
                    break;
                }
                Thread.Sleep(1000);
            }

            // If the folder never appeared, the test stops here, before an export is started
            // against data that is not there.
            Assert.IsTrue(Directory.Exists(path), "Import failed: Cannot find directory " + path);
            Tools_IT.KillCache();
            // ExportOnly takes its calculation set from Constants_IT.Allchannels_dll, uses -tdb
            // Cache, and repeats -n DistributedVectorOS from the import, which is how this step is
            // tied to the data imported above. The export wait is the same two minutes as the
            // import wait.
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_DistributedVector -tid ExportOnly -cs " + Constants_IT.Allchannels_dll + " -tdb Cache -udb udb -n DistributedVectorOS -l 2 -allchannels").WaitForExit(120000), "Export failed: Executor was closed due to time-out");
            // The expected file name is the -n value followed by _OnlineResults.dat, inside a
            // folder named after -n with _Allchannels appended. referenceFile points into the same
            // folder, so the output and the reference sit side by side.
            checkFile = Constants_IT.dataPath + @"IntegrationTest_DistributedVector\Export\iTest\DistributedVectorOS_Allchannels\DistributedVectorOS_OnlineResults.dat";
            referenceFile = Constants_IT.dataPath + @"IntegrationTest_DistributedVector\Export\iTest\DistributedVectorOS_Allchannels\DistributedVectorOS_OnlineResults_REFERENCE.dat";
            // The second poll reuses counter; the loop header resets it to 0, so this wait also
            // gets its own 30-second limit.
            for (counter = 0; counter < 30; counter++)
            {
                if (File.Exists(checkFile))
                {
                    break;
                }
                /* Sleeping for 1 second */
                Thread.Sleep(1000);
            }
            // The export file must exist before the reference is copied in. When the file never
            // appears, the test stops here and no reference file is placed in the export folder.
            Assert.IsTrue(File.Exists(checkFile), "Export failed: Cannot find file " + checkFile);
            // FileCopy is given a source folder, a destination folder and one file name. The
            // reference keeps the name DistributedVectorOS_OnlineResults_REFERENCE.dat, which is
            // exactly the path that referenceFile expects.
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\ReferenceFiles\Reference_TC_DistributedVector_1",
                Constants_IT.dataPath + @"IntegrationTest_DistributedVector\Export\iTest\DistributedVectorOS_Allchannels",
                "DistributedVectorOS_OnlineResults_REFERENCE.dat");
            // FilesEqual decides the result. The failure message names both paths, and nothing in
            // the test deletes the instance, so both files remain available for inspection after a
            // mismatch.
            Assert.IsTrue(Tools_IT.FilesEqual(checkFile, referenceFile), "Export failed: files are not equal " + checkFile + " and " + referenceFile);
            /*---------------*/
        }

        /// <summary>
        /// Unhappy-path import into the shared IntegrationTest_DistributedVector instance under its
        /// own -n DistributedVectorUnhappy, so its checked folder does not collide with folders the
        /// happy-path tests create. No importer ini is copied here. The import runs with whatever
        /// ini the instance already holds, which can be the BlackList ini staged by another
        /// distributed-vector test.
        /// </summary>
        [TestMethod]
        [Priority(1)]
        public void IntegrationTest_ImportExport_Distributed_Vector_Unhappy()
        {
            /* Creation of instance */
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\DistributedVectorUnhappy",
                Constants_IT.dataPath + @"IntegrationTest_DistributedVector\Import\iTest\DistributedVectorUnhappy", true);
            // Called before the import, as in the other distributed-vector tests, with the shared
            // instance name.
            Helpers.SetUnitProviderDummyForInstance("IntegrationTest_DistributedVector");
            /*---------------*/
            /* Import and check */
            Tools_IT.KillCache();
            // The test needs only that the executor exits within two minutes; it does not expect
            // the import to succeed.
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_DistributedVector -tid ImportOnly -s " + Constants_IT.dataPath + @"IntegrationTest_DistributedVector\Import\iTest\DistributedVectorUnhappy -udb udb -n DistributedVectorUnhappy -l 2 -p 1").WaitForExit(120000), "Import failed: Executor was closed due to time-out");
            // Checked once, right after exit. A TestData folder for DistributedVectorUnhappy means
            // the importer accepted input that this test expects it to refuse.
            Assert.IsFalse(Directory.Exists(Constants_IT.dataPath + @"IntegrationTest_DistributedVector\CalculationResults\DistributedVectorUnhappy\TestData"), "Data import occurred");
            /*---------------*/
        }

        /// <summary>
        /// Same import–export sequence as the one-section test. It uses the
        /// DistributedVectorOneSectionMerging input, -n DistributedVectorOSMerging and
        /// Reference_TC_DistributedVector_2 as the expected export.
        /// </summary>
        [TestMethod]
        [Priority(1)]
        public void IntegrationTest_ImportExport_Distributed_Vector_One_Section_Merging()
        {
            /* Creation of instance */
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\DistributedVectorOneSectionMerging",
                Constants_IT.dataPath + @"IntegrationTest_DistributedVector\Import\iTest\DistributedVectorOneSectionMerging", true);
            // As in the one-section test, the BlackList ini is reused as the importer
            // configuration of the shared instance.
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\BlackList",
                Constants_IT.dataPath + @"IntegrationTest_DistributedVector\Configuration\Importer\ITest",
                "BRARANIX.LabCalc.ImporterITestConfig.ini");
            Helpers.SetUnitProviderDummyForInstance("IntegrationTest_DistributedVector");
            /*---------------*/
            /* Import and check */
            Tools_IT.KillCache();
            // -n DistributedVectorOSMerging determines both the results folder polled next and the
            // prefix of the export folder and file.
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_DistributedVector -tid ImportOnly -s " + Constants_IT.dataPath + @"IntegrationTest_DistributedVector\Import\iTest\DistributedVectorOneSectionMerging -udb udb -n DistributedVectorOSMerging -l 2 -p 1").WaitForExit(120000), "Import failed: Executor was closed due to time-out");
            // path and counter are declared after the import here, which changes nothing because
            // the import's result is only read after this point.
            String path = Constants_IT.dataPath + @"IntegrationTest_DistributedVector\CalculationResults\DistributedVectorOSMerging\TestData";
            int counter;

            // Waits up to 30 one-second checks for the imported TestData folder before the export
            // is attempted.
            for (counter = 0; counter < 30; counter++)
            {
                if (Directory.Exists(path))
                {
                    break;
                }
                /* Sleeping for 1 second */
                Thread.Sleep(1000);
            }
            Assert.IsTrue(Directory.Exists(path), "Import failed: Cannot find directory " + path);
            Tools_IT.KillCache();
            // The export uses the same -n as the import and the all-channels set, so its output
            // goes to DistributedVectorOSMerging_Allchannels.
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_DistributedVector -tid ExportOnly -cs " + Constants_IT.Allchannels_dll + " -tdb Cache -udb udb -n DistributedVectorOSMerging -l 2 -allchannels").WaitForExit(120000), "Export failed: Executor was closed due to time-out");
            // checkFile and referenceFile follow the naming rule shown above: the -n prefix, then
            // _OnlineResults.dat, and _REFERENCE for the copied expectation.
            String checkFile = Constants_IT.dataPath + @"IntegrationTest_DistributedVector\Export\iTest\DistributedVectorOSMerging_Allchannels\DistributedVectorOSMerging_OnlineResults.dat";
            String referenceFile = Constants_IT.dataPath + @"IntegrationTest_DistributedVector\Export\iTest\DistributedVectorOSMerging_Allchannels\DistributedVectorOSMerging_OnlineResults_REFERENCE.dat";
            for (counter = 0; counter < 30; counter++)
            {
                if (File.Exists(checkFile))
                {
                    break;
                }
                /* Sleeping for 1 second */
                Thread.Sleep(1000);
            }
            // The reference is copied only after this assert passes, so a missing export leaves no
            // reference file behind in the folder.
            Assert.IsTrue(File.Exists(checkFile), "Export failed: Cannot find file " + checkFile);
            // The source folder Reference_TC_DistributedVector_2 holds the expected output for the
            // merging input. Its file name must equal the one used in referenceFile.
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\ReferenceFiles\Reference_TC_DistributedVector_2",
                Constants_IT.dataPath + @"IntegrationTest_DistributedVector\Export\iTest\DistributedVectorOSMerging_Allchannels",
                "DistributedVectorOSMerging_OnlineResults_REFERENCE.dat");
            // Fails when the merged export differs from the reference, naming both files.
            Assert.IsTrue(Tools_IT.FilesEqual(checkFile, referenceFile), "Export failed: files are not equal " + checkFile + " and " + referenceFile);
            /*---------------*/
        }

        /// <summary>
        /// Import–export with the BlackList input and the importer ini from the same folder, in its
        /// own IntegrationTest_BlackList instance. The export must match Reference_TC_BlackList_1.
        /// The source and destination locals are reused for the data copy, the ini copy and the
        /// import path.
        /// </summary>
        [TestMethod]
        [Priority(1)]
        public void IntegrationTest_ImportExport_BlackList()
        {
            /*Creation of instance*/
            string source = Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\BlackList";
            // The data lands under Import\iTest\BlackList, and the import command below reads it
            // from that same folder.
            string destination = Constants_IT.dataPath + @"IntegrationTest_BlackList\Import\iTest\BlackList";
            Tools_IT.DirectoryCopy(source, destination, true);
            /*Copy Importer Config File*/
            source = Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\BlackList";
            destination = Constants_IT.dataPath + @"IntegrationTest_BlackList\Configuration\Importer\iTest";
            // The ini that other tests borrow as their importer configuration is the same file
            // staged here as this test's own.
            Tools_IT.FileCopy(source, destination, "BRARANIX.LabCalc.ImporterITestConfig.ini");
            Helpers.SetUnitProviderDummyForInstance("IntegrationTest_BlackList");
            /*---------------*/

            /*Import and check*/
            Tools_IT.KillCache();
            source = Constants_IT.dataPath + @"IntegrationTest_BlackList\Import\iTest\BlackList";
            // source was reassigned just above to the staged copy, so the import reads from the
            // instance folder and not from the template input folder.
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_BlackList -tid ImportOnly -s " + source + " -udb udb -n BlackList -l 2 -p 1").WaitForExit(120000), "Import failed: Executor was closed due to time-out");
            // -n BlackList maps to CalculationResults\BlackList\TestData, which is polled for up
            // to 30 seconds.
            String path = Constants_IT.dataPath + @"IntegrationTest_BlackList\CalculationResults\BlackList\TestData";
            int counter;
            for (counter = 0; counter < 30; counter++)
            {
                if (Directory.Exists(path))
                {
                    break;
                }
                /* Sleeping for 1 second */
                Thread.Sleep(1000);
            }
            Assert.IsTrue(Directory.Exists(path), "Import failed: Cannot find directory " + path);
            Tools_IT.KillCache();
            // The export reuses -n BlackList with the all-channels set, so the output folder is
            // BlackList_Allchannels.
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_BlackList -tid ExportOnly -cs " + Constants_IT.Allchannels_dll + " -tdb Cache -udb udb -n BlackList -l 2 -allchannels").WaitForExit(120000), "Export failed: Executor was closed due to time-out");
            // The expected output and its reference both live in BlackList_Allchannels, named with
            // the -n prefix.
            String checkFile = Constants_IT.dataPath + @"IntegrationTest_BlackList\Export\iTest\BlackList_Allchannels\BlackList_OnlineResults.dat";
            String referenceFile = Constants_IT.dataPath + @"IntegrationTest_BlackList\Export\iTest\BlackList_Allchannels\BlackList_OnlineResults_REFERENCE.dat";
            for (counter = 0; counter < 30; counter++)
            {
                if (File.Exists(checkFile))
                {
                    break;
                }
                //sleeping for 1 second
                Thread.Sleep(1000);
            }
            Assert.IsTrue(File.Exists(checkFile), "Export failed: Cannot find file " + checkFile);
            // Copied after the export exists, under the name referenceFile points to.
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\ReferenceFiles\Reference_TC_BlackList_1",
                Constants_IT.dataPath + @"IntegrationTest_BlackList\Export\iTest\BlackList_Allchannels",
                "BlackList_OnlineResults_REFERENCE.dat");
            // The outcome of the test rests on this comparison once both files are present.
            Assert.IsTrue(Tools_IT.FilesEqual(checkFile, referenceFile), "Export failed: files are not equal " + checkFile + " and " + referenceFile);
            /*---------------*/
        }

        /// <summary>
        /// Despite its name, this test expects a complete import and export. It uses the
        /// BlackListUnhappy input with its own ini in instance IntegrationTest_BlackList_Unhappy.
        /// It asserts that TestData exists and that the export equals Reference_TC_BlackList_2,
        /// rather than checking for a missing folder.
        /// </summary>
        [TestMethod]
        [Priority(1)]
        public void IntegrationTest_ImportExport_BlackList_Unhappy()
        {
            /*Creation of instance*/
            string source = Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\BlackListUnhappy";
            string destination = Constants_IT.dataPath + @"IntegrationTest_BlackList_Unhappy\Import\iTest\BlackListUnhappy";
            Tools_IT.DirectoryCopy(source, destination, true);
            /*Copy Importer Config File*/
            source = Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\BlackListUnhappy";
            destination = Constants_IT.dataPath + @"IntegrationTest_BlackList_Unhappy\Configuration\Importer\iTest";
            // The ini comes from the BlackListUnhappy input folder itself, so this import runs
            // with different settings from the BlackList test.
            Tools_IT.FileCopy(source, destination, "BRARANIX.LabCalc.ImporterITestConfig.ini");
            Helpers.SetUnitProviderDummyForInstance("IntegrationTest_BlackList_Unhappy");
            /*---------------*/

            /*Import and check*/
            Tools_IT.KillCache();
            source = Constants_IT.dataPath + @"IntegrationTest_BlackList_Unhappy\Import\iTest\BlackListUnhappy";
            // Import under -n BlackListUnhappy; the two-minute timeout applies as in the other
            // import steps.
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_BlackList_Unhappy -tid ImportOnly -s " + source + " -udb udb -n BlackListUnhappy -l 2 -p 1").WaitForExit(120000), "Import failed: Executor was closed due to time-out");
            String path = Constants_IT.dataPath + @"IntegrationTest_BlackList_Unhappy\CalculationResults\BlackListUnhappy\TestData";
            int counter;

            for (counter = 0; counter < 30; counter++)
            {
                if (Directory.Exists(path))
                {
                    break;
                }
                /* Sleeping for 1 second */
                Thread.Sleep(1000);
            }
            // Unlike the other unhappy tests, a missing TestData folder makes this test fail.
            Assert.IsTrue(Directory.Exists(path), "Import failed: Cannot find directory " + path);
            Tools_IT.KillCache();
            // Export of the imported BlackListUnhappy data with the all-channels set; the output
            // folder becomes BlackListUnhappy_Allchannels.
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_BlackList_Unhappy -tid ExportOnly -cs " + Constants_IT.Allchannels_dll + " -tdb Cache -udb udb -n BlackListUnhappy -l 2 -allchannels").WaitForExit(120000), "Export failed: Executor was closed due to time-out");
            String checkFile = Constants_IT.dataPath + @"IntegrationTest_BlackList_Unhappy\Export\iTest\BlackListUnhappy_Allchannels\BlackListUnhappy_OnlineResults.dat";
            String referenceFile = Constants_IT.dataPath + @"IntegrationTest_BlackList_Unhappy\Export\iTest\BlackListUnhappy_Allchannels\BlackListUnhappy_OnlineResults_REFERENCE.dat";
            for (counter = 0; counter < 30; counter++)
            {
                if (File.Exists(checkFile))
                {
                    break;
                }
                /* Sleeping for 1 second */
                Thread.Sleep(1000);
            }
            Assert.IsTrue(File.Exists(checkFile), "Export failed: Cannot find file " + checkFile);
            // The second BlackList reference folder holds the expected export for the unhappy
            // input.
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\ReferenceFiles\Reference_TC_BlackList_2",
                Constants_IT.dataPath + @"IntegrationTest_BlackList_Unhappy\Export\iTest\BlackListUnhappy_Allchannels",
                "BlackListUnhappy_OnlineResults_REFERENCE.dat");
            // Compares the exported file with Reference_TC_BlackList_2 after both are in the
            // export folder.
            Assert.IsTrue(Tools_IT.FilesEqual(checkFile, referenceFile), "Export failed: files are not equal " + checkFile + " and " + referenceFile);
            /*---------------*/
        }

        /// <summary>
        /// Export without an import step. A prepared TestData folder is copied straight into
        /// CalculationResults\Predef_Chanels_TC_1, the demo calculation set XML is compiled with
        /// BuildCS, and ExportOnly runs the compiled dll against that data. The exporter ini comes
        /// from the same input folder, and the expected output is
        /// Predef_Chanels_TC_1_PhaseResults.dat.
        /// </summary>
        [TestMethod]
        [Priority(1)]
        public void IntegrationTest_BuildCS_Export_Predefined_Channels()
        {
            /*Copy CalculationResults - Phase without cycle */
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\Predef_Chanels_TC_1\TestData",
                Constants_IT.dataPath + @"IntegrationTest_PredefinedChannels\CalculationResults\Predef_Chanels_TC_1\TestData", true);
            /*---------------*/
            /*copy exportConfigFile*/
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\Predef_Chanels_TC_1",
                Constants_IT.dataPath + @"IntegrationTest_PredefinedChannels\Configuration\Exporter\iTest",
                "BRARANIX.LabCalc.ExporterITestConfig.ini");
            /*copy CalculationSet*/
            Tools_IT.FileCopy(Constants_IT.dataPath + @"_Instance_\CalculationSets\HDDT_Demo_CS\XML",
                Constants_IT.dataPath + @"IntegrationTest_PredefinedChannels\CalculationSets\HDDT_Demo_CS\XML",
                "HDDT_Demo_CS.xml");
            // Called after all copies and before compilation, with the instance name used as -i
            // below.
            Helpers.SetUnitProviderDummyForInstance("IntegrationTest_PredefinedChannels");
            /*---------------*/

            /*---------------*/
            Tools_IT.KillCache();
            // BuildCS gets the full path of the XML through -s. The dll is expected under
            // CalculationSets\HDDT_Demo_CS\Binary, carrying the XML's base name: HDDT_Demo_CS.dll.
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_PredefinedChannels -tid BuildCS -s " + Constants_IT.dataPath + @"IntegrationTest_PredefinedChannels\CalculationSets\HDDT_Demo_CS\XML\HDDT_Demo_CS.xml").WaitForExit(120000), "Compilation failed: Executor was closed due to time-out");
            // The Binary folder sits beside the XML folder under the same set folder.
            String checkFile = Constants_IT.dataPath + @"IntegrationTest_PredefinedChannels\CalculationSets\HDDT_Demo_CS\Binary\HDDT_Demo_CS.dll";
            int counter;
            // The compiled dll must appear within about 30 seconds after the executor exits.
            for (counter = 0; counter < 30; counter++)
            {
                if (File.Exists(checkFile))
                {
                    break;
                }
                /* Sleeping for 1 second */
                Thread.Sleep(1000);
            }
            // The export below needs this dll, so the test stops here if compilation produced
            // nothing.
            Assert.IsTrue(File.Exists(checkFile), "Compilation failed: Cannot find file " + checkFile);
            Tools_IT.KillCache();
            // -cs is the freshly compiled dll rather than Allchannels_dll, and -allchannels is not
            // passed. -n Predef_Chanels_TC_1 must equal the folder name the TestData was copied
            // into above.
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_PredefinedChannels -tid ExportOnly -cs " + Constants_IT.dataPath + @"IntegrationTest_PredefinedChannels\CalculationSets\HDDT_Demo_CS\Binary\HDDT_Demo_CS.dll" + " -tdb Cache -udb udb -n Predef_Chanels_TC_1 -l 2").WaitForExit(120000), "Export failed: Executor was closed due to time-out");
            // The export folder joins -n and the set name, Predef_Chanels_TC_1 plus HDDT_Demo_CS,
            // and the file is PhaseResults instead of OnlineResults.
            checkFile = Constants_IT.dataPath + @"IntegrationTest_PredefinedChannels\Export\iTest\Predef_Chanels_TC_1_HDDT_Demo_CS\Predef_Chanels_TC_1_PhaseResults.dat";
            String referenceFile = Constants_IT.dataPath + @"IntegrationTest_PredefinedChannels\Export\iTest\Predef_Chanels_TC_1_HDDT_Demo_CS\Predef_Chanels_TC_1_PhaseResults_REFERENCE.dat";
            for (counter = 0; counter < 30; counter++)
            {
                if (File.Exists(checkFile))
                {
                    break;
                }
                /* Sleeping for 1 second */
                Thread.Sleep(1000);
            }
            Assert.IsTrue(File.Exists(checkFile), "Export failed: Cannot find file " + checkFile);
            // The expected phase results come from Reference_TC_PredefinedChannels_1 and are
            // copied under the exact referenceFile name.
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\ReferenceFiles\Reference_TC_PredefinedChannels_1",
                Constants_IT.dataPath + @"IntegrationTest_PredefinedChannels\Export\iTest\Predef_Chanels_TC_1_HDDT_Demo_CS",
                "Predef_Chanels_TC_1_PhaseResults_REFERENCE.dat");
            // Passes only when the export produced from the prepared data equals the reference.
            Assert.IsTrue(Tools_IT.FilesEqual(checkFile, referenceFile), "Export failed: files are not equal " + checkFile + " and " + referenceFile);
            /*---------------*/
        }

        /// <summary>
        /// Full compile–calculate–recalculate chain in IntegrationTest_Executor_CalcRecalc. BuildCS
        /// compiles the demo set, CalcTest runs it on the HDDT_Demo input under -n demo, and the
        /// exported demo_PhaseResults.dat is compared. Then the export folder and the Temp_Fuel
        /// result files are deleted, and ReCalc must produce an identical export again.
        /// </summary>
        [TestMethod]
        [Priority(1)]
        public void IntegrationTest_BuildCS_CalcTest_ReCalc_HDDT_Demo()
        {
            /*Instance creation*/
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\HDDT_Demo",
                Constants_IT.dataPath + @"IntegrationTest_Executor_CalcRecalc\Import\iTest\HDDT_Demo", true);
            // The calculation library and the configuration come from the IntegrationTest template
            // folder, not from _Instance_ as in the later tests.
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"IntegrationTest\CalculationLibrary",
                Constants_IT.dataPath + @"IntegrationTest_Executor_CalcRecalc\CalculationLibrary", true);
            // The configuration is copied before the executor ini. The FileCopy right after it
            // therefore overwrites any ExecutorConfig.ini that this folder copy placed; swapping
            // the two steps would let the template's file win.
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"IntegrationTest\Configuration",
                Constants_IT.dataPath + @"IntegrationTest_Executor_CalcRecalc\Configuration", true);
            /*copy configFile*/
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\TC_Executor_1",
                Constants_IT.dataPath + @"IntegrationTest_Executor_CalcRecalc\Configuration\CalculationExecutor",
                "BRARANIX.LabCalc.ExecutorConfig.ini");
            // Only the set XML is copied; the Binary folder is created by BuildCS.
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\CalculationSets\HDDT_Demo_CS\XML",
                Constants_IT.dataPath + @"IntegrationTest_Executor_CalcRecalc\CalculationSets\HDDT_Demo_CS\XML",
                "HDDT_Demo_CS.xml");
            Helpers.SetUnitProviderDummyForInstance("IntegrationTest_Executor_CalcRecalc");
            /*---------------*/

            /*compile*/
            Tools_IT.KillCache();
            // BuildCS with the full XML path, as in the predefined-channels test; its dll is
            // polled for next.
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_Executor_CalcRecalc -tid BuildCS -s " + Constants_IT.dataPath + @"IntegrationTest_Executor_CalcRecalc\CalculationSets\HDDT_Demo_CS\XML\HDDT_Demo_CS.xml").WaitForExit(120000), "Compilation failed: Executor was closed due to time-out");
            String checkFile = Constants_IT.dataPath + @"IntegrationTest_Executor_CalcRecalc\CalculationSets\HDDT_Demo_CS\Binary\HDDT_Demo_CS.dll";
            int counter;
            for (counter = 0; counter < 30; counter++)
            {
                if (File.Exists(checkFile))
                {
                    break;
                }
                /* Sleeping for 1 second */
                Thread.Sleep(1000);
            }
            Assert.IsTrue(File.Exists(checkFile), "Compilation failed: Cannot find file " + checkFile);
            /*---------------*/

            /*Calculate*/
            Tools_IT.KillCache();
            // CalcTest gets the compiled dll through -cs and the raw input folder through -s, with
            // no separate ImportOnly step. The output folder demo_HDDT_Demo_CS joins -n demo with
            // the set name.
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_Executor_CalcRecalc -tid CalcTest -n demo -cs " + Constants_IT.dataPath + @"IntegrationTest_Executor_CalcRecalc\CalculationSets\HDDT_Demo_CS\Binary\HDDT_Demo_CS.dll" + " -s " + Constants_IT.dataPath + @"IntegrationTest_Executor_CalcRecalc\Import\iTest\HDDT_Demo -p 1").WaitForExit(120000), "Calculation failed: Executor was closed due to time-out");
            // PhaseResults file of the demo run; referenceFile names the same path again for the
            // recalculation step.
            checkFile = Constants_IT.dataPath + @"IntegrationTest_Executor_CalcRecalc\Export\iTest\demo_HDDT_Demo_CS\demo_PhaseResults.dat";
            String referenceFile = Constants_IT.dataPath + @"IntegrationTest_Executor_CalcRecalc\Export\iTest\demo_HDDT_Demo_CS\demo_PhaseResults_REFERENCE.dat";
            for (counter = 0; counter < 30; counter++)
            {
                if (File.Exists(checkFile))
                {
                    break;
                }
                /* Sleeping for 1 second */
                Thread.Sleep(1000);
            }
            // The calculation must have written its export before the reference is copied in.
            Assert.IsTrue(File.Exists(checkFile), "Calculation failed: Cannot find file " + checkFile);
            // Reference_TC_Workflow provides the expected phase results for both the calculation
            // and the recalculation.
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\ReferenceFiles\Reference_TC_Workflow",
                Constants_IT.dataPath + @"IntegrationTest_Executor_CalcRecalc\Export\iTest\demo_HDDT_Demo_CS",
                "demo_PhaseResults_REFERENCE.dat");
            Assert.IsTrue(Tools_IT.FilesEqual(checkFile, referenceFile), "Calculation failed: Files are not equal " + checkFile + ", " + referenceFile + " failed");
            /*---------------*/

            /* Remove output to see if is properly generated by recalc */
            Directory.Delete(Constants_IT.dataPath + @"IntegrationTest_Executor_CalcRecalc\Export\iTest\demo_HDDT_Demo_CS", true);
            /* delete no-reference channels */
            DirectoryInfo di = new DirectoryInfo(Constants_IT.dataPath + @"IntegrationTest_Executor_CalcRecalc\CalculationResults\demo\TestData");
            // Only files directly inside TestData are visited. Contains is ordinal and
            // case-sensitive, so a name holding temp_fuel in lower case is kept; only names
            // containing Temp_Fuel exactly are removed.
            foreach (FileInfo file in di.GetFiles())
            {
                // Rebuilds the full path from the fixed TestData folder and the file name; it
                // names the same file as file.FullName.
                String filePath = Constants_IT.dataPath + @"IntegrationTest_Executor_CalcRecalc\CalculationResults\demo\TestData\" + file.Name;
                // These deletions happen after the export folder was removed, so the recalculated
                // export starts from a results folder without these files.
                if (file.Name.Contains("Temp_Fuel"))
                {
                    File.Delete(filePath);
                }
            }

            /*ReCalculate*/
            Tools_IT.KillCache();
            // ReCalc gets -n demo and the dll but no -s source folder. Its export must land again
            // in demo_HDDT_Demo_CS, which was deleted above, so finding the file proves this run
            // created it.
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_Executor_CalcRecalc -tid ReCalc -n demo -p 1 -cs " + Constants_IT.dataPath + @"IntegrationTest_Executor_CalcRecalc\CalculationSets\HDDT_Demo_CS\Binary\HDDT_Demo_CS.dll").WaitForExit(120000), "Recalculation failed: Executor was closed due to time-out");
            // Same path as before; the folder did not exist after the deletion until ReCalc ran.
            checkFile = Constants_IT.dataPath + @"IntegrationTest_Executor_CalcRecalc\Export\iTest\demo_HDDT_Demo_CS\demo_PhaseResults.dat";
            for (counter = 0; counter < 30; counter++)
            {
                if (File.Exists(checkFile))
                {
                    break;
                }
                /* Sleeping for 1 second */
                Thread.Sleep(1000);
            }
            Assert.IsTrue(File.Exists(checkFile), "Recalculation failed: Cannot find file " + checkFile);
            // The reference has to be copied again because the whole export folder, including the
            // earlier reference, was deleted before ReCalc. referenceFile still holds the same
            // path from the calculation step.
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\ReferenceFiles\Reference_TC_Workflow",
                Constants_IT.dataPath + @"IntegrationTest_Executor_CalcRecalc\Export\iTest\demo_HDDT_Demo_CS",
                "demo_PhaseResults_REFERENCE.dat");
            // The recalculated export must equal the same reference the first calculation matched.
            Assert.IsTrue(Tools_IT.FilesEqual(checkFile, referenceFile), "Recalculation failed: Files are not equal " + checkFile + ", " + referenceFile + " failed");
            /*---------------*/
        }

        /// <summary>
        /// Import–export of a distributed vector with several sections under -n
        /// DistributedVectorMS. The export is expected to split into three files:
        /// DistributedVectorMS_OnlineResults.dat, then the same name with 1 and with 2 before .dat.
        /// Each is compared against Reference_TC_DistributedVector_3.
        /// </summary>
        [TestMethod]
        [Priority(1)]
        public void IntegrationTest_ImportExport_Distributed_Vector_Multiple_Sections()
        {
            /* Creation of instance */
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\DistributedVectorMultipleSections",
                Constants_IT.dataPath + @"IntegrationTest_DistributedVector\Import\iTest\DistributedVectorMultipleSections", true);
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\BlackList",
                Constants_IT.dataPath + @"IntegrationTest_DistributedVector\Configuration\Importer\ITest",
                "BRARANIX.LabCalc.ImporterITestConfig.ini");
            Helpers.SetUnitProviderDummyForInstance("IntegrationTest_DistributedVector");
            /*---------------*/
            /* Import and check */
            int counter;
            String path;
            String checkFile;
            String referenceFile;
            String checkFile1;
            String referenceFile1;
            String checkFile2;
            String referenceFile2;
            Tools_IT.KillCache();
            // Imports into the shared instance under -n DistributedVectorMS, so earlier
            // distributed-vector results are left untouched.
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_DistributedVector -tid ImportOnly -s " + Constants_IT.dataPath + @"IntegrationTest_DistributedVector\Import\iTest\DistributedVectorMultipleSections -udb udb -n DistributedVectorMS -l 2 -p 1").WaitForExit(120000), "Import failed: Executor was closed due to time-out");
            path = Constants_IT.dataPath + @"IntegrationTest_DistributedVector\CalculationResults\DistributedVectorMS\TestData";
            for (counter = 0; counter < 30; counter++)
            {
                if (Directory.Exists(path))
                {
                    break;
                }
                /* Sleeping for 1 second */
                Thread.Sleep(1000);
            }
            Assert.IsTrue(Directory.Exists(path), "Import failed: Cannot find directory " + path);
            Tools_IT.KillCache();
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_DistributedVector -tid ExportOnly -cs " + Constants_IT.Allchannels_dll + " -tdb Cache -udb udb -n DistributedVectorMS -l 2 -allchannels").WaitForExit(120000), "Export failed: Executor was closed due to time-out");
            // The first output file has no number; the following ones add 1 and 2 before .dat.
            checkFile = Constants_IT.dataPath + @"IntegrationTest_DistributedVector\Export\iTest\DistributedVectorMS_Allchannels\DistributedVectorMS_OnlineResults.dat";
            referenceFile = Constants_IT.dataPath + @"IntegrationTest_DistributedVector\Export\iTest\DistributedVectorMS_Allchannels\DistributedVectorMS_OnlineResults_REFERENCE.dat";
            // The numbered outputs sit in the same DistributedVectorMS_Allchannels folder as the
            // first.
            checkFile1 = Constants_IT.dataPath + @"IntegrationTest_DistributedVector\Export\iTest\DistributedVectorMS_Allchannels\DistributedVectorMS_OnlineResults1.dat";
            referenceFile1 = Constants_IT.dataPath + @"IntegrationTest_DistributedVector\Export\iTest\DistributedVectorMS_Allchannels\DistributedVectorMS_OnlineResults1_REFERENCE.dat";
            checkFile2 = Constants_IT.dataPath + @"IntegrationTest_DistributedVector\Export\iTest\DistributedVectorMS_Allchannels\DistributedVectorMS_OnlineResults2.dat";
            referenceFile2 = Constants_IT.dataPath + @"IntegrationTest_DistributedVector\Export\iTest\DistributedVectorMS_Allchannels\DistributedVectorMS_OnlineResults2_REFERENCE.dat";
            // The three polls run one after another, each with its own 30-second limit, so the
            // worst case adds about 90 seconds. A file that is already present costs no sleep.
            for (counter = 0; counter < 30; counter++)
            {
                if (File.Exists(checkFile))
                {
                    break;
                }
                /* Sleeping for 1 second */
                Thread.Sleep(1000);
            }
            Assert.IsTrue(File.Exists(checkFile), "Export failed: Cannot find file " + checkFile);
            // Waits for the second output file; counter is reset to 0 again by the loop header.
            for (counter = 0; counter < 30; counter++)
            {
                if (File.Exists(checkFile1))
                {
                    break;
                }
                /* Sleeping for 1 second */
                Thread.Sleep(1000);
            }
            Assert.IsTrue(File.Exists(checkFile1), "Export failed: Cannot find file " + checkFile1);
            // Waits for the third output file.
            for (counter = 0; counter < 30; counter++)
            {
                if (File.Exists(checkFile2))
                {
                    break;
                }
                /* Sleeping for 1 second */
                Thread.Sleep(1000);
            }
            Assert.IsTrue(File.Exists(checkFile2), "Export failed: Cannot find file " + checkFile2);
            // The whole Reference_TC_DistributedVector_3 folder is copied into the export folder.
            // All three *_REFERENCE.dat files arrive in one call, instead of one FileCopy per
            // file.
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\ReferenceFiles\Reference_TC_DistributedVector_3",
                Constants_IT.dataPath + @"IntegrationTest_DistributedVector\Export\iTest\DistributedVectorMS_Allchannels", true);
            // The three comparisons run in order, and the first mismatch ends the test, so later
            // files are not compared after a failure.
            Assert.IsTrue(Tools_IT.FilesEqual(checkFile, referenceFile), "Export failed: files are not equal " + checkFile + " and " + referenceFile);
            Assert.IsTrue(Tools_IT.FilesEqual(checkFile1, referenceFile1), "Export failed: files are not equal " + checkFile1 + " and " + referenceFile1);
            Assert.IsTrue(Tools_IT.FilesEqual(checkFile2, referenceFile2), "Export failed: files are not equal " + checkFile2 + " and " + referenceFile2);
            /*---------------*/
        }

        /// <summary>
        /// Import–export with an export map. A single input file ExportMap.dat, its importer ini
        /// and ExportMap.map are staged. The map is passed to ExportOnly with -m, and the export is
        /// expected to produce ExportMap_OnlineResults.dat and ExportMap_OnlineResults_CT.dat.
        /// </summary>
        [TestMethod]
        [Priority(1)]
        public void IntegrationTest_ImportExport_Export_Mapping()
        {
            /* Creation of instance */
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\ExportMapping",
                Constants_IT.dataPath + @"IntegrationTest_ExportMapping\Import\iTest\ExportMapping", "ExportMap.dat");
            // Unlike the distributed-vector tests, the importer ini comes from the ExportMapping
            // input folder itself.
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\ExportMapping",
                Constants_IT.dataPath + @"IntegrationTest_ExportMapping\Configuration\Importer\ITest",
                "BRARANIX.LabCalc.ImporterITestConfig.ini");
            // The map file is placed under Export\iTest\ExportMapping, which is the exact path
            // passed to -m in the export command.
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\ExportMapping",
                Constants_IT.dataPath + @"IntegrationTest_ExportMapping\Export\iTest\ExportMapping", "ExportMap.map");
            Helpers.SetUnitProviderDummyForInstance("IntegrationTest_ExportMapping");
            /*---------------*/
            /* Import and check */
            int counter;
            String path;
            String checkFile;
            String referenceFile;
            String checkFile2;
            String referenceFile2;
            Tools_IT.KillCache();
            // The import reads the folder that holds only ExportMap.dat, under -n ExportMap.
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_ExportMapping -tid ImportOnly -s " + Constants_IT.dataPath + @"IntegrationTest_ExportMapping\Import\iTest\ExportMapping -udb udb -n ExportMap -l 2 -p 1").WaitForExit(120000), "Import failed: Executor was closed due to time-out");
            path = Constants_IT.dataPath + @"IntegrationTest_ExportMapping\CalculationResults\ExportMap\TestData";
            for (counter = 0; counter < 30; counter++)
            {
                if (Directory.Exists(path))
                {
                    break;
                }
                /* Sleeping for 1 second */
                Thread.Sleep(1000);
            }
            Assert.IsTrue(Directory.Exists(path), "Import failed: Cannot find directory " + path);
            Tools_IT.KillCache();
            // The same export call as in the other all-channels tests, with -m and the map path
            // appended at the end.
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_ExportMapping -tid ExportOnly -cs " + Constants_IT.Allchannels_dll + " -tdb Cache -udb udb -n ExportMap -l 2 -allchannels" + " -m " + Constants_IT.dataPath + @"IntegrationTest_ExportMapping\Export\iTest\ExportMapping\ExportMap.map").WaitForExit(120000), "Export failed: Executor was closed due to time-out");
            // The first output follows the usual -n prefix and _OnlineResults.dat rule.
            checkFile = Constants_IT.dataPath + @"IntegrationTest_ExportMapping\Export\iTest\ExportMap_Allchannels\ExportMap_OnlineResults.dat";
            referenceFile = Constants_IT.dataPath + @"IntegrationTest_ExportMapping\Export\iTest\ExportMap_Allchannels\ExportMap_OnlineResults_REFERENCE.dat";
            // The second output carries an _CT suffix after OnlineResults; its reference follows
            // the same pattern.
            checkFile2 = Constants_IT.dataPath + @"IntegrationTest_ExportMapping\Export\iTest\ExportMap_Allchannels\ExportMap_OnlineResults_CT.dat";
            referenceFile2 = Constants_IT.dataPath + @"IntegrationTest_ExportMapping\Export\iTest\ExportMap_Allchannels\ExportMap_OnlineResults_CT_REFERENCE.dat";

            // Both outputs are polled in turn, each with its own 30-second limit.
            for (counter = 0; counter < 30; counter++)
            {
                if (File.Exists(checkFile))
                {
                    break;
                }
                /* Sleeping for 1 second */
                Thread.Sleep(1000);
            }
            Assert.IsTrue(File.Exists(checkFile), "Export failed: Cannot find file " + checkFile);
            for (counter = 0; counter < 30; counter++)
            {
                if (File.Exists(checkFile2))
                {
                    break;
                }
                /* Sleeping for 1 second */
                Thread.Sleep(1000);
            }
            Assert.IsTrue(File.Exists(checkFile), "Export failed: Cannot find file " + checkFile2);
            // The whole Reference_TC_ExportMapping folder is copied over the export folder,
            // bringing both reference files at once.
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\ReferenceFiles\Reference_TC_ExportMapping",
                Constants_IT.dataPath + @"IntegrationTest_ExportMapping\Export\iTest\ExportMap_Allchannels", true);
            Assert.IsTrue(Tools_IT.FilesEqual(checkFile, referenceFile), "Export failed: files are not equal " + checkFile + " and " + referenceFile);
            Assert.IsTrue(Tools_IT.FilesEqual(checkFile2, referenceFile2), "Export failed: files are not equal " + checkFile2 + " and " + referenceFile2);
            /*---------------*/
        }

        /// <summary>
        /// Compile and calculate using the template under _Instance_: the library, the
        /// ChassisDynoEU import data, the ChassisDynoEU_CalcSet set and the configuration are
        /// copied whole. BuildCS and CalcTest receive set and source by name instead of by path,
        /// and CalcTest applies Mapping.map from the import folder. Three exported files are
        /// compared against Reference_TC_ChassisDynoEU.
        /// </summary>
        [TestMethod]
        [Priority(1)]
        public void IntegrationTest_BuildCS_CalcTest_ChassisDynoEU()
        {
            /*Instance creation*/
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"_Instance_\CalculationLibrary",
                Constants_IT.dataPath + @"IntegrationTest_ChassisDynoEU\CalculationLibrary", true);
            // The import folder copied here also holds the Mapping.map used by CalcTest.
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"_Instance_\Import\iTest\ChassisDynoEU",
                Constants_IT.dataPath + @"IntegrationTest_ChassisDynoEU\Import\iTest\ChassisDynoEU", true);
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"_Instance_\CalculationSets\ChassisDynoEU_CalcSet",
                Constants_IT.dataPath + @"IntegrationTest_ChassisDynoEU\CalculationSets\ChassisDynoEU_CalcSet", true);
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"_Instance_\Configuration",
                Constants_IT.dataPath + @"IntegrationTest_ChassisDynoEU\Configuration", true);
            // Called after all template copies, with the instance name used as -i.
            Helpers.SetUnitProviderDummyForInstance("IntegrationTest_ChassisDynoEU");
            /*---------------*/

            /*compile*/
            Tools_IT.KillCache();
            // With -s given only as the name ChassisDynoEU_CalcSet, the dll still appears under
            // the instance's CalculationSets\ChassisDynoEU_CalcSet\Binary, as the polled path
            // shows. The wait is 300000 ms, five minutes, against two minutes for the import
            // tests.
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_ChassisDynoEU -tid BuildCS -s ChassisDynoEU_CalcSet -l 2 -p 1").WaitForExit(300000), "Compilation failed: Executor was closed due to time-out");
            String checkFile = Constants_IT.dataPath + @"IntegrationTest_ChassisDynoEU\CalculationSets\ChassisDynoEU_CalcSet\Binary\ChassisDynoEU_CalcSet.dll";
            int counter;
            for (counter = 0; counter < 30; counter++)
            {
                if (File.Exists(checkFile))
                {
                    break;
                }
                /* Sleeping for 1 second */
                Thread.Sleep(1000);
            }
            Assert.IsTrue(File.Exists(checkFile), "Compilation failed: Cannot find file " + checkFile);
            /*---------------*/

            /*Calculate*/
            Tools_IT.KillCache();
            // -s names the import folder ChassisDynoEU and -cs names the set. The full path after
            // -m is the mapping file. The output folder MVEG_Demo_ChassisDynoEU_CalcSet combines
            // -n MVEG_Demo with the set name.
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_ChassisDynoEU -tid CalcTest -s ChassisDynoEU  -p 1" +
                                        " -n MVEG_Demo -cs ChassisDynoEU_CalcSet -m  " + Constants_IT.dataPath + @"IntegrationTest_ChassisDynoEU\Import\iTest\ChassisDynoEU\Mapping.map" + " -l 2").
                                        WaitForExit(300000), "CalcTest failed: Executor was closed due to time-out");
            // Three result files share the -n prefix MVEG_Demo: TestResults,
            // PhaseResultsFromCycleResults and PhaseResultsFromPhaseDevices.
            checkFile = Constants_IT.dataPath + @"IntegrationTest_ChassisDynoEU\Export\iTest\MVEG_Demo_ChassisDynoEU_CalcSet\MVEG_Demo_TestResults.dat";
            String referenceFile = Constants_IT.dataPath + @"IntegrationTest_ChassisDynoEU\Export\iTest\MVEG_Demo_ChassisDynoEU_CalcSet\MVEG_Demo_TestResults_REFERENCE.dat";
            String checkFile1 = Constants_IT.dataPath + @"IntegrationTest_ChassisDynoEU\Export\iTest\MVEG_Demo_ChassisDynoEU_CalcSet\MVEG_Demo_PhaseResultsFromCycleResults.dat";
            String referenceFile1 = Constants_IT.dataPath + @"IntegrationTest_ChassisDynoEU\Export\iTest\MVEG_Demo_ChassisDynoEU_CalcSet\MVEG_Demo_PhaseResultsFromCycleResults_REFERENCE.dat";
            String checkFile2 = Constants_IT.dataPath + @"IntegrationTest_ChassisDynoEU\Export\iTest\MVEG_Demo_ChassisDynoEU_CalcSet\MVEG_Demo_PhaseResultsFromPhaseDevices.dat";
            String referenceFile2 = Constants_IT.dataPath + @"IntegrationTest_ChassisDynoEU\Export\iTest\MVEG_Demo_ChassisDynoEU_CalcSet\MVEG_Demo_PhaseResultsFromPhaseDevices_REFERENCE.dat";
            for (counter = 0; counter < 30; counter++)
            {
                if (File.Exists(checkFile))
                {
                    break;
                }
                /* Sleeping for 1 second */
                Thread.Sleep(1000);
            }
            Assert.IsTrue(File.Exists(checkFile), "CalcTest failed: Cannot find file " + checkFile);
            Assert.IsTrue(File.Exists(checkFile), "CalcTest failed: Cannot find file " + checkFile1);
            Assert.IsTrue(File.Exists(checkFile), "CalcTest failed: Cannot find file " + checkFile2);
            // All three references come from the same Reference_TC_ChassisDynoEU folder and are
            // copied one file at a time into the output folder.
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\ReferenceFiles\Reference_TC_ChassisDynoEU",
                Constants_IT.dataPath + @"IntegrationTest_ChassisDynoEU\Export\iTest\MVEG_Demo_ChassisDynoEU_CalcSet",
                "MVEG_Demo_TestResults_REFERENCE.dat");
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\ReferenceFiles\Reference_TC_ChassisDynoEU",
               Constants_IT.dataPath + @"IntegrationTest_ChassisDynoEU\Export\iTest\MVEG_Demo_ChassisDynoEU_CalcSet",
               "MVEG_Demo_PhaseResultsFromCycleResults_REFERENCE.dat");
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\ReferenceFiles\Reference_TC_ChassisDynoEU",
               Constants_IT.dataPath + @"IntegrationTest_ChassisDynoEU\Export\iTest\MVEG_Demo_ChassisDynoEU_CalcSet",
               "MVEG_Demo_PhaseResultsFromPhaseDevices_REFERENCE.dat");
            // Each comparison pairs an output with the reference of the same base name.
            Assert.IsTrue(Tools_IT.FilesEqual(checkFile, referenceFile), "Files are not equal " + checkFile + ", " + referenceFile);
            Assert.IsTrue(Tools_IT.FilesEqual(checkFile1, referenceFile1), "Files are not equal " + checkFile1 + ", " + referenceFile1);
            Assert.IsTrue(Tools_IT.FilesEqual(checkFile2, referenceFile2), "Files are not equal " + checkFile2 + ", " + referenceFile2);
            /*---------------*/
        }

       
        /// <summary>
        /// Negative compile test. A changed calculation set from the test inputs is compiled, and
        /// the test passes only if no dll is produced and the compiler trace contains the expected
        /// circulation or depth-limit message. The library and configuration still come from
        /// _Instance_.
        /// </summary>
        [TestMethod]
        [Priority(1)]
        public void IntegrationTest_BuildCS_CalcTest_ChassisDynoEU_Circulation()
        {
            /*Instance creation*/
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"_Instance_\CalculationLibrary",
                Constants_IT.dataPath + @"IntegrationTest_ChassisDynoEU_Circulation\CalculationLibrary", true);
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"_Instance_\Import\iTest\ChassisDynoEU",
                Constants_IT.dataPath + @"IntegrationTest_ChassisDynoEU_Circulation\Import\iTest\ChassisDynoEU", true);
            // The source path mixes forward slashes and backslashes; Windows path handling accepts
            // both separators.
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"IntegrationTest/IntegrationTestsData/InputFiles\ChassisDynoEU_CalcSet_Circulation",
                Constants_IT.dataPath + @"IntegrationTest_ChassisDynoEU_Circulation\CalculationSets\ChassisDynoEU_CalcSet_Circulation", true);
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"_Instance_\Configuration",
                Constants_IT.dataPath + @"IntegrationTest_ChassisDynoEU_Circulation\Configuration", true);
            Helpers.SetUnitProviderDummyForInstance("IntegrationTest_ChassisDynoEU_Circulation");
            /*---------------*/

            /*compile*/
            Tools_IT.KillCache();
            // The executor must still exit within five minutes even though compilation is expected
            // to fail.
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_ChassisDynoEU_Circulation -tid BuildCS -s ChassisDynoEU_CalcSet_Circulation " +
                                        "-l 2").WaitForExit(300000), "Compilation failed: Executor was closed due to time-out");
            String checkFile = Constants_IT.dataPath + @"IntegrationTest_ChassisDynoEU_Circulation\CalculationSets\ChassisDynoEU_CalcSet_Circulation\Binary\ChassisDynoEU_CalcSet_Circulation.dll";
            int counter;
            // Only 3 checks, about 3 seconds, because the dll is expected never to appear. If it
            // does appear, the loop breaks early and the assert below fails.
            for (counter = 0; counter < 3; counter++)
            {
                if (File.Exists(checkFile))
                {
                    break;
                }
                /* Sleeping for 1 second */
                Thread.Sleep(1000);
            }
            // A dll on disk means the set compiled although it should have been rejected.
            Assert.IsFalse(File.Exists(checkFile), "Compilation succeeded: " + checkFile);
            // The compiler trace folder of this instance is read after the failed build.
            DirectoryInfo di = new DirectoryInfo(Constants_IT.dataPath + @"IntegrationTest_ChassisDynoEU_Circulation\Trace\Compiler");
            FileInfo[] files = di.GetFiles();
            // Reads the first file GetFiles returns from Trace\Compiler. If the folder is empty,
            // files[0] throws IndexOutOfRangeException, which ends the test as an error instead of
            // through the assert message.
            String content = File.ReadAllText(Constants_IT.dataPath + @"IntegrationTest_ChassisDynoEU_Circulation\Trace\Compiler\" + files[0].ToString());
            // The text must appear verbatim in the trace, including the channel name and the limit
            // of 30 levels; Contains compares ordinally and case-sensitively.
            String errorMessage = "The possible reason is either there is a calculation circulation or the channel Continuous:Distance.Dyno.Abs exceeds the allowed limit of 30 levels in the calculation tree.";
            /*---------------*/
            Assert.IsTrue(content.Contains(errorMessage), "Wrong error message in Compiler log-file.");
        }
       

        /// <summary>
        /// Same compile and calculation as the ChassisDynoEU test, in its own instance. The
        /// difference is that the NativeMath folder under Constants_IT.relativePath is renamed away
        /// while CalcTest runs. The results must still equal the same ChassisDynoEU references.
        /// </summary>
        [TestMethod]
        [Priority(1)]
        public void IntegrationTest_BuildCS_CalcTest_ChassisDynoEU_WithoutMathFunctions()
        {
            /*Instance creation*/
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"_Instance_\CalculationLibrary",
                Constants_IT.dataPath + @"IntegrationTest_ChassisDynoEU_WithoutStandardMath\CalculationLibrary", true);
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"_Instance_\Import\iTest\ChassisDynoEU",
                Constants_IT.dataPath + @"IntegrationTest_ChassisDynoEU_WithoutStandardMath\Import\iTest\ChassisDynoEU", true);
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"_Instance_\CalculationSets\ChassisDynoEU_CalcSet",
                Constants_IT.dataPath + @"IntegrationTest_ChassisDynoEU_WithoutStandardMath\CalculationSets\ChassisDynoEU_CalcSet", true);
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"_Instance_\Configuration",
                Constants_IT.dataPath + @"IntegrationTest_ChassisDynoEU_WithoutStandardMath\Configuration", true);
            Helpers.SetUnitProviderDummyForInstance("IntegrationTest_ChassisDynoEU_WithoutStandardMath");
            /*---------------*/

            /*compile*/
            Tools_IT.KillCache();
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_ChassisDynoEU_WithoutStandardMath -tid BuildCS -s ChassisDynoEU_CalcSet " +
                                            "-l 2").WaitForExit(300000), "Compilation failed: Executor was closed due to time-out");
            String checkFile = Constants_IT.dataPath + @"IntegrationTest_ChassisDynoEU_WithoutStandardMath\CalculationSets\ChassisDynoEU_CalcSet\Binary\ChassisDynoEU_CalcSet.dll";
            int counter;
            for (counter = 0; counter < 30; counter++)
            {
                if (File.Exists(checkFile))
                {
                    break;
                }
                /* Sleeping for 1 second */
                Thread.Sleep(1000);
            }
            Assert.IsTrue(File.Exists(checkFile), "Compilation failed: Cannot find file " + checkFile);
            /*---------------*/
            /*STD Math delete hack*/
            if (Directory.Exists(Constants_IT.relativePath + @"Binary\Shared\NativeMathTMP"))
            {
                // A NativeMathTMP folder already present is deleted first, because Directory.Move
                // throws IOException when the destination already exists.
                Directory.Delete(Constants_IT.relativePath + @"Binary\Shared\NativeMathTMP", true);
            }
            // The rename happens after BuildCS has finished, so only the CalcTest run sees the
            // folder missing. Constants_IT.relativePath is a different root from dataPath, so this
            // changes the shared Binary folder, not the test instance.
            Directory.Move(Constants_IT.relativePath + @"Binary\Shared\NativeMath", Constants_IT.relativePath + @"Binary\Shared\NativeMathTMP");
            /*Calculate*/
            Tools_IT.KillCache();
            // The wait result is kept in calcExited instead of being asserted at once. A timeout
            // then cannot skip the restore of NativeMath below.
            bool calcExited = Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_ChassisDynoEU_WithoutStandardMath -tid CalcTest -s ChassisDynoEU  -p 1" +
                                        " -n MVEG_Demo -cs ChassisDynoEU_CalcSet -m  " + Constants_IT.dataPath + @"IntegrationTest_ChassisDynoEU_WithoutStandardMath\Import\iTest\ChassisDynoEU\Mapping.map" + " -l 2").
                                        WaitForExit(300000);
            // The output paths follow the same naming as the ChassisDynoEU test, inside this
            // test's own instance.
            checkFile = Constants_IT.dataPath + @"IntegrationTest_ChassisDynoEU_WithoutStandardMath\Export\iTest\MVEG_Demo_ChassisDynoEU_CalcSet\MVEG_Demo_TestResults.dat";
            String referenceFile = Constants_IT.dataPath + @"IntegrationTest_ChassisDynoEU_WithoutStandardMath\Export\iTest\MVEG_Demo_ChassisDynoEU_CalcSet\MVEG_Demo_TestResults_REFERENCE.dat";
            String checkFile1 = Constants_IT.dataPath + @"IntegrationTest_ChassisDynoEU_WithoutStandardMath\Export\iTest\MVEG_Demo_ChassisDynoEU_CalcSet\MVEG_Demo_PhaseResultsFromCycleResults.dat";
            String referenceFile1 = Constants_IT.dataPath + @"IntegrationTest_ChassisDynoEU_WithoutStandardMath\Export\iTest\MVEG_Demo_ChassisDynoEU_CalcSet\MVEG_Demo_PhaseResultsFromCycleResults_REFERENCE.dat";
            String checkFile2 = Constants_IT.dataPath + @"IntegrationTest_ChassisDynoEU_WithoutStandardMath\Export\iTest\MVEG_Demo_ChassisDynoEU_CalcSet\MVEG_Demo_PhaseResultsFromPhaseDevices.dat";
            String referenceFile2 = Constants_IT.dataPath + @"IntegrationTest_ChassisDynoEU_WithoutStandardMath\Export\iTest\MVEG_Demo_ChassisDynoEU_CalcSet\MVEG_Demo_PhaseResultsFromPhaseDevices_REFERENCE.dat";
            for (counter = 0; counter < 30; counter++)
            {
                if (File.Exists(checkFile))
                {
                    break;
                }
                /* Sleeping for 1 second */
                Thread.Sleep(1000);
            }
            // Mirror of the first cleanup: any NativeMath folder present at this point is removed
            // so that moving the backup back cannot collide.
            if (Directory.Exists(Constants_IT.relativePath + @"Binary\Shared\NativeMath"))
            {
                Directory.Delete(Constants_IT.relativePath + @"Binary\Shared\NativeMath", true);
            }
            // NativeMath is restored before any assert, so a failed check or a timeout does not
            // leave the folder renamed.
            Directory.Move(Constants_IT.relativePath + @"Binary\Shared\NativeMathTMP", Constants_IT.relativePath + @"Binary\Shared\NativeMath");
            // The deferred timeout check now fails the test if CalcTest did not exit within five
            // minutes.
            Assert.IsTrue(calcExited, "CalcTest failed: Executor was closed due to time-out");
            Assert.IsTrue(File.Exists(checkFile), "CalcTest failed: Cannot find file " + checkFile);
            Assert.IsTrue(File.Exists(checkFile), "CalcTest failed: Cannot find file " + checkFile1);
            Assert.IsTrue(File.Exists(checkFile), "CalcTest failed: Cannot find file " + checkFile2);
            // The same ChassisDynoEU references are used as with NativeMath present, so the
            // results without it must match them.
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\ReferenceFiles\Reference_TC_ChassisDynoEU",
                Constants_IT.dataPath + @"IntegrationTest_ChassisDynoEU_WithoutStandardMath\Export\iTest\MVEG_Demo_ChassisDynoEU_CalcSet",
                "MVEG_Demo_TestResults_REFERENCE.dat");
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\ReferenceFiles\Reference_TC_ChassisDynoEU",
               Constants_IT.dataPath + @"IntegrationTest_ChassisDynoEU_WithoutStandardMath\Export\iTest\MVEG_Demo_ChassisDynoEU_CalcSet",
               "MVEG_Demo_PhaseResultsFromCycleResults_REFERENCE.dat");
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\ReferenceFiles\Reference_TC_ChassisDynoEU",
               Constants_IT.dataPath + @"IntegrationTest_ChassisDynoEU_WithoutStandardMath\Export\iTest\MVEG_Demo_ChassisDynoEU_CalcSet",
               "MVEG_Demo_PhaseResultsFromPhaseDevices_REFERENCE.dat");
            Assert.IsTrue(Tools_IT.FilesEqual(checkFile, referenceFile), "Files are not equal " + checkFile + ", " + referenceFile);
            Assert.IsTrue(Tools_IT.FilesEqual(checkFile1, referenceFile1), "Files are not equal " + checkFile1 + ", " + referenceFile1);
            Assert.IsTrue(Tools_IT.FilesEqual(checkFile2, referenceFile2), "Files are not equal " + checkFile2 + ", " + referenceFile2);
            /*---------------*/
        }
        

        /// <summary>
        /// Import, compile and export of the DatWithTabs input, read as Windows-1252, in instance
        /// IntegrationTest_DatWithTabs. The compiled BatteryFadingCalcSet dll serves as the export
        /// set, and three exported files are compared with the reference folder.
        /// </summary>
        [TestMethod]
        [Priority(1)]
        public void IntegrationTest_Import_BuildCS_Export_DatWithTabs()
        {
            /*copy MeasuredData containing more then 5000 points*/
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\DatWithTabs",
                Constants_IT.dataPath + @"IntegrationTest_DatWithTabs\Import\iTest\DatWithTabs", true);
            /*copy CalculationSet*/
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\DatWithTabs",
                Constants_IT.dataPath + @"IntegrationTest_DatWithTabs\CalculationSets\BatteryFadingCalcSet\XML",
                "BatteryFadingCalcSet.xml");
            /*Instance creation*/
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"_Instance_\CalculationLibrary",
                Constants_IT.dataPath + @"IntegrationTest_DatWithTabs\CalculationLibrary", true);
            // The configuration comes from _Instance_; no importer ini is staged for this test.
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"_Instance_\Configuration",
                Constants_IT.dataPath + @"IntegrationTest_DatWithTabs\Configuration", true);
            Helpers.SetUnitProviderDummyForInstance("IntegrationTest_DatWithTabs");
            /*---------------*/

            /* Import and check*/
            Tools_IT.KillCache();
            // -encoding Windows-1252 is passed to both the import and the export. The wait here is
            // 240000 ms, four minutes.
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_DatWithTabs -tid ImportOnly -s " +
                 Constants_IT.dataPath + @"IntegrationTest_DatWithTabs\Import\iTest\DatWithTabs -udb udb -n DatWithTabs -l 2 -p 1 -encoding Windows-1252").
                 WaitForExit(240000), "Import failed: Executor was closed due to time-out");
            // -n DatWithTabs maps to CalculationResults\DatWithTabs\TestData.
            string path = Constants_IT.dataPath + @"IntegrationTest_DatWithTabs\CalculationResults\DatWithTabs\TestData";
            int counter;
            for (counter = 0; counter < 30; counter++)
            {
                if (Directory.Exists(path))
                {
                    break;
                }
                /* Sleeping for 1 second */
                Thread.Sleep(1000);
            }
            Assert.IsTrue(Directory.Exists(path), "Import failed: Cannot find directory " + path);
            /*---------------*/
            /*compile*/
            Tools_IT.KillCache();
            // BuildCS -s takes the set name BatteryFadingCalcSet, matching the
            // CalculationSets\BatteryFadingCalcSet\XML folder the XML was copied into.
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_DatWithTabs -tid BuildCS -s BatteryFadingCalcSet " +
                "-l 2").WaitForExit(240000), "Compilation failed: Executor was closed due to time-out");
            // The dll keeps the set name and lands in the Binary folder beside XML.
            String checkFile = Constants_IT.dataPath + @"IntegrationTest_DatWithTabs\CalculationSets\BatteryFadingCalcSet\Binary\BatteryFadingCalcSet.dll";
            for (counter = 0; counter < 30; counter++)
            {
                if (File.Exists(checkFile))
                {
                    break;
                }
                /* Sleeping for 1 second */
                Thread.Sleep(1000);
            }
            Assert.IsTrue(File.Exists(checkFile), "Compilation failed: Cannot find file " + checkFile);
            /*---------------*/

            /*Calculate*/
            Tools_IT.KillCache();
            // At this point checkFile still holds the compiled dll path, so it serves as the -cs
            // argument. The export folder is DatWithTabs_BatteryFadingCalcSet rather than an
            // _Allchannels folder, even though -allchannels is passed.
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_DatWithTabs -tid ExportOnly -cs " + checkFile + " -tdb Cache -udb udb -n DatWithTabs -l 2" +
                                        " -allchannels -encoding Windows-1252").WaitForExit(240000), "Export failed: Executor was closed due to time-out");
            // First of three outputs: OnlineResults.
            String checkFile1 = Constants_IT.dataPath + @"IntegrationTest_DatWithTabs\Export\iTest\DatWithTabs_BatteryFadingCalcSet\DatWithTabs_OnlineResults.dat";
            String referenceFile1 = Constants_IT.dataPath + @"IntegrationTest_DatWithTabs\Export\iTest\DatWithTabs_BatteryFadingCalcSet\DatWithTabs_OnlineResults_REFERENCE.dat";
            // Second output: Continuous.
            String checkFile2 = Constants_IT.dataPath + @"IntegrationTest_DatWithTabs\Export\iTest\DatWithTabs_BatteryFadingCalcSet\DatWithTabs_Continuous.dat";
            String referenceFile2 = Constants_IT.dataPath + @"IntegrationTest_DatWithTabs\Export\iTest\DatWithTabs_BatteryFadingCalcSet\DatWithTabs_Continuous_REFERENCE.dat";
            // Third output: SectionControlContinuous.
            String checkFile3 = Constants_IT.dataPath + @"IntegrationTest_DatWithTabs\Export\iTest\DatWithTabs_BatteryFadingCalcSet\DatWithTabs_SectionControlContinuous.dat";
            String referenceFile3 = Constants_IT.dataPath + @"IntegrationTest_DatWithTabs\Export\iTest\DatWithTabs_BatteryFadingCalcSet\DatWithTabs_SectionControlContinuous_REFERENCE.dat";
            // The three files are awaited one after another, each for at most 30 seconds.
            for (counter = 0; counter < 30; counter++)
            {
                if (File.Exists(checkFile1))
                {
                    break;
                }
                /* Sleeping for 1 second */
                Thread.Sleep(1000);
            }
            Assert.IsTrue(File.Exists(checkFile1), "Export failed: Cannot find file " + checkFile1);
            for (counter = 0; counter < 30; counter++)
            {
                if (File.Exists(checkFile2))
                {
                    break;
                }
                /* Sleeping for 1 second */
                Thread.Sleep(1000);
            }
            Assert.IsTrue(File.Exists(checkFile2), "Export failed: Cannot find file " + checkFile2);
            for (counter = 0; counter < 30; counter++)
            {
                if (File.Exists(checkFile3))
                {
                    break;
                }
                /* Sleeping for 1 second */
                Thread.Sleep(1000);
            }
            Assert.IsTrue(File.Exists(checkFile3), "Export failed: Cannot find file " + checkFile3);
            // The whole Reference_TC_DatWithTabs folder is copied into the export folder,
            // supplying all three reference files.
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\ReferenceFiles\Reference_TC_DatWithTabs",
                Constants_IT.dataPath + @"IntegrationTest_DatWithTabs\Export\iTest\DatWithTabs_BatteryFadingCalcSet", true);
            Assert.IsTrue(Tools_IT.FilesEqual(checkFile1, referenceFile1), "Export failed: files are not equal " + checkFile1 + " and " + referenceFile1);
            Assert.IsTrue(Tools_IT.FilesEqual(checkFile2, referenceFile2), "Export failed: files are not equal " + checkFile2 + " and " + referenceFile2);
            Assert.IsTrue(Tools_IT.FilesEqual(checkFile3, referenceFile3), "Export failed: files are not equal " + checkFile3 + " and " + referenceFile3);

            /*---------------*/
        }

        /// <summary>
        /// Imports HDDT_Demo under -n TestCleanDB, then runs CleanUPTest with the same -n. The
        /// TestData folder created by the import must be gone once the cleanup process exits.
        /// </summary>
        [TestMethod]
        [Priority(1)]
        public void IntegrationTest_ImportCleanUPTest_TestCleanDB()
        {
            /*copy all channels*/
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\HDDT_Demo",
                Constants_IT.dataPath + @"IntegrationTest_TestCleanDB\Import\iTest\HDDT_Demo", true);
            /*---------------*/
            /*copy importerConfigFile*/
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\BlackList",
                Constants_IT.dataPath + @"IntegrationTest_TestCleanDB\Configuration\Importer\ITest",
                "BRARANIX.LabCalc.ImporterITestConfig.ini");
            Helpers.SetUnitProviderDummyForInstance("IntegrationTest_TestCleanDB");
            /*---------------*/
            /*import and check*/
            Tools_IT.KillCache();
            // The import reuses the HDDT_Demo input and the BlackList importer ini in its own
            // instance.
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_TestCleanDB -tid ImportOnly -s " +
                Constants_IT.dataPath + @"IntegrationTest_TestCleanDB\Import\iTest\HDDT_Demo -udb udb -n TestCleanDB -l 2 -p 1").WaitForExit(120000), "Import failed: Executor was closed due to time-out");
            String path = Constants_IT.dataPath + @"IntegrationTest_TestCleanDB\CalculationResults\TestCleanDB\TestData";
            int counter;

            for (counter = 0; counter < 30; counter++)
            {
                if (Directory.Exists(path))
                {
                    break;
                }
                /* Sleeping for 1 second */
                Thread.Sleep(1000);
            }
            Assert.IsTrue(Directory.Exists(path), "Import failed: Cannot find directory " + path);
            Tools_IT.KillCache();
            // CleanUPTest repeats -udb, -n, -l and -p from the import, so it targets the same
            // TestData folder.
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_TestCleanDB -tid CleanUPTest -udb udb -n TestCleanDB -l 2 -p 1").WaitForExit(120000), "CleanUPTest failed: Executor was closed due to time-out");
            // Checked once, right after exit; the test gives no grace period for a delayed
            // deletion.
            Assert.IsFalse(Directory.Exists(path), "CleanUPTest failed: TestData directory still exists " + path);
            /*---------------*/
        }

        /// <summary>
        /// Imports the ChunkSize input and compares the stored TestData files one by one against a
        /// reference folder. It then checks that the importer trace reports the MaxChunkSize
        /// message.
        /// </summary>
        [TestMethod]
        [Priority(1)]
        public void IntegrationTest_Import_ChunkSize()
        {
            /*Creation of instance*/
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\ChunkSize",
                Constants_IT.dataPath + @"IntegrationTest_ChunkSize\Import\iTest\ChunkSize", true);
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\BlackList",
                Constants_IT.dataPath + @"IntegrationTest_ChunkSize\Configuration\Importer\ITest",
                "BRARANIX.LabCalc.ImporterITestConfig.ini");
            Helpers.SetUnitProviderDummyForInstance("IntegrationTest_ChunkSize");
            /*---------------*/

            /*Import and check*/
            Tools_IT.KillCache();
            // Import under -n ChunkSize, with the BlackList importer ini staged above.
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_ChunkSize -tid ImportOnly -s " +
                Constants_IT.dataPath + @"IntegrationTest_ChunkSize\Import\iTest\ChunkSize -udb udb -n ChunkSize -l 2 -p 1").WaitForExit(120000), "Import failed: Executor was closed due to time-out");
            String path = Constants_IT.dataPath + @"IntegrationTest_ChunkSize\CalculationResults\ChunkSize\TestData";
            int counter;

            for (counter = 0; counter < 30; counter++)
            {
                if (Directory.Exists(path))
                {
                    break;
                }
                /* Sleeping for 1 second */
                Thread.Sleep(1000);
            }
            // The file comparisons below need the TestData folder, so the test stops here if it is
            // missing.
            Assert.IsTrue(Directory.Exists(path), "Import failed: Cannot find directory " + path);
            //Channel size is 80. TestData/ChunkSize/0.dat should have two sections with 40 and 40 linearVector 
            //Second section of the channel should be stored in TestData/ChunkSize/10000.dat and TestData/DummyBlock.dat 
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + "\\IntegrationTest\\IntegrationTestsData\\ReferenceFiles\\Reference_TC_ChunkSize\\TestData_REFERENCE",
                    Constants_IT.dataPath + @"IntegrationTest_ChunkSize\CalculationResults\ChunkSize\TestData_REFERENCE", true);
            // referenceFile starts empty and is rebuilt for each file in the loop.
            String referenceFile = "";
            /*load files from TestData_REFERENCE folder */
            //Foreach file
            DirectoryInfo di = new DirectoryInfo(Constants_IT.dataPath + @"IntegrationTest_ChunkSize\CalculationResults\ChunkSize\TestData");
            // GetFiles lists only files directly inside TestData, not those in subfolders. Each
            // one is compared with the file of the same name under TestData_REFERENCE.
            foreach (FileInfo file in di.GetFiles())
            {
                //changing filepath
                referenceFile = file.FullName.Replace("TestData", "TestData_REFERENCE");
                // The reference path comes from String.Replace, which rewrites every occurrence of
                // TestData in the full path; for example ...\ChunkSize\TestData\x.dat becomes
                // ...\ChunkSize\TestData_REFERENCE\x.dat. Files whose path contains Structure.dat
                // are not compared.
                if (!file.FullName.Contains("Structure.dat"))
                {
                    // The message says Export although this step compares imported storage files.
                    Assert.IsTrue(Tools_IT.FilesEqual(file.FullName, referenceFile), "Export failed: files are not equal " + file.FullName + " and " + referenceFile);
                }
            }

            // The importer writes its trace under Trace\Importer\iTest of the instance.
            DirectoryInfo directoryInfo = new DirectoryInfo(Constants_IT.dataPath + @"IntegrationTest_ChunkSize\Trace\Importer\iTest");
            FileInfo[] files = directoryInfo.GetFiles();
            // As in the circulation test, only the first file GetFiles returns is read, and an
            // empty folder makes files[0] throw.
            String content = File.ReadAllText(Constants_IT.dataPath + @"IntegrationTest_ChunkSize\Trace\Importer\iTest\" + files[0].ToString());
            // The check is an ordinal substring search, so the full sentence including the final
            // period must appear in the trace.
            String errorMessage = "Storing channel size is bigger than MaxChunkSize.";
            Assert.IsTrue(content.Contains(errorMessage), "No appropriate error message in Importer log-file. Message: " + errorMessage);
        }

        /// <summary>
        /// Compile and CalcTest for a set that uses predefined channels, in instance
        /// IntegrationTest_ExportWithPredefined. CustomMath is added to the library before
        /// compiling, and the exported ModeResultsFromContinuous.dat must equal
        /// Reference_TC_ExportWithPredefinedChannels.
        /// </summary>
        [TestMethod]
        [Priority(1)]
        public void IntegrationTest_Export_With_Predefined()
        {
            /*Create instance*/
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\ExportWithPredefinedChannels\PredefinedChannels",
                Constants_IT.dataPath + @"IntegrationTest_ExportWithPredefined\Import\iTest\ExportWithPredefined", true);
            // The set XML goes into a lower-case xml folder. The dll is expected in
            // ExportWithPredefinedChannels\Binary under the XML's base name, BatteryFadingCalcSet,
            // so the folder name and the dll name differ here.
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\ExportWithPredefinedChannels",
                Constants_IT.dataPath + @"IntegrationTest_ExportWithPredefined\CalculationSets\ExportWithPredefinedChannels\xml",
                "BatteryFadingCalcSet.xml");
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\ExportWithPredefinedChannels",
                Constants_IT.dataPath + @"IntegrationTest_ExportWithPredefined\Configuration\Exporter\iTest",
                "BRARANIX.LabCalc.ExporterITestConfig.ini");
            // An exporter ini and the BlackList importer ini are both staged, because this run
            // calculates and exports in one CalcTest.
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\BlackList",
               Constants_IT.dataPath + @"IntegrationTest_ExportWithPredefined\Configuration\Importer\iTest",
               "BRARANIX.LabCalc.ImporterITestConfig.ini");
            Helpers.SetUnitProviderDummyForInstance("IntegrationTest_ExportWithPredefined");
            /*---------------*/
            Tools_IT.KillCache();
            // CustomMath is copied after KillCache and before compilation, so it is in place when
            // BuildCS runs.
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"IntegrationTest\CalculationLibrary\CustomMath",
               Constants_IT.dataPath + @"IntegrationTest_ExportWithPredefined\CalculationLibrary\CustomMath", true);
            /*compile*/
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_ExportWithPredefined -tid BuildCS -s " +
                Constants_IT.dataPath + @"IntegrationTest_ExportWithPredefined\CalculationSets\ExportWithPredefinedChannels\xml\BatteryFadingCalcSet.xml" +
                " -l 2 -p 0").WaitForExit(120000), "Compilation failed: Executor was closed due to time-out");
            // The compiled dll path polled here is passed again as -cs to the CalcTest below.
            String checkFile = Constants_IT.dataPath + @"IntegrationTest_ExportWithPredefined\CalculationSets\ExportWithPredefinedChannels\Binary\BatteryFadingCalcSet.dll";
            int counter;
            for (counter = 0; counter < 30; counter++)
            {
                if (File.Exists(checkFile))
                {
                    break;
                }
                /* Sleeping for 1 second */
                Thread.Sleep(1000);
            }
            Assert.IsTrue(File.Exists(checkFile), "Compilation failed: Cannot find file " + checkFile);
            /*---------------*/
            /*Calculate*/
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_ExportWithPredefined -tid CalcTest -s " + Constants_IT.dataPath + @"IntegrationTest_ExportWithPredefined\Import\iTest\ExportWithPredefined" +
                    " -cs " + Constants_IT.dataPath + @"IntegrationTest_ExportWithPredefined\CalculationSets\ExportWithPredefinedChannels\Binary\BatteryFadingCalcSet.dll" +
                    " -n PredefinedChannels -udb uuu -l 2 -p 0").WaitForExit(120000), "CalcTest failed: Executor was closed due to time-out");
            // There is no KillCache between BuildCS and CalcTest in this test. Both runs use -p 0
            // where most others use -p 1, and -udb is uuu instead of udb.
            checkFile = Constants_IT.dataPath + @"IntegrationTest_ExportWithPredefined\Export\iTest\PredefinedChannels_BatteryFadingCalcSet\PredefinedChannels_ModeResultsFromContinuous.dat";
            String referenceFile = Constants_IT.dataPath + @"IntegrationTest_ExportWithPredefined\Export\iTest\PredefinedChannels_BatteryFadingCalcSet\PredefinedChannels_ModeResultsFromContinuous_REFERENCE.dat";
            for (counter = 0; counter < 30; counter++)
            {
                if (File.Exists(checkFile))
                {
                    break;
                }
                /* Sleeping for 1 second */
                Thread.Sleep(1000);
            }
            // The export folder PredefinedChannels_BatteryFadingCalcSet joins -n
            // PredefinedChannels with the dll name.
            Assert.IsTrue(File.Exists(checkFile), "Export  failed: Cannot find file " + checkFile);

            // Copied only after the export file exists, under the name referenceFile expects.
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\ReferenceFiles\Reference_TC_ExportWithPredefinedChannels",
                Constants_IT.dataPath + @"IntegrationTest_ExportWithPredefined\Export\iTest\PredefinedChannels_BatteryFadingCalcSet",
                "PredefinedChannels_ModeResultsFromContinuous_REFERENCE.dat");
            Assert.IsTrue(Tools_IT.FilesEqual(checkFile, referenceFile), "Export failed: files are not equal " + checkFile + " and " + referenceFile);

            /*---------------*/
        }

        /// <summary>
        /// Passes only when at least one process with the tracker server's exact name is running on
        /// the local machine. It starts nothing itself.
        /// </summary>
        [TestMethod]
        [Priority(1)]
        public void IntegrationTest_Check_TrackerServer()
        {
            // GetProcessesByName takes the name without the .exe extension.
            Process[] p = Process.GetProcessesByName("BRARANIX.LabCalc.Calculation.TrackerServer");
            bool status = false;
            // GetProcessesByName returns an empty array rather than null when nothing matches, so
            // checking Length covers the case where the server is not running.
            if (p.Length != 0)
            {
                status = true;
            }
            // Any count above zero passes; several running instances are accepted as well.
            Assert.IsTrue(status, "Tracker Server is not running");
        }

        /// <summary>
        /// Compile and calculate with UTF-8 data. A UTF-8 library file, the Demo_utf_8 set and the
        /// Encoding_UTF-8 input are staged, CalcTest runs with -e utf-8, and
        /// Demo_utf_8_TestResults.dat must equal the UTF-8 reference.
        /// </summary>
        [TestMethod]
        [Priority(1)]
        public void IntegrationTest_Encoding_UTF8()
        {
            /* utilize UTF-8 encoding */

            /* Copy input data with according encoding */
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\CalculationLibrary\Standard",
                              Constants_IT.dataPath + @"IntegrationTest_Encoding_UTF_8\CalculationLibrary\Standard",
                              "EL_Demo_UTF8.xml");
            /* Copy calculation set with according encoding */
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"\IntegrationTest\CalculationSets\Demo_utf_8",
                                    Constants_IT.dataPath + @"IntegrationTest_Encoding_UTF_8\CalculationSets\Demo_utf_8", true);
            
            // The input lands in Import\iTest\Demo_UTF8, the folder name CalcTest receives as -s.
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\Encoding_UTF-8",
                                    Constants_IT.dataPath + @"IntegrationTest_Encoding_UTF_8\Import\iTest\Demo_UTF8", true);

            /* Instance creation. Launch the instance, first perform compilation*/
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"_Instance_\Configuration", Constants_IT.dataPath + @"IntegrationTest_Encoding_UTF_8\Configuration", true);
            // Called after the configuration copy and before the cache reset and compilation.
            Helpers.SetUnitProviderDummyForInstance("IntegrationTest_Encoding_UTF_8");

            /*compile*/
            //tracker server is currently in use so the working directory is cleaned with this command
            Tools_IT.KillCache();
            // BuildCS receives the set by name; its dll is expected under
            // CalculationSets\Demo_utf_8\Binary.
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_Encoding_UTF_8 -tid BuildCS -s Demo_utf_8 -l 2 -p 1").WaitForExit(300000), "Compilation failed: Executor was closed due to time-out");
            String checkFile = Constants_IT.dataPath + @"IntegrationTest_Encoding_UTF_8\CalculationSets\Demo_utf_8\Binary\Demo_utf_8.dll";
            int counter;
            for (counter = 0; counter < 30; counter++)
            {
                if (File.Exists(checkFile))
                {
                    break;
                }
                /* Sleeping for 1 second */
                Thread.Sleep(1000);
            }
            Assert.IsTrue(File.Exists(checkFile), "Compilation failed: Cannot find file " + checkFile);

            /* Calculate. This too involves calculation & import of test data. CalcTest is the way to go.*/
            //tracker server is currently in use so the working directory is cleaned with this command
            Tools_IT.KillCache();
            // -n Demo_utf_8 and -cs Demo_utf_8 have the same value, which is why the output folder
            // is Demo_utf_8_Demo_utf_8.
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_Encoding_UTF_8 -tid CalcTest -s Demo_UTF8 -p 1 -n Demo_utf_8" +
                " -cs Demo_utf_8 -l 2 -e utf-8").WaitForExit(300000), "CalcTest failed: Executor was closed due to time-out");
            // There is no polling loop here: the result file must already exist when the executor
            // has exited.
            checkFile = Constants_IT.dataPath + @"IntegrationTest_Encoding_UTF_8\Export\iTest\Demo_utf_8_Demo_utf_8\Demo_utf_8_TestResults.dat";
            String referenceFile = Constants_IT.dataPath + @"IntegrationTest_Encoding_UTF_8\Export\iTest\Demo_utf_8_Demo_utf_8\Demo_utf_8_TestResults_REFERENCE.dat";
            /*---------------*/
            Assert.IsTrue(File.Exists(checkFile), "CalcTest failed: Cannot find file " + checkFile);
            // Reference_TC_Encoding_UTF-8 supplies the expected test results for this encoding.
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\ReferenceFiles\Reference_TC_Encoding_UTF-8",
                               Constants_IT.dataPath + @"IntegrationTest_Encoding_UTF_8\Export\iTest\Demo_utf_8_Demo_utf_8",
                               "Demo_utf_8_TestResults_REFERENCE.dat");
            /*---------------*/
            Assert.IsTrue(Tools_IT.FilesEqual(checkFile, referenceFile), "Files are not equal " + checkFile + ", " + referenceFile);
        }

        /// <summary>
        /// Same flow as the UTF-8 test with Shift-JIS data. The EL_Demo_Shift-Jis library file, the
        /// Demo_Shift_Jis set and the Encoding_Shift-Jis input are staged, CalcTest runs with -e
        /// shift-jis, and the result must equal the Shift-JIS reference.
        /// </summary>
        [TestMethod]
        [Priority(1)]
        public void IntegrationTest_Encoding_Shift_Jis()
        {
            /* utilize Shift_Jis encoding */

            /* Copy input data with according encoding */
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\CalculationLibrary\Standard",
                              Constants_IT.dataPath + @"IntegrationTest_Encoding_Shift_Jis\CalculationLibrary\Standard",
                              "EL_Demo_Shift-Jis.xml");
            /* Copy calculation set with according encoding */
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"\IntegrationTest\CalculationSets\Demo_Shift_Jis",
                                    Constants_IT.dataPath + @"IntegrationTest_Encoding_Shift_Jis\CalculationSets\Demo_Shift_Jis", true);

            // The input lands in Import\iTest\Sample_SHIFT_JIS, the name CalcTest receives as -s.
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\Encoding_Shift-Jis",
                                    Constants_IT.dataPath + @"IntegrationTest_Encoding_Shift_Jis\Import\iTest\Sample_SHIFT_JIS", true);

            /* Instance creation.
             * Launch the instance, first perform compilation. */
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"_Instance_\Configuration",
                                    Constants_IT.dataPath + @"IntegrationTest_Encoding_Shift_Jis\Configuration", true);
            /*compile*/
            //tracker server is currently in use so the working directory is cleaned with this command
            Tools_IT.KillCache();
            // Unlike the UTF-8 test, the unit-provider helper is called after KillCache, directly
            // before BuildCS.
            Helpers.SetUnitProviderDummyForInstance("IntegrationTest_Encoding_Shift_Jis");
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_Encoding_Shift_Jis -tid BuildCS -s Demo_Shift_Jis -l 2 -p 1").WaitForExit(300000), "Compilation failed: Executor was closed due to time-out");
            String checkFile = Constants_IT.dataPath + @"IntegrationTest_Encoding_Shift_Jis\CalculationSets\Demo_Shift_Jis\Binary\Demo_Shift_Jis.dll";
            int counter;
            for (counter = 0; counter < 30; counter++)
            {
                if (File.Exists(checkFile))
                {
                    break;
                }
                /* Sleeping for 1 second */
                Thread.Sleep(1000);
            }
            Assert.IsTrue(File.Exists(checkFile), "Compilation failed: Cannot find file " + checkFile);

            /* Calculate. This too involves calculation & import of test data. CalcTest is the way to go.*/
            //tracker server is currently in use so the working directory is cleaned with this command
            Tools_IT.KillCache();
            // -n and -cs are both Demo_Shift_Jis, so the output folder is
            // Demo_Shift_Jis_Demo_Shift_Jis.
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_Encoding_Shift_Jis -tid CalcTest -s Sample_SHIFT_JIS -p 1 -n Demo_Shift_Jis" +
                " -cs Demo_Shift_Jis -l 2 -e shift-jis").WaitForExit(300000), "CalcTest failed: Executor was closed due to time-out");
            // As in the UTF-8 test, the file is checked right after exit without polling.
            checkFile = Constants_IT.dataPath + @"IntegrationTest_Encoding_Shift_Jis\Export\iTest\Demo_Shift_Jis_Demo_Shift_Jis\Demo_Shift_Jis_TestResults.dat";
            String referenceFile = Constants_IT.dataPath + @"IntegrationTest_Encoding_Shift_Jis\Export\iTest\Demo_Shift_Jis_Demo_Shift_Jis\Demo_Shift_Jis_TestResults_REFERENCE.dat";
            /*---------------*/
            Assert.IsTrue(File.Exists(checkFile), "CalcTest failed: Cannot find file " + checkFile);
            // The expected output comes from Reference_TC_Encoding_Shift_Jis under the
            // referenceFile name.
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\ReferenceFiles\Reference_TC_Encoding_Shift_Jis",
                               Constants_IT.dataPath + @"IntegrationTest_Encoding_Shift_Jis\Export\iTest\Demo_Shift_Jis_Demo_Shift_Jis",
                               "Demo_Shift_Jis_TestResults_REFERENCE.dat");
            /*---------------*/
            Assert.IsTrue(Tools_IT.FilesEqual(checkFile, referenceFile), "Files are not equal " + checkFile + ", " + referenceFile);
            /*---------------*/
        }

        /// <summary>
        /// Checks unit handling first in process and then through the executor. After staging the
        /// UnitConversion library, set, import and export folders, environment ini and Units.dat,
        /// it initializes the environment core for the instance and queries ContainsUnits and
        /// GetInitialUnitList. It then compiles and runs CalcTest with import and export maps and
        /// the Units.dat path.
        /// </summary>
        [TestMethod]
        [Priority(1)]
        public void IntegrationTest_UnitConvertion()
        {
            /* Creation of instance */
            /* Copy input data with according calculation library */
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\CalculationLibrary\Standard",
                              Constants_IT.dataPath + @"IntegrationTest_Demo_UnitConversion\CalculationLibrary\Standard",
                              "EL_Demo_UnitConversion.xml");
            /* Copy calculation set with according encoding */
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"\IntegrationTest\CalculationSets\Demo_UnitConversion",
                                    Constants_IT.dataPath + @"IntegrationTest_Demo_UnitConversion\CalculationSets\Demo_UnitConversion", true);

            // Import and Export are copied as whole folders, bringing the mapping files that
            // CalcTest's -mi and -mo point to.
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\Demo_UnitConversion\Import",
                                    Constants_IT.dataPath + @"IntegrationTest_Demo_UnitConversion\Import", true);
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\Demo_UnitConversion\Export",
                                    Constants_IT.dataPath + @"IntegrationTest_Demo_UnitConversion\Export", true);

            /* Instance creation. Launch the instance, first perform compilation*/
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"_Instance_\Configuration",
                                    Constants_IT.dataPath + @"IntegrationTest_Demo_UnitConversion\Configuration", true);
            // The environment ini from the test input overwrites any file of that name copied from
            // _Instance_\Configuration just before. This test does not call
            // SetUnitProviderDummyForInstance; it installs a UnitProvider built over Units.dat
            // instead.
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\Demo_UnitConversion",
                              Constants_IT.dataPath + @"IntegrationTest_Demo_UnitConversion\Configuration\Shared",
                              "BRARANIX.LabCalc.EnvironmentConfig.ini");
            // Units.dat is placed at the instance root. The same path feeds the provider created
            // in process and the -udb argument of CalcTest.
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\Demo_UnitConversion",
                              Constants_IT.dataPath + @"IntegrationTest_Demo_UnitConversion", "Units.dat");

            // Initialize receives the same -i value the executor gets, and the returned object's
            // UnitProvider is set to a provider reading Units.dat. The checks below read the
            // provider through Core.Instance.UnitProvider.
            BRARANIX.LabCalc.Environment.Core.Initialize(new BRARANIX.LabCalc.Environment.Settings.ApplicationSettings(new string[] { "-i", "IntegrationTest_Demo_UnitConversion" }, true)).UnitProvider =
                new LabCalc.TestData.Transformation.UnitProviderITest.UnitProvider(Constants_IT.dataPath + @"IntegrationTest_Demo_UnitConversion\Units.dat");

            /* Unit Provider tests */
            /* ContainsUnits */
            string[] units = new string[] { "Bar", "C1", "Pa", "mm Hg", "atm1", "V" };
            // ContainsUnits and GetInitialUnitList report success as a null or empty return string
            // and hand their results back through out parameters. units holds the six candidate
            // names each unit is checked against.
            string unit = "kPa"; // Test first unit
            int[] ret;
            Assert.IsTrue(string.IsNullOrEmpty(BRARANIX.LabCalc.Environment.Core.Instance.UnitProvider.ContainsUnits(unit, units, out ret)));
            Assert.IsFalse(ret == new int[] { 5 });
            /* GetInitialUnitList */
            Tuple<string, string[]>[] initialUnitList;
            // For kPa the initial list must hold exactly one group, named PRESSURE, with 9 unit
            // names. The && chain short-circuits, so a non-empty return string fails the assert
            // before the list is read. Editing Units.dat changes these expected counts.
            Assert.IsTrue(string.IsNullOrEmpty(BRARANIX.LabCalc.Environment.Core.Instance.UnitProvider.GetInitialUnitList(unit, out initialUnitList))
                && initialUnitList.Length == 1 && initialUnitList[0].Item1 == "PRESSURE" && initialUnitList[0].Item2.Length == 9);

            // For cm3, ContainsUnits must return a non-empty string, the failure case, while
            // GetInitialUnitList must still find one VOLUME group of 5 units.
            unit = "cm3"; // Test dimension with in list of dim without duplicate
            Assert.IsFalse(string.IsNullOrEmpty(BRARANIX.LabCalc.Environment.Core.Instance.UnitProvider.ContainsUnits(unit, units, out ret)));
            Assert.IsFalse(ret == new int[] { 0, 1, 2, 3, 4, 5 });
            Tuple<string, string[]>[] initialUnitListVolume;
            Assert.IsTrue(string.IsNullOrEmpty(BRARANIX.LabCalc.Environment.Core.Instance.UnitProvider.GetInitialUnitList(unit, out initialUnitListVolume))
                   && initialUnitListVolume.Length == 1 && initialUnitListVolume[0].Item1 == "VOLUME" && initialUnitListVolume[0].Item2.Length == 5);

            // With an empty unit, ContainsUnits must succeed.
            unit = string.Empty; // Test empty string
            Assert.IsTrue(string.IsNullOrEmpty(BRARANIX.LabCalc.Environment.Core.Instance.UnitProvider.ContainsUnits(unit, units, out ret)));
            Assert.IsFalse(ret == new int[] { }); // EQUALS length is 0 CONTAINS length is 6
            Tuple<string, string[]>[] initialUnitListEmpty;
            // For the empty unit, GetInitialUnitList must return 15 groups, the count this
            // Units.dat yields for an empty query.
            Assert.IsTrue(string.IsNullOrEmpty(BRARANIX.LabCalc.Environment.Core.Instance.UnitProvider.GetInitialUnitList(unit, out initialUnitListEmpty)) && initialUnitListEmpty.Length == 15);

            /*---------------*/
            /*compile*/
            //tracker server is currently in use so the working directory is cleaned with this command
            Tools_IT.KillCache();
            // Compilation follows the in-process checks; the set is given by name, as in the
            // encoding tests.
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_Demo_UnitConversion -tid BuildCS -s Demo_UnitConversion -l 2 -p 1").WaitForExit(300000), "Compilation failed: Executor was closed due to time-out");
            String checkFile = Constants_IT.dataPath + @"IntegrationTest_Demo_UnitConversion\CalculationSets\Demo_UnitConversion\Binary\Demo_UnitConversion.dll";
            int counter;
            for (counter = 0; counter < 30; counter++)
            {
                if (File.Exists(checkFile))
                {
                    break;
                }
                /* Sleeping for 1 second */
                Thread.Sleep(1000);
            }
            Assert.IsTrue(File.Exists(checkFile), "Compilation failed: Cannot find file " + checkFile);

            /* Calculate. This too involves calculation & import of test data. CalcTest is the way to go.*/
            //tracker server is currently in use so the working directory is cleaned with this command
            Tools_IT.KillCache();
            // CalcTest passes -udb as the full Units.dat path instead of the udb name used by the
            // import tests, plus an import map through -mi and an export map through -mo.
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_Demo_UnitConversion -tid CalcTest -s Demo_UnitConversion -p 1 -n DemoUnit" +
                " -cs Demo_UnitConversion -l 2 -e utf-8 " +
                "-udb " + Constants_IT.dataPath + @"IntegrationTest_Demo_UnitConversion\Units.dat " +
                "-mo " + Constants_IT.dataPath + @"IntegrationTest_Demo_UnitConversion\Export\ExportMap.map " +
                "-mi " + Constants_IT.dataPath + @"IntegrationTest_Demo_UnitConversion\Import\iTest\Demo_UnitConversion\Mapping.map").WaitForExit(300000),
                "CalcTest failed: Executor was closed due to time-out");
            // -n DemoUnit with the set Demo_UnitConversion gives the output folder
            // DemoUnit_Demo_UnitConversion.
            checkFile = Constants_IT.dataPath + @"IntegrationTest_Demo_UnitConversion\Export\iTest\DemoUnit_Demo_UnitConversion\DemoUnit_OnlineResults.dat";
            String referenceFile = Constants_IT.dataPath + @"IntegrationTest_Demo_UnitConversion\Export\iTest\DemoUnit_Demo_UnitConversion\DemoUnit_OnlineResults_REFERENCE.dat";
            // The second output, Test_Units, is compared against its own reference copied from the
            // same folder.
            String checkFile2 = Constants_IT.dataPath + @"IntegrationTest_Demo_UnitConversion\Export\iTest\DemoUnit_Demo_UnitConversion\DemoUnit_Test_Units.dat";
            String referenceFile2 = Constants_IT.dataPath + @"IntegrationTest_Demo_UnitConversion\Export\iTest\DemoUnit_Demo_UnitConversion\DemoUnit_Test_Units_REFERENCE.dat";
            /*-----------------*/
            Assert.IsTrue(File.Exists(checkFile), "CalcTest failed: Cannot find file " + checkFile);
            Assert.IsTrue(File.Exists(checkFile), "CalcTest failed: Cannot find file " + checkFile2);
            /*-----------------*/
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\ReferenceFiles\Reference_TC_Demo_UnitConversion",
                              Constants_IT.dataPath + @"IntegrationTest_Demo_UnitConversion\Export\iTest\DemoUnit_Demo_UnitConversion",
                              "DemoUnit_OnlineResults_REFERENCE.dat");
            // Both reference files come from Reference_TC_Demo_UnitConversion.
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\ReferenceFiles\Reference_TC_Demo_UnitConversion",
                              Constants_IT.dataPath + @"IntegrationTest_Demo_UnitConversion\Export\iTest\DemoUnit_Demo_UnitConversion",
                              "DemoUnit_Test_Units_REFERENCE.dat");
            /*-----------------*/
            Assert.IsTrue(Tools_IT.FilesEqual(checkFile, referenceFile), "Files are not equal " + checkFile + ", " + referenceFile);
            Assert.IsTrue(Tools_IT.FilesEqual(checkFile2, referenceFile2), "Files are not equal " + checkFile2 + ", " + referenceFile2);
            /*-----------------*/
        }

        /// <summary>
        /// Repeats the ChassisDynoEU compile and calculation in its own instance but imports with
        /// Mapping_NewFormat.map. Outputs are compared with the same Reference_TC_ChassisDynoEU
        /// files, so the new map format must give results identical to Mapping.map.
        /// </summary>
        [TestMethod]
        [Priority(1)]
        public void IntegrationTest_NewMappingFormat()
        {
            /*Instance creation*/
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"_Instance_\CalculationLibrary",
                Constants_IT.dataPath + @"IntegrationTest_NewMappingFormat\CalculationLibrary", true);
            // The template import folder must contain Mapping_NewFormat.map next to Mapping.map
            // for the CalcTest below.
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"_Instance_\Import\iTest\ChassisDynoEU",
                Constants_IT.dataPath + @"IntegrationTest_NewMappingFormat\Import\iTest\ChassisDynoEU", true);
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"_Instance_\CalculationSets\ChassisDynoEU_CalcSet",
                Constants_IT.dataPath + @"IntegrationTest_NewMappingFormat\CalculationSets\ChassisDynoEU_CalcSet", true);
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"_Instance_\Configuration",
                Constants_IT.dataPath + @"IntegrationTest_NewMappingFormat\Configuration", true);
            Helpers.SetUnitProviderDummyForInstance("IntegrationTest_NewMappingFormat");
            /*---------------*/

            /*compile*/
            Tools_IT.KillCache();
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_NewMappingFormat -tid BuildCS -s ChassisDynoEU_CalcSet -l 2 -p 1").WaitForExit(300000), "Compilation failed: Executor was closed due to time-out");
            String checkFile = Constants_IT.dataPath + @"IntegrationTest_NewMappingFormat\CalculationSets\ChassisDynoEU_CalcSet\Binary\ChassisDynoEU_CalcSet.dll";
            int counter;
            for (counter = 0; counter < 30; counter++)
            {
                if (File.Exists(checkFile))
                {
                    break;
                }
                /* Sleeping for 1 second */
                Thread.Sleep(1000);
            }
            Assert.IsTrue(File.Exists(checkFile), "Compilation failed: Cannot find file " + checkFile);
            /*---------------*/

            /*Calculate*/
            Tools_IT.KillCache();
            // Only the map file differs from the ChassisDynoEU CalcTest command.
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_NewMappingFormat -tid CalcTest -s ChassisDynoEU  -p 1" +
                                        " -n MVEG_Demo -cs ChassisDynoEU_CalcSet -m  " + Constants_IT.dataPath + @"IntegrationTest_NewMappingFormat\Import\iTest\ChassisDynoEU\Mapping_NewFormat.map" + " -l 2").
                                        WaitForExit(300000), "CalcTest failed: Executor was closed due to time-out");
            checkFile = Constants_IT.dataPath + @"IntegrationTest_NewMappingFormat\Export\iTest\MVEG_Demo_ChassisDynoEU_CalcSet\MVEG_Demo_TestResults.dat";
            String referenceFile = Constants_IT.dataPath + @"IntegrationTest_NewMappingFormat\Export\iTest\MVEG_Demo_ChassisDynoEU_CalcSet\MVEG_Demo_TestResults_REFERENCE.dat";
            String checkFile1 = Constants_IT.dataPath + @"IntegrationTest_NewMappingFormat\Export\iTest\MVEG_Demo_ChassisDynoEU_CalcSet\MVEG_Demo_PhaseResultsFromCycleResults.dat";
            String referenceFile1 = Constants_IT.dataPath + @"IntegrationTest_NewMappingFormat\Export\iTest\MVEG_Demo_ChassisDynoEU_CalcSet\MVEG_Demo_PhaseResultsFromCycleResults_REFERENCE.dat";
            String checkFile2 = Constants_IT.dataPath + @"IntegrationTest_NewMappingFormat\Export\iTest\MVEG_Demo_ChassisDynoEU_CalcSet\MVEG_Demo_PhaseResultsFromPhaseDevices.dat";
            String referenceFile2 = Constants_IT.dataPath + @"IntegrationTest_NewMappingFormat\Export\iTest\MVEG_Demo_ChassisDynoEU_CalcSet\MVEG_Demo_PhaseResultsFromPhaseDevices_REFERENCE.dat";
            for (counter = 0; counter < 30; counter++)
            {
                if (File.Exists(checkFile))
                {
                    break;
                }
                /* Sleeping for 1 second */
                Thread.Sleep(1000);
            }
            Assert.IsTrue(File.Exists(checkFile), "CalcTest failed: Cannot find file " + checkFile);
            Assert.IsTrue(File.Exists(checkFile), "CalcTest failed: Cannot find file " + checkFile1);
            Assert.IsTrue(File.Exists(checkFile), "CalcTest failed: Cannot find file " + checkFile2);
            // Reusing the ChassisDynoEU references is what ties this test to the results of the
            // original mapping format.
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\ReferenceFiles\Reference_TC_ChassisDynoEU",
                Constants_IT.dataPath + @"IntegrationTest_NewMappingFormat\Export\iTest\MVEG_Demo_ChassisDynoEU_CalcSet",
                "MVEG_Demo_TestResults_REFERENCE.dat");
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\ReferenceFiles\Reference_TC_ChassisDynoEU",
               Constants_IT.dataPath + @"IntegrationTest_NewMappingFormat\Export\iTest\MVEG_Demo_ChassisDynoEU_CalcSet",
               "MVEG_Demo_PhaseResultsFromCycleResults_REFERENCE.dat");
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\ReferenceFiles\Reference_TC_ChassisDynoEU",
               Constants_IT.dataPath + @"IntegrationTest_NewMappingFormat\Export\iTest\MVEG_Demo_ChassisDynoEU_CalcSet",
               "MVEG_Demo_PhaseResultsFromPhaseDevices_REFERENCE.dat");
            Assert.IsTrue(Tools_IT.FilesEqual(checkFile, referenceFile), "Files are not equal " + checkFile + ", " + referenceFile);
            Assert.IsTrue(Tools_IT.FilesEqual(checkFile1, referenceFile1), "Files are not equal " + checkFile1 + ", " + referenceFile1);
            Assert.IsTrue(Tools_IT.FilesEqual(checkFile2, referenceFile2), "Files are not equal " + checkFile2 + ", " + referenceFile2);
            /*---------------*/
        }

        /// <summary>
        /// Compiles ChassisDynoEU_CalcSet in its own instance, then uses the LaunchProject API in
        /// process. CreateNewProject builds a project from the compiled dll, and ReadProject reads
        /// the folder it reports.
        /// </summary>
        [TestMethod]
        [Priority(1)]
        public void IntegrationTest_LaunchProjectAPI()
        {
            /*Instance creation*/
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"_Instance_\CalculationLibrary",
                Constants_IT.dataPath + @"IntegrationTest_LaunchProjectAPI\CalculationLibrary", true);
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"_Instance_\Import\iTest\ChassisDynoEU",
                Constants_IT.dataPath + @"IntegrationTest_LaunchProjectAPI\Import\iTest\ChassisDynoEU", true);
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"_Instance_\CalculationSets\ChassisDynoEU_CalcSet",
                Constants_IT.dataPath + @"IntegrationTest_LaunchProjectAPI\CalculationSets\ChassisDynoEU_CalcSet", true);
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"_Instance_\Configuration",
                Constants_IT.dataPath + @"IntegrationTest_LaunchProjectAPI\Configuration", true);
            Helpers.SetUnitProviderDummyForInstance("IntegrationTest_LaunchProjectAPI");
            /*---------------*/
            /*compile*/
            Tools_IT.KillCache();
            // The compiled dll is the input of the API call below, so compilation has to finish
            // first.
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_LaunchProjectAPI -tid BuildCS -s ChassisDynoEU_CalcSet -l 2 -p 1").WaitForExit(300000), "Compilation failed: Executor was closed due to time-out");
            String checkFile = Constants_IT.dataPath + @"IntegrationTest_LaunchProjectAPI\CalculationSets\ChassisDynoEU_CalcSet\Binary\ChassisDynoEU_CalcSet.dll";
            int counter;
            for (counter = 0; counter < 30; counter++)
            {
                if (File.Exists(checkFile))
                {
                    break;
                }
                /* Sleeping for 1 second */
                Thread.Sleep(1000);
            }
            Assert.IsTrue(File.Exists(checkFile), "Compilation failed: Cannot find file " + checkFile);
            // CreateNewProject signals success with a null or empty string and returns the created
            // project through the out parameter. TestAPI and UserDefined are passed as they stand.
            String result = LaunchProject.CreateNewProject(checkFile, "TestAPI", "UserDefined", out LaunchProject launchProject);
            Assert.IsTrue(String.IsNullOrEmpty(result));
            // FullProjectPath of the new project is the folder read back below.
            var projectFolder = launchProject.FullProjectPath;
            Assert.IsTrue(String.IsNullOrEmpty(result));

            // Feeding the created project's path to ReadProject checks that a freshly created
            // project can be read back without an error string.
            result = LaunchProject.ReadProject(projectFolder, out var readProject);
            Assert.IsTrue(String.IsNullOrEmpty(result));
        }

        /// <summary>
        /// Compile and CalcTest with -slice (-1) in instance IntegrationTest_Demo_Slice. It uses
        /// the slice library file, the Demo_Slice set, and the import data and importer and
        /// exporter inis from the Demo_Slice inputs.
        /// </summary>
        [TestMethod]
        [Priority(1)]
        public void IntegrationTest_DemoSlice()
        {
            /* Creation of instance */
            /* Copy input data with according calculation library */
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\CalculationLibrary\Standard",
                              Constants_IT.dataPath + @"IntegrationTest_Demo_Slice\CalculationLibrary\Standard",
                              "EL_slice_demo.xml");
            /* Copy calculation set with according encoding */
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"\IntegrationTest\CalculationSets\Demo_Slice",
                                    Constants_IT.dataPath + @"IntegrationTest_Demo_Slice\CalculationSets\Demo_Slice", true);

            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\Demo_Slice\Import",
                                    Constants_IT.dataPath + @"IntegrationTest_Demo_Slice\Import", true);
            /* Instance creation. Launch the instance, first perform compilation*/
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"_Instance_\Configuration", Constants_IT.dataPath + @"IntegrationTest_Demo_Slice\Configuration", true);
            // The importer ini is copied under the name BRARANIX.LabCalc.ImporteriTestConfig.ini,
            // with lower-case i in iTest; other tests use ITest.
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\Demo_Slice",
                               Constants_IT.dataPath + @"IntegrationTest_Demo_Slice\Configuration\Importer\iTest", "BRARANIX.LabCalc.ImporteriTestConfig.ini");
            // The exporter ini keeps the ITest spelling used by the other tests.
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\Demo_Slice",
                                Constants_IT.dataPath + @"IntegrationTest_Demo_Slice\Configuration\Exporter\iTest", "BRARANIX.LabCalc.ExporterITestConfig.ini");
            /*---------------*/
            /*compile*/
            //tracker server is currently in use so the working directory is cleaned with this command
            Tools_IT.KillCache();
            // Here the helper runs after KillCache, just before BuildCS.
            Helpers.SetUnitProviderDummyForInstance("IntegrationTest_Demo_Slice");
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_Demo_Slice -tid BuildCS -s Demo_Slice -l 2 -p 1").WaitForExit(300000), "Compilation failed: Executor was closed due to time-out");
            // The dll is named Slice_demo.dll, so the polled name differs from the set folder name
            // Demo_Slice.
            String checkFile = Constants_IT.dataPath + @"IntegrationTest_Demo_Slice\CalculationSets\Demo_Slice\Binary\Slice_demo.dll";
            int counter;
            for (counter = 0; counter < 30; counter++)
            {
                if (File.Exists(checkFile))
                {
                    break;
                }
                /* Sleeping for 1 second */
                Thread.Sleep(1000);
            }
            Assert.IsTrue(File.Exists(checkFile), "Compilation failed: Cannot find file " + checkFile);

            /* Calculate. This too involves calculation & import of test data. CalcTest is the way to go.*/
            //tracker server is currently in use so the working directory is cleaned with this command
            Tools_IT.KillCache();
            // -s slice_demo names the import folder, -n Demo_Slice the test data, and -slice is
            // passed the value (-1) as written.
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_Demo_Slice -tid CalcTest -s slice_demo -p 1 -n Demo_Slice" +
                " -cs Demo_Slice -l 2 -slice (-1)").WaitForExit(300000), "CalcTest failed: Executor was closed due to time-out");
            // The file checked is slice_demo.dat inside the instance's Import\iTest\Slice_DEmo
            // folder. On Windows' case-insensitive file system, the varying letter case in
            // Slice_DEmo and Demo_slice does not matter.
            checkFile = Constants_IT.dataPath + @"IntegrationTest_Demo_Slice\Import\iTest\Slice_DEmo\slice_demo.dat";
            String referenceFile = Constants_IT.dataPath + @"IntegrationTest_Demo_Slice\CalculationResults\Demo_slice\Results\slice_demo\slice_demo_REFERENCE.dat";
            /*---------------*/
            Assert.IsTrue(File.Exists(checkFile), "CalcTest failed: Cannot find file " + checkFile);
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\ReferenceFiles\Reference_TC_Demo_slice",
                               Constants_IT.dataPath + @"IntegrationTest_Demo_Slice\CalculationResults\Demo_Slice\Results\slice_demo",
                               "slice_demo_REFERENCE.dat");
            // The reference and a copy of the checked file both end up in
            // CalculationResults\Demo_Slice\Results\slice_demo. The comparison below still reads
            // checkFile from the Import folder.
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest_Demo_Slice\Import\iTest\Slice_DEmo",
                 Constants_IT.dataPath + @"IntegrationTest_Demo_Slice\CalculationResults\Demo_Slice\Results\slice_demo", "slice_demo.dat");
            /*---------------*/
            Assert.IsTrue(Tools_IT.FilesEqual(checkFile, referenceFile), "Files are not equal " + checkFile + ", " + referenceFile);
            /*---------------*/
        }

        /// <summary>
        /// Compile and CalcTest for the patternCond set from a prepared instance folder copied as a
        /// whole, plus CustomMath from _Instance_. No unit-provider helper is called, and CalcTest
        /// uses the instance's own Units.dat and an import map.
        /// </summary>
        [TestMethod]
        [Priority(1)]
        public void IntegrationTest_PatternCond()
        {
            /* Creation of instance */
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\PatternCondition",
                                    Constants_IT.dataPath + @"IntegrationTest_PatternCondition", true);
            // CustomMath is copied after the whole instance, so its files replace any of the same
            // name that the instance copy brought.
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"_Instance_\CalculationLibrary\CustomMath",
                                    Constants_IT.dataPath + @"IntegrationTest_PatternCondition\CalculationLibrary\CustomMath", true);
            /*---------------*/
            /*compile*/
            //tracker server is currently in use so the working directory is cleaned with this command
            Tools_IT.KillCache();
            // No dll poll follows BuildCS; CalcTest starts as soon as BuildCS exits, without
            // another KillCache.
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_PatternCondition -tid BuildCS -s patternCond -l 2 -p 1").WaitForExit(300000), "Compilation failed: Executor was closed due to time-out");
            /*Calculate*/
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName, "-i IntegrationTest_PatternCondition -tid CalcTest -s HDDT_1036_Transient_Import -p 1" +
                        " -n patternCond -cs patternCond -l 2 -udb " + Constants_IT.dataPath + @"IntegrationTest_PatternCondition\Units.dat" +
                        " -mi " + Constants_IT.dataPath + @"IntegrationTest_PatternCondition\Import\iTest\HDDT_1036_Transient_Import\new_Transient_DiluteRawBag_CalcSet_ImportMap.map").
                        WaitForExit(300000), "CalcTest failed: Executor was closed due to time-out");
            // -n and -cs are both patternCond, so the output folder is patternCond_patternCond;
            // the file is checked without polling, right after exit.
            String checkFile = Constants_IT.dataPath + @"IntegrationTest_PatternCondition\Export\iTest\patternCond_patternCond\patternCond_ContinuousResults.dat";
            String referenceFile = Constants_IT.dataPath + @"IntegrationTest_PatternCondition\Export\iTest\patternCond_patternCond\patternCond_ContinuousResults_REFERENCE.dat";
            /*---------------*/
            Assert.IsTrue(File.Exists(checkFile), "CalcTest failed: Cannot find file " + checkFile);
            /*---------------*/
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\ReferenceFiles\Reference_TC_PatternCond",
                              Constants_IT.dataPath + @"IntegrationTest_PatternCondition\Export\iTest\patternCond_patternCond",
                              "patternCond_ContinuousResults_REFERENCE.dat");
            /*---------------*/
            Assert.IsTrue(Tools_IT.FilesEqual(checkFile, referenceFile), "Files are not equal " + checkFile + ", " + referenceFile);
            /*---------------*/
        }
    }
}
