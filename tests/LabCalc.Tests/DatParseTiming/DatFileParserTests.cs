namespace LabCalc.Tests.DatParseTiming
{
    using System;
    using System.IO;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>002: the .dat parse timing tool's parser (internal, reached by reflection).</summary>
    [TestClass]
    public class DatFileParserTests
    {
        /// <summary>
        /// The name=value line has no tab. Each tabbed row ends with a trailing tab, which adds no
        /// column, and the last row's "x" will not parse as a number.
        /// </summary>
        const string Dat = "TestName=Demo\r\nPARAMS\tTime\tSpeed\tTorque\t\r\nUNITS\ts\trpm\tNm\t\r\nDATA\t0.0\t800\t12.5\t\r\nDATA\t0.1\t850\tx\t\r\n";

        /// <summary>
        /// Writes the text to a unique temp .dat file and invokes the static parser method by name.
        /// The log goes to a StreamWriter over a MemoryStream, and the two out arrays are read back
        /// from args after the call.
        /// </summary>
        static bool Parse(string method, string text, out string[,] cells, out double[,] numbers)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dat");
            File.WriteAllText(path, text);
            // Fails the test at once if the parser assembly or type cannot be loaded.
            Type parser = Type.GetType("BRARANIX.LabCalc.TestData.Import.ITestParser.DatFileParser, BRARANIX.LabCalc.TestData.Import.ITestParser", true);
            object[] args = { new StreamWriter(new MemoryStream()), path, null, null };
            bool ok = (bool)parser.GetMethod(method).Invoke(null, args);
            File.Delete(path);
            cells = (string[,])args[2];
            numbers = (double[,])args[3];
            return ok;
        }

        [TestMethod]
        public void ParseInFileStream_SplitsRowsAndCastsCells()
        {
            Assert.IsTrue(Parse("ParseInFileStream", Dat, out var cells, out var numbers));
            Assert.AreEqual(4, cells.GetLength(0)); // the name=value line has no tab and is dropped
            Assert.AreEqual(4, cells.GetLength(1));
            Assert.AreEqual("PARAMS", cells[0, 0]);
            Assert.AreEqual("Torque", cells[0, 3]);
            Assert.AreEqual(12.5, numbers[2, 3]);
            // A cell that does not parse is stored as double.MinValue rather than failing the
            // whole parse.
            Assert.AreEqual(double.MinValue, numbers[3, 3]); // "x" does not parse
        }

        [TestMethod]
        public void ParseInRAM_GivesTheSameCells()
        {
            Assert.IsTrue(Parse("ParseInRAM", Dat, out var cells, out _));
            Assert.AreEqual("850", cells[3, 2]);
            Assert.AreEqual(4, cells.GetLength(0));
        }

        [TestMethod]
        public void RowsWithDifferentTabCounts_Fail()
        {
            // One row with two tabs and one with a single tab: a ragged table is refused.
            Assert.IsFalse(Parse("ParseInFileStream", "A\tB\t\r\nC\t\r\n", out _, out _));
        }

        [TestMethod]
        public void SingleRow_PassesFileStreamButFailsInRAM()
        {
            // One row is enough for the file-stream parser, while the in-RAM parser refuses it.
            Assert.IsTrue(Parse("ParseInFileStream", "A\tB\t\r\n", out _, out _));
            Assert.IsFalse(Parse("ParseInRAM", "A\tB\t\r\n", out _, out _));
        }
    }
}
