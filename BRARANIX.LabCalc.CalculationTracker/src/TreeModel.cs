using System.Collections.Generic;

namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    /// <summary>
    /// The model for the tracker system tree
    /// </summary>
    public class TreeModel
    {
        /// <summary>
        /// sections property
        /// </summary>
        public Dictionary<string, TreeNodeModel> Sections { get; set; } = new Dictionary<string, TreeNodeModel>();
    }
}
