namespace BRARANIX.LabCalc.Equation.Library.Storage
{
    /// <summary>
    /// This namespace defines classes to add, query,
    /// and delete equations in a storage medium
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
