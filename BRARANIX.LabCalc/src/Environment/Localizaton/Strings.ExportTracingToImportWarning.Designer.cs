namespace BRARANIX.LabCalc.Environment.Localizaton {
    using System;
    
    
    public partial class Strings {

        /// <summary>
        ///   Looks up a localized string similar to Tracing Units written to file.
        /// </summary>
        public static string ExportTracingUnitsWritten {
            get {
                return ResourceManager.GetString("ExportTracingUnitsWritten", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tracing Values written to file.
        /// </summary>
        public static string ExportTracingValuesWritten {
            get {
                return ResourceManager.GetString("ExportTracingValuesWritten", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Channel {0} written to the output {1}.
        /// </summary>
        public static string ExportTrackerChannelExported {
            get {
                return ResourceManager.GetString("ExportTrackerChannelExported", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Channel {0} written to the destination {1}.
        /// </summary>
        public static string ExportTrackerChannelExportedToDatFile {
            get {
                return ResourceManager.GetString("ExportTrackerChannelExportedToDatFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Channel {0} written to file {1}.
        /// </summary>
        public static string ExportTrackerChannelExportedToFile {
            get {
                return ResourceManager.GetString("ExportTrackerChannelExportedToFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export finished {0}.
        /// </summary>
        public static string ExportTrackerExportFinished {
            get {
                return ResourceManager.GetString("ExportTrackerExportFinished", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export started {0}.
        /// </summary>
        public static string ExportTrackerExportStarted {
            get {
                return ResourceManager.GetString("ExportTrackerExportStarted", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Property {0} written to the destination {1}.
        /// </summary>
        public static string ExportTrackerPropertyExportedToDatFile {
            get {
                return ResourceManager.GetString("ExportTrackerPropertyExportedToDatFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Section {0} written to the destination {1}.
        /// </summary>
        public static string ExportTrackerSectionExported {
            get {
                return ResourceManager.GetString("ExportTrackerSectionExported", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Target Dat file: {0}.
        /// </summary>
        public static string ExportTrackerTargetDatFile {
            get {
                return ResourceManager.GetString("ExportTrackerTargetDatFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Attribute {0} has invalid type. Default {1} was used.
        /// </summary>
        public static string ExportWarningAttrType {
            get {
                return ResourceManager.GetString("ExportWarningAttrType", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Attribute {0} has missing value. Default {1} was used.
        /// </summary>
        public static string ExportWarningAttrValue {
            get {
                return ResourceManager.GetString("ExportWarningAttrValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export of Channel {0} skipped because it has no values.
        /// </summary>
        public static string ExportWarningChannelHasNoValues {
            get {
                return ResourceManager.GetString("ExportWarningChannelHasNoValues", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Channel {0} referenced in {1} was not found.
        /// </summary>
        public static string ExportWarningChannelInSectionNotFound {
            get {
                return ResourceManager.GetString("ExportWarningChannelInSectionNotFound", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ChannelsXMLOPS_Loader: channel {0} is empty.
        /// </summary>
        public static string ExportWarningEmptyChannel {
            get {
                return ResourceManager.GetString("ExportWarningEmptyChannel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ChannelsXMLOPS_Loader: section {0} has no channels.
        /// </summary>
        public static string ExportWarningEmptyChannelsSection {
            get {
                return ResourceManager.GetString("ExportWarningEmptyChannelsSection", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export of channel {0} skipped because it has not been assigned to section.
        /// </summary>
        public static string ExportWarningNoChannelsForSection {
            get {
                return ResourceManager.GetString("ExportWarningNoChannelsForSection", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Section was not found for channel {0}. Channel belongs to multiple sections.
        /// </summary>
        public static string ExportWarningSectionForChannelNotFound {
            get {
                return ResourceManager.GetString("ExportWarningSectionForChannelNotFound", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ExpressionParser Permute: parameters (channel and values) must not be null.
        /// </summary>
        public static string ExpressionParser_Permute_ArgumentIsNull {
            get {
                return ResourceManager.GetString("ExpressionParser_Permute_ArgumentIsNull", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ExpressionParser Permute: [1..n] kind of pathern must have the same lists of values.
        /// </summary>
        public static string ExpressionParser_Permute_DifferentPatternVariablesValuesCount {
            get {
                return ResourceManager.GetString("ExpressionParser_Permute_DifferentPatternVariablesValuesCount", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ExpressionParser: Permute values of patterned channel {0} must not be empty.
        /// </summary>
        public static string ExpressionParser_Permute_EmptyPatternValuesSetsFor {
            get {
                return ResourceManager.GetString("ExpressionParser_Permute_EmptyPatternValuesSetsFor", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ExpressionParser: Strange patterned channel name {0}.
        /// </summary>
        public static string ExpressionParser_Permute_InvalidPatternedChannelName {
            get {
                return ResourceManager.GetString("ExpressionParser_Permute_InvalidPatternedChannelName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ExpressionParser: permute {0}. Number of pattern variables must be equal to the number of layers.
        /// </summary>
        public static string ExpressionParser_Permute_InvalidPatternVariables {
            get {
                return ResourceManager.GetString("ExpressionParser_Permute_InvalidPatternVariables", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ExpressionParser: Permute values of channel {0} must be patterned.
        /// </summary>
        public static string ExpressionParser_Permute_NonPatternedInputChannelName {
            get {
                return ResourceManager.GetString("ExpressionParser_Permute_NonPatternedInputChannelName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ExpressionParser: Permute do not have values for variables {0}.
        /// </summary>
        public static string ExpressionParser_Permute_NoSuitableValuesFor {
            get {
                return ResourceManager.GetString("ExpressionParser_Permute_NoSuitableValuesFor", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ExpressionParser: Declared permutation type {0} is not allowed;.
        /// </summary>
        public static string ExpressionParser_Permute_NotAllowedPermutationType {
            get {
                return ResourceManager.GetString("ExpressionParser_Permute_NotAllowedPermutationType", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export LabCalc database to external Dat file.
        /// </summary>
        public static string ExtDatEncod {
            get {
                return ResourceManager.GetString("ExtDatEncod", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to please press on it from {0} to open it in Explorer.
        /// </summary>
        public static string ExternalDataName {
            get {
                return ResourceManager.GetString("ExternalDataName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to External Data Sources.
        /// </summary>
        public static string ExternalDataSources {
            get {
                return ResourceManager.GetString("ExternalDataSources", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export LabCalc database to external Udb file.
        /// </summary>
        public static string ExtUdbFile {
            get {
                return ResourceManager.GetString("ExtUdbFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Failed.
        /// </summary>
        public static string Failed {
            get {
                return ResourceManager.GetString("Failed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Failed to initialize the cache context associated with a single instance because: {0}.
        /// </summary>
        public static string failed_to_initialize_the_cache_context_associated_with_a_single_instance_because {
            get {
                return ResourceManager.GetString("failed_to_initialize_the_cache_context_associated_with_a_single_instance_because", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Failed to generate regular expresion for equation with STML function.
        /// </summary>
        public static string FailedRexExGeneration {
            get {
                return ResourceManager.GetString("FailedRexExGeneration", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Failed to create storage catalog \Storages\.
        /// </summary>
        public static string FailedToCreateStorage {
            get {
                return ResourceManager.GetString("FailedToCreateStorage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Faild to delete the following item:.
        /// </summary>
        public static string FailedToDeleteOneItem {
            get {
                return ResourceManager.GetString("FailedToDeleteOneItem", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Faild to delete the following items:.
        /// </summary>
        public static string FailedToDeleteSeveralItems {
            get {
                return ResourceManager.GetString("FailedToDeleteSeveralItems", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Strings should be written only in lower cases, numbers and &apos;_&apos; characters for delimiters.
        /// </summary>
        public static string FailedToInitializeInternalDependencyFieldsReason {
            get {
                return ResourceManager.GetString("FailedToInitializeInternalDependencyFieldsReason", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Fatal Error.
        /// </summary>
        public static string FatalError {
            get {
                return ResourceManager.GetString("FatalError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The father node (context evaluation stack) already contains condition with name.
        /// </summary>
        public static string FatherAlreadyContainsCondition {
            get {
                return ResourceManager.GetString("FatherAlreadyContainsCondition", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File.
        /// </summary>
        public static string File {
            get {
                return ResourceManager.GetString("File", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File: {0} is not a dll.
        /// </summary>
        public static string File_0_IsNotDll {
            get {
                return ResourceManager.GetString("File_0_IsNotDll", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File: {0} does not exists.
        /// </summary>
        public static string File_does_not_exists_0 {
            get {
                return ResourceManager.GetString("File_does_not_exists_0", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File: {0} contains no vector values.
        /// </summary>
        public static string File0ContainsNoVectorValues {
            get {
                return ResourceManager.GetString("File0ContainsNoVectorValues", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File: {0} is not a valid Dat file.
        /// </summary>
        public static string File0IsNotValidDatFile {
            get {
                return ResourceManager.GetString("File0IsNotValidDatFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File: {0} is not a valid Map file.
        /// </summary>
        public static string File0IsNotValidMapFile {
            get {
                return ResourceManager.GetString("File0IsNotValidMapFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File: {0} is out of LabCalc data deployment path.
        /// </summary>
        public static string File0OutOfLabCalcDataDeployment {
            get {
                return ResourceManager.GetString("File0OutOfLabCalcDataDeployment", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File: {0} already exists. Do you want to overwrite it?.
        /// </summary>
        public static string FileAlreadyExist_Overwrite {
            get {
                return ResourceManager.GetString("FileAlreadyExist_Overwrite", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File: {0} does not exist.
        /// </summary>
        public static string FileDoesNotExist {
            get {
                return ResourceManager.GetString("FileDoesNotExist", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} file is not an Engineering Layer (EL).
        /// </summary>
        public static string FileIsNotEL {
            get {
                return ResourceManager.GetString("FileIsNotEL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} file is not an Engineering Layer (EL) or Channels Section (CS).
        /// </summary>
        public static string FileIsNotELorCS {
            get {
                return ResourceManager.GetString("FileIsNotELorCS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File the channel references is removed or locked by another application.
        /// </summary>
        public static string FileIsRemovedOrLocked {
            get {
                return ResourceManager.GetString("FileIsRemovedOrLocked", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File name.
        /// </summary>
        public static string FileName {
            get {
                return ResourceManager.GetString("FileName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Filename value is empty.
        /// </summary>
        public static string FileNameCouldNotBeEmpty {
            get {
                return ResourceManager.GetString("FileNameCouldNotBeEmpty", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to not present in the collection.
        /// </summary>
        public static string FileNotPresentInCollection {
            get {
                return ResourceManager.GetString("FileNotPresentInCollection", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File or folder is not exists. Please check values in the Import section of {0}.
        /// </summary>
        public static string FileOrFolderNotFoundForImport_ {
            get {
                return ResourceManager.GetString("FileOrFolderNotFoundForImport_", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File path value is empty.
        /// </summary>
        public static string FilePathCannotBeEmpty {
            get {
                return ResourceManager.GetString("FilePathCannotBeEmpty", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Path have invalid symbols: {0}.
        /// </summary>
        public static string FilePathHaveInvalidChar0 {
            get {
                return ResourceManager.GetString("FilePathHaveInvalidChar0", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to following file wasn&apos;t found:.
        /// </summary>
        public static string FileWasNotFound_ {
            get {
                return ResourceManager.GetString("FileWasNotFound_", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Filter.
        /// </summary>
        public static string Filter {
            get {
                return ResourceManager.GetString("Filter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Filtered: {0}.
        /// </summary>
        public static string Filtered0 {
            get {
                return ResourceManager.GetString("Filtered0", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Find.
        /// </summary>
        public static string Find {
            get {
                return ResourceManager.GetString("Find", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Find all.
        /// </summary>
        public static string FindAll {
            get {
                return ResourceManager.GetString("FindAll", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to An option to search channels by regular expression. You may use special character &apos;*&apos; to find conditions with optional parameters..
        /// </summary>
        public static string FindChannelsLookupTooltip {
            get {
                return ResourceManager.GetString("FindChannelsLookupTooltip", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Find next.
        /// </summary>
        public static string FindNext {
            get {
                return ResourceManager.GetString("FindNext", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Find what.
        /// </summary>
        public static string FindWhat {
            get {
                return ResourceManager.GetString("FindWhat", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Channel does not present in the pattern list.
        /// </summary>
        public static string FineGrainAPI_Channel_does_not_present_in_the_pattern_list {
            get {
                return ResourceManager.GetString("FineGrainAPI_Channel_does_not_present_in_the_pattern_list", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to First.
        /// </summary>
        public static string First {
            get {
                return ResourceManager.GetString("First", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Flatten all.
        /// </summary>
        public static string FlattenAll {
            get {
                return ResourceManager.GetString("FlattenAll", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Flatten all failed. See logs.txt for details.
        /// </summary>
        public static string FlattenAllFailed {
            get {
                return ResourceManager.GetString("FlattenAllFailed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Folder.
        /// </summary>
        public static string Folder {
            get {
                return ResourceManager.GetString("Folder", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Folder exist.
        /// </summary>
        public static string FolderExist {
            get {
                return ResourceManager.GetString("FolderExist", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Folder {0} does not contain xml-files.
        /// </summary>
        public static string FolderNotContainXmlFiles {
            get {
                return ResourceManager.GetString("FolderNotContainXmlFiles", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Format value is empty.
        /// </summary>
        public static string FormatIsNull {
            get {
                return ResourceManager.GetString("FormatIsNull", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Format value has wrong type.
        /// </summary>
        public static string FormatWrongType {
            get {
                return ResourceManager.GetString("FormatWrongType", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Found Files: {0}, Extensions: {1}, Path: {2}.
        /// </summary>
        public static string FoundFiles0Extension1ByPath2 {
            get {
                return ResourceManager.GetString("FoundFiles0Extension1ByPath2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to From Dll.
        /// </summary>
        public static string FromDll {
            get {
                return ResourceManager.GetString("FromDll", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to From Map.
        /// </summary>
        public static string FromMapMenuCaption {
            get {
                return ResourceManager.GetString("FromMapMenuCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Full path.
        /// </summary>
        public static string FullPath {
            get {
                return ResourceManager.GetString("FullPath", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Generating Calc Set pattern.
        /// </summary>
        public static string GeneratingCalcSet {
            get {
                return ResourceManager.GetString("GeneratingCalcSet", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Go back.
        /// </summary>
        public static string GoBack {
            get {
                return ResourceManager.GetString("GoBack", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Go next.
        /// </summary>
        public static string GoNext {
            get {
                return ResourceManager.GetString("GoNext", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Go up.
        /// </summary>
        public static string GoUp {
            get {
                return ResourceManager.GetString("GoUp", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Graph viewer.
        /// </summary>
        public static string GraphViewer {
            get {
                return ResourceManager.GetString("GraphViewer", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Debug Trace.
        /// </summary>
        public static string GraphViewTooltip_DebugTrace {
            get {
                return ResourceManager.GetString("GraphViewTooltip_DebugTrace", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Equation.
        /// </summary>
        public static string GraphViewTooltip_Equation {
            get {
                return ResourceManager.GetString("GraphViewTooltip_Equation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        public static string GraphViewTooltip_Error {
            get {
                return ResourceManager.GetString("GraphViewTooltip_Error", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Info.
        /// </summary>
        public static string GraphViewTooltip_Info {
            get {
                return ResourceManager.GetString("GraphViewTooltip_Info", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Warning.
        /// </summary>
        public static string GraphViewTooltip_Warning {
            get {
                return ResourceManager.GetString("GraphViewTooltip_Warning", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Header.
        /// </summary>
        public static string Header {
            get {
                return ResourceManager.GetString("Header", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Help.
        /// </summary>
        public static string Help {
            get {
                return ResourceManager.GetString("Help", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to History.
        /// </summary>
        public static string HistoryLabel {
            get {
                return ResourceManager.GetString("HistoryLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Author.
        /// </summary>
        public static string HistoryLayerModelAuthorCaption {
            get {
                return ResourceManager.GetString("HistoryLayerModelAuthorCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Revision.
        /// </summary>
        public static string HistoryLayerModelRevisionCaption {
            get {
                return ResourceManager.GetString("HistoryLayerModelRevisionCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Time.
        /// </summary>
        public static string HistoryLayerModelTimeCaption {
            get {
                return ResourceManager.GetString("HistoryLayerModelTimeCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Version.
        /// </summary>
        public static string HistoryLayerModelVersionCaption {
            get {
                return ResourceManager.GetString("HistoryLayerModelVersionCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to History [{0}].
        /// </summary>
        public static string HistoryWithCounter {
            get {
                return ResourceManager.GetString("HistoryWithCounter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Copyright.
        /// </summary>
        public static string Home_Copyright {
            get {
                return ResourceManager.GetString("Home_Copyright", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to If lock drops to zero attempt to terminate the server;.
        /// </summary>
        public static string If_lock_drops_To_zero_attempt_to_terminate_the_server {
            get {
                return ResourceManager.GetString("If_lock_drops_To_zero_attempt_to_terminate_the_server", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to IF Condition.
        /// </summary>
        public static string IfCondition {
            get {
                return ResourceManager.GetString("IfCondition", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to If you want to write the logs to file, add SERVER_LOG_PATH key to the LabCalc.exe.config file..
        /// </summary>
        public static string IfNoLogFileSetLogLevelInConfig0 {
            get {
                return ResourceManager.GetString("IfNoLogFileSetLogLevelInConfig0", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to IF Scalar.
        /// </summary>
        public static string IfScalar {
            get {
                return ResourceManager.GetString("IfScalar", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import.
        /// </summary>
        public static string Import {
            get {
                return ResourceManager.GetString("Import", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import channel {0} description.
        /// </summary>
        public static string ImportChannelDescr {
            get {
                return ResourceManager.GetString("ImportChannelDescr", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import data files.
        /// </summary>
        public static string ImportDataFiles {
            get {
                return ResourceManager.GetString("ImportDataFiles", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to defantVal1.
        /// </summary>
        public static string ImporterDefaultValues {
            get {
                return ResourceManager.GetString("ImporterDefaultValues", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File: {0}, is empty..
        /// </summary>
        public static string ImporterEmptyFile_ {
            get {
                return ResourceManager.GetString("ImporterEmptyFile_", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Channel Properties.
        /// </summary>
        public static string ImporterExporterTree_Category_ChannelProperties {
            get {
                return ResourceManager.GetString("ImporterExporterTree_Category_ChannelProperties", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Section Properties.
        /// </summary>
        public static string ImporterExporterTree_Category_SectionProperties {
            get {
                return ResourceManager.GetString("ImporterExporterTree_Category_SectionProperties", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Test Properties.
        /// </summary>
        public static string ImporterExporterTree_Category_TestProperties {
            get {
                return ResourceManager.GetString("ImporterExporterTree_Category_TestProperties", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Channel Data Type.
        /// </summary>
        public static string ImporterExporterTree_ChannelDataType {
            get {
                return ResourceManager.GetString("ImporterExporterTree_ChannelDataType", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Exe:.
        /// </summary>
        public static string ImporterExporterTree_CommandLine {
            get {
                return ResourceManager.GetString("ImporterExporterTree_CommandLine", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        public static string ImporterExporterTree_Description {
            get {
                return ResourceManager.GetString("ImporterExporterTree_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Duration.
        /// </summary>
        public static string ImporterExporterTree_Duration {
            get {
                return ResourceManager.GetString("ImporterExporterTree_Duration", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File.
        /// </summary>
        public static string ImporterExporterTree_File {
            get {
                return ResourceManager.GetString("ImporterExporterTree_File", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Instance #{0}.
        /// </summary>
        public static string ImporterExporterTree_Instance {
            get {
                return ResourceManager.GetString("ImporterExporterTree_Instance", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mapped Source Unit.
        /// </summary>
        public static string ImporterExporterTree_MappedSourceUnit {
            get {
                return ResourceManager.GetString("ImporterExporterTree_MappedSourceUnit", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mapped Target Unit.
        /// </summary>
        public static string ImporterExporterTree_MappedTargetUnit {
            get {
                return ResourceManager.GetString("ImporterExporterTree_MappedTargetUnit", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string ImporterExporterTree_Name {
            get {
                return ResourceManager.GetString("ImporterExporterTree_Name", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Source Name.
        /// </summary>
        public static string ImporterExporterTree_SourceName {
            get {
                return ResourceManager.GetString("ImporterExporterTree_SourceName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Source Unit.
        /// </summary>
        public static string ImporterExporterTree_SourceUnit {
            get {
                return ResourceManager.GetString("ImporterExporterTree_SourceUnit", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Status.
        /// </summary>
        public static string ImporterExporterTree_Status {
            get {
                return ResourceManager.GetString("ImporterExporterTree_Status", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Target Name.
        /// </summary>
        public static string ImporterExporterTree_TargetName {
            get {
                return ResourceManager.GetString("ImporterExporterTree_TargetName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Target Unit.
        /// </summary>
        public static string ImporterExporterTree_TargetUnit {
            get {
                return ResourceManager.GetString("ImporterExporterTree_TargetUnit", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Test DB.
        /// </summary>
        public static string ImporterExporterTree_TestDBLocation {
            get {
                return ResourceManager.GetString("ImporterExporterTree_TestDBLocation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Trace.
        /// </summary>
        public static string ImporterExporterTree_Trace {
            get {
                return ResourceManager.GetString("ImporterExporterTree_Trace", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unit DB.
        /// </summary>
        public static string ImporterExporterTree_UnitDBLocation {
            get {
                return ResourceManager.GetString("ImporterExporterTree_UnitDBLocation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Multiplier.
        /// </summary>
        public static string ImporterExporterTree_UnitMultiplier {
            get {
                return ResourceManager.GetString("ImporterExporterTree_UnitMultiplier", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Offset.
        /// </summary>
        public static string ImporterExporterTree_UnitOffset {
            get {
                return ResourceManager.GetString("ImporterExporterTree_UnitOffset", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Values.
        /// </summary>
        public static string ImporterExporterTree_Values {
            get {
                return ResourceManager.GetString("ImporterExporterTree_Values", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to &lt;Another application path&gt;&quot; --&lt;Another application key {val1 val2 ...}&gt;.
        /// </summary>
        public static string ImporterHelp {
            get {
                return ResourceManager.GetString("ImporterHelp", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unable to find FileName in settings [{0}].
        /// </summary>
        public static string ImporterLog0NotExist {
            get {
                return ResourceManager.GetString("ImporterLog0NotExist", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error while adding channel {0}: {1}..
        /// </summary>
        public static string ImportErrorAddChannel {
            get {
                return ResourceManager.GetString("ImportErrorAddChannel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error while creating section {0}: {1}..
        /// </summary>
        public static string ImportErrorCreateSection {
            get {
                return ResourceManager.GetString("ImportErrorCreateSection", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Number of values in channels differs: {0}..
        /// </summary>
        public static string ImportErrorDiffNumValues {
            get {
                return ResourceManager.GetString("ImportErrorDiffNumValues", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Function {0} in illegal state (status mode={1}, input channel={2}, output channel={3}).
        /// </summary>
        public static string ImportErrorIllegalState {
            get {
                return ResourceManager.GetString("ImportErrorIllegalState", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Invalid filter channel name: {0}..
        /// </summary>
        public static string ImportErrorInvalidFilterChName {
            get {
                return ResourceManager.GetString("ImportErrorInvalidFilterChName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Invalid filter values: {0}..
        /// </summary>
        public static string ImportErrorInvalidFilterVals {
            get {
                return ResourceManager.GetString("ImportErrorInvalidFilterVals", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Invalid number of filters: {0}..
        /// </summary>
        public static string ImportErrorInvalidNumFilters {
            get {
                return ResourceManager.GetString("ImportErrorInvalidNumFilters", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No channels in file {0}..
        /// </summary>
        public static string ImportErrorNoChannels {
            get {
                return ResourceManager.GetString("ImportErrorNoChannels", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No channels for specified filters..
        /// </summary>
        public static string ImportErrorNoChannelsForFilters {
            get {
                return ResourceManager.GetString("ImportErrorNoChannelsForFilters", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No data rows in file {0}..
        /// </summary>
        public static string ImportErrorNoDataRows {
            get {
                return ResourceManager.GetString("ImportErrorNoDataRows", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No value Dat file..
        /// </summary>
        public static string ImportErrorNoDatFile {
            get {
                return ResourceManager.GetString("ImportErrorNoDatFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No Dat files found..
        /// </summary>
        public static string ImportErrorNoDatFiles {
            get {
                return ResourceManager.GetString("ImportErrorNoDatFiles", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No logger..
        /// </summary>
        public static string ImportErrorNoLogger {
            get {
                return ResourceManager.GetString("ImportErrorNoLogger", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No source..
        /// </summary>
        public static string ImportErrorNoSource {
            get {
                return ResourceManager.GetString("ImportErrorNoSource", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No tracker..
        /// </summary>
        public static string ImportErrorNoTracker {
            get {
                return ResourceManager.GetString("ImportErrorNoTracker", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File {0} does not contain Epoch Time Column.
        /// </summary>
        public static string ImportErrorParseNoEpochTimeColumn {
            get {
                return ResourceManager.GetString("ImportErrorParseNoEpochTimeColumn", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unknown type: {0}..
        /// </summary>
        public static string ImportErrorParseUnknownType {
            get {
                return ResourceManager.GetString("ImportErrorParseUnknownType", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Property name not resolved for channel: {0}..
        /// </summary>
        public static string ImportErrorPropNameNotResolved {
            get {
                return ResourceManager.GetString("ImportErrorPropNameNotResolved", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error while read values for channel {0}: {1}..
        /// </summary>
        public static string ImportErrorReadValues {
            get {
                return ResourceManager.GetString("ImportErrorReadValues", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Test attach exception: {0}..
        /// </summary>
        public static string ImportErrorTestAttach {
            get {
                return ResourceManager.GetString("ImportErrorTestAttach", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Timestamp is invalid: {0}..
        /// </summary>
        public static string ImportErrorTimestampInvalid {
            get {
                return ResourceManager.GetString("ImportErrorTimestampInvalid", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Timestamp has no single value..
        /// </summary>
        public static string ImportErrorTimestampNoValue {
            get {
                return ResourceManager.GetString("ImportErrorTimestampNoValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Timestamp is not defined in the data file{0}..
        /// </summary>
        public static string ImportErrorTimestampNoVector {
            get {
                return ResourceManager.GetString("ImportErrorTimestampNoVector", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Timestamp is not found in the channel properties {0}..
        /// </summary>
        public static string ImportErrorVectorNotFound {
            get {
                return ResourceManager.GetString("ImportErrorVectorNotFound", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Path should be an URI format. Please check the path in {0}.
        /// </summary>
        public static string ImporterUriPathExpected_ {
            get {
                return ResourceManager.GetString("ImporterUriPathExpected_", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import failed. {0}.
        /// </summary>
        public static string ImportFailed_ {
            get {
                return ResourceManager.GetString("ImportFailed_", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import finished....
        /// </summary>
        public static string ImportFinished_ {
            get {
                return ResourceManager.GetString("ImportFinished_", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Folder or file.
        /// </summary>
        public static string ImportFolderOrFile {
            get {
                return ResourceManager.GetString("ImportFolderOrFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Path to the folder with .dat files for Importer or path to the .dat file..
        /// </summary>
        public static string ImportFolderOrFileDescriptionText {
            get {
                return ResourceManager.GetString("ImportFolderOrFileDescriptionText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import from {0} file to the Labcalc ended..
        /// </summary>
        public static string ImportFromFileEnded {
            get {
                return ResourceManager.GetString("ImportFromFileEnded", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import from {0} file to the Labcalc started..
        /// </summary>
        public static string ImportFromFileStarted {
            get {
                return ResourceManager.GetString("ImportFromFileStarted", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ImporterKernel doens&apos;t support key {0}.
        /// </summary>
        public static string ImportKeyNotSuported_ {
            get {
                return ResourceManager.GetString("ImportKeyNotSuported_", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name, which helps to replace simulation data dunctions to hardware functions..
        /// </summary>
        public static string ImportMappingFile {
            get {
                return ResourceManager.GetString("ImportMappingFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Path to the map file with channels, which shoud be replaced.
        /// </summary>
        public static string ImportMappingFileDescriptionText {
            get {
                return ResourceManager.GetString("ImportMappingFileDescriptionText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to no path defined..
        /// </summary>
        public static string ImportNoPathDefined_ {
            get {
                return ResourceManager.GetString("ImportNoPathDefined_", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import settings.
        /// </summary>
        public static string ImportParameters {
            get {
                return ResourceManager.GetString("ImportParameters", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import Property {0}.
        /// </summary>
        public static string ImportPropDescr {
            get {
                return ResourceManager.GetString("ImportPropDescr", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import phase {0} is available only for one dat-file import. Because there were {1} dat-files used.
        /// </summary>
        public static string ImportSliceAvailableOnlyForOneDatActual0 {
            get {
                return ResourceManager.GetString("ImportSliceAvailableOnlyForOneDatActual0", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import started....
        /// </summary>
        public static string ImportStarted_ {
            get {
                return ResourceManager.GetString("ImportStarted_", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Test is empty(has no sections)..
        /// </summary>
        public static string ImportTestEmpty {
            get {
                return ResourceManager.GetString("ImportTestEmpty", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import Time.
        /// </summary>
        public static string ImportTime {
            get {
                return ResourceManager.GetString("ImportTime", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import Channels and Properties.
        /// </summary>
        public static string ImportTimeAPI {
            get {
                return ResourceManager.GetString("ImportTimeAPI", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Dat file pre-parsing.
        /// </summary>
        public static string ImportTimePreParsing {
            get {
                return ResourceManager.GetString("ImportTimePreParsing", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Properties types and units preparation.
        /// </summary>
        public static string ImportTimePropConv {
            get {
                return ResourceManager.GetString("ImportTimePropConv", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import Properties.
        /// </summary>
        public static string ImportTimeProperties {
            get {
                return ResourceManager.GetString("ImportTimeProperties", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Read Values.
        /// </summary>
        public static string ImportTimeReadVals {
            get {
                return ResourceManager.GetString("ImportTimeReadVals", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import time {0}, sec....
        /// </summary>
        public static string ImportTimeSec_ {
            get {
                return ResourceManager.GetString("ImportTimeSec_", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to String to double conversion in.
        /// </summary>
        public static string ImportTimeStringToDoubleIn {
            get {
                return ResourceManager.GetString("ImportTimeStringToDoubleIn", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Test attachment.
        /// </summary>
        public static string ImportTimeTestAttach {
            get {
                return ResourceManager.GetString("ImportTimeTestAttach", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import total time.
        /// </summary>
        public static string ImportTimeTotal {
            get {
                return ResourceManager.GetString("ImportTimeTotal", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Values read.
        /// </summary>
        public static string ImportTimeValuesRead {
            get {
                return ResourceManager.GetString("ImportTimeValuesRead", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Values preparation for reading.
        /// </summary>
        public static string ImportTimeVectConv {
            get {
                return ResourceManager.GetString("ImportTimeVectConv", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tracing: channel is created: {0}.
        /// </summary>
        public static string ImportTracingChannelCreated {
            get {
                return ResourceManager.GetString("ImportTracingChannelCreated", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tracing: parameter is created: {0}.
        /// </summary>
        public static string ImportTracingPropCreated {
            get {
                return ResourceManager.GetString("ImportTracingPropCreated", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tracing: section {0} is created.
        /// </summary>
        public static string ImportTracingSectionCreated {
            get {
                return ResourceManager.GetString("ImportTracingSectionCreated", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tracing: test {0} is created.
        /// </summary>
        public static string ImportTracingTestCreated {
            get {
                return ResourceManager.GetString("ImportTracingTestCreated", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tracing: values are added for channel {0}. Start index is {1}; Number of values is {2}.
        /// </summary>
        public static string ImportTracingValuesAdded {
            get {
                return ResourceManager.GetString("ImportTracingValuesAdded", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Channel {0} is created.
        /// </summary>
        public static string ImportTrackerEpochTimeChannelCreated {
            get {
                return ResourceManager.GetString("ImportTrackerEpochTimeChannelCreated", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import finished {0}.
        /// </summary>
        public static string ImportTrackerImportFinished {
            get {
                return ResourceManager.GetString("ImportTrackerImportFinished", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import started {0}.
        /// </summary>
        public static string ImportTrackerImportStarted {
            get {
                return ResourceManager.GetString("ImportTrackerImportStarted", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Property {0} channel is created.
        /// </summary>
        public static string ImportTrackerPropertyChannelCreated {
            get {
                return ResourceManager.GetString("ImportTrackerPropertyChannelCreated", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Property {0} is not resolved and channel will be skipped during the import procedure.
        /// </summary>
        public static string ImportTrackerPropertyNotResolved {
            get {
                return ResourceManager.GetString("ImportTrackerPropertyNotResolved", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Property {0} is skipped from import. Accepted values: {1}.
        /// </summary>
        public static string ImportTrackerPropertySkipped {
            get {
                return ResourceManager.GetString("ImportTrackerPropertySkipped", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Section {0} is created.
        /// </summary>
        public static string ImportTrackerSectionCreated {
            get {
                return ResourceManager.GetString("ImportTrackerSectionCreated", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Source Dat file: {0}.
        /// </summary>
        public static string ImportTrackerSourceDatFile {
            get {
                return ResourceManager.GetString("ImportTrackerSourceDatFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Channel {0} is created.
        /// </summary>
        public static string ImportTrackerVectorChannelCreated {
            get {
                return ResourceManager.GetString("ImportTrackerVectorChannelCreated", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Value slice of {0} values for {1} vectors will be imported, Start index={2}.
        /// </summary>
        public static string ImportValueSliceOf0ValsOf1VectorsStartIndx2 {
            get {
                return ResourceManager.GetString("ImportValueSliceOf0ValsOf1VectorsStartIndx2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Another Map file: {0} file will be used.
        /// </summary>
        public static string ImportWarningAnotherMapFileFound {
            get {
                return ResourceManager.GetString("ImportWarningAnotherMapFileFound", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Channel {0} has unit {1}, but should be {2}.
        /// </summary>
        public static string ImportWarningChannelsMismatchUnits {
            get {
                return ResourceManager.GetString("ImportWarningChannelsMismatchUnits", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Single data found before channels: {0}.
        /// </summary>
        public static string ImportWarningDataBeforeChannels {
            get {
                return ResourceManager.GetString("ImportWarningDataBeforeChannels", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Data not found for channel: {0}..
        /// </summary>
        public static string ImportWarningDataNotForAllChannels {
            get {
                return ResourceManager.GetString("ImportWarningDataNotForAllChannels", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Duplicated channel names: {0}. Test might fail during AddSection operation..
        /// </summary>
        public static string ImportWarningDuplicateChannelNames {
            get {
                return ResourceManager.GetString("ImportWarningDuplicateChannelNames", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Duplicated vectors: {0}..
        /// </summary>
        public static string ImportWarningDuplVectors {
            get {
                return ResourceManager.GetString("ImportWarningDuplVectors", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Found duplicated vectors: {0}. First found in {1}, second found in {2}.
        /// </summary>
        public static string ImportWarningDuplVectorsInTwoDatFiles {
            get {
                return ResourceManager.GetString("ImportWarningDuplVectorsInTwoDatFiles", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} will not be parsed..
        /// </summary>
        public static string ImportWarningEpochTime {
            get {
                return ResourceManager.GetString("ImportWarningEpochTime", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Filter list {0} is empty and was skipped..
        /// </summary>
        public static string ImportWarningFilterNoChannel {
            get {
                return ResourceManager.GetString("ImportWarningFilterNoChannel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Invalid file key: {0}.
        /// </summary>
        public static string ImportWarningInvalidKey {
            get {
                return ResourceManager.GetString("ImportWarningInvalidKey", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Invalid key-value line. File: {0}. Numer of string in the map file: {1}. Key {2}.
        /// </summary>
        public static string ImportWarningInvalidKeyValLine {
            get {
                return ResourceManager.GetString("ImportWarningInvalidKeyValLine", resourceCulture);
            }
        }
    }
}
