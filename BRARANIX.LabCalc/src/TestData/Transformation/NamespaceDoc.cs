/*
 * An empty internal class placed in the Transformation namespace.
 */
namespace BRARANIX.LabCalc.TestData.Transformation
{
    internal class NamespaceDoc
    {
    }
}
