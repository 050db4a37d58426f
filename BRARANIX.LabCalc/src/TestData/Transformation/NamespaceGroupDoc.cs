/*
 * An empty internal class in the Transformation namespace, with no members of its own.
 */
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.TestData.DataModel;
using BRARANIX.LabCalc.TestData.Cache;

namespace BRARANIX.LabCalc.TestData.Transformation
{
    internal class NamespaceGroupDoc
    {
    }
}
