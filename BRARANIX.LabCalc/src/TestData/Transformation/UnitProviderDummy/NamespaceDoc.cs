/*
 * Holds one empty internal class, with no members and no behavior of its own.
 */
namespace BRARANIX.LabCalc.TestData.Transformation.UnitProviderDummy
{
  internal class NamespaceDoc
  {

  }
}
