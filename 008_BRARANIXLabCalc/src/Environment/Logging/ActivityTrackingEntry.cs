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

        NoLogging = None,

        Verbose = CalculationTrackerOnly,

        Debug = AdvancedLocalAndCalculationTracker,

        ForceLog = CalculationTrackerOnly,

        Warn = StandardLocalAndCalculationTracker,

        Profiling = AdvancedLocalAndCalculationTracker,

        Detailed = AdvancedLocalAndCalculationTracker,

        Info = StandardLocalAndCalculationTracker,

        Basic = StandardLocalAndCalculationTracker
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

        System = Info,

        InfoToFile = Info,

        UserError = Error,

        FatalError = Exception,

        /// <summary>
        /// Info message that is also meant for the Calculation Tracker.
        /// </summary>
        TrackerMessage = 1,

        TrackerMessageWarning = Warning,

        Method = Info,

        Other = Info,

        InputFileError = Error
    }
}
