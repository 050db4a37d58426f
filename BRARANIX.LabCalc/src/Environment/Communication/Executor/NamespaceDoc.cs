/*
 * Declares an empty internal class with no members in this namespace.
 */
namespace BRARANIX.LabCalc.Environment.Communication.Executor
{
	class NamespaceDoc
	{
	}
}
