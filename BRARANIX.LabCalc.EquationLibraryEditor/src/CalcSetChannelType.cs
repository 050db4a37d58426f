#pragma warning disable 1591
namespace BRARANIX.LabCalc.Equation.Library.UI
{
    /// <summary>
    /// Explicit values start at 1, so the default of 0 is not a defined member.
    /// </summary>
    public enum CalcSetChannelType
    {
        CalculationRoot = 1,
        Export = 2
    }
}
