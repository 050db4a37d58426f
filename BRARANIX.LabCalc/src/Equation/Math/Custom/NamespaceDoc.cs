using System;
using System.ComponentModel;

namespace BRARANIX.LabCalc.Equation.Math.Custom
{
    /// <summary>Calculation engine of custom equations.</summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    internal class NamespaceDoc
    {
    }
}
