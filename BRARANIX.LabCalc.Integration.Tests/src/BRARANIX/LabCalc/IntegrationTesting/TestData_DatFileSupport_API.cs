/*
 * Integration tests that drive the .dat import and mapping components together against fixture
 * data under Constants_IT.dataPath. Each test first copies its fixtures into the
 * IntegrationTest_DatFileSupport working folder. It then loads .dat files through ImportDatFiles,
 * an equation library through EquationStorage, or both, and hands the results to MappingFileModel.
 * Most steps report failure by returning a message string, so the tests assert that the string is
 * null or empty and pass it on as the assertion text. Expected counts are tied to the copied
 * ChassisDynoEU fixtures; the tests share only the working folder and the read-only testSlice
 * table.
 */
using System;

using Microsoft.VisualStudio.TestTools.UnitTesting;

using BRARANIX.LabCalc.ITest.DatFileSupport;
using BRARANIX.LabCalc.ITest.DatFileSupport.Import;
using BRARANIX.LabCalc.ITest.DatFileSupport.Mapping;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Equation.Library.DataModel;
using BRARANIX.LabCalc.Equation.Library.StorageXML;
using BRARANIX.LabCalc.Equation.Library.Storage;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BRARANIX.LabCalc.IntegrationTesting
{
    /// <summary>
    /// Test cases for testing high level .dat files support components as a whole.
    /// </summary>
   [TestClass]
   public class TestData_DatFileSupport_API
   {
      /// <summary>
      /// Integration test for verification of ImportDatFiles class features.
      ///    List of dat files loaded to the ImportDatFiles instance
      /// </summary>
      [TestMethod]
		[Priority(1)]
      public void TestDatFilesList()
      {
         // The fixture .dat files are copied into the working import folder before anything is
         // listed. Every test that reads .dat files starts with this same copy, so none of them
         // depends on another test having run first.
         Tools_IT.DirectoryCopy(Constants_IT.dataPath + "_Instance_\\Import\\iTest\\ChassisDynoEU", Constants_IT.dataPath + "IntegrationTest_DatFileSupport\\Import\\", true);

         string importDir = Constants_IT.dataPath + "IntegrationTest_DatFileSupport\\Import\\";
         // The test indexes files[0] and files[1] below, so the folder must hold at least two .dat
         // files. Which file lands at each index follows the order GetFiles returns, and files[1]
         // is also the one removed at the end.
         string[] files = Directory.GetFiles(importDir, "*.dat");

         // One file is opened on its own with DatFileReader, apart from ImportDatFiles, to check
         // that a block of values can be written and then read back unchanged.
         DatFileReader reader = new DatFileReader(files[0], Encoding.Default, 1000);
         // testSlice, declared at the end of the class, has 10 rows of 58 string cells. It is
         // written at position -20 and must come back from the read below, which uses the same -20
         // and asks for 10 rows, one per row of testSlice. MSTest creates a fresh class instance
         // for each test, so the field starts from its initializer every time.
         string s = reader.SetValueSliceOfVectors(-20, testSlice);
         Assert.IsTrue(String.IsNullOrEmpty(s));

         string[,] vectorSlice;
         s = reader.GetValueSliceOfVectors(-20, 10, out vectorSlice);
         // This check uses IsNullOrWhiteSpace, so a message made only of whitespace also counts as
         // success. The other checks in this class use IsNullOrEmpty.
         Assert.IsTrue(String.IsNullOrWhiteSpace(s));
         // Cells are compared as strings with ==, so the text must match exactly, and "0" would
         // not equal "0.0". For example, rows 0 to 4 hold "0.60622" in one column while rows 5 to
         // 9 hold "0.62622" there, and the reference table must carry that same text.
         for (int i = 0; i < vectorSlice.GetUpperBound(0); i++)
         {
            for (int j = 0; j < vectorSlice.GetUpperBound(1); j++)
            {
               // The failure message names the read value, its row and column indices and the
               // reference value, so a failing cell identifies itself.
               Assert.IsTrue(vectorSlice[i, j] == testSlice[i, j],
                     String.Format("Read data slice value '{0}' at position [{1}, {2}] differs from reference value '{3}'.", 
                              vectorSlice[i, j], i, j, testSlice[i, j]));
            }
         }

         // A separate ImportDatFiles instance loads all listed files as one set. It reads them as
         // UTF8, while the single reader above was given Encoding.Default.
         ImportDatFiles datImport = new ImportDatFiles();
         string[] filesNotLoaded;
         // Files that could not be added are reported through filesNotLoaded rather than through a
         // returned message, so the test checks the array length. The assertion message prints
         // only that count.
         datImport.AddFiles(files, System.Text.Encoding.UTF8, out filesNotLoaded);
         Assert.IsTrue(filesNotLoaded.Length == 0, String.Format("{0} occured during adding dat files to ImportDatFiles.", filesNotLoaded.Length));

         int vectorsCount = datImport.Vectors.Count;
         int propertiesCount = datImport.Properties.Count;
         // 70 vectors and 11 properties are the totals the ImportDatFiles instance exposes once
         // all fixture files are added. These literals must change whenever the ChassisDynoEU
         // fixture set changes.
         Assert.IsTrue(vectorsCount == 70, String.Format("Actual vectors count {0}, expected - 70.", vectorsCount)); 
         Assert.IsTrue(propertiesCount == 11, String.Format("Actual properties count {0}, expected - 11.", propertiesCount)); 

         string propValueStr;
         // Index 1 of ImportDatFilesSet must exist, so this relies on at least two files having
         // been added. GetPropertyValue returns a message string and writes the value through its
         // out parameter.
         s = datImport.ImportDatFilesSet[1].GetPropertyValue("myTestType", out propValueStr);
         Assert.IsTrue(String.IsNullOrEmpty(s), s);
         Assert.IsTrue(propValueStr == "MVEG-Weighted", "Expected value of 'myTestType' - 'MVEG-Weighted', actual - '" + propValueStr + "'.");

         string[] values;
         s = datImport.ImportDatFilesSet[0].GetVectorValues("myConc.HC.Diluted", out values);
         Assert.IsTrue(String.IsNullOrEmpty(s), s);
         // 12312 is the length expected for this vector in entry 0 of the set. The values come
         // back as strings, like the slice read above.
         Assert.IsTrue(values.Length == 12312, String.Format("Actual vector size is '{0}', expected - 12312.", values.Length)); 

         // checking for dat file removal
         datImport.RemoveFile(files[1]);
         // After files[1] is removed, the expected vector total drops from 70 to 58, 12 fewer,
         // while properties stay at 11. So removing a file changes the vector list but, for this
         // fixture set, leaves the property list as it was. The counts are read again because the
         // earlier values were taken before the removal.
         vectorsCount = datImport.Vectors.Count;
         propertiesCount = datImport.Properties.Count;

         Assert.IsTrue(datImport.Vectors.Count == 58, String.Format("Actual vectors count {0}, expected - 58.", datImport.Vectors.Count));
         Assert.IsTrue(propertiesCount == 11, String.Format("Actual properties count {0}, expected - 11.", propertiesCount));            
      }

      /// <summary>
      /// Integration test for verification of mapping model API
      /// </summary>
      [TestMethod]
		[Priority(1)]
      public void TestMappingModel_Dat()
      {
         // Same fixture copy and load sequence as TestDatFilesList, so the totals of 70 vectors
         // and 11 properties carry over to the model.
         Tools_IT.DirectoryCopy(Constants_IT.dataPath + "_Instance_\\Import\\iTest\\ChassisDynoEU", Constants_IT.dataPath + "IntegrationTest_DatFileSupport\\Import\\", true);
         ImportDatFiles datImport = new ImportDatFiles();

         string[] files = Directory.GetFiles(Constants_IT.dataPath + "IntegrationTest_DatFileSupport\\Import\\", "*.dat");
         string[] filesNotLoaded;
         datImport.AddFiles(files, Encoding.UTF8, out filesNotLoaded);
         Assert.IsTrue(filesNotLoaded.Length == 0, String.Format("{0} occured during adding dat files to ImportDatFiles.", filesNotLoaded.Length));

         MappingFileModel model = new MappingFileModel();            
         // LoadDatFileInfo takes the whole ImportDatFilesSet. The names the model then exposes
         // must match the totals ImportDatFiles reported: 70 vector names and 11 property names.
         string s = model.LoadDatFileInfo(datImport.ImportDatFilesSet);
         Assert.IsTrue(String.IsNullOrEmpty(s), s);

         Assert.IsTrue(model.VectorNames.Length == 70, String.Format("Actual vectors count {0}, expected - 70.", model.VectorNames.Length)); 
         Assert.IsTrue(model.PropertyNames.Length == 11, String.Format("Actual properties count {0}, expected - 11.", model.PropertyNames.Length)); 

         Tuple<VectorInfo, string, ImportDatFileInfo>[] items;
         // ListDatArtifacts turns a list of names into tuples of vector info, a string and the
         // ImportDatFileInfo the name belongs to. The test expects one tuple per name: 70 for all
         // vector names and 11 for all property names.
         model.ListDatArtifacts(model.VectorNames, out items);
         Assert.IsTrue(items.Length == 70, String.Format("Actual vectors count {0}, expected - 70.", items.Length)); 

         model.ListDatArtifacts(model.PropertyNames, out items);
         Assert.IsTrue(items.Length == 11, String.Format("Actual properties count {0}, expected - 11.", items.Length)); 
      }

      /// <summary>
      /// Integration test for verification of mapping model API
      /// </summary>
      [TestMethod]
		[Priority(1)]
      public void TestMappingModel_Storage()
      {
         // Only the equation library file is copied here, since this test reads channel
         // definitions and does not touch .dat files.
         Tools_IT.FileCopy(Constants_IT.dataPath + "IntegrationTest\\CalculationLibrary\\Standard", 
                  Constants_IT.dataPath + "IntegrationTest_DatFileSupport\\CalculationLibrary\\Standard", 
                  "ChassisDynoEU_EL.xml");
         string equationsPath1 = Path.Combine(Constants_IT.dataPath + "IntegrationTest_DatFileSupport\\CalculationLibrary\\Standard", "ChassisDynoEU_EL.xml");

         MappingFileModel model = new MappingFileModel();
         IEquationAccessor accessor = new EquationLibrary();

         // Connect attaches the accessor to the copied XML file and returns a message string. The
         // EquationStorage built next wraps this connected accessor together with Core.Instance,
         // so Connect has to succeed first.
         string s = Equation.BehindLicenceCheck.Connect(accessor, equationsPath1, false);
         Assert.IsTrue(String.IsNullOrEmpty(s), s);

         EquationStorage storage = new EquationStorage(accessor, Core.Instance);

         // LoadLabCalcInfo reads channel definitions out of the storage. For this library the test
         // expects 105 regular and 26 patterned channels.
         s = model.LoadLabCalcInfo(storage);
         Assert.IsTrue(String.IsNullOrEmpty(s), s);
         Assert.IsTrue(model.RegularChannels.Length == 105, String.Format("Actual regular channels count {0}, expected - 105.", model.RegularChannels.Length));
         Assert.IsTrue(model.PatternedChannels.Length == 26, String.Format("Actual patterned channels count {0}, expected - 26.", model.PatternedChannels.Length));
         // Item2 of each regular-channel tuple is a flag. The 48 channels with it set are the ones
         // this class treats as input channels, and TestMappingModel_MapCRUD maps exactly these.
         var inputChannels = model.RegularChannels.Where(ch => ch.Item2);
         Assert.IsTrue(inputChannels.Count() == 48, String.Format("Actual input channels count {0}, expected - 48.", inputChannels.Count()));
      }

      /// <summary>
      /// Integration test for verification of mapping model API
      /// </summary>
      [TestMethod]
		[Priority(1)]
      public void TestMappingModel_MapCRUD()
      {
         // This test needs both fixture sets, because each mapping pairs a channel name from the
         // equation library with a name from the .dat files.
         Tools_IT.FileCopy(
                  Constants_IT.dataPath + "IntegrationTest\\CalculationLibrary\\Standard",
                  Constants_IT.dataPath + "IntegrationTest_DatFileSupport\\CalculationLibrary\\Standard",
                  "ChassisDynoEU_EL.xml");
         Tools_IT.DirectoryCopy(Constants_IT.dataPath + "_Instance_\\Import\\iTest\\ChassisDynoEU", 
                  Constants_IT.dataPath + "IntegrationTest_DatFileSupport\\Import\\", true);
         // Two mapping files are written into the working folder, but only Vectors.map is read
         // back at the end.
         string mappingFileVectors = Constants_IT.dataPath + "IntegrationTest_DatFileSupport\\Vectors.map",
                  mappingFileProperties = Constants_IT.dataPath + "IntegrationTest_DatFileSupport\\Properties.map";
         string equationsPath1 = Path.Combine(Constants_IT.dataPath + "IntegrationTest_DatFileSupport\\CalculationLibrary\\Standard", "ChassisDynoEU_EL.xml");
         // The key names the pattern group found in braces in the patterned channel below, and the
         // array lists three values to put in its place. With OneToOne permutation each value
         // gives one channel name, hence the 3 results expected.
         KeyValuePair<string, string[]> replacement = new KeyValuePair<string, string[]>("PatternVectors:MeasuredPhaseComponents", new string[] { "CO2", "CH4", "Pu" });

         ImportDatFiles datImport = new ImportDatFiles();
         string[] files = Directory.GetFiles(Constants_IT.dataPath + "IntegrationTest_DatFileSupport\\Import\\", "*.dat");
         string[] filesNotLoaded;
         datImport.AddFiles(files, Encoding.UTF8, out filesNotLoaded);
         Assert.IsTrue(filesNotLoaded.Length == 0, String.Format("{0} occured during adding dat files to ImportDatFiles.", filesNotLoaded.Length));

         MappingFileModel model = new MappingFileModel();
         string s = model.LoadDatFileInfo(datImport.ImportDatFilesSet);

         IEquationAccessor accessor = new EquationLibrary();
         s = Equation.BehindLicenceCheck.Connect(accessor, equationsPath1, false);
         Assert.IsTrue(String.IsNullOrEmpty(s), s);
         EquationStorage storage = new EquationStorage(accessor, Core.Instance);

         s = model.LoadLabCalcInfo(storage);
         Assert.IsTrue(String.IsNullOrEmpty(s), s);
         // ToArray fixes the 48 flagged channels into an array, so the loops below can pair them
         // by position with .dat names.
         var inputChannels = model.RegularChannels.Where(c => c.Item2).ToArray();
         MapItem item;

         // Property vectors create - read - update - remove
         for (int i = 0; i < model.PropertyNames.Length; i++)
         {
            // Property i is paired with input channel i for i from 0 to 10, so at least 11 input
            // channels are needed. The third argument is false for property mappings here and true
            // for vector mappings further down.
            s = model.CreateMapping(inputChannels[i].Item1, model.PropertyNames[i], false, out item);
            Assert.IsTrue(String.IsNullOrEmpty(s), s);
         }
         // The 11 property mappings are written to Properties.map before the loop below deletes
         // them from the model.
         s = model.Save(mappingFileProperties);
         Assert.IsTrue(String.IsNullOrEmpty(s), s);
         // update
         string[] permutationStrings;
         // Unlike most calls here, permutation errors come back as an array, and the generated
         // names come out through permutationStrings.
         string[] errors = model.PermutePatternedChannel("PhaseDeviceResults:Conc.{PatternVectors:MeasuredPhaseComponents}.SampleBag", new KeyValuePair<string, string[]>[]{ replacement }, 
                  PatternPermutationType.OneToOne, out permutationStrings);
         Assert.IsTrue(errors.Length == 0, String.Format("{0} occured during permutation of patterned channel 'PhaseDeviceResults:Conc.[PatternVectors:MeasuredPhaseComponents].SampleBag'.", 
                  errors.Length));
         Assert.IsTrue(permutationStrings.Length == 3, 
                  String.Format("{0} permuted channel names generated. Expectred - 3.", permutationStrings.Length));
         foreach (string chName in model.PropertyNames)
         {
            // Passing String.Empty for the channel and the property name second finds the mapping
            // created above for that property. The found item is then handed to DeleteMapping.
            s = model.ReadMapping(String.Empty, chName, out item);
            Assert.IsTrue(String.IsNullOrEmpty(s), s);
            s = model.DeleteMapping(item);
            Assert.IsTrue(String.IsNullOrEmpty(s), s);
         }
         // Deleting all 11 property mappings must leave the model empty, which also shows that the
         // permutation above added no mapping items. Vector mappings therefore start from an empty
         // model.
         Assert.IsTrue(model.MappingItems.Length == 0);

         // Vector Name vectors create - read - update - remove
         for (int i = 0; i < inputChannels.Length; i++)
         {
            // This loop runs over all 48 input channels and takes vector names 0 to 47 of the 70.
            // VectorNames must have at least as many entries as there are input channels.
            s = model.CreateMapping(inputChannels[i].Item1, model.VectorNames[i], true, out item);
            Assert.IsTrue(String.IsNullOrEmpty(s), s);
         }
         s = model.Save(mappingFileVectors);
         Assert.IsTrue(String.IsNullOrEmpty(s), s);

         foreach (var chName in inputChannels)
         {
            // This lookup goes by channel name with the .dat-side name left empty, the reverse of
            // the property loop.
            s = model.ReadMapping(chName.Item1, String.Empty, out item);
            Assert.IsTrue(String.IsNullOrEmpty(s), s);
            s = model.DeleteMapping(item);
            Assert.IsTrue(String.IsNullOrEmpty(s), s);
         }
         Assert.IsTrue(model.MappingItems.Length == 0);

         // Loading Vectors.map brings the 48 saved mappings back into the emptied model. This
         // shows that Save wrote them out and that Load fills MappingItems from the file.
         s = model.Load(mappingFileVectors);
         Assert.IsTrue(String.IsNullOrEmpty(s), s);
         Assert.IsTrue(model.MappingItems.Length == 48, String.Format("Actual mappings count {0}, expected - 48.", model.MappingItems.Length));
      }

      /// <summary>
      /// Integration test for verification of mapping model API
      /// </summary>
      [TestMethod]
		[Priority(1)]
      public void TestMappingModel_MapLoad()
      {
         // Preparation is the same as in TestMappingModel_MapCRUD, but afterwards a prepared
         // mapping file is loaded instead of building mappings in code.
         Tools_IT.FileCopy(Constants_IT.dataPath + "IntegrationTest\\CalculationLibrary\\Standard", 
                  Constants_IT.dataPath + "IntegrationTest_DatFileSupport\\CalculationLibrary\\Standard", 
                  "ChassisDynoEU_EL.xml");
         Tools_IT.DirectoryCopy(Constants_IT.dataPath + "_Instance_\\Import\\iTest\\ChassisDynoEU", 
                  Constants_IT.dataPath + "IntegrationTest_DatFileSupport\\Import\\", true);
         string equationsPath1 = Path.Combine(Constants_IT.dataPath + "IntegrationTest_DatFileSupport\\CalculationLibrary\\Standard", "ChassisDynoEU_EL.xml");

         ImportDatFiles datImport = new ImportDatFiles();
         string[] files = Directory.GetFiles(Constants_IT.dataPath + "IntegrationTest_DatFileSupport\\Import\\", "*.dat");
         string[] filesNotLoaded;
         datImport.AddFiles(files, Encoding.UTF8, out filesNotLoaded);
         Assert.IsTrue(filesNotLoaded.Length == 0, String.Format("{0} occured during adding dat files to ImportDatFiles.", filesNotLoaded.Length));

         MappingFileModel model = new MappingFileModel();
         string s = model.LoadDatFileInfo(datImport.ImportDatFilesSet);

         IEquationAccessor accessor = new EquationLibrary();
         s = Equation.BehindLicenceCheck.Connect(accessor, equationsPath1, false);
         Assert.IsTrue(String.IsNullOrEmpty(s), s);
         EquationStorage storage = new EquationStorage(accessor, Core.Instance);
         s = model.LoadLabCalcInfo(storage);
         Assert.IsTrue(String.IsNullOrEmpty(s), s);

         // Mapping.map sits in the copied import fixtures, so the DirectoryCopy above provides it
         // and no other test has to write it first. The test expects 76 items from it.
         string mappingFile = Path.Combine(Constants_IT.dataPath + "IntegrationTest_DatFileSupport\\Import\\", "Mapping.map");
         s = model.Load(mappingFile);
         Assert.IsTrue(String.IsNullOrEmpty(s), s);
         Assert.IsTrue(model.MappingItems.Length == 76, String.Format("Actual mappings count {0}, expected - 76.", model.MappingItems.Length));

         Tuple<MapItem, string>[] missmatches;
         // The selector chooses which field of each map item is compared against the names loaded
         // into the model. Each mismatch comes back as the map item together with a string. The
         // test expects 1 of the 76 items to mismatch with VectorName, and 32 with
         // DataArtifactName.
         s = model.GetMappingMismatches(MappingFieldSelector.VectorName, out missmatches);
         Assert.IsTrue(String.IsNullOrEmpty(s), s);
         Assert.IsTrue(missmatches.Length == 1, String.Format("Actual mapping missmatches count found for dat names {0}, expected - 1.", missmatches.Length));

         s = model.GetMappingMismatches(MappingFieldSelector.DataArtifactName, out missmatches);
         Assert.IsTrue(String.IsNullOrEmpty(s), s);
         Assert.IsTrue(missmatches.Length == 32, String.Format("Actual mapping missmatches count found for LabCalc names {0}, expected - 32.", missmatches.Length));
      }

      #region Constant data slice

      // data slice from ChassisDynoEU dat file:
      private string[,] testSlice = new string[,] {
      { "test", "1345628730.20", "Cym1Trans", "T", "DATA", "8/22/2012", "45:30.2", "0", "0", "0", "0", "2.98703", "2.98697", "0", "0.87289", "0.87287", "0", "0.0083", "0.0083", "0", "0.00111", "0.00111", "1.1484", "1.1484", "1.14838", "1.14838", "0", "0", "325.845", "325.839", "325.839", "0.002", "98.4", "13.55", "12", "12", "25.9685", "195.775", "98.4", "24.42", "42.9688", "42.9427", "46.0028", "0", "0", "25", "23.46", "0.60622", "0", "967.6", "45010", "0", "0", "21.3481", "7.5", "0", "23", "780" },
      { "test", "1345628730.30", "Cym1Trans", "T", "DATA", "8/22/2012", "45:30.3", "0", "0", "0", "0", "2.98703", "2.98697", "0", "0.87289", "0.87287", "0", "0.0083", "0.0083", "0", "0.00111", "0.00111", "1.1484", "1.1484", "1.14838", "1.14838", "0", "0", "325.845", "325.839", "325.839", "0.002", "98.4", "13.55", "12", "12", "25.9685", "195.775", "98.4", "24.42", "42.9688", "42.9427", "46.0028", "0", "0", "25", "23.46", "0.60622", "0", "967.6", "45010", "0", "0", "21.3481", "7.5", "0", "23", "780" },
      { "test", "1345628730.40", "Cym1Trans", "T", "DATA", "8/22/2012", "45:30.4", "0", "0", "0", "0", "2.98703", "2.98697", "0.002", "0.87289", "0.87287", "0.2", "0.0083", "0.0083", "0.0008", "0.00111", "0.00111", "1.1484", "1.1484", "1.14838", "1.14838", "0.0102", "0.01", "325.845", "325.839", "325.839", "0.002", "98.4", "13.55", "12", "12", "25.9685", "195.775", "98.4", "24.42", "42.9688", "42.9427", "46.0028", "0", "0", "25", "23.46", "0.60622", "0", "967.6", "45010", "0", "0", "21.3481", "7.5", "0", "23", "780" },
      { "test", "1345628730.50", "Cym1Trans", "T", "DATA", "8/22/2012", "45:30.5", "0", "0", "0", "0", "2.98703", "2.98697", "0.002", "0.87289", "0.87287", "0.2", "0.0083", "0.0083", "0.0008", "0.00111", "0.00111", "1.1484", "1.1484", "1.14838", "1.14838", "0.0102", "0.01", "325.845", "325.839", "325.839", "0.002", "98.4", "13.55", "12", "12", "26.0187", "195.775", "98.4", "24.42", "42.9688", "42.9427", "46.0028", "0", "0", "25", "23.46", "0.60622", "0", "967.6", "45010", "0", "0", "21.3481", "7.5", "0", "23", "780" },
      { "test", "1345628730.60", "Cym1Trans", "T", "DATA", "8/22/2012", "45:30.6", "0", "0", "0", "0", "2.98703", "2.98697", "0.003", "0.87289", "0.87287", "0.3", "0.0083", "0.0083", "0.0012", "0.00111", "0.00111", "1.1484", "1.1484", "1.14838", "1.14838", "0.0153", "0.015", "325.845", "325.839", "325.839", "0.002", "98.4", "13.55", "12", "12", "26.0187", "195.775", "98.4", "24.42", "42.9688", "42.9427", "46.0028", "0", "0", "25", "23.46", "0.60622", "0", "967.6", "45010", "0", "0", "21.3481", "7.5", "0", "23", "780" },
      { "test", "1345628730.70", "Cym1Trans", "T", "DATA", "8/22/2012", "45:30.7", "0", "0", "0", "0", "2.98703", "2.98697", "0.003", "0.87289", "0.87287", "0.3", "0.0083", "0.0083", "0.0012", "0.00111", "0.00111", "1.1484", "1.1484", "1.14838", "1.14838", "0.0153", "0.015", "325.845", "325.839", "325.839", "0.002", "98.4", "13.55", "12", "12", "26.0187", "195.775", "98.4", "24.42", "42.9688", "42.9427", "46.0028", "0", "0", "25", "23.46", "0.62622", "0", "967.6", "45010", "0", "0", "21.3481", "7.5", "0", "23", "780" },
      { "test", "1345628730.80", "Cym1Trans", "T", "DATA", "8/22/2012", "45:30.8", "0", "0", "0", "0", "2.98703", "2.98697", "0.004", "0.87289", "0.87287", "0.4", "0.0083", "0.0083", "0.0016", "0.00111", "0.00111", "1.1484", "1.1484", "1.14838", "1.14838", "0.0204", "0.02", "325.845", "325.839", "325.839", "0.002", "98.4", "13.55", "12", "12", "26.0187", "195.775", "98.4", "24.42", "42.9688", "42.9427", "46.0028", "0", "0", "25", "23.46", "0.62622", "0", "967.6", "45010", "0", "0", "21.3481", "7.5", "0", "23", "780" },
      { "test", "1345628730.90", "Cym1Trans", "T", "DATA", "8/22/2012", "45:30.9", "0", "0", "0", "0", "2.98703", "2.98697", "0.004", "0.87289", "0.87287", "0.4", "0.0083", "0.0083", "0.0016", "0.00111", "0.00111", "1.1484", "1.1484", "1.14838", "1.14838", "0.0204", "0.02", "325.845", "325.839", "325.839", "0.002", "98.4", "13.55", "12", "12", "26.0187", "195.775", "98.4", "24.42", "42.9688", "42.9427", "46.0028", "0", "0", "25", "23.46", "0.62622", "0", "967.6", "45010", "0", "0", "21.3481", "7.5", "0", "23", "780" },
      { "test", "1345628731.00", "Cym1Trans", "T", "DATA", "8/22/2012", "45:31.0", "0", "0", "0", "0", "2.98703", "2.98697", "0.005", "0.87289", "0.87287", "0.5", "0.0083", "0.0083", "0.002", "0.00111", "0.00111", "1.1484", "1.1484", "1.14838", "1.14838", "0.0255", "0.025", "325.845", "325.839", "325.839", "0.002", "98.4", "13.55", "12", "12", "25.951", "195.775", "98.4", "24.42", "42.9688", "42.9427", "46.0028", "0", "0", "25", "23.46", "0.62622", "0", "967.6", "45010", "0", "0", "21.3481", "7.5", "0", "23", "780" },
      { "test", "1345628731.10", "Cym1Trans", "T", "DATA", "8/22/2012", "45:31.1", "0", "0", "0", "0", "2.98703", "2.98697", "0.005", "0.87289", "0.87287", "0.5", "0.0083", "0.0083", "0.002", "0.00111", "0.00111", "1.1484", "1.1484", "1.14838", "1.14838", "0.0255", "0.025", "325.845", "325.839", "325.839", "0.002", "98.4", "13.55", "12", "12", "25.951", "195.775", "98.4", "24.42", "42.9688", "42.9427", "46.0028", "0", "0", "25", "23.46", "0.62622", "0", "967.6", "45010", "0", "0", "21.3481", "7.5", "0", "23", "780" }};

      #endregion Constant data slice
   }
}
