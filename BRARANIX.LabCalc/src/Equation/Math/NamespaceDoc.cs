using System;
using System.ComponentModel;

namespace BRARANIX.LabCalc.Equation.Math
{
    /// <summary>
    /// Parent interfaces and base implementations for all equation classes.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1040:AvoidEmptyInterfaces")]
    internal class NamespaceGroupDoc
    {
    }

    /// <summary>Calculation engine of standard equations.</summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    internal class NamespaceDoc
    {
    }
}
