/*
 * Holds an empty internal class that has no members.
 */
namespace BRARANIX.LabCalc.Equation.Library.Parsers
{
    internal class NamespaceDoc
    {
    }
}
