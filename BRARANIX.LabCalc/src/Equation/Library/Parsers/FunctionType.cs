namespace BRARANIX.LabCalc.Equation.Library.Parsers
{
    /// <summary>
    /// Where a function of an equation comes from.
    /// </summary>
    public enum FunctionType
    {
        Unknown = 0,
        Native = 1,
        Custom = 2,
        Duplicat = 3,
    }
}
