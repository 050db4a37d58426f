namespace BRARANIX.LabCalc.Environment.Localizaton {
    using System;
    
    
    public partial class Strings {
        
        /// <summary>
        ///   Looks up a localized string similar to New....
        /// </summary>
        public static string NewThreeDots {
            get {
                return ResourceManager.GetString("NewThreeDots", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The UDB parameter is set to {0}..
        /// </summary>
        public static string NewUDBParameter_0 {
            get {
                return ResourceManager.GetString("NewUDBParameter_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No calculation set XML was found in the resources..
        /// </summary>
        public static string NoCalcSetXmlWasFoundInResources {
            get {
                return ResourceManager.GetString("NoCalcSetXmlWasFoundInResources", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is no channel {0} in the storage {1}..
        /// </summary>
        public static string NoChannel0InStorage1 {
            get {
                return ResourceManager.GetString("NoChannel0InStorage1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The node represents a real entity..
        /// </summary>
        public static string NodeRepresentsRealEntity {
            get {
                return ResourceManager.GetString("NodeRepresentsRealEntity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No types derived from {0} were found..
        /// </summary>
        public static string NoDerivedTypes {
            get {
                return ResourceManager.GetString("NoDerivedTypes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is no document to flatten..
        /// </summary>
        public static string NoDocumentToFlatten {
            get {
                return ResourceManager.GetString("NoDocumentToFlatten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No equation entity containing &apos;{0}&apos; was found in {1}..
        /// </summary>
        public static string NoEquationEntityContaining0WereFoundIn1 {
            get {
                return ResourceManager.GetString("NoEquationEntityContaining0WereFoundIn1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No functions found..
        /// </summary>
        public static string NoFunctionsFound {
            get {
                return ResourceManager.GetString("NoFunctionsFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No import will be performed because an existing test is recalculated..
        /// </summary>
        public static string NoImportWillBePerformedDueToRecalculatingExistingTest {
            get {
                return ResourceManager.GetString("NoImportWillBePerformedDueToRecalculatingExistingTest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is no map item for the channel {0}..
        /// </summary>
        public static string NoMapItemForChan0 {
            get {
                return ResourceManager.GetString("NoMapItemForChan0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is no map item for the property {0} and the channel {1}..
        /// </summary>
        public static string NoMapItemForProp0AndCh1 {
            get {
                return ResourceManager.GetString("NoMapItemForProp0AndCh1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is no map item for the property or vector {0}..
        /// </summary>
        public static string NoMapItemForPropOrVect0 {
            get {
                return ResourceManager.GetString("NoMapItemForPropOrVect0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        public static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There are no output channels in the section {0} in the calculation set {1}..
        /// </summary>
        public static string NoOutputChInSect0InCalcSet1 {
            get {
                return ResourceManager.GetString("NoOutputChInSect0InCalcSet1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No pattern channel {0} for the permuted channel {1} was found in the storage {2}..
        /// </summary>
        public static string NoPatrCh0ForPermCh1FoundInStor2 {
            get {
                return ResourceManager.GetString("NoPatrCh0ForPermCh1FoundInStor2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No property section name {0} was found in the configuration..
        /// </summary>
        public static string NoPropSectNameFoundInConfig {
            get {
                return ResourceManager.GetString("NoPropSectNameFoundInConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is no regular or permuted channel {0} in the storage {1}..
        /// </summary>
        public static string NoRegularOrPermutedCh0InStorage1 {
            get {
                return ResourceManager.GetString("NoRegularOrPermutedCh0InStorage1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There are no saved tests in the instance {0}..
        /// </summary>
        public static string NoSavedTetsInInstance0 {
            get {
                return ResourceManager.GetString("NoSavedTetsInInstance0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is no section {0} in the test {1}..
        /// </summary>
        public static string NoSect0InTest1 {
            get {
                return ResourceManager.GetString("NoSect0InTest1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is no section {0} in the storage {1}..
        /// </summary>
        public static string NoSection0InStorage1 {
            get {
                return ResourceManager.GetString("NoSection0InStorage1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to N/A.
        /// </summary>
        public static string NotAvailable {
            get {
                return ResourceManager.GetString("NotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No files found for import. {0}.
        /// </summary>
        public static string NotFoundFilesForImport_ {
            get {
                return ResourceManager.GetString("NotFoundFilesForImport_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nothing.
        /// </summary>
        public static string Nothing {
            get {
                return ResourceManager.GetString("Nothing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nothing to preset. .
        /// </summary>
        public static string NothingPreset {
            get {
                return ResourceManager.GetString("NothingPreset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nothing to delete..
        /// </summary>
        public static string NothingToDelete {
            get {
                return ResourceManager.GetString("NothingToDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nothing to search..
        /// </summary>
        public static string NothingToSearch {
            get {
                return ResourceManager.GetString("NothingToSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The data type {0} is not implemented..
        /// </summary>
        public static string NotImplementedDataType_ {
            get {
                return ResourceManager.GetString("NotImplementedDataType_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file {0} does not match: the line &apos;{2}&apos; has {1} columns instead of {3}..
        /// </summary>
        public static string NotMatchingFileImport_ {
            get {
                return ResourceManager.GetString("NotMatchingFileImport_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nullable value types are not supported by the vector..
        /// </summary>
        public static string NotSupportedNullableValueTypeByVector {
            get {
                return ResourceManager.GetString("NotSupportedNullableValueTypeByVector", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &apos;{0}&apos; is not a valid encoding name..
        /// </summary>
        public static string NotValidEncodingName {
            get {
                return ResourceManager.GetString("NotValidEncodingName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is no unit provider for the equation storage..
        /// </summary>
        public static string NoUnitProviderForEquationStorage {
            get {
                return ResourceManager.GetString("NoUnitProviderForEquationStorage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No URI is defined..
        /// </summary>
        public static string NoUri_ {
            get {
                return ResourceManager.GetString("NoUri_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No valid URI: {0}.
        /// </summary>
        public static string NoValidUri_ {
            get {
                return ResourceManager.GetString("NoValidUri_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No valid URI was found: {0}.
        /// </summary>
        public static string NoValidUriFound {
            get {
                return ResourceManager.GetString("NoValidUriFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No vector section name {0} was found in the configuration..
        /// </summary>
        public static string NoVectSectNameFoundInConfig {
            get {
                return ResourceManager.GetString("NoVectSectNameFoundInConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to null.
        /// </summary>
        public static string Null {
            get {
                return ResourceManager.GetString("Null", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calculation sets.
        /// </summary>
        public static string OFCSNodeText {
            get {
                return ResourceManager.GetString("OFCSNodeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Equation libraries.
        /// </summary>
        public static string OFELNodeText {
            get {
                return ResourceManager.GetString("OFELNodeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The offset {0} exceeds the vector size {1}..
        /// </summary>
        public static string OffsetExceedsVectorSize {
            get {
                return ResourceManager.GetString("OffsetExceedsVectorSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        public static string OKButtonText {
            get {
                return ResourceManager.GetString("OKButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Only one .dat name is allowed, actually {0}..
        /// </summary>
        public static string OneDatNameAllowedActually0 {
            get {
                return ResourceManager.GetString("OneDatNameAllowedActually0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Only one .dat unit is allowed, actually {0}..
        /// </summary>
        public static string OneDatUnitAllowedActually0 {
            get {
                return ResourceManager.GetString("OneDatUnitAllowedActually0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Only one LabCalc name is allowed, actually {0}..
        /// </summary>
        public static string OneLCNameAllowedActually0 {
            get {
                return ResourceManager.GetString("OneLCNameAllowedActually0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Only one LabCalc pattern name is allowed, actually {0}..
        /// </summary>
        public static string OneLCPatNameAllowedActually0 {
            get {
                return ResourceManager.GetString("OneLCPatNameAllowedActually0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Only one LabCalc unit is allowed, actually {0}..
        /// </summary>
        public static string OneLCUnitAllowedActually0 {
            get {
                return ResourceManager.GetString("OneLCUnitAllowedActually0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open.
        /// </summary>
        public static string Open {
            get {
                return ResourceManager.GetString("Open", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open equation library.
        /// </summary>
        public static string Open_Equation_library {
            get {
                return ResourceManager.GetString("Open_Equation_library", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open.
        /// </summary>
        public static string OpenButtonText {
            get {
                return ResourceManager.GetString("OpenButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No files are selected..
        /// </summary>
        public static string OpenEL_NoFilesSelected {
            get {
                return ResourceManager.GetString("OpenEL_NoFilesSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open.
        /// </summary>
        public static string OpenELTitle {
            get {
                return ResourceManager.GetString("OpenELTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot open the file {0}..
        /// </summary>
        public static string OpenFileError {
            get {
                return ResourceManager.GetString("OpenFileError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Instances.
        /// </summary>
        public static string OpenFormInstancesColTitle {
            get {
                return ResourceManager.GetString("OpenFormInstancesColTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Opening the launch project.
        /// </summary>
        public static string OpeningProject {
            get {
                return ResourceManager.GetString("OpeningProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open test file.
        /// </summary>
        public static string OpenTestFile {
            get {
                return ResourceManager.GetString("OpenTestFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select the test folder.
        /// </summary>
        public static string OpenTestFolder {
            get {
                return ResourceManager.GetString("OpenTestFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} Operation error in the vector of the channel {1}.
        /// </summary>
        public static string OperationErrInVector {
            get {
                return ResourceManager.GetString("OperationErrInVector", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Options.
        /// </summary>
        public static string Options {
            get {
                return ResourceManager.GetString("Options", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The option {0} has no value..
        /// </summary>
        public static string OptionWithoutValue_ {
            get {
                return ResourceManager.GetString("OptionWithoutValue_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Output.
        /// </summary>
        public static string Output {
            get {
                return ResourceManager.GetString("Output", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Panels.
        /// </summary>
        public static string Panels {
            get {
                return ResourceManager.GetString("Panels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The parameter {0} has the value &apos;{1}&apos; with invalid characters for a file name..
        /// </summary>
        public static string Parameter0HasValue1WithInvalidCharactersForFile {
            get {
                return ResourceManager.GetString("Parameter0HasValue1WithInvalidCharactersForFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The parameter {0} has the value &apos;{1}&apos; with invalid characters for a path..
        /// </summary>
        public static string Parameter0HasValue1WithInvalidCharactersForPath {
            get {
                return ResourceManager.GetString("Parameter0HasValue1WithInvalidCharactersForPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The parameter {0} is specified more than once..
        /// </summary>
        public static string ParameterIsSpecifiedMoreThanOnce_ {
            get {
                return ResourceManager.GetString("ParameterIsSpecifiedMoreThanOnce_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The parent entity is null..
        /// </summary>
        public static string ParentEntityIsNull {
            get {
                return ResourceManager.GetString("ParentEntityIsNull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is more than one delimiter &apos;{1}&apos; in the expression &apos;{0}&apos;..
        /// </summary>
        public static string Parser_MoreThanOneDelimeterInExpression_ {
            get {
                return ResourceManager.GetString("Parser_MoreThanOneDelimeterInExpression_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is no separator in &apos;{0}&apos;..
        /// </summary>
        public static string Parser_NoSeparator_ {
            get {
                return ResourceManager.GetString("Parser_NoSeparator_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &apos;{0}&apos; is not a valid string: the expected format is Section:Channel..
        /// </summary>
        public static string Parser_NotValidString_ {
            get {
                return ResourceManager.GetString("Parser_NotValidString_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The input parameter is empty..
        /// </summary>
        public static string ParserEmptyInputParameter {
            get {
                return ResourceManager.GetString("ParserEmptyInputParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid channel name..
        /// </summary>
        public static string ParserInvalidChannelName {
            get {
                return ResourceManager.GetString("ParserInvalidChannelName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The math assembly manager is not initialized..
        /// </summary>
        public static string ParserMathAssemblyManagetIsNotInitialized {
            get {
                return ResourceManager.GetString("ParserMathAssemblyManagetIsNotInitialized", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is no such function: {0}.
        /// </summary>
        public static string ParserNoSuchFunction_ {
            get {
                return ResourceManager.GetString("ParserNoSuchFunction_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The expression is not valid..
        /// </summary>
        public static string ParserNotValidExpression {
            get {
                return ResourceManager.GetString("ParserNotValidExpression", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} (line {1}, position {2}).
        /// </summary>
        public static string ParsingErrCoord {
            get {
                return ResourceManager.GetString("ParsingErrCoord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parsing failed: {0}.
        /// </summary>
        public static string ParsingFailed_ {
            get {
                return ResourceManager.GetString("ParsingFailed_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The expression &apos;{0}&apos; is invalid: {1}.
        /// </summary>
        public static string Paser_InvalidExpression {
            get {
                return ResourceManager.GetString("Paser_InvalidExpression", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paste from the clipboard failed: {0}.
        /// </summary>
        public static string PasteFromClipboardFailed {
            get {
                return ResourceManager.GetString("PasteFromClipboardFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Path.
        /// </summary>
        public static string Path {
            get {
                return ResourceManager.GetString("Path", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The path {0} obtained from the calculation set definition file name does not exist..
        /// </summary>
        public static string Path0ObtaindedFromCalcSetDefinitionFileNameDoesNotExist {
            get {
                return ResourceManager.GetString("Path0ObtaindedFromCalcSetDefinitionFileNameDoesNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The path {0} obtained from the calculation set name does not exist..
        /// </summary>
        public static string Path0ObtaindedFromCalcSetNameDoesNotExist {
            get {
                return ResourceManager.GetString("Path0ObtaindedFromCalcSetNameDoesNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pattern arguments ({0}).
        /// </summary>
        public static string PatternArguments {
            get {
                return ResourceManager.GetString("PatternArguments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pattern arguments.
        /// </summary>
        public static string PatternArgumentsTitle {
            get {
                return ResourceManager.GetString("PatternArgumentsTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patterned equation channel.
        /// </summary>
        public static string PatternedEquationChannel {
            get {
                return ResourceManager.GetString("PatternedEquationChannel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pattern name.
        /// </summary>
        public static string PatternName {
            get {
                return ResourceManager.GetString("PatternName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pattern values.
        /// </summary>
        public static string PatternValues {
            get {
                return ResourceManager.GetString("PatternValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The permutation arguments were changed. Some of the mappings will be lost. Continue?.
        /// </summary>
        public static string PermutArgsWereChangedSomeOfMapWillBeLost {
            get {
                return ResourceManager.GetString("PermutArgsWereChangedSomeOfMapWillBeLost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Permutation.
        /// </summary>
        public static string PermutationCaption {
            get {
                return ResourceManager.GetString("PermutationCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The permutation was interrupted: {0}.
        /// </summary>
        public static string PermutationInterruptedWithMes0 {
            get {
                return ResourceManager.GetString("PermutationInterruptedWithMes0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The reference to the mapping node cannot be null..
        /// </summary>
        public static string PermutationReferenceToMappingNodeCantBeNull {
            get {
                return ResourceManager.GetString("PermutationReferenceToMappingNodeCantBeNull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Permute.
        /// </summary>
        public static string PermuteLabel {
            get {
                return ResourceManager.GetString("PermuteLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Permuting the patterned channels....
        /// </summary>
        public static string PermutingPatternedChannels {
            get {
                return ResourceManager.GetString("PermutingPatternedChannels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The persistence value should be 0 or 1..
        /// </summary>
        public static string PersistanceValueShouldBe0Or1 {
            get {
                return ResourceManager.GetString("PersistanceValueShouldBe0Or1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please wait.
        /// </summary>
        public static string PleaseWait {
            get {
                return ResourceManager.GetString("PleaseWait", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The position must be less than the length of the vector..
        /// </summary>
        public static string Position_must_be_less_then_length_of_the_vector {
            get {
                return ResourceManager.GetString("Position_must_be_less_then_length_of_the_vector", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The position must be a non-negative integer value..
        /// </summary>
        public static string Position_must_be_non_negative_integer_value {
            get {
                return ResourceManager.GetString("Position_must_be_non_negative_integer_value", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Possible arguments: .
        /// </summary>
        public static string PossibleArguments_ {
            get {
                return ResourceManager.GetString("PossibleArguments_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Press OK to continue creating the map file..
        /// </summary>
        public static string PressOkToContinueCreateMapFile {
            get {
                return ResourceManager.GetString("PressOkToContinueCreateMapFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calculation Tracker.
        /// </summary>
        public static string ProductNameCalculationTracker {
            get {
                return ResourceManager.GetString("ProductNameCalculationTracker", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The project {0} does not contain the section [{1}]..
        /// </summary>
        public static string Project0NotContainSect1 {
            get {
                return ResourceManager.GetString("Project0NotContainSect1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The project should be saved before the execution..
        /// </summary>
        public static string ProjShouldBeSavedBeforeExecution {
            get {
                return ResourceManager.GetString("ProjShouldBeSavedBeforeExecution", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The property {0} cannot exist in a RAM storage..
        /// </summary>
        public static string PropCantExistInRAMStor_0 {
            get {
                return ResourceManager.GetString("PropCantExistInRAMStor_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Properties.
        /// </summary>
        public static string Properties {
            get {
                return ResourceManager.GetString("Properties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The property with the number {0} is empty..
        /// </summary>
        public static string Property_with_number_empty {
            get {
                return ResourceManager.GetString("Property_with_number_empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} is not defined for the property name {1}..
        /// </summary>
        public static string PropertyKindNotDefinedForPropertyName_ {
            get {
                return ResourceManager.GetString("PropertyKindNotDefinedForPropertyName_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The property value should not be empty..
        /// </summary>
        public static string PropertyValueShouldNotBeEmpty {
            get {
                return ResourceManager.GetString("PropertyValueShouldNotBeEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The property {0} is not supported by {1}..
        /// </summary>
        public static string PropNotSupportedBy_01 {
            get {
                return ResourceManager.GetString("PropNotSupportedBy_01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The property or vector {0} was not found..
        /// </summary>
        public static string PropOrVect0NotFound {
            get {
                return ResourceManager.GetString("PropOrVect0NotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear the list of .dat files?.
        /// </summary>
        public static string QClearExtDatFilesList {
            get {
                return ResourceManager.GetString("QClearExtDatFilesList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove the file {0} from the list?.
        /// </summary>
        public static string QRemoveFile0FromList {
            get {
                return ResourceManager.GetString("QRemoveFile0FromList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error reading from ini-file:
        ///
        ///file - {0}.
        ///
        ///keys = {1}.
        /// </summary>
        public static string ReadErrorFromIniFile0ForKeys1 {
            get {
                return ResourceManager.GetString("ReadErrorFromIniFile0ForKeys1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reading the value for the key {0} caused an exception: {1}.
        /// </summary>
        public static string Reading_value_for_key_caused_an_exception {
            get {
                return ResourceManager.GetString("Reading_value_for_key_caused_an_exception", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recalculate.
        /// </summary>
        public static string Recalculate {
            get {
                return ResourceManager.GetString("Recalculate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recent files.
        /// </summary>
        public static string RecentFiles {
            get {
                return ResourceManager.GetString("RecentFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recently executed.
        /// </summary>
        public static string RecentlyExecuted {
            get {
                return ResourceManager.GetString("RecentlyExecuted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The reference to the storage cannot be null..
        /// </summary>
        public static string RefToStorageCannotBeNull {
            get {
                return ResourceManager.GetString("RefToStorageCannotBeNull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A relative path is not allowed for the parameter {0}..
        /// </summary>
        public static string RelativePathNotAllowedForParameter0 {
            get {
                return ResourceManager.GetString("RelativePathNotAllowedForParameter0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove.
        /// </summary>
        public static string Remove {
            get {
                return ResourceManager.GetString("Remove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove all.
        /// </summary>
        public static string RemoveAll {
            get {
                return ResourceManager.GetString("RemoveAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rename.
        /// </summary>
        public static string Rename {
            get {
                return ResourceManager.GetString("Rename", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Renaming the channel {0} to itself..
        /// </summary>
        public static string Renaming_a_channel_to_itself {
            get {
                return ResourceManager.GetString("Renaming_a_channel_to_itself", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} rows were requested in the file {1} from the start index {2}, but at most {3} rows could be read..
        /// </summary>
        public static string ReqRowCount0InFile1FromStartIndx2Max3RowsRead {
            get {
                return ResourceManager.GetString("ReqRowCount0InFile1FromStartIndx2Max3RowsRead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The required option {0} is missing..
        /// </summary>
        public static string RequiredOptionMissing_ {
            get {
                return ResourceManager.GetString("RequiredOptionMissing_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The required string format is {&quot;a&quot;, &quot;bb&quot;, &quot;cc&quot;}: values in double quotes, separated by commas and enclosed in braces..
        /// </summary>
        public static string RequiredStringFormatABBCC {
            get {
                return ResourceManager.GetString("RequiredStringFormatABBCC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Result {0} of {1} for &apos;{2}&apos;.
        /// </summary>
        public static string Result0Of1For2 {
            get {
                return ResourceManager.GetString("Result0Of1For2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save.
        /// </summary>
        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save as.
        /// </summary>
        public static string SaveAs {
            get {
                return ResourceManager.GetString("SaveAs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save as protected library.
        /// </summary>
        public static string SaveAsProtectedLibrary {
            get {
                return ResourceManager.GetString("SaveAsProtectedLibrary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save file.
        /// </summary>
        public static string SaveFile {
            get {
                return ResourceManager.GetString("SaveFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving the file failed.
        /// </summary>
        public static string SaveFileFailed {
            get {
                return ResourceManager.GetString("SaveFileFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving the file failed. See the log for the details..
        /// </summary>
        public static string SaveFileFailedSeeLog {
            get {
                return ResourceManager.GetString("SaveFileFailedSeeLog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save library.
        /// </summary>
        public static string SaveLibButtonTooltip {
            get {
                return ResourceManager.GetString("SaveLibButtonTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save library.
        /// </summary>
        public static string SaveLibrary {
            get {
                return ResourceManager.GetString("SaveLibrary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save preset values: .
        /// </summary>
        public static string SavePresetValues {
            get {
                return ResourceManager.GetString("SavePresetValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save project.
        /// </summary>
        public static string SaveProject {
            get {
                return ResourceManager.GetString("SaveProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save snippet as.
        /// </summary>
        public static string SaveSnippetAs {
            get {
                return ResourceManager.GetString("SaveSnippetAs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving the launch project.
        /// </summary>
        public static string SavingProject {
            get {
                return ResourceManager.GetString("SavingProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Section control vector:.
        /// </summary>
        public static string SCVLabel {
            get {
                return ResourceManager.GetString("SCVLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The section control vector must be from a different section..
        /// </summary>
        public static string SCVMustBeFromDifferentSection {
            get {
                return ResourceManager.GetString("SCVMustBeFromDifferentSection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The section control vector {0} does not exist..
        /// </summary>
        public static string ScvNotExist {
            get {
                return ResourceManager.GetString("ScvNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Searching for &apos;{0}&apos;....
        /// </summary>
        public static string SearchingFor {
            get {
                return ResourceManager.GetString("SearchingFor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Second.
        /// </summary>
        public static string Second {
            get {
                return ResourceManager.GetString("Second", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Section.
        /// </summary>
        public static string Section {
            get {
                return ResourceManager.GetString("Section", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The section &apos;{0}&apos; does not support the set operation with the property..
        /// </summary>
        public static string Section_does_not_support_set_operation_with_the_property {
            get {
                return ResourceManager.GetString("Section_does_not_support_set_operation_with_the_property", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Section control vector.
        /// </summary>
        public static string SectionControlVector {
            get {
                return ResourceManager.GetString("SectionControlVector", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select all.
        /// </summary>
        public static string SelectAll {
            get {
                return ResourceManager.GetString("SelectAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select the folder for the exported test results.
        /// </summary>
        public static string SelectFolderForExportTestResults {
            get {
                return ResourceManager.GetString("SelectFolderForExportTestResults", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select instance.
        /// </summary>
        public static string SelectInstance {
            get {
                return ResourceManager.GetString("SelectInstance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select the mapping file for export.
        /// </summary>
        public static string SelectMappingFileForExport {
            get {
                return ResourceManager.GetString("SelectMappingFileForExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select the mapping file for import.
        /// </summary>
        public static string SelectMappingFileForImport {
            get {
                return ResourceManager.GetString("SelectMappingFileForImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select the unit .dat file.
        /// </summary>
        public static string SelectUnitDatFile {
            get {
                return ResourceManager.GetString("SelectUnitDatFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set.
        /// </summary>
        public static string Set {
            get {
                return ResourceManager.GetString("Set", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setting the father failed: {0}.
        /// </summary>
        public static string SetFatherFailedReason {
            get {
                return ResourceManager.GetString("SetFatherFailedReason", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setting the permutation type failed: {0} is not valid for a non-patterned or dependent channel..
        /// </summary>
        public static string SetPermutationTypeFailedNotValidForNonPatternedOrDependentChannel {
            get {
                return ResourceManager.GetString("SetPermutationTypeFailedNotValidForNonPatternedOrDependentChannel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setting the permutation type failed: {0} is not valid for a non-patterned or independent channel..
        /// </summary>
        public static string SetPermutationTypeFailedNotValidForNonPatternedOrInDeppendendChannel {
            get {
                return ResourceManager.GetString("SetPermutationTypeFailedNotValidForNonPatternedOrInDeppendendChannel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setting the permutation type failed: {0} is not valid for a patterned channel..
        /// </summary>
        public static string SetPermutationTypeFailedNotValidForPatternedChannel {
            get {
                return ResourceManager.GetString("SetPermutationTypeFailedNotValidForPatternedChannel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show.
        /// </summary>
        public static string Show {
            get {
                return ResourceManager.GetString("Show", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show data type.
        /// </summary>
        public static string ShowDataType {
            get {
                return ResourceManager.GetString("ShowDataType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show properties.
        /// </summary>
        public static string ShowProperties {
            get {
                return ResourceManager.GetString("ShowProperties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show unit.
        /// </summary>
        public static string ShowUnit {
            get {
                return ResourceManager.GetString("ShowUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Something went wrong. Cannot create a child of the type {1} (parent type {0}, parent {2})..
        /// </summary>
        public static string Something_wrong_Cannot_create_child_of_the_with_type_Parent {
            get {
                return ResourceManager.GetString("Something_wrong_Cannot_create_child_of_the_with_type_Parent", resourceCulture);
            }
        }
    }
}
