namespace BRARANIX.LabCalc.TestData.DataModel
{
    /// <summary>
    /// Some documentation about namespaces of the data model 
    /// </summary>
    class NamespaceDoc
    {
    }
}
