namespace LabCalc.Tests.ImportExport
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using BRARANIX.LabCalc.Environment;
    using BRARANIX.LabCalc.Environment.Settings;
    using BRARANIX.LabCalc.Environment.Utilities;
    using BRARANIX.LabCalc.ITest.DatFileSupport.Import;
    using BRARANIX.LabCalc.ITest.DatFileSupport.Mapping;
    using BRARANIX.LabCalc.TestData.DataModel;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>010 in this process: the .dat reader and the map files.</summary>
    [TestClass]
    public class DatFileSupportTests
    {
        private static string s_dir;

        [ClassInitialize]
        public static void Init(TestContext context)
        {
            string instance = ImportExportRunTests.NewInstance("DatFileSupport");
            // Core needs the instance that NewInstance has just written, because the instance's
            // config file gives it the unit provider and the ports.
            Core.Instance = Core.StandAloneInitialize(new ApplicationSettings(new[] { "-i", instance, "-l", "0" }, true));
            // The folder name contains the process id through the instance name, so two test runs
            // on the same machine do not share files.
            s_dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), instance)).FullName;
        }

        [ClassCleanup]
        public static void Cleanup()
        {
            // Map and .dat files live under s_dir, which is removed before the instance folder.
            Directory.Delete(s_dir, true);
            ImportExportRunTests.DeleteInstance("DatFileSupport");
        }

        /// <summary>A .dat file: name=value lines, then PARAMS, UNITS and DATA rows (CR LF, tab-separated).</summary>
        internal static string Dat(string dir, string name, long epoch, params string[] temps)
        {
            string path = Path.Combine(dir, name);
            // The two leading tabs keep the DataSetNum and EpochTime columns free. PARAMS marks
            // where the named columns begin. The UNITS line lines up with them, and Note has no
            // unit, so that line ends in a tab.
            string text = "TestName=" + name + "\r\nRig=R1\r\n\t\tPARAMS\tTemp\tNote\r\n\t\tUNITS\tC\t\r\n";
            // Rows are one second apart. For epoch 1600000000 and i = 0 the row is
            // "1\t1600000000\tDATA\t20.5\tn0".
            for (int i = 0; i < temps.Length; i++) text += (i + 1) + "\t" + (epoch + i) + "\tDATA\t" + temps[i] + "\tn" + i + "\r\n";
            File.WriteAllText(path, text);
            return path;
        }

        private static string Map(string lcname)
        {
            // A Guid file name gives each call a map file of its own.
            string path = Path.Combine(s_dir, Guid.NewGuid() + ".map");
            File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<labcalcmaps>\n  <desc>d</desc>\n" +
                "  <map><lcname>" + lcname + "</lcname><lcunit>K</lcunit><datname>Temp</datname></map>\n</labcalcmaps>\n");
            return path;
        }

        [TestMethod]
        public void Reader_GivesPropertiesVectorsUnitsAndValues()
        {
            var reader = new DatFileReader(Dat(s_dir, "one.dat", 1600000000, "20.5", "21.5", "23.5"), null);
            CollectionAssert.AreEqual(new[] { "TestName", "Rig" }, reader.GetPropertyNames());
            Assert.AreEqual("R1", reader.GetProperty("Rig"));
            // The first three vectors come from the fixed columns, with Keywords coming from the
            // DATA marker column. The named columns start at index 3.
            CollectionAssert.AreEqual(new[] { "DataSetNum", "EpochTime", "Keywords", "Temp", "Note" }, reader.VectorInfos.Select(v => v.Name).ToArray());
            Assert.AreEqual("C", reader.VectorInfos[3].Unit);
            Assert.AreEqual(3, reader.VectorLength);
            CollectionAssert.AreEqual(new[] { 20.5, 21.5, 23.5 }, (double[])reader.GetVectorValues(reader.VectorInfos[3], DataType.Double));
            CollectionAssert.AreEqual(new[] { "n0", "n1", "n2" }, (string[])reader.GetVectorValues(reader.VectorInfos[4], DataType.String));
            Assert.IsFalse(reader.VectorIsNumeric(reader.VectorInfos[4]));
            // 1600000000 seconds after the Unix epoch is 2020-09-13 12:26:40.
            Assert.AreEqual(new DateTime(2020, 9, 13, 12, 26, 40), reader.VectorStartTime);
            // Epoch times one second apart give an interval of 1000.
            Assert.AreEqual(1000, reader.GetScanInterval());
            reader.Terminate();
        }

        [TestMethod]
        public void Reader_NamesEachExtraMarkerColumnFromItsOwnField()
        {
            string path = Path.Combine(s_dir, "markers.dat");
            // The four marker columns sit between EpochTime and PARAMS. The UNITS line is padded
            // with tabs so that C falls under Temp.
            File.WriteAllText(path, "TestName=markers\r\n\t\tLog\tKind\tShift\tDriver\tPARAMS\tTemp\r\n\t\t\t\t\t\tUNITS\tC\r\n" +
                "1\t100\tl\tk\ts\td\tDATA\t20.5\r\n");
            var reader = new DatFileReader(path, null);
            CollectionAssert.AreEqual(new[] { "DataSetNum", "EpochTime", "Log", "Kind", "Shift", "Driver", "Keywords", "Temp" }, reader.VectorInfos.Select(v => v.Name).ToArray());
            reader.Terminate();
        }

        [TestMethod]
        public void Reader_DropsRowsWithoutDataMarkerOrEpochTime()
        {
            string path = Dat(s_dir, "rows.dat", 100, "1", "2");
            // Each appended row misses one rule: a NOTE marker, a non-numeric epoch time, or one
            // field too few. Only the last row is complete.
            File.AppendAllText(path, "3\t102\tNOTE\t3\tx\r\n4\tlate\tDATA\t4\tx\r\n5\t104\tDATA\t5\r\n6\t105\tDATA\t6\tx\r\n");
            var reader = new DatFileReader(path, null, 1);
            CollectionAssert.AreEqual(new[] { 1.0, 2.0, 6.0 }, (double[])reader.GetVectorValues(reader.VectorInfos[3], DataType.Double));
            reader.Terminate();
        }

        [TestMethod]
        public void Readers_SortByStartTime()
        {
            var late = new DatFileReader(Dat(s_dir, "a_late.dat", 200, "1"), null);
            var early = new DatFileReader(Dat(s_dir, "b_early.dat", 100, "1"), null);
            var list = new List<DatFileReader> { late, early };
            // Any reader can serve as the comparer. The names sort a_late first, so the assertion
            // shows that the order comes from start time and not from name.
            list.Sort(late);
            Assert.AreSame(early, list[0]);
        }

        [TestMethod]
        public void Slice_WrittenIntoTheFile_IsReadBack()
        {
            var reader = new DatFileReader(Dat(s_dir, "slice.dat", 100, "1", "2", "3"), null);
            // Start index -1 means the last row. The out array is indexed [row, vector], so column
            // 3 is Temp. An empty string means no error.
            Assert.AreEqual(string.Empty, reader.GetValueSliceOfVectors(-1, 1, out string[,] last));
            Assert.AreEqual("3", last[0, 3]);
            last[0, 3] = "33.5";
            Assert.AreEqual(string.Empty, reader.SetValueSliceOfVectors(-1, last));
            // The value is read back from the file, so this checks the write and not just the
            // array.
            CollectionAssert.AreEqual(new[] { 1.0, 2.0, 33.5 }, (double[])reader.GetVectorValues(reader.VectorInfos[3], DataType.Double));
            // A start of 5 on a 3-row vector gives the localized error text instead of throwing.
            Assert.AreEqual(string.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.StartIndex0ExceedsVectorLength1, 5, 3), reader.GetValueSliceOfVectors(5, 1, out last));
            reader.Terminate();
        }

        [TestMethod]
        public void Map_ResolvesBothWays()
        {
            var map = new MapFileClass("T", Map("Engine:TempOil"));
            string channel = null, unit = null;
            // On a match the ref arguments are overwritten with the mapped channel and unit.
            Assert.AreEqual(string.Empty, map.TryResolveForImport("Temp", ref channel, ref unit, out ConsoleExitCode code, out bool found));
            Assert.IsTrue(found);
            Assert.AreEqual("Engine:TempOil", channel);
            Assert.AreEqual("K", unit);
            Assert.AreEqual(string.Empty, map.TryResolveForExport("Engine:TempOil", ref channel, ref unit, out code, out found));
            Assert.AreEqual("Temp", channel);
            // An unknown name is no error: the method returns an empty string and reports found as
            // false.
            Assert.AreEqual(string.Empty, map.TryResolveForImport("Other", ref channel, ref unit, out code, out found));
            Assert.IsFalse(found);
        }

        [TestMethod]
        public void Map_LcnameWithoutSection_IsReportedAndLeftOut()
        {
            string path = Map("TempOil");
            // Validation returns an empty string even when the file has invalid entries. These
            // come back one per entry in errors.
            Assert.AreEqual(string.Empty, MappingFileModel.ValidateMappingFile(path, out string[] errors));
            StringAssert.Contains(errors.Single(), string.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.InvalidLCName0, "TempOil"));
            var map = new MapFileClass("T", path);
            // The invalid entry is skipped during loading, and the load still ends in Success.
            Assert.AreEqual(string.Empty, map.LoadItemsFromMapFile(out ConsoleExitCode code));
            Assert.AreEqual(ConsoleExitCode.Success, code);
            Assert.IsTrue(map.IsEmpty);
        }
    }
}
