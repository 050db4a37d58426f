namespace BRARANIX.LabCalc.Equation.Library.StorageXML
{
    /// <summary>
    /// Serializers
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
