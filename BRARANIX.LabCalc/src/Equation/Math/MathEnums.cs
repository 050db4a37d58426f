namespace BRARANIX.LabCalc.Equation.Math
{
    /// <summary>
    /// Reaction on a bin without values (ini [ValuesHandling] UndefinedBin).
    /// </summary>
    public enum UndefinedBin
    {
        SetNaN = 0,
        ReturnZeroInUndefinedBin = 1,
        AbortEquationOnUndefinedBin = 2,
        ReturnNaNInUndefinedBin = SetNaN,
    }

    /// <summary>
    /// What replaces an undefined value (ini [ValuesHandling] UndefinedValueToReplace).
    /// </summary>
    public enum UndefinedValueToReplace
    {
        UseAsIs = 0,
        Use0 = 1,
        DoNotCalculate = 2,
    }

    /// <summary>
    /// Reaction on vectors of different sizes (ini [ValuesHandling] UndefinedDifferentSize).
    /// </summary>
    public enum UndefinedDifferentSize
    {
        DoNotCalculate = -1,
        CutVector = 0,
        ExtendVector = 1,
        AbortCalculation = DoNotCalculate,
        TrimLongerVector = CutVector,
        ExtendShorterVector = ExtendVector,
    }
}
