/*
 * Declares two logging enumerations whose many names collapse onto a few numbers. LogLevel has
 * four distinct values, 0 to 3, and every later name is an alias of one of them. LogMessageType
 * has eight distinct values (0, 1, 2, 3, 50, 100, 200, 300), and all its other names alias those.
 * Because aliases are plain equal numbers, a value carries no trace of which name produced it.
 */
namespace BRARANIX.LabCalc.Environment.Logging
{
    /// <summary>
    /// Logging levels reference.
    /// </summary>
    public enum LogLevel
    {
        /// <summary>
        /// No logging.
        /// </summary>
        None = 0,

        /// <summary>
        /// Log to Calculation Tracker only.
        /// </summary>
        CalculationTrackerOnly = 1,

        /// <summary>
        /// Log to standard local file and Calculation Tracker.
        /// </summary>
        StandardLocalAndCalculationTracker = 2,

        /// <summary>
        /// Log to advanced local file and Calculation Tracker.
        /// </summary>
        AdvancedLocalAndCalculationTracker = 3,

        /// <summary>
        /// From here each name is an alias; for example, Error and Warn are both 2 and compare
        /// equal. A switch cannot list two aliases of one value as separate case labels, and
        /// ToString on such a value may print any of its names.
        /// </summary>
        NoLogging = None,

        Verbose = CalculationTrackerOnly,

        Debug = AdvancedLocalAndCalculationTracker,

        ForceLog = CalculationTrackerOnly,

        Warn = StandardLocalAndCalculationTracker,

        Profiling = AdvancedLocalAndCalculationTracker,

        Detailed = AdvancedLocalAndCalculationTracker,

        Info = StandardLocalAndCalculationTracker,

        Basic = StandardLocalAndCalculationTracker,
        Normal = StandardLocalAndCalculationTracker,
        Minimal = CalculationTrackerOnly,
        ATTENTION = StandardLocalAndCalculationTracker,
        Error = StandardLocalAndCalculationTracker,
        LogLevel2 = StandardLocalAndCalculationTracker,
        LOW = CalculationTrackerOnly,
        Item = AdvancedLocalAndCalculationTracker,
        Warning = StandardLocalAndCalculationTracker,
        NonEssential = AdvancedLocalAndCalculationTracker,
        ProductionUsage = StandardLocalAndCalculationTracker,
        Always = CalculationTrackerOnly,
        Call = StandardLocalAndCalculationTracker,
        InfoDetailed = AdvancedLocalAndCalculationTracker,
        InfoSummary = StandardLocalAndCalculationTracker,
        LOG_LEVEL_DETAIL = AdvancedLocalAndCalculationTracker,
        Off = None,
        Std = StandardLocalAndCalculationTracker,
        Critical = CalculationTrackerOnly,
        /// <summary>
        /// Aliases may point to other aliases: OFF resolves through Off to None (0), INFO through
        /// Info to 2, and ERROR through Error to 2.
        /// </summary>
        OFF = Off,
        INFO = Info,
        Level_0 = None,
        Zero = None,
        One = CalculationTrackerOnly,
        Two = StandardLocalAndCalculationTracker,
        Three = AdvancedLocalAndCalculationTracker,
        Standard = StandardLocalAndCalculationTracker,
        MinLevel = CalculationTrackerOnly,
        ERROR = Error,
        Never = None,
        Status = AdvancedLocalAndCalculationTracker
    }

    /// <summary>
    /// Logging message types.
    /// </summary>
    public enum LogMessageType
    {
        /// <summary>
        /// Info message. Used for paths to files created or updated, etc.
        /// </summary>
        Info = 0,

        /// <summary>
        /// Profiling message. Used for profiling.
        /// </summary>
        Profiling = 50,

        /// <summary>
        /// Warning message.
        /// </summary>
        Warning = 100,

        /// <summary>
        /// Error message.
        /// </summary>
        Error = 200,

        /// <summary>
        /// Exception message.
        /// </summary>
        Exception = 300,

        /// <summary>
        /// Values rise with severity, so a numeric check such as type &gt;= Warning admits Warning,
        /// Error and Exception. It excludes Profiling and the distinct low values 1 to 3.
        /// </summary>
        System = Info,

        InfoToFile = Info,

        UserError = Error,

        FatalError = Exception,

        /// <summary>
        /// Info message that is also meant for the Calculation Tracker.
        /// </summary>
        TrackerMessage = 1,

        /// <summary>
        /// TrackerMessageWarning equals Warning (100), not the distinct TrackerMessage value 1.
        /// </summary>
        TrackerMessageWarning = Warning,

        Method = Info,

        Other = Info,

        InputFileError = Error,
        USER = Info,
        Debug = Info,
        Technical = Error,
        ErrorEncountered = Error,
        TrackWrite = Warning,
        APPLICATION_LOG_MESSAGE = Info,
        Information = Info,
        INTERNAL_APPLICATION_ERROR = Error,
        EXCEPTION = Exception,
        /// <summary>
        /// Unknown resolves through Other to Info, so it is 0.
        /// </summary>
        Unknown = Other,
        ExceptionCaught = Exception,
        DataImport = Info,
        DataImportError = Error,
        PerformanceMeasuring = Profiling,
        ComponentTesting = Error,
        InputParameter = Warning,
        ExceptionThrown = Exception,
        InformationWriteToLog = Info,
        InformationUserAction = Info,
        ErrorGeneralError = Error,
        Normal = Info,
        StdError = Error,
        ApplicationInformation = Info,
        /// <summary>
        /// Creation = 3 and StartContext = 2 are distinct values, not aliases. Together with
        /// TrackerMessage = 1 they fill the gap between Info and Profiling.
        /// </summary>
        Creation = 3,
        DIALOG = Info,
        ERROR_MESSAGES = Error,
        ErrorExit = Error,
        ErrorMessage = Error,
        Exit = Exception,
        GeneralMessage = Info,
        ImportExportOut = Info,
        InternalError = Exception,
        StartContext = 2,
        THROW_EXCEPTION = Exception,
        GUI = Info,
        LIB_EL_QUERY = Error,
        UniversalErrorMessage = Error,
        Environment = Warning,
        Default = Info,
        LabCalcFramework = Error,
        Operations = Info,
        SimEngStatus = Info,
        General = Info,
        eOherInfo = Other,
        IS_APPLICATION_WORK = Info,
        License = Error,
        LaunchPad = Error,
        /// <summary>
        /// These names restate their numbers: _200_Error is Error (200) and _300_Fatal is Exception
        /// (300).
        /// </summary>
        _200_Error = Error,
        _300_Fatal = Exception,
        WinformsException = Exception,
        EnvironmentError = Error,
        BROWSE_CALCULATION_INIT = Exception,
        UnclassifiedEvent = Other,
        UnexpectedProgramError = Exception,
        /// <summary>
        /// LicenseVerification resolves through License to Error, so it is 200 like any other error
        /// name.
        /// </summary>
        LicenseVerification = License,
        UnhandledException = Exception,
        /// <summary>
        /// ChannelDescription here is Info (0), unrelated to the MessageTag member of the same
        /// name.
        /// </summary>
        ChannelDescription = Info
    }
}
