namespace BRARANIX.LabCalc.Environment.Localizaton {
    using System;
    
    
    public partial class Strings {
        
        public static string ElementTypeIsNotSupported {
            get {
                return ResourceManager.GetString("ElementTypeIsNotSupported", resourceCulture);
            }
        }
        
        public static string ELEUI_CreateFolder {
            get {
                return ResourceManager.GetString("ELEUI_CreateFolder", resourceCulture);
            }
        }
        
        public static string ELEUI_ErrorCreatingFolder {
            get {
                return ResourceManager.GetString("ELEUI_ErrorCreatingFolder", resourceCulture);
            }
        }
        
        public static string ELEUI_Q_CreateFolderNotExist {
            get {
                return ResourceManager.GetString("ELEUI_Q_CreateFolderNotExist", resourceCulture);
            }
        }
        
        public static string ELNodeOpsCaption {
            get {
                return ResourceManager.GetString("ELNodeOpsCaption", resourceCulture);
            }
        }
        
        public static string ELNotContainChannels {
            get {
                return ResourceManager.GetString("ELNotContainChannels", resourceCulture);
            }
        }
        
        public static string ELOpsCaption {
            get {
                return ResourceManager.GetString("ELOpsCaption", resourceCulture);
            }
        }
        
        public static string ElseCondition {
            get {
                return ResourceManager.GetString("ElseCondition", resourceCulture);
            }
        }
        
        public static string ELShouldBeSaved {
            get {
                return ResourceManager.GetString("ELShouldBeSaved", resourceCulture);
            }
        }
        
        public static string ELUI_DisconnectFailed {
            get {
                return ResourceManager.GetString("ELUI_DisconnectFailed", resourceCulture);
            }
        }
        
        public static string ELUI_Patches {
            get {
                return ResourceManager.GetString("ELUI_Patches", resourceCulture);
            }
        }
        
        public static string ELUI_SCV {
            get {
                return ResourceManager.GetString("ELUI_SCV", resourceCulture);
            }
        }
        
        public static string ELUI_TreeAlreadyInitialized {
            get {
                return ResourceManager.GetString("ELUI_TreeAlreadyInitialized", resourceCulture);
            }
        }
        
        public static string EmptyAccessor {
            get {
                return ResourceManager.GetString("EmptyAccessor", resourceCulture);
            }
        }
        
        public static string EmptyChannelIdAndVectName {
            get {
                return ResourceManager.GetString("EmptyChannelIdAndVectName", resourceCulture);
            }
        }
        
        public static string EmptyChannelName {
            get {
                return ResourceManager.GetString("EmptyChannelName", resourceCulture);
            }
        }
        
        public static string EmptyCollection {
            get {
                return ResourceManager.GetString("EmptyCollection", resourceCulture);
            }
        }
        
        public static string EmptyIndexOfSLX {
            get {
                return ResourceManager.GetString("EmptyIndexOfSLX", resourceCulture);
            }
        }
        
        public static string EmptyInput {
            get {
                return ResourceManager.GetString("EmptyInput", resourceCulture);
            }
        }
        
        public static string EmptySectionName {
            get {
                return ResourceManager.GetString("EmptySectionName", resourceCulture);
            }
        }
        
        public static string Encoding {
            get {
                return ResourceManager.GetString("Encoding", resourceCulture);
            }
        }
        
        public static string Entity_type_does_not_have_property {
            get {
                return ResourceManager.GetString("Entity_type_does_not_have_property", resourceCulture);
            }
        }
        
        public static string EntityAlreadyBinded_ {
            get {
                return ResourceManager.GetString("EntityAlreadyBinded_", resourceCulture);
            }
        }
        
        public static string EntityDoesNotHaveProp {
            get {
                return ResourceManager.GetString("EntityDoesNotHaveProp", resourceCulture);
            }
        }
        
        public static string EntityHasInvalidUri_ {
            get {
                return ResourceManager.GetString("EntityHasInvalidUri_", resourceCulture);
            }
        }
        
        public static string EntityIsBoundToAnotherDb {
            get {
                return ResourceManager.GetString("EntityIsBoundToAnotherDb", resourceCulture);
            }
        }
        
        public static string EntityIsNotBoundToDbWhileCollectionIsBoundToDb {
            get {
                return ResourceManager.GetString("EntityIsNotBoundToDbWhileCollectionIsBoundToDb", resourceCulture);
            }
        }
        
        public static string EntityIsNull {
            get {
                return ResourceManager.GetString("EntityIsNull", resourceCulture);
            }
        }
        
        public static string EntityProviderDifferentFromNewValueProvider {
            get {
                return ResourceManager.GetString("EntityProviderDifferentFromNewValueProvider", resourceCulture);
            }
        }
        
        public static string Equation {
            get {
                return ResourceManager.GetString("Equation", resourceCulture);
            }
        }
        
        public static string EquationChannelLabel {
            get {
                return ResourceManager.GetString("EquationChannelLabel", resourceCulture);
            }
        }
        
        public static string EquationCollectionAddFailedReason {
            get {
                return ResourceManager.GetString("EquationCollectionAddFailedReason", resourceCulture);
            }
        }
        
        public static string EquationCollectionRemoveFailedReason {
            get {
                return ResourceManager.GetString("EquationCollectionRemoveFailedReason", resourceCulture);
            }
        }
        
        public static string EquationConditionLabel {
            get {
                return ResourceManager.GetString("EquationConditionLabel", resourceCulture);
            }
        }
        
        public static string EquationDataModel_FailedToGetInstance_ {
            get {
                return ResourceManager.GetString("EquationDataModel_FailedToGetInstance_", resourceCulture);
            }
        }
        
        public static string EquationDataModel_InvalidEquationExpression_ {
            get {
                return ResourceManager.GetString("EquationDataModel_InvalidEquationExpression_", resourceCulture);
            }
        }
        
        public static string EquationDataModel_InvalidLogicalExpression_ {
            get {
                return ResourceManager.GetString("EquationDataModel_InvalidLogicalExpression_", resourceCulture);
            }
        }
        
        public static string EquationDataModel_InvalidPatternedChannel_ {
            get {
                return ResourceManager.GetString("EquationDataModel_InvalidPatternedChannel_", resourceCulture);
            }
        }
        
        public static string EquationInLinkedConditionCannotBeEmpty {
            get {
                return ResourceManager.GetString("EquationInLinkedConditionCannotBeEmpty", resourceCulture);
            }
        }
        
        public static string EquationLabel {
            get {
                return ResourceManager.GetString("EquationLabel", resourceCulture);
            }
        }
        
        public static string EquationLibrary {
            get {
                return ResourceManager.GetString("EquationLibrary", resourceCulture);
            }
        }
        
        public static string EquationLibrary_Cannot_delete_0_because_it_dependentso1 {
            get {
                return ResourceManager.GetString("EquationLibrary_Cannot_delete_0_because_it_dependentso1", resourceCulture);
            }
        }
        
        public static string EquationLibrary_Cannot_delete_0_because_several_deps {
            get {
                return ResourceManager.GetString("EquationLibrary_Cannot_delete_0_because_several_deps", resourceCulture);
            }
        }
        
        public static string EquationLibrary_Cannotrename0becauseitjoinswith1 {
            get {
                return ResourceManager.GetString("EquationLibrary_Cannotrename0becauseitjoinswith1", resourceCulture);
            }
        }
        
        public static string EquationLibrary_DefaultCondition_Exists {
            get {
                return ResourceManager.GetString("EquationLibrary_DefaultCondition_Exists", resourceCulture);
            }
        }
        
        public static string EquationLibrary_DefaultCondition_Nested {
            get {
                return ResourceManager.GetString("EquationLibrary_DefaultCondition_Nested", resourceCulture);
            }
        }
        
        public static string EquationLibrary_Deletefailnode0existsonseverallevels1 {
            get {
                return ResourceManager.GetString("EquationLibrary_Deletefailnode0existsonseverallevels1", resourceCulture);
            }
        }
        
        public static string EquationLibrary_Itisforbiddentooverwriteanexistingfile0 {
            get {
                return ResourceManager.GetString("EquationLibrary_Itisforbiddentooverwriteanexistingfile0", resourceCulture);
            }
        }
        
        public static string EquationLibrary_Pathcannotbeapplyedtwice0 {
            get {
                return ResourceManager.GetString("EquationLibrary_Pathcannotbeapplyedtwice0", resourceCulture);
            }
        }
        
        public static string EquationLibrary_Pathisinterruptedthefileisincorrect0 {
            get {
                return ResourceManager.GetString("EquationLibrary_Pathisinterruptedthefileisincorrect0", resourceCulture);
            }
        }
        
        public static string EquationLibrary_Rename_fail_node_with_the_same_name_exists {
            get {
                return ResourceManager.GetString("EquationLibrary_Rename_fail_node_with_the_same_name_exists", resourceCulture);
            }
        }
        
        public static string EquationLibrary_Rename0Faildbecause1 {
            get {
                return ResourceManager.GetString("EquationLibrary_Rename0Faildbecause1", resourceCulture);
            }
        }
        
        public static string EquationLibrary_Renamefailnode0existsonseverallevels {
            get {
                return ResourceManager.GetString("EquationLibrary_Renamefailnode0existsonseverallevels", resourceCulture);
            }
        }
        
        public static string EquationLibrary_RenamingDeletingAndSetFatherAreNotAllowedWhetELisNotFlat {
            get {
                return ResourceManager.GetString("EquationLibrary_RenamingDeletingAndSetFatherAreNotAllowedWhetELisNotFlat", resourceCulture);
            }
        }
        
        public static string EquationLibrary_unabletodeleteexistingfile {
            get {
                return ResourceManager.GetString("EquationLibrary_unabletodeleteexistingfile", resourceCulture);
            }
        }
        
        public static string EquationLibraryEditor_0TreeNodesSelected {
            get {
                return ResourceManager.GetString("EquationLibraryEditor_0TreeNodesSelected", resourceCulture);
            }
        }
        
        public static string EquationLibraryEditor_ConfirmationDelete_0_Tags {
            get {
                return ResourceManager.GetString("EquationLibraryEditor_ConfirmationDelete_0_Tags", resourceCulture);
            }
        }
        
        public static string EquationLibraryEditor_ConfirmationFilter_0_Tags {
            get {
                return ResourceManager.GetString("EquationLibraryEditor_ConfirmationFilter_0_Tags", resourceCulture);
            }
        }
        
        public static string EquationLibraryEditor_ConfirmationFilter_Off_Tags {
            get {
                return ResourceManager.GetString("EquationLibraryEditor_ConfirmationFilter_Off_Tags", resourceCulture);
            }
        }
        
        public static string EquationLibraryEditor_ConfirmationRename_0_Tags {
            get {
                return ResourceManager.GetString("EquationLibraryEditor_ConfirmationRename_0_Tags", resourceCulture);
            }
        }
        
        public static string EquationLibraryEditor_DeleteTags {
            get {
                return ResourceManager.GetString("EquationLibraryEditor_DeleteTags", resourceCulture);
            }
        }
        
        public static string EquationLibraryEditor_FilterByTags {
            get {
                return ResourceManager.GetString("EquationLibraryEditor_FilterByTags", resourceCulture);
            }
        }
        
        public static string EquationLibraryEditor_RenameTags {
            get {
                return ResourceManager.GetString("EquationLibraryEditor_RenameTags", resourceCulture);
            }
        }
        
        public static string EquationLibraryEditorFileName {
            get {
                return ResourceManager.GetString("EquationLibraryEditorFileName", resourceCulture);
            }
        }
        
        public static string EquationLibraryEditorName {
            get {
                return ResourceManager.GetString("EquationLibraryEditorName", resourceCulture);
            }
        }
        
        public static string EquationSectionLabel {
            get {
                return ResourceManager.GetString("EquationSectionLabel", resourceCulture);
            }
        }
        
        public static string EquationSectionProviderDifferentFromNewEquationStorageProvider {
            get {
                return ResourceManager.GetString("EquationSectionProviderDifferentFromNewEquationStorageProvider", resourceCulture);
            }
        }
        
        public static string EquationStorageAttachFailedDbIsNotConnected {
            get {
                return ResourceManager.GetString("EquationStorageAttachFailedDbIsNotConnected", resourceCulture);
            }
        }
        
        public static string EquationStorageAttachFailedEntityNameIsNotDefined {
            get {
                return ResourceManager.GetString("EquationStorageAttachFailedEntityNameIsNotDefined", resourceCulture);
            }
        }
        
        public static string EquationStorageAttachFailedFatherUriIsNotWellFormed {
            get {
                return ResourceManager.GetString("EquationStorageAttachFailedFatherUriIsNotWellFormed", resourceCulture);
            }
        }
        
        public static string EquationStorageAttachFailedSomeChildEntityIsAlreadyBoundToDb {
            get {
                return ResourceManager.GetString("EquationStorageAttachFailedSomeChildEntityIsAlreadyBoundToDb", resourceCulture);
            }
        }
        
        public static string EquationStorageAttachFailedThisEntityIsAlreadyBoundToSomeDb {
            get {
                return ResourceManager.GetString("EquationStorageAttachFailedThisEntityIsAlreadyBoundToSomeDb", resourceCulture);
            }
        }
        
        public static string EquationStorageAuthorHistoryMissed {
            get {
                return ResourceManager.GetString("EquationStorageAuthorHistoryMissed", resourceCulture);
            }
        }
        
        public static string EquationStorageAuthorMissed {
            get {
                return ResourceManager.GetString("EquationStorageAuthorMissed", resourceCulture);
            }
        }
        
        public static string EquationStorageEntity_EquatinAccessorIsNull {
            get {
                return ResourceManager.GetString("EquationStorageEntity_EquatinAccessorIsNull", resourceCulture);
            }
        }
        
        public static string EquationStorageEntity_ItemCollectionIsNull {
            get {
                return ResourceManager.GetString("EquationStorageEntity_ItemCollectionIsNull", resourceCulture);
            }
        }
        
        public static string EquationStorageEntity_NoCorrectObjectInCB {
            get {
                return ResourceManager.GetString("EquationStorageEntity_NoCorrectObjectInCB", resourceCulture);
            }
        }
        
        public static string EquationStorageEntity_NoObjectByUriFound {
            get {
                return ResourceManager.GetString("EquationStorageEntity_NoObjectByUriFound", resourceCulture);
            }
        }
        
        public static string EquationStorageEntity_UriCollectionIsNull {
            get {
                return ResourceManager.GetString("EquationStorageEntity_UriCollectionIsNull", resourceCulture);
            }
        }
        
        public static string EquationStorageEntity_UriInCBIsNull {
            get {
                return ResourceManager.GetString("EquationStorageEntity_UriInCBIsNull", resourceCulture);
            }
        }
        
        public static string EquationStorageEntity_XmlStorageInCBIsNull {
            get {
                return ResourceManager.GetString("EquationStorageEntity_XmlStorageInCBIsNull", resourceCulture);
            }
        }
        
        public static string EquationStorageEntityDetachFailedEntityIsNotConnectedToDb {
            get {
                return ResourceManager.GetString("EquationStorageEntityDetachFailedEntityIsNotConnectedToDb", resourceCulture);
            }
        }
        
        public static string EquationStorageImportDirectivesExeption {
            get {
                return ResourceManager.GetString("EquationStorageImportDirectivesExeption", resourceCulture);
            }
        }
        
        public static string EquationStorageImportDirectivesInvalid {
            get {
                return ResourceManager.GetString("EquationStorageImportDirectivesInvalid", resourceCulture);
            }
        }
        
        public static string EquationStorageLabel {
            get {
                return ResourceManager.GetString("EquationStorageLabel", resourceCulture);
            }
        }
        
        public static string EquationStorageMajorHistoryMissed {
            get {
                return ResourceManager.GetString("EquationStorageMajorHistoryMissed", resourceCulture);
            }
        }
        
        public static string EquationStorageMajorMinorRevisionAuthorTtimeHistoryHaveDifferentCount {
            get {
                return ResourceManager.GetString("EquationStorageMajorMinorRevisionAuthorTtimeHistoryHaveDifferentCount", resourceCulture);
            }
        }
        
        public static string EquationStorageMajorMissed {
            get {
                return ResourceManager.GetString("EquationStorageMajorMissed", resourceCulture);
            }
        }
        
        public static string EquationStorageMinorHistoryMissed {
            get {
                return ResourceManager.GetString("EquationStorageMinorHistoryMissed", resourceCulture);
            }
        }
        
        public static string EquationStorageMinorMissed {
            get {
                return ResourceManager.GetString("EquationStorageMinorMissed", resourceCulture);
            }
        }
        
        public static string EquationStorageOutputDataTypesMissed {
            get {
                return ResourceManager.GetString("EquationStorageOutputDataTypesMissed", resourceCulture);
            }
        }
        
        public static string EquationStorageOutputNamesMissed {
            get {
                return ResourceManager.GetString("EquationStorageOutputNamesMissed", resourceCulture);
            }
        }
        
        public static string EquationStorageOutputNamesOutputUnitsOutputPermutesOutputDataTypesHaveDifferentCount {
            get {
                return ResourceManager.GetString("EquationStorageOutputNamesOutputUnitsOutputPermutesOutputDataTypesHaveDifferentCount", resourceCulture);
            }
        }
        
        public static string EquationStorageOutputPermutesMissed {
            get {
                return ResourceManager.GetString("EquationStorageOutputPermutesMissed", resourceCulture);
            }
        }
        
        public static string EquationStorageOutputUnitsMissed {
            get {
                return ResourceManager.GetString("EquationStorageOutputUnitsMissed", resourceCulture);
            }
        }
        
        public static string EquationStorageReadPropertiesFailed {
            get {
                return ResourceManager.GetString("EquationStorageReadPropertiesFailed", resourceCulture);
            }
        }
        
        public static string EquationStorageReadPropertiesFailedReason {
            get {
                return ResourceManager.GetString("EquationStorageReadPropertiesFailedReason", resourceCulture);
            }
        }
        
        public static string EquationStorageRevisionHistoryMissed {
            get {
                return ResourceManager.GetString("EquationStorageRevisionHistoryMissed", resourceCulture);
            }
        }
        
        public static string EquationStorageRevisionTextMissed {
            get {
                return ResourceManager.GetString("EquationStorageRevisionTextMissed", resourceCulture);
            }
        }
        
        public static string EquationStorageSetPropertyFailed {
            get {
                return ResourceManager.GetString("EquationStorageSetPropertyFailed", resourceCulture);
            }
        }
        
        public static string EquationStorageSetPropertyFailedReason {
            get {
                return ResourceManager.GetString("EquationStorageSetPropertyFailedReason", resourceCulture);
            }
        }
        
        public static string EquationStorageTimeHistoryParsingFailed {
            get {
                return ResourceManager.GetString("EquationStorageTimeHistoryParsingFailed", resourceCulture);
            }
        }
        
        public static string EquationStorageTimeParsingFailed {
            get {
                return ResourceManager.GetString("EquationStorageTimeParsingFailed", resourceCulture);
            }
        }
        
        public static string EquationStorageUsedTagsMissed {
            get {
                return ResourceManager.GetString("EquationStorageUsedTagsMissed", resourceCulture);
            }
        }
        
        public static string ErrLoadDatFileSeeDetails {
            get {
                return ResourceManager.GetString("ErrLoadDatFileSeeDetails", resourceCulture);
            }
        }
        
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        public static string Error_occured_when_set_channel_DataType_property_message {
            get {
                return ResourceManager.GetString("Error_occured_when_set_channel_DataType_property_message", resourceCulture);
            }
        }
        
        public static string Error_occured_when_set_channel_Unit_property_message {
            get {
                return ResourceManager.GetString("Error_occured_when_set_channel_Unit_property_message", resourceCulture);
            }
        }
        
        public static string Error_occured_when_set_Description_property_message {
            get {
                return ResourceManager.GetString("Error_occured_when_set_Description_property_message", resourceCulture);
            }
        }
        
        public static string Error_occured_when_set_Name_property_message {
            get {
                return ResourceManager.GetString("Error_occured_when_set_Name_property_message", resourceCulture);
            }
        }
        
        public static string ErrorAdding {
            get {
                return ResourceManager.GetString("ErrorAdding", resourceCulture);
            }
        }
        
        public static string ErrorDeploymentInvalidEntyAssembly_ {
            get {
                return ResourceManager.GetString("ErrorDeploymentInvalidEntyAssembly_", resourceCulture);
            }
        }
        
        public static string ErrorDeployStructureInvalid_ {
            get {
                return ResourceManager.GetString("ErrorDeployStructureInvalid_", resourceCulture);
            }
        }
        
        public static string ErrorDividing {
            get {
                return ResourceManager.GetString("ErrorDividing", resourceCulture);
            }
        }
        
        public static string ErrorExecutingCalcSet_ {
            get {
                return ResourceManager.GetString("ErrorExecutingCalcSet_", resourceCulture);
            }
        }
        
        public static string ErrorGetFiles_ {
            get {
                return ResourceManager.GetString("ErrorGetFiles_", resourceCulture);
            }
        }
        
        public static string ErrorHappensWhileValidatingThe {
            get {
                return ResourceManager.GetString("ErrorHappensWhileValidatingThe", resourceCulture);
            }
        }
        
        public static string ErrorInitialization_ {
            get {
                return ResourceManager.GetString("ErrorInitialization_", resourceCulture);
            }
        }
        
        public static string ErrorInXmlFile {
            get {
                return ResourceManager.GetString("ErrorInXmlFile", resourceCulture);
            }
        }
        
        public static string ErrorMultiplication {
            get {
                return ResourceManager.GetString("ErrorMultiplication", resourceCulture);
            }
        }
        
        public static string ErrorNoChannelsSelected {
            get {
                return ResourceManager.GetString("ErrorNoChannelsSelected", resourceCulture);
            }
        }
        
        public static string ErrorNotValidCalcSetName {
            get {
                return ResourceManager.GetString("ErrorNotValidCalcSetName", resourceCulture);
            }
        }
        
        public static string ErrorOpenDll {
            get {
                return ResourceManager.GetString("ErrorOpenDll", resourceCulture);
            }
        }
        
        public static string ErrorOpenHelp {
            get {
                return ResourceManager.GetString("ErrorOpenHelp", resourceCulture);
            }
        }
        
        public static string ErrorOpenXML {
            get {
                return ResourceManager.GetString("ErrorOpenXML", resourceCulture);
            }
        }
        
        public static string ErrorPanel {
            get {
                return ResourceManager.GetString("ErrorPanel", resourceCulture);
            }
        }
        
        public static string ErrorParsingFunction {
            get {
                return ResourceManager.GetString("ErrorParsingFunction", resourceCulture);
            }
        }
        
        public static string ErrorReadLaunchProjFile01 {
            get {
                return ResourceManager.GetString("ErrorReadLaunchProjFile01", resourceCulture);
            }
        }
        
        public static string ErrorReadVectorStacktrace {
            get {
                return ResourceManager.GetString("ErrorReadVectorStacktrace", resourceCulture);
            }
        }
        
        public static string ErrorsByArguments {
            get {
                return ResourceManager.GetString("ErrorsByArguments", resourceCulture);
            }
        }
        
        public static string ErrorSubstraction {
            get {
                return ResourceManager.GetString("ErrorSubstraction", resourceCulture);
            }
        }
        
        public static string ErrPemutingCh01 {
            get {
                return ResourceManager.GetString("ErrPemutingCh01", resourceCulture);
            }
        }
        
        public static string ErrsOcuuredWhileInitMapModelForStor1 {
            get {
                return ResourceManager.GetString("ErrsOcuuredWhileInitMapModelForStor1", resourceCulture);
            }
        }
        
        public static string ErrWhilePermutePatCh0 {
            get {
                return ResourceManager.GetString("ErrWhilePermutePatCh0", resourceCulture);
            }
        }
        
        public static string Exception {
            get {
                return ResourceManager.GetString("Exception", resourceCulture);
            }
        }
        
        public static string ExceptionOccuredSeeLogFileForTheDetails {
            get {
                return ResourceManager.GetString("ExceptionOccuredSeeLogFileForTheDetails", resourceCulture);
            }
        }
        
        public static string Execute {
            get {
                return ResourceManager.GetString("Execute", resourceCulture);
            }
        }
        
        public static string ExecutionCancellation {
            get {
                return ResourceManager.GetString("ExecutionCancellation", resourceCulture);
            }
        }
        
        public static string ExecutionFailed {
            get {
                return ResourceManager.GetString("ExecutionFailed", resourceCulture);
            }
        }
        
        public static string Executor_Cannot_resolve_argument_0_1 {
            get {
                return ResourceManager.GetString("Executor_Cannot_resolve_argument_0_1", resourceCulture);
            }
        }
        
        public static string Executor_Cannot_resolve_encoding_0 {
            get {
                return ResourceManager.GetString("Executor_Cannot_resolve_encoding_0", resourceCulture);
            }
        }
        
        public static string Executor_process_start_error_0 {
            get {
                return ResourceManager.GetString("Executor_process_start_error_0", resourceCulture);
            }
        }
        
        public static string Executor_StartTrackerServer {
            get {
                return ResourceManager.GetString("Executor_StartTrackerServer", resourceCulture);
            }
        }
        
        public static string Executor_The_file_system_is_missing_the_necessary_executables_0 {
            get {
                return ResourceManager.GetString("Executor_The_file_system_is_missing_the_necessary_executables_0", resourceCulture);
            }
        }
        
        public static string Executor_TrackerServerFailed {
            get {
                return ResourceManager.GetString("Executor_TrackerServerFailed", resourceCulture);
            }
        }
        
        public static string Executor_TrackerServerIsRunning {
            get {
                return ResourceManager.GetString("Executor_TrackerServerIsRunning", resourceCulture);
            }
        }
        
        public static string ExecutorCommandLine {
            get {
                return ResourceManager.GetString("ExecutorCommandLine", resourceCulture);
            }
        }
        
        public static string ExecutorCommandLinedescriptionText {
            get {
                return ResourceManager.GetString("ExecutorCommandLinedescriptionText", resourceCulture);
            }
        }
        
        public static string ExecutorDefaultValues {
            get {
                return ResourceManager.GetString("ExecutorDefaultValues", resourceCulture);
            }
        }
        
        public static string ExecutorErrorAppNotFound {
            get {
                return ResourceManager.GetString("ExecutorErrorAppNotFound", resourceCulture);
            }
        }
        
        public static string ExecutorHelp {
            get {
                return ResourceManager.GetString("ExecutorHelp", resourceCulture);
            }
        }
        
        public static string ExecutorLog0NotExist {
            get {
                return ResourceManager.GetString("ExecutorLog0NotExist", resourceCulture);
            }
        }
        
        public static string ExecutorParameters {
            get {
                return ResourceManager.GetString("ExecutorParameters", resourceCulture);
            }
        }
        
        public static string ExecutorTaskNotRecognized {
            get {
                return ResourceManager.GetString("ExecutorTaskNotRecognized", resourceCulture);
            }
        }
        
        public static string ExecutorTaskNotRecognized_ {
            get {
                return ResourceManager.GetString("ExecutorTaskNotRecognized_", resourceCulture);
            }
        }
        
        public static string ExecutorTaskStarted {
            get {
                return ResourceManager.GetString("ExecutorTaskStarted", resourceCulture);
            }
        }
        
        public static string ExecutorTaskStep {
            get {
                return ResourceManager.GetString("ExecutorTaskStep", resourceCulture);
            }
        }
        
        public static string ExecutorTerminated {
            get {
                return ResourceManager.GetString("ExecutorTerminated", resourceCulture);
            }
        }
        
        public static string ExecutorTerminatedDetails {
            get {
                return ResourceManager.GetString("ExecutorTerminatedDetails", resourceCulture);
            }
        }
        
        public static string ExecutorTime {
            get {
                return ResourceManager.GetString("ExecutorTime", resourceCulture);
            }
        }
        
        public static string Exit {
            get {
                return ResourceManager.GetString("Exit", resourceCulture);
            }
        }
        
        public static string ExitApplicationCancelledByUser {
            get {
                return ResourceManager.GetString("ExitApplicationCancelledByUser", resourceCulture);
            }
        }
        
        public static string Expand {
            get {
                return ResourceManager.GetString("Expand", resourceCulture);
            }
        }
        
        public static string ExplanationNotKnown {
            get {
                return ResourceManager.GetString("ExplanationNotKnown", resourceCulture);
            }
        }
        
        public static string Export {
            get {
                return ResourceManager.GetString("Export", resourceCulture);
            }
        }
        
        public static string ExporterDefaultValues {
            get {
                return ResourceManager.GetString("ExporterDefaultValues", resourceCulture);
            }
        }
        
        public static string ExporterHelp {
            get {
                return ResourceManager.GetString("ExporterHelp", resourceCulture);
            }
        }
        
        public static string ExporterLog0NotExist {
            get {
                return ResourceManager.GetString("ExporterLog0NotExist", resourceCulture);
            }
        }
        
        public static string ExportErrorDiffNumValues {
            get {
                return ResourceManager.GetString("ExportErrorDiffNumValues", resourceCulture);
            }
        }
        
        public static string ExportErrorDiffNumValuesChannel {
            get {
                return ResourceManager.GetString("ExportErrorDiffNumValuesChannel", resourceCulture);
            }
        }
        
        public static string ExportErrorDiffNumValuesSection {
            get {
                return ResourceManager.GetString("ExportErrorDiffNumValuesSection", resourceCulture);
            }
        }
        
        public static string ExportErrorInvalidValues {
            get {
                return ResourceManager.GetString("ExportErrorInvalidValues", resourceCulture);
            }
        }
        
        public static string ExportErrorNoChannels {
            get {
                return ResourceManager.GetString("ExportErrorNoChannels", resourceCulture);
            }
        }
        
        public static string ExportErrorNoTest {
            get {
                return ResourceManager.GetString("ExportErrorNoTest", resourceCulture);
            }
        }
        
        public static string ExportErrorNoValuesInSection {
            get {
                return ResourceManager.GetString("ExportErrorNoValuesInSection", resourceCulture);
            }
        }
        
        public static string ExportErrorPreDefColInvalidChName {
            get {
                return ResourceManager.GetString("ExportErrorPreDefColInvalidChName", resourceCulture);
            }
        }
        
        public static string ExportErrorPreDefColInvalidType {
            get {
                return ResourceManager.GetString("ExportErrorPreDefColInvalidType", resourceCulture);
            }
        }
        
        public static string ExportErrorPreDefColInvalidVal {
            get {
                return ResourceManager.GetString("ExportErrorPreDefColInvalidVal", resourceCulture);
            }
        }
        
        public static string ExportErrorPreDefColNotFound {
            get {
                return ResourceManager.GetString("ExportErrorPreDefColNotFound", resourceCulture);
            }
        }
        
        public static string ExportErrorPropNameNotResolved {
            get {
                return ResourceManager.GetString("ExportErrorPropNameNotResolved", resourceCulture);
            }
        }
        
        public static string ExporterWarningMissingChannels {
            get {
                return ResourceManager.GetString("ExporterWarningMissingChannels", resourceCulture);
            }
        }
        
        public static string ExportFailed_ {
            get {
                return ResourceManager.GetString("ExportFailed_", resourceCulture);
            }
        }
        
        public static string ExportFinished_ {
            get {
                return ResourceManager.GetString("ExportFinished_", resourceCulture);
            }
        }
        
        public static string ExportFolder {
            get {
                return ResourceManager.GetString("ExportFolder", resourceCulture);
            }
        }
        
        public static string ExportFolderDescriptionText {
            get {
                return ResourceManager.GetString("ExportFolderDescriptionText", resourceCulture);
            }
        }
        
        public static string ExportMappingFile {
            get {
                return ResourceManager.GetString("ExportMappingFile", resourceCulture);
            }
        }
        
        public static string ExportMappingFileDescriptionText {
            get {
                return ResourceManager.GetString("ExportMappingFileDescriptionText", resourceCulture);
            }
        }
        
        public static string ExportNoDirectory {
            get {
                return ResourceManager.GetString("ExportNoDirectory", resourceCulture);
            }
        }
        
        public static string ExportNoSuchData {
            get {
                return ResourceManager.GetString("ExportNoSuchData", resourceCulture);
            }
        }
        
        public static string ExportNotCollected_ {
            get {
                return ResourceManager.GetString("ExportNotCollected_", resourceCulture);
            }
        }
        
        public static string ExportParameters {
            get {
                return ResourceManager.GetString("ExportParameters", resourceCulture);
            }
        }
        
        public static string ExportStarted_ {
            get {
                return ResourceManager.GetString("ExportStarted_", resourceCulture);
            }
        }
        
        public static string ExportTime {
            get {
                return ResourceManager.GetString("ExportTime", resourceCulture);
            }
        }
        
        public static string ExportTracingChannelsWritten {
            get {
                return ResourceManager.GetString("ExportTracingChannelsWritten", resourceCulture);
            }
        }
    }
}
