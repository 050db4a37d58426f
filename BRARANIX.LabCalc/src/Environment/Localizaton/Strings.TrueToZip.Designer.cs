namespace BRARANIX.LabCalc.Environment.Localizaton {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл ресурсов (.resx) и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    public partial class Strings {

        /// <summary>
        ///   Ищет локализованную строку, похожую на True.
        /// </summary>
        public static string True {
            get {
                return ResourceManager.GetString("True", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Try to insert empty Collection.
        /// </summary>
        public static string Try_to_insert_empty_Collection {
            get {
                return ResourceManager.GetString("Try_to_insert_empty_Collection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на It is not allowed to run two instances of Cache..
        /// </summary>
        public static string TwoInstanceCacheCantRun {
            get {
                return ResourceManager.GetString("TwoInstanceCacheCantRun", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Type.
        /// </summary>
        public static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Type is not Channel or Section.
        /// </summary>
        public static string Type_is_not_Channel_or_Section {
            get {
                return ResourceManager.GetString("Type_is_not_Channel_or_Section", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Type &quot;{0}&quot; cannot be converted into enumeration &quot;{1}&quot;.
        /// </summary>
        public static string TypeCannotBeConvertedIntoEnumeration {
            get {
                return ResourceManager.GetString("TypeCannotBeConvertedIntoEnumeration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на User defined parameter &quot;{0}&quot; was not specified.
        /// </summary>
        public static string UdbParameterWasNotSpecified {
            get {
                return ResourceManager.GetString("UdbParameterWasNotSpecified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unable to load vector for channel due to exception occurred on deserialization..
        /// </summary>
        public static string Unable_to_load_vector_for_channel_due_to_exception_on_deserialization {
            get {
                return ResourceManager.GetString("Unable_to_load_vector_for_channel_due_to_exception_on_deserialization", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unable to load vector for channel due to lack of permissions..
        /// </summary>
        public static string Unable_to_load_vector_for_channel_due_to_lack_of_permissions {
            get {
                return ResourceManager.GetString("Unable_to_load_vector_for_channel_due_to_lack_of_permissions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unable to save EquationLibrary because - {0}.
        /// </summary>
        public static string Unable_to_save_EquationLibrary_because {
            get {
                return ResourceManager.GetString("Unable_to_save_EquationLibrary_because", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unable to save EquationLibrary because file name is empty..
        /// </summary>
        public static string Unable_to_save_EquationLibrary_because_file_name_is_empty {
            get {
                return ResourceManager.GetString("Unable_to_save_EquationLibrary_because_file_name_is_empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unable access by reason &quot;{0}&quot;.
        /// </summary>
        public static string UnableAccessByReason0 {
            get {
                return ResourceManager.GetString("UnableAccessByReason0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unable to initialize settings for instance -
        /// 
        ///{0}.
        /// </summary>
        public static string UnableInitializeSettingsForInstance_ {
            get {
                return ResourceManager.GetString("UnableInitializeSettingsForInstance_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Undefined.
        /// </summary>
        public static string Undefined {
            get {
                return ResourceManager.GetString("Undefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Undefined entity.
        /// </summary>
        public static string UndefinedEntity {
            get {
                return ResourceManager.GetString("UndefinedEntity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Undefined entity type &quot;{0}&quot;.
        /// </summary>
        public static string UndefinedEntityType {
            get {
                return ResourceManager.GetString("UndefinedEntityType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Undefined.
        /// </summary>
        public static string UndefinedResult {
            get {
                return ResourceManager.GetString("UndefinedResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unit conversion error occurred.
        /// </summary>
        public static string UnitConversionErrorOccurred {
            get {
                return ResourceManager.GetString("UnitConversionErrorOccurred", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unit conversion from {0} to {1} could not be performed due to - &quot;{2}&quot;.
        /// </summary>
        public static string UnitConversionFrom_0_to_1_CouldNotBePerformedAndReason {
            get {
                return ResourceManager.GetString("UnitConversionFrom_0_to_1_CouldNotBePerformedAndReason", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unit database.
        /// </summary>
        public static string UnitDataBase {
            get {
                return ResourceManager.GetString("UnitDataBase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Optional Unit Database.
        /// </summary>
        public static string UnitDataBaseDescriptionText {
            get {
                return ResourceManager.GetString("UnitDataBaseDescriptionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Source unit database does not contain unit {0} attempting to read unit properties from unit database -{1}.
        /// </summary>
        public static string UnitDBNotContain {
            get {
                return ResourceManager.GetString("UnitDBNotContain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unit file &quot;{0}&quot; contains duplicate unit conversion directive. Source unit = &quot;{1}&quot;, Target unit = &quot;{2}&quot;.
        /// </summary>
        public static string UnitFile0ContainsDuplicateUnitConversionDirective12 {
            get {
                return ResourceManager.GetString("UnitFile0ContainsDuplicateUnitConversionDirective12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unit file to test:.
        /// </summary>
        public static string UnitFileForTheTest {
            get {
                return ResourceManager.GetString("UnitFileForTheTest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unit file &quot;{0}&quot; has invalid format.
        /// </summary>
        public static string UnitFileHaveInvalidHeader {
            get {
                return ResourceManager.GetString("UnitFileHaveInvalidHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unit: {0}.
        /// </summary>
        public static string UnitLabel {
            get {
                return ResourceManager.GetString("UnitLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unit Mapping.
        /// </summary>
        public static string UnitMapping {
            get {
                return ResourceManager.GetString("UnitMapping", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unit {0} is not found in the database.
        /// </summary>
        public static string UnitNotFoundInDatabase1 {
            get {
                return ResourceManager.GetString("UnitNotFoundInDatabase1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unit pair {0}, {1} not founded in TDB.
        /// </summary>
        public static string UnitPairNotFounded {
            get {
                return ResourceManager.GetString("UnitPairNotFounded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unit provider.
        /// </summary>
        public static string UnitProvider {
            get {
                return ResourceManager.GetString("UnitProvider", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unit provider {0} was initialized with errors..
        /// </summary>
        public static string UnitProvider0WasInitializedWithErrors {
            get {
                return ResourceManager.GetString("UnitProvider0WasInitializedWithErrors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unit provider assembly is not specified in application configuration file..
        /// </summary>
        public static string UnitProviderAssemblyIsNotSpecifideInConfiguration {
            get {
                return ResourceManager.GetString("UnitProviderAssemblyIsNotSpecifideInConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unit provider &quot;Dummy&quot; is used. This unit provider doesn&apos;t make any  calculation. It just leaves values as is. Conversions will be done incorrect..
        /// </summary>
        public static string UnitProviderDummy_Info {
            get {
                return ResourceManager.GetString("UnitProviderDummy_Info", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unit provider {0}.
        /// </summary>
        public static string UnitProviderInfo0 {
            get {
                return ResourceManager.GetString("UnitProviderInfo0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unit provider is not configured..
        /// </summary>
        public static string UnitProviderIsNotConfigured {
            get {
                return ResourceManager.GetString("UnitProviderIsNotConfigured", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unit provider &quot;Test&quot; is used. This unit provider doesn&apos;t make any  calculation. It just makes values in range from 0.0 till 9.9 in target unit. This unit provider should be used only for testing - no meaningful results will be produced otherwise..
        /// </summary>
        public static string UnitProviderTest_Info {
            get {
                return ResourceManager.GetString("UnitProviderTest_Info", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unit provider was not initialized due to exception occurred on initialization - {0}.
        /// </summary>
        public static string UnitProviderWasNotInitialized {
            get {
                return ResourceManager.GetString("UnitProviderWasNotInitialized", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ambiguity of using unit {0} as unit of physical dimensions {1} in mapping. It is used by unit provier in other unit pair..
        /// </summary>
        public static string UnitRelationsAmbiguityOfUnit_0_ItUsedInPhysDims_1 {
            get {
                return ResourceManager.GetString("UnitRelationsAmbiguityOfUnit_0_ItUsedInPhysDims_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Relation between units {0} and {1} not found..
        /// </summary>
        public static string UnitRelationsNotFound {
            get {
                return ResourceManager.GetString("UnitRelationsNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Units.
        /// </summary>
        public static string Units {
            get {
                return ResourceManager.GetString("Units", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unknown entity.
        /// </summary>
        public static string UnknownEntity {
            get {
                return ResourceManager.GetString("UnknownEntity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unknown error occurred.
        /// </summary>
        public static string UnknownErrorOccurred {
            get {
                return ResourceManager.GetString("UnknownErrorOccurred", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unknown error occurred -
        ///
        ///{0}.
        /// </summary>
        public static string UnknownErrorOccurred_ {
            get {
                return ResourceManager.GetString("UnknownErrorOccurred_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unknown error occurred on attempt to get stack trace - {0}.
        /// </summary>
        public static string UnknownErrorOccurredGetStackTrace {
            get {
                return ResourceManager.GetString("UnknownErrorOccurredGetStackTrace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unknown property.
        /// </summary>
        public static string UnknownProperty {
            get {
                return ResourceManager.GetString("UnknownProperty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unknown unit &quot;{0}&quot;.
        /// </summary>
        public static string UnknownUnit_ {
            get {
                return ResourceManager.GetString("UnknownUnit_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Map file contains unsaved changes. Would you like to save changes before closing the map. Choosing &apos;No&apos; option will discard all you changes..
        /// </summary>
        public static string UnsavedMapConfirmClose {
            get {
                return ResourceManager.GetString("UnsavedMapConfirmClose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Up.
        /// </summary>
        public static string UpButtonText {
            get {
                return ResourceManager.GetString("UpButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Updating finished: {0} vector indexes started with index {1}.
        /// </summary>
        public static string UpdValSliceFinishedUpdated0VectStartIndx1 {
            get {
                return ResourceManager.GetString("UpdValSliceFinishedUpdated0VectStartIndx1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Updating finished: {0} values started with index {1}.
        /// </summary>
        public static string UpdValuesFinishedUpdated0ValsStartIndx1 {
            get {
                return ResourceManager.GetString("UpdValuesFinishedUpdated0ValsStartIndx1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Uri could not be created for &quot;{0}&quot;..
        /// </summary>
        public static string UriCouldNotBeCreatedFor0 {
            get {
                return ResourceManager.GetString("UriCouldNotBeCreatedFor0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Vector of type TemporaryChannel (encapsulated URI):.
        /// </summary>
        public static string UriLabelCaption {
            get {
                return ResourceManager.GetString("UriLabelCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Used Tags.
        /// </summary>
        public static string UsedTagsLabel {
            get {
                return ResourceManager.GetString("UsedTagsLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Process was canceled by user..
        /// </summary>
        public static string User_Cansel_The_Process {
            get {
                return ResourceManager.GetString("User_Cansel_The_Process", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на User defined part of Tag {0} contains invalid characters. Only alphabet symbols, digits, &apos;-&apos;, &apos;_&apos; are allowed..
        /// </summary>
        public static string UserDefPartHasInvalidChars {
            get {
                return ResourceManager.GetString("UserDefPartHasInvalidChars", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Utility finished {0}.
        /// </summary>
        public static string UtilityFinished_ {
            get {
                return ResourceManager.GetString("UtilityFinished_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Utility started {0}.
        /// </summary>
        public static string UtilityStarted_ {
            get {
                return ResourceManager.GetString("UtilityStarted_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Validating file:.
        /// </summary>
        public static string ValidatingFile {
            get {
                return ResourceManager.GetString("ValidatingFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Validation Error.
        /// </summary>
        public static string ValidationError {
            get {
                return ResourceManager.GetString("ValidationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Validation error in map file &quot;{0}&quot;: .
        /// </summary>
        public static string ValidationErrorInMapFile0 {
            get {
                return ResourceManager.GetString("ValidationErrorInMapFile0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Validation of file {0} failed due to {1}.
        /// </summary>
        public static string ValidationMapFileFailedDueTo0 {
            get {
                return ResourceManager.GetString("ValidationMapFileFailedDueTo0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Value.
        /// </summary>
        public static string Value {
            get {
                return ResourceManager.GetString("Value", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value must be valid enumeration item..
        /// </summary>
        public static string value_must_be_valid_enumeration_item {
            get {
                return ResourceManager.GetString("value_must_be_valid_enumeration_item", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Value of property of the Channel cannot be initialized by empty value..
        /// </summary>
        public static string Value_of_property_of_the_Channel_cannot_be_initialized_by_empty_value {
            get {
                return ResourceManager.GetString("Value_of_property_of_the_Channel_cannot_be_initialized_by_empty_value", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Value of {0} exeeds range 10-100. Default value of 10 will be used..
        /// </summary>
        public static string ValueOf0ExeedsRange10to100DefaultValueOf10WillBeUsed {
            get {
                return ResourceManager.GetString("ValueOf0ExeedsRange10to100DefaultValueOf10WillBeUsed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Vector cannot be converted..
        /// </summary>
        public static string ValuesCannotBeConverted {
            get {
                return ResourceManager.GetString("ValuesCannotBeConverted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Vector values in {0} cannot be converted to {1}.
        /// </summary>
        public static string ValuesIn0CannotBeConvertedTo1 {
            get {
                return ResourceManager.GetString("ValuesIn0CannotBeConvertedTo1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Number.
        /// </summary>
        public static string ValuesViewer_ColumnNumber {
            get {
                return ResourceManager.GetString("ValuesViewer_ColumnNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Value.
        /// </summary>
        public static string ValuesViewer_ColumnValue {
            get {
                return ResourceManager.GetString("ValuesViewer_ColumnValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Plot.
        /// </summary>
        public static string ValuesViewer_PlotTabText {
            get {
                return ResourceManager.GetString("ValuesViewer_PlotTabText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Values.
        /// </summary>
        public static string ValuesViewer_ValuesTabText {
            get {
                return ResourceManager.GetString("ValuesViewer_ValuesTabText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Values Viewer {0}.
        /// </summary>
        public static string ValuesViewerTitle {
            get {
                return ResourceManager.GetString("ValuesViewerTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Variable {0} does not exists. Stencils cannot build body..
        /// </summary>
        public static string Variable0doesnotexistsstencilscannotbuildbody1 {
            get {
                return ResourceManager.GetString("Variable0doesnotexistsstencilscannotbuildbody1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Vector {0} was extended with {1} values from index {2}.
        /// </summary>
        public static string Vect0ExtendedWith12ValuesFromIndx2 {
            get {
                return ResourceManager.GetString("Vect0ExtendedWith12ValuesFromIndx2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Vectors are of different size {0} and {1}.
        /// </summary>
        public static string VectAreOfDiffSize0And1 {
            get {
                return ResourceManager.GetString("VectAreOfDiffSize0And1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Vector was not calculated because of undefined value {0} at index {1}.
        /// </summary>
        public static string VectNotCalcBecauseOfUndefVal0AtIndx1 {
            get {
                return ResourceManager.GetString("VectNotCalcBecauseOfUndefVal0AtIndx1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Vector was not uploaded..
        /// </summary>
        public static string Vector_was_not_uploaded {
            get {
                return ResourceManager.GetString("Vector_was_not_uploaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vector&apos;s internal type is different from DataType it should inherit from..
        /// </summary>
        public static string Vectors_internal_type_is_different_from {
            get {
                return ResourceManager.GetString("Vectors_internal_type_is_different_from", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Verification log can be found at {0}.
        /// </summary>
        public static string VerificationLogCanBeFoundAt0 {
            get {
                return ResourceManager.GetString("VerificationLogCanBeFoundAt0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Version.
        /// </summary>
        public static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на View.
        /// </summary>
        public static string View {
            get {
                return ResourceManager.GetString("View", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Virtual node can be created for section or channel entity only - virtual node cannot be created..
        /// </summary>
        public static string VirtualNodeCanBeCreatedForSectOrCh {
            get {
                return ResourceManager.GetString("VirtualNodeCanBeCreatedForSectOrCh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please wait ....
        /// </summary>
        public static string Wait {
            get {
                return ResourceManager.GetString("Wait", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Warning.
        /// </summary>
        public static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на DataType is DataType.Null - nothing to convert.
        /// </summary>
        public static string WARNING_Vector_DataType_is_DataType_Null_nothing_to_convert {
            get {
                return ResourceManager.GetString("WARNING_Vector_DataType_is_DataType_Null_nothing_to_convert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на DataType set to DataType.Null vector set to empty colection..
        /// </summary>
        public static string WARNING_Vector_DataType_set_to_DataType_Null_vector_set_to_empty_colection {
            get {
                return ResourceManager.GetString("WARNING_Vector_DataType_set_to_DataType_Null_vector_set_to_empty_colection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Watch.
        /// </summary>
        public static string Watch {
            get {
                return ResourceManager.GetString("Watch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Weighing.
        /// </summary>
        public static string Weighing {
            get {
                return ResourceManager.GetString("Weighing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Which has been replaced by {0}.
        /// </summary>
        public static string WhichHasBeenReplacedBy0 {
            get {
                return ResourceManager.GetString("WhichHasBeenReplacedBy0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Without connection ....
        /// </summary>
        public static string WithoutConnection_ {
            get {
                return ResourceManager.GetString("WithoutConnection_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Would you like to save your {0} equation libraries.
        /// </summary>
        public static string Would_like_to_save_your_0_equation_libraries {
            get {
                return ResourceManager.GetString("Would_like_to_save_your_0_equation_libraries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Would like to save current equation libraries?.
        /// </summary>
        public static string Wouldliketosavecurrentequationlibraries {
            get {
                return ResourceManager.GetString("Wouldliketosavecurrentequationlibraries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Would you like to exit?.
        /// </summary>
        public static string Wouldyouliketoexit {
            get {
                return ResourceManager.GetString("Wouldyouliketoexit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Write mode must be legal enum value.
        /// </summary>
        public static string Write_mode_must_be_legal_enum_value {
            get {
                return ResourceManager.GetString("Write_mode_must_be_legal_enum_value", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error writing to ini-file:
        ///
        ///file - {0}.
        ///
        ///keys = {1}.
        /// </summary>
        public static string WriteErrorToIniFile0ForKeys1 {
            get {
                return ResourceManager.GetString("WriteErrorToIniFile0ForKeys1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Expression type is not recognized..
        /// </summary>
        public static string WrongExpressionType {
            get {
                return ResourceManager.GetString("WrongExpressionType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Wrong map item at line {0}.
        /// </summary>
        public static string WrongMapItemAtLine0 {
            get {
                return ResourceManager.GetString("WrongMapItemAtLine0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на CalcSetUnitConversionSection number {0} have 0 numbers..
        /// </summary>
        public static string WrongNumbersSection {
            get {
                return ResourceManager.GetString("WrongNumbersSection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Source unit is empty or with wrong name..
        /// </summary>
        public static string WrongOrEmptySourceUnit {
            get {
                return ResourceManager.GetString("WrongOrEmptySourceUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Target unit is empty or with wrong name..
        /// </summary>
        public static string WrongOrEmptyTargetUnit {
            get {
                return ResourceManager.GetString("WrongOrEmptyTargetUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Wrong place of XML item - {0}.
        /// </summary>
        public static string WrongPlaceXML_ {
            get {
                return ResourceManager.GetString("WrongPlaceXML_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The name of Section/Channel &quot;{0}&quot; doesn&apos;t correspond to allowed format..
        /// </summary>
        public static string WrongSectionChannelFormat_ {
            get {
                return ResourceManager.GetString("WrongSectionChannelFormat_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на CalcSetSlice contains wrong start or stop value..
        /// </summary>
        public static string WrongSliceValues {
            get {
                return ResourceManager.GetString("WrongSliceValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Database of tests seems to be wrong. Check if full path and test name are correct..
        /// </summary>
        public static string WrongTDB {
            get {
                return ResourceManager.GetString("WrongTDB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на XML files ( *.xml *.XML ) | *.xml;*.XML.
        /// </summary>
        public static string XMLFileFilter {
            get {
                return ResourceManager.GetString("XMLFileFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на XMLs.
        /// </summary>
        public static string Xmls {
            get {
                return ResourceManager.GetString("Xmls", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Yes.
        /// </summary>
        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ZIP file does not exist..
        /// </summary>
        public static string ZipFileNoFound {
            get {
                return ResourceManager.GetString("ZipFileNoFound", resourceCulture);
            }
        }
    }
}
