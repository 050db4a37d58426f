/*
 * Runs one calculation over a test fetched by URI. It wraps the test's "Trans" section as input
 * and defines a phase control vector in a separate results section. It then writes the mean,
 * minimum and maximum fuel inlet temperature into a new "PhaseResults" section, which it adds to
 * the test. The control vector must exist before PhaseResults is built, because that section
 * copies it into its SectionControlVector. CurrentSection is switched to each results section
 * before its values are assigned.
 */
namespace BRARANIX.LabCalc.CalcSet_HDDT_DEMO
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Resources;
	using Microsoft.VisualBasic;
	using Microsoft.VisualBasic.CompilerServices;
	using BRARANIX.LabCalc.Calculation;
	using BRARANIX.LabCalc.Environment;
	using BRARANIX.LabCalc.Environment.Utilities;
	using BRARANIX.LabCalc.TestData.DataModel;
	using BRARANIX.LabCalc.TestData.Transformation;
	using BRARANIX.LabCalc.Equation.Math.Native;
	using Bin = BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin;

	public class Main : CalcSet
	{
		public Main()
		{
		}
		
public override string DoCalculation(string uriTest, bool debug)
{
   string returnValue = default(string);
   string returnMessage = null;
   try 
   {
		if (debug)
		{
			Debugger.Launch();
		}

		var test = (Test)DataModelBase.GetInstanceByUri(uriTest, Core.Instance.Cache);
		
   		if ( test == null )
		{
			// A missing test returns the string "False" instead of an exit-code description.
			return false.ToString();
		}
		else
		{
			var sectionIn = test.Sections["Trans"];
			
			if ( sectionIn == null )
			{
				return "Section Trans failed to retrieve!";
			}
			var VarIn = new Trans(sectionIn);
			
								Section sectionOut1;
				sectionOut1 = new Section("TransResults");				var VarOut1 = new TransResults(sectionOut1);
				
				Core.Instance.CurrentSection = sectionOut1;
				// Must be assigned before the PhaseResults section below copies it as its control
				// vector.
				VarOut1.SCV_Phases = Transformation.DEFINE(12061, 1);

			
			
						Section sectionOut2;
				sectionOut2 = new Section("PhaseResults");				test.Sections.Add(sectionOut2);
				
				sectionOut2.SectionControlVector = VarOut1.SCV_Phases;
				var VarOut2 = new PhaseResults(sectionOut2);
				
				Core.Instance.CurrentSection = sectionOut2;
				VarOut2.Temp_Fuel_Mean = Bin.AVG(VarIn.tEng1FuelInlet);
				VarOut2.Temp_Fuel_Min = Bin.MIN(VarIn.tEng1FuelInlet);
				VarOut2.Temp_Fuel_Max = Bin.MAX(VarIn.tEng1FuelInlet);

		}
   }
   catch (LabCalcException ex)
   {
	   var ex1 = ex;
	   // A user abort raised by ThrowIfCancellationRequested lands here with the UserCanceled
	   // code, so the caller gets that code's description.
	   returnMessage = ex1.ExitCode.GetDescription();
   }
   catch (Exception ex)
   {
	   var ex1 = ex;
	   // Any other failure becomes one generic exit code, and the exception details are dropped.
	   returnMessage = ConsoleExitCode.CalcSetUnhandledException.GetDescription();
   }
   // On success returnMessage is still null, so a normal run returns null.
   returnValue = returnMessage;

   
   return returnValue;
}

/// <summary>
/// Called at the start of the channel accessors. The return value is always null; only the throw
/// matters.
/// </summary>
public static object ThrowIfCancellationRequested()
{
   if ( Core.Instance.RequestAbort )
   {
	   throw new LabCalcException(ConsoleExitCode.UserCanceled);
	   
   }
   return null;
   
}

public override OutputChannel[] GetOutputChannels(string uriTest, bool debug)
{
   // Names use the "Section:Channel" form and match the section name and the fixed channel names
   // PhaseResults writes, with the same °C unit.
   return new OutputChannel[] { 
   new OutputChannel("PhaseResults:Temp_Fuel_Mean", DataType.Double, "°C"), 
   new OutputChannel("PhaseResults:Temp_Fuel_Min", DataType.Double, "°C"), 
   new OutputChannel("PhaseResults:Temp_Fuel_Max", DataType.Double, "°C") };
   
}

	}

}
