/*
 * Exposes the input section's fuel inlet temperature channel in °C for Main, which reads it for
 * its average, minimum and maximum. The first read looks the channel up by name and converts it to
 * °C when it carries another non-empty unit. Both the converted channel and the fact that it was
 * missing are cached, so later reads do no further lookup or conversion.
 */
namespace BRARANIX.LabCalc.CalcSet_HDDT_DEMO
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Resources;
	using System.Text;
	using Microsoft.VisualBasic;
	using Microsoft.VisualBasic.CompilerServices;
	using BRARANIX.LabCalc.Calculation;
	using BRARANIX.LabCalc.Environment;
	using BRARANIX.LabCalc.Environment.Utilities;
	using BRARANIX.LabCalc.TestData.DataModel;
	using BRARANIX.LabCalc.TestData.Transformation;
	using UnitProvider = BRARANIX.LabCalc.TestData.Transformation.UnitProvider;
	using BRARANIX.LabCalc.Equation.Math.Native;

	public class Trans
	{
		public Section Section;
		
		public Trans(Section section)
		{
			Section = null;
			nothing_tEng1FuelInlet = false;
			channel_tEng1FuelInlet = null;
			Section = section;
		}
private bool nothing_tEng1FuelInlet;
private Channel channel_tEng1FuelInlet;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
public Channel tEng1FuelInlet
{
   get
   {		{
       // This check runs on every read, so an abort is noticed even when the value comes from the
       // cache.
       Main.ThrowIfCancellationRequested();
   }
   // Only the first read searches. Main's AVG, MIN and MAX calls then share the one cached,
   // converted channel, or all get null if it was missing.
   if ( channel_tEng1FuelInlet == null && !nothing_tEng1FuelInlet )
   {
	   channel_tEng1FuelInlet = Section.Channels["tEng1FuelInlet"];
	   if ( channel_tEng1FuelInlet != null )
	   {
		   {
			   var withBlock = channel_tEng1FuelInlet;
			   if ( withBlock.Unit != null && withBlock.Unit != "" && withBlock.Unit != "°C" )
			   {
				   UnitProvider.UnitConversionDirective directive = null;
				   Core.Instance.UnitProvider.GetDirective(channel_tEng1FuelInlet.Unit, "°C", out directive);
				   directive.Convert(channel_tEng1FuelInlet, out channel_tEng1FuelInlet);
			   }
		   }
	   }
	   else
	   {
		   nothing_tEng1FuelInlet = true;
	   }
   }
   return channel_tEng1FuelInlet;
   
   }
}

	}

}
