/*
 * Declares the tracker's enumerations: a context outcome, message tags, context and application
 * kinds, dependency tags, and property kinds for channels, sections and tests. Most start with
 * Undefined (or Undeifned) at 0, so a default-initialized field reads as unset. DependencyTag
 * instead defaults to Scv.
 */
namespace BRARANIX.LabCalc.Calculation.Tracker
{
    public enum ContextResult
    {
        Undefined = 0,

        Ok,

        Warning,

        Failed,
    }

    public enum MessageTag
    {
        Undefined = 0,

        Info,

        Warning,

        Error,

        /// <summary>
        /// Tags are grouped by explicit starting values of 10, 20, 30 and 40. Info through Error
        /// take 1 to 3, so 4 to 9 stay free.
        /// </summary>
        VectorDumpInfo = 10,

        VectorDumpError,

        ChannelUnit = 20,

        ChannelDataType,

        ChannelDescription,

        ChannelTags,

        SectionDescription = 30,

        SectionScv,

        ConditionExpression = 40,

        ConditionEquation,

        ConditionLink,

        ConditionVector,

        ConditionDesc,

        ConditionContext,

        DebugTrace,

        /// <summary>
        /// TestName = 47 and SourceLocation = 48 equal the values that counting on from
        /// ConditionExpression = 40 already gives. Adding a member anywhere before them makes
        /// DebugTrace collide with TestName.
        /// </summary>
        TestName = 47,

        SourceLocation = 48,

        TestDBLocation,

        Persistence,

        MapFile,

        PathToExe,

        StartTime,

        Duration,

        FullFilePath,

        FileUri,

        MapOrConfigFile,

        Filters,

        TargetLocation,

        CalcSetSourceLocation,

        UnitDB,

        AllChannels,

        Instance,

        TempChannel,

        ChannelSourceUnit,

        ChannelTargetUnit,

        UnitMultiplier,

        UnitOffset,
    }

    public enum ContextType : ushort
    {
        Undefined = 0,

        SectionCalculation,

        ConditionCalculation,

        ChannelCalculation,

        TestImportExport,

        SectionImportExport,

        ChannelImportExport,

        TestCalculation,
    }

    public enum ApplicationType : ushort
    {
        Undefined = 0,

        /// <summary>
        /// Each application family starts its own block of a thousand, so ImporterASCII is 1001 and
        /// ExporterDAT is 2002.
        /// </summary>
        ImporterGeneric = 1000,

        ImporterASCII,

        ImporterDAT,

        ExporterGeneric = 2000,

        ExporterASCII,

        ExporterDAT,

        CalculatorGeneric = 3000,

        CacheGeneric = 4000,
    }

    public enum DependencyTag
    {
        Scv = 0,

        Pattern,

        LogicalCondition,

        Equation,

        Channel = 8,

        Section = 10,
        /// <summary>
        /// CHANNEL shares value 8 with Channel, so the two compare equal and either name may appear
        /// when 8 is formatted.
        /// </summary>
        CHANNEL = Channel
    }

    public enum ChannelPropertyType
    {
        Undefined = 0,

        General,

        File,

        Description,

        SourceUnit,

        TargetUnit,

        ChannelDataType,

        SourceName,

        TargetName,

        UnitMultiplier,

        UnitOffset,

        Dump,

        MappedTargetUnit,

        MappedSourceUnit,
        /// <summary>
        /// Implicit values continue from UnitOffset = 10, so UsedMapping is 14 and ChangedUnit is
        /// 18.
        /// </summary>
        UsedMapping,
        ClearCalculation,
        Exported,
        Tag,
        ChangedUnit,
    }

    public enum SectionPropertyType
    {
        Undeifned = 0,

        General,

        File,

        Description,
    }

    public enum TestPropertyType
    {
        Undeifned = 0,

        General,

        File,

        Description,

        TestDBLocation,

        UnitDBLocation,

        Duration,

        Instance,

        CommandLine,
    }
}
