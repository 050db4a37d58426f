/*
 * Holds the phase control vector channel that Main defines and then copies into the PhaseResults
 * section. Unlike the other wrappers it never looks a channel up: reads return only what was last
 * assigned, and null before that.
 */
namespace BRARANIX.LabCalc.CalcSet_HDDT_DEMO
{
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

	public class TransResults
	{
		public Section Section;
		
		public TransResults(Section section)
		{
			Section = null;
			channel_SCV_Phases = null;
			Section = section;
		}
private Channel channel_SCV_Phases;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
public Channel SCV_Phases
{
   get
   {		{
       Main.ThrowIfCancellationRequested();
   }
   return channel_SCV_Phases;
   
   }
   set
   {		{
       Main.ThrowIfCancellationRequested();
   }
	
   // A non-null channel is named SCV_Phases, tagged °C without conversion and added to the
   // section. A null value is ignored.
   if ( value != null )
   {
	   {
		   var withBlock = value;
				   		withBlock.Description = "Recorder Trans Results section description";				withBlock.Unit = "°C";				withBlock.Name = "SCV_Phases";				channel_SCV_Phases = value;
			Section.Channels.Add(value);
	   }
   }
   }
}

	}

}
