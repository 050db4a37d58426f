using System.Runtime.CompilerServices;

namespace BRARANIX.LabCalc.TestData.Import.ASCII
{
    /// <summary>Reads raw sample data from CSV or txt formated filed</summary>
    [CompilerGenerated]
    class NamespaceDoc {}
}
