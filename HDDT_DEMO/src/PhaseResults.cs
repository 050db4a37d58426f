/*
 * Gives typed access to three fuel temperature channels in one section, each held in °C. Each
 * property pairs a cached channel with a "nothing" flag. The first read looks the channel up by
 * name, converts it when it has a unit other than °C, and caches the result. A failed lookup sets
 * the flag, so later reads return null without searching again. Writing a channel converts it,
 * stamps a fixed name, unit and description, caches it, adds it to the section and clears the
 * flag. Most accessors first call Main.ThrowIfCancellationRequested, so a requested abort surfaces
 * as a LabCalcException.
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

	public class PhaseResults
	{
		public Section Section;
		
		public PhaseResults(Section section)
		{
			Section = null;
			// The flags start false, so the first read of each channel does a lookup.
			nothing_Temp_Fuel_Mean = false;
			channel_Temp_Fuel_Mean = null;
			nothing_Temp_Fuel_Min = false;
			channel_Temp_Fuel_Min = null;
			nothing_Temp_Fuel_Max = false;
			channel_Temp_Fuel_Max = null;
			Section = section;
		}
/// <summary>
/// Set once a lookup found no channel of this name. It stops repeated searches until a setter
/// stores one.
/// </summary>
private bool nothing_Temp_Fuel_Mean;
private Channel channel_Temp_Fuel_Mean;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
public Channel Temp_Fuel_Mean
{
   get
   {
	   // Example: a channel stored in °F is found, converted once, and the converted channel
	   // replaces the cached reference. Later reads return it without converting again. A null or
	   // empty unit is left unconverted.
	   if ( channel_Temp_Fuel_Mean == null && !nothing_Temp_Fuel_Mean )
	   {
		   channel_Temp_Fuel_Mean = Section.Channels["Temp_Fuel_Mean"];
		   if ( channel_Temp_Fuel_Mean != null )
		   {
			   {
				   var withBlock = channel_Temp_Fuel_Mean;
				   if ( withBlock.Unit != null && withBlock.Unit != "" && withBlock.Unit != "°C" )
				   {
					   UnitProvider.UnitConversionDirective directive = null;
					   Core.Instance.UnitProvider.GetDirective(channel_Temp_Fuel_Mean.Unit, "°C", out directive);
					   // The out argument is the cache field itself, so the cache ends up holding
					   // whatever channel Convert returns.
					   directive.Convert(channel_Temp_Fuel_Mean, out channel_Temp_Fuel_Mean);
				   }
			   }
		   }
		   else
		   {
			   // Remembers the miss so the next read returns null at once.
			   nothing_Temp_Fuel_Mean = true;
		   }
	   }
	   return channel_Temp_Fuel_Mean;
	   
   }
   set
   {		{
       // The cancellation check runs before anything is converted or added to the section.
       Main.ThrowIfCancellationRequested();
   }
	
   // A null assignment is ignored and leaves any cached channel in place.
   if ( value != null )
   {
	   {
		   var withBlock = value;
		   if ( withBlock.Unit != null && withBlock.Unit != "" && withBlock.Unit != "°C" )
		   {
			   UnitProvider.UnitConversionDirective directive = null;
			   Core.Instance.UnitProvider.GetDirective(value.Unit, "°C", out directive);
			   directive.Convert(value, out value);
		   }
				   		// The fixed name matches the PhaseResults:Temp_Fuel_Mean output declared
				   		// in Main.GetOutputChannels.
				   		withBlock.Description = "Recorder descriptionTemp_Fuel_Mean";				withBlock.Unit = "°C";				withBlock.Name = "Temp_Fuel_Mean";				channel_Temp_Fuel_Mean = value;
			// Only this call makes the result part of the section's channel collection.
			Section.Channels.Add(value);
			// The cache is now filled, so the getter returns it regardless of the flag. Clearing
			// the flag keeps the two in step.
			if ( nothing_Temp_Fuel_Mean )
			{
				nothing_Temp_Fuel_Mean = false;
			}
	   }
   }
   }
}
private bool nothing_Temp_Fuel_Min;
private Channel channel_Temp_Fuel_Min;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
public Channel Temp_Fuel_Min
{
   get
   {		{
       Main.ThrowIfCancellationRequested();
   }
   // Same lazy lookup and °C conversion as Temp_Fuel_Mean, but the cancellation check runs first.
   if ( channel_Temp_Fuel_Min == null && !nothing_Temp_Fuel_Min )
   {
	   channel_Temp_Fuel_Min = Section.Channels["Temp_Fuel_Min"];
	   if ( channel_Temp_Fuel_Min != null )
	   {
		   {
			   var withBlock = channel_Temp_Fuel_Min;
			   if ( withBlock.Unit != null && withBlock.Unit != "" && withBlock.Unit != "°C" )
			   {
				   UnitProvider.UnitConversionDirective directive1 = null;
				   Core.Instance.UnitProvider.GetDirective(channel_Temp_Fuel_Min.Unit, "°C", out directive1);
				   directive1.Convert(channel_Temp_Fuel_Min, out channel_Temp_Fuel_Min);
			   }
		   }
	   }
	   else
	   {
		   nothing_Temp_Fuel_Min = true;
	   }
   }
   return channel_Temp_Fuel_Min;
   
   }
   set
   {		{
       Main.ThrowIfCancellationRequested();
   }
	
   if ( value != null )
   {
	   {
		   var withBlock1 = value;
		   if ( withBlock1.Unit != null && withBlock1.Unit != "" && withBlock1.Unit != "°C" )
		   {
			   UnitProvider.UnitConversionDirective directive1 = null;
			   Core.Instance.UnitProvider.GetDirective(value.Unit, "°C", out directive1);
			   directive1.Convert(value, out value);
		   }
				   		// The fixed name matches the PhaseResults:Temp_Fuel_Min output declared in
				   		// Main.GetOutputChannels.
				   		withBlock1.Description = "Recorder descriptionTemp_Fuel_Min";				withBlock1.Unit = "°C";				withBlock1.Name = "Temp_Fuel_Min";				channel_Temp_Fuel_Min = value;
			Section.Channels.Add(value);
			if ( nothing_Temp_Fuel_Min )
			{
				nothing_Temp_Fuel_Min = false;
			}
	   }
   }
   }
}
private bool nothing_Temp_Fuel_Max;
private Channel channel_Temp_Fuel_Max;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
public Channel Temp_Fuel_Max
{
   get
   {		{
       Main.ThrowIfCancellationRequested();
   }
   // Same lazy lookup, conversion and miss caching as the other two channels.
   if ( channel_Temp_Fuel_Max == null && !nothing_Temp_Fuel_Max )
   {
	   channel_Temp_Fuel_Max = Section.Channels["Temp_Fuel_Max"];
	   if ( channel_Temp_Fuel_Max != null )
	   {
		   {
			   var withBlock1 = channel_Temp_Fuel_Max;
			   if ( withBlock1.Unit != null && withBlock1.Unit != "" && withBlock1.Unit != "°C" )
			   {
				   UnitProvider.UnitConversionDirective directive2 = null;
				   Core.Instance.UnitProvider.GetDirective(channel_Temp_Fuel_Max.Unit, "°C", out directive2);
				   directive2.Convert(channel_Temp_Fuel_Max, out channel_Temp_Fuel_Max);
			   }
		   }
	   }
	   else
	   {
		   nothing_Temp_Fuel_Max = true;
	   }
   }
   return channel_Temp_Fuel_Max;
   
   }
   set
   {		{
       Main.ThrowIfCancellationRequested();
   }
	
   if ( value != null )
   {
	   {
		   var withBlock2 = value;
		   if ( withBlock2.Unit != null && withBlock2.Unit != "" && withBlock2.Unit != "°C" )
		   {
			   UnitProvider.UnitConversionDirective directive2 = null;
			   Core.Instance.UnitProvider.GetDirective(value.Unit, "°C", out directive2);
			   directive2.Convert(value, out value);
		   }
				   		// The fixed name matches the PhaseResults:Temp_Fuel_Max output declared in
				   		// Main.GetOutputChannels.
				   		withBlock2.Description = "Recorder descriptionTemp_Fuel_Max";				withBlock2.Unit = "°C";				withBlock2.Name = "Temp_Fuel_Max";				channel_Temp_Fuel_Max = value;
			Section.Channels.Add(value);
			if ( nothing_Temp_Fuel_Max )
			{
				nothing_Temp_Fuel_Max = false;
			}
	   }
   }
   }
}

	}

}
