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
    }

    /// <summary>
    /// Type of a condition of a channel; the values are the expression parser's integer codes
    /// (EquationCondition casts them), as in EquationExpressionType.
    /// </summary>
    public enum EquationConditionType
    {
        Invalid = -1,
        None = 0,
        LogicalExpressionVector = 3,
        ScalarCondition = 2,
        Else = 4,
        Default = 10,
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
    }

    /// <summary>
    /// State of an entity against its storage.
    /// </summary>
    public enum SynchronizationStatus
    {
        OK = 1,
        OutdatedObjectProperties = 2,
        OutdatedObjectIdentity = 3,
        DeletedObject = 4,
    }
}
