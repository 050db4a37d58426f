namespace BRARANIX.LabCalc.Environment.Localizaton {
    using System;
    
    
    public partial class Strings {
          
        /// <summary>
        ///   Ищет локализованную строку, похожую на Value of the key {0} was ignored because of its absence in the Mapping Manager map file..
        /// </summary>
        public static string ImportWarningKeyAfterChannels {
            get {
                return ResourceManager.GetString("ImportWarningKeyAfterChannels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The specified key {0} was ignored because of its absence in the specified Mapping Manager map file..
        /// </summary>
        public static string ImportWarningKeyAfterUnits {
            get {
                return ResourceManager.GetString("ImportWarningKeyAfterUnits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Mapping Manager map file is not found. The mapping file {0} does not exists..
        /// </summary>
        public static string ImportWarningMapFileNotFound {
            get {
                return ResourceManager.GetString("ImportWarningMapFileNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Several map files are detected. It is expected that only one map file can exist for the import data set..
        /// </summary>
        public static string ImportWarningMultipleMapFiles {
            get {
                return ResourceManager.GetString("ImportWarningMultipleMapFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на There are several values linked to the key {0} found in the files : {1}. Only one value is allowed from one file. The import operation cannot be continued. Please update the MAP file. The Import operation cannot be continued..
        /// </summary>
        public static string ImportWarningMultKeyValues {
            get {
                return ResourceManager.GetString("ImportWarningMultKeyValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на There are several values linked to the attribute or vector {0} found in the .dat : {1}. Only one vector or attribute from one file is allowed. The import operation cannot be continued. Please update the MAP file. The Import operation cannot be continued..
        /// </summary>
        public static string ImportWarningMultPropValues {
            get {
                return ResourceManager.GetString("ImportWarningMultPropValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Not found an instence of a key.
        /// </summary>
        public static string ImportWarningNoKeyValue {
            get {
                return ResourceManager.GetString("ImportWarningNoKeyValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Mapping Manager map file is not indicated. No dataset can be imported without this.
        /// </summary>
        public static string ImportWarningNoMapFile {
            get {
                return ResourceManager.GetString("ImportWarningNoMapFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The specified key {0} is not unique in the Mapping Manager map file..
        /// </summary>
        public static string ImportWarningNonUniqueKey {
            get {
                return ResourceManager.GetString("ImportWarningNonUniqueKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The map file is the attribute MPFORMATVERSION or its value is invalid. Only 4.2.0.N map files are supported. Please create a new map file. No dataset can be available for LabCalc..
        /// </summary>
        public static string ImportWarningNoValidMapFile {
            get {
                return ResourceManager.GetString("ImportWarningNoValidMapFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на There are {0} attributes with names NumberOfChannels in the files {1}. Probably the map file is not unique for the files. No dataset can be available for LabCalc..
        /// </summary>
        public static string ImportWarningNumChannelsToUnits {
            get {
                return ResourceManager.GetString("ImportWarningNumChannelsToUnits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на There are {0} attributes with number of units found in the files {1}. Probably this map file is not unique for the data source . No dataset can be available for LabCalc..
        /// </summary>
        public static string ImportWarningNumUnitsToChannels {
            get {
                return ResourceManager.GetString("ImportWarningNumUnitsToChannels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The attribute found with a mapped name in the files: {0} .. 
        /// </summary>
        public static string ImportWarningOneDuplAttrName {
            get {
                return ResourceManager.GetString("ImportWarningOneDuplAttrName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на One .dat file contains several signals (vectors) with the same name {0} at line {1}. Only the last one is used..
        /// </summary>
        public static string ImportWarningOneDuplVector {
            get {
                return ResourceManager.GetString("ImportWarningOneDuplVector", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Several .dat files contain vector with the same name {0}. It can be valid case if the order of the .dat files in the source are provided by the source itself. Otherwise only he last one is used..
        /// </summary>
        public static string ImportWarningOneDuplVectorInTwoDatFiles {
            get {
                return ResourceManager.GetString("ImportWarningOneDuplVectorInTwoDatFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на KEY={0} contains two equality in substring : {1}. Only one equality is allowed for MPImport. Please, update the map file..
        /// </summary>
        public static string ImportWarningParseMultipleEquality {
            get {
                return ResourceManager.GetString("ImportWarningParseMultipleEquality", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Not found any instence.
        /// </summary>
        public static string ImportWarningValueNotFound {
            get {
                return ResourceManager.GetString("ImportWarningValueNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Property {0} Specified value {1} is invalid.
        /// </summary>
        public static string Incompatible_property_0_value_1 {
            get {
                return ResourceManager.GetString("Incompatible_property_0_value_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The connection string cannot be empty..
        /// </summary>
        public static string Incorrect_empty_connection_string {
            get {
                return ResourceManager.GetString("Incorrect_empty_connection_string", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Incorrect uri : {0}.
        /// </summary>
        public static string Incorrect_uri_0 {
            get {
                return ResourceManager.GetString("Incorrect_uri_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Incorrect uri : {0} of the {1} parameter.
        /// </summary>
        public static string Incorrect_uri_0_of_the_1_parameter {
            get {
                return ResourceManager.GetString("Incorrect_uri_0_of_the_1_parameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Incorrect option value ({1}) for option &quot;{0}&quot;.
        /// </summary>
        public static string IncorrectOption1Value0 {
            get {
                return ResourceManager.GetString("IncorrectOption1Value0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на File path must be an absolute file path..
        /// </summary>
        public static string IncorrectPath {
            get {
                return ResourceManager.GetString("IncorrectPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Info.
        /// </summary>
        public static string Info {
            get {
                return ResourceManager.GetString("Info", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The existing LabCalc instance should be used as a source..
        /// </summary>
        public static string InitCondition {
            get {
                return ResourceManager.GetString("InitCondition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на . Inner Message: {0}.
        /// </summary>
        public static string InnerMessage_ {
            get {
                return ResourceManager.GetString("InnerMessage_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на in physical dimension of {0}.
        /// </summary>
        public static string InPhysicalDimentionOf0 {
            get {
                return ResourceManager.GetString("InPhysicalDimentionOf0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на InProgress.
        /// </summary>
        public static string InProgress {
            get {
                return ResourceManager.GetString("InProgress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на In progress.
        /// </summary>
        public static string InProgressToolTip {
            get {
                return ResourceManager.GetString("InProgressToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Input.
        /// </summary>
        public static string Input {
            get {
                return ResourceManager.GetString("Input", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Input vector to cast is empty. Cast operation aborted..
        /// </summary>
        public static string InputVectorToCastIsNull {
            get {
                return ResourceManager.GetString("InputVectorToCastIsNull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Insert values operation failed due to target property is not a collection..
        /// </summary>
        public static string InsertValues_operation_failed_property_is_not_a_collection {
            get {
                return ResourceManager.GetString("InsertValues_operation_failed_property_is_not_a_collection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Instance.
        /// </summary>
        public static string Instance {
            get {
                return ResourceManager.GetString("Instance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The instance {0} cannot be created . Already exist..
        /// </summary>
        public static string InstanceAlreadyExist {
            get {
                return ResourceManager.GetString("InstanceAlreadyExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The contents of the LabCalc instance is:{0}{0}.
        /// </summary>
        public static string InstanceContents {
            get {
                return ResourceManager.GetString("InstanceContents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The instance {0} cannot be created .  
        ///Error: {1}.
        /// </summary>
        public static string InstanceCreateErr {
            get {
                return ResourceManager.GetString("InstanceCreateErr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The instance {0} already exists and will be overwritten.{1}Do you want to continue?.
        /// </summary>
        public static string InstanceExistOwerwrite {
            get {
                return ResourceManager.GetString("InstanceExistOwerwrite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The instance is invalid. The reference is null or type of instance does not inherit ILabCalcInstance..
        /// </summary>
        public static string InstanceIsNull {
            get {
                return ResourceManager.GetString("InstanceIsNull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Instance name.
        /// </summary>
        public static string InstanceName {
            get {
                return ResourceManager.GetString("InstanceName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Instance name cannot be empty and it must contain an alpha character.
        ///Only A-Z, a-z, 0-9, dash, back slash, forward slash, underline, dollar sign, and period are allowed characters..
        /// </summary>
        public static string InstanceNameCannotBeEmpty {
            get {
                return ResourceManager.GetString("InstanceNameCannotBeEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Instance name contains invalid char(s).
        ///Only A-Z, a-z, 0-9, dash, back slash, forward slash, underline, dollar sign, and period are allowed characters..
        /// </summary>
        public static string InstanceNameInvalid {
            get {
                return ResourceManager.GetString("InstanceNameInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The name of the instance is not specified..
        /// </summary>
        public static string InstanceNameIsNotSpecified {
            get {
                return ResourceManager.GetString("InstanceNameIsNotSpecified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0} instance.
        /// </summary>
        public static string InstanceNameTemplate {
            get {
                return ResourceManager.GetString("InstanceNameTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The instance {0} is invalid.{1}it does not contains CSD and DTC files..
        /// </summary>
        public static string InstanceNotContainCSD {
            get {
                return ResourceManager.GetString("InstanceNotContainCSD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The instance {0} is invalid. It does not contains ELF file..
        /// </summary>
        public static string InstanceNotContainELF {
            get {
                return ResourceManager.GetString("InstanceNotContainELF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The name of an LabCalc instance. The instance name can be changed here in the (project) context menu or in the editor..
        /// </summary>
        public static string InstancePropertyDescriptionText {
            get {
                return ResourceManager.GetString("InstancePropertyDescriptionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на LabCalc instances.
        /// </summary>
        public static string Instances {
            get {
                return ResourceManager.GetString("Instances", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The type of instance of LabCalc does not contain property "{0}" of the requested type {1}..
        /// </summary>
        public static string InstanceTypeHasntSpecifiedPropertyInDicrionary_ {
            get {
                return ResourceManager.GetString("InstanceTypeHasntSpecifiedPropertyInDicrionary_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на \&lt;missing text&gt;\.
        /// </summary>
        public static string InstName {
            get {
                return ResourceManager.GetString("InstName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The name of the assembly must not contain spaces or beginning with a numeral..
        /// </summary>
        public static string InvalidAssemblyName {
            get {
                return ResourceManager.GetString("InvalidAssemblyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Equation is invalid. Valid equation is &lt;functionname&gt;&quot;=&quot;&lt;functionDeclaration&gt;; &lt;functionname&gt;&quot;=&quot;&lt;functionDeclaration&gt;....
        /// </summary>
        public static string InvalidEquation {
            get {
                return ResourceManager.GetString("InvalidEquation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid expression.
        /// </summary>
        public static string InvalidExpression {
            get {
                return ResourceManager.GetString("InvalidExpression", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid file path: {0}.
        /// </summary>
        public static string InvalidFilePath0 {
            get {
                return ResourceManager.GetString("InvalidFilePath0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Collection data model contains invalid value of Index = {0}..
        /// </summary>
        public static string InvalidIndexForCollectionDataModel_ {
            get {
                return ResourceManager.GetString("InvalidIndexForCollectionDataModel_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на LabCalc name is invalid: {0}.
        /// </summary>
        public static string InvalidLCName0 {
            get {
                return ResourceManager.GetString("InvalidLCName0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Logical expressions: Invalid logical expression..
        /// </summary>
        public static string InvalidLogicalExpression {
            get {
                return ResourceManager.GetString("InvalidLogicalExpression", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на DatName field is empty for map item. Please fill the DatName field. .
        /// </summary>
        public static string InvalidMapItemDatNameIsEmpty {
            get {
                return ResourceManager.GetString("InvalidMapItemDatNameIsEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на LCName field is empty for map item..
        /// </summary>
        public static string InvalidMapItemLCNameIsEmpty {
            get {
                return ResourceManager.GetString("InvalidMapItemLCNameIsEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error when selecting a channel using the {0} pattern - wrong number of arguments, valid number is 8..
        /// </summary>
        public static string InvalidNumberOfArguments0InParameterArgsSouldBe8 {
            get {
                return ResourceManager.GetString("InvalidNumberOfArguments0InParameterArgsSouldBe8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid operation  supports RAM case only..
        /// </summary>
        public static string InvalidOperationSupportsRAMCaseOnly {
            get {
                return ResourceManager.GetString("InvalidOperationSupportsRAMCaseOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на An invalid result values ({0}) have been found at the index {1}..
        /// </summary>
        public static string InvalidResultValues0FountInIndx1 {
            get {
                return ResourceManager.GetString("InvalidResultValues0FountInIndx1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Vector index {0} does not exists in the data collection..
        /// </summary>
        public static string InvalidVectorIndex_ {
            get {
                return ResourceManager.GetString("InvalidVectorIndex_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The {0} host is not reachable.
        ///Try to check your network connection..
        /// </summary>
        public static string IsNotReachableHost {
            get {
                return ResourceManager.GetString("IsNotReachableHost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The operation cannot be completed as the item is referenced in one or more other items. Please correct this and try again. 
        ///Show the item refernces?.
        /// </summary>
        public static string ItemHaveDepens {
            get {
                return ResourceManager.GetString("ItemHaveDepens", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Custom data accessor returns zero properties..
        /// </summary>
        public static string ITestDataAccessorGetPropertiesReturnZero_ {
            get {
                return ResourceManager.GetString("ITestDataAccessorGetPropertiesReturnZero_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Mapping Manager map file found..
        /// </summary>
        public static string ITestImporter_MapFileFound {
            get {
                return ResourceManager.GetString("ITestImporter_MapFileFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Key {0} has invalid value {1}. Default value {2} is used instead..
        /// </summary>
        public static string Key0HasInvalidValue1DefaultValue2IsUsedInstead {
            get {
                return ResourceManager.GetString("Key0HasInvalidValue1DefaultValue2IsUsedInstead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error handling keyboard input cancelled.
        /// </summary>
        public static string KeyboardInputHandlingError {
            get {
                return ResourceManager.GetString("KeyboardInputHandlingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на LabCalc.
        /// </summary>
        public static string LabCalc {
            get {
                return ResourceManager.GetString("LabCalc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на LabCalc channel file (*.ccl)|*.ccl|All files|*.*.
        /// </summary>
        public static string LabCalcChannelFilter {
            get {
                return ResourceManager.GetString("LabCalcChannelFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The LabCalc instance is invalid because the data folder does not contain the instance names set in the specified folder :{0}.
        /// </summary>
        public static string LabCalcDataFolderNotContainInstance0 {
            get {
                return ResourceManager.GetString("LabCalcDataFolderNotContainInstance0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на LabCalc names.
        /// </summary>
        public static string LabCalcName {
            get {
                return ResourceManager.GetString("LabCalcName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на LabCalc patterns.
        /// </summary>
        public static string LabCalcPatterns {
            get {
                return ResourceManager.GetString("LabCalcPatterns", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на LabCalc source.
        /// </summary>
        public static string LabCalcSource {
            get {
                return ResourceManager.GetString("LabCalcSource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на LabCalc units.
        /// </summary>
        public static string LabCalcUnit {
            get {
                return ResourceManager.GetString("LabCalcUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Latest status.
        /// </summary>
        public static string LatestStatus {
            get {
                return ResourceManager.GetString("LatestStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Whether the last calculation run succeeded or not. The status is reset when the LabCalc instance is loaded..
        /// </summary>
        public static string LatestStatusDescriptionText {
            get {
                return ResourceManager.GetString("LatestStatusDescriptionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Launch Pad.
        /// </summary>
        public static string LaunchPad {
            get {
                return ResourceManager.GetString("LaunchPad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на All Instances.
        /// </summary>
        public static string LaunchPadAllInstances {
            get {
                return ResourceManager.GetString("LaunchPadAllInstances", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unable to close the Launch Pad because there is a LabCalc process already running for project: {0}. Please close this instance of LabCalc and try again..
        /// </summary>
        public static string LaunchPadCannotCloseDueToRunningPrject0 {
            get {
                return ResourceManager.GetString("LaunchPadCannotCloseDueToRunningPrject0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unable to create new Project {0}{1}.
        /// </summary>
        public static string LaunchPadCannotCreateProject0Error1 {
            get {
                return ResourceManager.GetString("LaunchPadCannotCreateProject0Error1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unable to open Project, invalid file type {0}.
        ///{1}.
        /// </summary>
        public static string LaunchPadCannotReadProject0Error1 {
            get {
                return ResourceManager.GetString("LaunchPadCannotReadProject0Error1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unable to save Project {0}{1}.
        /// </summary>
        public static string LaunchPadCannotSaveProject0Error1 {
            get {
                return ResourceManager.GetString("LaunchPadCannotSaveProject0Error1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The following DLL file is missing and may prevent the LabCalc executable from starting : {0}.There is also a possibility that the file is accidentally or maliciously deleted by an unknown program..
        /// </summary>
        public static string LaunchPadDllFileDoesNotExist0 {
            get {
                return ResourceManager.GetString("LaunchPadDllFileDoesNotExist0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на DLL File missing.
        /// </summary>
        public static string LaunchPadDllFileMissing {
            get {
                return ResourceManager.GetString("LaunchPadDllFileMissing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Calculation (*.log).
        /// </summary>
        public static string LaunchPadLogCalculationFile {
            get {
                return ResourceManager.GetString("LaunchPadLogCalculationFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Clean (*.log).
        /// </summary>
        public static string LaunchPadLogCleanFile {
            get {
                return ResourceManager.GetString("LaunchPadLogCleanFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Executor (*.log).
        /// </summary>
        public static string LaunchPadLogExecutorFile {
            get {
                return ResourceManager.GetString("LaunchPadLogExecutorFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Export (*.log).
        /// </summary>
        public static string LaunchPadLogExportFile {
            get {
                return ResourceManager.GetString("LaunchPadLogExportFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The following Log file does not exist and will be created when the LabCalc instance is run: {0}.
        /// </summary>
        public static string LaunchPadLogFileDoesNotExist {
            get {
                return ResourceManager.GetString("LaunchPadLogFileDoesNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Log File missing.
        /// </summary>
        public static string LaunchPadLogFileMissing {
            get {
                return ResourceManager.GetString("LaunchPadLogFileMissing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Import (*.log).
        /// </summary>
        public static string LaunchPadLogImportFile {
            get {
                return ResourceManager.GetString("LaunchPadLogImportFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на No logging.
        /// </summary>
        public static string LaunchPadLogLevel0 {
            get {
                return ResourceManager.GetString("LaunchPadLogLevel0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Log errors and warnings.
        /// </summary>
        public static string LaunchPadLogLevel1 {
            get {
                return ResourceManager.GetString("LaunchPadLogLevel1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Log errors, warnings and informative messages.
        /// </summary>
        public static string LaunchPadLogLevel2 {
            get {
                return ResourceManager.GetString("LaunchPadLogLevel2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Log everything.
        /// </summary>
        public static string LaunchPadLogLevel3 {
            get {
                return ResourceManager.GetString("LaunchPadLogLevel3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на New Project....
        /// </summary>
        public static string LaunchPadNewProject {
            get {
                return ResourceManager.GetString("LaunchPadNewProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на New Project....
        /// </summary>
        public static string LaunchPadNewProjectTip {
            get {
                return ResourceManager.GetString("LaunchPadNewProjectTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Open Project....
        /// </summary>
        public static string LaunchPadOpenProject {
            get {
                return ResourceManager.GetString("LaunchPadOpenProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Open Project....
        /// </summary>
        public static string LaunchPadOpenProjectTip {
            get {
                return ResourceManager.GetString("LaunchPadOpenProjectTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Recent projects.
        /// </summary>
        public static string LaunchPadRecentProjects {
            get {
                return ResourceManager.GetString("LaunchPadRecentProjects", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Settings.
        /// </summary>
        public static string LaunchPadSettings {
            get {
                return ResourceManager.GetString("LaunchPadSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку заголовка Launch Pad.
        /// </summary>
        public static string LaunchPadTitle0 {
            get {
                return ResourceManager.GetString("LaunchPadTitle0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Tracker File (*.xml).
        /// </summary>
        public static string LaunchPadTrackerFile {
            get {
                return ResourceManager.GetString("LaunchPadTrackerFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Layers.
        /// </summary>
        public static string LayersCaption {
            get {
                return ResourceManager.GetString("LayersCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Layers.
        /// </summary>
        public static string LayersLabel {
            get {
                return ResourceManager.GetString("LayersLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Layers ({0}).
        /// </summary>
        public static string LayersWithCounter {
            get {
                return ResourceManager.GetString("LayersWithCounter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на LabCalc name is empty. Please fill the LabCalc name..
        /// </summary>
        public static string LCNameEmpty {
            get {
                return ResourceManager.GetString("LCNameEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на LabCalc name of the permanent channel : {0} must have no argument! . The operation cannot be continued.
        /// </summary>
        public static string LCNameOfPermCh0NoArguments {
            get {
                return ResourceManager.GetString("LCNameOfPermCh0NoArguments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на LCPat name is empty. Please fill LCPat name..
        /// </summary>
        public static string LCPatNameEmpty {
            get {
                return ResourceManager.GetString("LCPatNameEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на LCUnit and DatUnit values are not empty. Please massage the Mapping Manager map file to put one of the fields empty..
        /// </summary>
        public static string LCUnitAndDatUnitInOneItem {
            get {
                return ResourceManager.GetString("LCUnitAndDatUnitInOneItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на LCUnit should be empty for export. Clear this field..
        /// </summary>
        public static string LCUnitShouldBeEmptyForExport {
            get {
                return ResourceManager.GetString("LCUnitShouldBeEmptyForExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Library Editor.
        /// </summary>
        public static string LibraryEditor {
            get {
                return ResourceManager.GetString("LibraryEditor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Open &apos;{0}&apos; instance.
        /// </summary>
        public static string LibraryEditorOpenInstance {
            get {
                return ResourceManager.GetString("LibraryEditorOpenInstance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Library name.
        /// </summary>
        public static string LibraryName {
            get {
                return ResourceManager.GetString("LibraryName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на LabCalc instance with such name and directory name already exists. Please, enter a different name..
        /// </summary>
        public static string LibraryNameDuplicate {
            get {
                return ResourceManager.GetString("LibraryNameDuplicate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на LabCalc name is invalid. Please enter a valid name.
        ///  
        ///The first character of the name must be a letter.
        ///The rest character may be letters and numbers..
        /// </summary>
        public static string LibraryNameInvalid {
            get {
                return ResourceManager.GetString("LibraryNameInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на LabCalc path is invalid. Please enter a valid path, for example: C:\TEMP.
        /// </summary>
        public static string LibraryPathInvalid {
            get {
                return ResourceManager.GetString("LibraryPathInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to add the specified path to the search path of LabCalc executable for licensing capability. File: {0}.
        /// </summary>
        public static string LicenseErrorAddSearchPathForDll0 {
            get {
                return ResourceManager.GetString("LicenseErrorAddSearchPathForDll0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to get {0} method from {1} loaded Dll..
        /// </summary>
        public static string LicenseErrorGetDelegate0FromLicenseDll1 {
            get {
                return ResourceManager.GetString("LicenseErrorGetDelegate0FromLicenseDll1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на License dll not found on specified path: {0}..
        /// </summary>
        public static string LicenseErrorLicenseDllNotFound0 {
            get {
                return ResourceManager.GetString("LicenseErrorLicenseDllNotFound0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The licensing dll is not loaded locally: {0}..
        /// </summary>
        public static string LicenseErrorLicenseDllNotLoaded0 {
            get {
                return ResourceManager.GetString("LicenseErrorLicenseDllNotLoaded0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на License validation Check.
        /// </summary>
        public static string LicenseValidation {
            get {
                return ResourceManager.GetString("LicenseValidation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Link.
        /// </summary>
        public static string Link {
            get {
                return ResourceManager.GetString("Link", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Link.
        /// </summary>
        public static string LinkComboLabel {
            get {
                return ResourceManager.GetString("LinkComboLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на List of input data files is empty. Nothing is loaded..
        /// </summary>
        public static string ListOfInputDataFilesIsEmpty {
            get {
                return ResourceManager.GetString("ListOfInputDataFilesIsEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Loaded files does not contain input property or vector: {0}.
        /// </summary>
        public static string LoadedFilesDoesNotContainPropOrVect0 {
            get {
                return ResourceManager.GetString("LoadedFilesDoesNotContainPropOrVect0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Loading....
        /// </summary>
        public static string Loading {
            get {
                return ResourceManager.GetString("Loading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Loading Calc Set Generation Form....
        /// </summary>
        public static string LoadingCalcSetGenerationForm {
            get {
                return ResourceManager.GetString("LoadingCalcSetGenerationForm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Loading Library....
        /// </summary>
        public static string LoadingLibrary {
            get {
                return ResourceManager.GetString("LoadingLibrary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Loading Tracker file....
        /// </summary>
        public static string LoadingTrackerFile {
            get {
                return ResourceManager.GetString("LoadingTrackerFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Could not write error message to the log..
        /// </summary>
        public static string Log_CouldNotWriteErrorMessageToLog {
            get {
                return ResourceManager.GetString("Log_CouldNotWriteErrorMessageToLog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на StackTrace:.
        /// </summary>
        public static string Log_StackTrace {
            get {
                return ResourceManager.GetString("Log_StackTrace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The LabCalc log file does not contain a description for this log..
        /// </summary>
        public static string Log_TheLogDescriptionIsNotAvailable {
            get {
                return ResourceManager.GetString("Log_TheLogDescriptionIsNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на An unexpected error occurred in LabCalc..
        /// </summary>
        public static string Log_UnexpectedErrorOccurred {
            get {
                return ResourceManager.GetString("Log_UnexpectedErrorOccurred", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на An unexpected error occurred in LabCalc.
        ///Please refer to the {0} for more details..
        /// </summary>
        public static string Log_UnexpectedErrorOccurredPleaseReferToThe0ForMoreDetails {
            get {
                return ResourceManager.GetString("Log_UnexpectedErrorOccurredPleaseReferToThe0ForMoreDetails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на An unexpected exception occurred in LabCalc..
        /// </summary>
        public static string Log_UnexpectedExceptionOccurred {
            get {
                return ResourceManager.GetString("Log_UnexpectedExceptionOccurred", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на An unknown error occurred in LabCalc..
        /// </summary>
        public static string Log_UnknownErrorOccurred {
            get {
                return ResourceManager.GetString("Log_UnknownErrorOccurred", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Logical expression.
        /// </summary>
        public static string LogicalExpression {
            get {
                return ResourceManager.GetString("LogicalExpression", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Logical expression.
        /// </summary>
        public static string LogicalExprlabel {
            get {
                return ResourceManager.GetString("LogicalExprlabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Log level.
        /// </summary>
        public static string LogLevel {
            get {
                return ResourceManager.GetString("LogLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The level of information that is displayed in the log. The values are listed between 0 and 3, 0 being the lowest level (critical issues only) and 3 being the highest level (everything)..
        /// </summary>
        public static string LogLevelDescriptionText {
            get {
                return ResourceManager.GetString("LogLevelDescriptionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error List.
        /// </summary>
        public static string MainEditorForm_BarToggle_ErrorPanelTitle {
            get {
                return ResourceManager.GetString("MainEditorForm_BarToggle_ErrorPanelTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error List.
        /// </summary>
        public static string MainEditorForm_ErrorPanelTitle {
            get {
                return ResourceManager.GetString("MainEditorForm_ErrorPanelTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Settings.
        /// </summary>
        public static string MainMenuSettingsCaption {
            get {
                return ResourceManager.GetString("MainMenuSettingsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на LabCalc GUI.
        /// </summary>
        public static string MainWindow {
            get {
                return ResourceManager.GetString("MainWindow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error while check duplications: {0}.
        /// </summary>
        public static string MAMDuplicationFound_ {
            get {
                return ResourceManager.GetString("MAMDuplicationFound_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error while load assembly from file: {0}.
        /// </summary>
        public static string MAMErrorLoadAssembly_ {
            get {
                return ResourceManager.GetString("MAMErrorLoadAssembly_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error while read attribute: {0}.
        /// </summary>
        public static string MAMErrorReadingFunctions_ {
            get {
                return ResourceManager.GetString("MAMErrorReadingFunctions_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на No paths passed as argument to the constructor.
        /// </summary>
        public static string MAMNoPathsPassed {
            get {
                return ResourceManager.GetString("MAMNoPathsPassed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error while check ambiguity: {0}.
        /// </summary>
        public static string MAMShortNameAmbiguityFound_ {
            get {
                return ResourceManager.GetString("MAMShortNameAmbiguityFound_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Map file has duplication of DatName ({0}) at line {1}.
        /// </summary>
        public static string MapDuplForDatName0AtLine1 {
            get {
                return ResourceManager.GetString("MapDuplForDatName0AtLine1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Map file has duplication in LCName ({0}) and DatName ({1}) at line {2}.
        /// </summary>
        public static string MapDuplForLCName0AndDatName1AtLine2 {
            get {
                return ResourceManager.GetString("MapDuplForLCName0AndDatName1AtLine2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Map file has duplication of LCName ({0}) at line {1}.
        /// </summary>
        public static string MapDuplForLCName0AtLine1 {
            get {
                return ResourceManager.GetString("MapDuplForLCName0AtLine1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Map file: {0} has no map items..
        /// </summary>
        public static string MapFile0HasNoMapItems {
            get {
                return ResourceManager.GetString("MapFile0HasNoMapItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Map file: {0} contains invalid duplicate for mapping {1}..
        /// </summary>
        public static string MapFile0InvalidDuplicateDatName1 {
            get {
                return ResourceManager.GetString("MapFile0InvalidDuplicateDatName1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Map file: {0} contains invalid duplicate for mapping {1}..
        /// </summary>
        public static string MapFile0InvalidDuplicateLCName1 {
            get {
                return ResourceManager.GetString("MapFile0InvalidDuplicateLCName1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Map file already contains mapping for {0} ..
        /// </summary>
        public static string MapFileAlreadyContainsMappingFor0 {
            get {
                return ResourceManager.GetString("MapFileAlreadyContainsMappingFor0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Map file.
        /// </summary>
        public static string MapFileDescr {
            get {
                return ResourceManager.GetString("MapFileDescr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Map item for this channel - {0}, vector - {1} is already exists..
        /// </summary>
        public static string MapItemForChan0AndVect1Exists {
            get {
                return ResourceManager.GetString("MapItemForChan0AndVect1Exists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Map item for {0}is in invalid format..
        /// </summary>
        public static string MapItemForLCName0InvalidFormat {
            get {
                return ResourceManager.GetString("MapItemForLCName0InvalidFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Mapping configuration with LCName - {0} is empty..
        /// </summary>
        public static string MapItemIsEmpty {
            get {
                return ResourceManager.GetString("MapItemIsEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Map item is not valid for the operation..
        /// </summary>
        public static string MapItemNotValid {
            get {
                return ResourceManager.GetString("MapItemNotValid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Valid for export.
        /// </summary>
        public static string MapItemValidForExport {
            get {
                return ResourceManager.GetString("MapItemValidForExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Valid for import.
        /// </summary>
        public static string MapItemValidForImport {
            get {
                return ResourceManager.GetString("MapItemValidForImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Mapping.
        /// </summary>
        public static string Mapping {
            get {
                return ResourceManager.GetString("Mapping", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на End element expected at line {0} but found: . {1}.
        /// </summary>
        public static string MappingErrorEndElemExpected {
            get {
                return ResourceManager.GetString("MappingErrorEndElemExpected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Exception in line {0}.
        ///Inner Message: {1}.
        /// </summary>
        public static string MappingErrorException {
            get {
                return ResourceManager.GetString("MappingErrorException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Trying to deserialize an invalid file type.
        /// </summary>
        public static string MappingErrorInvalidFileExt {
            get {
                return ResourceManager.GetString("MappingErrorInvalidFileExt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid map element.
        /// </summary>
        public static string MappingErrorInvalidMapElem {
            get {
                return ResourceManager.GetString("MappingErrorInvalidMapElem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на An error was loaded while loading file.
        /// </summary>
        public static string MappingErrorInvalidMapFileAnyError {
            get {
                return ResourceManager.GetString("MappingErrorInvalidMapFileAnyError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid map file element at line {0} for element &lt;Map&gt;&lt;/Map&gt;..
        /// </summary>
        public static string MappingErrorInvalidMapFileElem {
            get {
                return ResourceManager.GetString("MappingErrorInvalidMapFileElem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid multiple elements &lt;Map&gt;&lt;/Map&gt; for a single item at line {0}..
        /// </summary>
        public static string MappingErrorInvalidMapFileElemMult {
            get {
                return ResourceManager.GetString("MappingErrorInvalidMapFileElemMult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid multiple elements &lt;MapFile&gt;&lt;/MapFile&gt;..
        /// </summary>
        public static string MappingErrorInvalidMapFileElemOfAll {
            get {
                return ResourceManager.GetString("MappingErrorInvalidMapFileElemOfAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid map file found. Unable to retrieve map items..
        /// </summary>
        public static string MappingErrorInvalidMapFileText {
            get {
                return ResourceManager.GetString("MappingErrorInvalidMapFileText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error: {0}.
        /// </summary>
        public static string MappingErrors0 {
            get {
                return ResourceManager.GetString("MappingErrors0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unexpected end of file reached.
        /// </summary>
        public static string MappingErrorUnexpectedEndOfFile {
            get {
                return ResourceManager.GetString("MappingErrorUnexpectedEndOfFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Mapping File.
        /// </summary>
        public static string MappingFile {
            get {
                return ResourceManager.GetString("MappingFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Map file {0} was saved successfully..
        /// </summary>
        public static string MappingFile0WasSavedSuccessfully {
            get {
                return ResourceManager.GetString("MappingFile0WasSavedSuccessfully", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Map file have {0} mapping errors..
        /// </summary>
        public static string MappingFileHave0MappingErrs {
            get {
                return ResourceManager.GetString("MappingFileHave0MappingErrs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Map file location.
        /// </summary>
        public static string MappingFileLocation {
            get {
                return ResourceManager.GetString("MappingFileLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Map file name.
        /// </summary>
        public static string MappingFileName {
            get {
                return ResourceManager.GetString("MappingFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Mapping does not allowed for this pattern: {0}. Single mapping item does not allowed when for data source LC Patterns is defined in unitaddresslayout.xml..
        /// </summary>
        public static string MappingForPatrn0NotAllowed {
            get {
                return ResourceManager.GetString("MappingForPatrn0NotAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на MapFile does not exists in the instance anymore. Please save the map file and reopen the editor to continue..
        /// </summary>
        public static string MappingNoFile {
            get {
                return ResourceManager.GetString("MappingNoFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Mapping.
        /// </summary>
        public static string Mappings {
            get {
                return ResourceManager.GetString("Mappings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Existing map file found. Open the map file to start editing.
        ///Please, leave this field empty to create a new map file..
        /// </summary>
        public static string Mappings01 {
            get {
                return ResourceManager.GetString("Mappings01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Validation of mapping file failed. Errors: {0}. Warnings : {1}.
        /// </summary>
        public static string MappingValidationFailedErrors0Warnings1 {
            get {
                return ResourceManager.GetString("MappingValidationFailedErrors0Warnings1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Map file warnings are {0}.
        /// </summary>
        public static string MappingWarnings0 {
            get {
                return ResourceManager.GetString("MappingWarnings0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Match entire text.
        /// </summary>
        public static string MatchEntireText {
            get {
                return ResourceManager.GetString("MatchEntireText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Set up UDB Parameter File....
        /// </summary>
        public static string MenuItemSetupUDBParameter {
            get {
                return ResourceManager.GetString("MenuItemSetupUDBParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Method {0} from {1} returned errors : {2}.
        /// </summary>
        public static string MethodReturnedErrors {
            get {
                return ResourceManager.GetString("MethodReturnedErrors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Method returned error: {0}.
        /// </summary>
        public static string MethodReturnError_ {
            get {
                return ResourceManager.GetString("MethodReturnError_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ms.
        /// </summary>
        public static string MillisecondsAbbreviation {
            get {
                return ResourceManager.GetString("MillisecondsAbbreviation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на No error message is given..
        /// </summary>
        public static string MissedErrorMessage {
            get {
                return ResourceManager.GetString("MissedErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The collection data model does not contain specified index : {0}..
        /// </summary>
        public static string MissedIndex {
            get {
                return ResourceManager.GetString("MissedIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Multiple Selection.
        /// </summary>
        public static string MultipleSelectionPropertiesControl {
            get {
                return ResourceManager.GetString("MultipleSelectionPropertiesControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Name of {0} is invalid..
        /// </summary>
        public static string Name_OfEntityInvalid {
            get {
                return ResourceManager.GetString("Name_OfEntityInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Name.
        /// </summary>
        public static string NameCaption {
            get {
                return ResourceManager.GetString("NameCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Name.
        /// </summary>
        public static string NameLabel {
            get {
                return ResourceManager.GetString("NameLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Name is not available..
        /// </summary>
        public static string NameNotAvailable {
            get {
                return ResourceManager.GetString("NameNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Name of property "{0}" is empty..
        /// </summary>
        public static string NameOfPropIsEmpty {
            get {
                return ResourceManager.GetString("NameOfPropIsEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Name of vector named {0} is empty..
        /// </summary>
        public static string NameOfVectIsEmpty {
            get {
                return ResourceManager.GetString("NameOfVectIsEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Value parsing error, Name must be a valid double..
        /// </summary>
        public static string NameSetterFailedValueParsingError {
            get {
                return ResourceManager.GetString("NameSetterFailedValueParsingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The value of the Name field should not be empty; operation is cancelled..
        /// </summary>
        public static string NameSetterFailedValueShouldNotBeEmpty {
            get {
                return ResourceManager.GetString("NameSetterFailedValueShouldNotBeEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Name is undefined..
        /// </summary>
        public static string NameUndefined {
            get {
                return ResourceManager.GetString("NameUndefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на New.
        /// </summary>
        public static string New {
            get {
                return ResourceManager.GetString("New", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на New {0}.
        /// </summary>
        public static string NewEntity {
            get {
                return ResourceManager.GetString("NewEntity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на New item.
        /// </summary>
        public static string NewItem {
            get {
                return ResourceManager.GetString("NewItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на New.
        /// </summary>
        public static string NewLibButtonTooltip {
            get {
                return ResourceManager.GetString("NewLibButtonTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на New LabCalc File.
        /// </summary>
        public static string NewLibraryFile {
            get {
                return ResourceManager.GetString("NewLibraryFile", resourceCulture);
            }
        }
    }
}
