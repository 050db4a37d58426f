/*
 * Exercises CalculationTreeBuilder and related library helpers against equation data.
 * TestItinitialize runs before each test method: it starts the stand-alone Core with instance
 * arguments, builds the expression parser factory and fills the shared equationStorage field with
 * a layered mockup tree, which the tree-building methods then read. Those methods call
 * CreateCalcTree on a list of channel names and then ask the returned builder for its lookup by
 * level or its lookup of functions, treating an empty returned message as success. The remaining
 * tests load a library file from a Data folder found relative to the working directory, assemble a
 * calc-set builder context, and unpack a zip archive.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using BRARANIX.LabCalc.Calculation;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Settings;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.Equation.Library.StorageXML;
using BRARANIX.LabCalc.TestData.DataModel;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using PatternPermutationType = BRARANIX.LabCalc.Equation.Library.DataModel.PatternPermutationType;


namespace BRARANIX.LabCalc.Equation.Library.Parsers
{

	/// <summary>
	///This is a test class for the usage of CalculationTreeBuilder
	///</summary>
	[TestClass]
	public class Test_CalculationTreeBuilder_Usage
	{
		/// <summary>
		/// Filled by TestItinitialize through an out parameter; the tree-building methods pass it
		/// to CreateCalcTree, so it has to be set before they run.
		/// </summary>
		private DataModel.EquationStorage equationStorage;

		/// <summary>
		/// MSTest calls this before each test method. Core.Instance is only used after
		/// StandAloneInitialize has run, and the mockup tree is built and refreshed last, once Core
		/// and its parser factory exist.
		/// </summary>
		[TestInitialize]
		public void TestItinitialize()
		{
			// Any exception in this block is only written to the trace output and not rethrown, so
			// a test still starts and may find equationStorage unset.
			try {
				Deployment.EntryAssemblyName = "BRARANIX.LabCalc.Compiler";
				Core.StandAloneInitialize(new ApplicationSettings(
						new []
						{
							"-i",
							"_Instance_"
						}, true));
				Core.Instance.ConstructExpressionParserFactory(null);

				// The mockup builder hands back its storage through the out parameter, and Refresh
				// is called on it before any test reads it.
				CalculationTreeBuilder.MockupTree.LayeredMockupTree(out equationStorage);
				equationStorage.Refresh();
			} catch (Exception e) {
				Trace.WriteLine(e.Message);
			}
		}


		/// <summary>
		/// Builds a tree from five qualified Section:Channel names with a false last argument;
		/// CreateCalcTree signals success by returning null or an empty string and delivers the
		/// builder through the out parameter.
		/// </summary>
		public void CreateCalcTree_GiveListOfEquations_GetCalculationTree()
		{
			CalculationTreeBuilder tree;
			Assert.IsTrue(string.IsNullOrEmpty(CalculationTreeBuilder.CreateCalcTree(
				new List<string>
				{
					"Trans:tEng1FuelInlet",
					"TransResults:SCV_Phases",
					"PhaseResults:Temp_Fuel_Mean",
					"PhaseResults:Temp_Fuel_Min",
					"PhaseResults:Temp_Fuel_Max"
				},
				equationStorage, out tree, false)));
			Assert.IsNotNull(tree);
		}

		/// <summary>
		/// Uses the same five names as the method above, then asks the builder for its channels
		/// grouped by level and expects the first entry on level 0 to be tEng1FuelInlet, the
		/// channel listed under the Trans section.
		/// </summary>
		public void GetLayeredCalcTree_GiveChannelsListAndES_GetLayeredTree()
		{
			CalculationTreeBuilder tree;
			string message = CalculationTreeBuilder.CreateCalcTree(
				new List<string>
				{
					"Trans:tEng1FuelInlet",
					"TransResults:SCV_Phases",
					"PhaseResults:Temp_Fuel_Mean",
					"PhaseResults:Temp_Fuel_Min",
					"PhaseResults:Temp_Fuel_Max"
				},
				equationStorage, out tree, false);
			// The returned message doubles as the assert text, so a failure shows the builder's
			// own error.
			Assert.IsTrue(string.IsNullOrEmpty(message), message);
			Assert.IsNotNull(tree, "Calculation tree was not initialized!");
			ILookup<int, DataModel.EquationChannel> channelsOfLevels;
			string messageResult = tree.GetLayeredCalcTree(false, out channelsOfLevels);
			Assert.IsTrue(string.IsNullOrEmpty(messageResult), messageResult);
			Assert.IsNotNull(channelsOfLevels, "Lookup is empty!");
			// Assert that the channel on the first level is "tEng1FuelInlet"
			Assert.IsTrue((channelsOfLevels[0]).FirstOrDefault().Name.Equals("tEng1FuelInlet"),
			              "Invalid Lookup value!");
		}

		/// <summary>
		/// Passing null instead of a channel list must still give an empty message and a builder;
		/// the function lookup is then expected to map one storage channel first to that channel's
		/// own first child function.
		/// </summary>
		public void GetFunctions_GiveNullListAndES_GetLayeredTree()
		{
			CalculationTreeBuilder tree;
			string message = CalculationTreeBuilder.CreateCalcTree(null, equationStorage, out tree, false);
			Assert.IsTrue(string.IsNullOrEmpty(message), message);
			Assert.IsNotNull(tree, "Calculation tree was not initialized!");
			ILookup<DataModel.EquationChannel, Function> functions;
			// GetFunctions gets null, an empty string and false; as with CreateCalcTree, a null or
			// empty returned message counts as success and the lookup, keyed by channel, arrives
			// through the out parameter.
			string messageResult = tree.GetFunctions(null, "", false, out functions);
			Assert.IsTrue(string.IsNullOrEmpty(messageResult), messageResult);
			Assert.IsNotNull(functions, "Lookup of Functions is empty!");
			// Assert that the looked up function of the channel is its first child function
			DataModel.EquationChannel channel = equationStorage.Sections[2].Channels[2];
			// Sections[2].Channels[2] needs the mockup storage to have at least three sections,
			// with at least three channels in the third, or the indexing throws before the assert.
			Function function = channel.ChildrenFunctions.FirstOrDefault();
			Assert.IsTrue((functions[channel]).FirstOrDefault().Name.Equals(function.Name),
			              "Invalid Lookup value!");
		}

		/// <summary>
		/// Loads the ChassisDynoEU equation library and prepares a calc-set builder context for a
		/// list of typed output channels, many of them carrying {PatternVectors:...} placeholders;
		/// the test passes unless one of these calls throws.
		/// </summary>
		[TestMethod]
		public void test_CreateCalcSetXml()
		{
			string message = string.Empty;
			string expectedtreeStructureXml = string.Empty;
			// Goes two levels up from the working directory and appends Data; for a working
			// directory of C:\Proj\bin\Debug this gives C:\Proj\Data.
			String path = Path.Combine(Path.GetFullPath(Path.Combine(System.Environment.CurrentDirectory, "..", "..")), "Data");
			string calcsetXmlFile = Path.Combine(path
			                        , "IntegrationTest", "CalculationSets", "HDDT_Demo_CS", "XML", "HDDT_Demo_CS.xml");
			// This is the library file that Connect loads below; it sits in a different test
			// folder than the calc-set XML file.
			string equationFile = Path.Combine(
					path
					, "IntegrationTest_ChassisDynoEU", "CalculationLibrary", "Standard", "ChassisDynoEU_EL.xml");

			// Set up Equation Library
			EquationLibrary library = new EquationLibrary();

			// Loads equationFile into the library with a false flag; the storage built next reads
			// that library together with Core.Instance, so it relies on the initializer having set
			// up Core.
			BehindLicenceCheck.Connect(library, equationFile, false);
			DataModel.EquationStorage storage = DataModel.EquationStorage.GetEquationStorage(library, Core.Instance);

			// initialize the input equations
			List<string> equs = new List<string>();
			// Input names use the same Section:Channel form as the output names below.
			equs.Add("Constants:Density.CO");

			// initialize the output channels
			List<string> outputChannels = new List<string>();
			outputChannels.Add("PhaseResultsFromCycleResults:Time.Quantum");
			// Braced parts name pattern vectors in the same Section:Channel form; a name can carry
			// two of them, one for components and one for probes.
			outputChannels.Add("PhaseResultsFromCycleResults:Conc.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}");
			outputChannels.Add("PhaseResultsFromCycleResults:Distance.Dyno");
			outputChannels.Add("PhaseResultsFromCycleResults:Mass.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}");
			outputChannels.Add("PhaseResultsFromCycleResults:MassPerDist.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}");
			outputChannels.Add("PhaseResultsFromPhaseDevices:Factor.Dilution");
			outputChannels.Add("PhaseResultsFromPhaseDevices:Conc.{PatternVectors:MeasuredPhaseComponents}.Bag");
			outputChannels.Add("PhaseResultsFromPhaseDevices:Mass.{PatternVectors:MeasuredPhaseComponents}.Bag");
			outputChannels.Add("PhaseResultsFromPhaseDevices:MassPerDist.{PatternVectors:MeasuredPhaseComponents}.Bag");
			outputChannels.Add("TestResults:Factor.Dilution");
			outputChannels.Add("TestResults:Conc.{PatternVectors:MeasuredPhaseComponents}.Bag");
			outputChannels.Add("TestResults:Conc.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}");
			outputChannels.Add("TestResults:Distance.Dyno");
			outputChannels.Add("TestResults:Mass.{PatternVectors:MeasuredPhaseComponents}.Bag");
			outputChannels.Add("TestResults:Mass.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}");
			outputChannels.Add("TestResults:MassPerDist.{PatternVectors:MeasuredPhaseComponents}.Bag");
			outputChannels.Add("TestResults:MassPerDist.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}");
			outputChannels.Add("TestResults:MassPerDist.{PatternVectors:MeasuredPhaseComponents}.Bag.Weighted");
			outputChannels.Add("TestResults:MassPerDist.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}.Weighted");
			// The recorder time names repeat across three result sections with the same Begin,
			// End, Date and TimeOfDay suffixes.
			outputChannels.Add("PhaseResultsFromCycleResults:Time.Recorder.Begin.Abs");
			outputChannels.Add("PhaseResultsFromCycleResults:Time.Recorder.End.Abs");
			outputChannels.Add("PhaseResultsFromCycleResults:Date.Recorder.Begin.Abs");
			outputChannels.Add("PhaseResultsFromCycleResults:TimeOfDay.Recorder.Begin.Abs");
			outputChannels.Add("PhaseResultsFromPhaseDevices:Time.Recorder.Begin.Abs");
			outputChannels.Add("PhaseResultsFromPhaseDevices:Time.Recorder.End.Abs");
			outputChannels.Add("PhaseResultsFromPhaseDevices:Date.Recorder.Begin.Abs");
			outputChannels.Add("PhaseResultsFromPhaseDevices:TimeOfDay.Recorder.Begin.Abs");
			outputChannels.Add("TestResults:Time.Recorder.Begin.Abs");
			outputChannels.Add("TestResults:Time.Recorder.End.Abs");
			outputChannels.Add("TestResults:Date.Recorder.Begin.Abs");
			outputChannels.Add("TestResults:TimeOfDay.Recorder.Begin.Abs");

			// Each OutputChannel repeats a name from outputChannels with its data type and unit;
			// pattern channels also carry PatternPermutationType.All.
			List<OutputChannel> outputValues = new List<OutputChannel>
      {
        new OutputChannel("PhaseResultsFromCycleResults:Time.Quantum", DataType.Double, "s"),
        new OutputChannel("PhaseResultsFromCycleResults:Conc.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}", DataType.Double,
                          "ppm", PatternPermutationType.All),
        new OutputChannel("PhaseResultsFromCycleResults:Distance.Dyno", DataType.Double, "m"),
        new OutputChannel("PhaseResultsFromCycleResults:Mass.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}", DataType.Double,
                          "g", PatternPermutationType.All),
        new OutputChannel("PhaseResultsFromCycleResults:MassPerDist.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}", DataType.Double,
                          "g/km", PatternPermutationType.All),
        new OutputChannel("PhaseResultsFromPhaseDevices:Factor.Dilution", DataType.Double, "1"),
        new OutputChannel("PhaseResultsFromPhaseDevices:Conc.{PatternVectors:MeasuredPhaseComponents}.Bag", DataType.Double, "ppm",
                          PatternPermutationType.All),
        new OutputChannel("PhaseResultsFromPhaseDevices:Mass.{PatternVectors:MeasuredPhaseComponents}.Bag", DataType.Double, "g",
                          PatternPermutationType.All),
        new OutputChannel("PhaseResultsFromPhaseDevices:MassPerDist.{PatternVectors:MeasuredPhaseComponents}.Bag", DataType.Double,
                          "g/km", PatternPermutationType.All),
        new OutputChannel("TestResults:Factor.Dilution", DataType.Double, "1"),
        new OutputChannel("TestResults:Conc.{PatternVectors:MeasuredPhaseComponents}.Bag", DataType.Double, "ppm",
                          PatternPermutationType.All),
        new OutputChannel("TestResults:Conc.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}", DataType.Double,
                          "ppm", PatternPermutationType.All),
        new OutputChannel("TestResults:Distance.Dyno", DataType.Double, "m"),
        new OutputChannel("TestResults:Mass.{PatternVectors:MeasuredPhaseComponents}.Bag", DataType.Double, "g",
                          PatternPermutationType.All),
        new OutputChannel("TestResults:Mass.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}", DataType.Double, "g",
                          PatternPermutationType.All),
        new OutputChannel("TestResults:MassPerDist.{PatternVectors:MeasuredPhaseComponents}.Bag", DataType.Double, "g/km",
                          PatternPermutationType.All),
        new OutputChannel("TestResults:MassPerDist.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}", DataType.Double,
                          "g/km", PatternPermutationType.All),
        new OutputChannel("TestResults:MassPerDist.{PatternVectors:MeasuredPhaseComponents}.Bag.Weighted", DataType.Double, "g/km",
                          PatternPermutationType.All),
        new OutputChannel("TestResults:MassPerDist.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}.Weighted", DataType.Double,
                          "g/km", PatternPermutationType.All),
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

			//alternate outputChannel test
			List<OutputChannel> outputValues2 = new List<OutputChannel>
      {
          new OutputChannel("PhaseResultsFromCycleResults:Time.Quantum", DataType.Double, "s"),
          new OutputChannel("PhaseResultsFromCycleResults:Conc.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}", DataType.Double,
                          "ppm", PatternPermutationType.All)
     };

			// The context gets a null first argument, the typed outputValues list, an XML file
			// path on drive D and the storage loaded above.
			CalcSetXMLBuilderContext context = new CalcSetXMLBuilderContext(null, outputValues, "D:\\test_111.xml", storage);

			CalcsetDefinition calcset = new CalcsetDefinition();
			CalcSetXMLBuilder builder = new CalcSetXMLBuilder();
		}

		[TestMethod]
		public void UnZipFileDotNetTest()
		{
			// The path is built by string concatenation: for C:\Proj\bin\Debug, GetFullPath of the
			// \..\..\ suffix gives C:\Proj\, and appending Data\ gives C:\Proj\Data\, so zipFile
			// becomes C:\Proj\Data\NoInstance.zip.
			String path = Path.GetFullPath(System.Environment.CurrentDirectory + "\\..\\..\\") + "Data\\";
			string zipFile = string.Empty;
			string extractPath = "d:\\unzipped";
			zipFile = path + "NoInstance.zip";

			Zip zip = new Zip();

			zip.UnZipFile("NoInstance3", zipFile, extractPath, true, true);

		}
	}
}
