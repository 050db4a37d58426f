/*
 * Plain holder that groups, for one graph node, an equation, tooltip text and trace text with its
 * TreeNodeModel and TrackerContext; it has no behavior of its own.
 */
using BRARANIX.LabCalc.Calculation.Tracker.File;
namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    public class GraphNodeDataModel
    {
        public string Equation { get; set; }
        public string Tooltip { get; set; }
        public string Trace { get; set; }
        public TreeNodeModel ChannelModel { get; set; }
        public TrackerContext TrackerContext { get; set; }
    }
}
