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
        Undefined = Any,
        Library = Storage,
        ELFile = Storage,
        Calculation = Storage,
        Input = Channel,
        Instrument = Section,
        None = Any,
        EquationStorage = Storage,
        EquationSection = Section,
        EquationChannel = Channel,
        EquationCondition = Condition,
        ConditionOfEquation = Condition,
        SimpleCondition = Condition,
        eStorage = Storage,
        eSection = Section,
        eChannel = Channel,
    }
}
