/*
 * Fixed numeric kinds for nodes added to a mapping tree list.
 */
#pragma warning disable 1591
namespace BRARANIX.LabCalc.Equation.Library.UI
{
    public enum AddMappingTreeListNodeType
    {
        Header = 0,
        Property = 1,
        Vector = 2
    }
}
