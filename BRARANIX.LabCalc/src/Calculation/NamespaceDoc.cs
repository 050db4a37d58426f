/*
 * Empty class in the Calculation namespace, marked CompilerGenerated.
 */
using System.Runtime.CompilerServices;

namespace BRARANIX.LabCalc.Calculation
{
    [CompilerGenerated]
    class NamespaceDoc
    {
    }
}
