using System.Runtime.CompilerServices;

namespace BRARANIX.LabCalc.TestData.Cache
{
    /// <summary>TestData libraries contain all interfaces needed to import, export and store 
    ///             data sets like Mx6 tests or ASCII data</summary>
    [CompilerGenerated]
    class NamespaceGroupDoc {}
}
