/*
 * Integration tests for an equation library that is loaded from XML files through
 * BehindLicenceCheck.Connect and then patched, cut down with Delete, or renamed with
 * SetProperties. Each changed library is written out with Flatten and compared with a reference
 * XML file. Other tests build a calculation-set XML from a library, or run batch scripts and check
 * their exit codes and output files. The tests share their state only through folders under
 * Constants_IT.dataPath, so order matters. IntegrationTest_applaying_patches creates the
 * IntegrationTest_CalculationLibrary copy that both delete tests read. Renaming_Section,
 * EquationLibrary_rename_dependent_channels and IntegrationTest_CreateCalcSetXml_from_EL write
 * files that the matching command-line tests compare.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.Equation.Library;
using BRARANIX.LabCalc.Equation.Library.Storage;
using BRARANIX.LabCalc.Equation.Library.StorageXML;
using BRARANIX.LabCalc.Equation.Library.DataModel;
using BRARANIX.LabCalc.Equation.Math;
using BRARANIX.LabCalc.TestData.DataModel;
using BRARANIX.LabCalc.Calculation;

namespace BRARANIX.LabCalc.Equation
{
  [TestClass()]
  public class EquationLibrary_Patch_CalcSet
  {
    /// <summary>
    /// Builds a library from XML held in memory rather than on disk. The text is wrapped in a UTF-8
    /// MemoryStream, and Connect receives both the stream and the original string. The result is
    /// returned through the IEquationAccessor interface.
    /// </summary>
    static IEquationAccessor GetELfromText(string text)
    {
      try
      {
        // Encoding.GetBytes(string) throws ArgumentNullException on null, so null text is turned
        // into an empty string and Connect gets a zero-length stream instead.
        Stream stream = new MemoryStream(Encoding.UTF8.GetBytes(text ?? ""));

        EquationLibrary eq = new EquationLibrary();
        BehindLicenceCheck.Connect(eq, stream, text);
        return eq;
      }
      catch (Exception)
      {
        // A bare throw rethrows the same exception with its original stack trace, so callers see
        // the failure from Connect itself.
        throw;
      }
    }

    /// <summary>
    /// Loads a library from the XML file at the given path. Connect reports problems through its
    /// returned string, and any non-blank message is turned into an exception so a test fails at
    /// load time. The concrete EquationLibrary is returned.
    /// </summary>
    static EquationLibrary GetELfromFile(string text)
    {
      try
      {
        EquationLibrary eq = new EquationLibrary();

        string errorMessage = BehindLicenceCheck.Connect(eq, text, true);
        // Null, empty and whitespace-only messages all count as success.
        if (!string.IsNullOrWhiteSpace(errorMessage))
          throw new Exception(errorMessage);

        return eq;
      }
      catch (Exception)
      {
        // Keeps the original stack trace of the exception raised by Connect or by the check above.
        throw;
      }
    }

    /// <summary>
    /// Applies three patch libraries in turn to a base library, flattens the merged result and
    /// requires it to match the reference file byte for byte.
    /// </summary>
    [TestMethod()]
    [Priority(1)]
    public void IntegrationTest_applaying_patches()
    {
      // Creates the working folder IntegrationTest_CalculationLibrary from the input data. Both
      // delete tests below read their files from this folder without copying it themselves, so
      // they need this test to have run first.
      Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\CalculationLibrary", Constants_IT.dataPath + "IntegrationTest_CalculationLibrary", true);
      string file0 = Constants_IT.dataPath + "IntegrationTest_CalculationLibrary" + @"\Standard\ChassisDynoEU_EL.xml";
      string file1 = Constants_IT.dataPath + "IntegrationTest_CalculationLibrary" + @"\Patches\Patch01\Patch_CalcLibrary1.xml";
      string file2 = Constants_IT.dataPath + "IntegrationTest_CalculationLibrary" + @"\Patches\Patch02\Patch_CalcLibrary2.xml";
      string file3 = Constants_IT.dataPath + "IntegrationTest_CalculationLibrary" + @"\Patches\Patch03\Patch_CalcLibrary3.xml";

      IEquationAccessor el0, ep1, ep2, ep3;

      // The base library and each patch are separate instances; el0 is the only one that gets
      // changed.
      el0 = GetELfromFile(file0);
      ep1 = GetELfromFile(file1);
      ep2 = GetELfromFile(file2);
      ep3 = GetELfromFile(file3);

      // Directory.CreateDirectory does nothing if the folder already exists, so the test can be
      // rerun.
      Directory.CreateDirectory(Constants_IT.dataPath + "IntegrationTest_CalculationLibrary\\Results\\Applaying_patches");
      string outPathfile = Constants_IT.dataPath + "IntegrationTest_CalculationLibrary\\Results\\Applaying_patches\\EL_patch01.xml";
      string exportReferenceFile = Constants_IT.dataPath + "IntegrationTest\\IntegrationTestsData\\ReferenceFiles\\Reference_TC_CalculationLibrary\\Applaying_patches\\EL_patch_REFERENCE.xml";
      // Puts a copy of the reference beside the output file. The assertion still reads the
      // reference from its original folder through exportReferenceFile.
      Tools_IT.FileCopy(Constants_IT.dataPath + "IntegrationTest\\IntegrationTestsData\\ReferenceFiles\\Reference_TC_CalculationLibrary\\Applaying_patches", Constants_IT.dataPath + "IntegrationTest_CalculationLibrary\\Results\\Applaying_patches", "EL_patch_REFERENCE.xml");
      // Patches are applied to el0 one after another in the order 1, 2, 3, and each one works on
      // the result of the previous calls. The reference file holds the result of this sequence, so
      // changing the order can change the flattened output.
      el0.Patch(ep1, true);
      el0.Patch(ep2, true);
      el0.Patch(ep3, true);
      // Flatten writes the merged library to outPathfile, and FilesEqual then compares that file
      // with the reference.
      el0.Flatten(outPathfile, true);

      Assert.IsTrue(Tools_IT.FilesEqual(outPathfile, exportReferenceFile), "Export failed: files are not equal " + outPathfile + " and " + exportReferenceFile);
    }

    /// <summary>
    /// Builds the same patched library as the test above, then deletes one channel three times in a
    /// row. It checks the flattened file after each call against its own reference.
    /// </summary>
    [TestMethod()]
    [Priority(1)]
    public void IntegrationTest_delete_channels_from_layers()
    {
      string file0 = Constants_IT.dataPath + "IntegrationTest_CalculationLibrary" + @"\Standard\ChassisDynoEU_EL.xml";
      string file1 = Constants_IT.dataPath + "IntegrationTest_CalculationLibrary" + @"\Patches\Patch01\Patch_CalcLibrary1.xml";
      string file2 = Constants_IT.dataPath + "IntegrationTest_CalculationLibrary" + @"\Patches\Patch02\Patch_CalcLibrary2.xml";
      string file3 = Constants_IT.dataPath + "IntegrationTest_CalculationLibrary" + @"\Patches\Patch03\Patch_CalcLibrary3.xml";

      // The four files come from the IntegrationTest_CalculationLibrary copy. Checking them first
      // gives a clear failure if that copy is missing, instead of an error from Connect.
      Assert.IsTrue(File.Exists(file0));
      Assert.IsTrue(File.Exists(file1));
      Assert.IsTrue(File.Exists(file2));
      Assert.IsTrue(File.Exists(file3));

      IEquationAccessor el0 = GetELfromFile(file0);
      IEquationAccessor ep1 = GetELfromFile(file1);
      IEquationAccessor ep2 = GetELfromFile(file2);
      IEquationAccessor ep3 = GetELfromFile(file3);

      // Rebuilds the patched state in a fresh in-memory library, so nothing carries over from the
      // patch test except the files on disk.
      el0.Patch(ep1, true);
      el0.Patch(ep2, true);
      el0.Patch(ep3, true);

      Directory.CreateDirectory(Constants_IT.dataPath + "IntegrationTest_CalculationLibrary\\Results\\delete_channels");

      // Delete fills these out values, but the test judges each step only by the flattened XML.
      int[] returnErrorRows;
      string[] returnErrorMessages;
      ChangedURICollection changedUris;

      #region delete_channel3
      string outTCSXMLFile = Constants_IT.dataPath + "IntegrationTest_CalculationLibrary" + "\\Results\\delete_channels" + "\\del3.xml";
      string exportReferenceFile = Constants_IT.dataPath + "IntegrationTest\\IntegrationTestsData\\ReferenceFiles\\Reference_TC_CalculationLibrary\\delete_channels" + "\\del3_REFERENCE.xml";

      // Delete takes an array of paths built from [sect] and [ch] segments; this one names the
      // Density.H2O channel in the Constants section.
      string[] parameterDeletePaths = new string[] { "/[sect]Constants/[ch]Density.H2O" };
      el0.Delete(parameterDeletePaths, out returnErrorRows, out returnErrorMessages, out changedUris);
      el0.Flatten(outTCSXMLFile, true);

      Assert.IsTrue(Tools_IT.FilesEqual(outTCSXMLFile, exportReferenceFile), "Export failed: files are not equal " + outTCSXMLFile + " and " + exportReferenceFile);
      #endregion delete_channel3

      #region delete_channel2
      outTCSXMLFile = Constants_IT.dataPath + "IntegrationTest_CalculationLibrary" + "\\Results\\delete_channels" + "\\del2.xml";
      exportReferenceFile = Constants_IT.dataPath + "IntegrationTest\\IntegrationTestsData\\ReferenceFiles\\Reference_TC_CalculationLibrary\\delete_channels" + "\\del2_REFERENCE.xml";

      // The same path is deleted again on the same el0, so this call works on the library as the
      // previous Delete left it. del2_REFERENCE.xml holds the expected state after the second
      // call.
      parameterDeletePaths = new string[] { "/[sect]Constants/[ch]Density.H2O" };
      el0.Delete(parameterDeletePaths, out returnErrorRows, out returnErrorMessages, out changedUris);
      el0.Flatten(outTCSXMLFile, true);
      Assert.IsTrue(Tools_IT.FilesEqual(outTCSXMLFile, exportReferenceFile), "Export failed: files are not equal " + outTCSXMLFile + " and " + exportReferenceFile);
      #endregion delete_channel2

      #region delete_channel1
      outTCSXMLFile = Constants_IT.dataPath + "IntegrationTest_CalculationLibrary" + "\\Results\\delete_channels" + "\\del1.xml";
      exportReferenceFile = Constants_IT.dataPath + "IntegrationTest\\IntegrationTestsData\\ReferenceFiles\\Reference_TC_CalculationLibrary\\delete_channels" + "\\del1_REFERENCE.xml";

      // Third Delete of the same path, checked against del1_REFERENCE.xml.
      parameterDeletePaths = new string[] { "/[sect]Constants/[ch]Density.H2O" };
      el0.Delete(parameterDeletePaths, out returnErrorRows, out returnErrorMessages, out changedUris);
      el0.Flatten(outTCSXMLFile, true);
      Assert.IsTrue(Tools_IT.FilesEqual(outTCSXMLFile, exportReferenceFile), "Export failed: files are not equal " + outTCSXMLFile + " and " + exportReferenceFile);
      #endregion delete_channel1

      // These copies put the references beside the outputs. They run only if every assertion above
      // passed, because a failing Assert throws and ends the test.
      Tools_IT.FileCopy(Constants_IT.dataPath + "IntegrationTest\\IntegrationTestsData\\ReferenceFiles" + "\\Reference_TC_CalculationLibrary" + "\\delete_channels", Constants_IT.dataPath + "IntegrationTest_CalculationLibrary" + "\\Results\\delete_channels", "del1_REFERENCE.xml");
      Tools_IT.FileCopy(Constants_IT.dataPath + "IntegrationTest\\IntegrationTestsData\\ReferenceFiles" + "\\Reference_TC_CalculationLibrary" + "\\delete_channels", Constants_IT.dataPath + "IntegrationTest_CalculationLibrary" + "\\Results\\delete_channels", "del2_REFERENCE.xml");
      Tools_IT.FileCopy(Constants_IT.dataPath + "IntegrationTest\\IntegrationTestsData\\ReferenceFiles" + "\\Reference_TC_CalculationLibrary" + "\\delete_channels", Constants_IT.dataPath + "IntegrationTest_CalculationLibrary" + "\\Results\\delete_channels", "del3_REFERENCE.xml");
    }

    /// <summary>
    /// Deletes the channel Numerator.DilFactor.Fuel three times on the patched library. All three
    /// flattened outputs are compared with the same del_dependent_REFERENCE.xml. The test therefore
    /// requires the second and third Delete to leave the flattened output exactly as the first one
    /// did.
    /// </summary>
    [TestMethod()]
    [Priority(1)]
    public void IntegrationTest_delete_depended_channels_from_layers()
    {
      string file0 = Constants_IT.dataPath + "IntegrationTest_CalculationLibrary" + @"\Standard\ChassisDynoEU_EL.xml";
      string file1 = Constants_IT.dataPath + "IntegrationTest_CalculationLibrary" + @"\Patches\Patch01\Patch_CalcLibrary1.xml";
      string file2 = Constants_IT.dataPath + "IntegrationTest_CalculationLibrary" + @"\Patches\Patch02\Patch_CalcLibrary2.xml";
      string file3 = Constants_IT.dataPath + "IntegrationTest_CalculationLibrary" + @"\Patches\Patch03\Patch_CalcLibrary3.xml";

      IEquationAccessor el0 = GetELfromFile(file0);
      IEquationAccessor ep1 = GetELfromFile(file1);
      IEquationAccessor ep2 = GetELfromFile(file2);
      IEquationAccessor ep3 = GetELfromFile(file3);

      el0.Patch(ep1, true);
      el0.Patch(ep2, true);
      el0.Patch(ep3, true);

      Directory.CreateDirectory(Constants_IT.dataPath + "IntegrationTest_CalculationLibrary" + "\\Results\\delete_dependent_channels");
      int[] returnErrorRows;
      string[] returnErrorMessages;
      ChangedURICollection changedUris;

      #region delete_channel3
      string outTCSXMLFile = Constants_IT.dataPath + "IntegrationTest_CalculationLibrary" + "\\Results\\delete_dependent_channels" + "\\del3.xml";
      string exportReferenceFile = Constants_IT.dataPath + "IntegrationTest\\IntegrationTestsData\\ReferenceFiles\\Reference_TC_CalculationLibrary\\delete_dependent_channels" + "\\del_dependent_REFERENCE.xml";

      string[] parameterDeletePaths = new string[] { "/[sect]Constants/[ch]Numerator.DilFactor.Fuel" };
      el0.Delete(parameterDeletePaths, out returnErrorRows, out returnErrorMessages, out changedUris);
      el0.Flatten(outTCSXMLFile, true);

      Assert.IsTrue(Tools_IT.FilesEqual(outTCSXMLFile, exportReferenceFile), "Export failed: files are not equal " + outTCSXMLFile + " and " + exportReferenceFile);
      #endregion delete_channel3

      #region delete_channel2
      // Only the output path changes; exportReferenceFile still names the same reference file.
      outTCSXMLFile = Constants_IT.dataPath + "IntegrationTest_CalculationLibrary" + "\\Results\\delete_dependent_channels" + "\\del2.xml";

      // Reuses parameterDeletePaths from the first region, so the same channel path is deleted
      // again.
      el0.Delete(parameterDeletePaths, out returnErrorRows, out returnErrorMessages, out changedUris);
      el0.Flatten(outTCSXMLFile, true);
      Assert.IsTrue(Tools_IT.FilesEqual(outTCSXMLFile, exportReferenceFile), "Export failed: files are not equal " + outTCSXMLFile + " and " + exportReferenceFile);
      #endregion delete_channel2

      #region delete_channel1
      outTCSXMLFile = Constants_IT.dataPath + "IntegrationTest_CalculationLibrary" + "\\Results\\delete_dependent_channels" + "\\del1.xml";

      el0.Delete(parameterDeletePaths, out returnErrorRows, out returnErrorMessages, out changedUris);
      el0.Flatten(outTCSXMLFile, true);
      Assert.IsTrue(Tools_IT.FilesEqual(outTCSXMLFile, exportReferenceFile), "Export failed: files are not equal " + outTCSXMLFile + " and " + exportReferenceFile);
      #endregion delete_channel1

      // Copies the single shared reference beside the three outputs once all assertions have
      // passed.
      Tools_IT.FileCopy(Constants_IT.dataPath + "IntegrationTest\\IntegrationTestsData\\ReferenceFiles" + "\\Reference_TC_CalculationLibrary" + "\\delete_dependent_channels", Constants_IT.dataPath + "IntegrationTest_CalculationLibrary" + "\\Results\\delete_dependent_channels", "del_dependent_REFERENCE.xml");
    }

    /// <summary>
    /// Renames three channels in a fresh copy of the standard library and writes the result back
    /// over that copy. Rename_depended_channels_fromCmd compares the file at this same path with
    /// RenameChannels_EL_REFERENCE.xml.
    /// </summary>
    [TestMethod()]
    public void EquationLibrary_rename_dependent_channels()
    {
      Tools_IT.FileCopy(Constants_IT.dataPath + "IntegrationTest\\IntegrationTestsData\\InputFiles\\CalculationLibrary_CRUD" + "\\Standard", Constants_IT.dataPath + "IntegrationTest_CalculationLibrary_CRUD" + "\\Rename_Channels", "ChassisDynoEU_EL.xml");
      string fileEL0 = Constants_IT.dataPath + "IntegrationTest_CalculationLibrary_CRUD" + "\\Rename_Channels\\ChassisDynoEU_EL.xml";

      // The library is loaded from the copy in Rename_Channels, so the input data folder itself is
      // never overwritten.
      IEquationAccessor el0 = GetELfromFile(fileEL0);

      int[] returnErrorRows;
      string[] returnErrorMessages;
      EquationPropertyValue[] properties;
      ChangedURICollection changedUris;

      string path = "/[sect]Constants/[ch]Numerator.DilFactor.Fuel";
      // A rename is made by setting the "Name" property to the new value as a DataType.String. The
      // SetProperties return value and out values are not checked in this test.
      properties = new EquationPropertyValue[] { new EquationPropertyValue(
        "Name",
        false,
        DataType.String,
        "Numerator.DilFactor.Fuel_1")
      };
      el0.SetProperties(path, properties, out returnErrorRows, out returnErrorMessages, out changedUris);

      // Second rename, in a different section (CycleResultsFromModeResults), applied to the
      // library as already changed by the first one.
      path = "/[sect]CycleResultsFromModeResults/[ch]Distance.Dyno";
      properties = new EquationPropertyValue[] { new EquationPropertyValue(
        "Name",
        false,
        DataType.String,
        "Distance.Dyno_1")
      };
      el0.SetProperties(path, properties, out returnErrorRows, out returnErrorMessages, out changedUris);

      // The channel name holds a {PatternVectors:...} placeholder. The new name keeps the
      // placeholder unchanged and only appends "_1" to the end.
      path = @"/[sect]PhaseResultsFromPhaseDevices/[ch]Mass.{PatternVectors:MeasuredPhaseComponents}.Bag";
      properties = new EquationPropertyValue[] { new EquationPropertyValue(
        "Name",
        false,
        DataType.String,
        "Mass.{PatternVectors:MeasuredPhaseComponents}.Bag_1")
      };
      el0.SetProperties(path, properties, out returnErrorRows, out returnErrorMessages, out changedUris);

      // Flatten writes back over fileEL0, so the renamed library replaces the copied input file.
      el0.Flatten(fileEL0, true);

      // Copies the reference into the same folder as the renamed file.
      Tools_IT.FileCopy(Constants_IT.dataPath + "IntegrationTest\\IntegrationTestsData\\ReferenceFiles" + "\\Reference_TC_CalculationLibrary_CRUD" + "\\Rename_Channels", Constants_IT.dataPath + "IntegrationTest_CalculationLibrary_CRUD" + "\\Rename_Channels", "RenameChannels_EL_REFERENCE.xml");
    }

    /// <summary>
    /// Renames the Constants section to Constants_1, checks that SetProperties and Flatten both
    /// return blank error strings, and overwrites the working copy. The reference copied here is
    /// the file that Rename_Section_fromCmd compares against.
    /// </summary>
    [TestMethod()]
    public void Renaming_Section()
    {
      Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\CalculationLibrary_CRUD" + @"\Standard", Constants_IT.dataPath + "IntegrationTest_CalculationLibrary_CRUD" + @"\Rename_Section", "ChassisDynoEU_EL.xml");
      Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\ReferenceFiles\Reference_TC_CalculationLibrary_CRUD\Rename_Section", Constants_IT.dataPath + "IntegrationTest_CalculationLibrary_CRUD" + @"\Rename_Section", "RenameSection_EL_REFERENCE.xml");

      string file0 = Constants_IT.dataPath + "IntegrationTest_CalculationLibrary_CRUD" + @"\Rename_Section\ChassisDynoEU_EL.xml";

      // The library is loaded from the copy in Rename_Section, not from the input data folder.
      IEquationAccessor el0 = GetELfromFile(file0);

      // The path has only a [sect] segment, so the property is set on the section itself rather
      // than on a channel.
      string path = "/[sect]Constants";
      var properties = new EquationPropertyValue[] { new EquationPropertyValue(
        "Name",
        false,
        DataType.String,
        "Constants_1")
      };
      string err;
      int[] returnErrorRows;
      string[] returnErrorMessages;
      ChangedURICollection changedUris;
      // SetProperties reports failure through its returned string; the assertion accepts null,
      // empty or whitespace as success.
      err = el0.SetProperties(path, properties, out returnErrorRows, out returnErrorMessages, out changedUris);
      Assert.IsTrue(string.IsNullOrWhiteSpace(err), $"el0.SetProperties() returns: {err}");
      // Flatten also returns an error string and writes back over file0.
      err = el0.Flatten(file0, true);
      Assert.IsTrue(string.IsNullOrWhiteSpace(err), $"el0.Flatten() returns: {err}");
    }

    /// <summary>
    /// MSTest does not discover this method as a test, because it has no TestMethod attribute. It
    /// renames channel A to B in Test_Section of a fixed local file and writes the library back to
    /// that same file.
    /// </summary>
    public void test_Probe2()
    {
      string file0 = @"d:\\temp\\Test_ChassisDynoEU_EL.xml";

      IEquationAccessor el0 = GetELfromFile(file0);

      string path = "/[sect]Test_Section/[ch]A";
      EquationPropertyValue[] properties = new EquationPropertyValue[] { new EquationPropertyValue(
        "Name",
        false,
        DataType.String,
        "B")
      };
      int[] returnErrorRows1;
      string[] returnErrorMessages1;
      ChangedURICollection changedUris1;
      el0.SetProperties(path, properties, out returnErrorRows1, out returnErrorMessages1, out changedUris1);
      el0.Flatten(file0, true);
    }

    [TestMethod()]
    public void IntegrationTest_CreateCalcSetXml_from_EL()
    {
      // Core.Instance is a static that is set here to a stub configured for
      // IntegrationTest_CreateCalcSetXml. GetEquationStorage below receives it, and any later code
      // in the same process sees the replaced instance.
      Core.Instance = StubCoreInitializer.SetApplicationSettingsInstance("IntegrationTest_CreateCalcSetXml");

      // Copies the CustomMath and Standard library folders from _Instance_ into a folder used only
      // by this test.
      Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"\_Instance_\CalculationLibrary\CustomMath", Constants_IT.dataPath + "IntegrationTest_CreateCalcSetXml" + @"\CalculationLibrary\CustomMath", true);
      Tools_IT.DirectoryCopy(Constants_IT.dataPath + @"\_Instance_\CalculationLibrary\Standard", Constants_IT.dataPath + "IntegrationTest_CreateCalcSetXml" + @"\CalculationLibrary\Standard", true);

      // Puts the reference into the same XML folder as the output file.
      // Create_CalcSetXML_fromEL_fromCmd then compares the two files there.
      Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\ReferenceFiles\Reference_TC_CreateCalcSetXml", Constants_IT.dataPath + "IntegrationTest_CreateCalcSetXml" + @"\CalculationSets\ChassisDynoEU_CalcSet\XML", "ChassisDynoEU_CreateCalcSet_REFERENCE.xml");

      Directory.CreateDirectory(Constants_IT.dataPath + "IntegrationTest_CreateCalcSetXml" + "\\CalculationSets\\ChassisDynoEU_CalcSet\\XML");
      string file0 = Constants_IT.dataPath + "IntegrationTest_CreateCalcSetXml" + @"\CalculationLibrary\Standard\ChassisDynoEU_EL.xml";
      string outTCSXMLFile = Constants_IT.dataPath + "IntegrationTest_CreateCalcSetXml" + "\\CalculationSets\\ChassisDynoEU_CalcSet\\XML\\ChassisDynoEU_CreateCalcSet.xml";

      // Loads the standard library copied above, and EquationStorage combines it with the stubbed
      // Core.Instance.
      IEquationAccessor el = GetELfromFile(file0);
      EquationStorage equationStorage = EquationStorage.GetEquationStorage(el, Core.Instance);

      //create output channel
      List<OutputChannel> outputChannels = new List<OutputChannel>() {
            new OutputChannel("PhaseResultsFromCycleResults:Time.Quantum", DataType.Double, "s"),
            new OutputChannel("PhaseResultsFromCycleResults:Conc.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}", DataType.Double, "ppm", PatternPermutationType.All),
            new OutputChannel("PhaseResultsFromCycleResults:Distance.Dyno", DataType.Double, "m"),
            new OutputChannel("PhaseResultsFromCycleResults:Mass.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}", DataType.Double, "g", PatternPermutationType.All),
            new OutputChannel("PhaseResultsFromCycleResults:MassPerDist.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}", DataType.Double, "g/km", PatternPermutationType.All),
            new OutputChannel("PhaseResultsFromPhaseDevices:Factor.Dilution", DataType.Double, "1"),
            new OutputChannel("PhaseResultsFromPhaseDevices:Conc.{PatternVectors:MeasuredPhaseComponents}.Bag", DataType.Double, "ppm", PatternPermutationType.All),
            new OutputChannel("PhaseResultsFromPhaseDevices:Mass.{PatternVectors:MeasuredPhaseComponents}.Bag", DataType.Double, "g", PatternPermutationType.All),
            new OutputChannel("PhaseResultsFromPhaseDevices:MassPerDist.{PatternVectors:MeasuredPhaseComponents}.Bag", DataType.Double, "g/km", PatternPermutationType.All),
            new OutputChannel("TestResults:Factor.Dilution", DataType.Double, "1"),
            new OutputChannel("TestResults:Conc.{PatternVectors:MeasuredPhaseComponents}.Bag", DataType.Double, "ppm", PatternPermutationType.All),
            new OutputChannel("TestResults:Conc.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}", DataType.Double, "ppm", PatternPermutationType.All),
            new OutputChannel("TestResults:Distance.Dyno", DataType.Double, "m"),
            new OutputChannel("TestResults:Mass.{PatternVectors:MeasuredPhaseComponents}.Bag", DataType.Double, "g", PatternPermutationType.All),
            new OutputChannel("TestResults:Mass.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}", DataType.Double, "g", PatternPermutationType.All),
            new OutputChannel("TestResults:MassPerDist.{PatternVectors:MeasuredPhaseComponents}.Bag", DataType.Double, "g/km", PatternPermutationType.All),
            new OutputChannel("TestResults:MassPerDist.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}", DataType.Double, "g/km", PatternPermutationType.All),
            new OutputChannel("TestResults:MassPerDist.{PatternVectors:MeasuredPhaseComponents}.Bag.Weighted", DataType.Double, "g/km", PatternPermutationType.All),
            new OutputChannel("TestResults:MassPerDist.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}.Weighted", DataType.Double, "g/km", PatternPermutationType.All),
            new OutputChannel("PhaseResultsFromCycleResults:Time.Recorder.Begin.Abs", DataType.Double, "s"),
            new OutputChannel("PhaseResultsFromCycleResults:Time.Recorder.End.Abs", DataType.Double, "s"),
            new OutputChannel("PhaseResultsFromCycleResults:Date.Recorder.Begin.Abs", DataType.String, "YYYY/MM/DD"),
            new OutputChannel("PhaseResultsFromCycleResults:TimeOfDay.Recorder.Begin.Abs", DataType.String, "HH:MM:SS.SSS"),
            new OutputChannel("PhaseResultsFromPhaseDevices:Time.Recorder.Begin.Abs", DataType.Double, "s"),
            new OutputChannel("PhaseResultsFromPhaseDevices:Time.Recorder.End.Abs", DataType.Double, "s"),
            new OutputChannel("PhaseResultsFromPhaseDevices:Date.Recorder.Begin.Abs", DataType.String, "YYYY/MM/DD"),
            new OutputChannel("PhaseResultsFromPhaseDevices:TimeOfDay.Recorder.Begin.Abs", DataType.String, "HH:MM:SS.SSS"),
            new OutputChannel("TestResults:Time.Recorder.Begin.Abs", DataType.Double, "s"),
            new OutputChannel("TestResults:Time.Recorder.End.Abs", DataType.Double, "s"),
            new OutputChannel("TestResults:Date.Recorder.Begin.Abs", DataType.String, "YYYY/MM/DD"),
            new OutputChannel("TestResults:TimeOfDay.Recorder.Begin.Abs", DataType.String, "HH:MM:SS.SSS")
          };

      // Each output channel is named as "Section:Channel" and carries a data type and a unit
      // string. The date and time-of-day channels are strings whose unit is a format such as
      // "YYYY/MM/DD". Every name with a {PatternVectors:...} placeholder in the list above is
      // given PatternPermutationType.All, and no other name is. The context passes null as its
      // first argument, together with the channels, the target path and the storage.
      CalcSetXMLBuilderContext ecttc = new CalcSetXMLBuilderContext(null, outputChannels, outTCSXMLFile, equationStorage);

      CalcSetXMLBuilder objCreateTCSXMLFile = new CalcSetXMLBuilder();
      // Build reports failure through its returned string. Only that string is checked here; the
      // file's content is compared in Create_CalcSetXML_fromEL_fromCmd.
      string err1 = objCreateTCSXMLFile.Build(ecttc);

      Assert.IsTrue(string.IsNullOrWhiteSpace(err1), $"calcsetBuilder.Build() returns: {err1}");
    }

    /// <summary>
    /// Runs RenameSection_FromCmd.bat and requires exit code 0. It then compares the
    /// section-renamed file with RenameSection_EL_REFERENCE.xml in the Rename_Section folder. This
    /// test does not copy that reference itself; Renaming_Section puts it there.
    /// </summary>
    [TestMethod()]
    [Priority(1)]
    public void Rename_Section_fromCmd()
    {
      // The batch file is copied from the input data into Utilities\IntegrationTests under
      // Constants_IT.relativePath and started from there.
      Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\CalculationLibrary_CRUD", Constants_IT.relativePath + @"Utilities\IntegrationTests", "RenameSection_FromCmd.bat");
      Process process = Process.Start(Constants_IT.relativePath + @"Utilities\IntegrationTests" + @"\RenameSection_FromCmd.bat");

      // WaitForExit(60000) waits at most 60 seconds and returns false on time-out, which fails the
      // test.
      Assert.IsTrue(process.WaitForExit(60000), "Wait cmd execution: was closed due to time-out");
      // Process.ExitCode throws InvalidOperationException while the process is still running. The
      // assertion above throws on time-out, so this line is reached only after the process has
      // exited. Comparing ToString() with "0" amounts to checking that ExitCode is 0.
      Assert.IsTrue(process.ExitCode.ToString() == "0", "Error occurred in Test case Renaming_Section().");

      string file0 = Constants_IT.dataPath + "IntegrationTest_CalculationLibrary_CRUD" + @"\Rename_Section\ChassisDynoEU_EL.xml";

      string exportReferenceFile = Constants_IT.dataPath + "IntegrationTest_CalculationLibrary_CRUD" + @"\Rename_Section\RenameSection_EL_REFERENCE.xml";

      Assert.IsTrue(Tools_IT.FilesEqual(file0, exportReferenceFile), "Section rename failed: files are not equal " + file0 + " and " + exportReferenceFile);
    }

    /// <summary>
    /// Runs Create_CalcSetXML_fromCmd.bat and compares the calc-set XML it leaves with the
    /// reference placed in the same folder by IntegrationTest_CreateCalcSetXml_from_EL.
    /// </summary>
    [TestMethod()]
    [Priority(1)]
    public void Create_CalcSetXML_fromEL_fromCmd()
    {
      Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\CalculationLibrary_CRUD", Constants_IT.relativePath + @"Utilities\IntegrationTests", "Create_CalcSetXML_fromCmd.bat");
      Process process = Process.Start(Constants_IT.relativePath + @"Utilities" + @"\IntegrationTests" + @"\Create_CalcSetXML_fromCmd.bat");
      
      Assert.IsTrue(process.WaitForExit(60000), "Wait cmd execution: was closed due to time-out");
      Assert.IsTrue(process.ExitCode.ToString() == "0", "Error occurred in Test case IntegrationTest_CreateCalcSetXml_from_EL().");
      
      string outTCSXMLFile = Constants_IT.dataPath + "IntegrationTest_CreateCalcSetXml" + "\\CalculationSets\\ChassisDynoEU_CalcSet\\XML\\ChassisDynoEU_CreateCalcSet.xml";
      string exportReferenceFile = Constants_IT.dataPath + "IntegrationTest_CreateCalcSetXml" + "\\CalculationSets\\ChassisDynoEU_CalcSet\\XML\\ChassisDynoEU_CreateCalcSet_REFERENCE.xml";

      // The comparison uses FilesEqualWithException with the marker "<csd" instead of plain
      // FilesEqual.
      Assert.IsTrue(Tools_IT.FilesEqualWithException(outTCSXMLFile, exportReferenceFile, "<csd"), "Build CS is failed: files are not equal " + outTCSXMLFile + " and " + exportReferenceFile);
    }

    /// <summary>
    /// Runs Rename_depended_channels_fromCmd.bat and compares the file at the path that
    /// EquationLibrary_rename_dependent_channels writes. The reference is read straight from the
    /// ReferenceFiles data tree, not from the working folder.
    /// </summary>
    [TestMethod()]
    [Priority(1)]
    public void Rename_depended_channels_fromCmd()
    {
      Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\CalculationLibrary_CRUD", Constants_IT.relativePath + @"Utilities\IntegrationTests", "Rename_depended_channels_fromCmd.bat");
      Process process = Process.Start(Constants_IT.relativePath + @"Utilities\IntegrationTests" + @"\Rename_depended_channels_fromCmd.bat");

      // Time-out and exit-code checks work as in Rename_Section_fromCmd.
      Assert.IsTrue(process.WaitForExit(60000), "Wait cmd execution: was closed due to time-out");
      Assert.IsTrue(process.ExitCode.ToString() == "0", "Error occurred in Test case EquationLibrary_rename_dependent_channels()");

      string file = Constants_IT.dataPath + "IntegrationTest_CalculationLibrary_CRUD" + @"\Rename_Channels\ChassisDynoEU_EL.xml";

      string exportReferenceFile = Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData" + @"\ReferenceFiles\Reference_TC_CalculationLibrary_CRUD\Rename_Channels" + @"\RenameChannels_EL_REFERENCE.xml";

      Assert.IsTrue(Tools_IT.FilesEqual(file, exportReferenceFile), "Channels rename failed: files are not equal " + file + " and " + exportReferenceFile);
    }
    
    /// <summary>
    /// Runs BrowseTree_HddtDemoCs.bat and checks only that it ends within 60 seconds with exit code
    /// 0; no output file is compared.
    /// </summary>
    [TestMethod()]
    [Priority(1)]
    public void BrowseTree_HddtDemoCs_fromCmd()
    {
      Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\CalculationLibrary_CRUD" , Constants_IT.relativePath + @"Utilities\IntegrationTests", "BrowseTree_HddtDemoCs.bat");
      Process p = Process.Start(Constants_IT.relativePath + @"Utilities\IntegrationTests" + @"\BrowseTree_HddtDemoCs.bat");

      Assert.IsTrue(p.WaitForExit(60000), "Wait cmd execution: was closed due to time-out");
      Assert.IsTrue(p.ExitCode.ToString() == "0", "Error occurred in Test case EquationLibraryDataModel_BrowseTree_HddtDemoCs()");
    }

    /// <summary>
    /// Same pattern as the test above, for BrowseTree_CalcSetDefinitionName.bat: only the time-out
    /// and exit code are checked.
    /// </summary>
    [TestMethod()]
    [Priority(1)]
    public void BrowseTree_CalcSetDefinitionName_fromCmd()
    {
      Tools_IT.FileCopy(Constants_IT.dataPath + @"IntegrationTest\IntegrationTestsData\InputFiles\CalculationLibrary_CRUD", Constants_IT.relativePath + @"Utilities\IntegrationTests", "BrowseTree_CalcSetDefinitionName.bat");
      Process p = Process.Start(Constants_IT.relativePath + @"Utilities\IntegrationTests" + @"\BrowseTree_CalcSetDefinitionName.bat");

      Assert.IsTrue(p.WaitForExit(60000), "Wait cmd execution: was closed due to time-out");
      Assert.IsTrue(p.ExitCode.ToString() == "0", "Error occurred in Test case EquationLibraryDataModel_BrowseTree_CalcSetDefinitionName_()");
    }
  }
}
