/*
 * Declares one internal class with no fields, methods or constructors, so nothing here runs.
 */
namespace BRARANIX.LabCalc.TestData.Transformation.UnitProvider
{
  internal class NamespaceDoc
  {

  }
}
