namespace BRARANIX.LabCalc.Environment.Settings
{
    using System;
    using System.Collections.Generic;

    using BRARANIX.LabCalc.Environment.Localizaton;

    using PropertyKind = BRARANIX.LabCalc.TestData.Cache.PropertyKind;

    /// <summary>
    /// The application specific settings.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// The unique time stamp that created format for SSID.
        /// </summary>
        public const string SsidFormat = "{0:yyyyMMddHHmmss.FFF}";

        /// <summary>
        /// The single space separated text format.
        /// </summary>
        public const string SingleSpaceSeparatedTextFormat = "{0} {1}";

        /// <summary>
        /// The single space separated text format, with dot at the end.
        /// </summary>
        public const string SingleSpaceSeparatedTextWithDotFormat = "{0} {1}.";

        /// <summary>
        /// The dirty flag.
        /// </summary>
        public const string DirtyFlag = "*";

        /// <summary>
        /// The single empty space.
        /// </summary>
        public const string SingleEmptySpace = " ";

        /// <summary>
        /// The three dots text format.
        /// </summary>
        public const string ThreeDotsTextFormat = "{0}...";

        /// <summary>
        /// The dot separated settings format.
        /// </summary>
        [Obsolete("Use SettingsConstants insted")]
        public const string DotSeparatedSttingsFormat = "{0}.{1}";

        /// <summary>
        /// The value and description text format.
        /// </summary>
        public const string ValueAndDescriptionTextFormat = "{0} ({1})";

        /// <summary>
        /// The property and property name text format.
        /// </summary>
        public const string PropertyAndPropertyNameTextFormat = "{0} '{1}'";

        /// <summary>
        /// The dash separated text format.
        /// </summary>
        public const string DashSeparatedTextFormat = "{0} — {1}";

        /// <summary>
        /// The minus separated text format.
        /// </summary>
        [Obsolete("Use SettingsConstants insted")]
        public const string MinusSeparatedTextFormat = "{0} - {1}";

        /// <summary>
        /// The colon text format.
        /// </summary>
        [Obsolete("Use SettingsConstants insted")]
        public const string ColonTextFormat = "{0}:";

        /// <summary>
        /// The colon separated text format.
        /// </summary>
        [Obsolete("Use SettingsConstants insted")]
        public const string ColonSeparatedTextFormat = "{0} : {1}";

        /// <summary>
        /// The colon separated without spaces text format.
        /// </summary>
        public const string ColonSeparatedWithoutSpacesTextFormat = "{0}:{1}";

        /// <summary>
        /// The parameter key uri.
        /// </summary>
        public const string ParameterKeyUri = "{0}\\{1}";

        /// <summary>
        /// No unity for properties.
        /// </summary>
        public const string NoUnit = "-";

        /// <summary>
        /// The NULL.
        /// </summary>
        public const string NULL = "NULL";

        /// <summary>
        /// The ICO file extension.
        /// </summary>
        public const string Ico = ".ico";

        /// <summary>
        /// The not found in array.
        /// </summary>
        public const int NotFoundInArray = -1;

        /// <summary>
        /// The instance without instance parameter specified name.
        /// </summary>
        public const string DefaultInstance = "NoInstance";

        /// <summary>
        /// The ICON folder path.
        /// </summary>
        public const string IcoFolderPath = @"Ico\";

        /// <summary>
        /// The star char separator.
        /// </summary>
        public const char StarSeparator = '*';

        /// <summary>
        /// The semicolon separator.
        /// </summary>
        public const char SemicolonSeparator = ';';

        /// <summary>
        /// The dot separator.
        /// </summary>
        public const char DotSeparator = '.';

        /// <summary>
        /// The key tdb default value.
        /// </summary>
        public const string KeyTdbDefaultValue = "Cache";

        /// <summary>
        /// The open file dialog extension calc set value.
        /// </summary>
        public const string OpenFileDialogCalcSetExtensionsFilter = "CalcSet dll File (*.dll)|*.dll";

        /// <summary>
        /// The open file dialog extension launch project value.
        /// </summary>
        public const string OpenFileDialogLaunchProjectExtensionsFilter = "Launch project File (*.launch)|*.launch";

        /// <summary>
        /// The map file dialog extension value.
        /// </summary>
        public const string MapFileExtensionsFilter = "Map File (*.map)|*.map";

        /// <summary>
        /// The map file extension value.
        /// </summary>
        public const string MapFileExtension = ".map";
        
        /// <summary>
        /// The root temp folder name.
        /// </summary>
        public const string RootTempFolderName = "BRARANIX.LabCalc";
        
        /// <summary>
        /// The Core's empty parameter will automatically changed at runtime.
        /// </summary>
        public const string AutoValue = "*Auto";

        /// <summary>
        /// The default parameter.
        /// </summary>
        public const string ZeroValue = "0";

        /// <summary>
        /// The encodings specific value.
        /// </summary>
        public const string DefaultEncodingValue = "Windows-1252";

        /// <summary>
        /// The option '-i'.
        /// </summary>
        public const string OptionI = "-i";

        /// <summary>
        /// The option chunk size name.
        /// </summary>
        public const string OptionChunkSize = "MaxChunkSizeInKiloItems";

        /// <summary>
        /// The option debug level name.
        /// </summary>
        public const string OptionDebugLevel = "DebugLevel";

        /// <summary>
        /// The option '-p'.
        /// </summary>
        public const string OptionP = "-p";

        /// <summary>
        /// The option '-t'.
        /// </summary>
        public const string OptionT = "-t";

        /// <summary>
        /// The option '-s'.
        /// </summary>
        public const string OptionS = "-s";

        /// <summary>
        /// The option '-n'.
        /// </summary>
        public const string OptionN = "-n";

        /// <summary>
        /// The option '-l'.
        /// </summary>
        public const string OptionL = "-l";

        /// <summary>
        /// The option '-h'.
        /// </summary>
        public const string OptionH = "-h";

        /// <summary>
        /// The option -- h.
        /// </summary>
        public const string OptionH2 = "--h";

        /// <summary>
        /// The option -?.
        /// </summary>
        public const string OptionH3 = "-?";

        /// <summary>
        /// The option --?.
        /// </summary>
        public const string OptionH4 = "--?";

        /// <summary>
        /// The option -help.
        /// </summary>
        public const string OptionH5 = "-help";

        /// <summary>
        /// The option --help.
        /// </summary>
        public const string OptionH6 = "--help";

        /// <summary>
        /// THe option '-d'.
        /// </summary>
        public const string OptionD = "-d";

        /// <summary>
        /// THe option '-preset'.
        /// </summary>
        public const string OptionPreset = "-preset";

        /// <summary>
        /// The option '-ssid'.
        /// </summary>
        public const string OptionSsid = "-ssid";

        /// <summary>
        /// The option '-tdb'.
        /// </summary>
        public const string OptionTdb = "-tdb";

        /// <summary>
        /// The option '-udb'.
        /// </summary>
        public const string OptionUdb = "-udb";

        /// <summary>
        /// The option '-m'.
        /// </summary>
        public const string OptionM = "-m";

        /// <summary>
        /// The option '-e'.
        /// </summary>
        public const string OptionEncoding = "-e";

        /// <summary>
        /// The option '-mi'.
        /// </summary>
        public const string OptionMI = "-mi";

        /// <summary>
        /// The option '-mo'.
        /// </summary>
        public const string OptionMO = "-mo";

        /// <summary>
        /// The option '-tid'.
        /// </summary>
        public const string OptionTid = "-tid";

        /// <summary>
        /// The option '-cs'.
        /// </summary>
        public const string OptionCS = "-cs";

        /// <summary>
        /// The option '-port'.
        /// </summary>
        public const string OptionPort = "-port";

        /// <summary>
        /// The option '-slice'.
        /// </summary>
        public const string OptionSlice = "-slice";

        /// <summary>
        /// The temporary data channel name for transfering data between core
        /// and viewer.
        /// </summary>
        public const string TemporaryChannelName = "TempChannel";

        /// <summary>
        /// The first item.
        /// </summary>
        public const int FirstItem = 0;

        /// <summary>
        /// The assembly key.
        /// </summary>
        public const string AssemblyKey = "Assembly";

        /// <summary>
        /// The assembly type.
        /// </summary>
        public const string TypeKey = "Type";

        /// <summary>
        /// The host key.
        /// </summary>
        public const string HostKey = "Host";

        /// <summary>
        /// The port key.
        /// </summary>
        public const string PortKey = "Port";

        /// <summary>
        /// Timeout for connecting to the server.
        /// </summary>
        public const string ConnectionToServerTimeOut = "ConnectionToServerTimeOut";

        /// <summary>
        /// Number of the first channel items to be dumped if '-silent' false is not specified.
        /// </summary>
        public const string DumpLengthToWrite = "DumpLengthToWrite";

        /// <summary>
        /// The key value pair.
        /// </summary>
        public const string KeyValuePair = " {0} {1}";
        
        /// <summary>
        /// The epoch unix.
        /// </summary>
        public static readonly DateTime EpochUnix = new DateTime(1970, 1, 1);

        /// <summary>
        /// The SSID value will be generate.
        /// </summary>
        public static readonly string GeneratedValueSsid = String.Format(SsidFormat, DateTime.UtcNow) + "LabCalc";

        /// <summary>
        /// The default environment settings.
        /// </summary>
        public static IDictionary<string, string> EnvironmentSettings = new Dictionary<string, string>
                                                                           {
                                                                               { Uri.LogAssemblyKey, Log.AssemblyName },
                                                                               { Uri.LogTypeKey, Log.TypeName },
                                                                               { Uri.LogHistorySizeKey, Log.HistorySize },
                                                                               { Uri.UnitTransformationAssemblyKey, UnitProvider.AssemblyName },
                                                                               { Uri.UnitTransformationTypeKey, UnitProvider.TypeName },
                                                                               { Uri.CalculationTrackerAssemblyKey, CalculationTracker.AssemblyName },
                                                                               { Uri.CalculationTrackerTypeKey, CalculationTracker.TypeName },
                                                                               { Uri.CalculationTrackerHostKey, CalculationTracker.HostAddress },
                                                                               { Uri.CalculationTrackerPortKey, CalculationTracker.PortAddress },
                                                                               { Uri.CachePortKey, Cache.PortAddress },
                                                                               { Uri.CalculationTrackerTimeoutKey, CalculationTracker.CalculationTrackerTimeoutKey },
                                                                               { Uri.DumpLengthToWriteKey, CalculationTracker.DumpLengthToWriteKey },
                                                                               { Uri.CalculationMissingBinUri, 0.ToString() },
                                                                               { Uri.CalculationUndefinedValueToSearchUri, ValuesHandling.DefaultUndefinedValueToSearch },
                                                                               { Uri.CalculationUndefinedValueToReplaceUri, 0.ToString() },
                                                                               { Uri.CalculationUndefinedDifferentSizeUri, (-1).ToString() }
                                                                           };

        /// <summary>
        /// The default values of each required option for calculator core. Instance not required.
        /// </summary>
        public static IDictionary<string, string> RequiredOptionsForCoreInit = new Dictionary<string, string>
                                                                                  {
                                                                                      { Uri.KeySsid, AutoValue },
                                                                                      { Uri.KeyL, ZeroValue },
                                                                                      { Uri.KeyI, DefaultInstance }
                                                                                  };

        /// <summary>
        /// The default mapping for automatic-generated Constants.
        /// </summary>
        public static IDictionary<string, string> MappingAutoValue = new Dictionary<string, string>
                                                                    {
                                                                        { Uri.KeySsid, SettingsExtensions.GenerateSessionID() },
                                                                    };

        /// <summary>
        /// Default Setting Replace collection
        /// </summary>
        public static IDictionary<string, string> StandartReplace = new Dictionary<string, string>
                                                                         {
                                                                             { Uri.KeySsid, string.Format(ParameterKeyUri, Editor.SectionKey, "SessionID") },
                                                                             { Uri.KeyL, string.Format(ParameterKeyUri, Editor.SectionKey, "LogLevel") },
                                                                             { Uri.KeyP, string.Format(ParameterKeyUri, Editor.SectionKey, "Persistance") },
                                                                             { Uri.KeyTdb, string.Format(ParameterKeyUri, Editor.SectionKey, "TestDataBase") },
                                                                             { Uri.KeyUdb, string.Format(ParameterKeyUri, Editor.SectionKey, "UnitDataBase") },
                                                                             { Uri.KeyS, string.Format(ParameterKeyUri, Editor.SectionKey, "Source") },
                                                                             { Uri.KeyN, string.Format(ParameterKeyUri, Editor.SectionKey, "Name") },
                                                                             { Uri.KeyCS, string.Format(ParameterKeyUri, Editor.SectionKey, "CalcSetLocation") },
                                                                             { Uri.KeyM, string.Format(ParameterKeyUri, Editor.SectionKey, "MapFile") },
                                                                             { Uri.KeyMI, string.Format(ParameterKeyUri, Editor.SectionKey, "MapInputFile") },
                                                                             { Uri.KeyMO, string.Format(ParameterKeyUri, Editor.SectionKey, "MapOutputFile") },
                                                                             { Uri.KeyEncoding, string.Format(ParameterKeyUri, Editor.SectionKey, "Encoding") },
                                                                             { Uri.KeySlice, string.Format(ParameterKeyUri, Editor.SectionKey, "Slice") }
                                                                         };

        /// <summary>
        /// The default setting replace collection by name.
        /// </summary>
        public static IDictionary<string, string> StandartKeysByName = new Dictionary<string, string>
                                                                         {
                                                                             { "SessionID", OptionSsid },
                                                                             { "LogLevel", OptionL },
                                                                             { "Persistance", OptionP },
                                                                             { "TestDataBase", OptionTdb },
                                                                             { "UnitDataBase", OptionUdb },
                                                                             { "Source", OptionS },
                                                                             { "Name", OptionN },
                                                                             { "CalcSetLocation", OptionCS },
                                                                             { "MapFile", OptionM },
                                                                             { "MapInputFile", OptionMI },
                                                                             { "MapOutputFile", OptionMO },
                                                                             { "Encoding", OptionEncoding }
                                                                         };

        /// <summary>
        /// Unique setting replace for calculator
        /// </summary>
        public static Dictionary<string, string> CalculatorReplace = new Dictionary<string, string>
                                                                         {
                                                                             {Uri.KeyN, string.Format(ParameterKeyUri, Editor.SectionKey, "TestName")}
                                                                         };

        /// <summary>
        /// Unique setting replace for compiler
        /// </summary>
        public static Dictionary<string, string> CompilerReplace = new Dictionary<string, string>
                                                                         {
                                                                             {Uri.KeyS, string.Format(ParameterKeyUri, Editor.SectionKey, "SourceLocation")},
                                                                             {Uri.KeyT, string.Format(ParameterKeyUri, Editor.SectionKey, "OutputLocation")},
                                                                             {Uri.KeyN, string.Format(ParameterKeyUri, Editor.SectionKey, "CalcSetName")}
                                                                         };

        /// <summary>
        /// Unique setting replace for exporter
        /// </summary>
        public static Dictionary<string, string> ExporterReplace = new Dictionary<string, string>
                                                                         {
                                                                             {Uri.KeyS, string.Format(ParameterKeyUri, Editor.SectionKey, "SourceLocation")},
                                                                             {Uri.KeyN, string.Format(ParameterKeyUri, Editor.SectionKey, "TestName")},
                                                                             {Uri.KeyT, string.Format(ParameterKeyUri, Editor.SectionKey, "DataLocation")}
                                                                         };

        /// <summary>
        /// Unique settings replace for importer
        /// </summary>
        public static Dictionary<string, string> ImporterReplace = new Dictionary<string, string>
                                                                         {
                                                                             {Uri.KeyS, string.Format(ParameterKeyUri, Editor.SectionKey, "SourceLocation")},
                                                                             {Uri.KeyN, string.Format(ParameterKeyUri, Editor.SectionKey, "TestName")}
                                                                         };

        /// <summary>
        /// Unique setting replace for executor
        /// </summary>
        public static Dictionary<string, string> ExecutorReplace = new Dictionary<string, string>
                                                                         {
                                                                             {Uri.KeyS, string.Format(ParameterKeyUri, Editor.SectionKey, "SourceLocation")},
                                                                             {Uri.KeyN, string.Format(ParameterKeyUri, Editor.SectionKey, "TestName")},
                                                                             {Uri.KeyT, string.Format(ParameterKeyUri, Editor.SectionKey, "TargetLocation")},
                                                                             {Uri.KeyTid, string.Format(ParameterKeyUri, Editor.SectionKey, "TaskName")}
                                                                         };

        /// <summary>
        /// Unique setting replace for cache
        /// </summary>
        public static Dictionary<string, string> CacheReplace = new Dictionary<string, string>
                                                                         {
                                                                             {Uri.KeyN, string.Format(ParameterKeyUri, Editor.SectionKey, "TestName")}
                                                                         };

        /// <summary>
        /// Tracker-server replacement: renames the command-line key "Settings\-port" to the named
        /// key "Settings\Port", the same key text that CalculationTrackerParameters fills with the
        /// default port. This field must stay above UniqueReplacementOfKeys. Static field
        /// initializers run in textual order, so if it came later, that map would store null for
        /// the tracker server.
        /// </summary>
        public static Dictionary<string, string> CalculationTrackerReplace = new Dictionary<string, string>
                                                                             {
                                                                                 {Uri.KeyPort, string.Format(ParameterKeyUri, Editor.SectionKey, PortKey)}
                                                                             };

        /// <summary>
        /// Application name mapping unique replace settings collection
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> UniqueReplacementOfKeys = 
            new Dictionary<string, Dictionary<string, string>>
                    {
                                            { "BRARANIX.LabCalc.Calculator", CalculatorReplace },
                                            { "BRARANIX.LabCalc.Compiler", CompilerReplace },
                                            { "BRARANIX.LabCalc.ExporterASCII", ExporterReplace },
                                            { "BRARANIX.LabCalc.ExporterITest", ExporterReplace },
                                            { "BRARANIX.LabCalc.ImporterASCII", ImporterReplace },
                                            { "BRARANIX.LabCalc.ImporterITest", ImporterReplace },
                                            { "BRARANIX.LabCalc.Executor", ExecutorReplace },
                                            { "BRARANIX.LabCalc.Cache", CacheReplace },
                                            { "BRARANIX.LabCalc.Calculation.TrackerServer", CalculationTrackerReplace }
                    };
        
        /// <summary>
        /// Standart comment collection fo all applications
        /// </summary>
        public static IDictionary<string, string> StandartComments = new Dictionary<string, string>
                                                                        {
                                                                            { Uri.KeyI, Strings.Constants_StandartComments_KeyI },
                                                                            { Uri.KeySsid, Strings.Constants_StandartComments_KeySsid },
                                                                            { Uri.KeyL, Strings.Constants_StandartComments_KeyL },
                                                                            { Uri.KeyP, Strings.Constants_StandartComments_KeyP  },
                                                                            { Uri.KeyTdb, Strings.Constants_StandartComments_KeyTdb },
                                                                            { Uri.KeyUdb, Strings.Constants_StandartComments_KeyUdb },
                                                                            { Uri.KeyCS, Strings.Constants_StandartComments_KeyCS },
                                                                            { Editor.UIShowChannelDataType, Strings.Constants_StandartComments_KeyUIShowChannelDataType},
                                                                            { Editor.UIShowConditionExpression, Strings.Constants_StandartComments_KeyUIShowConditionExpression},
                                                                            { Editor.UIShowChannelUnit, Strings.Constants_StandartComments_KeyUIShowChannelUnit},
                                                                            { Uri.WorkspaceXmlFileKey, Strings.Constants_StandartComments_KeyUIWorkspaceXmlFileName},
                                                                            { Uri.EquationLibraryUIAdminPassword, Strings.Constants_StandartComments_KeyUIWorkspaceXmlFileName}
                                                                        };

        /// <summary>
        /// Unique comments of calculator application
        /// </summary>
        public static Dictionary<string, string> CalculatorComments = new Dictionary<string, string>
                                                                        {
                                                                            { Uri.KeyN, Strings.Constants_CalculatorComments_KeyN }
                                                                        };

        /// <summary>
        /// Unique comments of compiler application
        /// </summary>
        public static Dictionary<string, string> CompilerComments = new Dictionary<string, string>
                                                                        {
                                                                            { Uri.KeyP, Strings.Constants_CompilerComments_KeyP},
                                                                            { Uri.KeyS, Strings.Constants_CompilerComments_KeyS},
                                                                            { Uri.KeyT, Strings.Constants_CompilerComments_KeyT},
                                                                            { Uri.KeyN, Strings.Constants_CompilerComments_KeyN},
                                                                        };

        /// <summary>
        /// Unique comments of exporter applications
        /// </summary>
        public static Dictionary<string, string> ExporterComments = new Dictionary<string, string>
                                                                        {
                                                                            { Uri.KeyT, Strings.Constants_ExporterComments_KeyT},
                                                                            { Uri.KeyN, Strings.Constants_ExporterComments_KeyN},
                                                                            { Uri.KeyM, Strings.Constants_ExporterComments_KeyM},
                                                                            { Uri.KeyEncoding, Strings.Constants_ExporterComments_KeyEncoding}
                                                                        };

        /// <summary>
        /// Unique comments of importer applications
        /// </summary>
        public static Dictionary<string, string> ImporterComments = new Dictionary<string, string>
                                                                        {
                                                                            { Uri.KeyS, Strings.Constants_ImporterComments_KeyS},
                                                                            { Uri.KeyN, Strings.Constants_ImporterComments_KeyN},
                                                                            { Uri.KeyM, Strings.Constants_ImporterComments_KeyM},
                                                                            { Uri.KeyEncoding, Strings.Constants_ExporterComments_KeyEncoding}
                                                                        };

        /// <summary>
        /// Unique comments of executor application
        /// </summary>
        public static Dictionary<string, string> ExecutorComments = new Dictionary<string, string>
                                                                        {
                                                                            { Uri.KeyS, Strings.Constants_ExecutorComments_KeyS },
                                                                            { Uri.KeyN, Strings.Constants_ExecutorComments_KeyN },
                                                                            { Uri.KeyT, Strings.Constants_ExecutorComments_KeyT },
                                                                            { Uri.KeyTid, Strings.Constants_ExecutorComments_KeyTid },
                                                                            { Uri.KeyM, Strings.Constants_ExecutorComments_KeyM },
                                                                            { Uri.KeyMI, Strings.Constants_ExecutorComments_KeyMI },
                                                                            { Uri.KeyMO, Strings.Constants_ExecutorComments_KeyMO }
                                                                        };

        /// <summary>
        /// Unique comments of cache
        /// </summary>
        public static Dictionary<string, string> CacheComments = new Dictionary<string, string>
                                                                     {
                                                                         { Uri.KeyN, Strings.Constants_CalculatorComments_KeyN }
                                                                     };

        /// <summary>
        /// The calculation tracker comments.
        /// </summary>
        public static Dictionary<string, string> CalculationTrackerComments = new Dictionary<string, string>
                                                                     {
                                                                         { Uri.KeyPort, Strings.Constants_CalculationTrackerComments_KeyPort }
                                                                     };

        /// <summary>
        /// Mapping collection of unique comments of each key unique for specified application
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> UniqueCommentsOfKeys =
            new Dictionary<string, Dictionary<string, string>>
                    {
                                            { "BRARANIX.LabCalc.Calculator", CalculatorComments },
                                            { "BRARANIX.LabCalc.Compiler", CompilerComments },
                                            { "BRARANIX.LabCalc.ExporterASCII", ExporterComments },
                                            { "BRARANIX.LabCalc.ExporterITest", ExporterComments },
                                            { "BRARANIX.LabCalc.ImporterASCII", ImporterComments },
                                            { "BRARANIX.LabCalc.ImporterITest", ImporterComments },
                                            { "BRARANIX.LabCalc.Executor", ExecutorComments },
                                            { "BRARANIX.LabCalc.Cache", CacheComments },
                                            { "BRARANIX.LabCalc.Calculation.TrackerServer", CalculationTrackerComments }
                    };

        /// <summary>
        /// The default configuration file comments.
        /// </summary>
        [Obsolete]
        public static IDictionary<string, string> ConfigurationFileComments = new Dictionary<string, string>()
                                                                                  {
                                                                                      { 
                                                                                         Editor.SectionKey,
                                                                                         "Section where the current configuration parameters are stored."
                                                                                      },
                                                                                      {
                                                                                          Uri.ListLastOpenedFilesUri,
                                                                                          "The collection of recently opened tracker file's paths."
                                                                                      },
                                                                                      {
                                                                                         Uri.RecentlyGeneratedFilesSearchUri,
                                                                                         "Path to the directory from which the search of the recently added/modified tracker files is performed."
                                                                                      },
                                                                                      {
                                                                                         Uri.LastOpenedFolderUri,
                                                                                         "Path to the last opened folder from the open file dialog window."
                                                                                      },
                                                                                      {
                                                                                         Uri.MaxRecentlyGeneratedFiles,
                                                                                         "The number of the maximum recently generated tracker files to show in the main window."
                                                                                      },
                                                                                      {
                                                                                         Uri.MaxLastOpenedFiles,
                                                                                         "The number of the maximum last opened tracker files to show in the main window."
                                                                                      },
                                                                                      {
                                                                                         Uri.BrowseCalculationVerticalSplitterPosition,
                                                                                         "The position of the vertical splitter in the browse calculation control."
                                                                                      },
                                                                                      {
                                                                                         Uri.BrowseCalculationHorizontalSplitterPosition,
                                                                                         "The position of the horizontal splitter in the browse calculation control."
                                                                                      },
                                                                                      {
                                                                                         Uri.RowHeightsUri,
                                                                                         "A collection of heights of properties in calculation window."
                                                                                      }
                                                                                  };

        /// <summary>
        /// Calculation tracker constants implementation.
        /// </summary>
        public static class CalculationTracker
        {
            /// <summary>
            /// The calculation tracker section key.
            /// </summary>
            public const string SectionKey = "CalculationTracker";
            
            /// <summary>
            /// The calculation tracker.
            /// </summary>
            public const string LabCalc = "LabCalc";

            /// <summary>
            /// The main form text.
            /// </summary>
            public const string MainFormText = "Calculation Tracker";

            /// <summary>
            /// The calculation tracker client assembly name.
            /// </summary>
            public const string AssemblyName = "BRARANIX.LabCalc.Calculation.Tracker.TCPClient.dll";

            /// <summary>
            /// The calculation tracker client type name.
            /// </summary>
            public const string TypeName = "BRARANIX.LabCalc.Calculation.Tracker.TCPClient.CalculationTrackerClient";
            
            /// <summary>
            /// The calculation tracker host address key.
            /// </summary>
            public const string HostAddress = "localhost";

            /// <summary>
            /// The calculation tracker port address key.
            /// </summary>
            public const string PortAddress = "49002";

            /// <summary>
            /// Timeout for connecting to the server.
            /// </summary>
            public const string CalculationTrackerTimeoutKey = "5";

            /// <summary>
            /// Final dump of the rest of number of elements, which not been written in the tracker file
            /// yet due to the number of the channel's items is less than max dump length to write
            /// </summary>
            public const string FinalDump = "$FinalDump$";

            /// <summary>
            /// Number of the first channel items to be dumped if '-silent' false is not specified.
            /// </summary>
            public const string DumpLengthToWriteKey = "10";

            /// <summary>
            /// The silent switch name.
            /// </summary>
            public const string SilentKey = "-silent";

            /// <summary>
            /// The path to the test data.
            /// </summary>
            public const string PathToDataFolder = @"..\..\Data\";

            /// <summary>
            /// The bread crumb path pattern.
            /// </summary>
            public const string BreadCrumbPath = @"{0}\";

            /// <summary>
            /// The ltf file extension filter.
            /// </summary>
            public const string LtfFilesExtension = "*.ltf";

            /// <summary>
            /// The open file dialog extension filter.
            /// </summary>
            public const string OpenFileDialogExtensionsFilter = "LabCalc Tracker File (*.ltf)|*.ltf";

            /// <summary>
            /// The max last opened files count.
            /// </summary>
            public const int MaxLastOpenedFiles = 5;

            /// <summary>
            /// The max recently generated files count.
            /// </summary>
            public const int MaxRecentlyGeneratedFiles = 5;

            /// <summary>
            /// The browse calculation vertical splitter position.
            /// </summary>
            public const int BrowseCalculationVerticalSplitterPosition = -1;

            /// <summary>
            /// The browse calculation horizontal splitter position.
            /// </summary>
            public const int BrowseCalculationHorizontalSplitterPosition = -1;

            /// <summary>
            /// The calculation tracker settings parameters.
            /// </summary>
            public static IDictionary<string, string> CalculationTrackerParameters = new Dictionary<string, string>
                                                                                     {
                                                                                         { Uri.KeyL, ZeroValue },
                                                                                         { Uri.KeyPort, PortAddress }
                                                                                     };
        }

        /// <summary>
        /// The LabCalc editor constants.
        /// </summary>
        public static class Editor
        {
            /// <summary>
            /// The editor files extention.
            /// </summary>
            public const string EditorFilesExtension = ".xml";

            /// <summary>
            /// The binary file extension.
            /// </summary>
            public const string ProtectedFileExtension = ".peql";

            /// <summary>
            /// The open file dialog extension filter.
            /// </summary>
            public const string OpenDialogProtectedFileFilter = "Protected Equation Library files (*.peql)|*.peql";

            /// <summary>
            /// The open file dialog extension filter.
            /// Used to load CCF and compiled dll.
            /// </summary>
            public const string OpenDialogFileFilter = "xml files (*.xml)|*.xml|CalcSet dll files (*.dll)|*.dll|Protected Equation Library files (*.peql)|*.peql";

            /// <summary>
            /// The open dat files dialog extension filter.
            /// </summary>
            public const string OpenDatFilesDialogFileFilter = "ITest data files (*.dat)|*.dat";

            /// <summary>
            /// The instance template extention mask.
            /// </summary>
            public const string InstanceTemplateExtentionFilter = "zip files (*.zip)|*.zip";

            /// <summary>
            /// The instance template file mask.
            /// </summary>
            public const string InstanceTemplateFileMask = "*.zip";

            /// <summary>
            /// The instance template file extension.
            /// </summary>
            public const string InstanceTemplateFileExt = ".zip";

            /// <summary>
            /// The sub path for get the full path
            /// </summary>
            public const string FullPathField = "FullPath";

            /// <summary>
            /// The instance key.
            /// </summary>
            public const string Instance = "_Instance_";

            /// <summary>
            /// Default skin.
            /// </summary>
            public const string DefaultSkinStyle = "AP Default";

            /// <summary>
            /// The library name template.
            /// </summary>
            public const string LibraryNameTemplate = "EquationLibrary";

            /// <summary>
            /// The extensions search pattern.
            /// </summary>
            public static readonly string ExtensionsSearchPattern = "*" + EditorFilesExtension;

            /// <summary>
            /// The protected extensions search pattern.
            /// </summary>
            public static readonly string ProtectedExtensionsSearchPattern = "*" + ProtectedFileExtension;

            /// <summary>
            /// The show channel data type uri.
            /// </summary>
            public static readonly string UIShowChannelDataType = string.Format(ParameterKeyUri, SectionKey, "ShowChannelDataType");

            /// <summary>
            /// The show channel unit uri.
            /// </summary>
            public static readonly string UIShowChannelUnit = string.Format(ParameterKeyUri, SectionKey, "ShowChannelUnit");

            /// <summary>
            /// The show channel condition expression uri.
            /// </summary>
            public static readonly string UIShowConditionExpression = string.Format(ParameterKeyUri, SectionKey, "ShowConditionExpression");

            /// <summary>
            /// The debug level uri.
            /// </summary>
            public static readonly string DebugLevel = string.Format(ParameterKeyUri, SectionKey, "DebugLevel");

            /// <summary>
            /// The section key.
            /// </summary>
            public const string SectionKey = "Settings";

            /// <summary>
            /// The search error no errors flag.
            /// </summary>
            public const string NoErrors = "";

            /// <summary>
            /// The max recursive calls number.
            /// </summary>
            public const int MaxRecursiveCallsNumber = 10000;

            /// <summary>
            /// The name column name.
            /// </summary>
            public const string nameColumnName = "Name";

            /// <summary>
            /// The instances column name.
            /// </summary>
            public const string instancesColumnName = "Instances";
            
            /// <summary>
            /// The arbitrary files tree view root element name
            /// </summary>
            public const string arbitrary = "Arbitrary Files";

            /// <summary>
            /// The patch.
            /// </summary>
            public const string Patch = "Patch";

            /// <summary>
            /// The gray color and crossed out style for the text.
            /// </summary>
            public const string CrossedOutGrayTextHtmlFormat = "<color=gray><s>{0}</s></color>";

            /// <summary>
            /// Lower-case column name. It is a different string from nameColumnName ("Name"), so a
            /// case-sensitive lookup will not match one with the other.
            /// </summary>
            public const string ColumnName = "name";

            /// <summary>
            /// Key name only. Uri.ImportNames joins it with Editor.SectionKey to form
            /// "Settings\ImportNames", so renaming it changes the stored settings key.
            /// </summary>
            public const string ImportDirectivesKeyName = "ImportNames";

            /// <summary>
            /// Import directives turn off value 
            /// </summary>
            public const string ImportDirectivesTurnOffValue = "0";

            /// <summary>
            /// Import directive used when none is configured. ImportDirectivesTurnOffValue ("0") is
            /// the separate value that disables imports.
            /// </summary>
            public const string ImportDirectivesDefaultValue = "BRARANIX.LabCalc.Equation.Math.Native.dll";

            /// <summary>
            /// The images.
            /// </summary>
            public static class Images
            {
                /// <summary>
                /// The a n d logo name.
                /// </summary>
                public const string ANDLogoName = "LogoAND.png";

                /// <summary>
                /// The new image name.
                /// </summary>
                public const string NewImgName = "New.ico";

                /// <summary>
                /// The open image name.
                /// </summary>
                public const string OpenImgName = "Open.ico";

                /// <summary>
                /// The line image name.
                /// </summary>
                public const string LineImgName = "Line.ico";

                /// <summary>
                /// The save image name.
                /// </summary>
                public const string SaveImgName = "Save.ico";

                /// <summary>
                /// The tag image name.
                /// </summary>
                public const string TagImgName = "Tag.ico";

                /// <summary>
                /// The undo image name.
                /// </summary>
                public const string UndoImgName = "Undo.ico";

                /// <summary>
                /// The redo image name.
                /// </summary>
                public const string RedoImgName = "Redo.ico";

                /// <summary>
                /// The remove image name.
                /// </summary>
                public const string RemoveImgName = "Remove.ico";

                /// <summary>
                /// The arrow prev image name.
                /// </summary>
                public const string ArrowPrevImgName = "ArrowPrev.ico";

                /// <summary>
                /// The arrow next image name.
                /// </summary>
                public const string ArrowNextImgName = "ArrowNext.ico";

                /// <summary>
                /// The arrow level up image name.
                /// </summary>
                public const string ArrowLevelUpImgName = "ArrowLevelUp.ico";

                /// <summary>
                /// The app image name.
                /// </summary>
                public const string AppImageName = "ApplicationIcon.ico";

                /// <summary>
                /// The delete selected image name.
                /// </summary>
                public const string DeleteSelectedImgName = "DeleteSelected.ico";

                /// <summary>
                /// The not found image.
                /// </summary>
                public const string NotFoundImageName = "NotFound.ico";

                /// <summary>
                /// The arrow down image.
                /// </summary>
                public const string ArrowDownName = "ArrowDown.ico";

                /// <summary>
                /// The arrow up image.
                /// </summary>
                public const string ArrowUpName = "ArrowUp.ico";

                /// <summary>
                /// The invalid status image name.
                /// </summary>
                public const string InvalidStatusImgName = "InvalidStatus.ico";

                /// <summary>
                /// The single file store image.
                /// </summary>
                public const string SingleStorageImgName = "EquationStorageFile.ico";

                /// <summary>
                /// The multi file store image.
                /// </summary>
                public const string MultiFileStorageImgName = "EquationStorageMultiFiles.ico";

                /// <summary>
                /// The section image name.
                /// </summary>
                public const string SectionImgName = "EquationSection.ico";

                /// <summary>
                /// The SCV section image name.
                /// </summary>
                public const string SectionScvImgName = "EquationSectionSCV.ico";

                /// <summary>
                /// The channel image name.
                /// </summary>
                public const string ChannelImgName = "EquationChannel.ico";

                /// <summary>
                /// The channel leaf image name.
                /// </summary>
                public const string ChannelLeafImgName = "EquationChannelLeaf.ico";

                /// <summary>
                /// The permuted channel image name.
                /// </summary>
                public const string PermutedChannelImgName = "PermutedChannel.ico";

                /// <summary>
                /// The condition scalar image name.
                /// </summary>
                public const string ConditionScalarImgName = "EquationConditionScalar.ico";

                /// <summary>
                /// The condition equation linked image name.
                /// </summary>
                public const string ConditionLinkedImgName = "EquationConditionLinked.ico";

                /// <summary>
                /// The condition vector image name.
                /// </summary>
                public const string ConditionVectorImgName = "EquationConditionVector.ico";

                /// <summary>
                /// The equation of condition image name.
                /// </summary>
                public const string EquationOfConditionImgName = "EquationOfCondition.ico";

                /// <summary>
                /// The vector condition linked image name
                /// </summary>
                public const string VectorConditionLinkedImgName = "VectorConditionLinked.ico";

                /// <summary>
                /// The equation condition linked image name.
                /// </summary>
                public const string EquationOfConditionLinkedImgName = "EquationOfConditionLinked.ico";

                /// <summary>
                /// The multi select icon image name.
                /// </summary>
                public const string MultipleSelectionImgName = "MultipleSelection.ico";

                /// <summary>
                /// The create calcset image name.
                /// </summary>
                public const string CreateCalcSetImgName = "CreateCalcSet.ico";
                
                /// <summary>
                /// The show in modal window image name.
                /// </summary>
                public const string ShowInModalWindowImgName = "ShowInModalWindow.ico";

                /// <summary>
                /// The create calc set from dll image name.
                /// </summary>
                public const string CreateCalcSetFromDllImgName = "CreateCalcSetFromDll.ico";

                /// <summary>
                /// The mapping image name.
                /// </summary>
                public const string MappingImgName = "Mapping.ico";

                /// <summary>
                /// The warning image name.
                /// </summary>
                public const string WarningImgName = "Warning.ico";

                /// <summary>
                /// The add mapping image name.
                /// </summary>
                public const string AddMapping = "Plus.ico";

                /// <summary>
                /// The copy mapping image name.
                /// </summary>
                public const string CopyMapping = "Copy.ico";

                /// <summary>
                /// The paste mapping image name.
                /// </summary>
                public const string PasteMapping = "Paste.ico";

                /// <summary>
                /// The remove mapping image name.
                /// </summary>
                public const string RemoveMapping = "Cross.ico";

                /// <summary>
                /// The details mapping image name.
                /// </summary>
                public const string DetailsMapping = "Details.ico";

                /// <summary>
                /// The header mapping image name.
                /// </summary>
                public const string HeaderMapping = "Circle.ico";

                /// <summary>
                /// The property mapping image name.
                /// </summary>
                public const string PropertyMapping = "P.ico";

                /// <summary>
                /// The vector mapping image name.
                /// </summary>
                public const string VectorMapping = "V.ico";

                /// <summary>
                /// The filter image name.
                /// </summary>
                public const string FilterImgName = "filter.ico";

                /// <summary>
                /// The filter clear image name.
                /// </summary>
                public const string FilterClearImgName = "filter_clear.ico";
            }
        }

        /// <summary>
        /// The cache constants.
        /// </summary>
        public static class Cache
        {
            /// <summary>
            /// The name of the structure file, which contains information about LtfStructure
            /// </summary>
            public const string StructureFileName = "Structure.dat";

            /// <summary>
            /// The upper bound limit of a chunk's size.
            /// </summary>
            public const long MaxLimitOfChunkSize = 10000000;

            /// <summary>
            /// The lower bound limit of a chunk's size.
            /// </summary>
            public const long MinLimitOfChunkSize = 100000;

            /// <summary>
            /// The actual vector size.
            /// </summary>
            public const long ActualVectorSize = -1;

            /// <summary>
            /// The time for waiting for the cache procces exit before killing it.
            /// </summary>
            public static readonly TimeSpan WaitForExit = new TimeSpan(0, 0, 10);

            /// <summary>
            /// The time when the instance cache procces can be closed after closing all clients.
            /// </summary>
            public static readonly TimeSpan TimeForInstanceDataUnload = new TimeSpan(0, 2, 0);

            /// <summary>
            /// The connection string format.
            /// </summary>
            public static string ConnectionStringFormat = "-i {0} -ssid \"{1}\"";

            /// <summary>
            /// The cache section key.
            /// </summary>
            public const string SectionKey = "Cache";

            /// <summary>
            /// The default loopback port of the cache server.
            /// </summary>
            public const string PortAddress = "49003";

            /// <summary>
            /// The path to the test data.
            /// </summary>
            public const string TestFolderTemplate = "{0}\\CalculationResults\\{1}\\TestData";
        }

        /// <summary>
        /// The uri of the configuration parameters..
        /// </summary>
        public static class Uri
        {
            /// <summary>
            /// Log level parameter path.
            /// </summary>
            public static readonly string KeyL = string.Format(ParameterKeyUri, Editor.SectionKey, OptionL);

            /// <summary>
            /// SSID session path.
            /// </summary>
            public static readonly string KeySsid = string.Format(ParameterKeyUri, Editor.SectionKey, OptionSsid);

            /// <summary>
            /// Persistance calculation path.
            /// </summary>
            public static readonly string KeyP = string.Format(ParameterKeyUri, Editor.SectionKey, OptionP);

            /// <summary>
            /// Preset option.
            /// </summary>
            public static readonly string KeyPreset = string.Format(ParameterKeyUri, Editor.SectionKey, OptionPreset);

            /// <summary>
            /// Source parameters path.
            /// </summary>
            public static readonly string KeyS = string.Format(ParameterKeyUri, Editor.SectionKey, OptionS);

            /// <summary>
            /// Path to the parameter showing report and test target location.
            /// </summary>
            public static readonly string KeyT = string.Format(ParameterKeyUri, Editor.SectionKey, OptionT);

            /// <summary>
            /// Path to test name parameter.
            /// </summary>
            public static readonly string KeyN = string.Format(ParameterKeyUri, Editor.SectionKey, OptionN);

            /// <summary>
            /// Path to the instance parameter.
            /// </summary>
            public static readonly string KeyI = string.Format(ParameterKeyUri, Editor.SectionKey, OptionI);

            /// <summary>
            /// Default parameters path.
            /// </summary>
            public static readonly string KeyD = string.Format(ParameterKeyUri, Editor.SectionKey, OptionD);

            /// <summary>
            /// Help parameters path.
            /// </summary>
            public static readonly string KeyH = string.Format(ParameterKeyUri, Editor.SectionKey, OptionH);

            /// <summary>
            /// Path to the parameter showing state of the TDB.
            /// </summary>
            public static readonly string KeyTdb = string.Format(ParameterKeyUri, Editor.SectionKey, OptionTdb);

            /// <summary>
            /// Path to the parameter showing state of the UDB.
            /// </summary>
            public static readonly string KeyUdb = string.Format(ParameterKeyUri, Editor.SectionKey, OptionUdb);

            /// <summary>
            /// Path to the show or hide showing calculateSet in taskbar.
            /// </summary>
            public static readonly string KeyCS = string.Format(ParameterKeyUri, Editor.SectionKey, OptionCS);

            /// <summary>
            /// Path to the parameter showing state of the map file parameter.
            /// </summary>
            public static readonly string KeyM = string.Format(ParameterKeyUri, Editor.SectionKey, OptionM);

            /// <summary>
            /// Path to the input map file.
            /// </summary>
            public static readonly string KeyMI = string.Format(ParameterKeyUri, Editor.SectionKey, OptionMI);

            /// <summary>
            /// Path to the output map file.
            /// </summary>
            public static readonly string KeyMO = string.Format(ParameterKeyUri, Editor.SectionKey, OptionMO);
            
            /// <summary>
            /// The port.
            /// </summary>
            public static readonly string KeyPort = string.Format(ParameterKeyUri, Editor.SectionKey, OptionPort);

            /// <summary>
            /// The all channels.
            /// </summary>
            public static readonly string KeyAllCh = string.Format(ParameterKeyUri, Editor.SectionKey, Exporter.OptionAllChannels);

            /// <summary>
            /// The TaskId.
            /// </summary>
            public static readonly string KeyTid = string.Format(ParameterKeyUri, Editor.SectionKey, OptionTid);

            /// <summary>
            /// The '-e' option.
            /// </summary>
            public static readonly string KeyEncoding = string.Format(ParameterKeyUri, Editor.SectionKey, OptionEncoding);

            /// <summary>
            /// The '-slice' option.
            /// </summary>
            public static readonly string KeySlice = string.Format(ParameterKeyUri, Editor.SectionKey, OptionSlice);

            /// <summary>
            /// The log assembly key.
            /// </summary>
            public static readonly string LogAssemblyKey =
                string.Format(ParameterKeyUri, Log.SectionKey, AssemblyKey);

            /// <summary>
            /// The log type key.
            /// </summary>
            public static readonly string LogTypeKey =
                string.Format(ParameterKeyUri, Log.SectionKey, TypeKey);

            /// <summary>
            /// The log history size key.
            /// </summary>
            public static readonly string LogHistorySizeKey =
                string.Format(ParameterKeyUri, Log.SectionKey, Log.HistorySizeKey);

            /// <summary>
            /// The unit transformation assembly.
            /// </summary>
            public static readonly string UnitTransformationAssemblyKey =
                string.Format(ParameterKeyUri, UnitProvider.SectionKey, AssemblyKey);

            /// <summary>
            /// Unit transformation type key.
            /// </summary>
            public static readonly string UnitTransformationTypeKey =
                string.Format(ParameterKeyUri, UnitProvider.SectionKey, TypeKey);
            
            /// <summary>
            /// Unit data base name and location
            /// </summary>
            public static readonly string UnitDb = string.Format(ParameterKeyUri, Editor.SectionKey, "UnitDataBase");

            /// <summary>
            /// cache chunk size
            /// </summary>
            public static readonly string CacheChunkSize = 
                string.Format(ParameterKeyUri, Cache.SectionKey, OptionChunkSize);
            
            /// <summary>
            /// The cache debug level.
            /// </summary>
            public static readonly string CacheDebugLevel =
                string.Format(ParameterKeyUri, Cache.SectionKey, OptionDebugLevel);

            /// <summary>
            /// The cache server port.
            /// </summary>
            public static readonly string CachePortKey =
                string.Format(ParameterKeyUri, Cache.SectionKey, PortKey);
            
            /// <summary>
            /// The calculation tracker client assembly.
            /// </summary>
            public static readonly string CalculationTrackerAssemblyKey =
                string.Format(ParameterKeyUri, CalculationTracker.SectionKey, AssemblyKey);

            /// <summary>
            /// The calculation tracker client type name.
            /// </summary>
            public static readonly string CalculationTrackerTypeKey =
                string.Format(ParameterKeyUri, CalculationTracker.SectionKey, TypeKey);

            /// <summary>
            /// The calculation tracker host key.
            /// </summary>
            public static readonly string CalculationTrackerHostKey =
                string.Format(ParameterKeyUri, CalculationTracker.SectionKey, HostKey);

            /// <summary>
            /// The calculation tracker port key.
            /// </summary>
            public static readonly string CalculationTrackerPortKey =
                string.Format(ParameterKeyUri, CalculationTracker.SectionKey, PortKey);

            /// <summary>
            /// The calculation tracker timeout key.
            /// </summary>
            public static readonly string CalculationTrackerTimeoutKey =
                string.Format(ParameterKeyUri, 
                CalculationTracker.SectionKey, 
                ConnectionToServerTimeOut);

            /// <summary>
            /// The dump length to write key.
            /// </summary>
            public static readonly string DumpLengthToWriteKey =
                string.Format(ParameterKeyUri, 
                CalculationTracker.SectionKey, 
                DumpLengthToWrite);

            /// <summary>
            /// The calculation tracker client silent key.
            /// </summary>
            public static readonly string CalculationTrackerSilentKey =
                string.Format(ParameterKeyUri, CalculationTracker.SectionKey, 
                CalculationTracker.SilentKey);

            /// <summary>
            /// clean environment before tests.
            /// </summary>
            public static readonly string CleanDB = string.Format(ParameterKeyUri, Editor.SectionKey, "-cleanUpTest");

            /// <summary>
            /// The programs that the Executor starts, named as in Deployment.LabCalcAssemblyPaths.
            /// </summary>
            public const string CacheName = Deployment.AssemblyName.Cache;
            public const string AssemblyCompiler = Deployment.AssemblyName.Compiler;
            public const string ApplicationCalculator = Deployment.AssemblyName.Calculator;
            public const string ImporterITest = Deployment.AssemblyName.ImporterITest;
            public const string ExporterITest = Deployment.AssemblyName.ExporterITest;
            public const string ImporterASCII = Deployment.AssemblyName.ImporterASCII;
            public const string ExporterASCII = Deployment.AssemblyName.ExporterASCII;
            public const string CalculationTrackerServer = Deployment.AssemblyName.TrackerServer;

            /// <summary>
            /// The list last opened files URI.
            /// </summary>
            public static readonly string ListLastOpenedFilesUri =
                string.Format(ParameterKeyUri, Editor.SectionKey, "ListLastOpenedFiles");

            /// <summary>
            /// The max recently projects count URI.
            /// </summary>
            public static readonly string MaxRecentlProjectsCountUri =
                string.Format(ParameterKeyUri, Editor.SectionKey, "MaxRecentProjectsCount");

            /// <summary>
            /// The recently projects list URI.
            /// </summary>
            public static readonly string RecentlyExecutedProjectsUri =
                string.Format(ParameterKeyUri, Editor.SectionKey, "RecentlyExecutedProjects");

            /// <summary>
            /// Settings key "Settings\ListRecentlyReCreatedDlls" for the list of recently
            /// re-created CalcSet assemblies.
            /// </summary>
            public static readonly string ListRecentlyReCreatedDlls =
                string.Format(ParameterKeyUri, Editor.SectionKey, "ListRecentlyReCreatedDlls");

            /// <summary>
            /// Built from Editor.ImportDirectivesKeyName, giving "Settings\ImportNames". The value
            /// is either a directive list such as ImportDirectivesDefaultValue or the turn-off
            /// value "0".
            /// </summary>
            public static readonly string ImportNames = 
                string.Format(ParameterKeyUri, Editor.SectionKey, Editor.ImportDirectivesKeyName);


            /// <summary>
            /// The last opened mapping file.
            /// </summary>
            public static readonly string LastOpendMappingFile =
                string.Format(ParameterKeyUri, Editor.SectionKey, "LastOpenedMappingFile");

            /// <summary>
            /// The last opened DAT file.
            /// </summary>
            public static readonly string LastOpenedDatFiles =
                string.Format(ParameterKeyUri, Editor.SectionKey, "LastOpenedDatFiles");

            /// <summary>
            /// The list recently created map file.
            /// </summary>
            public static readonly string ListRecentlyCreatedMapFiles =
                string.Format(ParameterKeyUri, Editor.SectionKey, "ListRecentlyCreatedMapFiles");

            /// <summary>
            /// The list recently created tracker files URI.
            /// </summary>
            public static readonly string ListRecentlyGeneratedFilesUri =
                string.Format(ParameterKeyUri, Editor.SectionKey, "ListRecentlyGeneratedFiles");

            /// <summary>
            /// The recently generated files search URI.
            /// </summary>
            public static readonly string RecentlyGeneratedFilesSearchUri =
                string.Format(ParameterKeyUri, Editor.SectionKey, "RecentlyGeneratedFilesSearchFolder");

            /// <summary>
            /// The last opened files folder URI.
            /// </summary>
            public static readonly string LastOpenedFolderUri =
                string.Format(ParameterKeyUri, Editor.SectionKey, "LastOpenedFilesFolder");

            /// <summary>
            /// The last search requests URI.
            /// </summary>
            public static readonly string LastSearchRequests =
                string.Format(ParameterKeyUri, Editor.SectionKey, "LastSearchRequests");

            /// <summary>
            /// The max recently generated files URI.
            /// </summary>
            public static readonly string MaxRecentlyGeneratedFiles =
                string.Format(ParameterKeyUri, Editor.SectionKey, "MaxRecentlyGeneratedFiles");

            /// <summary>
            /// The max last opened files URI.
            /// </summary>
            public static readonly string MaxLastOpenedFiles =
                string.Format(ParameterKeyUri, Editor.SectionKey, "MaxLastOpenedFiles");

            /// <summary>
            /// The browse calculation vertical splitter position URI
            /// </summary>
            public static readonly string BrowseCalculationVerticalSplitterPosition = string.Format(ParameterKeyUri, Editor.SectionKey, "BrowseCalculationVerticalSplitterPosition");

            /// <summary>
            /// The browse calculation horizontal splitter position URI
            /// </summary>
            public static readonly string BrowseCalculationHorizontalSplitterPosition = string.Format(ParameterKeyUri, Editor.SectionKey, "BrowseCalculationHorizontalSplitterPosition");

            /// <summary>
            /// The ref xml file for editor
            /// </summary>
            public static readonly string WorkspaceXmlFileKey = string.Format(ParameterKeyUri, Editor.SectionKey, "WorkspaceXmlFileName");

            /// <summary>
            /// The equation library admin password
            /// </summary>
            public static readonly string EquationLibraryUIAdminPassword = string.Format(ParameterKeyUri, Editor.SectionKey, "AdminPassword");

            /// <summary>
            /// The row heights uri.
            /// </summary>
            [Obsolete("To be removed after restructuring of general launcher")]
            public static readonly string RowHeightsUri = string.Format(ParameterKeyUri, Editor.SectionKey, "RowsHeights");

            /// <summary>
            /// The Calculation missing bins value of the Resource file.
            /// </summary>
            [Obsolete]
            public static readonly string CalculationMissingBinUri = string.Format(ParameterKeyUri, ValuesHandling.Section, ValuesHandling.UndefinedBin);

            /// <summary>
            /// The Calculation undefined value to search value of the Resource file.
            /// </summary>
            [Obsolete]
            public static readonly string CalculationUndefinedValueToSearchUri = string.Format(ParameterKeyUri, ValuesHandling.Section, ValuesHandling.UndefinedValueToSearch);

            /// <summary>
            /// The Calculation undefined value to replace value of the Resource file.
            /// </summary>
            [Obsolete]
            public static readonly string CalculationUndefinedValueToReplaceUri = string.Format(ParameterKeyUri, ValuesHandling.Section, ValuesHandling.UndefinedValueToReplace);

            /// <summary>
            /// The Calculation undefined different size value of the Resource file.
            /// </summary>
            [Obsolete]
            public static readonly string CalculationUndefinedDifferentSizeUri = string.Format(ParameterKeyUri, ValuesHandling.Section, ValuesHandling.UndefinedDifferentSize);
        }

        /// <summary>
        /// The uri format.
        /// </summary>
        public static class UriFormat
        {
            /// <summary>
            /// The child title and name.
            /// </summary>
            public static readonly string ChildTitleAndName = "{0}" + "{1}";

            /// <summary>
            /// The children.
            /// </summary>
            public static class Children
            {
                /// <summary>
                /// The test.
                /// </summary>
                public static readonly string Test = "[" + "Test" + "]";

                /// <summary>
                /// The section.
                /// </summary>
                public static readonly string Section = "[" + "Section" + "]";

                /// <summary>
                /// The channel.
                /// </summary>
                public static readonly string Channel = "[" + "Channel" + "]";
            }
        }

        /// <summary>
        /// The calculator constants.
        /// </summary>
        public static class Calculator
        {
            /// <summary>
            /// Cached copy behind PresetParameters. It stays null until the property is first read.
            /// </summary>
            private static IDictionary<string, string> s_presetSet;

            /// <summary>
            /// The preset parameters.
            /// </summary>
            public static IDictionary<string, string> PresetParameters
            {
                // Returns the calculator parameters without the instance key (Uri.KeyI). The other
                // parameters, including "*Auto" for the session id, stay as they are.
                get
                {
                    // Built once. Every later caller gets the same instance, so a change made
                    // through it is seen by all later readers.
                    if (s_presetSet == null)
                    {
                        // Copies CalculateParameters as they are at first read. Changes to
                        // CalculateParameters after that point do not reach the preset set.
                        // Removing the key from the copy keeps the source dictionary untouched.
                        s_presetSet = new Dictionary<string, string>(CalculateParameters);
                        // The instance key is left out of presets, so a preset never fixes which
                        // instance a run uses.
                        if (s_presetSet.ContainsKey(Uri.KeyI))
                        {
                            // Only the copy loses the key; CalculateParameters still holds
                            // Uri.KeyI with DefaultInstance.
                            s_presetSet.Remove(Uri.KeyI);
                        }
                    }

                    // The same dictionary on every call after the first.
                    return s_presetSet;
                }
            }

            /// <summary>
            /// Optional parameters for calculation.
            /// </summary>
            public static IDictionary<string, string> CalculateParameters = new Dictionary<string, string>
                                                                              {
                                                                                  { Uri.KeyI, DefaultInstance},
                                                                                  { Uri.KeySsid, AutoValue },
                                                                                  { Uri.KeyTdb, KeyTdbDefaultValue },
                                                                                  { Uri.KeyUdb, string.Empty },
                                                                                  { Uri.KeyN, string.Empty },
                                                                                  { Uri.KeyCS, string.Empty },
                                                                                  { Uri.KeyL, ZeroValue }
                                                                              };

            /// <summary>
            /// Optional parameters for defaults.
            /// </summary>
            public static IDictionary<string, string> DefaultParameters = new Dictionary<string, string>
                                                                              {
                                                                                  { Uri.KeyI, DefaultInstance},
                                                                                  { Uri.KeyD, null }
                                                                              };

            /// <summary>
            /// Parameters for help site.
            /// </summary>
            public static IDictionary<string, string> HelpParameters = new Dictionary<string, string>
                                                                           {
                                                                                { Uri.KeyH, null }
                                                                           };
        }

        /// <summary>
        /// The compiler constants.
        /// </summary>
        public static class Compiler
        {
            /// <summary>
            /// The option recompile.
            /// </summary>
            public const string OptionRecompile = "-recompile";

            /// <summary>
            /// Cached copy behind PresetParameters. It stays null until the property is first read.
            /// </summary>
            private static IDictionary<string, string> s_presetSet;

            /// <summary>
            /// The preset parameters.
            /// </summary>
            public static IDictionary<string, string> PresetParameters
            {
                // Returns the compiler parameters without the instance key (Uri.KeyI).
                get
                {
                    // Built once. Every later caller shares the same instance.
                    if (s_presetSet == null)
                    {
                        // Copies CompileParameters as they are at first read; later edits to
                        // CompileParameters are not picked up.
                        s_presetSet = new Dictionary<string, string>(CompileParameters);
                        // Presets exclude the instance key, so a preset never selects the
                        // instance.
                        if (s_presetSet.ContainsKey(Uri.KeyI))
                        {
                            // Only the copy loses the key; CompileParameters keeps it.
                            s_presetSet.Remove(Uri.KeyI);
                        }
                    }

                    // The same dictionary on every call after the first.
                    return s_presetSet;
                }
            }

            /// <summary>
            /// The calc set xml embedded resource name.
            /// </summary>
            public static string CalcSetXmlEmbeddedResourceName = "CalcSet.xml";

            /// <summary>
            /// The replacing symbols.
            /// </summary>
            public static char[] ReplacingSymbols = new char[] { '”', '“', '"' };

            /// <summary>
            /// The parameters and values for compilation.
            /// </summary>
            public static IDictionary<string, string> CompileParameters = new Dictionary<string, string>
                                                                             {
                                                                                 { Uri.KeySsid, AutoValue },
                                                                                 { Uri.KeyL, ZeroValue },
                                                                                 { Uri.KeyI, DefaultInstance },
                                                                                 { Uri.KeyS, string.Empty },
                                                                                 { Uri.KeyT, AutoValue },
                                                                                 { Uri.KeyP, ZeroValue },
                                                                                 { Uri.KeyN, AutoValue }
                                                                             };
        }

        /// <summary>
        /// The importer constants.
        /// </summary>
        public static class Importer
        {
            /// <summary>
            /// Cached copy behind PresetParameters. It stays null until the property is first read.
            /// </summary>
            private static IDictionary<string, string> s_presetSet;

            /// <summary>
            /// The preset parameters.
            /// </summary>
            public static IDictionary<string, string> PresetParameters
            {
                // Returns the import parameters without the instance key (Uri.KeyI). Encoding
                // stays at "Windows-1252" unless it has been changed first.
                get
                {
                    // Built once. Every later caller shares the same instance.
                    if (s_presetSet == null)
                    {
                        // Copies ImportParameters as they are at first read; later edits to
                        // ImportParameters are not picked up.
                        s_presetSet = new Dictionary<string, string>(ImportParameters);
                        // Presets exclude the instance key, so a preset never selects the
                        // instance.
                        if (s_presetSet.ContainsKey(Uri.KeyI))
                        {
                            // Only the copy loses the key; ImportParameters keeps it.
                            s_presetSet.Remove(Uri.KeyI);
                        }
                    }


                    // The same dictionary on every call after the first.
                    return s_presetSet;
                }
            }

            /// <summary>
            /// Optional parameters for import.
            /// </summary>
            public static IDictionary<string, string> ImportParameters = new Dictionary<string, string>
                                                                          {
                                                                              { Uri.KeyI, DefaultInstance},
                                                                              { Uri.KeySsid, AutoValue },
                                                                              { Uri.KeyS, string.Empty },
                                                                              { Uri.KeyTdb, KeyTdbDefaultValue },
                                                                              { Uri.KeyUdb, string.Empty },
                                                                              { Uri.KeyN, string.Empty },
                                                                              { Uri.KeyL, ZeroValue },
                                                                              { Uri.KeyM, string.Empty },
                                                                              { Uri.KeyEncoding, DefaultEncodingValue },
                                                                              { Uri.KeySlice, string.Empty }
                                                                          };
        }

        /// <summary>
        /// The exporter constants.
        /// </summary>
        public static class Exporter
        {
            /// <summary>
            /// The option all channels.
            /// </summary>
            public const string OptionAllChannels = "-allchannels";

            /// <summary>
            /// Cached copy behind PresetParameters. It stays null until the property is first read.
            /// </summary>
            private static IDictionary<string, string> s_presetSet;

            /// <summary>
            /// The preset parameters.
            /// </summary>
            public static IDictionary<string, string> PresetParameters
            {
                // Returns the export parameters without the instance key (Uri.KeyI).
                get
                {
                    // Built once. Every later caller shares the same instance.
                    if (s_presetSet == null)
                    {
                        // Copies ExportParameters as they are at first read; later edits to
                        // ExportParameters are not picked up.
                        s_presetSet = new Dictionary<string, string>(ExportParameters);
                        // Presets exclude the instance key, so a preset never selects the
                        // instance.
                        if (s_presetSet.ContainsKey(Uri.KeyI))
                        {
                            // Only the copy loses the key; ExportParameters keeps it.
                            s_presetSet.Remove(Uri.KeyI);
                        }
                    }

                    // The same dictionary on every call after the first.
                    return s_presetSet;
                }
            }
            
            /// <summary>
            /// Optional parameters for export.
            /// </summary>
            public static IDictionary<string, string> ExportParameters = new Dictionary<string, string>
                                                                          {
                                                                              { Uri.KeyI, DefaultInstance},
                                                                              { Uri.KeySsid, AutoValue },
                                                                              { Uri.KeyT, AutoValue },
                                                                              { Uri.KeyTdb, KeyTdbDefaultValue },
                                                                              { Uri.KeyUdb, string.Empty },
                                                                              { Uri.KeyN, string.Empty },
                                                                              { Uri.KeyCS, string.Empty },
                                                                              { Uri.KeyL, ZeroValue },
                                                                              { Uri.KeyM, string.Empty },
                                                                              { Uri.KeyEncoding, DefaultEncodingValue },
                                                                              { Uri.KeySlice, string.Empty }
                                                                          };
        }

        /// <summary>
        /// The executor constants.
        /// </summary>
        public static class Executor
        {
            /// <summary>
            /// Cached copy behind PresetParameters. It stays null until the property is first read.
            /// </summary>
            private static IDictionary<string, string> s_presetSet;

            /// <summary>
            /// The preset parameters.
            /// </summary>
            public static IDictionary<string, string> PresetParameters
            {
                // Returns the executor parameters without the instance key (Uri.KeyI). The copy
                // keeps the other 15 entries.
                get
                {
                    // Built once. Every later caller shares the same instance.
                    if (s_presetSet == null)
                    {
                        // Copies ExecuteParameters as they are at first read; later edits to
                        // ExecuteParameters are not picked up.
                        s_presetSet = new Dictionary<string, string>(ExecuteParameters);
                        // Presets exclude the instance key, so a preset never selects the
                        // instance.
                        if (s_presetSet.ContainsKey(Uri.KeyI))
                        {
                            // Only the copy loses the key; ExecuteParameters keeps it.
                            s_presetSet.Remove(Uri.KeyI);
                        }
                    }

                    // The same dictionary on every call after the first.
                    return s_presetSet;
                }
            }

            /// <summary>
            /// Optional parameters for a single executing.
            /// </summary>
            public static IDictionary<string, string> ExecuteParameters = new Dictionary<string, string>
                                                                            {
                                                                                { Uri.KeyI, DefaultInstance},
                                                                                { Uri.KeySsid, AutoValue },
                                                                                { Uri.KeyS, string.Empty },
                                                                                { Uri.KeyT, AutoValue },
                                                                                { Uri.KeyTdb, KeyTdbDefaultValue },
                                                                                { Uri.KeyUdb, string.Empty },
                                                                                { Uri.KeyN, string.Empty },
                                                                                { Uri.KeyCS, string.Empty },
                                                                                { Uri.KeyL, ZeroValue },
                                                                                { Uri.KeyM, string.Empty },
                                                                                { Uri.KeyMI, string.Empty },
                                                                                { Uri.KeyMO, string.Empty },
                                                                                { Uri.KeyP, ZeroValue },
                                                                                { Uri.KeyTid, string.Empty },
                                                                                { Uri.KeyEncoding, DefaultEncodingValue },
                                                                                { Uri.KeySlice, string.Empty }
                                                                            };
        }

        /// <summary>
        /// The cache constants for clients.
        /// </summary>
        public static class CacheCLI
        {
            /// <summary>
            /// The register cache.
            /// </summary>
            public const string RegisterCache = "-r";

            /// <summary>
            /// The unregister cache.
            /// </summary>
            public const string UnregisterCache = "-u";

            /// <summary>
            /// clean environment before tests.
            /// </summary>
            public const string CleanDBKey = "-cleanUpTest";

            /// <summary>
            /// Cached copy behind PresetParameters. It stays null until the property is first read.
            /// </summary>
            private static IDictionary<string, string> s_presetSet;

            /// <summary>
            /// The preset parameters.
            /// </summary>
            public static IDictionary<string, string> PresetParameters
            {
                // Returns the cache connection parameters without the instance key (Uri.KeyI).
                get
                {
                    // Built once. Every later caller shares the same instance.
                    if (s_presetSet == null)
                    {
                        // Copies CacheParameters as they are at first read; later edits to
                        // CacheParameters are not picked up.
                        s_presetSet = new Dictionary<string, string>(CacheParameters);
                        // Presets exclude the instance key, so a preset never selects the
                        // instance.
                        if (s_presetSet.ContainsKey(Uri.KeyI))
                        {
                            // Only the copy loses the key; CacheParameters keeps it.
                            s_presetSet.Remove(Uri.KeyI);
                        }
                    }

                    // The same dictionary on every call after the first.
                    return s_presetSet;
                }
            }

            /// <summary>
            /// The parameters for connecting to the cache.
            /// </summary>
            public static IDictionary<string, string> CacheParameters = new Dictionary<string, string>
                                                                      {
                                                                                { Uri.KeyI, DefaultInstance},
                                                                                { Uri.KeySsid, AutoValue },
                                                                                { Uri.KeyTdb, KeyTdbDefaultValue },
                                                                                { Uri.KeyUdb, string.Empty},
                                                                                { Uri.KeyL, ZeroValue },
                                                                                { Uri.KeyP, ZeroValue },
                                                                                { Uri.KeyN, string.Empty }
                                                                            };
        }

        /// <summary>
        /// Character substitutions.
        /// </summary>
        public static class Substitutions
        {
            /// <summary>
            /// The symbols allowed
            /// </summary>
            public static readonly IDictionary<string, string> SymbolDictionary = new Dictionary<string, string>
                                                                                  {
                                                                                     { "$", "_Dollar" },
                                                                                     { "!", "_Exclamation" },
                                                                                     { "@", "_At" },
                                                                                     { ".", "_Dot" },
                                                                                     { " ", "" }
                                                                                  };
        }

        /// <summary>
        /// The equation library constants.
        /// </summary>
        public static class EL
        {
            /// <summary>
            /// The root element name.
            /// </summary>
            public static string ROOT = "ROOT";

            public static readonly Utilities.ELtagsInXML EL_CHANEL = Utilities.ELtagsInXML.ch;

            /// <summary>
            /// The else expression.
            /// </summary>
            public static string ExpressionElse = "Else";

            /// <summary>
            /// The default expression.
            /// </summary>
            public static string ExpressionDefault = "Default";

            /// <summary>
            /// The sample scalar condition expression.
            /// </summary>
            public static string ExpressionIf = "Section:Channel > 0";

            /// <summary>
            /// The sample vector condition expression.
            /// </summary>
            public static string ExpressionIfVector = "Section:Channel(i) > 0";

            /// <summary>
            /// The kind of each property by its name.
            /// </summary>
            public static readonly IDictionary<string, PropertyKind> PropertyKindAttributes = new Dictionary<string, PropertyKind>
                                                                                              {
                                                                                                  { PropertyNames.Minor, PropertyKind.Updatable | PropertyKind.Scalar },
                                                                                                  { PropertyNames.Major, PropertyKind.Updatable | PropertyKind.Scalar },
                                                                                                  { PropertyNames.Build, PropertyKind.Updatable | PropertyKind.Scalar },
                                                                                                  { PropertyNames.RevisionInt, PropertyKind.Updatable | PropertyKind.Scalar },
                                                                                                  { PropertyNames.RevisionString, PropertyKind.Updatable | PropertyKind.Scalar },
                                                                                                  { PropertyNames.Author, PropertyKind.Updatable | PropertyKind.Scalar },
                                                                                                  { PropertyNames.TimeLow, PropertyKind.Updatable | PropertyKind.Scalar },
                                                                                                  { PropertyNames.TimeHigh, PropertyKind.Updatable | PropertyKind.Scalar },
                                                                                                  { PropertyNames.HistoryRevisionString, PropertyKind.ReadOnly | PropertyKind.Arrayed },
                                                                                                  { PropertyNames.HistoryMinor, PropertyKind.ReadOnly | PropertyKind.Arrayed },
                                                                                                  { PropertyNames.HistoryMajor, PropertyKind.ReadOnly | PropertyKind.Arrayed },
                                                                                                  { PropertyNames.HistoryAuth, PropertyKind.ReadOnly | PropertyKind.Arrayed },
                                                                                                  { PropertyNames.HistoryTimeLow, PropertyKind.ReadOnly | PropertyKind.Arrayed },
                                                                                                  { PropertyNames.HistoryTimeHigh, PropertyKind.ReadOnly | PropertyKind.Arrayed },
                                                                                                  { PropertyNames.Name, PropertyKind.Updatable | PropertyKind.Scalar },
                                                                                                  { PropertyNames.Description, PropertyKind.Updatable | PropertyKind.Scalar },
                                                                                                  { PropertyNames.Uri, PropertyKind.ReadOnly | PropertyKind.Scalar },
                                                                                                  { PropertyNames.Scv, PropertyKind.Updatable | PropertyKind.Scalar },
                                                                                                  { PropertyNames.Unit, PropertyKind.Updatable | PropertyKind.Scalar },
                                                                                                  { PropertyNames.Condition, PropertyKind.Updatable | PropertyKind.Scalar },
                                                                                                  { PropertyNames.OutputName, PropertyKind.Updatable | PropertyKind.Arrayed },
                                                                                                  { PropertyNames.OutputType, PropertyKind.Updatable | PropertyKind.Arrayed },
                                                                                                  { PropertyNames.OutputUnit, PropertyKind.Updatable | PropertyKind.Arrayed },
                                                                                                  { PropertyNames.OutputPermute, PropertyKind.Updatable | PropertyKind.Arrayed },
                                                                                                  { PropertyNames.Output, PropertyKind.Updatable | PropertyKind.Arrayed },
                                                                                                  { PropertyNames.CalculationRoots, PropertyKind.Updatable | PropertyKind.Arrayed },
                                                                                                  { PropertyNames.Tags, PropertyKind.ReadOnly | PropertyKind.Arrayed },
                                                                                                  { PropertyNames.Dependencies, PropertyKind.ReadOnly | PropertyKind.Arrayed },
                                                                                                  { PropertyNames.EntityUsing, PropertyKind.ReadOnly | PropertyKind.Arrayed },
                                                                                                  { PropertyNames.DataType, PropertyKind.Updatable | PropertyKind.Scalar },
                                                                                                  { PropertyNames.Expression, PropertyKind.Updatable | PropertyKind.Scalar },
                                                                                                  { PropertyNames.Link, PropertyKind.Updatable | PropertyKind.Scalar },
                                                                                                  { PropertyNames.Permute, PropertyKind.Updatable | PropertyKind.Scalar },
                                                                                                  { PropertyNames.DirtyFlag, PropertyKind.ReadOnly | PropertyKind.Scalar },
                                                                                                  { PropertyNames.FlagCalcSet, PropertyKind.ReadOnly | PropertyKind.Scalar },
                                                                                                  { PropertyNames.ReadOnly, PropertyKind.Updatable | PropertyKind.Scalar }
                                                                                              };

            /// <summary>
            /// The symbol substitution.
            /// </summary>
            public static class Symbols
            {
                /// <summary>
                /// The OSB.
                /// </summary>
                public static readonly char OpeningSquareBracket = '{';

                /// <summary>
                /// The CSB.
                /// </summary>
                public static readonly char ClosingSquareBracket = '}';
            }

            /// <summary>
            /// The separator.
            /// </summary>
            public static class Separators
            {
                /// <summary>
                /// The section and channel.
                /// </summary>
                public static readonly char SectionAndChannel = ':';
            }

            /// <summary>
            /// Validation for entities in the EL.
            /// </summary>
            public static class EntityNameValidation
            {
                /// <summary>
                /// The Regex constant for the base entity name in the pattern.
                /// </summary>
                private const string RegExBase = @"[a-zA-Z\.\$@_][a-zA-Z0-9\.\$@_]{0,125}";

                /// <summary>
                /// The Regex expression.
                /// </summary>
                public static readonly string RegEx = @"^" + RegExBase + @"$";

                /// <summary>
                /// The existing of the short function name in the expression.
                /// If already exists it should not be duplicated by the xsf
                /// </summary>
                public const string RegExpFormaOftShortFunctionName = @"(^|[^\.])(?<funGroup>{0})[(]";

                /// <summary>
                /// The Regex expression for patterned channel.
                /// </summary>
                public static readonly string RegExPatternedChannel =
                    @"(\" + EL.Symbols.OpeningSquareBracket.ToString() +
                    RegExBase + @")(" + EL.Separators.SectionAndChannel.ToString() +
                    @"{1})(" + RegExBase + @"\" + EL.Symbols.ClosingSquareBracket.ToString() + ")";

                /// <summary>
                /// The replace for patterned channel on DLL
                /// </summary>
                public const string PatternedChannelReplace = "_";
            }

            /// <summary>
            /// The common property names.
            /// </summary>
            public class PropertyNames
            {
                /// <summary>
                /// The major.
                /// </summary>
                public const string Major = "Major";

                /// <summary>
                /// The minor.
                /// </summary>
                public const string Minor = "Minor";

                /// <summary>
                /// The build.
                /// </summary>
                public const string Build = "Build";

                /// <summary>
                /// The int revision.
                /// </summary>
                public const string RevisionInt = "RevisionInt";

                /// <summary>
                /// The string revision.
                /// </summary>
                public const string RevisionString = "RevisionString";

                /// <summary>
                /// The author.
                /// </summary>
                public const string Author = "Author";

                /// <summary>
                /// The time low.
                /// </summary>
                public const string TimeLow = "TimeLow";

                /// <summary>
                /// The time high.
                /// </summary>
                public const string TimeHigh = "TimeHigh";

                /// <summary>
                /// The history revision string.
                /// </summary>
                public const string HistoryRevisionString = "HistoryRevisionString";

                /// <summary>
                /// The history major.
                /// </summary>
                public const string HistoryMajor = "HistoryMajor";

                /// <summary>
                /// The history minor.
                /// </summary>
                public const string HistoryMinor = "HistoryMinor";

                /// <summary>
                /// The history auth.
                /// </summary>
                public const string HistoryAuth = "HistoryAuth";

                /// <summary>
                /// The history time low.
                /// </summary>
                public const string HistoryTimeLow = "HistoryTimeLow";

                /// <summary>
                /// The history time high.
                /// </summary>
                public const string HistoryTimeHigh = "HistoryTimeHigh";

                /// <summary>
                /// The name.
                /// </summary>
                public const string Name = "Name";

                /// <summary>
                /// The unique resource identifier.
                /// </summary>
                public const string Uri = "Uri";

                /// <summary>
                /// The description.
                /// </summary>
                public const string Description = "Description";

                /// <summary>
                /// The entity enrtity dependencies
                /// </summary>
                public const string Dependencies = "Dependencies";

                /// <summary>
                /// The dirty flag.
                /// </summary>
                public const string DirtyFlag = "DirtyFlag";

                /// <summary>
                /// The entity using.
                /// </summary>
                public const string EntityUsing = "EntityUsing";

                /// <summary>
                /// The calculation roots.
                /// </summary>
                public const string CalculationRoots = "CalculationRoots";

                /// <summary>
                /// The output.
                /// </summary>
                public const string Output = "Output";

                /// <summary>
                /// The output name.
                /// </summary>
                public const string OutputName = "OutputName";

                /// <summary>
                /// The output type.
                /// </summary>
                public const string OutputType = "OutputType";

                /// <summary>
                /// The output unit.
                /// </summary>
                public const string OutputUnit = "OutputUnit";

                /// <summary>
                /// The output permute.
                /// </summary>
                public const string OutputPermute = "OutputPermute";

                /// <summary>
                /// The scv.
                /// </summary>
                public const string Scv = "Scv";

                /// <summary>
                /// The unit.
                /// </summary>
                public const string Unit = "Unit";

                /// <summary>
                /// The data type.
                /// </summary>
                public const string DataType = "DataType";

                /// <summary>
                /// The tags.
                /// </summary>
                public const string Tags = "Tags";

                /// <summary>
                /// The condition.
                /// </summary>
                public const string Condition = "Condition";

                /// <summary>
                /// The expression.
                /// </summary>
                public const string Expression = "Expression";

                /// <summary>
                /// The link.
                /// </summary>
                public const string Link = "Link";

                /// <summary>
                /// The permute.
                /// </summary>
                public const string Permute = "Permute";

                /// <summary>
                /// The constants.
                /// </summary>
                public const string Constants = "Constants";

                /// <summary>
                /// The flag calc set.
                /// </summary>
                public const string FlagCalcSet = "FlagCalcSet";

                /// <summary>
                /// The read only.
                /// </summary>
                public const string ReadOnly = "ReadOnly";
            }

            /// <summary>
            /// The vector names.
            /// </summary>
            public class VectorNames
            {
                /// <summary>
                /// The epoch time.
                /// </summary>
                public static string EpochTime = "EpochTime";
            }

            /// <summary>
            /// The tag names.
            /// </summary>
            public static class TagNames
            {
                /// <summary>
                /// The root cs.
                /// </summary>
                public const string RootCS = "csd";

                /// <summary>
                /// The root el.
                /// </summary>
                public const string RootEL = "elf";

                /// <summary>
                /// The section.
                /// </summary>
                public const string Section = "sect";

                /// <summary>
                /// The channel.
                /// </summary>
                public const string Channel = "ch";

                /// <summary>
                /// The condition.
                /// </summary>
                public const string Condition = "cond";

                /// <summary>
                /// The time.
                /// </summary>
                public const string Time = "time";

                /// <summary>
                /// The output.
                /// </summary>
                public const string Output = "output";

                /// <summary>
                /// The calculation roots.
                /// </summary>
                public const string CalculationRoots = "calc";

                /// <summary>
                /// The revisions.
                /// </summary>
                public const string Revisions = "revs";

                /// <summary>
                /// The revision.
                /// </summary>
                public const string Revision = "rev";

                /// <summary>
                /// The importings.
                /// </summary>
                public const string ImportDirectives = "imp";

                /// <summary>
                /// The major.
                /// </summary>
                public const string Major = "major";

                /// <summary>
                /// The minor.
                /// </summary>
                public const string Minor = "minor";

                /// <summary>
                /// The author.
                /// </summary>
                public const string Author = "auth";

                /// <summary>
                /// The data type.
                /// </summary>
                public const string DataType = "dtype";

                /// <summary>
                /// The expression.
                /// </summary>
                public const string Expression = "Exp";

                /// <summary>
                /// The permute.
                /// </summary>
                public const string Permute = "patmeth";

                /// <summary>
                /// The scv.
                /// </summary>
                public const string Scv = "scv";

                /// <summary>
                /// The unit.
                /// </summary>
                public const string Unit = "unit";

                /// <summary>
                /// The read only.
                /// </summary>
                public const string ReadOnly = "readonly";

                /// <summary>
                /// The expression 1.
                /// </summary>
                public const string Expression1 = "Expression";

                /// <summary>
                /// The tags.
                /// </summary>
                public const string Tags = "tag";

                /// <summary>
                /// The link.
                /// </summary>
                public const string Link = "link";

                /// <summary>
                /// The build.
                /// </summary>
                public const string Build = "build";

                /// <summary>
                /// The name.
                /// </summary>
                public const string Name = "name";

                /// <summary>
                /// The description.
                /// </summary>
                public const string Description = "desc";
            }
        }

        /// <summary>
        /// The calculation tracker server.
        /// </summary>
        public static class CalculationTrackerServer
        {
            /// <summary>
            /// The application name.
            /// </summary>
            [Obsolete("To be removed after restructring the Calculation Tracker")]
            public const string ApplicationName = "Calculation Tracker Server";

            /// <summary>
            /// The log level.
            /// </summary>
            [Obsolete("To be removed after restructring the Calculation Tracker")]
            public const string LogLevel = "LogLevel";

            /// <summary>
            /// The port.
            /// </summary>
            [Obsolete("To be removed after restructring the Calculation Tracker")]
            public const string Port = "Port";

            /// <summary>
            /// The default health monitor refresh rate.
            /// </summary>
            [Obsolete("To be removed after restructring the Calculation Tracker")]
            public const int DefaultHealthMonitorRefreshRate = 5;
        }

        /// <summary>
        /// The launch file constants.
        /// </summary>
        public static class LaunchFile
        {
            /// <summary>
            /// The launch file extension.
            /// </summary>
            public const string LaunchFileExtension = ".launch";

            /// <summary>
            /// The last run section.
            /// </summary>
            public const string LastRunStatusSection = "LastRunStatus";

            /// <summary>
            /// The run time stamp format.
            /// </summary>
            public const string RunTimeStampFormat = "yyyyMMdd hh:mm:ss.ms";

            /// <summary>
            /// The exit code key name.
            /// </summary>
            public const string ExitCode = "ExitCode";
            
            /// <summary>
            /// The exit code clean up test key name.
            /// </summary>
            public const string ExitCodeCleanUpTest = "ExitCodeCleanUpTest";
            
            /// <summary>
            /// The exit code key name for clean up test.
            /// </summary>
            public const string CleanUpTest = "CleanUpTest";

            /// <summary>
            /// The log file import.
            /// </summary>
            public const string LogFileImport = "LogFileImport";

            /// <summary>
            /// The log file export.
            /// </summary>
            public const string LogFileExport = "LogFileExport";

            /// <summary>
            /// The log file calculation.
            /// </summary>
            public const string LogFileCalculation = "LogFileCalculation";

            /// <summary>
            /// The log file executor.
            /// </summary>
            public const string LogFileExecutor = "LogFileExecutor";
            
            /// <summary>
            /// The log file executor clean up.
            /// </summary>
            public const string LogFileExecutorCleanUp = "LogFileExecutorCleanUp";


            /// <summary>
            /// The tracker log.
            /// </summary>
            public const string TrackerLog = "TrackerLog";

            /// <summary>
            /// The session id.
            /// </summary>
            public const string SessionId = "SessionID";

            /// <summary>
            /// The session id for clean up.
            /// </summary>
            public const string SessionIdCleanUpTest = "SessionIDCleanUpTest";

            /// <summary>
            /// The execution stamp.
            /// </summary>
            public const string ExecutionStamp = "ExecutionStamp";

            /// <summary>
            /// The source location key name.
            /// </summary>
            public const string SourceLocation = "SourceLocation";

            /// <summary>
            /// The CalcSet location key name.
            /// </summary>
            public const string CalcSetLocation = "CalcSetLocation";

            /// <summary>
            /// The target location key name.
            /// </summary>
            public const string TargetLocation = "TargetLocation";

            /// <summary>
            /// The test name key name.
            /// </summary>
            public const string TestName = "TestName";

            /// <summary>
            /// The log level key name.
            /// </summary>
            public const string LogLevel = "LogLevel";

            /// <summary>
            /// The test database.
            /// </summary>
            public const string TestDb = "TestDataBase";

            /// <summary>
            /// The unit database.
            /// </summary>
            public const string UnitDb = "UnitDataBase";

            /// <summary>
            /// The map input file key name.
            /// </summary>
            public const string MapInputFile = "MapInputFile";

            /// <summary>
            /// The map output file key name.
            /// </summary>
            public const string MapOutputFile = "MapOutputFile";

            /// <summary>
            /// The limit of persisted channel filter key name.
            /// </summary>
            public const string Persistance = "Persistance";

            /// <summary>
            /// The Encoding.
            /// </summary>
            public const string Encoding = "Encoding";
        }

        /// <summary>
        /// The launch pad UI constants.
        /// </summary>
        public static class LaunchPad
        {
            /// <summary>
            /// The recently executed projects key.
            /// </summary>
            public const string RecentProjects = "RecentlyExecutedProjects";

            /// <summary>
            /// The max recent projects count key.
            /// </summary>
            public const string MaxRecentProjectsCount = "MaxRecentProjectsCount";

            /// <summary>
            /// The open/save file dialog filters.
            /// </summary>
            public static class DialogFilters
            {
                /// <summary>
                /// The test dat files filter.
                /// </summary>
                public const string TestDatFiles = "Test data files (*.dat)|*.dat";

                /// <summary>
                /// The unit dat files filter.
                /// </summary>
                public const string UnitDatFiles = "Unit dat files (*.dat)|*.dat";

                /// <summary>
                /// The mapping file filter.
                /// </summary>
                public const string MappingFiles = "Mapping files (*.map)|*.map";
            }

            /// <summary>
            /// The launch pad images.
            /// </summary>
            public static class Images
            {
                /// <summary>
                /// The all instances image name
                /// </summary>
                public const string AllInstances = @"AllInstances.ico";

                /// <summary>
                /// The app settings image name.
                /// </summary>
                public const string AppSettings = @"AppSettings.ico";

                /// <summary>
                /// The instance image name.
                /// </summary>
                public const string Instance = @"Instance.ico";

                /// <summary>
                /// The application icon.
                /// </summary>
                public const string AppIcon = @"LaunchPad.ico";

                /// <summary>
                /// The new project button image.
                /// </summary>
                public const string NewProject = @"NewProject.ico";

                /// <summary>
                /// The open project button image.
                /// </summary>
                public const string OpenProject = @"OpenProject.ico";

                /// <summary>
                /// The recent projects group icon.
                /// </summary>
                public const string RecentGroup = @"RecentGroup.ico";

                /// <summary>
                /// The recent project image for the recent projects list.
                /// </summary>
                public const string RecentProject = @"RecentProject.ico";

                /// <summary>
                /// The save project image for save project/file store commands.
                /// </summary>
                public const string Save = @"Save.ico";

                /// <summary>
                /// The save as project image for save project as/ file store as commands.
                /// </summary>
                public const string SaveAs = @"SaveAs.ico";

                /// <summary>
                /// The execute launch file image.
                /// </summary>
                public const string Execute = @"Execute.ico";

                /// <summary>
                /// The configuration image for group's images.
                /// </summary>
                public const string Configuration = @"Configuration.ico";

                /// <summary>
                /// The file image.
                /// </summary>
                public const string File = @"File.ico";

                /// <summary>
                /// The folder image.
                /// </summary>
                public const string Folder = @"Folder.ico";

                /// <summary>
                /// The copy image.
                /// </summary>
                public const string Copy = @"Copy.ico";

                /// <summary>
                /// The launch the tracker image.
                /// </summary>
                public const string Tracker = @"Tracker.ico";

                /// <summary>
                /// The stop executing image.
                /// </summary>
                public const string Break = @"Break.ico";

                /// <summary>
                /// The recent successfully passed tests images.
                /// </summary>
                public const string RecentOk = @"RecentOk.ico";

                /// <summary>
                /// The recent executed test that has been failed.
                /// </summary>
                public const string RecentFailed = @"RecentFailed.ico";

                /// <summary>
                /// The recently running executed test.
                /// </summary>
                public const string RecentRunning = @"RecentRunning.ico";
            }
        }

        /// <summary>
        /// The log constants.
        /// </summary>
        public static class Log
        {
            /// <summary>
            /// The log history size.
            /// </summary>
            public const int LogHistorySize = 25;

            /// <summary>
            /// The application trace file.
            /// </summary>
            public const string ApplicationTraceFile = "ApplicationLog_{0}.{1}";

            /// <summary>
            /// The date time string format.
            /// </summary>
            public const string DateTimeStringFormat = "yyyy/MM/dd HH:mm:ss.fff";

            /// <summary>
            /// The section key.
            /// </summary>
            public const string SectionKey = "Logger";

            /// <summary>
            /// The history size key.
            /// </summary>
            public const string HistorySizeKey = "HistorySize";

            /// <summary>
            /// The history size.
            /// </summary>
            public const string HistorySize = "10";

            /// <summary>
            /// The assembly name.
            /// </summary>
            public const string AssemblyName = "BRARANIX.LabCalc.Environment.Logging.dll";

            /// <summary>
            /// The type name.
            /// </summary>
            public const string TypeName = "BRARANIX.LabCalc.Environment.Logging.LoggingTxt";
        }

        /// <summary>
        /// The unit provider.
        /// </summary>
        public static class UnitProvider
        {
            /// <summary>
            /// The section key.
            /// </summary>
            public const string SectionKey = "UnitProvider";

            /// <summary>
            /// The assembly name.
            /// </summary>
            public const string AssemblyName = "BRARANIX.LabCalc.TestData.Transformation.UnitProviderITest.dll";

            /// <summary>
            /// The type name.
            /// </summary>
            public const string TypeName = "BRARANIX.LabCalc.TestData.Transformation.UnitProviderITest.UnitProvider";
        }

        /// <summary>
        /// The values handling.
        /// </summary>
        public static class ValuesHandling
        {
            /// <summary>
            /// The section.
            /// </summary>
            public const string Section = "Calculation";

            /// <summary>
            /// The undefined bin.
            /// </summary>
            public const string UndefinedBin = "UndefinedBin";

            /// <summary>
            /// The undefined value to search.
            /// </summary>
            public const string UndefinedValueToSearch = "UndefinedValueToSearch";

            /// <summary>
            /// The default undefined value To search.
            /// </summary>
            public const string DefaultUndefinedValueToSearch = "NaN, Infinity, -Infinity";

            /// <summary>
            /// The undefined value to replace.
            /// </summary>
            public const string UndefinedValueToReplace = "UndefinedValueToReplace";

            /// <summary>
            /// The undefined different size.
            /// </summary>
            public const string UndefinedDifferentSize = "UndefinedDifferentSize";
        }

        /// <summary>
        ///     Names of the ini sections that several components read.
        /// </summary>
        public static class Sections
        {
            public const string Settings = Editor.SectionKey;
        }

        /// <summary>
        ///     Folder names, file extensions and values of the deployment that the Executor builds paths with.
        /// </summary>
        public static class FrameworkProperties
        {
            public const string AutoValueKeyXml = AutoValue;
            public const string BinaryFolderDefaultName = Deployment.BinaryFolderName;
            public const string SharedFolderDefaultName = Deployment.SharedFolderName;
            public const string CalculationSetsFolderName = Deployment.CalculationSetsFolderName;
            public const string DllFileDefaultExtension = Deployment.AssemblyLibraryExtension;
            public const string ExeFileDefaultExtension = ".exe";
            public const string ADefaultImporterExtension = Deployment.GeneratedTestDataFileExtension;
            public const string DefaultImportDestinationTool = Deployment.ImporterTypeiTest;
            public const string FileNameTerminationProxy = Deployment.AssemblyName.TerminationProxy;
        }

        /// <summary>
        ///     The command line switches named in the Executor's messages.
        /// </summary>
        public static class CommandLineSwitches
        {
            public const string CSFile = OptionCS;
            public const string SourceLocation = OptionS;
            public const string OutputLocation = OptionT;
            public const string TestName = OptionN;
            public const string CalculationSetName = OptionN;
            public const string EncodingMode = OptionEncoding;
        }

        /// <summary>
        ///     Name parts of result folders and file search patterns.
        /// </summary>
        public static class NameSpaces
        {
            public const string ResultsOutputFolder = "Results";
            public static readonly string Wildcard = StarSeparator.ToString();
        }
    }
}
