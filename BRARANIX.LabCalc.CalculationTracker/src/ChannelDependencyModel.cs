using System.ComponentModel;
using System.Drawing;

namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{


    /// <summary>
    /// Model that holds the Icon and channel information
    /// </summary>
    public class ChannelDependencyModel
    {
        /// <summary>
        /// Parameterized Constructor
        /// </summary>
        /// <param name="icon"></param>
        /// <param name="name"></param>
        /// <param name="unit"></param>
        /// <param name="dataType"></param>
        public ChannelDependencyModel(Image icon, string name, string unit, string dataType)
        {
            // Always "Channel"; shown as the Type column because of its DisplayName.
            TypeOfName = "Channel";
            Icon = icon;
            Name = name;
            // A blank unit becomes "[]", so Unit is never null or empty.
            if (string.IsNullOrWhiteSpace(unit))
            {
                unit = "[]";
            }
            // All brackets are stripped and then one pair is put back, so "V", "[V]" and "[[V]"
            // all give "[V]".
            unit = unit.Replace("[", string.Empty);
            unit = unit.Replace("]", string.Empty);
            unit = "[" + unit + "]";
            Unit = unit;
            DataType = dataType;
        }
        /// <summary>
        /// Icon of the node
        /// </summary>
        public Image Icon { get; }
        /// <summary>
        /// type of the node - "Channel"
        /// </summary>
        [DisplayName("Type")]
        public string TypeOfName { get; }
        /// <summary>
        /// Name property
        /// </summary>
        public string Name { get; }
        /// <summary>
        /// Unit Properties
        /// </summary>
        public string Unit { get; }
        /// <summary>
        /// Datatype properties
        /// </summary>
        public string DataType { get; }
    }
}
