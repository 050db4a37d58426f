/*
 * Describes one row of a channel dependency view as a fixed set of values: an icon, name, unit,
 * data type, leaf and patterned flags, and the kind of expression behind it. Each Display
 * attribute gives its column a caption, read by key from the localised Strings resource class.
 */
namespace BRARANIX.LabCalc.Equation.Library.UI
{
    using System;
    using System.Drawing;

    using BRARANIX.LabCalc.Environment.Localizaton;
    using BRARANIX.LabCalc.Environment.Utilities;
    using BRARANIX.LabCalc.TestData.DataModel;

    using DevExpress.XtraTreeList.Nodes;

    public class ChannelDependencyGroupingModel
    {
        /// <summary>
        /// All values are set once here and no property has a setter, so a changed channel needs a
        /// new instance.
        /// </summary>
        public ChannelDependencyGroupingModel(Image icon, String name, string unit, DataType dataType, Boolean isLeaf, Boolean isPatterned, TypesOfExpression typeOfExpression)
        {
            this.Icon = icon;
            this.Name = name;
            this.Unit = unit;
            this.DataType = dataType;
            this.IsLeaf = isLeaf;
            this.IsPatterned = isPatterned;
            this.TypeOfExpression = typeOfExpression;
        }

        /// <summary>
        /// AutoGenerateField = false keeps the icon out of automatically generated columns.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Description = "This column isn't created")]
        public Image Icon { get; }

        [System.ComponentModel.DataAnnotations.Display(Name = @"CaptionName", ResourceType = typeof(Strings))]
        public String Name { get; }

        [System.ComponentModel.DataAnnotations.Display(Name = @"CaptionUnit", ResourceType = typeof(Strings))]
        public String Unit { get; }

        [System.ComponentModel.DataAnnotations.Display(Name = @"CaptionDataType", ResourceType = typeof(Strings))]
        public DataType DataType { get; }

        /// <summary>
        /// Browsable(false) keeps IsLeaf out of generated columns and property editors, even though
        /// it has a caption.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = @"CaptionIsLeaf", ResourceType = typeof(Strings))]
        [System.ComponentModel.Browsable(false)]
        public Boolean IsLeaf { get; }

        [System.ComponentModel.DataAnnotations.Display(Name = @"CaptionIsPatterned", ResourceType = typeof(Strings))]
        public Boolean IsPatterned { get; }

        /// <summary>
        /// TypeOfExpression is the one column this grouping model has that ChannelDependencyModel
        /// lacks.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = @"CaptionTypeOfExpression", ResourceType = typeof(Strings))]
        public TypesOfExpression TypeOfExpression { get; }
    }
}
