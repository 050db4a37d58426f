/*
 * Integration test that builds a demo calculation set with the external executor and checks that
 * the XML embedded in the built assembly matches a stored reference file. Inputs and the reference
 * are first placed under a folder named after the test, and the executor is pointed at that folder
 * through "-i". Once the executor has finished and the DLL exists, the assembly is loaded and its
 * CalcSet descendant is instantiated. That object's XMLStream is saved as CalcSet.xml next to the
 * reference, and the two files are compared as text.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Diagnostics;
using System.Threading;
using BRARANIX.LabCalc.Environment.Utilities;
using System.Xml.Linq;


namespace BRARANIX.LabCalc.Calculation
{
    
    [TestClass()]
    public class Test_CalcSet
    {
        [TestMethod()]
        [Priority(1)]
        public void IntegrationTest_EmbedCalcSetXml()
        {
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"\IntegrationTest\CalculationSets\Demo_EmbedCalcSetXml",
                                   Constants_IT.dataPath + @"IntegrationTest_EmbedCalcSetXml\CalculationSets\Demo_EmbedCalcSetXml"
                                   , true);
            Directory.CreateDirectory(Constants_IT.dataPath + @"IntegrationTest_EmbedCalcSetXml\Results\Demo_EmbedCalcSetXml\");
            Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\ReferenceFiles\Reference_TC_Demo_EmbedCalcSetXml",
                              Constants_IT.dataPath + @"IntegrationTest_EmbedCalcSetXml\Results\Demo_EmbedCalcSetXml\",
                              "Demo_EmbedCalcSetXml_REFERENCE.xml");
            //Kill cache of other process running in the backgroung 
            Tools_IT.KillCache();
            // WaitForExit returns false if the executor is still running after 300000 ms (five
            // minutes), which fails the assert. The executor's exit code is not checked; a failed
            // build shows up only as the missing DLL below.
            Assert.IsTrue(Process.Start(Constants_IT.Executor_FileName,
               "-i IntegrationTest_EmbedCalcSetXml -tid BuildCS -s Demo_EmbedCalcSetXml -l 2 -p 1").WaitForExit(300000),
               "Compilation failed: Executor was closed due to time-out");

            //load the generated Dll
            var dllPath = Constants_IT.dataPath + @"IntegrationTest_EmbedCalcSetXml\CalculationSets\Demo_EmbedCalcSetXml\Binary\Demo_EmbedCalcSetXml.dll";
            // Polls at most 30 times, one second apart, and stops as soon as the DLL appears,
            // giving it about 30 extra seconds after the executor exits.
            for (int i = 0; i < 30 && !File.Exists(dllPath); i++)
            {
                Thread.Sleep(1000);
            }
            Assert.IsTrue(File.Exists(dllPath), "Compilation failed: Cannot find file " + dllPath);
            // For example, ...\Binary\Demo_EmbedCalcSetXml.dll maps to
            // ...\Binary\Demo_EmbedCalcSetXml.pdb.
            var pdbPath = dllPath.Replace(".dll", ".pdb");
            var bPdb = File.Exists(pdbPath);
            Assembly assembly = null;
            if (bPdb)
            {
                // Loading from byte arrays passes the debug symbols along with the assembly image
                // and does not tie the assembly to its file path.
                var rawAssembly = File.ReadAllBytes(dllPath);
                var rawSymbolStore = File.ReadAllBytes(pdbPath);
                assembly = Assembly.Load(rawAssembly, rawSymbolStore);
            }
            else
            {
                assembly = Assembly.LoadFrom(dllPath);
            }

            //get XDocument of Calcset
            var modObj = BRARANIX.LabCalc.Environment.Utilities.EnvironmentInitializer.InstantiateDescendant<CalcSet>(assembly, null, new object[] { });
            // Saving through XDocument writes its own serialization of the XML, so the reference
            // must match that serialized form rather than the raw embedded stream.
            var xml = XDocument.Load(new StreamReader(modObj.XMLStream));
            var referenceFilePath = Constants_IT.dataPath + @"IntegrationTest_EmbedCalcSetXml\Results\Demo_EmbedCalcSetXml\Demo_EmbedCalcSetXml_REFERENCE.xml";
            var outputFilePath = Constants_IT.dataPath + @"IntegrationTest_EmbedCalcSetXml\Results\Demo_EmbedCalcSetXml\CalcSet.xml";
            xml.Save(outputFilePath);

            //Compare the files
            var ref_bytes = Encoding.Convert(Encoding.UTF8, Encoding.UTF8, Encoding.UTF8.GetBytes(File.ReadAllText(referenceFilePath)));
            var out_bytes = Encoding.Convert(Encoding.UTF8, Encoding.UTF8, Encoding.UTF8.GetBytes(File.ReadAllText(outputFilePath)));
            Assert.IsTrue(Encoding.UTF8.GetChars(ref_bytes).SequenceEqual(Encoding.UTF8.GetChars(out_bytes)));
        }
    }
}
