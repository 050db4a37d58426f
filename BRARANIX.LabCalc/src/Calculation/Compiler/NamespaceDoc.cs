namespace BRARANIX.LabCalc.Calculation.Compiler
{
    using System.Runtime.CompilerServices;
    
    /// <summary>
    /// The main entry point for compiling code. All common interfaces, base classes and enums are defined here.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
