/*
 * Empty class in the Import.ITest namespace, marked CompilerGenerated.
 */
using System.Runtime.CompilerServices;

namespace BRARANIX.LabCalc.TestData.Import.ITest
{
    [CompilerGenerated]
    class NamespaceDoc {}
}
