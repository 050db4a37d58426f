using System;
using System.ComponentModel;

namespace BRARANIX.LabCalc.Equation.Math.Native
{
    /// <summary>Calculation engine of native equations (written in C++).</summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    internal class NamespaceDoc
    {
    }
}
