/*
 * Tests for TextLogger that write real log files into a folder beside the test assembly, read them
 * back and remove them. Init runs before each test and sets the entry assembly name in Deployment
 * before any logger is built. Each test creates and disposes its loggers, lists the *.log files in
 * its own folder, and deletes those files and then the folder. The assertion comes only after this
 * cleanup, so a failing comparison leaves no files behind.
 */
using System.IO;
using System.Reflection;
using BRARANIX.LabCalc.Environment.Logging;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace BRARANIX.LabCalc.Environment
{
    [TestClass]
    public class LoggerTest
    {
        /// <summary>
        /// Set in Init and used by every test to find the log files to read and delete.
        /// </summary>
        private string logFilesSearchPattern;

        [TestInitialize]
        public void Init()
        {
            Deployment.EntryAssemblyName = "BRARANIX.LabCalc.Compiler";
            this.logFilesSearchPattern = "*.log";
        }

        [TestMethod]
        public void TextLoggerWritingStartUpHeaderToFile()
        {
            // Each test uses its own subfolder named after the test, so the tests never see each
            // other's files.
            string builderTestLogDir = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "TextLoggerWritingStartUpHeaderToFile");
            // The last argument sits in the position that the garbage-collection test passes as
            // historySize.
            TextLogger logger = new TextLogger(LogLevel.StandardLocalAndCalculationTracker, "1", "Demo", builderTestLogDir, 25);
			// The returned header followed by one newline must equal the whole file, so the logger
			// may write nothing else to it.
			string expected     = logger.WriteApplicationStartUpHeader() + System.Environment.NewLine;

            string actual = null;

			// Disposing first means the logger is done with the file before it is read and
			// deleted.
			logger.Dispose();
            // Read: 
            string[] logFilesToRead = Directory.GetFiles(builderTestLogDir, logFilesSearchPattern);
            // If several log files exist, actual keeps the text of the last one read. If none
            // exist, actual stays null and the assertion fails.
            if (logFilesToRead.Length != 0)
                foreach (string filename in logFilesToRead)
                {
                    actual = File.ReadAllText(filename, System.Text.Encoding.UTF8);
                    var file = new FileInfo(filename);
                    file.Delete();
                }

            // Garbage collecting:
            Directory.Delete(builderTestLogDir);
            // Directory.Delete without recursion needs an empty folder, so every .log file is
            // removed first; any other file left there would make it throw.
            Assert.AreEqual(expected, actual, "Text is different! " + System.Environment.NewLine + "StartUpHeader: " + expected + ", " + System.Environment.NewLine + "from file: " + actual + " ");
        }

        [TestMethod]
        public void TextLoggerWritingMessage()
        {
            string builderTestLogDir = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "TextLoggerWritingMessage");
            TextLogger logger = new TextLogger(LogLevel.StandardLocalAndCalculationTracker, "1", "Demo", builderTestLogDir, 25);
			// WriteLogMessage returns the text it wrote; with a trailing newline added, that text
			// should equal the whole file.
			string expected     = logger.WriteLogMessage(LogMessageType.Info, LogLevel.StandardLocalAndCalculationTracker, "Hello World!") + System.Environment.NewLine;

            string actual = null;
			logger.Dispose();
            // Read: 
            string[] logFilesToRead = Directory.GetFiles(builderTestLogDir, logFilesSearchPattern);
            if (logFilesToRead.Length != 0)
                foreach (string filename in logFilesToRead)
                {
                    actual = File.ReadAllText(filename, System.Text.Encoding.UTF8);
                    var file = new FileInfo(filename);
                    file.Delete();
                }

            // Garbage collecting:
            Directory.Delete(builderTestLogDir);
            Assert.AreEqual(expected, actual, "Text is different! " + System.Environment.NewLine + "Text message: " + expected + ", " + 
                System.Environment.NewLine + " Text from file: " + actual + " " );
        }

        [TestMethod]
        public void TestGarbageCollectingLogsWorks()
        {
            // Three loggers run in turn in one folder. The first two pass 0 and the third passes
            // 1, and the test expects exactly as many log files to remain as the last history
            // size.
            int historySize = 0;
            string builderTestLogDir = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "TestGarbageCollectingLogsWorks");
            TextLogger logger1 = new TextLogger(LogLevel.StandardLocalAndCalculationTracker, "1", "Demo", builderTestLogDir, historySize);
            logger1.WriteLogMessage(LogMessageType.Info, LogLevel.StandardLocalAndCalculationTracker, "Hello World!");
            logger1.Dispose();
            TextLogger logger2 = new TextLogger(LogLevel.StandardLocalAndCalculationTracker, "2", "Demo", builderTestLogDir, historySize);
            logger2.WriteLogMessage(LogMessageType.Info, LogLevel.StandardLocalAndCalculationTracker, "Hello World! Hello World!! Twice!");
            logger2.Dispose();
            historySize = 1;
            TextLogger logger3 = new TextLogger(LogLevel.StandardLocalAndCalculationTracker, "3", "Demo", builderTestLogDir, historySize);
            logger3.WriteLogMessage(LogMessageType.Info, LogLevel.StandardLocalAndCalculationTracker, "Hello World! Hello World! Hello World! Thrice!");
            logger3.Dispose();
            // Read after historySize becomes 1, so exactly one file is expected. The logs from
            // runs 1 and 2 must be gone after the third logger runs.
            int expectedNumberOfLogFiles = historySize;

            string[] logFilesToRead = Directory.GetFiles(builderTestLogDir, logFilesSearchPattern);
            // Files are deleted before the check, but the count comes from the array listed before
            // deletion.
            foreach (string filename in logFilesToRead)
            {
                var file = new FileInfo(filename);
                file.Delete();
            }

            // Garbage collecting:
            Directory.Delete(builderTestLogDir);
            Assert.IsTrue(logFilesToRead.Length == expectedNumberOfLogFiles, 
                $"Expected number of log files: {expectedNumberOfLogFiles}(historySize:{historySize})," + 
                $"{System.Environment.NewLine} but actual: {logFilesToRead.Length}!");
        }
    }
}
