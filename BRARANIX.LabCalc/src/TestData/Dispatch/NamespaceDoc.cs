using System.Runtime.CompilerServices;

namespace BRARANIX.LabCalc.TestData.Dispatch
{
    /// <summary>
    /// Conversion resides between data model and file format, converting import data into datamodel
    /// and converting datamodel into export data
    /// </summary>
    /// <state>Production</state>
    [CompilerGenerated]
    class NamespaceDoc
    {
    }
}
