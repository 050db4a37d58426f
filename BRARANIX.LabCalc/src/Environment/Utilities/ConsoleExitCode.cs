using System.ComponentModel;

namespace BRARANIX.LabCalc.Environment.Utilities
{
    /// <summary>
    /// Process exit codes of the LabCalc tools. 0 is success, 1 is not yet run, values above 1 are
    /// warnings and negative values are errors. Numbered names carry their number as a negative
    /// code. Aliases share one value and one description, since ToString may return any of them.
    /// </summary>
    public enum ConsoleExitCode
    {
        // Success
        [Description("Operation completed successfully.")] Success = 0,
        /// <summary>
        /// Code compares the number, so a check against Success also matches every alias here.
        /// Enum.Parse of any of these names gives 0.
        /// </summary>
        [Description("Operation completed successfully.")] NoError = 0,
        [Description("Operation completed successfully.")] SuccessCode = 0,
        [Description("Operation completed successfully.")] OK = 0,
        [Description("Operation completed successfully.")] Ok = 0,
        [Description("Operation completed successfully.")] OK_000_Success_Message = 0,
        [Description("Operation completed successfully.")] AssemblyExecutedSuccessfully = 0,

        /// <summary>
        /// Undefined sits between success and the warnings, so a test such as code &gt; 0 for
        /// warnings also matches it.
        /// </summary>
        [Description("No exit code yet.")] Undefined = 1,

        // Warnings
        [Description("Warning: unrecognized command line parameters.")] Warning_UnrecognizedCommandLineParameters = 2,
        [Description("Warning: test not found.")] Warning_NotFoundTest = 3,
        /// <summary>
        /// NothingPreset and NoSettingToRestore are positive, so they count as warnings, not
        /// errors.
        /// </summary>
        [Description("Nothing was preset.")] NothingPreset = 4,
        [Description("There is no setting to restore.")] NoSettingToRestore = 5,

        // General errors
        [Description("An error occurred.")] Error = -1,
        [Description("An error occurred.")] GeneralError = -1,
        [Description("An exception occurred.")] Exception = -2,
        [Description("An exception occurred.")] ExceptionOccurred = -2,
        [Description("Generic error returned by the executor.")] GenericErrorReturnedByExecutor = -3,
        /// <summary>
        /// This is -4. It differs from UnknownError, UnknownException and LabCalc_UnknownError,
        /// which share -65566.
        /// </summary>
        [Description("Unknown error.")] UnknownError_004_Unknown_Error = -4,
        [Description("Operation cancelled.")] Cancel = -5,
        [Description("Operation cancelled.")] CanceledByUser = -5,
        [Description("Operation cancelled.")] CancelledByUser = -5,
        [Description("Operation cancelled.")] UserCanceled = -5,
        [Description("Operation cancelled.")] ExternalCancel = -5,
        [Description("Operation cancelled.")] Interrupted = -5,
        [Description("Core component error.")] CoreComponentError = -6,
        [Description("Unsupported operation: not implemented.")] UnsupportedOperation_NotEmplemented = -7,

        // Command line and parameters
        [Description("Invalid parameter.")] InvalidParameter = -10,
        [Description("Invalid argument.")] InvalidArgument = -11,
        [Description("Invalid option argument.")] InvalidOptionArgument = -12,
        [Description("Invalid parameter value.")] InvalidParamValueCode = -13,
        [Description("Invalid count of option arguments.")] InvalidCountOfOptionArguments = -14,
        [Description("Wrong option value.")] WrongOptionValue = -15,
        [Description("Wrong test database option value.")] WrongTDBOptionValue = -16,
        [Description("A required option is missing.")] MissingRequiredOption = -17,
        [Description("A required option is missing.")] RequiredOptionIsMissing = -17,
        [Description("A command line option has no value.")] CommandLineOptionWithoutValue = -18,
        [Description("A parameter is specified more than once.")] ParameterIsSpecifiedMoreThanOnce = -19,
        [Description("A parameter value contains characters that are invalid in a path.")] ParameterHasValueContainingInvalidPathChars = -20,
        [Description("A parameter value contains characters that are invalid in a file name.")] ParameterHasValueContainingInvalidFileNameChars = -21,
        [Description("A relative path is not allowed for the parameter.")] RelativePathIsNotAllowedForParameter = -22,
        [Description("Incorrect input.")] ErrorIncorrectInput = -23,
        [Description("Invalid slice value.")] LabCalcExecutor_InvalidSliceValue = -24,
        [Description("Invalid path.")] InvalidPath = -25,
        /// <summary>
        /// BaseUriHandler raises this code for an empty uri and for a blank path segment.
        /// </summary>
        [Description("No valid URI.")] NoValidUri = -26,
        [Description("Cannot initialize the configuration for the instance.")] CannotInitializeConfigForInstance = -27,

        // Files and folders
        [Description("File not found.")] FileNotFound = -30,
        /// <summary>
        /// -31 is separate from FileNotFound at -30; the two names are not aliases.
        /// </summary>
        [Description("The file was not found.")] ERROR_FILE_NOT_FOUND = -31,
        [Description("Folder not found.")] FolderNotFound = -32,
        [Description("The directory name is invalid.")] ERROR_DIRECTORY = -33,
        [Description("Input/output error.")] InputOutputError = -34,
        [Description("File format error.")] FileFormatCode = -35,
        [Description("Invalid mapping file extension.")] InvalidMapFileExt = -36,
        [Description("Renaming the input file failed.")] RenameInputFileFailedCode = -37,

        // Executor and child processes
        [Description("Executor task not found.")] ExecutorTaskNotFound = -40,
        [Description("The necessary executables were not found.")] FileExecutablesNotFound = -41,
        [Description("Assembly command line error.")] AssemblyCommandLineError = -42,
        [Description("Process start failed.")] ProcessStartFailed = -43,
        [Description("Getting the process failed.")] GetProcessFailed = -44,
        [Description("The shared library exited unexpectedly.")] SharedLibExitedUnexpectedly = -45,

        // Cache and calculation tracker
        [Description("The cache is not registered.")] CacheNotRegistered = -50,
        [Description("A cache instance is already running.")] CacheInstanceAlreadyIsRunning = -51,
        [Description("The cache is currently used.")] Error_CacheCurrentlyUsed = -52,
        [Description("Error registering the help.")] Error_RegisterHelp = -53,
        [Description("Error registering the DLL.")] Error_RegDLL = -54,
        [Description("The channel size to store is bigger than the maximum chunk size.")] StoringChannelSizeBiggerThanMaxChunkSize = -55,
        [Description("Two instances of the calculation tracker cannot run.")] CalculationTrackerTwoInstancesCannotRun = -56,
        [Description("Test session format error.")] ERR_TESTSESSION_FORMAT_ERROR = -57,

        // Import and export
        [Description("Import failed.")] ImportFailed = -60,
        [Description("Export failed.")] ExportFailedCode = -61,
        [Description("Failed.")] FailedCode = -62,
        [Description("General data error while exporting the DAT file.")] ExportDatGeneralDataError = -63,
        [Description("Mapping error.")] MappingError = -64,
        [Description("Mapping file load error.")] MappingFileLoadError = -65,
        [Description("Unit provider initialization failed.")] UnitProviderInitFailure = -66,
        [Description("Loading the unit provider assembly failed.")] LoadUnitProviderAssemblyFailedCode = -67,
        [Description("Loading the calculation definition failed.")] CalculationDefinitionLoadFailed = -68,
        [Description("ITest calculation module not found.")] ITestCalcModuleNotFound = -69,
        [Description("Invalid calculation module: it has no calculation sets.")] InvalidCalcModuleHasNoCalcSets = -70,
        [Description("Incomplete database specification.")] Error_071_InComplete_DB_Specification = -71,

        // Equations, calculation sets and compiler
        [Description("Equation library failure.")] EquationLibraryFailure = -80,
        [Description("Equation load failure.")] EquationLoadFailure = -81,
        [Description("Equation parse error.")] ERR_EQ_PARSE = -82,
        [Description("Expression parsing error.")] Error_ExpressionParsingBaseError = -83,
        [Description("The calculation set source cannot be deserialized to a property value.")] ExceptionCalculationSetSourceCanNotUnserializeToPropertyValue = -84,
        [Description("Calculation set assembly not found.")] NotFoundCalcSetAssembly = -85,
        [Description("The assembly or an assembly reference was not found.")] AssemblyOrAssemblyReferenceNotFound = -86,
        [Description("The file never contained calculation sets.")] FileNeverContainedCalculationSets = -87,
        [Description("The calculation method threw an exception on invocation.")] CalcMethodThrowsExceptionOnInvocation = -88,
        [Description("A dependent assembly does not exist.")] DependentAssemblyNotExist = -89,
        [Description("Unhandled exception in the calculation set.")] CalcSetUnhandledException = -90,
        [Description("The compiler got an exception.")] E_COMPILER_GOT_EXCEPTION = -91,
        [Description("Deserialization error.")] Error_104_Deserialization = -104,
        [Description("Compilation error.")] Error_110_Compilation_error = -110,
        [Description("Input/output errors.")] Error_111_IO_Errors = -111,
        [Description("Parameter check in compile mode failed.")] Error_151_Parameter_check_in_compile_mode = -151,
        [Description("Wrong prepare execution path.")] Error_161_Wrong_prepare_execution_path = -161,

        // Returned as literal numbers by the Executor's termination and by the licence checks
        [Description("The process did not shut down in time and was killed.")] ProcessKilledAfterTimeout = -200,
        [Description("No required license was found.")] LicenseNotFound = -205,

        /// <summary>
        /// Where only the low eight bits of an exit code reach the caller, -65566 reads as 226, the
        /// same as FileNotFound at -30. BaseUriHandler raises UnknownException for an empty child
        /// name.
        /// </summary>
        [Description("Unknown error occurred.")] UnknownException = -65566,
        [Description("Unknown error occurred.")] UnknownError = -65566,
        [Description("Unknown error occurred.")] LabCalc_UnknownError = -65566
    }
}
