using System.Runtime.CompilerServices;

namespace BRARANIX.LabCalc.TestData.Export.ASCII
{
    /// <summary>Exports data into CSV and text ouput files</summary>
    [CompilerGenerated]
    class NamespaceDoc {}
}
