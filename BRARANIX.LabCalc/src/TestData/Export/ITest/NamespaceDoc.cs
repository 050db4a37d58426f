using System.Runtime.CompilerServices;

namespace BRARANIX.LabCalc.TestData.Export.ITest
{
    /// <summary>Exports data into Mx6 native dtc file format.</summary>
    [CompilerGenerated]
    class NamespaceDoc {}
}
