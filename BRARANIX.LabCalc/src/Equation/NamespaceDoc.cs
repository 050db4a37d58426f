using System.ComponentModel;

namespace BRARANIX.LabCalc.Equation
{
    /// <summary>
    /// Classes to calculate equation using LabCalc input file.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1040:AvoidEmptyInterfaces")]
    internal class NamespaceGroupDoc
    {
    }

    /// <summary>
    /// This namespace is BRARANIX reserved for internal use only.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    internal class NamespaceDoc
    {
    }
}
