namespace BRARANIX.LabCalc.Calculation.Tracker
{
    public enum ContextResult
    {
        Undefined = 0,

        Ok,

        Warning,

        Failed,
        Inconclusive = Undefined,
        Success = Ok,
        Failure = Failed,
        Fail = Failed,
        IrresolvableInputError = Failed,
        UNKNOWN = Undefined,
        None = Undefined,
        PASS = Ok,
        OK = Ok,
        Error = Failed,
        Info = Ok,
        ERROR = Failed,
        NEUTRAL = Undefined,
        Unknown = Undefined,
        WARNING = Warning,
        DependsOnCombo = Failed
    }

    /// <summary>
    /// Values are grouped in blocks of ten by topic (dumps 10, channel 20, section 30, condition
    /// 40). New members should stay inside their block so that stored numeric values do not shift.
    /// </summary>
    public enum MessageTag
    {
        Undefined = 0,

        Info,
        AdditionalResultTag = Info,

        Warning,

        Error,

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
        /// TestName and SourceLocation are pinned explicitly. Every later member counts up from 48,
        /// so inserting a member before UnitOffset renumbers all the members after it.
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
        ChannelUnitFactor = UnitMultiplier,
        ChannelUnitOffset = UnitOffset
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
        FrameworkCalculator = TestCalculation,
        TestData = TestImportExport,
        Channel = ChannelImportExport,
        SECTION = SectionImportExport
    }

    public enum ApplicationType : ushort
    {
        Undefined = 0,

        /// <summary>
        /// The thousands digit selects the family: importers 1000, exporters 2000, calculator 3000,
        /// cache 4000. Format-specific values follow each generic entry.
        /// </summary>
        ImporterGeneric = 1000,

        ImporterASCII,

        ImporterDAT,

        ExporterGeneric = 2000,

        ExporterASCII,

        ExporterDAT,

        CalculatorGeneric = 3000,

        CacheGeneric = 4000,
        Unknown = Undefined,
        SilverCalcWf = CalculatorGeneric,
        SilverGridWf = ImporterDAT,
        SilverGridDataManager = ImporterASCII,
        SilverGridExam = ImporterGeneric,
        SilverOutputWf = ExporterDAT,
        SilverOutputAsciiExport = ExporterASCII,
        SilverOutputAsciiWf = ExporterGeneric,
        CacheServer = CacheGeneric,
        NotSupported = Undefined
    }

    public enum DependencyTag
    {
        Scv = 0,

        Pattern,

        LogicalCondition,

        Equation,

        /// <summary>
        /// The gaps are deliberate: Channel is 8 and Section is 10, not the next numbers in
        /// sequence. Any stored or compared numeric values rely on these exact numbers.
        /// </summary>
        Channel = 8,

        Section = 10,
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
        UsedMapping,
        ClearCalculation,
        Exported,
        Tag,
        ChangedUnit,
        SourceDatFile = File,
        FileExport = File,
        DataType = ChannelDataType,
        RealName = SourceName,
        DBName = SourceName,
        TryName = TargetName,
        MappedName = TargetName,
        BaseUnit = SourceUnit,
        Unit = TargetUnit,
        UsedUnit = TargetUnit,
        UnitPrec = TargetUnit,
        TryUnit = MappedTargetUnit,
        MappedUnit = MappedTargetUnit,
        ChangedName = UsedMapping,
        UnitFactor = UnitMultiplier,
        ContextDescription = Description
    }

    public enum SectionPropertyType
    {
        Undeifned = 0,

        General,

        File,

        Description,
        SourceDatFile = File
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
        CalculationTime = Duration,
        TestDataBase = TestDBLocation,
        UnitConverterBase = UnitDBLocation,
        InstallationFolderForCalculationRun = Instance,
        StartParameters = CommandLine,
        CommandLineArgs = CommandLine,
        TDBLocation = TestDBLocation,
        UDBLocation = UnitDBLocation,
        InstanceName = Instance,
        SourceDatFile = File,
        TargetFile = File,
        TestDescription = Description,
        CallDurationMs = Duration,
        ElapsedTime = Duration,
        ArgTDB = TestDBLocation,
        ArgUDB = UnitDBLocation,
        ArgInstance = Instance,
        ArgCommon = CommandLine
    }
}
