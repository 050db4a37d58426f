namespace BRARANIX.LabCalc.Equation.Library.DataModel
{
    /// <summary>
    /// Type of an equation; the values are the expression parser's integer codes.
    /// </summary>
    public enum EquationExpressionType
    {
        Invalid = -1,
        None = 0,
        EquationUnknown = 1,
        EquationRegular = 2,
        EquationConstant = 3,
        EquationFalse = 4,
        EquationPattern = 10,
        Empty = None,
        Standard = EquationRegular,
        Single = EquationConstant,
    }

    /// <summary>
    /// Type of a condition of a channel.
    /// </summary>
    public enum EquationConditionType
    {
        Invalid = -1,
        Default = 0,
        LogicalExpressionVector = 1,
        Else = 2,
    }

    /// <summary>
    /// How the values of a pattern channel are combined.
    /// </summary>
    public enum PatternPermutationType
    {
        None = 0,
        OneToOne = 1,
        All = 2,
        Inherited = 3,
        Synchronous = All,
        Parallel = OneToOne,
        Original = None,
        EmptyValue = None,
    }

    /// <summary>
    /// State of an entity against its storage.
    /// </summary>
    public enum SynchronizationStatus
    {
        NeverSet = 0,
        OK = 1,
        OutdatedObjectProperties = 2,
        OutdatedObjectIdentity = 3,
        DeletedObject = 4,
    }
}
