/*
 * Immutable row model for one pattern argument, holding its name, unit, data type and patterned
 * flag. Each property's Display attribute names a caption key in the localized Strings resource,
 * so a grid that honours DataAnnotations shows translated column headers.
 */
using System.ComponentModel.DataAnnotations;
using BRARANIX.LabCalc.TestData.DataModel;
using DataType = BRARANIX.LabCalc.TestData.DataModel.DataType;

namespace BRARANIX.LabCalc.Equation.Library.UI
{
	public class PatternArgumentsModel
	{
		/// <summary>
		/// Arguments are stored as given with no null or empty checks, and the get-only properties
		/// keep them fixed after construction.
		/// </summary>
		public PatternArgumentsModel(string name, string unit, DataType dataType, bool isPatterned)
		{
			Name = name;
			Unit = unit;
			DataType = dataType;
			IsPatterned = isPatterned;
		}

		/// <summary>
		/// Gets Name.
		/// </summary>
		[Display(Name = nameof(Environment.Localizaton.Strings.CaptionName), ResourceType = typeof(Environment.Localizaton.Strings))]
		public string Name { get; }

		/// <summary>
		/// Gets Unit.
		/// </summary>
		[Display(Name = nameof(Environment.Localizaton.Strings.CaptionUnit), ResourceType = typeof(Environment.Localizaton.Strings))]
		public string Unit { get; }

		/// <summary>
		/// Gets DataType.
		/// </summary>
		[Display(Name = nameof(Environment.Localizaton.Strings.CaptionDataType), ResourceType = typeof(Environment.Localizaton.Strings))]
		public DataType DataType { get; }

		/// <summary>
		/// Gets IsPatterned.
		/// </summary>
		[Display(Name = nameof(Environment.Localizaton.Strings.CaptionIsPatterned), ResourceType = typeof(Environment.Localizaton.Strings))]
		public bool IsPatterned { get; }
	}
}
