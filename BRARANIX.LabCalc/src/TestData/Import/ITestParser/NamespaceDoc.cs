using System.Runtime.CompilerServices;

namespace BRARANIX.LabCalc.TestData.Import.ITestParser
{
    /// <summary>Reads Mx6 native dtc files. Includes odp profile verification</summary>
    [CompilerGenerated]
    class NamespaceDoc {}
}
