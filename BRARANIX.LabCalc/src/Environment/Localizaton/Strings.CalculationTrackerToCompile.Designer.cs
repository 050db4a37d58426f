namespace BRARANIX.LabCalc.Environment.Localizaton {
    using System;
    
    
    public partial class Strings {
        
        /// <summary>
        ///   Looks up a localized string similar to An exception occurred during graph node selection.
        /// </summary>
        public static string CalculationTracker_ExceptionOccurredDuringGraphNodeSelection {
            get {
                return ResourceManager.GetString("CalculationTracker_ExceptionOccurredDuringGraphNodeSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An exception occurred during the MouseDoubleClick event dispatch.
        /// </summary>
        public static string CalculationTracker_ExceptionOccurredDuringMouseDoubleClickEvent {
            get {
                return ResourceManager.GetString("CalculationTracker_ExceptionOccurredDuringMouseDoubleClickEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An exception occurred during the MouseDown event dispatch.
        /// </summary>
        public static string CalculationTracker_ExceptionOccurredDuringMouseDownEvent {
            get {
                return ResourceManager.GetString("CalculationTracker_ExceptionOccurredDuringMouseDownEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File content.
        /// </summary>
        public static string CalculationTracker_FileContent {
            get {
                return ResourceManager.GetString("CalculationTracker_FileContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ASCII Exporter.
        /// </summary>
        public static string CalculationTracker_PageAsciiExporter {
            get {
                return ResourceManager.GetString("CalculationTracker_PageAsciiExporter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Browse Calculation.
        /// </summary>
        public static string CalculationTracker_PageBrowseCalculation {
            get {
                return ResourceManager.GetString("CalculationTracker_PageBrowseCalculation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cache.
        /// </summary>
        public static string CalculationTracker_PageCacheGeneric {
            get {
                return ResourceManager.GetString("CalculationTracker_PageCacheGeneric", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DAT Exporter.
        /// </summary>
        public static string CalculationTracker_PageDatExporter {
            get {
                return ResourceManager.GetString("CalculationTracker_PageDatExporter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DAT Importer.
        /// </summary>
        public static string CalculationTracker_PageDatImporter {
            get {
                return ResourceManager.GetString("CalculationTracker_PageDatImporter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exporter.
        /// </summary>
        public static string CalculationTracker_PageExporterGeneric {
            get {
                return ResourceManager.GetString("CalculationTracker_PageExporterGeneric", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calculator.
        /// </summary>
        public static string CalculationTracker_PageGenericCalculator {
            get {
                return ResourceManager.GetString("CalculationTracker_PageGenericCalculator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Home.
        /// </summary>
        public static string CalculationTracker_PageHome {
            get {
                return ResourceManager.GetString("CalculationTracker_PageHome", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ASCII Importer.
        /// </summary>
        public static string CalculationTracker_PageImporterASCII {
            get {
                return ResourceManager.GetString("CalculationTracker_PageImporterASCII", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Importer.
        /// </summary>
        public static string CalculationTracker_PageImporterGeneric {
            get {
                return ResourceManager.GetString("CalculationTracker_PageImporterGeneric", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Properties.
        /// </summary>
        public static string CalculationTracker_PageProperties {
            get {
                return ResourceManager.GetString("CalculationTracker_PageProperties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Properties.
        /// </summary>
        public static string CalculationTracker_PagePropertiesLabel {
            get {
                return ResourceManager.GetString("CalculationTracker_PagePropertiesLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Undefined.
        /// </summary>
        public static string CalculationTracker_PageUndefined {
            get {
                return ResourceManager.GetString("CalculationTracker_PageUndefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dependencies.
        /// </summary>
        public static string CalculationTracker_TabDependencies {
            get {
                return ResourceManager.GetString("CalculationTracker_TabDependencies", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Neighbors.
        /// </summary>
        public static string CalculationTracker_TabNeighbors {
            get {
                return ResourceManager.GetString("CalculationTracker_TabNeighbors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Properties.
        /// </summary>
        public static string CalculationTracker_TabProperties {
            get {
                return ResourceManager.GetString("CalculationTracker_TabProperties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reading the tracker file ended with a null result..
        /// </summary>
        public static string CalculationTracker_TheReadingTrackerFileOperationEndedWithANullResult {
            get {
                return ResourceManager.GetString("CalculationTracker_TheReadingTrackerFileOperationEndedWithANullResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The tracker file was not found..
        /// </summary>
        public static string CalculationTracker_TrackerFileNotFound {
            get {
                return ResourceManager.GetString("CalculationTracker_TrackerFileNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You pressed the &apos;{0}&apos; button on the context menu.
        /// </summary>
        public static string CalculationTracker_You_pressed_0_button_on_context_menu {
            get {
                return ResourceManager.GetString("CalculationTracker_You_pressed_0_button_on_context_menu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} from {1}.
        /// </summary>
        public static string CalculationTrackerBase_0From1 {
            get {
                return ResourceManager.GetString("CalculationTrackerBase_0From1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not add the context dependent message..
        /// </summary>
        public static string CalculationTrackerBase_CouldNotAddContextDependentMessage {
            get {
                return ResourceManager.GetString("CalculationTrackerBase_CouldNotAddContextDependentMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not clear the resources of the RAM channel model {0}..
        /// </summary>
        public static string CalculationTrackerBase_CouldNotClearResourcesForTheRAMChannelModel0 {
            get {
                return ResourceManager.GetString("CalculationTrackerBase_CouldNotClearResourcesForTheRAMChannelModel0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not finalize the channel {0} during the calculation routine..
        /// </summary>
        public static string CalculationTrackerBase_CouldNotFinalizeChannel0DuringCalculationRoutine {
            get {
                return ResourceManager.GetString("CalculationTrackerBase_CouldNotFinalizeChannel0DuringCalculationRoutine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not find the condition {0} in the RAM channel {1}: an exception occurred..
        /// </summary>
        public static string CalculationTrackerBase_CouldNotFindCondition0InRamChannel1ExceptionOccurred {
            get {
                return ResourceManager.GetString("CalculationTrackerBase_CouldNotFindCondition0InRamChannel1ExceptionOccurred", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not get the condition {0} for the RAM channel {1}..
        /// </summary>
        public static string CalculationTrackerBase_CouldNotGetCondition0ForTheRamChannel1 {
            get {
                return ResourceManager.GetString("CalculationTrackerBase_CouldNotGetCondition0ForTheRamChannel1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not report the dump values for the channel {0}..
        /// </summary>
        public static string CalculationTrackerBase_CouldNotReportDumpValuesForTheChannel0 {
            get {
                return ResourceManager.GetString("CalculationTrackerBase_CouldNotReportDumpValuesForTheChannel0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not report the equation &apos;{0}&apos; for the channel {1} during the calculation routine..
        /// </summary>
        public static string CalculationTrackerBase_CouldNotReportEquation0ForTheChannel1DuringCalculationRoutine {
            get {
                return ResourceManager.GetString("CalculationTrackerBase_CouldNotReportEquation0ForTheChannel1DuringCalculationRoutine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not report the message &apos;{0}&apos; with the tag {1} to the channel {2}..
        /// </summary>
        public static string CalculationTrackerBase_CouldNotReportMessage0WithTag1ToChannel2 {
            get {
                return ResourceManager.GetString("CalculationTrackerBase_CouldNotReportMessage0WithTag1ToChannel2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not report the section {0} during the calculation routine..
        /// </summary>
        public static string CalculationTrackerBase_CouldNotReportSection0DuringCalculationRoutine {
            get {
                return ResourceManager.GetString("CalculationTrackerBase_CouldNotReportSection0DuringCalculationRoutine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not set the channel {0} during the calculation routine..
        /// </summary>
        public static string CalculationTrackerBase_CouldNotSetChannel0DuringCalculationRoutine {
            get {
                return ResourceManager.GetString("CalculationTrackerBase_CouldNotSetChannel0DuringCalculationRoutine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not set the condition {0} for the channel {1} during the calculation routine..
        /// </summary>
        public static string CalculationTrackerBase_CouldNotSetCondition0ForTheChannel1DuringCalculationRoutine {
            get {
                return ResourceManager.GetString("CalculationTrackerBase_CouldNotSetCondition0ForTheChannel1DuringCalculationRoutine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error occurred at value index {0}..
        /// </summary>
        public static string CalculationTrackerBase_ErrorOccurredAtValueIndex0 {
            get {
                return ResourceManager.GetString("CalculationTrackerBase_ErrorOccurredAtValueIndex0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An exception occurred while reporting the {0} &apos;{1}&apos;..
        /// </summary>
        public static string CalculationTrackerBase_ExceptionOccuredWhileReporting01 {
            get {
                return ResourceManager.GetString("CalculationTrackerBase_ExceptionOccuredWhileReporting01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An exception occurred while reporting the {0} message for {1}..
        /// </summary>
        public static string CalculationTrackerBase_ExceptionOccurredWhileReporting0For1 {
            get {
                return ResourceManager.GetString("CalculationTrackerBase_ExceptionOccurredWhileReporting0For1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The instance is not of a channel type..
        /// </summary>
        public static string CalculationTrackerBase_InstanceIsNotOfAChannelType {
            get {
                return ResourceManager.GetString("CalculationTrackerBase_InstanceIsNotOfAChannelType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The error message &apos;{0}&apos; for the value index {1} of the channel {2} was overwritten with &apos;{3}&apos;..
        /// </summary>
        public static string CalculationTrackerBase_TheErrorMessage0ForTheValueIndex1OfTheChannel2WasOverwrittenWith3 {
            get {
                return ResourceManager.GetString("CalculationTrackerBase_TheErrorMessage0ForTheValueIndex1OfTheChannel2WasOverwrittenWith3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The property {0} for the {1} &apos;{2}&apos; could not be reported..
        /// </summary>
        public static string CalculationTrackerBase_TheProperty0ForThe12CouldNotBeReported {
            get {
                return ResourceManager.GetString("CalculationTrackerBase_TheProperty0ForThe12CouldNotBeReported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calculation finished.
        /// </summary>
        public static string CalculationTrackerCalculationFinished {
            get {
                return ResourceManager.GetString("CalculationTrackerCalculationFinished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calculation started.
        /// </summary>
        public static string CalculationTrackerCalculationStarted {
            get {
                return ResourceManager.GetString("CalculationTrackerCalculationStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calculation Tracker Server finished {0}.
        /// </summary>
        public static string CalculationTrackerFinished {
            get {
                return ResourceManager.GetString("CalculationTrackerFinished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to BRARANIX.LabCalc.Calculation.TrackerServer [options]
        ///
        ///Collects the messages of the LabCalc applications and writes the tracker log files.
        ///
        ///Options:
        ///  -h        Show this help.
        ///  -d        Show the stored default values.
        ///  -preset   Store the given options as the new default values.
        ///  -l        Log level (0 to 3).
        ///  -port     TCP port the server listens on.
        ///  -silent   Run without showing the main window..
        /// </summary>
        public static string CalculationTrackerHelp {
            get {
                return ResourceManager.GetString("CalculationTrackerHelp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calculation Tracker Server parameters:.
        /// </summary>
        public static string CalculationTrackerParameters {
            get {
                return ResourceManager.GetString("CalculationTrackerParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clients Monitor.
        /// </summary>
        public static string CalculationTrackerServer_ClientsMonitor {
            get {
                return ResourceManager.GetString("CalculationTrackerServer_ClientsMonitor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Health Monitor.
        /// </summary>
        public static string CalculationTrackerServer_HealthMonitor {
            get {
                return ResourceManager.GetString("CalculationTrackerServer_HealthMonitor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calculation Tracker Server started {0}.
        /// </summary>
        public static string CalculationTrackerStarted {
            get {
                return ResourceManager.GetString("CalculationTrackerStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time spent for the Calculation Tracker Server:.
        /// </summary>
        public static string CalculationTrackerTime {
            get {
                return ResourceManager.GetString("CalculationTrackerTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to It is not allowed to run two instances of the Calculation Tracker Server..
        /// </summary>
        public static string CalculationTrackerTwoInstancesCannotRun {
            get {
                return ResourceManager.GetString("CalculationTrackerTwoInstancesCannotRun", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default values:.
        /// </summary>
        public static string CalculatorDefaultValues {
            get {
                return ResourceManager.GetString("CalculatorDefaultValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to BRARANIX.LabCalc.Calculator [options]
        ///
        ///Runs a compiled calculation set on a test in the cache.
        ///
        ///Options:
        ///  -h        Show this help.
        ///  -d        Show the stored default values.
        ///  -preset   Store the given options as the new default values.
        ///  -i        Instance name.
        ///  -ssid     Session identifier.
        ///  -cs       Path to the calculation set assembly (.dll).
        ///  -tdb      Test database (cache).
        ///  -udb      Unit database file.
        ///  -n        Test name.
        ///  -l        Log level (0 to 3)..
        /// </summary>
        public static string CalculatorHelp {
            get {
                return ResourceManager.GetString("CalculatorHelp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calculator parameters:.
        /// </summary>
        public static string CalculatorParameters {
            get {
                return ResourceManager.GetString("CalculatorParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string CancelButtonText {
            get {
                return ResourceManager.GetString("CancelButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot change the value of the property {0}..
        /// </summary>
        public static string Cannot_change_the_property_value {
            get {
                return ResourceManager.GetString("Cannot_change_the_property_value", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot convert the data type {0} to {1}: {2}.
        /// </summary>
        public static string Cannot_convert_DataType_to_message {
            get {
                return ResourceManager.GetString("Cannot_convert_DataType_to_message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot create the {0} &apos;{1}&apos;: {2}.
        /// </summary>
        public static string Cannot_create_0_1_2 {
            get {
                return ResourceManager.GetString("Cannot_create_0_1_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot create child '{0}' inside parrent '{1}'.
        /// </summary>
        public static string Cannot_create_child_inside_parrent {
            get {
                return ResourceManager.GetString("Cannot_create_child_inside_parrent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot create a child of the type {0} inside the parent of the type {1}..
        /// </summary>
        public static string Cannot_create_child_of_the_type_inside_parrent {
            get {
                return ResourceManager.GetString("Cannot_create_child_of_the_type_inside_parrent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot create the COM object TestDataAccessor. Check that the cache server is registered..
        /// </summary>
        public static string Cannot_create_COM_TestDataAccessor {
            get {
                return ResourceManager.GetString("Cannot_create_COM_TestDataAccessor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot create the folder of the instance &apos;{0}&apos; ({1}) because: {2}.
        /// </summary>
        public static string Cannot_create_Instance_folder_because {
            get {
                return ResourceManager.GetString("Cannot_create_Instance_folder_because", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot create the folder of the test &apos;{0}&apos; ({1}) because: {2}.
        /// </summary>
        public static string Cannot_create_Test_folder_because {
            get {
                return ResourceManager.GetString("Cannot_create_Test_folder_because", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot create a test with an empty name..
        /// </summary>
        public static string Cannot_create_Test_with_Empty_name {
            get {
                return ResourceManager.GetString("Cannot_create_Test_with_Empty_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot create the children: {0}.
        /// </summary>
        public static string Cannot_CreateChildren {
            get {
                return ResourceManager.GetString("Cannot_CreateChildren", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot delete &apos;{0}&apos; because: {1}.
        /// </summary>
        public static string Cannot_delete_because {
            get {
                return ResourceManager.GetString("Cannot_delete_because", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot find the condition context {0}.
        /// </summary>
        public static string Cannot_find_condition_context_0 {
            get {
                return ResourceManager.GetString("Cannot_find_condition_context_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot get the section from the URI {0}..
        /// </summary>
        public static string Cannot_get_section_from_uri {
            get {
                return ResourceManager.GetString("Cannot_get_section_from_uri", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot get the value of the property {0} due to: {1}.
        /// </summary>
        public static string Cannot_get_the_value_of_property_0_due_1 {
            get {
                return ResourceManager.GetString("Cannot_get_the_value_of_property_0_due_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot move the channel: a channel named &apos;{0}&apos; already exists inside {1}..
        /// </summary>
        public static string Cannot_move_the_channel_already_exists_one_inside {
            get {
                return ResourceManager.GetString("Cannot_move_the_channel_already_exists_one_inside", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot rename the {0} to &apos;{1}&apos;: {2}.
        /// </summary>
        public static string Cannot_rename_0_1_2 {
            get {
                return ResourceManager.GetString("Cannot_rename_0_1_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot save the {0} to XML: {1}.
        /// </summary>
        public static string Cannot_save_to_XML_0_1 {
            get {
                return ResourceManager.GetString("Cannot_save_to_XML_0_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot list the children of the type {0} inside the parent of the type {1}..
        /// </summary>
        public static string Cannot_to_list_child_of_the_type_inside_parrent {
            get {
                return ResourceManager.GetString("Cannot_to_list_child_of_the_type_inside_parrent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot set {0} as the father..
        /// </summary>
        public static string Cannot_to_set_the_father_as {
            get {
                return ResourceManager.GetString("Cannot_to_set_the_father_as", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot cast a value from {0} to {1}..
        /// </summary>
        public static string CannotCastValueFromTo {
            get {
                return ResourceManager.GetString("CannotCastValueFromTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot create a child with an empty name..
        /// </summary>
        public static string CannotCreateChildWithEmptyName {
            get {
                return ResourceManager.GetString("CannotCreateChildWithEmptyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot create the vector &apos;{0}&apos; with the data type {1}..
        /// </summary>
        public static string CannotcreateVectorwithDataType {
            get {
                return ResourceManager.GetString("CannotcreateVectorwithDataType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot delete the mapping: the node does not exist..
        /// </summary>
        public static string CannotDeleteMappingNodeDoesNotExist {
            get {
                return ResourceManager.GetString("CannotDeleteMappingNodeDoesNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot delete the node {0}: the node is not a mapping..
        /// </summary>
        public static string CannotDeleteNode0TheNodeIsNotMapping {
            get {
                return ResourceManager.GetString("CannotDeleteNode0TheNodeIsNotMapping", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot get the value of the Multiplier property for the unit {0}: {1}.
        /// </summary>
        public static string CannotGetValueForTheMultiplierPropertyForTheUnit01 {
            get {
                return ResourceManager.GetString("CannotGetValueForTheMultiplierPropertyForTheUnit01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot get the value of the Offset property for the unit {0}: {1}.
        /// </summary>
        public static string CannotGetValueForTheOffsetPropertyForTheUnit01 {
            get {
                return ResourceManager.GetString("CannotGetValueForTheOffsetPropertyForTheUnit01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot perform the permutation of {0} channel(s)..
        /// </summary>
        public static string CanNotPerformPermOf0Ch {
            get {
                return ResourceManager.GetString("CanNotPerformPermOf0Ch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot resolve the ambiguity of the math function names..
        /// </summary>
        public static string CannotResolveAmbiguityOfMathFunctionNames {
            get {
                return ResourceManager.GetString("CannotResolveAmbiguityOfMathFunctionNames", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot set the default condition..
        /// </summary>
        public static string CannotSetDefaultCond {
            get {
                return ResourceManager.GetString("CannotSetDefaultCond", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot start {0} because no required license (feature {1}) was found..
        /// </summary>
        public static string CannotStartAppBecauseNoReqLicenseFound {
            get {
                return ResourceManager.GetString("CannotStartAppBecauseNoReqLicenseFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot initialize {0} because no license feature {1} was found..
        /// </summary>
        public static string CantInitDll0BecauseNoLicFeature1Found {
            get {
                return ResourceManager.GetString("CantInitDll0BecauseNoLicFeature1Found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Assembly.
        /// </summary>
        public static string CaptionAssembly {
            get {
                return ResourceManager.GetString("CaptionAssembly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data type.
        /// </summary>
        public static string CaptionDataType {
            get {
                return ResourceManager.GetString("CaptionDataType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Function type.
        /// </summary>
        public static string CaptionFunctionType {
            get {
                return ResourceManager.GetString("CaptionFunctionType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is leaf.
        /// </summary>
        public static string CaptionIsLeaf {
            get {
                return ResourceManager.GetString("CaptionIsLeaf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is patterned.
        /// </summary>
        public static string CaptionIsPatterned {
            get {
                return ResourceManager.GetString("CaptionIsPatterned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string CaptionName {
            get {
                return ResourceManager.GetString("CaptionName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Path.
        /// </summary>
        public static string CaptionPath {
            get {
                return ResourceManager.GetString("CaptionPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type of expression.
        /// </summary>
        public static string CaptionTypeOfExpression {
            get {
                return ResourceManager.GetString("CaptionTypeOfExpression", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unit.
        /// </summary>
        public static string CaptionUnit {
            get {
                return ResourceManager.GetString("CaptionUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} channel values starting from index {1} are trimmed.
        /// </summary>
        public static string Chan0ValuesStartFromInx1AreTrimmed {
            get {
                return ResourceManager.GetString("Chan0ValuesStartFromInx1AreTrimmed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Changing the URI is impossible since the {0} will be converted to {1}..
        /// </summary>
        public static string Change_URI_is_impossible_since_0_will_be_converted_to_1 {
            get {
                return ResourceManager.GetString("Change_URI_is_impossible_since_0_will_be_converted_to_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Channel.
        /// </summary>
        public static string Channel {
            get {
                return ResourceManager.GetString("Channel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The channel &apos;{0}&apos; does not support the set operation with the property {1}..
        /// </summary>
        public static string Channel_does_not_support_set_operation_with_the_property {
            get {
                return ResourceManager.GetString("Channel_does_not_support_set_operation_with_the_property", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The channel &apos;{0}&apos; does not contain the condition &apos;{1}&apos;..
        /// </summary>
        public static string Channel_donotContainCondition_ {
            get {
                return ResourceManager.GetString("Channel_donotContainCondition_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert into the channel &apos;{0}&apos; failed on converting values of the type {1} to {2}: {3}.
        /// </summary>
        public static string Channel_Insert_failed_on_convert_Message {
            get {
                return ResourceManager.GetString("Channel_Insert_failed_on_convert_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The channel property DataType cannot be initialized with an array of values..
        /// </summary>
        public static string Channel_property_DataType_cannot_by_initialize_with_array_of_values {
            get {
                return ResourceManager.GetString("Channel_property_DataType_cannot_by_initialize_with_array_of_values", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Channel SetProperties failed: the values must be a valid enumerable collection type, not {0}..
        /// </summary>
        public static string Channel_SetProperties_failed_values_must_be_valid_enumeration_collection_type {
            get {
                return ResourceManager.GetString("Channel_SetProperties_failed_values_must_be_valid_enumeration_collection_type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update of the channel &apos;{0}&apos; failed on converting values of the type {1} to {2}: {3}.
        /// </summary>
        public static string Channel_Update_failed_on_convert {
            get {
                return ResourceManager.GetString("Channel_Update_failed_on_convert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The channel {0} is not patterned..
        /// </summary>
        public static string Channel0IsNotPatterned {
            get {
                return ResourceManager.GetString("Channel0IsNotPatterned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        public static string ChannelDescriptionLabel {
            get {
                return ResourceManager.GetString("ChannelDescriptionLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Full name.
        /// </summary>
        public static string ChannelFullName {
            get {
                return ResourceManager.GetString("ChannelFullName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The channel identifier or the vector name should not be empty..
        /// </summary>
        public static string ChannelIdOrVectNameShouldNotBeEmpty {
            get {
                return ResourceManager.GetString("ChannelIdOrVectNameShouldNotBeEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Channels of {1} not found in {0}..
        /// </summary>
        public static string ChannelsNotFoundIn {
            get {
                return ResourceManager.GetString("ChannelsNotFoundIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} is not available: {1}.
        /// </summary>
        public static string CheckEnable_EL_NotAvailable {
            get {
                return ResourceManager.GetString("CheckEnable_EL_NotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The child&apos;s name cannot be empty..
        /// </summary>
        public static string Childs_name_can_not_be_empty {
            get {
                return ResourceManager.GetString("Childs_name_can_not_be_empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clean test.
        /// </summary>
        public static string CleanTest {
            get {
                return ResourceManager.GetString("CleanTest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Whether the test is removed from the cache before the calculation starts..
        /// </summary>
        public static string CleanTestDescriptionText {
            get {
                return ResourceManager.GetString("CleanTestDescriptionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear all.
        /// </summary>
        public static string ClearAll {
            get {
                return ResourceManager.GetString("ClearAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear filter.
        /// </summary>
        public static string ClearFilter {
            get {
                return ResourceManager.GetString("ClearFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close.
        /// </summary>
        public static string CloseButtonText {
            get {
                return ResourceManager.GetString("CloseButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Collapse.
        /// </summary>
        public static string Collapse {
            get {
                return ResourceManager.GetString("Collapse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All recent projects ({0} of {1}).
        /// </summary>
        public static string CollectionAllRecentProj0From1 {
            get {
                return ResourceManager.GetString("CollectionAllRecentProj0From1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The collection of {0} already contains the entity {1}..
        /// </summary>
        public static string CollectionAlreadyContainsEntity_ {
            get {
                return ResourceManager.GetString("CollectionAlreadyContainsEntity_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The collection does not contain such an entity..
        /// </summary>
        public static string CollectionDoesNotContainSuchEntity {
            get {
                return ResourceManager.GetString("CollectionDoesNotContainSuchEntity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Command line.
        /// </summary>
        public static string CommandLine {
            get {
                return ResourceManager.GetString("CommandLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Command line parameters:.
        /// </summary>
        public static string CommandLineParameters {
            get {
                return ResourceManager.GetString("CommandLineParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compilation finished {0}.
        /// </summary>
        public static string CompileFinished_ {
            get {
                return ResourceManager.GetString("CompileFinished_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Too many recursive calls ({0}) to build a stencil body..
        /// </summary>
        public static string Compiler_A_lot_of_recursive_calls_to_build_a_stencil_body {
            get {
                return ResourceManager.GetString("Compiler_A_lot_of_recursive_calls_to_build_a_stencil_body", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The buffer stream is not closed..
        /// </summary>
        public static string Compiler_BufferStream_not_closed {
            get {
                return ResourceManager.GetString("Compiler_BufferStream_not_closed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The calculation tree is empty..
        /// </summary>
        public static string Compiler_Calculation_Tree_is_empty {
            get {
                return ResourceManager.GetString("Compiler_Calculation_Tree_is_empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot generate the condition{0} for the channel {1}:{2} because: {3}.
        /// </summary>
        public static string Compiler_Cannot_generate_conditionbecause {
            get {
                return ResourceManager.GetString("Compiler_Cannot_generate_conditionbecause", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An exception occurred while generating the code for {0} (connection {1}): {2}.
        /// </summary>
        public static string Compiler_Exception_when_a_try_to_generated_code {
            get {
                return ResourceManager.GetString("Compiler_Exception_when_a_try_to_generated_code", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The sequence of method calls is violated: there is no previous call of WriteHeader or WriteImports..
        /// </summary>
        public static string Compiler_Sequence_of_method_calls_is_violated_there_is_no_previous_call_WriteHeader_or_WriteImports {
            get {
                return ResourceManager.GetString("Compiler_Sequence_of_method_calls_is_violated_there_is_no_previous_call_WriteHeader_or_WriteImports", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The source stream is not closed..
        /// </summary>
        public static string Compiler_SourceStream_not_closed {
            get {
                return ResourceManager.GetString("Compiler_SourceStream_not_closed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The channel {0} with the permutation type {1} and conditions is not supported..
        /// </summary>
        public static string Compiler_The_channel_with_permut_type_and_conditions_is_not_supported {
            get {
                return ResourceManager.GetString("Compiler_The_channel_with_permut_type_and_conditions_is_not_supported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Too many returns from recursive calls when building a body..
        /// </summary>
        public static string Compiler_Too_many_returns_from_recursive_calls_when_building_a_body {
            get {
                return ResourceManager.GetString("Compiler_Too_many_returns_from_recursive_calls_when_building_a_body", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wrong assembly: {0}.
        /// </summary>
        public static string Compiler_Wrong_assembly {
            get {
                return ResourceManager.GetString("Compiler_Wrong_assembly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default values:.
        /// </summary>
        public static string CompilerDefaultValues {
            get {
                return ResourceManager.GetString("CompilerDefaultValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to BRARANIX.LabCalc.Compiler [options]
        ///
        ///Compiles a calculation set definition into a calculation set assembly.
        ///
        ///Options:
        ///  -h          Show this help.
        ///  -d          Show the stored default values.
        ///  -preset     Store the given options as the new default values.
        ///  -i          Instance name.
        ///  -ssid       Session identifier.
        ///  -s          Path to the calculation set definition (CS.xml).
        ///  -t          Output folder.
        ///  -n          Calculation set name.
        ///  -p          Keep the generated sources (0 or 1).
        ///  -l        [rest of string was truncated].
        /// </summary>
        public static string CompilerHelp {
            get {
                return ResourceManager.GetString("CompilerHelp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compiler parameters:.
        /// </summary>
        public static string CompilerParameters {
            get {
                return ResourceManager.GetString("CompilerParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compilation started {0}.
        /// </summary>
        public static string CompileStarted_ {
            get {
                return ResourceManager.GetString("CompileStarted_", resourceCulture);
            }
        }
    }
}
