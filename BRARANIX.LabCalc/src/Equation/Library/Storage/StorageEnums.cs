namespace BRARANIX.LabCalc.Equation.Library.Storage
{
    /// <summary>
    /// Kind of an entity of an equation library.
    /// </summary>
    public enum EquationEntity
    {
        Any = 0,
        Storage = 1,
        Section = 2,
        Channel = 3,
        Condition = 4,
    }
}
