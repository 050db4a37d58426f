using System.Runtime.CompilerServices;

namespace BRARANIX.LabCalc.TestData.Cache
{
    /// <summary>Cache provides local storage for Mx6 tests providing fast access</summary>
    [CompilerGenerated]
    class NamespaceDoc {}
}
