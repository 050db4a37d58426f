using System.Runtime.CompilerServices;

namespace BRARANIX.LabCalc.Calculation.Calculator
{
    /// <summary>Main calculation interface responsible for data calculation and output channel creation</summary>
    /// <state>Production</state>

    [CompilerGenerated]
    class NamespaceDoc
    {
    }
}
