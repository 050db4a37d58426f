/*
 * Kinds of list entries; the numbers also serve as list image indexes.
 */
namespace BRARANIX.LabCalc.Environment.IntelliSenseProvider
{

    public enum IntelliSenseListItemType
    {
        Undefined = 0,
        Terminal = 1,
        NonTerminal = 2
    }
}
