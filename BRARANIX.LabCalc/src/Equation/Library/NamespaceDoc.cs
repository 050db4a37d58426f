using System.ComponentModel;

namespace BRARANIX.LabCalc.Equation.Library
{
    /// <summary>
    /// Serve interface to BRARANIX.MIS library.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1040:AvoidEmptyInterfaces")]
    internal class NamespaceGroupDoc
    {
    }

    /// <summary>
    /// Loader of application libraries. 
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    internal class NamespaceDoc
    {
    }
}
