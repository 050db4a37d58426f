/*
 * Builds absolute paths to test input data, result files and build binaries, all rooted two
 * directory levels above the working directory. Every field is static and initialized when the
 * class is first used. So the root depends on the working directory at that moment, and the create
 * and update result file names embed that moment's timestamp, which gives each of them one fixed
 * name for the whole test run.
 */
using System;
using System.IO;

namespace BRARANIX.LabCalc
{ 
    /// <summary>
    /// Holds only static path fields; the instance constructor does nothing.
    /// </summary>
    class Constants_IT
    {
        public Constants_IT() { }

        /// <summary>
        /// Path.Combine appends the two ".." parts and GetFullPath resolves them, so a working
        /// directory of C:\w\x\y\z gives C:\w\x\ with a trailing separator, letting callers append
        /// names directly.
        /// </summary>
        internal static string relativePath = Path.GetFullPath(Path.Combine(System.Environment.CurrentDirectory, "..", "..")) + Path.DirectorySeparatorChar;

        // Source files under test   
        internal static string dataPath = Path.Combine(relativePath, "Data") + Path.DirectorySeparatorChar;

        /// <summary>
        /// Built with Path.Combine, so each path uses the platform's separator.
        /// </summary>
        internal static string XML_file_SyntaxExample_CS = Path.Combine(relativePath, "Data", "IntegrationTest", "CalculationSets", "SyntaxExample_CS", "XML", "SyntaxExample_CS.xml");
        /// <summary>
        /// Compiled binary of the same calculation set as the XML file above, kept in that set's
        /// Binary folder.
        /// </summary>
        internal static string XML_dll = Path.Combine(relativePath, "Data", "IntegrationTest", "CalculationSets", "SyntaxExample_CS", "Binary", "SyntaxExample_CS.dll");
        internal static string XML_file_HddtDemoCs = Path.Combine(relativePath, "Data", "IntegrationTest", "CalculationSets", "HDDT_Demo_CS", "XML", "HDDT_Demo_CS.xml");
        internal static string XML_file_InvalidCs = Path.Combine(relativePath, "Data", "IntegrationTest", "CalculationSets", "Invalid_CS", "XML", "InvalidCS.xml");
        internal static string Allchannels_dll = Path.Combine(relativePath, "Data", "IntegrationTest", "IntegrationTestsData", "InputFiles", "Allchannels.dll");
        //Result files to be created
        internal static string XML_file_EquationStorageCreateTest = Path.Combine(relativePath, "Data", "IntegrationTest", "CalculationLibrary", "Standard", "EquationStorageCreateTest") + System.DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss-fff") + @".xml";
        //Result files to be read
        internal static string XML_file_EquationStorageReadTest = Path.Combine(relativePath, "Data", "IntegrationTest", "CalculationLibrary", "Standard", "EquationStorageReadTest.xml");
        //Result files to be updated
        internal static string XML_file_EquationStorageUpdateTest = Path.Combine(relativePath, "Data", "IntegrationTest", "CalculationLibrary", "Standard", "EquationStorageUpdateTest") + System.DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss-fff") + @".xml";
        //Build Files 
        internal static string Help_FileName = Path.Combine(relativePath, "Help", "BRARANIX.LabCalc.Code.Documentation.chm");
        /// <summary>
        /// Build outputs are taken from the Binary and Help folders directly under the root, not
        /// from the Data folder.
        /// </summary>
        internal static string Cache_FileName = Path.Combine(relativePath, "Binary", "Cache", "BRARANIX.LabCalc.Cache.exe");
        internal static string ImporterITest_FileName = Path.Combine(relativePath, "Binary", "Importer", "iTest", "BRARANIX.LabCalc.ImporterITest.exe");
        internal static string ExporterITest_FileName = Path.Combine(relativePath, "Binary", "Exporter", "ITest", "BRARANIX.LabCalc.ExporterITest.exe");
        internal static string Compiler_FileName = Path.Combine(relativePath, "Binary", "Compiler", "BRARANIX.LabCalc.Compiler.exe");
        internal static string Calculator_FileName = Path.Combine(relativePath, "Binary", "Calculator", "BRARANIX.LabCalc.Calculator.exe");
        internal static string Executor_FileName = Path.Combine(relativePath, "Binary", "CalculationExecutor", "BRARANIX.LabCalc.Executor.exe");
    }
}
