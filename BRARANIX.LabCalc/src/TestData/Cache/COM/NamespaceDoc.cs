using System.Runtime.CompilerServices;

namespace BRARANIX.LabCalc.TestData.Cache.COM
{
    /// <state>Not serializeable</state>
    [CompilerGenerated]
    class NamespaceDoc {}
}
