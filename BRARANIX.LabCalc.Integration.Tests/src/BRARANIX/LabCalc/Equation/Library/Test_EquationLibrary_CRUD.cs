namespace BRARANIX.LabCalc.Equation.Library
{
    using System;
    using BRARANIX.LabCalc.Environment;
    using BRARANIX.LabCalc.Environment.Settings;
    using BRARANIX.LabCalc.TestData.DataModel;
    using BRARANIX.LabCalc.Equation.Library;
    using BRARANIX.LabCalc.Equation.Library.DataModel;
    using BRARANIX.LabCalc.Equation.Library.Storage;
    using BRARANIX.LabCalc.Equation.Library.StorageXML;
    using BRARANIX.LabCalc.Environment.Utilities;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>
    /// Contains all test cases for equation library create, read, update and delete tests.
    /// </summary>
    [TestClass]
    public class Test_EquationLibrary_CRUD
    {
        /// <summary>
        /// Shared by every test; Init replaces it before each test so no test sees another's core.
        /// </summary>
        private static Core thisTestCore;

        [TestInitialize()]
        public void Init()
        {
            // The entry assembly name and the settings instance must be set before the expression
            // parser factory is built, since the factory is built on Core.Instance.
            Deployment.EntryAssemblyName = "BRARANIX.LabCalc.Compiler";
            Core.Instance = StubCoreInitializer.SetApplicationSettingsInstance("IntegrationTest");
            Core.Instance.ConstructExpressionParserFactory(null);
            thisTestCore = Core.Instance;
        }

        #region EquationLibraryDataModel_Read_
        /// <summary>
        /// Reading equation library from the file, "XML_file_SyntaxExample_CS". Used to test the production file CSD is same structure as the SyntaxExample_CS.xml file.
        /// </summary>
        [TestMethod]
        public void EquationLibraryDataModel_BrowseTree_CalcSetDefinitionName_()
        {
            // CalcsetDefinition is an accessor for calculation set definition files; the later
            // tests use EquationLibrary for library files.
            IEquationAccessor accessor = new CalcsetDefinition();
            var connectionErrorMessage = BehindLicenceCheck.Connect(accessor, Constants_IT.XML_file_SyntaxExample_CS, false);
            // A non-empty string from Connect means the connection failed; the test stops here
            // instead of failing later on a null tree.
            if (!string.IsNullOrWhiteSpace(connectionErrorMessage))
            {
                Assert.Fail(connectionErrorMessage);
            }

            var equationStorage = EquationStorage.GetEquationStorage(accessor, thisTestCore);

            Assert.AreEqual(equationStorage.Author, "ICE.Team");

            Assert.IsTrue(equationStorage.Version.Major == 1);
            Assert.IsTrue(equationStorage.Version.Minor == 3);
            // Tags are collected from the '#' words in descriptions, e.g. "#Input_channels #Time
            // #System" gives three tags on the Time channel.
            Assert.IsTrue(equationStorage.UsedTags.Contains("Input_channels"));
            Assert.AreEqual(equationStorage.UsedTags.Count, 10);
            Assert.IsTrue(equationStorage.CalculationRootChannels.Count == 2);
            Assert.AreEqual(equationStorage.CalculationRootChannels[0], "ContinuousResults:Time.Quantum");
            Assert.AreEqual(equationStorage.CalculationRootChannels[1], "ContinuousResults1:Time.Quantum1");
            Assert.IsTrue(equationStorage.OutputChannels[0].ChannelIndentifier == "Arithmetical:Func1");
            Assert.IsTrue(equationStorage.OutputChannels[0].DataType == DataType.String);
            Assert.IsTrue(equationStorage.OutputChannels[0].Unit == "%");
            Assert.IsTrue(equationStorage.OutputChannels.Count == 15);

            var equationSectionsCount = equationStorage.Sections.Count;
            EquationSection section;
            EquationChannel channel;
            EquationCondition condition;

            section = equationStorage.Sections["OnlineResults"];
            // Looking up a missing name returns null rather than throwing.
            Assert.IsNull(section.Channels["Const_CO_PostCat"]);
            Assert.IsTrue(section.Name == "OnlineResults");
            Assert.IsTrue(section.Channels.Count == 5);

            channel = section.Channels["Time"];

            Assert.IsTrue(channel.Name == "Time");
            Assert.IsTrue(channel.Description == "#Input_channels #Time #System This input channel will represents independent time channel due to stype and sval settings = {1, 2, 3, 4, 5, 6}.");
            Assert.IsTrue(channel.DataType == DataType.Double);
            Assert.IsTrue(channel.Unit == "ms");
            Assert.IsTrue(channel.Tags.Count == 3);
            Assert.IsTrue(channel.Tags.Contains("Time"));
            Assert.IsTrue(channel.Conditions.Count == 0);

            section = equationStorage.Sections["Input"];
            Assert.IsTrue(section.Name == "Input");
            Assert.IsTrue(section.Description == "This section contains set of input channels.");
            Assert.IsTrue(section.Channels.Count == 8);

            channel = section.Channels["A"];
            Assert.IsNotNull(channel.Provider);
            Assert.IsTrue(channel.Name == "A");
            Assert.IsTrue(channel.Description == "#Input_channels This input channel must be retrieved from DB.");
            Assert.IsTrue(channel.DataType == DataType.Double);
            Assert.IsTrue(channel.Unit == "%");
            Assert.IsTrue(channel.Tags.Count == 1);
            Assert.IsTrue(channel.Tags[0] == "Input_channels");
            // An input channel has one DEFAULT condition holding a constant, so it has no child
            // channels and is not dependent.
            Assert.IsTrue(channel.Conditions.Count == 1);
            Assert.IsTrue(channel.Conditions[0].Name == "DEFAULT");
            Assert.IsTrue(channel.Conditions["DEFAULT"].LogicalExpression == "DEFAULT");
            Assert.IsTrue(channel.Conditions["DEFAULT"].ConditionType == EquationConditionType.Default);
            Assert.IsTrue(channel.Conditions["DEFAULT"].Equation.Trim() == "-1");
            Assert.IsTrue(channel.Conditions["DEFAULT"].EquationType == EquationExpressionType.EquationConstant);
            Assert.IsTrue(channel.ChildrenChannels.Count == 0);
            Assert.IsTrue(!channel.IsDependent);

            condition = channel.Conditions["DEFAULT"];
            Assert.IsNotNull(condition.Provider);
            Assert.IsTrue(condition.Conditions.Count == 0);
            Assert.IsTrue(condition.Children.Count == 0);
            // A top-level condition has its channel as both Channel and Father.
            Assert.IsTrue(condition.Channel == channel);
            Assert.IsTrue(condition.Father == channel);
            Assert.IsTrue(condition.EquationChildrenChannels.Count == 0);
            Assert.IsTrue(condition.LogicalExpressionChildrenChannels.Count == 0);
            Assert.IsTrue(condition.PatternChannels.Count == 0);
            Assert.IsNull(condition.LinkedTo);

            section = equationStorage.Sections["Arithmetical"];
            Assert.IsTrue(section.Name == "Arithmetical");
            Assert.IsTrue(section.Description == "This section contains set of simple arithmetical channels.");
            Assert.IsTrue(section.Channels.Count == 9);

            channel = section.Channels["Func3"];
            Assert.IsTrue(channel.Description == "#Arithmetic This channel represents A * B + 2 channels.");
            Assert.IsTrue(channel.DataType == DataType.Double);
            Assert.IsTrue(channel.Unit == "ppm");
            Assert.IsTrue(channel.Tags.Count == 1);
            Assert.IsTrue(channel.Tags[0] == "Arithmetic");
            Assert.IsTrue(channel.Conditions.Count == 1);
            Assert.IsTrue(channel.Conditions[0].Name == "ELSE");
            Assert.IsTrue(channel.Conditions["ELSE"].LogicalExpression == "ELSE");
            Assert.IsTrue(channel.Conditions["ELSE"].ConditionType == EquationConditionType.Else);
            // "Input:A * Input:B + 2.00" refers to two channels, which gives the ChildrenChannels
            // count of 2 below.
            Assert.IsTrue(channel.Conditions["ELSE"].Equation.Trim() == "Input:A * Input:B + 2.00");
            Assert.IsTrue(channel.Conditions["ELSE"].EquationType == EquationExpressionType.EquationRegular);
            Assert.IsTrue(channel.ChildrenChannels.Count == 2);

            section = equationStorage.Sections["Conditional"];
            Assert.IsTrue(section.Channels.Count == 5);

            EquationChannel channelVectorCondition = section.Channels["VectorCondition"];
            Assert.IsNotNull(channelVectorCondition.Provider);
            Assert.IsTrue(channelVectorCondition.Name == "VectorCondition");
            Assert.IsTrue(channelVectorCondition.Conditions[0].Name == "Input_C(0)_bigger_Constants_Zero");
            Assert.IsTrue(channelVectorCondition.Conditions[0].LogicalExpression == "Input:C(0) > Constants:Zero");
            Assert.IsTrue(channelVectorCondition.Conditions[0].ConditionType == EquationConditionType.ScalarCondition);
            Assert.IsTrue(channelVectorCondition.Conditions[0].EquationType == EquationExpressionType.EquationFalse);
            Assert.IsTrue(channelVectorCondition.ChildrenChannels.Count == 4);
            Assert.IsTrue(channelVectorCondition.ChildrenFunctions.Count == 1, $"channelVectorCondition.ChildrenFunctions.Count == 1, channelVectorCondition.ChildrenFunctions.Count = {channelVectorCondition.ChildrenFunctions.Count}");
            Assert.IsTrue(channelVectorCondition.IsDependent);

            EquationCondition conditionVectorCondition0 = channelVectorCondition.Conditions[0];
            // Conditions can nest: the nested ones keep the owning channel as Channel but have the
            // outer condition as Father.
            Assert.IsTrue(conditionVectorCondition0.Conditions.Count == 2);
            Assert.IsTrue(conditionVectorCondition0.Children.Count == 2);
            Assert.IsTrue(conditionVectorCondition0.Conditions[0].Channel == channelVectorCondition);
            Assert.IsTrue(conditionVectorCondition0.Conditions[0].Father == conditionVectorCondition0);

            section = equationStorage.Sections["ModeResultsPatterned"];
            Assert.IsTrue(section.Channels.Count == 2, $"Not true equationStorage.Sections[\"ModeResultsPatterned\"].Channels.Count == 2, file {section.Provider.Connection}");

            // Channels can also be indexed by position, in file order.
            channel = section.Channels[0];
            Assert.IsTrue(channel.ChildrenChannels.Count == 5, $"Not true equationStorage.Sections[\"ModeResultsPatterned\"].Channels[0].ChildrenChannels.Count == 5, file {section.Provider.Connection}");
            Assert.IsTrue(channel.PatternChannels.Count == 2, $"Not true equationStorage.Sections[\"ModeResultsPatterned\"].Channels[0].PatternChannels.Count == 2, file {section.Provider.Connection}");
            Assert.IsTrue(channel.ChildrenFunctions.Count == 1, $"Not true equationStorage.Sections[\"ModeResultsPatterned\"].Channels[0].ChildrenFunctions.Count == 1, file {section.Provider.Connection}");
            Assert.IsTrue(channel.IsDependent, $"Not true equationStorage.Sections[\"ModeResultsPatterned\"].Channels[0].IsDependent == true, file {section.Provider.Connection}");
            // A patterned channel with PermutationType.All is expanded over every value of its
            // pattern channels.
            Assert.IsTrue(channel.PermutationType == PatternPermutationType.All, $"Not true equationStorage.Sections[\"ModeResultsPatterned\"].Channels[0].PermutationType == PatternPermutationType.All, file {section.Provider.Connection}");

            section = equationStorage.Sections["OnlineResultsPatterned"];
            Assert.IsTrue(section.Channels.Count == 6, $"Not true equationStorage.Sections[\"OnlineResultsPatterned\"].Channels.Count == 6, file {section.Provider.Connection}");

            channel = section.Channels[0];
            Assert.IsTrue(channel.PatternChannels != null && channel.PatternChannels.Count == 2, $"Not true equationStorage.Sections[\"ModeResultsPatterned\"].Channels[0].PatternChannels.Count == 2, file {section.Provider.Connection}");
        }

        /// <summary>
        /// Reading equation library from the file, "XML_file_HddtDemoCs", to verify for passing existing functions to parser, to accurate calculation settings.
        /// </summary>
        [TestMethod]
        public void EquationLibraryDataModel_BrowseTree_HddtDemoCs()
        {
            IEquationAccessor accessor = new CalcsetDefinition();
            var connectionErrorMessage = BehindLicenceCheck.Connect(accessor, Constants_IT.XML_file_HddtDemoCs, false);
            if (!string.IsNullOrWhiteSpace(connectionErrorMessage))
            {
                Assert.Fail(connectionErrorMessage);
            }

            var equationSectionPhaseResult = EquationStorage.GetEquationStorage(accessor, thisTestCore).Sections["PhaseResults"];
            Assert.IsTrue(equationSectionPhaseResult.Description == "PhaseResults description", "sectionPhaseResult.Description == PhaseResults description");

            EquationChannel equationChannel = equationSectionPhaseResult.Channels["Temp_Fuel_Mean"];
            Assert.IsTrue(equationChannel.DataType == DataType.Double, "equationChannel.DataType == TestData.DataModel.DataType.Double");
            Assert.IsTrue(equationChannel.Conditions[0].Name == "ELSE", "condition.Name == ELSE");
            Assert.IsTrue(equationChannel.ChildrenFunctions.Count == 1, $"equationChannel.ChildrenFunctions.Count == 1, equationChannel.ChildrenFunctions.Count={equationChannel.ChildrenFunctions.Count}");
            Assert.IsTrue(equationChannel.ChildrenChannels.Count == 2, $"equationChannel.ChildrenChannels.Count == 2, equationChannel.ChildrenChannels.Count={equationChannel.ChildrenChannels.Count}");
        }

        /// <summary>
        /// Reading equation library from the file, "XML_file_InvalidCs", for invalid calculation settings.
        /// </summary>
        [TestMethod]
        [Priority(1)]
        public void EquationLibraryDataModel_BrowseTree_InvalidCSD()
        {
            IEquationAccessor accessor = new CalcsetDefinition();
            var connectionErrorMessage = BehindLicenceCheck.Connect(accessor, Constants_IT.XML_file_InvalidCs, false);
            if (!string.IsNullOrWhiteSpace(connectionErrorMessage))
            {
                Assert.Fail(connectionErrorMessage);
            }

            EquationSection sectionTransResult;
            EquationSection sectionPhaseResult;
            EquationChannel equationChannel;
            EquationChannel equationChannel1;

            var equationStorage = EquationStorage.GetEquationStorage(accessor, thisTestCore);

            sectionTransResult = equationStorage.Sections["TransResults"];
            equationChannel = sectionTransResult.Channels["SCV_Phases"];
            // The invalid file must still load: bad entries are typed as LogicalConstant,
            // EquationUnknown or EquationFalse instead of raising errors.
            Assert.IsTrue(equationChannel.Conditions[0].ConditionType == EquationConditionType.LogicalExpressionVector);
            Assert.IsTrue(equationChannel.DependencyErrors.Count == 0);
            // Reading ChildrenFunctions on a channel from an invalid file must not throw.
            bool isException = false;
            try
            {
                var cou = equationChannel.ChildrenFunctions.Count;
            }
            catch { isException = true; }
            Assert.IsFalse(isException);

            sectionPhaseResult = equationStorage.Sections["PhaseResults"];
            equationChannel = sectionPhaseResult.Channels["Temp_Fuel_Mean"];
            Assert.IsTrue(equationChannel.Conditions["ELSE"].EquationType == EquationExpressionType.EquationUnknown);
            Assert.IsTrue(equationChannel.DependencyErrors.Count == 0);

            equationChannel1 = sectionPhaseResult.Channels["Temp_Fuel_Max"];
            Assert.IsTrue(equationChannel1.Conditions[0].EquationType == EquationExpressionType.EquationFalse);
            Assert.IsTrue(equationChannel1.IsDependent);
        }

        #endregion

        #region EquationLibraryDataModel_Transform_
        /// <summary>
        /// Full round trip: build a library in memory, store it, read it back, make changes, store
        /// again, read again and delete the file.
        /// </summary>
        [TestMethod]
        [Priority(1)]
        public void EquationLibraryRAM_CRUD()
        {
            //////////////////////////////////////////////////////////////////////////////////
            // Create


            String FL_nameWithPath = Constants_IT.XML_file_EquationStorageCreateTest;

            String equationStrgDescription = "Storage description.";
            var definitionVersion = new Version(3, 2);
            String equationStrgRevision = "Storage revision.";
            String equationStrgAuthor = "Storage author";

            String section1Name = "Section1_name";
            String section1Description = "Section1 description.";
            String section1Channel1Name = "Section1Channel1_name";
            String section1Channel1Description = "Section1Channel1 description.";
            TestData.DataModel.DataType section1Channel1DataType = TestData.DataModel.DataType.Date;
            PatternPermutationType _section1Channel1PermutationType = PatternPermutationType.None;
            String section1Channel1Unit = "Section1Channel1 unit";

            String section2Name = "Section2_name";
            String section2Description = "Section2 description.";
            String section2Channel1Name = "Section2Channel1_name";
            String section2Channel1Description = "Section2Channel1 description.";
            TestData.DataModel.DataType section2Channel1DataType = TestData.DataModel.DataType.Boolean;
            PatternPermutationType _section2Channel1PermutationType = PatternPermutationType.None;
            String section2Channel1Unit = "Section2Channel1 unit";

            String section2Channel2Name = "Section2Channel2_name";
            String section2Channel2Description = "Section2Channel2 description.";
            TestData.DataModel.DataType section2Channel2DataType = TestData.DataModel.DataType.Double;
            PatternPermutationType _section2Channel2PermutationType = PatternPermutationType.None;
            String section2Channel2Unit = "Section2Channel2 unit";

            String section3Name = "Section3_name";
            String section3Description = "Section3 description.";

            String section3Channel1Name = "Section3Channel1_name";
            String section3Channel1Description = "Section3Channel1 description.";
            TestData.DataModel.DataType section3Channel1DataType = TestData.DataModel.DataType.Boolean;
            PatternPermutationType _section3Channel1PermutationType = PatternPermutationType.None;
            String section3Channel1Unit = "Section3Channel1 unit";

            String section3Channel2Name = "Section3Channel2_name";
            String section3Channel2Description = "Section3Channel2 description.";
            TestData.DataModel.DataType section3Channel2DataType = TestData.DataModel.DataType.Double;
            PatternPermutationType _section3Channel2PermutationType = PatternPermutationType.None;
            String section3Channel2Unit = "Section3Channel2 unit";

            String section3Channel3Name = "Section3Channel3_name";
            String section3Channel3Description = "Section3Channel3 description.";
            TestData.DataModel.DataType section3Channel3DataType = TestData.DataModel.DataType.String;
            PatternPermutationType _section3Channel3PermutationType = PatternPermutationType.None;
            String section3Channel3Unit = "Section3Channel3 unit";

            // EquationLibrary is the accessor for library files; the file at FL_nameWithPath is
            // the one written by Store and read back below.
            IEquationAccessor accessor = new EquationLibrary();
            String FL_connectionError = BehindLicenceCheck.Connect(accessor, FL_nameWithPath, true);
            if (!string.IsNullOrWhiteSpace(FL_connectionError))
            {
                Assert.Fail(FL_connectionError);
            }

            var equationStorage = EquationStorage.GetEquationStorage(accessor, thisTestCore);

            // Storage
            equationStorage.Author = equationStrgAuthor;
            equationStorage.Description = equationStrgDescription;
            equationStorage.Revision = equationStrgRevision;
            equationStorage.Version = definitionVersion;

            EquationSection section1;
            EquationSection section2;
            EquationSection section3;

            EquationChannel section1Channel1;

            EquationChannel section2Channel1;
            EquationChannel section2Channel2;

            EquationChannel section3Channel1;
            EquationChannel section3Channel2;
            EquationChannel section3Channel3;

            // Storage 
            // |-- Section1
            //      |-- Section1Channel1
            section1 = new EquationSection(section1Name, equationStorage.Core);
            section1.Description = section1Description;

            section1Channel1 = new EquationChannel(section1Channel1Name, equationStorage.Core);
            section1Channel1.Description = section1Channel1Description;
            section1Channel1.DataType = section1Channel1DataType;
            section1Channel1.PermutationType = _section1Channel1PermutationType;
            section1Channel1.Unit = section1Channel1Unit;

            section1.Channels.Add(section1Channel1);

            // Storage 
            // |-- Section2
            //      |-- Section2Channel1
            //      |-- Section2Channel2
            section2 = new EquationSection(section2Name, equationStorage.Core);
            section2.Description = section2Description;
            // Section2 takes a channel of Section1 as its control vector. After reload every
            // channel of Section2 has that channel as its one child channel and is dependent,
            // while Section1 channels have none.
            section2.SectionControlVector = section1Channel1;

            section2Channel1 = new EquationChannel(section2Channel1Name, equationStorage.Core);
            section2Channel1.Description = section2Channel1Description;
            section2Channel1.DataType = section2Channel1DataType;
            section2Channel1.PermutationType = _section2Channel1PermutationType;
            section2Channel1.Unit = section2Channel1Unit;

            section2Channel2 = new EquationChannel(section2Channel2Name, equationStorage.Core);
            section2Channel2.Description = section2Channel2Description;
            section2Channel2.DataType = section2Channel2DataType;
            section2Channel2.PermutationType = _section2Channel2PermutationType;
            section2Channel2.Unit = section2Channel2Unit;


            section2.Channels.Add(section2Channel1);
            section2.Channels.Add(section2Channel2);

            // Storage 
            // |-- Section3
            //      |-- Section3Channel1
            //      |-- Section3Channel2
            //      |-- Section3Channel3
            section3 = new EquationSection(section3Name, equationStorage.Core);
            section3.Description = section3Description;
            // Section3 is controlled by a channel of Section2, so its three channels each get one
            // child channel.
            section3.SectionControlVector = section2Channel1;

            section3Channel1 = new EquationChannel(section3Channel1Name, equationStorage.Core);
            section3Channel1.Description = section3Channel1Description;
            section3Channel1.DataType = section3Channel1DataType;
            section3Channel1.PermutationType = _section3Channel1PermutationType;
            section3Channel1.Unit = section3Channel1Unit;

            section3Channel2 = new EquationChannel(section3Channel2Name, equationStorage.Core);
            section3Channel2.Description = section3Channel2Description;
            section3Channel2.DataType = section3Channel2DataType;
            section3Channel2.PermutationType = _section3Channel2PermutationType;
            section3Channel2.Unit = section3Channel2Unit;

            section3Channel3 = new EquationChannel(section3Channel3Name, equationStorage.Core);
            section3Channel3.Description = section3Channel3Description;
            section3Channel3.DataType = section3Channel3DataType;
            section3Channel3.PermutationType = _section3Channel3PermutationType;
            section3Channel3.Unit = section3Channel3Unit;

            section3.Channels.Add(section3Channel1);
            section3.Channels.Add(section3Channel2);
            section3.Channels.Add(section3Channel3);

            // Adding through Children and through Sections must give the same result; the
            // read-back checks Children.Count == Sections.Count.
            equationStorage.Children.Add(section1);
            equationStorage.Sections.Add(section2);
            equationStorage.Sections.Add(section3);

            // Store returns an error text instead of throwing; an empty or whitespace result means
            // success.
            FL_connectionError = equationStorage.Store();
            if (!string.IsNullOrWhiteSpace(FL_connectionError))
            {
                Assert.Fail(FL_connectionError);
            }


            //////////////////////////////////////////////////////////////////////////////////
            // Read...
            accessor = new EquationLibrary();
            FL_connectionError = BehindLicenceCheck.Connect(accessor, FL_nameWithPath, true);
            if (!string.IsNullOrWhiteSpace(FL_connectionError))
            {
                Assert.Fail(FL_connectionError);
            }

            equationStorage = EquationStorage.GetEquationStorage(accessor, thisTestCore);

            Assert.IsTrue(String.Equals(equationStorage.Author, equationStrgAuthor, StringComparison.Ordinal));
            Assert.IsTrue(equationStorage.Children.Count == equationStorage.Sections.Count);
            Assert.IsTrue(String.Equals(equationStorage.Description, equationStrgDescription, StringComparison.Ordinal));
            Assert.IsTrue(equationStorage.EntityType == Storage.EquationEntity.Storage);
            Assert.IsTrue(equationStorage.Father == null);
            Assert.IsTrue(equationStorage.Name != String.Empty);
            Assert.IsTrue(equationStorage.OutputChannels.Count == 0);
            // Every entity of the loaded tree refers back to the same accessor instance as its
            // Provider.
            Assert.AreSame(accessor, equationStorage.Provider);
            Assert.IsTrue(String.Equals(equationStorage.Revision, equationStrgRevision, StringComparison.Ordinal));
            Assert.IsTrue(equationStorage.UsedTags.Count == 0);
            Assert.IsTrue(equationStorage.Version == definitionVersion);
            // The first Store writes a single history entry built from Version, Revision and
            // Author.
            Assert.IsTrue(equationStorage.History.Count == 1, "Equation storage history has unexpected items count");
            EquationStorageRevision revision = equationStorage.History[0];
            Assert.IsTrue(revision.Version == definitionVersion);
            Assert.IsTrue(String.Equals(revision.Revision, equationStrgRevision, StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(revision.Author, equationStrgAuthor, StringComparison.Ordinal));
            Assert.IsTrue(equationStorage.Sections.Count == 3, "Equation storage sections has unexpected items count");
            Assert.IsFalse(equationStorage.Sections.IsReadOnly);

            section1 = equationStorage.Sections[0];
            Assert.IsTrue(section1.Children.Count == section1.Channels.Count);
            Assert.IsTrue(String.Equals(section1.Description, section1Description, StringComparison.Ordinal));
            Assert.IsTrue(section1.EntityType == Equation.Library.Storage.EquationEntity.Section);
            Assert.AreSame(equationStorage, section1.EquationStorage);
            Assert.AreSame(equationStorage, section1.Father);
            Assert.IsTrue(String.Equals(section1.Name, section1Name, StringComparison.Ordinal));
            Assert.AreSame(accessor, section1.Provider);
            Assert.IsTrue(section1.SectionControlVector == null);
            // Uris are built from the path, e.g. "/[sect]Section1_name/[ch]Section1Channel1_name",
            // with "/[cond]Name" added for conditions.
            Assert.IsTrue(String.Equals(section1.Uri, $"/[sect]{section1Name}", StringComparison.Ordinal));
            Assert.IsTrue(section1.Channels.Count == 1, "Sections[0].Channels has unexpected items count");
            Assert.IsFalse(section1.Channels.IsReadOnly);

            section1Channel1 = section1.Channels[0];
            // Children of a channel are its conditions, as children of a section are its channels.
            Assert.IsTrue(section1Channel1.Children.Count == section1Channel1.Conditions.Count);
            Assert.IsTrue(section1Channel1.ChildrenChannels.Count == 0);
            Assert.IsTrue(section1Channel1.ChildrenFunctions.Count == 0);
            Assert.IsTrue(section1Channel1.DataType == section1Channel1DataType);
            Assert.IsTrue(String.Equals(section1Channel1.Description, section1Channel1Description, StringComparison.Ordinal));
            Assert.IsTrue(section1Channel1.EntityType == Storage.EquationEntity.Channel);
            Assert.AreSame(section1, section1Channel1.Father);
            Assert.IsFalse(section1Channel1.IsDependent);
            Assert.IsFalse(section1Channel1.IsPatterned);
            Assert.IsTrue(String.Equals(section1Channel1.Name, section1Channel1Name, StringComparison.Ordinal));
            Assert.IsTrue(section1Channel1.PatternChannels.Count == 0);
            Assert.IsTrue(section1Channel1.PermutationType == _section1Channel1PermutationType);
            Assert.AreSame(accessor, section1Channel1.Provider);
            Assert.AreSame(section1, section1Channel1.Section);
            Assert.IsTrue(section1Channel1.Tags.Count == 0, "Sections[0].Channels[0] tags has unexpected items count");
            Assert.IsTrue(String.Equals(section1Channel1.Unit, section1Channel1Unit, StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(section1Channel1.Uri, $"/[sect]{section1Name}/[ch]{section1Channel1Name}", StringComparison.Ordinal));

            section2 = equationStorage.Sections[1];
            Assert.IsTrue(section2.Children.Count == section2.Channels.Count);
            Assert.IsTrue(String.Equals(section2.Description, section2Description, StringComparison.Ordinal));
            Assert.IsTrue(section2.EntityType == Storage.EquationEntity.Section);
            Assert.AreSame(equationStorage, section2.EquationStorage);
            Assert.AreSame(equationStorage, section2.Father);
            Assert.IsTrue(String.Equals(section2.Name, section2Name, StringComparison.Ordinal));
            Assert.AreSame(accessor, section2.Provider);
            Assert.IsTrue(String.Equals(section2.SectionControlVector.Name, section1Channel1Name, StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(section2.Uri, $"/[sect]{section2Name}", StringComparison.Ordinal));
            Assert.IsTrue(section2.Channels.Count == 2, "Sections[1].Channels has unexpected items count");
            Assert.IsFalse(section2.Channels.IsReadOnly);

            section2Channel1 = section2.Channels[0];
            Assert.IsTrue(section2Channel1.Children.Count == section2Channel1.Conditions.Count);
            Assert.IsTrue(section2Channel1.ChildrenChannels.Count == 1);
            Assert.IsTrue(section2Channel1.ChildrenFunctions.Count == 0);
            Assert.IsTrue(section2Channel1.DataType == section2Channel1DataType);
            Assert.IsTrue(String.Equals(section2Channel1.Description, section2Channel1Description, StringComparison.Ordinal));
            Assert.IsTrue(section2Channel1.EntityType == Storage.EquationEntity.Channel);
            Assert.AreSame(section2, section2Channel1.Father);
            Assert.IsTrue(section2Channel1.IsDependent);
            Assert.IsFalse(section2Channel1.IsPatterned);
            Assert.IsTrue(String.Equals(section2Channel1.Name, section2Channel1Name, StringComparison.Ordinal));
            Assert.IsTrue(section2Channel1.PatternChannels.Count == 0);
            Assert.IsTrue(section2Channel1.PermutationType == _section2Channel1PermutationType);
            Assert.AreSame(accessor, section2Channel1.Provider);
            Assert.AreSame(section2, section2Channel1.Section);
            Assert.IsTrue(section2Channel1.Tags.Count == 0, "Sections[1].Channels[0] tags has unexpected items count");
            Assert.IsTrue(String.Equals(section2Channel1.Unit, section2Channel1Unit, StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(section2Channel1.Uri, $"/[sect]{section2Name}/[ch]{section2Channel1Name}", StringComparison.Ordinal));

            section2Channel2 = section2.Channels[1];
            Assert.IsTrue(section2Channel2.Children.Count == section2Channel2.Conditions.Count);
            Assert.IsTrue(section2Channel2.ChildrenChannels.Count == 1);
            Assert.IsTrue(section2Channel2.ChildrenFunctions.Count == 0);
            Assert.IsTrue(section2Channel2.DataType == section2Channel2DataType);
            Assert.IsTrue(String.Equals(section2Channel2.Description, section2Channel2Description, StringComparison.Ordinal));
            Assert.IsTrue(section2Channel2.EntityType == Storage.EquationEntity.Channel);
            Assert.AreSame(section2, section2Channel2.Father);
            Assert.IsTrue(section2Channel2.IsDependent);
            Assert.IsFalse(section2Channel2.IsPatterned);
            Assert.IsTrue(String.Equals(section2Channel2.Name, section2Channel2Name, StringComparison.Ordinal));
            Assert.IsTrue(section2Channel2.PatternChannels.Count == 0);
            Assert.IsTrue(section2Channel2.PermutationType == _section2Channel2PermutationType);
            Assert.AreSame(accessor, section2Channel2.Provider);
            Assert.AreSame(section2, section2Channel2.Section);
            Assert.IsTrue(section2Channel2.Tags.Count == 0, "Sections[1].Channels[1] tags has unexpected items count");
            Assert.IsTrue(String.Equals(section2Channel2.Unit, section2Channel2Unit, StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(section2Channel2.Uri, $"/[sect]{section2Name}/[ch]{section2Channel2Name}", StringComparison.Ordinal));

            section3 = equationStorage.Sections[2];
            Assert.IsTrue(section3.Children.Count == section3.Channels.Count);
            Assert.IsTrue(String.Equals(section3.Description, section3Description, StringComparison.Ordinal));
            Assert.IsTrue(section3.EntityType == Storage.EquationEntity.Section);
            Assert.AreSame(equationStorage, section3.EquationStorage);
            Assert.AreSame(equationStorage, section3.Father);
            Assert.IsTrue(String.Equals(section3.Name, section3Name, StringComparison.Ordinal));
            Assert.AreSame(accessor, section3.Provider);
            Assert.IsTrue(String.Equals(section3.SectionControlVector.Name, section2Channel1Name, StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(section3.Uri, $"/[sect]{section3Name}", StringComparison.Ordinal));
            Assert.IsTrue(section3.Channels.Count == 3, "Sections[2].Channels has unexpected items count");
            Assert.IsFalse(section3.Channels.IsReadOnly);

            section3Channel1 = section3.Channels[0];
            Assert.IsTrue(section3Channel1.Children.Count == section3Channel1.Conditions.Count);
            Assert.IsTrue(section3Channel1.ChildrenChannels.Count == 1);
            Assert.IsTrue(section3Channel1.ChildrenFunctions.Count == 0);
            Assert.IsTrue(section3Channel1.DataType == section3Channel1DataType);
            Assert.IsTrue(String.Equals(section3Channel1.Description, section3Channel1Description, StringComparison.Ordinal));
            Assert.IsTrue(section3Channel1.EntityType == Storage.EquationEntity.Channel);
            Assert.AreSame(section3, section3Channel1.Father);
            Assert.IsTrue(section3Channel1.IsDependent);
            Assert.IsFalse(section3Channel1.IsPatterned);
            Assert.IsTrue(String.Equals(section3Channel1.Name, section3Channel1Name, StringComparison.Ordinal));
            Assert.IsTrue(section3Channel1.PatternChannels.Count == 0);
            Assert.IsTrue(section3Channel1.PermutationType == _section3Channel1PermutationType);
            Assert.AreSame(accessor, section3Channel1.Provider);
            Assert.AreSame(section3, section3Channel1.Section);
            Assert.IsTrue(section3Channel1.Tags.Count == 0, "Sections[2].Channels[0] tags has unexpected items count");
            Assert.IsTrue(String.Equals(section3Channel1.Unit, section3Channel1Unit, StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(section3Channel1.Uri, $"/[sect]{section3Name}/[ch]{section3Channel1Name}", StringComparison.Ordinal));

            section3Channel2 = section3.Channels[1];
            Assert.IsTrue(section3Channel2.Children.Count == section3Channel2.Conditions.Count);
            Assert.IsTrue(section3Channel2.ChildrenChannels.Count == 1);
            Assert.IsTrue(section3Channel2.ChildrenFunctions.Count == 0);
            Assert.IsTrue(section3Channel2.DataType == section3Channel2DataType);
            Assert.IsTrue(String.Equals(section3Channel2.Description, section3Channel2Description, StringComparison.Ordinal));
            Assert.IsTrue(section3Channel2.EntityType == Storage.EquationEntity.Channel);
            Assert.AreSame(section3, section3Channel2.Father);
            Assert.IsTrue(section3Channel2.IsDependent);
            Assert.IsFalse(section3Channel2.IsPatterned);
            Assert.IsTrue(String.Equals(section3Channel2.Name, section3Channel2Name, StringComparison.Ordinal));
            Assert.IsTrue(section3Channel2.PatternChannels.Count == 0);
            Assert.IsTrue(section3Channel2.PermutationType == _section3Channel2PermutationType);
            Assert.AreSame(accessor, section3Channel2.Provider);
            Assert.AreSame(section3, section3Channel2.Section);
            Assert.IsTrue(section3Channel2.Tags.Count == 0, "Sections[2].Channels[1] tags has unexpected items count");
            Assert.IsTrue(String.Equals(section3Channel2.Unit, section3Channel2Unit, StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(section3Channel2.Uri, $"/[sect]{section3Name}/[ch]{section3Channel2Name}", StringComparison.Ordinal));

            section3Channel3 = section3.Channels[2];
            Assert.IsTrue(section3Channel3.Children.Count == section3Channel3.Conditions.Count);
            Assert.IsTrue(section3Channel3.ChildrenChannels.Count == 1);
            Assert.IsTrue(section3Channel3.ChildrenFunctions.Count == 0);
            Assert.IsTrue(section3Channel3.DataType == section3Channel3DataType);
            Assert.IsTrue(String.Equals(section3Channel3.Description, section3Channel3Description, StringComparison.Ordinal));
            Assert.IsTrue(section3Channel3.EntityType == Storage.EquationEntity.Channel);
            Assert.AreSame(section3, section3Channel3.Father);
            Assert.IsTrue(section3Channel3.IsDependent);
            Assert.IsFalse(section3Channel3.IsPatterned);
            Assert.IsTrue(String.Equals(section3Channel3.Name, section3Channel3Name, StringComparison.Ordinal));
            Assert.IsTrue(section3Channel3.PatternChannels.Count == 0);
            Assert.IsTrue(section3Channel3.PermutationType == _section3Channel3PermutationType);
            Assert.AreSame(accessor, section3Channel3.Provider);
            Assert.AreSame(section3, section3Channel3.Section);
            Assert.IsTrue(section3Channel3.Tags.Count == 0, "Sections[2].Channels[2] tags has unexpected items count");
            Assert.IsTrue(String.Equals(section3Channel3.Unit, section3Channel3Unit, StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(section3Channel3.Uri, $"/[sect]{section3Name}/[ch]{section3Channel3Name}", StringComparison.Ordinal));


            // Negative tests
            // Adding channel
            try
            {
                var equationSection = equationStorage.Sections[2];
                var equationChannel = new EquationChannel("ChannelR", equationStorage.Core);
                equationChannel.Description = "Description R";
                equationChannel.DataType = TestData.DataModel.DataType.Boolean;
                equationChannel.PermutationType = PatternPermutationType.None;
                equationChannel.Unit = "xxx";
                equationSection.Channels.Add(equationChannel);
            }
            catch (Exception)
            {
                throw;
            }

            // Adding section
            try
            {
                var equationSection = new EquationSection("SectionExtra", equationStorage.Core);
                equationSection.Description = "Description SectionExtra";
                equationStorage.Sections.Add(equationSection);
            }
            catch (Exception)
            {
                throw;
            }

            // Adding not unique condition
            try
            {
                var equationChannel = equationStorage.Sections[1].Channels[0];
                var condition = new EquationCondition("DEFAULT", equationStorage.Core) {LogicalExpression = "DEFAULT"};
                condition.Description = "Description R";
                condition.Equation = "SectionControlMode:TestID";
                equationChannel.Conditions.Add(condition);
            }
            catch (Exception)
            {
                throw;
            }

            // The accessor is disconnected before the same file is opened again for the update
            // step.
            accessor.Disconnect();

            ///////////////////////////////////////////////
            // Update values
            equationStrgDescription = "Storage new description.";
            definitionVersion = new Version(4, 3);
            equationStrgRevision = "Storage new revision.";
            equationStrgAuthor = "Storage new author";
            section1Description = "Section1 new description.";
            // The channel is renamed on reload; the new name must be written by the next Store.
            section1Channel1Name = "Section1Channel1_new_name";
            section1Channel1Description = "Section14Channel1 new description.";
            section1Channel1DataType = TestData.DataModel.DataType.Date;
            _section1Channel1PermutationType = PatternPermutationType.None;
            section1Channel1Unit = "Section4Channel1 new unit";

            String section4Name = "Section4";
            String section4Description = "Section4 description.";
            String section4Channel1Name = "Section4Channel1";
            String section4Channel1Description = "Section4Channel1 description.";
            TestData.DataModel.DataType section4Channel1DataType = TestData.DataModel.DataType.Date;
            PatternPermutationType _section4Channel1PermutationType = PatternPermutationType.None;
            String section4Channel1Unit = "Section4Channel1Unit";

            accessor = new EquationLibrary();
            FL_connectionError = BehindLicenceCheck.Connect(accessor, FL_nameWithPath, true);
            if (!string.IsNullOrWhiteSpace(FL_connectionError))
            {
                Assert.Fail(FL_connectionError);
            }

            equationStorage = EquationStorage.GetEquationStorage(accessor, thisTestCore);
            equationStorage.Description = equationStrgDescription;
            equationStorage.Version = definitionVersion;
            equationStorage.Revision = equationStrgRevision;
            equationStorage.Author = equationStrgAuthor;

            section1 = equationStorage.Sections[0];
            section1.Description = section1Description;

            section1Channel1 = section1.Channels[0];
            section1Channel1.Name = section1Channel1Name;
            section1Channel1.Description = section1Channel1Description;
            section1Channel1.DataType = section1Channel1DataType;
            section1Channel1.PermutationType = _section1Channel1PermutationType;
            section1Channel1.Unit = section1Channel1Unit;

            EquationSection section4 = new EquationSection(section4Name, equationStorage.Core);
            section4.Description = section4Description;

            EquationChannel section4Channel1 = new EquationChannel(section4Channel1Name, equationStorage.Core);
            section4Channel1.Description = section4Channel1Description;
            section4Channel1.DataType = section4Channel1DataType;
            section4Channel1.PermutationType = _section4Channel1PermutationType;
            section4Channel1.Unit = section4Channel1Unit;

            section4.Channels.Add(section4Channel1);

            // Section4 has no control vector, so its channel is not dependent and has no child
            // channels.
            equationStorage.Sections.Add(section4);


            // This second Store adds another history entry, giving two entries, with History[0]
            // holding the newest values.
            FL_connectionError = equationStorage.Store();
            if (!string.IsNullOrWhiteSpace(FL_connectionError))
            {
                Assert.Fail(FL_connectionError);
            }


            // Read...
            accessor = new EquationLibrary();
            FL_connectionError = BehindLicenceCheck.Connect(accessor, FL_nameWithPath, true);
            if (!string.IsNullOrWhiteSpace(FL_connectionError))
            {
                Assert.Fail(FL_connectionError);
            }

            equationStorage = EquationStorage.GetEquationStorage(accessor, thisTestCore);

            Assert.IsTrue(equationStorage.Children.Count == equationStorage.Sections.Count);
            Assert.IsTrue(equationStorage.EntityType == Storage.EquationEntity.Storage);
            Assert.IsTrue(equationStorage.Father == null);
            Assert.IsTrue(equationStorage.Name != String.Empty);
            Assert.IsTrue(equationStorage.OutputChannels.Count == 0);
            Assert.AreSame(accessor, equationStorage.Provider);
            Assert.IsTrue(equationStorage.UsedTags.Count == 0);
            Assert.IsTrue(equationStorage.History.Count == 2, "Equation storage history has unexpected items count");
            revision = equationStorage.History[0];
            Assert.IsTrue(revision.Version == definitionVersion);
            Assert.IsTrue(String.Equals(revision.Revision, equationStrgRevision, StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(revision.Author, equationStrgAuthor, StringComparison.Ordinal));
            Assert.IsTrue(equationStorage.Sections.Count == 4, "Equation storage sections has unexpected items count");
            Assert.IsFalse(equationStorage.Sections.IsReadOnly);

            section1 = equationStorage.Sections[0];
            Assert.IsTrue(section1.Children.Count == section1.Channels.Count);
            Assert.IsTrue(String.Equals(section1.Description, section1Description, StringComparison.Ordinal));
            Assert.IsTrue(section1.EntityType == Equation.Library.Storage.EquationEntity.Section);
            Assert.AreSame(equationStorage, section1.EquationStorage);
            Assert.AreSame(equationStorage, section1.Father);
            Assert.AreSame(accessor, section1.Provider);
            Assert.IsTrue(section1.SectionControlVector == null);
            Assert.IsTrue(section1.Channels.Count == 1, "Sections[0].Channels has unexpected items count");
            Assert.IsFalse(section1.Channels.IsReadOnly);

            section1Channel1 = section1.Channels[0];
            Assert.IsTrue(section1Channel1.Children.Count == section1Channel1.Conditions.Count);
            Assert.IsTrue(section1Channel1.ChildrenChannels.Count == 0);
            Assert.IsTrue(section1Channel1.ChildrenFunctions.Count == 0);
            Assert.IsTrue(section1Channel1.DataType == section1Channel1DataType);
            Assert.IsTrue(String.Equals(section1Channel1.Description, section1Channel1Description, StringComparison.Ordinal));
            Assert.IsTrue(section1Channel1.EntityType == Storage.EquationEntity.Channel);
            Assert.AreSame(section1, section1Channel1.Father);
            Assert.IsFalse(section1Channel1.IsDependent);
            Assert.IsFalse(section1Channel1.IsPatterned);
            Assert.IsTrue(String.Equals(section1Channel1.Name, section1Channel1Name, StringComparison.Ordinal));
            Assert.IsTrue(section1Channel1.PatternChannels.Count == 0);
            Assert.IsTrue(section1Channel1.PermutationType == _section1Channel1PermutationType);
            Assert.AreSame(accessor, section1Channel1.Provider);
            Assert.AreSame(section1, section1Channel1.Section);
            Assert.IsTrue(section1Channel1.Tags.Count == 0, "Sections[0].Channels[0] tags has unexpected items count");
            Assert.IsTrue(String.Equals(section1Channel1.Unit, section1Channel1Unit, StringComparison.Ordinal));

            section4 = equationStorage.Sections[3];
            Assert.IsTrue(section4.Children.Count == section4.Channels.Count);
            Assert.IsTrue(String.Equals(section4.Description, section4Description, StringComparison.Ordinal));
            Assert.IsTrue(section4.EntityType == Storage.EquationEntity.Section);
            Assert.AreSame(equationStorage, section4.EquationStorage);
            Assert.AreSame(equationStorage, section4.Father);
            Assert.IsTrue(String.Equals(section4.Name, section4Name, StringComparison.Ordinal));
            Assert.AreSame(accessor, section4.Provider);
            Assert.IsTrue(section4.SectionControlVector == null);
            Assert.IsTrue(String.Equals(section4.Uri, $"/[sect]{section4Name}", StringComparison.Ordinal));
            Assert.IsTrue(section4.Channels.Count == 1, "Sections[3].Channels has unexpected items count");
            Assert.IsFalse(section4.Channels.IsReadOnly);

            section4Channel1 = section4.Channels[0];
            Assert.IsTrue(section4Channel1.Children.Count == section4Channel1.Conditions.Count);
            Assert.IsTrue(section4Channel1.ChildrenChannels.Count == 0);
            Assert.IsTrue(section4Channel1.ChildrenFunctions.Count == 0);
            Assert.IsTrue(section4Channel1.DataType == section4Channel1DataType);
            Assert.IsTrue(String.Equals(section4Channel1.Description, section4Channel1Description, StringComparison.Ordinal));
            Assert.IsTrue(section4Channel1.EntityType == Storage.EquationEntity.Channel);
            Assert.AreSame(section4, section4Channel1.Father);
            Assert.IsFalse(section4Channel1.IsDependent);
            Assert.IsFalse(section4Channel1.IsPatterned);
            Assert.IsTrue(String.Equals(section4Channel1.Name, section4Channel1Name, StringComparison.Ordinal));
            Assert.IsTrue(section4Channel1.PatternChannels.Count == 0);
            Assert.IsTrue(section4Channel1.PermutationType == _section4Channel1PermutationType);
            Assert.AreSame(accessor, section4Channel1.Provider);
            Assert.AreSame(section4, section4Channel1.Section);
            Assert.IsTrue(section4Channel1.Tags.Count == 0, "Sections[3].Channels[0] tags has unexpected items count");
            Assert.IsTrue(String.Equals(section4Channel1.Unit, section4Channel1Unit, StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(section4Channel1.Uri, $"/[sect]{section4Name}/[ch]{section4Channel1Name}", StringComparison.Ordinal));

            accessor.Disconnect();
            // The file is deleted so the next run starts with no file at this path.
            System.IO.File.Delete(FL_nameWithPath);
        }

        /// <summary>
        /// Reading equation library from the file, "ChassisDynoEU_EL".
        /// </summary>
        [TestMethod]
        [Priority(1)]
        public void EquationLibraryDataModelReadChassisDynoEU_EL()
        {
            // The library is copied to a folder of its own so this test reads its own copy.
            Tools_IT.FileCopy($"{Constants_IT.dataPath}_Instance_\\CalculationLibrary\\Standard",
                $"{Constants_IT.dataPath}IntegrationTest_ChassisDynoEU_EquationStorage_Read\\CalculationLibrary\\Standard",
                "ChassisDynoEU_EL.xml");

            String FL_nameWithPath = $"{Constants_IT.dataPath}IntegrationTest_ChassisDynoEU_EquationStorage_Read\\CalculationLibrary\\Standard\\ChassisDynoEU_EL.xml";
            IEquationAccessor accessor = new EquationLibrary();
            String FL_connectionError = BehindLicenceCheck.Connect(accessor, FL_nameWithPath, false);
            if (!string.IsNullOrWhiteSpace(FL_connectionError))
            {
                Assert.Fail(FL_connectionError);
            }

            var equationStorage = EquationStorage.GetEquationStorage(accessor, thisTestCore);

            Assert.IsTrue(String.Equals(equationStorage.Author, "Jordan Example", StringComparison.Ordinal));
            Assert.IsTrue(equationStorage.Children.Count == equationStorage.Sections.Count);
            Assert.IsTrue(String.Equals(equationStorage.Description, "This calculation is restricted analogue of real CS.xml. Designed for testing.", StringComparison.Ordinal));
            Assert.IsTrue(equationStorage.EntityType == Storage.EquationEntity.Storage);
            Assert.IsTrue(equationStorage.Father == null);
            Assert.IsTrue(equationStorage.Name != String.Empty);
            Assert.IsTrue(equationStorage.OutputChannels.Count == 0);
            Assert.AreSame(accessor, equationStorage.Provider);
            Assert.IsTrue(String.Equals(equationStorage.Revision, "Created everything anew.", StringComparison.Ordinal));
            // The storage time, version, revision and author match the first history entry,
            // History[0], the newest one.
            Assert.IsTrue(equationStorage.Time == new DateTime(2017, 10, 22, 9, 35, 12));
            Assert.IsTrue(equationStorage.UsedTags.Count != 0);
            Assert.IsTrue(equationStorage.Version.Major == 1);
            Assert.IsTrue(equationStorage.Version.Minor == 3);
            Assert.IsTrue(equationStorage.History.Count == 4, "Equation storage history has unexpected items count");
            // History is kept in the order of the file, with the highest version first (1.3 down
            // to 1.0).
            EquationStorageRevision revision = equationStorage.History[0];
            Assert.IsTrue(revision.Version.Major == 1);
            Assert.IsTrue(revision.Version.Minor == 3);
            Assert.IsTrue(String.Equals(revision.Revision, "Created everything anew.", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(revision.Author, "Jordan Example", StringComparison.Ordinal));
            Assert.IsTrue(revision.Time == new DateTime(2017, 10, 22, 9, 35, 12));
            revision = equationStorage.History[1];
            Assert.IsTrue(revision.Version.Major == 1);
            Assert.IsTrue(revision.Version.Minor == 2);
            Assert.IsTrue(String.Equals(revision.Revision, "Lost all content.", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(revision.Author, "Jordan Example", StringComparison.Ordinal));
            Assert.IsTrue(revision.Time == new DateTime(2018, 1, 1, 9, 35, 12));
            revision = equationStorage.History[2];
            Assert.IsTrue(revision.Version.Major == 1);
            Assert.IsTrue(revision.Version.Minor == 1);
            Assert.IsTrue(String.Equals(revision.Revision, "Making some changes.", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(revision.Author, "Casey Demo", StringComparison.Ordinal));
            Assert.IsTrue(revision.Time == new DateTime(2017, 10, 22, 9, 35, 12));
            revision = equationStorage.History[3];
            Assert.IsTrue(revision.Version.Major == 1);
            Assert.IsTrue(revision.Version.Minor == 0);
            Assert.IsTrue(String.Equals(revision.Revision, "Product owner create this content.", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(revision.Author, "Alex Sample", StringComparison.Ordinal));
            Assert.IsTrue(revision.Time == new DateTime(2017, 8, 12, 9, 35, 12));
            Assert.IsTrue(equationStorage.Sections.Count == 16, "Equation storage sections has unexpected items count");
            Assert.IsFalse(equationStorage.Sections.IsReadOnly);

            EquationSection section = equationStorage.Sections[0];
            EquationChannel channel;
            EquationCondition condition;
            Assert.IsTrue(section.Children.Count == section.Channels.Count);
            Assert.IsTrue(String.Equals(section.Description, "This section contains scalar constants to be used in calculations, like densities, conversion factors,...", StringComparison.Ordinal));
            Assert.IsTrue(section.EntityType == Storage.EquationEntity.Section);
            Assert.AreSame(equationStorage, section.EquationStorage);
            Assert.AreSame(equationStorage, section.Father);
            Assert.IsTrue(String.Equals(section.Name, "Constants", StringComparison.Ordinal));
            Assert.AreSame(accessor, section.Provider);
            Assert.IsTrue(section.SectionControlVector == null);
            Assert.IsTrue(String.Equals(section.Uri, "/[sect]Constants", StringComparison.Ordinal));
            Assert.IsTrue(section.Channels.Count == 13, "Sections[0].Channels has unexpected items count");
            Assert.IsFalse(section.Channels.IsReadOnly);

            channel = section.Channels[0];
            Assert.IsTrue(channel.Children.Count == channel.Conditions.Count);
            Assert.IsTrue(channel.ChildrenChannels.Count == 0);
            Assert.IsTrue(channel.ChildrenFunctions.Count == 0);
            Assert.IsTrue(channel.DataType == TestData.DataModel.DataType.Double);
            Assert.IsTrue(String.Equals(channel.Description, "Density of Propane at 20degC and 1014mBar", StringComparison.Ordinal));
            Assert.IsTrue(channel.EntityType == Storage.EquationEntity.Channel);
            Assert.AreSame(section, channel.Father);
            Assert.IsFalse(channel.IsDependent);
            Assert.IsFalse(channel.IsPatterned);
            Assert.IsTrue(String.Equals(channel.Name, "Density.HC", StringComparison.Ordinal));
            Assert.IsTrue(channel.PatternChannels.Count == 0);
            Assert.IsTrue(channel.PermutationType == DataModel.PatternPermutationType.None);
            Assert.AreSame(accessor, channel.Provider);
            Assert.AreSame(section, channel.Section);
            Assert.IsTrue(channel.Tags.Count == 0, "Sections[0].Channels[0] tags has unexpected items count");
            Assert.IsTrue(String.Equals(channel.Unit, "g/l", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(channel.Uri, "/[sect]Constants/[ch]Density.HC", StringComparison.Ordinal));
            Assert.IsTrue(channel.Conditions.Count == 1, "Sections[0].Channels[0] conditions has unexpected items count");
            Assert.IsFalse(channel.Conditions.IsReadOnly);

            condition = channel.Conditions[0];
            Assert.AreSame(channel, condition.Channel);
            Assert.IsTrue(condition.Children.Count == 0, "Sections[0].Channels[0].Conditions[0] children has unexpected items count");
            Assert.IsTrue(condition.ConditionType == EquationConditionType.Else);
            Assert.IsTrue(condition.Conditions.Count == 0, "Sections[0].Channels[0].Conditions[0] conditions has unexpected items count");
            Assert.IsTrue(String.Equals(condition.Description, "Default density", StringComparison.Ordinal));
            Assert.IsTrue(condition.EntityType == Storage.EquationEntity.Condition);
            Assert.IsTrue(String.Equals(condition.Equation, "0.5768", StringComparison.Ordinal));
            Assert.IsTrue(condition.EquationChildrenChannels.Count == 0);
            Assert.IsTrue(condition.EquationChildrenFunctions.Count == 0);
            Assert.IsTrue(String.Equals(condition.EquationConditionError, String.Empty, StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(condition.EquationExpressionError, String.Empty, StringComparison.Ordinal));
            Assert.IsTrue(condition.EquationType == EquationExpressionType.EquationConstant);
            Assert.AreSame(channel, condition.Father);
            Assert.IsTrue(condition.LinkedTo == null);
            Assert.IsTrue(String.Equals(condition.LogicalExpression, "ELSE", StringComparison.Ordinal));
            Assert.IsTrue(condition.LogicalExpressionChildrenChannels.Count == 0);
            Assert.IsTrue(condition.LogicalExpressionChildrenFunctions.Count == 0);
            Assert.IsTrue(String.Equals(condition.Name, "ELSE", StringComparison.Ordinal));
            Assert.IsTrue(condition.PatternChannels.Count == 0);
            Assert.AreSame(accessor, condition.Provider);
            Assert.IsTrue(String.Equals(condition.Uri, "/[sect]Constants/[ch]Density.HC/[cond]ELSE", StringComparison.Ordinal));

            channel = section.Channels[1];
            Assert.IsTrue(channel.Children.Count == channel.Conditions.Count);
            Assert.IsTrue(channel.ChildrenChannels.Count == 0);
            Assert.IsTrue(channel.ChildrenFunctions.Count == 0);
            Assert.IsTrue(channel.DataType == TestData.DataModel.DataType.Double);
            Assert.IsTrue(String.Equals(channel.Description, "Density of Methane at 20degC and 1014mBar", StringComparison.Ordinal));
            Assert.IsTrue(channel.EntityType == Storage.EquationEntity.Channel);
            Assert.AreSame(section, channel.Father);
            Assert.IsFalse(channel.IsDependent);
            Assert.IsFalse(channel.IsPatterned);
            Assert.IsTrue(String.Equals(channel.Name, "Density.CH4", StringComparison.Ordinal));
            Assert.IsTrue(channel.PatternChannels.Count == 0);
            Assert.IsTrue(channel.PermutationType == DataModel.PatternPermutationType.None);
            Assert.AreSame(accessor, channel.Provider);
            Assert.AreSame(section, channel.Section);
            Assert.IsTrue(channel.Tags.Count == 0, "Sections[0].Channels[1] tags has unexpected items count");
            Assert.IsTrue(String.Equals(channel.Unit, "g/l", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(channel.Uri, "/[sect]Constants/[ch]Density.CH4", StringComparison.Ordinal));
            Assert.IsTrue(channel.Conditions.Count == 1, "Sections[0].Channels[1] conditions has unexpected items count");
            Assert.IsFalse(channel.Conditions.IsReadOnly);

            condition = channel.Conditions[0];
            Assert.AreSame(channel, condition.Channel);
            Assert.IsTrue(condition.Children.Count == 0, "Sections[0].Channels[0].Conditions[0] children has unexpected items count");
            Assert.IsTrue(condition.ConditionType == EquationConditionType.Else);
            Assert.IsTrue(condition.Conditions.Count == 0, "Sections[0].Channels[0].Conditions[0] conditions has unexpected items count");
            Assert.IsTrue(String.Equals(condition.Description, "Default density", StringComparison.Ordinal));
            Assert.IsTrue(condition.EntityType == Storage.EquationEntity.Condition);
            Assert.IsTrue(String.Equals(condition.Equation, "0.6672", StringComparison.Ordinal));
            Assert.IsTrue(condition.EquationChildrenChannels.Count == 0);
            Assert.IsTrue(condition.EquationChildrenFunctions.Count == 0);
            Assert.IsTrue(String.Equals(condition.EquationConditionError, String.Empty, StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(condition.EquationExpressionError, String.Empty, StringComparison.Ordinal));
            Assert.IsTrue(condition.EquationType == EquationExpressionType.EquationConstant);
            Assert.AreSame(channel, condition.Father);
            Assert.IsTrue(condition.LinkedTo == null);
            Assert.IsTrue(String.Equals(condition.LogicalExpression, "ELSE", StringComparison.Ordinal));
            Assert.IsTrue(condition.LogicalExpressionChildrenChannels.Count == 0);
            Assert.IsTrue(condition.LogicalExpressionChildrenFunctions.Count == 0);
            Assert.IsTrue(String.Equals(condition.Name, "ELSE", StringComparison.Ordinal));
            Assert.IsTrue(condition.PatternChannels.Count == 0);
            Assert.AreSame(accessor, condition.Provider);
            Assert.IsTrue(String.Equals(condition.Uri, "/[sect]Constants/[ch]Density.CH4/[cond]ELSE", StringComparison.Ordinal));

            channel = section.Channels[2];
            Assert.IsTrue(String.Equals(channel.Name, "Density.NOX", StringComparison.Ordinal));
            Assert.IsTrue(channel.DataType == TestData.DataModel.DataType.Double);
            Assert.IsTrue(String.Equals(channel.Unit, "g/l", StringComparison.Ordinal));
            Assert.IsTrue(channel.Tags.Count == 0, "Sections[0].Channels[2] tags has unexpected items count");
            Assert.IsTrue(String.Equals(channel.Description, "Density of Nitrogene Dioxyde at 20degC and 1014mBar", StringComparison.Ordinal));
            Assert.IsTrue(channel.Conditions.Count == 1, "Sections[0].Channels[2] conditions has unexpected items count");
            condition = channel.Conditions[0];
            Assert.IsTrue(String.Equals(condition.LogicalExpression, "ELSE", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(condition.Name, "ELSE", StringComparison.Ordinal));
            Assert.IsTrue(condition.LinkedTo == null);
            Assert.IsTrue(String.Equals(condition.Description, "Default density", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(condition.Equation, "1.913", StringComparison.Ordinal));

            channel = section.Channels[3];
            Assert.IsTrue(String.Equals(channel.Name, "Density.NO", StringComparison.Ordinal));
            Assert.IsTrue(channel.DataType == TestData.DataModel.DataType.Double);
            Assert.IsTrue(String.Equals(channel.Unit, "g/l", StringComparison.Ordinal));
            Assert.IsTrue(channel.Tags.Count == 0, "Sections[0].Channels[3] tags has unexpected items count");
            Assert.IsTrue(String.Equals(channel.Description, "Density of Nitrogene Monoxyde at 20degC and 1014mBar", StringComparison.Ordinal));
            Assert.IsTrue(channel.Conditions.Count == 1, "Sections[0].Channels[3] conditions has unexpected items count");
            condition = channel.Conditions[0];
            Assert.IsTrue(String.Equals(condition.LogicalExpression, "ELSE", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(condition.Name, "ELSE", StringComparison.Ordinal));
            Assert.IsTrue(condition.LinkedTo == null);
            Assert.IsTrue(String.Equals(condition.Description, "Default density", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(condition.Equation, "1.913", StringComparison.Ordinal));

            channel = section.Channels[4];
            Assert.IsTrue(String.Equals(channel.Name, "Density.CO", StringComparison.Ordinal));
            Assert.IsTrue(channel.DataType == TestData.DataModel.DataType.Double);
            Assert.IsTrue(String.Equals(channel.Unit, "g/l", StringComparison.Ordinal));
            Assert.IsTrue(channel.Tags.Count == 0, "Sections[0].Channels[4] tags has unexpected items count");
            Assert.IsTrue(String.Equals(channel.Description, "Density of Carbon Monoxyde at 20degC and 1014mBar", StringComparison.Ordinal));
            Assert.IsTrue(channel.Conditions.Count == 1, "Sections[0].Channels[4] conditions has unexpected items count");
            condition = channel.Conditions[0];
            Assert.IsTrue(String.Equals(condition.LogicalExpression, "ELSE", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(condition.Name, "ELSE", StringComparison.Ordinal));
            Assert.IsTrue(condition.LinkedTo == null);
            Assert.IsTrue(String.Equals(condition.Description, "Default density", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(condition.Equation, "1.164", StringComparison.Ordinal));

            channel = section.Channels[5];
            Assert.IsTrue(String.Equals(channel.Name, "Density.CO2", StringComparison.Ordinal));
            Assert.IsTrue(channel.DataType == TestData.DataModel.DataType.Double);
            Assert.IsTrue(String.Equals(channel.Unit, "g/l", StringComparison.Ordinal));
            Assert.IsTrue(channel.Tags.Count == 0, "Sections[0].Channels[5] tags has unexpected items count");
            Assert.IsTrue(String.Equals(channel.Description, "Density of Carbon Dioxyde at 20degC and 1014mBar", StringComparison.Ordinal));
            Assert.IsTrue(channel.Conditions.Count == 1, "Sections[0].Channels[5] conditions has unexpected items count");
            condition = channel.Conditions[0];
            Assert.IsTrue(String.Equals(condition.LogicalExpression, "ELSE", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(condition.Name, "ELSE", StringComparison.Ordinal));
            Assert.IsTrue(condition.LinkedTo == null);
            Assert.IsTrue(String.Equals(condition.Description, "Default density", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(condition.Equation, "1.830", StringComparison.Ordinal));

            channel = section.Channels[6];
            Assert.IsTrue(String.Equals(channel.Name, "StringListSepartor", StringComparison.Ordinal));
            Assert.IsTrue(channel.DataType == TestData.DataModel.DataType.String);
            Assert.IsTrue(String.Equals(channel.Unit, String.Empty, StringComparison.Ordinal));
            Assert.IsTrue(channel.Tags.Count == 0, "Sections[0].Channels[6] tags has unexpected items count");
            Assert.IsTrue(String.Equals(channel.Description, "The separtion character of String-Lists", StringComparison.Ordinal));
            Assert.IsTrue(channel.Conditions.Count == 1, "Sections[0].Channels[6] conditions has unexpected items count");
            condition = channel.Conditions[0];
            Assert.IsTrue(String.Equals(condition.LogicalExpression, "ELSE", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(condition.Name, "ELSE", StringComparison.Ordinal));
            Assert.IsTrue(condition.LinkedTo == null);
            Assert.IsTrue(String.Equals(condition.Description, "Default character", StringComparison.Ordinal));
            // The equation keeps its quotes, so a string constant is stored as "\",\"".
            Assert.IsTrue(String.Equals(condition.Equation, "\",\"", StringComparison.Ordinal));

            channel = section.Channels[7];
            Assert.IsTrue(String.Equals(channel.Name, "ScanInterval", StringComparison.Ordinal));
            Assert.IsTrue(channel.DataType == TestData.DataModel.DataType.Double);
            Assert.IsTrue(String.Equals(channel.Unit, "s", StringComparison.Ordinal));
            Assert.IsTrue(channel.Tags.Count == 0, "Sections[0].Channels[7] tags has unexpected items count");
            Assert.IsTrue(String.Equals(channel.Description, "The interval between 2 subsequent samples of continuous data items", StringComparison.Ordinal));
            Assert.IsTrue(channel.Conditions.Count == 1, "Sections[0].Channels[7] conditions has unexpected items count");
            condition = channel.Conditions[0];
            Assert.IsTrue(String.Equals(condition.LogicalExpression, "ELSE", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(condition.Name, "ELSE", StringComparison.Ordinal));
            Assert.IsTrue(condition.LinkedTo == null);
            Assert.IsTrue(String.Equals(condition.Description, "Default value", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(condition.Equation, "0.1", StringComparison.Ordinal));

            channel = section.Channels[8];
            Assert.IsTrue(String.Equals(channel.Name, "ResponseFactor.CH4", StringComparison.Ordinal));
            Assert.IsTrue(channel.DataType == TestData.DataModel.DataType.Double);
            Assert.IsTrue(String.Equals(channel.Unit, "1", StringComparison.Ordinal));
            Assert.IsTrue(channel.Tags.Count == 0, "Sections[0].Channels[8] tags has unexpected items count");
            Assert.IsTrue(String.Equals(channel.Description, "The response factor of Cutter FID", StringComparison.Ordinal));
            Assert.IsTrue(channel.Conditions.Count == 1, "Sections[0].Channels[8] conditions has unexpected items count");
            condition = channel.Conditions[0];
            Assert.IsTrue(String.Equals(condition.LogicalExpression, "ELSE", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(condition.Name, "ELSE", StringComparison.Ordinal));
            Assert.IsTrue(condition.LinkedTo == null);
            Assert.IsTrue(String.Equals(condition.Description, "Default value", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(condition.Equation, "1", StringComparison.Ordinal));

            channel = section.Channels[9];
            Assert.IsTrue(String.Equals(channel.Name, "Numerator.DilFactor.Fuel", StringComparison.Ordinal));
            Assert.IsTrue(channel.DataType == TestData.DataModel.DataType.Double);
            Assert.IsTrue(String.Equals(channel.Unit, "1", StringComparison.Ordinal));
            Assert.IsTrue(channel.Tags.Count == 0, "Sections[0].Channels[9] tags has unexpected items count");
            Assert.IsTrue(String.Equals(channel.Description, "The numerator for DF calculation, derived from test fuel coefficients", StringComparison.Ordinal));
            Assert.IsTrue(channel.Conditions.Count == 1, "Sections[0].Channels[9] conditions has unexpected items count");
            condition = channel.Conditions[0];
            Assert.IsTrue(String.Equals(condition.LogicalExpression, "ELSE", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(condition.Name, "ELSE", StringComparison.Ordinal));
            Assert.IsTrue(condition.LinkedTo == null);
            Assert.IsTrue(String.Equals(condition.Description, "Default value", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(condition.Equation, "100*(Properties:Coefficient.Fuel.Cx /(Properties:Coefficient.Fuel.Cx + Properties:Coefficient.Fuel.Hy /2+3.76*(Properties:Coefficient.Fuel.Cx +Properties:Coefficient.Fuel.Hy /4-Properties:Coefficient.Fuel.Oz /2)))", StringComparison.Ordinal));

            // Index 10 is not checked; the two patterned channels are at 11 and 12.
            channel = section.Channels[11];
            // A "{Section:Channel}" part in a name marks a patterned channel.
            Assert.IsTrue(String.Equals(channel.Name, "Density.{PatternVectors:MeasuredModalComponents}", StringComparison.Ordinal));
            Assert.IsTrue(channel.PermutationType == PatternPermutationType.All);
            Assert.IsTrue(channel.DataType == TestData.DataModel.DataType.Double);
            Assert.IsTrue(String.Equals(channel.Unit, "g/l", StringComparison.Ordinal));
            Assert.IsTrue(channel.Tags.Count == 0, "Sections[0].Channels[10] tags has unexpected items count");
            Assert.IsTrue(String.Equals(channel.Description, "Dummy channel to bypass current compiler inconvenience regarding patterned equations", StringComparison.Ordinal));
            Assert.IsTrue(channel.Conditions.Count == 1, "Sections[0].Channels[10] conditions has unexpected items count");
            condition = channel.Conditions[0];
            Assert.IsTrue(String.Equals(condition.LogicalExpression, "DEFAULT", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(condition.Name, "DEFAULT", StringComparison.Ordinal));
            Assert.IsTrue(condition.LinkedTo == null);
            Assert.IsTrue(String.Equals(condition.Description, "Default density", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(condition.Equation, "1", StringComparison.Ordinal));

            channel = section.Channels[12];
            Assert.IsTrue(String.Equals(channel.Name, "Density.{PatternVectors:MeasuredPhaseComponents}", StringComparison.Ordinal));
            Assert.IsTrue(channel.PermutationType == PatternPermutationType.All);
            Assert.IsTrue(channel.DataType == TestData.DataModel.DataType.Double);
            Assert.IsTrue(String.Equals(channel.Unit, "g/l", StringComparison.Ordinal));
            Assert.IsTrue(channel.Tags.Count == 0, "Sections[0].Channels[11] tags has unexpected items count");
            Assert.IsTrue(String.Equals(channel.Description, "Dummy channel to bypass current compiler inconvenience regarding patterned equations", StringComparison.Ordinal));
            Assert.IsTrue(channel.Conditions.Count == 1, "Sections[0].Channels[11] conditions has unexpected items count");
            condition = channel.Conditions[0];
            Assert.IsTrue(String.Equals(condition.LogicalExpression, "DEFAULT", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(condition.Name, "DEFAULT", StringComparison.Ordinal));
            Assert.IsTrue(condition.LinkedTo == null);
            Assert.IsTrue(String.Equals(condition.Description, "Default density", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(condition.Equation, "1", StringComparison.Ordinal));

            section = equationStorage.Sections[1];
            Assert.IsTrue(String.Equals(section.Name, "Properties", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(section.Description, "Test properties, imported from the header section of the DAT files", StringComparison.Ordinal));
            Assert.IsTrue(section.SectionControlVector == null);
            Assert.IsTrue(section.Channels.Count == 17, "Sections[1].Channels has unexpected items count");

            channel = section.Channels[0];
            Assert.IsTrue(String.Equals(channel.Name, "TestDescription", StringComparison.Ordinal));
            Assert.IsTrue(channel.DataType == TestData.DataModel.DataType.String);
            Assert.IsTrue(String.Equals(channel.Unit, String.Empty, StringComparison.Ordinal));
            Assert.IsTrue(channel.Tags.Count == 1, "Sections[1].Channels[0] tags has unexpected items count");
            // The "#4" at the start of the description gives the tag "4".
            Assert.IsTrue(String.Equals(channel.Tags[0], "4", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(channel.Description, "#4 A free descriptional text of this test", StringComparison.Ordinal));
            Assert.IsTrue(channel.Conditions.Count == 0, "Sections[1].Channels[0] conditions has unexpected items count");

            channel = section.Channels[1];
            Assert.IsTrue(String.Equals(channel.Name, "TestType", StringComparison.Ordinal));
            Assert.IsTrue(channel.DataType == TestData.DataModel.DataType.String);
            Assert.IsTrue(String.Equals(channel.Unit, String.Empty, StringComparison.Ordinal));
            Assert.IsTrue(channel.Tags.Count == 1, "Sections[1].Channels[0] tags has unexpected items count");
            Assert.IsTrue(String.Equals(channel.Tags[0], "4", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(channel.Description, "#4 A descriptive name of the test", StringComparison.Ordinal));
            Assert.IsTrue(channel.Conditions.Count == 0, "Sections[1].Channels[1] conditions has unexpected items count");

            channel = section.Channels[2];
            Assert.IsTrue(String.Equals(channel.Name, "Legislation", StringComparison.Ordinal));
            Assert.IsTrue(channel.DataType == TestData.DataModel.DataType.String);
            Assert.IsTrue(String.Equals(channel.Unit, String.Empty, StringComparison.Ordinal));
            Assert.IsTrue(channel.Tags.Count == 1, "Sections[1].Channels[0] tags has unexpected items count");
            Assert.IsTrue(String.Equals(channel.Tags[0], "4", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(channel.Description, "#4 The major legislation under which this test falls, like EPA, EU, JAPAN, CHINA, CARB", StringComparison.Ordinal));
            Assert.IsTrue(channel.Conditions.Count == 0, "Sections[1].Channels[2] conditions has unexpected items count");

            channel = section.Channels[3];
            Assert.IsTrue(String.Equals(channel.Name, "LegislationGeneration", StringComparison.Ordinal));
            Assert.IsTrue(channel.DataType == TestData.DataModel.DataType.String);
            Assert.IsTrue(String.Equals(channel.Unit, String.Empty, StringComparison.Ordinal));
            Assert.IsTrue(channel.Tags.Count == 1, "Sections[1].Channels[3] tags has unexpected items count");
            Assert.IsTrue(String.Equals(channel.Tags[0], "4", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(channel.Description, "#4 The specific generation of the major legislation under which this test falls like EU5, EU6, EU6+...", StringComparison.Ordinal));
            Assert.IsTrue(channel.Conditions.Count == 0, "Sections[1].Channels[3] conditions has unexpected items count");

            channel = section.Channels[4];
            Assert.IsTrue(String.Equals(channel.Name, "Operator", StringComparison.Ordinal));
            Assert.IsTrue(channel.DataType == TestData.DataModel.DataType.String);
            Assert.IsTrue(String.Equals(channel.Unit, String.Empty, StringComparison.Ordinal));
            Assert.IsTrue(channel.Tags.Count == 1, "Sections[1].Channels[4] tags has unexpected items count");
            Assert.IsTrue(String.Equals(channel.Tags[0], "4", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(channel.Description, "#4 The name of the test cell operator", StringComparison.Ordinal));
            Assert.IsTrue(channel.Conditions.Count == 0, "Sections[1].Channels[4] conditions has unexpected items count");

            channel = section.Channels[5];
            Assert.IsTrue(String.Equals(channel.Name, "Driver", StringComparison.Ordinal));
            Assert.IsTrue(channel.DataType == TestData.DataModel.DataType.String);
            Assert.IsTrue(String.Equals(channel.Unit, String.Empty, StringComparison.Ordinal));
            Assert.IsTrue(channel.Tags.Count == 1, "Sections[1].Channels[5] tags has unexpected items count");
            Assert.IsTrue(String.Equals(channel.Tags[0], "4", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(channel.Description, "#4 The name of the driver", StringComparison.Ordinal));
            Assert.IsTrue(channel.Conditions.Count == 0, "Sections[1].Channels[5] conditions has unexpected items count");

            channel = section.Channels[6];
            Assert.IsTrue(String.Equals(channel.Name, "MeasuredModalComponents", StringComparison.Ordinal));
            Assert.IsTrue(channel.DataType == TestData.DataModel.DataType.String);
            Assert.IsTrue(String.Equals(channel.Unit, String.Empty, StringComparison.Ordinal));
            Assert.IsTrue(channel.Tags.Count == 1, "Sections[1].Channels[6] tags has unexpected items count");
            Assert.IsTrue(String.Equals(channel.Tags[0], "4", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(channel.Description, "#4 A comma-separated string with the continuous measured components like: HC,CH4,NOX,CO,CO2", StringComparison.Ordinal));
            Assert.IsTrue(channel.Conditions.Count == 0, "Sections[1].Channels[6] conditions has unexpected items count");

            channel = section.Channels[7];
            Assert.IsTrue(String.Equals(channel.Name, "MeasuredModalProbes", StringComparison.Ordinal));
            Assert.IsTrue(channel.DataType == TestData.DataModel.DataType.String);
            Assert.IsTrue(String.Equals(channel.Unit, String.Empty, StringComparison.Ordinal));
            Assert.IsTrue(channel.Tags.Count == 1, "Sections[1].Channels[7] tags has unexpected items count");
            Assert.IsTrue(String.Equals(channel.Tags[0], "4", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(channel.Description, "#4 A comma-separated string with the continuous measured probes like: PreCat,MidCat,PostCat,Diluted", StringComparison.Ordinal));
            Assert.IsTrue(channel.Conditions.Count == 0, "Sections[1].Channels[7] conditions has unexpected items count");

            channel = section.Channels[8];
            Assert.IsTrue(String.Equals(channel.Name, "MeasuredPhaseComponents", StringComparison.Ordinal));
            Assert.IsTrue(channel.DataType == TestData.DataModel.DataType.String);
            Assert.IsTrue(String.Equals(channel.Unit, String.Empty, StringComparison.Ordinal));
            Assert.IsTrue(channel.Tags.Count == 1, "Sections[1].Channels[8] tags has unexpected items count");
            Assert.IsTrue(String.Equals(channel.Tags[0], "4", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(channel.Description, "#4 A comma-separated string with the phase wise measured components (Bag-Analysis-Components) like: HC,CH4,NOX,CO,CO2", StringComparison.Ordinal));
            Assert.IsTrue(channel.Conditions.Count == 0, "Sections[1].Channels[8] conditions has unexpected items count");

            channel = section.Channels[9];
            Assert.IsTrue(String.Equals(channel.Name, "TypeOfFuel", StringComparison.Ordinal));
            Assert.IsTrue(channel.DataType == TestData.DataModel.DataType.String);
            Assert.IsTrue(String.Equals(channel.Unit, String.Empty, StringComparison.Ordinal));
            Assert.IsTrue(channel.Tags.Count == 1, "Sections[1].Channels[9] tags has unexpected items count");
            Assert.IsTrue(String.Equals(channel.Tags[0], "4", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(channel.Description, "#4 A generic fuel type identifier like: DIESEL, GASOLINE, CNG, LPG...", StringComparison.Ordinal));
            Assert.IsTrue(channel.Conditions.Count == 0, "Sections[1].Channels[9] conditions has unexpected items count");

            channel = section.Channels[10];
            Assert.IsTrue(String.Equals(channel.Name, "Comment", StringComparison.Ordinal));
            Assert.IsTrue(channel.DataType == TestData.DataModel.DataType.String);
            Assert.IsTrue(String.Equals(channel.Unit, String.Empty, StringComparison.Ordinal));
            Assert.IsTrue(channel.Tags.Count == 1, "Sections[1].Channels[10] tags has unexpected items count");
            Assert.IsTrue(String.Equals(channel.Tags[0], "4", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(channel.Description, "#4 Custom comment for this test", StringComparison.Ordinal));
            Assert.IsTrue(channel.Conditions.Count == 0, "Sections[1].Channels[10] conditions has unexpected items count");

            channel = section.Channels[11];
            Assert.IsTrue(String.Equals(channel.Name, "Coefficient.Fuel.Cx", StringComparison.Ordinal));
            Assert.IsTrue(channel.DataType == TestData.DataModel.DataType.Double);
            Assert.IsTrue(String.Equals(channel.Unit, "1", StringComparison.Ordinal));
            Assert.IsTrue(channel.Tags.Count == 0, "Sections[1].Channels[11] tags has unexpected items count");
            Assert.IsTrue(String.Equals(channel.Description, "Volumetric portion of Carbon within the used fuel", StringComparison.Ordinal));
            Assert.IsTrue(channel.Conditions.Count == 1, "Sections[1].Channels[11] conditions has unexpected items count");
            condition = channel.Conditions[0];
            Assert.IsTrue(String.Equals(condition.LogicalExpression, "DEFAULT", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(condition.Name, "DEFAULT", StringComparison.Ordinal));
            Assert.IsTrue(condition.LinkedTo == null);
            Assert.IsTrue(String.Equals(condition.Description, "Default value", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(condition.Equation, "1", StringComparison.Ordinal));

            channel = section.Channels[12];
            Assert.IsTrue(String.Equals(channel.Name, "Coefficient.Fuel.Hy", StringComparison.Ordinal));
            Assert.IsTrue(channel.DataType == TestData.DataModel.DataType.Double);
            Assert.IsTrue(String.Equals(channel.Unit, "1", StringComparison.Ordinal));
            Assert.IsTrue(channel.Tags.Count == 0, "Sections[1].Channels[12] tags has unexpected items count");
            Assert.IsTrue(String.Equals(channel.Description, "Volumetric portion of Hydrogen within the used fuel", StringComparison.Ordinal));
            Assert.IsTrue(channel.Conditions.Count == 1, "Sections[1].Channels[12] conditions has unexpected items count");
            condition = channel.Conditions[0];
            Assert.IsTrue(String.Equals(condition.LogicalExpression, "DEFAULT", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(condition.Name, "DEFAULT", StringComparison.Ordinal));
            Assert.IsTrue(condition.LinkedTo == null);
            Assert.IsTrue(String.Equals(condition.Description, "Default value", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(condition.Equation, "1", StringComparison.Ordinal));

            channel = section.Channels[13];
            Assert.IsTrue(String.Equals(channel.Name, "Coefficient.Fuel.Oz", StringComparison.Ordinal));
            Assert.IsTrue(channel.DataType == TestData.DataModel.DataType.Double);
            Assert.IsTrue(String.Equals(channel.Unit, "1", StringComparison.Ordinal));
            Assert.IsTrue(channel.Tags.Count == 0, "Sections[1].Channels[13] tags has unexpected items count");
            Assert.IsTrue(String.Equals(channel.Description, "Volumetric portion of Oxygene within the used fuel", StringComparison.Ordinal));
            Assert.IsTrue(channel.Conditions.Count == 1, "Sections[1].Channels[13] conditions has unexpected items count");
            condition = channel.Conditions[0];
            Assert.IsTrue(String.Equals(condition.LogicalExpression, "DEFAULT", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(condition.Name, "DEFAULT", StringComparison.Ordinal));
            Assert.IsTrue(condition.LinkedTo == null);
            Assert.IsTrue(String.Equals(condition.Description, "Default value", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(condition.Equation, "1", StringComparison.Ordinal));

            channel = section.Channels[14];
            Assert.IsTrue(String.Equals(channel.Name, "Time.Recorder.Begin.Abs", StringComparison.Ordinal));
            Assert.IsTrue(channel.DataType == TestData.DataModel.DataType.Double);
            Assert.IsTrue(String.Equals(channel.Unit, "s", StringComparison.Ordinal));
            Assert.IsTrue(channel.Tags.Count == 0, "Sections[1].Channels[14] tags has unexpected items count");
            Assert.IsTrue(String.Equals(channel.Description, "The absolute epoch time in fractional seconds since 1/1/1970, when test was started", StringComparison.Ordinal));
            Assert.IsTrue(channel.Conditions.Count == 1, "Sections[1].Channels[14] conditions has unexpected items count");
            condition = channel.Conditions[0];
            Assert.IsTrue(String.Equals(condition.LogicalExpression, "ELSE", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(condition.Name, "ELSE", StringComparison.Ordinal));
            Assert.IsTrue(condition.LinkedTo == null);
            Assert.IsTrue(String.Equals(condition.Description, String.Empty, StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(condition.Equation, "BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.MIN(ModeResultsFromContinuous:Time.Recorder.Begin.Abs)", StringComparison.Ordinal));

            channel = section.Channels[15];
            Assert.IsTrue(String.Equals(channel.Name, "TestName", StringComparison.Ordinal));
            Assert.IsTrue(channel.DataType == TestData.DataModel.DataType.String);
            Assert.IsTrue(String.Equals(channel.Unit, String.Empty, StringComparison.Ordinal));
            Assert.IsTrue(channel.Tags.Count == 1, "Sections[1].Channels[15] tags has unexpected items count");
            Assert.IsTrue(String.Equals(channel.Tags[0], "4", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(channel.Description, "#4 Full test Name expected from test data ", StringComparison.Ordinal));
            Assert.IsTrue(channel.Conditions.Count == 1, "Sections[1].Channels[15] conditions has unexpected items count");

            channel = section.Channels[16];
            Assert.IsTrue(String.Equals(channel.Name, "Test.FullName", StringComparison.Ordinal));
            Assert.IsTrue(channel.DataType == TestData.DataModel.DataType.String);
            Assert.IsTrue(String.Equals(channel.Unit, String.Empty, StringComparison.Ordinal));
            Assert.IsTrue(channel.Tags.Count == 0, "Sections[1].Channels[16] tags has unexpected items count");
            Assert.IsTrue(String.Equals(channel.Description, "A test full name", StringComparison.Ordinal));
            Assert.IsTrue(channel.Conditions.Count == 2, "Sections[1].Channels[16] conditions has unexpected items count");
            condition = channel.Conditions[0];
            // Conditions are kept in file order: the regular condition first and ELSE last.
            Assert.IsTrue(String.Equals(condition.LogicalExpression, "Properties:TestName = Nothing", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(condition.Name, "Properties_TestName_Nothing", StringComparison.Ordinal));
            Assert.IsTrue(condition.LinkedTo == null);
            Assert.IsTrue(String.Equals(condition.Description, String.Empty, StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(condition.Equation, "Properties:Legislation + \" \" + Properties:LegislationGeneration + \" \" + Properties:TestType", StringComparison.Ordinal));
            condition = channel.Conditions[1];
            Assert.IsTrue(String.Equals(condition.LogicalExpression, "ELSE", StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(condition.Name, "ELSE", StringComparison.Ordinal));
            Assert.IsTrue(condition.LinkedTo == null);
            Assert.IsTrue(String.Equals(condition.Description, String.Empty, StringComparison.Ordinal));
            Assert.IsTrue(String.Equals(condition.Equation, "Nothing", StringComparison.Ordinal));
        }

        #endregion

        #region EquationLibraryDataModel_Create_

        /// <summary>
        /// Reading equation library from the file, "ChassisDynoEU_EL", and adding a section with channels and conditions.
        /// Create_Section_Channel_Condition Test_ID: 7271
        /// </summary>
        [TestMethod]
        [Priority(1)]
        public void Create_Section_Channel_Condition()
        {
            // The input and the reference are copied into the working folder so the changes made
            // here go to the copy.
            Tools_IT.FileCopy($"{Constants_IT.dataPath}IntegrationTest\\IntegrationTestsData\\InputFiles\\CalculationLibrary_CRUD\\Standard",
                $"{Constants_IT.dataPath}IntegrationTest_CalculationLibrary_CRUD\\Create_SectionChannelsConditions",
                "ChassisDynoEU_EL.xml");

            Tools_IT.FileCopy($"{Constants_IT.dataPath}IntegrationTest\\IntegrationTestsData\\ReferenceFiles\\Reference_TC_CalculationLibrary_CRUD\\Create_SectionChannelsConditions",
                $"{Constants_IT.dataPath}IntegrationTest_CalculationLibrary_CRUD\\Create_SectionChannelsConditions",
                "ChassisDynoEU_EL_REFERENCE.xml");

            String inputFile = Constants_IT.dataPath + "IntegrationTest_CalculationLibrary_CRUD\\Create_SectionChannelsConditions\\ChassisDynoEU_EL.xml";
            String referenceFile = Constants_IT.dataPath + "IntegrationTest\\IntegrationTestsData\\ReferenceFiles\\Reference_TC_CalculationLibrary_CRUD\\Create_SectionChannelsConditions\\ChassisDynoEU_EL_REFERENCE.xml";

            IEquationAccessor accessor = new EquationLibrary();
            // The tree is loaded from the copy, so each Store below writes to inputFile.
            BehindLicenceCheck.Connect(accessor, inputFile, true);

            var equationStorage = EquationStorage.GetEquationStorage(accessor, thisTestCore);

            // Create test section
            EquationSection sectionTest = new EquationSection("MD", equationStorage.Core);
            sectionTest.Description = "section MD";
            equationStorage.Sections.Add(sectionTest);
            // Store is called after each step, so every change is saved to the same file in turn.
            equationStorage.Store();

            // Create channel
            EquationChannel channel = new EquationChannel("P_AIR", equationStorage.Core);
            channel.DataType = TestData.DataModel.DataType.Double;
            channel.Unit = "mbar";
            channel.Description = "channel P_AIR";

            EquationCondition condition1 = new EquationCondition("Constants_Density_HC_0_5768", equationStorage.Core);
            condition1.Description = "condition for P_AIR";
            condition1.Equation = "0";
            condition1.LogicalExpression = "Constants:Density.HC=0.5768";

            EquationCondition condition2 = new EquationCondition("Constants_Density_HC_0_57688", equationStorage.Core);
            condition2.Description = "condition 1 for P_AIR";
            condition2.Equation = "1";
            condition2.LogicalExpression = "Constants:Density.HC=0.57688";

            // One condition is added before the channel joins the section and one after, so both
            // orders end up stored.
            channel.Conditions.Add(condition2);
            sectionTest.Channels.Add(channel);
            channel.Conditions.Add(condition1);
            equationStorage.Store();

            // Create channel 2
            EquationChannel channel1 = new EquationChannel("P_OIL", equationStorage.Core);
            channel1.DataType = TestData.DataModel.DataType.Double;
            channel1.Unit = "bar";
            channel1.Description = "channel P_OIL";

            EquationCondition condition3 = new EquationCondition("ELSE", equationStorage.Core);
            condition3.Description = "condition for P_OIL";
            condition3.Equation = "5.06";
            condition3.LogicalExpression = "ELSE";

            sectionTest.Channels.Add(channel1);
            channel1.Conditions.Add(condition3);
            equationStorage.Store();

            (accessor as EquationLibrary).CreateXML(false);

            Assert.IsTrue(Tools_IT.FilesEqual(inputFile, referenceFile), "Create failed: files are not equal " + inputFile + " and " + referenceFile);
        }

        /// <summary>
        /// IntegrationTest_EquationLibrary_Supor_RAM_Create.
        /// Test_ID 8331
        /// </summary>
        [TestMethod]
        [Priority(1)]
        public void EquationLibrary_Suppor_RAM_Create()
        {
            // Create EL structure in the RAM. The new file will be saved as this name.
            String FL_nameWithPath = Constants_IT.dataPath + "IntegrationTest_CalculationLibrary_CRUD\\Support_RAM_Create\\FL_Support_RAM_Create.xml";

            // Create equationStorage object
            EquationStorage equationStorageRamCreated = new EquationStorage("Test_RAM", thisTestCore);

            // Create and fill test section
            EquationSection testSection = new EquationSection("TestSection", equationStorageRamCreated.Core);
            testSection.Description = "section description";

            // Create and fill A,B,C test channels 
            EquationChannel channelA = new EquationChannel("A", equationStorageRamCreated.Core);
            channelA.Description = "description 1";
            channelA.DataType = TestData.DataModel.DataType.Double;
            channelA.PermutationType = DataModel.PatternPermutationType.None;
            channelA.Unit = "kg";

            EquationChannel channelB = new EquationChannel("B", equationStorageRamCreated.Core);
            channelB.Description = "description 2";
            channelB.DataType = TestData.DataModel.DataType.Double;
            channelB.PermutationType = DataModel.PatternPermutationType.None;
            channelB.Unit = "kg";

            EquationChannel channelC = new EquationChannel("C", equationStorageRamCreated.Core);
            channelC.Description = "description 3";
            channelC.DataType = TestData.DataModel.DataType.Double;
            channelC.PermutationType = DataModel.PatternPermutationType.None;
            channelC.Unit = "kg";

            // Create test conditions with corresponding expressions
            EquationCondition conditionA = new EquationCondition("ELSE", equationStorageRamCreated.Core);
            conditionA.Description = "condition else";
            conditionA.Equation = "11.11";
            conditionA.LogicalExpression = "ELSE";

            EquationCondition conditionB = new EquationCondition("ELSE", equationStorageRamCreated.Core);
            conditionB.Description = "condition else";
            conditionB.Equation = "22.22";
            conditionB.LogicalExpression = "ELSE";

            EquationCondition conditionC = new EquationCondition("ELSE", equationStorageRamCreated.Core);
            conditionC.Description = "condition else";
            conditionC.Equation = "TestSection:A+TestSection:B";
            conditionC.LogicalExpression = "ELSE";

            // Build channels tree.
            testSection.Channels.Add(channelA);
            testSection.Channels.Add(channelB);
            testSection.Channels.Add(channelC);
            channelA.Conditions.Add(conditionA);
            channelB.Conditions.Add(conditionB);
            channelC.Conditions.Add(conditionC);

            EquationCondition conditionC1 = new EquationCondition("TestSection_A_1", equationStorageRamCreated.Core);
            conditionC1.Description = "test condition";
            conditionC1.Equation = "44.44";
            conditionC1.LogicalExpression = "TestSection:A=1";

            EquationCondition conditionC1N1 = new EquationCondition("TestSection_B_1", equationStorageRamCreated.Core);
            conditionC1N1.Description = "test nested condition";
            conditionC1N1.Equation = "0";
            conditionC1N1.LogicalExpression = "TestSection:B=1";

            channelC.Conditions.Add(conditionC1);
            // A nested condition is added to a condition, not to the channel.
            conditionC1.Conditions.Add(conditionC1N1);

            // Create a second channel named C.
            try
            {
                // This second channel named C is built but not added to any section, so it cannot
                // reach the stored file.
                EquationChannel channelWong = new EquationChannel("C", equationStorageRamCreated.Core);
                channelWong.Description = "description 5";
                channelWong.DataType = TestData.DataModel.DataType.Double;
                channelWong.PermutationType = DataModel.PatternPermutationType.None;
                channelWong.Unit = "kg";
            }
            catch (Exception)
            { }

            equationStorageRamCreated.Sections.Add(testSection);

            // Copy 1-st 'EquationStorage' file to testing folder. It is as reference file 
            // (no sections). 
            Tools_IT.DirectoryCopy(
                $"{Constants_IT.dataPath}IntegrationTest\\IntegrationTestsData\\InputFiles\\CalculationLibrary_CRUD\\Support_RAM_Create",
                $"{Constants_IT.dataPath}IntegrationTest_CalculationLibrary_CRUD\\Support_RAM_Create",
                true);

            // Perform our operation.....
            IEquationAccessor accessorFromFileRead = new EquationLibrary();
            BehindLicenceCheck.Connect(accessorFromFileRead, FL_nameWithPath, true);
            EquationStorage equationStorageFileRead = EquationStorage.GetEquationStorage(accessorFromFileRead, thisTestCore);
            // Attach moves the section built in memory under the accessor of the file-based
            // library, so Store writes it to that file.
            testSection.Attach("", accessorFromFileRead);
            equationStorageFileRead.Store();

            // Reference file.
            String FL_nameWithPath_REFERENCE = Constants_IT.dataPath + "IntegrationTest\\IntegrationTestsData\\ReferenceFiles\\Reference_TC_CalculationLibrary_CRUD\\Support_RAM_Create\\FL_Support_RAM_Create_REFERENCE.xml";

            // Compare results.
            Assert.IsTrue(Tools_IT.FilesEqual(FL_nameWithPath, FL_nameWithPath_REFERENCE), "Create failed: files are not equal " + FL_nameWithPath + " and " + FL_nameWithPath_REFERENCE);

            // Copy the reference file to the test folder.
            Tools_IT.FileCopy($"{Constants_IT.dataPath}IntegrationTest\\IntegrationTestsData\\ReferenceFiles\\Reference_TC_CalculationLibrary_CRUD\\Support_RAM_Create",
                $"{Constants_IT.dataPath}IntegrationTest_CalculationLibrary_CRUD\\Support_RAM_Create",
                "FL_Support_RAM_Create_REFERENCE.xml");
        }

        /// <summary>
        /// IntegrationTest_EquationLibrary_Unhappy_Duplicate_in_RAM.
        /// Test_ID 8333
        /// </summary>
        [TestMethod]
        [Priority(1)]
        public void EquationLibrary_Unhappy_Duplicate_in_RAM()
        {
            // Create EL structure in the RAM. The new file will be saved as this name.
            String FL_nameWithPath = Constants_IT.dataPath + "IntegrationTest_CalculationLibrary_CRUD\\Support_RAM_Create\\FL_Unhappy_Duplicate_in_RAM.xml";

            // Create equationStorage object
            EquationStorage equationStorageRamCreated = new EquationStorage("Test_RAM", thisTestCore);

            // Create and fill test section
            EquationSection testSection = new EquationSection("TestSection", equationStorageRamCreated.Core);
            testSection.Description = "section description";

            // Create and fill A test channel 
            EquationChannel channelA = new EquationChannel("A", equationStorageRamCreated.Core);
            channelA.Description = "channel description";
            channelA.DataType = TestData.DataModel.DataType.Double;
            channelA.PermutationType = DataModel.PatternPermutationType.None;
            channelA.Unit = "kg";

            // Build channels tree.
            testSection.Channels.Add(channelA);

            // Let`s add an duplicate channel. 
            try
            {
                EquationChannel channelDuplicate = new EquationChannel("A", equationStorageRamCreated.Core);
                channelDuplicate.Description = "duplicate channel description";
                channelDuplicate.DataType = TestData.DataModel.DataType.Double;
                channelDuplicate.PermutationType = DataModel.PatternPermutationType.None;
                channelDuplicate.Unit = "kg";

                // A second channel named A is added to the same section; the reference file shows
                // what ends up stored.
                testSection.Channels.Add(channelDuplicate);
            }
            catch (Exception)
            { }

            equationStorageRamCreated.Sections.Add(testSection);

            // Perform our operation.....
            IEquationAccessor accessorFromFileRead = new EquationLibrary();
            BehindLicenceCheck.Connect(accessorFromFileRead, FL_nameWithPath, true);
            EquationStorage equationStorageFileRead = EquationStorage.GetEquationStorage(accessorFromFileRead, thisTestCore);
            testSection.Attach("", accessorFromFileRead);
            equationStorageFileRead.Store();

            // Reference file.
            String FL_nameWithPath_REFERENCE = Constants_IT.dataPath + "IntegrationTest\\IntegrationTestsData\\ReferenceFiles\\Reference_TC_CalculationLibrary_CRUD\\Support_RAM_Create\\FL_Unhappy_Duplicate_in_RAM_REFERENCE.xml";

            Assert.IsTrue(Tools_IT.FilesEqual(FL_nameWithPath, FL_nameWithPath_REFERENCE), "Create failed: files are not equal " + FL_nameWithPath + " and " + FL_nameWithPath_REFERENCE);

            Tools_IT.FileCopy($"{Constants_IT.dataPath}IntegrationTest\\IntegrationTestsData\\ReferenceFiles\\Reference_TC_CalculationLibrary_CRUD\\Support_RAM_Create",
                $"{Constants_IT.dataPath}IntegrationTest_CalculationLibrary_CRUD\\Support_RAM_Create", "FL_Unhappy_Duplicate_in_RAM_REFERENCE.xml");
        }

        /// <summary>
        /// IntegrationTest_EquationLibrary_Unhappy_Name_Duplicate.
        /// Test_ID 8334
        /// </summary>
        [TestMethod]
        [Priority(1)]
        public void EquationLibrary_Unhappy_Name_Duplicate()
        {
            Tools_IT.FileCopy($"{Constants_IT.dataPath}IntegrationTest\\IntegrationTestsData\\InputFiles\\CalculationLibrary_CRUD\\Unhappy_DuplicateName",
                $"{Constants_IT.dataPath}IntegrationTest_CalculationLibrary_CRUD\\Create_Duplicate_Name", "EL_Unhappy_DuplicateName.xml");

            String FL_nameWithPath = Constants_IT.dataPath + "IntegrationTest_CalculationLibrary_CRUD\\Create_Duplicate_Name\\EL_Unhappy_DuplicateName.xml";

            IEquationAccessor accessor = new EquationLibrary();
            BehindLicenceCheck.Connect(accessor, FL_nameWithPath, true);
            EquationStorage equationStorage = EquationStorage.GetEquationStorage(accessor, thisTestCore);

            // Create test section
            EquationSection sectionTest = new EquationSection("Constants", equationStorage.Core);
            sectionTest.Description = "duplicate section";

            // Create channel
            EquationChannel equationChannel = new EquationChannel("Density.HC", equationStorage.Core);
            equationChannel.Description = "duplicate description";
            equationChannel.DataType = TestData.DataModel.DataType.Double;
            equationChannel.PermutationType = DataModel.PatternPermutationType.None;
            equationChannel.Unit = "kg";

            try
            {
                // The section and channel repeat names already in the library; any exception is
                // caught so Store and the compare still run.
                equationStorage.Sections.Add(sectionTest);
                sectionTest.Channels.Add(equationChannel);
            }
            catch (Exception)
            { }

            equationStorage.Store();

            String FL_nameWithPath_REFERENCE = Constants_IT.dataPath + "IntegrationTest\\IntegrationTestsData\\ReferenceFiles\\Reference_TC_CalculationLibrary_CRUD\\Create_Duplicate_Name\\EL_Unhappy_DuplicateName_REFERENCE.xml";

            Assert.IsTrue(Tools_IT.FilesEqual(FL_nameWithPath, FL_nameWithPath_REFERENCE), "Create failed: files are not equal " + FL_nameWithPath + " and " + FL_nameWithPath_REFERENCE);

            Tools_IT.FileCopy($"{Constants_IT.dataPath}IntegrationTest\\IntegrationTestsData\\ReferenceFiles\\Reference_TC_CalculationLibrary_CRUD\\Create_Duplicate_Name",
                $"{Constants_IT.dataPath}IntegrationTest_CalculationLibrary_CRUD\\Create_Duplicate_Name", "EL_Unhappy_DuplicateName_REFERENCE.xml");
        }

        /// <summary>
        /// IntegrationTest_EquationLibrary_CheckNames.
        /// Test_ID 12832
        /// </summary>
        [TestMethod]
        [Priority(1)]
        public void EquationLibrary_CheckNames()
        {
            String FL_nameWithPath = Constants_IT.dataPath + "IntegrationTest_CalculationLibrary_CRUD\\CheckNames\\EL_CheckNames.xml";

            Tools_IT.DirectoryCopy($"{Constants_IT.dataPath}IntegrationTest\\IntegrationTestsData\\InputFiles\\CalculationLibrary_CRUD\\CheckNames",
                $"{Constants_IT.dataPath}IntegrationTest_CalculationLibrary_CRUD\\CheckNames",
                true);

            Tools_IT.FileCopy($"{Constants_IT.dataPath}IntegrationTest\\IntegrationTestsData\\ReferenceFiles\\Reference_TC_CalculationLibrary_CRUD\\CheckNames",
                $"{Constants_IT.dataPath}IntegrationTest_CalculationLibrary_CRUD\\CheckNames",
                "EL_CheckNames_REFERENCE.xml");

            IEquationAccessor accessor = new EquationLibrary();
            BehindLicenceCheck.Connect(accessor, FL_nameWithPath, true);
            EquationStorage equationStorage = EquationStorage.GetEquationStorage(accessor, thisTestCore);


            // Create test sections
            EquationSection section1 = new EquationSection("MD", equationStorage.Core);
            // Names are chosen to cover leading digits, dots, separators, symbols, patterned
            // braces and long names; the reference file holds which of them are kept.
            EquationSection section2 = new EquationSection("1MD", equationStorage.Core);

            // Create channels
            EquationChannel[] equationChannels = new EquationChannel[20];

            equationChannels[0] = new EquationChannel("A1", equationStorage.Core);
            equationChannels[1] = new EquationChannel("1A", equationStorage.Core);
            equationChannels[2] = new EquationChannel(".A1", equationStorage.Core);
            equationChannels[3] = new EquationChannel("A1:A2", equationStorage.Core);
            equationChannels[4] = new EquationChannel("A1.A2.A3", equationStorage.Core);
            equationChannels[5] = new EquationChannel("A1!A2", equationStorage.Core);
            equationChannels[6] = new EquationChannel("A1@A2.A3", equationStorage.Core);
            equationChannels[7] = new EquationChannel("$A1.A2", equationStorage.Core);
            equationChannels[8] = new EquationChannel("A1@A2", equationStorage.Core);
            equationChannels[9] = new EquationChannel("A1_A2.1234.567__..._...", equationStorage.Core);
            equationChannels[10] = new EquationChannel("A1_A2.{A3:A4.A5}_B_{B1:B2}", equationStorage.Core);
            equationChannels[11] = new EquationChannel("z_{x:a123456789a123456789a123456789a123456789a123456789a123456789a123456789a123456789a123456789a123456789a123456789a123456789a12345}", equationStorage.Core);
            equationChannels[12] = new EquationChannel("x_{z:bbaa123456789a123456789a123456789a123456789a123456789a123456789a123456789a123456789a123456789a123456789a123456789a123456789zzzz}", equationStorage.Core);

            try
            {
                equationStorage.Sections.Add(section1);
                equationStorage.Sections.Add(section2);
            }
            catch (Exception)
            { }

            foreach (EquationChannel channel in equationChannels)
            {
                try
                {
                    // Each Add is tried on its own so one rejected name does not stop the rest.
                    section1.Channels.Add(channel);
                }
                catch (Exception)
                { }
            }

            equationStorage.Store();

            String FL_nameWithPath_REFERENCE = Constants_IT.dataPath + "IntegrationTest\\IntegrationTestsData\\ReferenceFiles\\Reference_TC_CalculationLibrary_CRUD\\CheckNames\\EL_CheckNames_REFERENCE.xml";

            Assert.IsTrue(Tools_IT.FilesEqual(FL_nameWithPath, FL_nameWithPath_REFERENCE), "Create failed: files are not equal " + FL_nameWithPath + " and " + FL_nameWithPath_REFERENCE);
        }
        #endregion
    }
}
