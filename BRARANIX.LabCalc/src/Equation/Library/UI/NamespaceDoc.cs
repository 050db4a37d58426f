namespace BRARANIX.LabCalc.Equation.Library.UI
{
    /// <summary>
    /// Classes (CalculationTreeBuilder, CalculationSet, CalculationAttributes, _CalculationGraph, CalculationTree,
    /// CalculatorConstants) that offers Calculation graph (Calculation tree) for Calculation sets (Calculators),
    /// attributes and constants.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
