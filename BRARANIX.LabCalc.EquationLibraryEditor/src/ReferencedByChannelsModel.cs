/*
 * Row model for a referencing channel, holding an icon, name, unit, data type and patterned flag.
 * Captions come from the localized Strings resource through Display attributes.
 */
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using BRARANIX.LabCalc.TestData.DataModel;
using DataType = BRARANIX.LabCalc.TestData.DataModel.DataType;

namespace BRARANIX.LabCalc.Equation.Library.UI
{
	public class ReferencedByChannelsModel
	{
		public ReferencedByChannelsModel(Image icon, string name, string unit, DataType dataType, bool isPatterned)
		{
			Icon = icon;
			Name = name;
			Unit = unit;
			DataType = dataType;
			IsPatterned = isPatterned;
		}

		/// <summary>
		/// Gets Icon.
		/// </summary>
		[Display(AutoGenerateField = false, Description = "This column isn't created")]
		public Image Icon { get; }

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
		/// Gets or sets IsPatterned.
		/// </summary>
		[Display(Name = nameof(Environment.Localizaton.Strings.CaptionIsPatterned), ResourceType = typeof(Environment.Localizaton.Strings))]
		public bool IsPatterned { get; set; }
	}
}
