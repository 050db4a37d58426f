namespace BRARANIX.LabCalc.Environment.Localizaton {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    public partial class Strings {
        
        /// <summary>
        ///   Compile time
        /// </summary>
        public static string CompileTime {
            get {
                // Every property reads its text on each access rather than caching it, so a change
                // to resourceCulture or to the thread's UI culture shows up on the next read. When
                // resourceCulture is null, ResourceManager uses the current UI culture and falls
                // back through parent cultures to the neutral resources.
                return ResourceManager.GetString("CompileTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Condition
        /// </summary>
        public static string Condition {
            get {
                return ResourceManager.GetString("Condition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Condition cannot be changed due to condition incompatibility
        /// </summary>
        public static string Condition_cannot_be_changed_due_to_condition_incompatibilit {
            get {
                // The key string has to match the .ResX entry name character for character,
                // including its truncated ending. Renaming the property alone keeps working, but
                // editing the key without editing the .ResX makes GetString return null.
                return ResourceManager.GetString("Condition_cannot_be_changed_due_to_condition_incompatibilit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Condition cannot be linked
        /// </summary>
        public static string ConditionCannotBeLinked {
            get {
                return ResourceManager.GetString("ConditionCannotBeLinked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Condition cannot be linked to itself
        /// </summary>
        public static string ConditionCannotBeLinkedToItself {
            get {
                return ResourceManager.GetString("ConditionCannotBeLinkedToItself", resourceCulture);
            }
        }
        
        /// <summary>
        ///   The condition cannot be linked to a condition that is already linked to another condition
        /// </summary>
        public static string ConditionCannotBeLinkedWithLinkedCondition {
            get {
                return ResourceManager.GetString("ConditionCannotBeLinkedWithLinkedCondition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Specify the true or false condition for calculating the equation
        /// </summary>
        public static string ConditionDescription {
            get {
                return ResourceManager.GetString("ConditionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Config contains an incorrect value for key &quot;{0}&quot;. Default size used.
        /// </summary>
        public static string Config_contains_an_incorrect_value_for_key_used__efault_size {
            get {
                // This text takes one format argument, {0}, the config key. The quote entities in
                // the summary come from XML escaping, and the stored text holds plain double
                // quotes.
                return ResourceManager.GetString("Config_contains_an_incorrect_value_for_key_used__efault_size", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Config settings
        /// </summary>
        public static string ConfigSettings {
            get {
                return ResourceManager.GetString("ConfigSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Configuration file &apos;{0}&apos; doesn&apos;t exist.
        /// </summary>
        public static string Configurationfile0DoesNotExist {
            get {
                // Pass the file path as the single format argument. A string.Format call with no
                // arguments throws FormatException when it reaches {0}.
                return ResourceManager.GetString("Configurationfile0DoesNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Confirmation
        /// </summary>
        public static string Confirmation {
            get {
                return ResourceManager.GetString("Confirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   You have unsaved changes. Close without saving changes?
        /// </summary>
        public static string ConfirmClose {
            get {
                return ResourceManager.GetString("ConfirmClose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Confirm save file operation
        /// </summary>
        public static string ConfirmSave {
            get {
                return ResourceManager.GetString("ConfirmSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   KeyPort - string value, which is used in the Tracker&apos;s unique identifier (PORT+STATION+INSTANCE+STARTUP_TIME+PID).
        /// </summary>
        public static string Constants_CalculationTrackerComments_KeyPort {
            get {
                // The key/description entries that follow are plain display texts, looked up the
                // same way as messages. They do not hold the configuration values they describe.
                return ResourceManager.GetString("Constants_CalculationTrackerComments_KeyPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   KeyN - string value, which Name is used in the Calculator&apos;s unique identifier (NAME.EXT and ID).
        /// </summary>
        public static string Constants_CalculatorComments_KeyN {
            get {
                return ResourceManager.GetString("Constants_CalculatorComments_KeyN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   KeyN - string value, which Name is used in the Compiler&apos;s unique identifier (PORT+STATION+INSTANCE+FUNCTION).
        /// </summary>
        public static string Constants_CompilerComments_KeyN {
            get {
                return ResourceManager.GetString("Constants_CompilerComments_KeyN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   KeyP - string value, which Port is used in the standart identifier of dll (PORT+STATION+INSTANCE+ASSEMBLY_NAME).
        /// </summary>
        public static string Constants_CompilerComments_KeyP {
            get {
                return ResourceManager.GetString("Constants_CompilerComments_KeyP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   KeyS - string value, which Station is dsed in the standart identifier of dll (PORT+STATION+INSTANCE+ASSEMBLY_NAME).
        /// </summary>
        public static string Constants_CompilerComments_KeyS {
            get {
                return ResourceManager.GetString("Constants_CompilerComments_KeyS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   KeyT - string value, which Type is used in the Compiler&apos;s unique identifier (PORT+STATION+INSTANCE+FUNCTION).
        /// </summary>
        public static string Constants_CompilerComments_KeyT {
            get {
                return ResourceManager.GetString("Constants_CompilerComments_KeyT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   KeyM - string value, which is used in the Executor&apos;s unique identifier (NAME.EXT.TID).
        /// </summary>
        public static string Constants_ExecutorComments_KeyM {
            get {
                return ResourceManager.GetString("Constants_ExecutorComments_KeyM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   KeyMI - string value, which is used to set the unique identifier (WORKSTATION + INTERFACE) of the input module for the Executor.
        /// </summary>
        public static string Constants_ExecutorComments_KeyMI {
            get {
                return ResourceManager.GetString("Constants_ExecutorComments_KeyMI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   KeyMO - string value, which is used to set the unique identifier (WORKSTATION + INTERFACE) of the output module for the Executor.
        /// </summary>
        public static string Constants_ExecutorComments_KeyMO {
            get {
                return ResourceManager.GetString("Constants_ExecutorComments_KeyMO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   KeyN - string value, which Name is used in the Executor&apos;s unique identifier (NAME.EXT.TID).
        /// </summary>
        public static string Constants_ExecutorComments_KeyN {
            get {
                return ResourceManager.GetString("Constants_ExecutorComments_KeyN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   KeyS - string value, which Station is used in the Executor&apos;s unique identifier (NAME.EXT.TID).
        /// </summary>
        public static string Constants_ExecutorComments_KeyS {
            get {
                return ResourceManager.GetString("Constants_ExecutorComments_KeyS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   KeyT - string value, which Type is used in the Executor&apos;s unique identifier (NAME.EXT.TID).
        /// </summary>
        public static string Constants_ExecutorComments_KeyT {
            get {
                return ResourceManager.GetString("Constants_ExecutorComments_KeyT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   KeyTid - string value, which Tid is used in the Executor&apos;s unique identifier (NAME.EXT.TID).
        /// </summary>
        public static string Constants_ExecutorComments_KeyTid {
            get {
                return ResourceManager.GetString("Constants_ExecutorComments_KeyTid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   KeyEncoding - a string value, which contains [double.ToString()] format modificator for displaying double valuesin LAB_SAVEFILEs.
        /// </summary>
        public static string Constants_ExporterComments_KeyEncoding {
            get {
                return ResourceManager.GetString("Constants_ExporterComments_KeyEncoding", resourceCulture);
            }
        }
        
        public static string Constants_ExporterComments_KeyM {
            get {
                // This entry has no summary, so its text can be seen only in the .ResX.
                return ResourceManager.GetString("Constants_ExporterComments_KeyM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   KeyN - string value, which Name is used in the Exporter&apos;s unique identifier (NAME.EXT).
        /// </summary>
        public static string Constants_ExporterComments_KeyN {
            get {
                return ResourceManager.GetString("Constants_ExporterComments_KeyN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   KeyT - string value, which Type is used in the Exporter&apos;s unique identifier (NAME.EXT).
        /// </summary>
        public static string Constants_ExporterComments_KeyT {
            get {
                return ResourceManager.GetString("Constants_ExporterComments_KeyT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   KeyM - string value, which is used in the Importer&apos;s unique identifier (NAME.EXT).
        /// </summary>
        public static string Constants_ImporterComments_KeyM {
            get {
                return ResourceManager.GetString("Constants_ImporterComments_KeyM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   KeyN - string value, which Name is used in the Importer&apos;s unique identifier (NAME.EXT).
        /// </summary>
        public static string Constants_ImporterComments_KeyN {
            get {
                return ResourceManager.GetString("Constants_ImporterComments_KeyN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   KeyS - string value, which Station is used in the Importer&apos;s unique identifier (NAME.EXT).
        /// </summary>
        public static string Constants_ImporterComments_KeyS {
            get {
                return ResourceManager.GetString("Constants_ImporterComments_KeyS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   KeyCS - string value, which is used to set the assembly version of the Standard IU.
        /// </summary>
        public static string Constants_StandartComments_KeyCS {
            get {
                return ResourceManager.GetString("Constants_StandartComments_KeyCS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   KeyI - string value, which is used to set the InstanceName (the phone and email of the developer) for the Standard IU.
        /// </summary>
        public static string Constants_StandartComments_KeyI {
            get {
                return ResourceManager.GetString("Constants_StandartComments_KeyI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   KeyL - string value, which is used to determine the maximum size of the log list for the Launch Pad.
        /// </summary>
        public static string Constants_StandartComments_KeyL {
            get {
                return ResourceManager.GetString("Constants_StandartComments_KeyL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   KeyP - string value, which is used in the IU uniqueness identifier (PORT-STATION-INSTANCE-EXT).
        /// </summary>
        public static string Constants_StandartComments_KeyP {
            get {
                return ResourceManager.GetString("Constants_StandartComments_KeyP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   KeySsid - string value, which is used to set the configurable STATION and INSTANCE identifier. The type of the identifier is taken from the force property in the configuration file.
        /// </summary>
        public static string Constants_StandartComments_KeySsid {
            get {
                return ResourceManager.GetString("Constants_StandartComments_KeySsid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   KeyTdb - string value, which is used to set the connection parameters to the Test Data Base for [TestDataBaseProvider].
        /// </summary>
        public static string Constants_StandartComments_KeyTdb {
            get {
                return ResourceManager.GetString("Constants_StandartComments_KeyTdb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   KeyUdb - string value, which is used to set the connection parameters to the Unit Data Base for [UnitDataBaseClient].
        /// </summary>
        public static string Constants_StandartComments_KeyUdb {
            get {
                return ResourceManager.GetString("Constants_StandartComments_KeyUdb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   KeyUIAdminPassword - string value, which is used to set the administrator password.
        /// </summary>
        public static string Constants_StandartComments_KeyUIAdminPassword {
            get {
                return ResourceManager.GetString("Constants_StandartComments_KeyUIAdminPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   KeyUIShowChannelDataType - logical value, which is used to set the access to request and change the channel data type.
        /// </summary>
        public static string Constants_StandartComments_KeyUIShowChannelDataType {
            get {
                return ResourceManager.GetString("Constants_StandartComments_KeyUIShowChannelDataType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   KeyUIShowChannelUnit - logical value, which is used to set the access to request and change the channel unit.
        /// </summary>
        public static string Constants_StandartComments_KeyUIShowChannelUnit {
            get {
                return ResourceManager.GetString("Constants_StandartComments_KeyUIShowChannelUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   KeyUIShowConditionExpression - logical value, which is used to set the access to request and change the channel condition expression.
        /// </summary>
        public static string Constants_StandartComments_KeyUIShowConditionExpression {
            get {
                return ResourceManager.GetString("Constants_StandartComments_KeyUIShowConditionExpression", resourceCulture);
            }
        }
        
        /// <summary>
        ///   KeyUIWorkspaceXmlFileName - string value, which is used to set the file name and path to the file of the user interface for the NodeWorkspace.
        /// </summary>
        public static string Constants_StandartComments_KeyUIWorkspaceXmlFileName {
            get {
                return ResourceManager.GetString("Constants_StandartComments_KeyUIWorkspaceXmlFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Context dependent
        /// </summary>
        public static string ContextDependentMessage {
            get {
                return ResourceManager.GetString("ContextDependentMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Continue creating procedure library?
        /// </summary>
        public static string ContinueCreateCalcSet {
            get {
                return ResourceManager.GetString("ContinueCreateCalcSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Do you want to proceed to edit the next property?
        /// </summary>
        public static string ContinuePropEdit {
            get {
                return ResourceManager.GetString("ContinuePropEdit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Do you want to proceed to rename the next nodes?
        /// </summary>
        public static string ContinueRenameOperation {
            get {
                return ResourceManager.GetString("ContinueRenameOperation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Conversion Interrupted
        /// </summary>
        public static string ConversionInterrupted {
            get {
                return ResourceManager.GetString("ConversionInterrupted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Copy
        /// </summary>
        public static string Copy {
            get {
                return ResourceManager.GetString("Copy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Did not copy because no equation type was defined.
        /// </summary>
        public static string Copy_EL_NoEquationTypeDefined {
            get {
                return ResourceManager.GetString("Copy_EL_NoEquationTypeDefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Copy from clipboard was failed.
        /// </summary>
        public static string CopyFromClipboardFailed {
            get {
                return ResourceManager.GetString("CopyFromClipboardFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Copy to Clipboard
        /// </summary>
        public static string CopyToClipboard {
            get {
                return ResourceManager.GetString("CopyToClipboard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Copy to Clipboard was failed
        /// </summary>
        public static string CopyToClipboardFailed {
            get {
                return ResourceManager.GetString("CopyToClipboardFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Core is already initialized
        /// </summary>
        public static string CoreIsAlreadyInitialized {
            get {
                return ResourceManager.GetString("CoreIsAlreadyInitialized", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Core is NOT initialized
        /// </summary>
        public static string CoreNotInitalized {
            get {
                return ResourceManager.GetString("CoreNotInitalized", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not init unit provider &apos;{0}&apos; with udb &apos;{1}&apos;.
        /// </summary>
        public static string CoudNotInitUnitProvider0WithUdb1 {
            get {
                // This one takes two arguments in order: the provider name first, then the udb
                // value.
                return ResourceManager.GetString("CoudNotInitUnitProvider0WithUdb1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not get instance with name &apos;{0}&apos; according to settings file at &apos;{1}&apos;.
        /// </summary>
        public static string Could_not_get_Instance_with_name {
            get {
                return ResourceManager.GetString("Could_not_get_Instance_with_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not add mapping for channel &apos;{0}&apos;, reason &apos;{1}&apos;!
        /// </summary>
        public static string CouldNotAddMappingForChannel0Reason1 {
            get {
                return ResourceManager.GetString("CouldNotAddMappingForChannel0Reason1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Couldn&apos;t build executor command line &apos;{0}&apos;.
        /// </summary>
        public static string CouldNotBuildExecutorCommandLine0 {
            get {
                return ResourceManager.GetString("CouldNotBuildExecutorCommandLine0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not connect to the equation library. See log file for more details.
        /// </summary>
        public static string CouldNotConnectToEquationStorage {
            get {
                return ResourceManager.GetString("CouldNotConnectToEquationStorage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not create file &apos;{0}&apos;, reason &apos;{1}&apos;.
        /// </summary>
        public static string CouldNotCreate01Reason2 {
            // Despite the "01" and "2" in the name, the stored text uses only {0} (the file) and
            // {1} (the reason).
            get {
                return ResourceManager.GetString("CouldNotCreate01Reason2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not create the folder
        /// </summary>
        public static string CouldNotCreateFolder_ {
            get {
                return ResourceManager.GetString("CouldNotCreateFolder_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not create launch project for &apos;{0}&apos;, col. &apos;{1}&apos;
        /// </summary>
        public static string CouldNotCreateLaunchProjectFor0Col1 {
            get {
                return ResourceManager.GetString("CouldNotCreateLaunchProjectFor0Col1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not create mapping for pattern channel &apos;{0}&apos;.
        /// </summary>
        public static string CouldNotCreateMappingForPatrnCh0 {
            get {
                return ResourceManager.GetString("CouldNotCreateMappingForPatrnCh0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not create property &apos;{0}&apos; for &apos;{1}&apos; &apos;{2}&apos;, reason &apos;{3}&apos;.
        /// </summary>
        public static string CouldNotCreateProperty0For12Reason3 {
            get {
                // This one needs four arguments, {0} to {3}. Supplying fewer makes string.Format
                // throw FormatException.
                return ResourceManager.GetString("CouldNotCreateProperty0For12Reason3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not create unit mapping for property &apos;{0}&apos; and channel &apos;{1}&apos;, reason &apos;{2}&apos;
        /// </summary>
        public static string CouldNotCreateUnitMappingForProp0AndChannel1 {
            get {
                return ResourceManager.GetString("CouldNotCreateUnitMappingForProp0AndChannel1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not get the data, the maximum number of recursive caqlls is reached
        /// </summary>
        public static string CouldNoteGetDataTheMaximumNumberOfRecursiveCaqllsReached {
            get {
                return ResourceManager.GetString("CouldNoteGetDataTheMaximumNumberOfRecursiveCaqllsReached", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Couldn&apos;t embedd &apos;{0}&apos; to calcset&apos;s dll, reason &apos;{1}&apos;.
        /// </summary>
        public static string CouldNotEmbedd0ToCalcSetDllReason1 {
            get {
                return ResourceManager.GetString("CouldNotEmbedd0ToCalcSetDllReason1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not embedd &apos;{0}&apos; to calcset dll. See log file for the details.
        /// </summary>
        public static string CouldNotEmbedd0ToCalcSetDllSeeLogForTheDetails {
            get {
                return ResourceManager.GetString("CouldNotEmbedd0ToCalcSetDllSeeLogForTheDetails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could NOT export the channel
        /// </summary>
        public static string CouldNotExportChannel {
            get {
                return ResourceManager.GetString("CouldNotExportChannel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not find directory &apos;{0}&apos;
        /// </summary>
        public static string CouldNotFindDirectory0 {
            get {
                return ResourceManager.GetString("CouldNotFindDirectory0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not find file PATH = &apos;{0}&apos;
        /// </summary>
        public static string CouldNotFindFile0 {
            get {
                return ResourceManager.GetString("CouldNotFindFile0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not find shared folder
        /// </summary>
        public static string CouldNotFindSharedFolder {
            get {
                return ResourceManager.GetString("CouldNotFindSharedFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not find vector or property with name &apos;{0}&apos;.
        /// </summary>
        public static string CouldNotFindVectOrPropWithName0 {
            get {
                return ResourceManager.GetString("CouldNotFindVectOrPropWithName0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not get all DLL names in order to feed intelliscence with short functions&apos; names. See log file for the details.
        /// </summary>
        public static string CouldNotGetDllNamesInOrderToFeedIntelliscenceWithShortFunctionNamesSeeLog {
            get {
                return ResourceManager.GetString("CouldNotGetDllNamesInOrderToFeedIntelliscenceWithShortFunctionNamesSeeLog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not get list tests form the instance &apos;{0}&apos;.
        /// </summary>
        public static string CouldNotGetListTestsFormInstance0 {
            get {
                return ResourceManager.GetString("CouldNotGetListTestsFormInstance0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Couldn&apos;t get mapping traces. See log file for the details.
        /// </summary>
        public static string CouldNotGetMappingTracesSeeLogFileForTheDetails {
            get {
                return ResourceManager.GetString("CouldNotGetMappingTracesSeeLogFileForTheDetails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not get most recent map file path. See log file for the details.
        /// </summary>
        public static string CouldNotGetMostRecentMapFilePathSeeLogForTheDetails {
            get {
                return ResourceManager.GetString("CouldNotGetMostRecentMapFilePathSeeLogForTheDetails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not get path to unit file.
        /// </summary>
        public static string CouldNotGetPathToUnitFile {
            get {
                return ResourceManager.GetString("CouldNotGetPathToUnitFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not get section name.
        /// </summary>
        public static string CouldNotGetSectionName {
            get {
                return ResourceManager.GetString("CouldNotGetSectionName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not get sections for import export 
        /// </summary>
        public static string CouldNotGetSectionsForImportExport {
            get {
                return ResourceManager.GetString("CouldNotGetSectionsForImportExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not get unit provider assembly name from configuration file. Check the launch properties for the instance.
        /// </summary>
        public static string CouldNotGetUnitProviderAssemblyNameFromConfigurationFile {
            get {
                return ResourceManager.GetString("CouldNotGetUnitProviderAssemblyNameFromConfigurationFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CouldNotImportChannel:Message_01
        /// </summary>
        public static string CouldNotImportChannel_Message_01 {
            get {
                return ResourceManager.GetString("CouldNotImportChannel_Message_01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not initialize IUnitProvider&apos;s instance unity (ITest=null). See log file for the details.
        /// </summary>
        public static string CouldNotInitializeUnitProviderITestSeeLog {
            get {
                return ResourceManager.GetString("CouldNotInitializeUnitProviderITestSeeLog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not instantiate class &apos;{0}&apos; from assembly &apos;{1}&apos;.
        /// </summary>
        public static string CouldNotInstantiateClassFromAssembly {
            get {
                return ResourceManager.GetString("CouldNotInstantiateClassFromAssembly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not load dependent assembly &apos;{0}&apos;.
        /// </summary>
        public static string CouldNotLoadDependentAssembly {
            get {
                return ResourceManager.GetString("CouldNotLoadDependentAssembly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not load unit provider assembly &apos;{0}&apos;, reason &apos;{1}&apos;.
        /// </summary>
        public static string CouldNotLoadUnitProviderAssembly_01 {
            get {
                return ResourceManager.GetString("CouldNotLoadUnitProviderAssembly_01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not perform unit validation for ITest &apos;{0}&apos;.
        /// </summary>
        public static string CouldNotPerformUnitValidationForITest {
            get {
                return ResourceManager.GetString("CouldNotPerformUnitValidationForITest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not perform unit validation for storage &apos;{0}&apos;.
        /// </summary>
        public static string CouldNotPerformUnitValidationForStorage {
            get {
                return ResourceManager.GetString("CouldNotPerformUnitValidationForStorage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not read assembly.
        /// </summary>
        public static string CouldNotReadAssembly {
            get {
                return ResourceManager.GetString("CouldNotReadAssembly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not read configuration file &apos;{0}&apos;.
        /// </summary>
        public static string CouldNotReadConfigurationFile0 {
            get {
                return ResourceManager.GetString("CouldNotReadConfigurationFile0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not read file &apos;{0}&apos;.
        /// </summary>
        public static string CouldNotReadFile0 {
            get {
                return ResourceManager.GetString("CouldNotReadFile0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not read file &apos;{0}&apos;, reason &apos;{1}&apos;.
        /// </summary>
        public static string CouldNotReadFile0Reason1 {
            get {
                return ResourceManager.GetString("CouldNotReadFile0Reason1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not read key &apos;{0}&apos; from configuration application file &apos;{1}&apos;.
        /// </summary>
        public static string CouldNotReadKey0FromConfigurationFile1 {
            get {
                return ResourceManager.GetString("CouldNotReadKey0FromConfigurationFile1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CouldNotReadLaunchProject0COl1
        /// </summary>
        public static string CouldNotReadLaunchProject0Col1 {
            get {
                return ResourceManager.GetString("CouldNotReadLaunchProject0Col1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not read property for the map file from project file. See log file for the details.
        /// </summary>
        public static string CouldNotReadPropertyFromProjectFile {
            get {
                return ResourceManager.GetString("CouldNotReadPropertyFromProjectFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not read unit file reason &apos;{0}&apos;
        /// </summary>
        public static string CouldNotReadUnitFileReason0 {
            get {
                return ResourceManager.GetString("CouldNotReadUnitFileReason0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not read unit file from Unit Data Base controller for CSID = &quot;{0}&quot;
        /// </summary>
        public static string CouldNotReadUnitFileSeeLog {
            get {
                return ResourceManager.GetString("CouldNotReadUnitFileSeeLog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not read vector values for vector &apos;{0}&apos;.
        /// </summary>
        public static string CouldNotReadVectorValuesForVector0 {
            get {
                return ResourceManager.GetString("CouldNotReadVectorValuesForVector0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could NOT report collection of active clients (id=&apos;{0}&apos;) to the Health Monitor
        /// </summary>
        public static string CouldNotReportCollectionOfActiveClientsToTheHealthMonitor {
            get {
                return ResourceManager.GetString("CouldNotReportCollectionOfActiveClientsToTheHealthMonitor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not save map description file &apos;{0}&apos;, reason &apos;{1}&apos;.
        /// </summary>
        public static string CouldNotSaveMappingFile0Reason1 {
            get {
                return ResourceManager.GetString("CouldNotSaveMappingFile0Reason1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cache &apos;{0}&apos; could not be started because of ambiguity in configuration files
        /// </summary>
        public static string CouldNotStartCache0 {
            get {
                return ResourceManager.GetString("CouldNotStartCache0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not update cache project file, property was not properly changed.
        /// </summary>
        public static string CouldNotUpdateLaunchPadProjectProperty {
            get {
                return ResourceManager.GetString("CouldNotUpdateLaunchPadProjectProperty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not update cache project file, property was not properly changed. Error: &apos;{0}&apos;.
        /// </summary>
        public static string CouldNotUpdateLaunchPadProjectPropertySeeLogFile {
            get {
                return ResourceManager.GetString("CouldNotUpdateLaunchPadProjectPropertySeeLogFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not update most recent map file path. See log file for the details.
        /// </summary>
        public static string CouldNotUpdateMostRecentMapFilePathSeeLogForTheDetails {
            get {
                return ResourceManager.GetString("CouldNotUpdateMostRecentMapFilePathSeeLogForTheDetails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Generic execution failure
        /// </summary>
        public static string CouldNOtUpdateValueSlice {
            get {
                return ResourceManager.GetString("CouldNOtUpdateValueSlice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not verify license key for feature &apos;{0}&apos; of &apos;{1}&apos;; reason &apos;{2}&apos;.
        /// </summary>
        public static string CouldNotVerifyLicenseKeyForFeature0Of1Reason2 {
            get {
                return ResourceManager.GetString("CouldNotVerifyLicenseKeyForFeature0Of1Reason2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not write value: &apos;{0}&apos; to channel &apos;{1}&apos; to file &apos;{2}&apos;.
        /// </summary>
        public static string CouldNotWriteValue0Prop1File2 {
            get {
                // The name says Prop1 but the text calls {1} a channel. Pass the value, the
                // channel and the file in that order.
                return ResourceManager.GetString("CouldNotWriteValue0Prop1File2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not permute pattern channel &apos;{0}&apos;, value for it was not provided.
        /// </summary>
        public static string CouldNtPermCh0ValFor1NotProvided {
            get {
                return ResourceManager.GetString("CouldNtPermCh0ValFor1NotProvided", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Couldn&apos;t permute pattern channel &apos;{0}&apos; using value &apos;{1}&apos;, no channel with name &apos;{2}&apos; exist in mapping file section &apos;{3}&apos;.
        /// </summary>
        public static string CouldNtPermutePatCh0UsingVal1ChName2ExistInSect3 {
            get {
                // This takes four arguments: the pattern channel, the value, the channel name and
                // the section.
                return ResourceManager.GetString("CouldNtPermutePatCh0UsingVal1ChName2ExistInSect3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Count of errors occured on parsing file &apos;{1}&apos;.
        /// </summary>
        public static string CountErrorsOccuredOnParsingFile1 {
            get {
                return ResourceManager.GetString("CountErrorsOccuredOnParsingFile1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Count of requested values could not be negative, actual &apos;{0}&apos;
        /// </summary>
        public static string CountOfRequestedValuesCouldNotBeNegativeActual0 {
            get {
                // {0} receives the negative count that was actually passed.
                return ResourceManager.GetString("CountOfRequestedValuesCouldNotBeNegativeActual0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Create
        /// </summary>
        public static string Create {
            get {
                return ResourceManager.GetString("Create", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Create Procedure Library
        /// </summary>
        public static string CreateCalcSet {
            get {
                return ResourceManager.GetString("CreateCalcSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Create procedure library from DLL
        /// </summary>
        public static string CreateCalcSetFromDll {
            get {
                return ResourceManager.GetString("CreateCalcSetFromDll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Created binary file in path: 
        /// </summary>
        public static string CreatedBinaryFileInPath_ {
            get {
                // The text ends with a space after the colon so a path can be appended directly.
                // The same holds for other entries whose names end in an underscore.
                return ResourceManager.GetString("CreatedBinaryFileInPath_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Created source code file in path:
        /// </summary>
        public static string CreatedSourceFileInPath_ {
            get {
                return ResourceManager.GetString("CreatedSourceFileInPath_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Right-click to create as a new file
        /// </summary>
        public static string CreateFormTipLabelText {
            get {
                return ResourceManager.GetString("CreateFormTipLabelText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Create Instance
        /// </summary>
        public static string CreateInstanceCaption {
            get {
                return ResourceManager.GetString("CreateInstanceCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Create new instance failed.
        /// </summary>
        public static string CreateInstanceFailed {
            get {
                return ResourceManager.GetString("CreateInstanceFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Create mapping file from map
        /// </summary>
        public static string CreateMapFileFromMap {
            get {
                return ResourceManager.GetString("CreateMapFileFromMap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Create
        /// </summary>
        public static string CreateMappingFile {
            get {
                return ResourceManager.GetString("CreateMappingFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Create New Procedure Library
        /// </summary>
        public static string CreateNewCalcSet {
            get {
                return ResourceManager.GetString("CreateNewCalcSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Create new instance
        /// </summary>
        public static string CreateNewInstance {
            get {
                return ResourceManager.GetString("CreateNewInstance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Create new local library
        /// </summary>
        public static string CreateNewLibrary {
            get {
                return ResourceManager.GetString("CreateNewLibrary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Create New Mapping File
        /// </summary>
        public static string CreateNewMappingFile {
            get {
                return ResourceManager.GetString("CreateNewMappingFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Create patch set
        /// </summary>
        public static string CreatePatchSetCaption {
            get {
                return ResourceManager.GetString("CreatePatchSetCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Creating Equation Library For
        /// </summary>
        public static string CreatingEquationLibrary {
            get {
                return ResourceManager.GetString("CreatingEquationLibrary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Creating a new launch project
        /// </summary>
        public static string CreatingNewProject {
            get {
                return ResourceManager.GetString("CreatingNewProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Creation of Calculation Tracker log is in progress for SSID = {0}.
        /// </summary>
        public static string CreationOfTrackerLogIsInProgressForSsid0 {
            get {
                return ResourceManager.GetString("CreationOfTrackerLogIsInProgressForSsid0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CS.XML is NOT created.
        /// </summary>
        public static string CSxmlIsNotCreated {
            get {
                return ResourceManager.GetString("CSxmlIsNotCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Current Settings
        /// </summary>
        public static string CurrentSettings {
            get {
                return ResourceManager.GetString("CurrentSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Current UDB parameter : &apos;{0}&apos;
        /// </summary>
        public static string CurrentUDBParameter_0 {
            get {
                return ResourceManager.GetString("CurrentUDBParameter_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Custom
        /// </summary>
        public static string Custom {
            get {
                return ResourceManager.GetString("Custom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cut
        /// </summary>
        public static string Cut {
            get {
                return ResourceManager.GetString("Cut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Data
        /// </summary>
        public static string Data {
            get {
                return ResourceManager.GetString("Data", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cannot save a vector that has unstored data : {0}
        /// </summary>
        public static string DataModel_Channel_VectorStore_Error {
            get {
                return ResourceManager.GetString("DataModel_Channel_VectorStore_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   The collection item hasn&apos;t father. Name is
        /// </summary>
        public static string DataModel_CollectionHaventFather_ {
            get {
                // The text ends in "Name is" with no placeholder, so callers append the name
                // themselves.
                return ResourceManager.GetString("DataModel_CollectionHaventFather_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Invalid context for relation parent-unbind/child-bind to db 
        /// </summary>
        public static string DataModel_InvalidContextForRelationParentUnbindChildBindToDb_ {
            get {
                return ResourceManager.GetString("DataModel_InvalidContextForRelationParentUnbindChildBindToDb_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Method:{0} Uri:{1} return with error:{2}
        /// </summary>
        public static string DataModel_Method0_Uri1_ReturnError2 {
            get {
                return ResourceManager.GetString("DataModel_Method0_Uri1_ReturnError2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Not  found dependent item type:{0} name{1} uri:{2} in connection{3}
        /// </summary>
        public static string DataModel_NotFoundDependentItemType0_Name1_Uri2_Connection3 {
            get {
                return ResourceManager.GetString("DataModel_NotFoundDependentItemType0_Name1_Uri2_Connection3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   The father of the collection is not a valid node. Name is
        /// </summary>
        public static string DataModel_NotValidFather_ {
            get {
                return ResourceManager.GetString("DataModel_NotValidFather_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Failed to convert the value from type &apos;{0}&apos; to the type &apos;{1}&apos;.
        /// </summary>
        public static string DataTypeConversionFailed {
            get {
                return ResourceManager.GetString("DataTypeConversionFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Data type
        /// </summary>
        public static string DataTypeLabel {
            get {
                return ResourceManager.GetString("DataTypeLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   DAT file &apos;{0}&apos; doesn&apos;t contain property &apos;{1}&apos;.
        /// </summary>
        public static string DatFile0NotContainProp1 {
            get {
                return ResourceManager.GetString("DatFile0NotContainProp1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   DAT file &apos;{0}&apos; doesn&apos;t contain vector values with name(s) &apos;{1}&apos;.
        /// </summary>
        public static string DatFile0NotContainVect1 {
            get {
                return ResourceManager.GetString("DatFile0NotContainVect1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   DAT file name is empty.
        /// </summary>
        public static string DatNameEmpty {
            get {
                return ResourceManager.GetString("DatNameEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Unit value is ignored for import but should be empty.
        /// </summary>
        public static string DatUnitShouldBeEmptyForImport {
            get {
                return ResourceManager.GetString("DatUnitShouldBeEmptyForImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Default Condition
        /// </summary>
        public static string DefaultCondition {
            get {
                return ResourceManager.GetString("DefaultCondition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Default Logical Expression
        /// </summary>
        public static string DefaultLogicalExpression {
            get {
                return ResourceManager.GetString("DefaultLogicalExpression", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Delete
        /// </summary>
        public static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Deleted source files from path: 
        /// </summary>
        public static string DeletedSourcesFilesFromPath_ {
            get {
                return ResourceManager.GetString("DeletedSourcesFilesFromPath_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Deletion failed
        /// </summary>
        public static string DeleteFailed {
            get {
                return ResourceManager.GetString("DeleteFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Delete Instance
        /// </summary>
        public static string DeleteInstanceCaption {
            get {
                return ResourceManager.GetString("DeleteInstanceCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Delete mappings
        /// </summary>
        public static string DeleteMappings {
            get {
                return ResourceManager.GetString("DeleteMappings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Delete Node(s)
        /// </summary>
        public static string DeleteNodes {
            get {
                return ResourceManager.GetString("DeleteNodes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Delete node or collection of nodes
        /// </summary>
        public static string DeleteTooltip {
            get {
                return ResourceManager.GetString("DeleteTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Deleting...
        /// </summary>
        public static string Deleting {
            get {
                return ResourceManager.GetString("Deleting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} of {1} {2} could not be deleted!
        /// </summary>
        public static string DeletionErrors {
            get {
                // This takes three arguments: the number that failed, the total, and the item
                // kind.
                return ResourceManager.GetString("DeletionErrors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Dependencies
        /// </summary>
        public static string Dependencies {
            get {
                return ResourceManager.GetString("Dependencies", resourceCulture);
            }
        }
        
        /// <summary>
        ///   dependencies for the channel: 
        /// </summary>
        public static string dependenciesforthechannel12 {
            get {
                return ResourceManager.GetString("dependenciesforthechannel12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   dependencies for the section: 
        /// </summary>
        public static string dependenciesforthesection1 {
            get {
                return ResourceManager.GetString("dependenciesforthesection1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Depends on channel:
        /// </summary>
        public static string DependsOnChannelInEquation {
            get {
                return ResourceManager.GetString("DependsOnChannelInEquation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Depends on channel{0}: {1}
        /// </summary>
        public static string DependsOnChannelInLogicalExprTitle {
            get {
                // {0} and {1} are positional. {0} sits right after "channel" with no space, so it
                // suits a suffix such as a plural ending.
                return ResourceManager.GetString("DependsOnChannelInLogicalExprTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Depends on equation channels:
        /// </summary>
        public static string DependsOnEquationChannels {
            get {
                return ResourceManager.GetString("DependsOnEquationChannels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Depends on equation{0}: {1}
        /// </summary>
        public static string DependsOnEquationTitle {
            get {
                // This follows the same two-argument layout as the channel title: a suffix
                // directly after "equation", then the list.
                return ResourceManager.GetString("DependsOnEquationTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Depends on functions:
        /// </summary>
        public static string DependsOnFunctions {
            get {
                return ResourceManager.GetString("DependsOnFunctions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Depends on function{0}: {1}
        /// </summary>
        public static string DependsOnFuncTitle {
            get {
                // This uses the same suffix-then-list layout as the other dependency titles.
                return ResourceManager.GetString("DependsOnFuncTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Descendant ambiguity
        /// </summary>
        public static string DescendantAmbiguity {
            get {
                return ResourceManager.GetString("DescendantAmbiguity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Description
        /// </summary>
        public static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Description:
        /// </summary>
        public static string DescriptionLabel {
            get {
                return ResourceManager.GetString("DescriptionLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Details
        /// </summary>
        public static string Details {
            get {
                return ResourceManager.GetString("Details", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vectors &apos;{0}&apos; and &apos;{1}&apos; have different data type.
        /// </summary>
        public static string DifferentTypeVectors_ {
            get {
                return ResourceManager.GetString("DifferentTypeVectors_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Директория недоступна
        /// </summary>
        public static string DirectoryAccessDenied {
            get {
                return ResourceManager.GetString("DirectoryAccessDenied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Dll isn&apos;t calcset&apos;s dll, {0} isn&apos;t created
        /// </summary>
        public static string DllIsNotCalcSet {
            get {
                return ResourceManager.GetString("DllIsNotCalcSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Dlls
        /// </summary>
        public static string Dlls {
            get {
                return ResourceManager.GetString("Dlls", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Documentation
        /// </summary>
        public static string Documentation {
            get {
                return ResourceManager.GetString("Documentation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Document is empty
        /// </summary>
        public static string DocumentIsEmpty {
            get {
                return ResourceManager.GetString("DocumentIsEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Down
        /// </summary>
        public static string DownButtonText {
            get {
                return ResourceManager.GetString("DownButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Do you need to save current launch project ?
        /// </summary>
        public static string DoYouWantSaveCurrentLaunchProj {
            get {
                return ResourceManager.GetString("DoYouWantSaveCurrentLaunchProj", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Do you want to delete {0} mapping(s)?
        /// </summary>
        public static string DoYouWantToDelete0Mappings {
            get {
                // {0} is the number of mappings shown in the confirmation.
                return ResourceManager.GetString("DoYouWantToDelete0Mappings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Duplicate found in function &apos;{0}&apos; in assembply &apos;{1}&apos; and in assembly &apos;{2}&apos;.
        /// </summary>
        public static string Duplicatefoundinfunction01inassembply2andinassembly {
            get {
                // This takes three arguments: the function name and the two assemblies in which it
                // was found.
                return ResourceManager.GetString("Duplicatefoundinfunction01inassembply2andinassembly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Duplicate unit directive &apos;{0}&apos; skipped from unit file &apos;{1}&apos;.
        /// </summary>
        public static string DuplicateUnitDirective01SkippedFromUnitFile2 {
            get {
                return ResourceManager.GetString("DuplicateUnitDirective01SkippedFromUnitFile2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Edit
        /// </summary>
        public static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Velocity settings for the pattern channel to be used while permutation
        /// </summary>
        public static string EditPatternValues {
            get {
                return ResourceManager.GetString("EditPatternValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Channel name validation failed [{0}]
        /// </summary>
        public static string EL_Channel_Name_Validation_Failed_0 {
            get {
                return ResourceManager.GetString("EL_Channel_Name_Validation_Failed_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Equation creation failed, because name validation fails. Equation name &apos;{0}&apos; is not a valid name
        /// </summary>
        public static string EL_Entity_Name_Validation_Failed_0 {
            get {
                return ResourceManager.GetString("EL_Entity_Name_Validation_Failed_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Copy items
        /// </summary>
        public static string ELE_ContextMenu_CopyItems {
            get {
                return ResourceManager.GetString("ELE_ContextMenu_CopyItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cut items
        /// </summary>
        public static string ELE_ContextMenu_CutItems {
            get {
                return ResourceManager.GetString("ELE_ContextMenu_CutItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Paste items
        /// </summary>
        public static string ELE_ContextMenu_PasteItems {
            get {
                return ResourceManager.GetString("ELE_ContextMenu_PasteItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Null entity
        /// </summary>
        public static string ELE_UI_Dependencies_NullEntity {
            get {
                return ResourceManager.GetString("ELE_UI_Dependencies_NullEntity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Dependency is unknown type {0}
        /// </summary>
        public static string ELE_UI_Dependency_UnknownType {
            get {
                // {0} receives the dependency type that was not recognized.
                return ResourceManager.GetString("ELE_UI_Dependency_UnknownType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Is not one of {0} {1}
        /// </summary>
        public static string ELE_UI_Dependency_WrongType {
            get {
                // This takes two arguments, which fill the "one of {0} {1}" phrase in order.
                return ResourceManager.GetString("ELE_UI_Dependency_WrongType", resourceCulture);
            }
        }
    }
}
