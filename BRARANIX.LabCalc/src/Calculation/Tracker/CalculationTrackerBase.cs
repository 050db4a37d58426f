using System;

namespace BRARANIX.LabCalc.Calculation.Tracker
{
    /// <summary>
    /// This base records tests, sections, channels and conditions as contexts. The derived classes
    /// decide how contexts, dependencies, messages and dumps are stored. Channel-level data is held
    /// in a buffer between SetChannel and FinalizeChannel and is written only when the channel is
    /// finalized.
    /// </summary>
    public abstract class CalculationTrackerBase
    {
        #region Member
        private BRARANIX.LabCalc.Environment.Logging.LogLevel systemLogLevelValue = Environment.Logging.LogLevel.CalculationTrackerOnly;
        private TestData.DataModel.DataType channelDataType;

        private ApplicationType currentAppType;
        private string currentContextPathValue = "";

        private ContextResult currentContextResultValue = ContextResult.Undefined;
        private Environment.Utilities.UriHandler currentChannelURI;

        /// <summary>
        /// -1 means no limit; any other value caps the number of points dumped per series.
        /// </summary>
        private int dumpDefaultLength = -1;
        private ChannelRamModel ramChannelValue;
        private bool blockNextReportEquation = false;
        private ConditionRamModel currentCondition;
        #endregion

        /// <summary>
        /// Initializes a new instance of <see cref="CalculationTrackerBase"/>.
        /// </summary>
        /// <param name="appType">Expects an unique number which is used to identify the calculation process.</param>
        /// <param name="systemLogLevel">Defines the level of logging which should be used for calculations, Default := <see cref="Environment.Logging.LogLevel.CalculationTrackerOnly"/>.</param>
        public CalculationTrackerBase(ApplicationType appType, Environment.Logging.LogLevel systemLogLevel = Environment.Logging.LogLevel.CalculationTrackerOnly)
        {
            this.currentAppType = appType;
            this.systemLogLevelValue = systemLogLevel;
        }

        /// <summary>
        /// Gets or sets the current context result to save molable results.
        /// </summary>
        public ContextResult CurrentContextResult
        {
            get { return currentContextResultValue; }
            set
            {
                // Undefined is treated as "no change" instead of as a value. This is why every
                // message helper can pass its default newContextResult straight through without
                // wiping a result already recorded, and why the result can never be set back to
                // Undefined once it holds something else.
                if (value != ContextResult.Undefined) { currentContextResultValue = value; }
            }
        }

        /// <summary>
        /// Gets the current application type.
        /// </summary>
        public ApplicationType CurrentApplicationType
        {
            get { return this.currentAppType; }
        }

        /// <summary>
        /// Contains the log level to obtain detailed information about calculation in <see cref="Environment.Settings.Constants.CalculationTracker.ContextFileNameDefault"/>.
        /// The log level inludes/excludes the calculation methods shown <see cref="BRARANIX.LabCalc.Environment.Logging.LogLevel.CalculationTrackerOnly"/> and <see cref="BRARANIX.LabCalc.Environment.Logging.LogLevel.CalculationTrackerExecutedOnly"/>.
        /// <para>If the <see cref="BRARANIX.LabCalc.Environment.Logging.LogLevel.StandardLocalAndCalculationTracker"/> is used, the messages are also logged in the <see cref="BRARANIX.LabCalc.Environment.Utilities.Logger"/>.</para>
        /// </summary>
        public BRARANIX.LabCalc.Environment.Logging.LogLevel CurrentLogLevel
        {
            get { return this.systemLogLevelValue; }
        }

        /// <summary>
        /// Gets the current context path.
        /// </summary>
        public string CurrentContextPath
        {
            get { return this.currentContextPathValue; }
        }

        /// <summary>
        /// Gets or sets the number of sample points which should be logged in dump series. Use '-1' to log all the sample points.
        /// Default '-1'
        /// </summary>
        public int DumpDefaultLength
        {
            get
            { return dumpDefaultLength; }
            set
            { dumpDefaultLength = value; }
        }

        #region all Prototypes for Calculation Framework
        /// <summary>
        /// MasterFramework use. To set the current context to a <see cref="BRARANIX.LabCalc.TestData.DataModel.Test"/>,<see cref="BRARANIX.LabCalc.TestData.DataModel.Section"/> or <see cref="BRARANIX.LabCalc.TestData.DataModel.Channel"/>.
        /// </summary>
        /// <param name="contextURI">The uri of the entity to convert into a context.</param>
        /// <param name="typeOfContext">Contains the Type to convert into. Entity Type must correspond to the Contexttype.</param>
        /// <param name="initialResult">The initial result of the current context (State is not freezed yet).</param>
        public abstract void Framework_SetContext(String contextURI, ContextType typeOfContext, ContextResult initialResult = ContextResult.Undefined);

        /// <summary>
        /// MasterFramework use. Stores the references needed in the <see cref="BRARANIX.LabCalc.Environment.Settings.Constants.CalculationTracker.ContextFileNameDefault"/>.
        /// <list type="Number">
        /// <item>
        ///     <term>Temp SRC</term>
        ///     <description>For use in the EvaluationCheckSheet.</description>
        /// </item>
        /// <item>
        ///     <term>CCY</term>
        ///     <description>Stores View Conditions.</description>
        /// </item>
        /// <item>
        ///     <term>Equation</term>
        ///     <description>Stores references to used channel in equations.</description>
        /// </item>
        /// <item>
        ///     <term>Section</term>
        ///     <description>Stores the references of a section which is used in MapByChildName, MapByIndices or MapFromParent.</description>
        /// </item>
        /// <item>
        ///     <term>Channel</term>
        ///     <description>Stores the references of a channel which is used in MapByName or Mapbypattern.</description>
        /// </item>
        /// </list>
        /// </summary>
        /// <param name="dependencyExpression">Contains the dependency tag as expression. Use <see cref="Framework_AddDependency(string, TestData.DataModel.DataModelBase[])"/> to add own types.</param>
        /// <param name="children">Contains the entities to add as dependencies for the <see cref="BRARANIX.LabCalc.Environment.Settings.Constants.CalculationTracker.ContextFileNameDefault"/>.</param>
        public abstract void Framework_AddDependency(string dependencyExpression, params String[] children);

        /// <summary>
        /// The internal framework methods use this method to add a debug message or a debug status to <see cref="CurrentContextPath"/> where the message was called.
        /// </summary>
        /// <param name="tag">The tag belonging to the message which should be made.</param>
        /// <param name="Message">The message which should be added to the current context.</param>
        /// <param name="messageContextPath">The message context you are currently in, if null, then use of <see cref="CurrentContextPath"/>.</param>
        public abstract void AddMessage(string tag, string message, string messageContextPath = null);

        /// <summary>
        /// Dumps the values into the <see cref="BRARANIX.LabCalc.Environment.Settings.Constants.CalculationTracker.ContextFileNameDefault"/>.
        /// </summary>
        /// <param name="channel">The channel to determine the unit, dataType and values.</param>
        /// <param name="startIndex">The start index for the dump range.</param>
        /// <param name="length">The value indicating the length to dump.</param>
        /// <param name="userMessage">Use for dump name instead of <see cref="BRARANIX.LabCalc.Environment.Settings.Constants.UriFormat.Children.MeasDataChannelValues"/>.</param>
        /// <param name="newContextResult">Use CurrentContextResult when undefined.</param>
        public abstract void DumpChannelValues(BRARANIX.LabCalc.TestData.DataModel.Channel channel, int startIndex, int length, string userMessage = null, ContextResult newContextResult = ContextResult.Undefined);

        /// <summary>
        /// Signalize the current error position within the current dump.
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="faultyIndex">The index which marks the faulty position.</param>
        /// <param name="numOfNeighbors"></param>
        /// <param name="userMessage"></param>
        /// <param name="newContextResult"></param>
        public abstract void DumpChannelValueError(BRARANIX.LabCalc.TestData.DataModel.Channel channel, int faultyIndex, int numOfNeighbors, string userMessage, ContextResult newContextResult = ContextResult.Failed);

        #endregion

        #region Prototypes
        /// <summary>
        /// Stores the references of entities which should be refered [uri not removable from memory] as dependencies in the <see cref="BRARANIX.LabCalc.Environment.Settings.Constants.CalculationTracker.ContextFileNameDefault"/>.
        /// </summary>
        /// <param name="dependencyExpression"></param>
        /// <param name="children">The entities to add as references for the <see cref="BRARANIX.LabCalc.Environment.Settings.Constants.CalculationTracker.ContextFileNameDefault"/>.</param>
        public virtual void Framework_AddDependency(String dependencyExpression, params TestData.DataModel.DataModelBase[] children)
        {
            // With NoLogging, every public entry point returns at once. This leaves the state
            // untouched, including the context result and the buffered channel.
            if (CurrentLogLevel == BRARANIX.LabCalc.Environment.Logging.LogLevel.NoLogging) { return; }
            if (children != null)
            {
                // Every child keeps its slot in the array, and a missing Uri becomes an empty
                // string. A null child throws a NullReferenceException, because tc.Uri is read
                // without a check.
                string[] clearComponents = new string[children.Length];
                int i = 0;

                foreach (BRARANIX.LabCalc.TestData.DataModel.DataModelBase tc in children)
                {
                    string EvaluatedEntityUri = string.IsNullOrEmpty(tc.Uri) ? string.Empty : tc.Uri;

                    clearComponents[i] = EvaluatedEntityUri;

                    i++;
                }
                Framework_AddDependency(dependencyExpression, clearComponents);
            }
        }

        /// <summary>
        /// Stores the references of entities which should be refered [uri not removable from memory] as dependencies in the <see cref="BRARANIX.LabCalc.Environment.Settings.Constants.CalculationTracker.ContextFileNameDefault"/>.
        /// </summary>
        /// <param name="dependencyType"></param>
        /// <param name="children">The entities to add as references for the <see cref="BRARANIX.LabCalc.Environment.Settings.Constants.CalculationTracker.ContextFileNameDefault"/>.</param>
        public virtual void Framework_AddDependency(DependencyTag dependencyType, params String[] children)
        {
            if (CurrentLogLevel == BRARANIX.LabCalc.Environment.Logging.LogLevel.NoLogging) { return; }
            // The enum is converted to its name, so the string overload receives, for example,
            // "Section" as the tag.
            Framework_AddDependency(dependencyType.ToString(), children);
        }

        /// <summary>
        /// The internal framework methods use this method to add a message or a status to <see cref="CurrentContextPath"/> where the message was called.
        /// </summary>
        /// <param name="tag">The tag belonging to the message which should be made.</param>
        /// <param name="Message">The message which should be added to the current context.</param>
        /// <param name="messageContextPath">The message context you are currently in, if null, then use of <see cref="CurrentContextPath"/>.</param>
        public virtual void AddMessage(MessageTag tag, string message, string messageContextPath = null)
        {
            if (CurrentLogLevel == BRARANIX.LabCalc.Environment.Logging.LogLevel.NoLogging) { return; }
            AddMessage(tag.ToString(), message, messageContextPath);
        }

        /// <summary>
        /// Shows a <see cref="BRARANIX.LabCalc.Environment.Utilities.InfoBox"/> and adds an Info message to the <see cref="BRARANIX.LabCalc.Environment.Settings.Constants.CalculationTracker.ContextFileNameDefault"/>.
        /// </summary>
        /// <param name="userMessage">The Message which should be showed to the user.</param>
        /// <param name="newContextResult">Override or set the ContextResult.</param>
        public virtual void MessageInfo(string userMessage, ContextResult newContextResult = ContextResult.Undefined)
        {
            if (CurrentLogLevel == BRARANIX.LabCalc.Environment.Logging.LogLevel.NoLogging) { return; }
            // The result is assigned before the message is added. An implementation of AddMessage
            // therefore already sees the new result, and Undefined leaves the current result in
            // place.
            CurrentContextResult = newContextResult;
            AddMessage(MessageTag.Info, userMessage, null);
        }

        /// <summary>
        /// Shows a <see cref="BRARANIX.LabCalc.Environment.Utilities.InfoBox"/> and adds a Warning to the <see cref="BRARANIX.LabCalc.Environment.Settings.Constants.CalculationTracker.ContextFileNameDefault"/>.
        /// </summary>
        /// <param name="userMessage">The Message which should be showed to the user.</param>
        /// <param name="newContextResult">Override or set the ContextResult.</param>
        public virtual void MessageWarning(string userMessage, ContextResult newContextResult = ContextResult.Warning)
        {
            if (CurrentLogLevel == BRARANIX.LabCalc.Environment.Logging.LogLevel.NoLogging) { return; }
            CurrentContextResult = newContextResult;
            AddMessage(MessageTag.Warning, userMessage, null);
        }

        /// <summary>
        /// Shows a <see cref="BRARANIX.LabCalc.Environment.Utilities.InfoBox"/> and adds an Error to the <see cref="BRARANIX.LabCalc.Environment.Settings.Constants.CalculationTracker.ContextFileNameDefault"/>.
        /// </summary>
        /// <param name="userMessage">The Message which should be showed to the user.</param>
        /// <param name="newContextResult">Override or set the ContextResult.</param>
        public virtual void MessageError(string userMessage, ContextResult newContextResult = ContextResult.Failed)
        {
            if (CurrentLogLevel == BRARANIX.LabCalc.Environment.Logging.LogLevel.NoLogging) { return; }
            CurrentContextResult = newContextResult;
            AddMessage(MessageTag.Error, userMessage, null);
        }

        /// <summary>
        /// Shows a <see cref="BRARANIX.LabCalc.Environment.Utilities.InfoBox"/> and adds an DebugTrace-Status to the <see cref="BRARANIX.LabCalc.Environment.Settings.Constants.CalculationTracker.ContextFileNameDefault"/>, good to use when <see cref="BRARANIX.LabCalc.Environment.Logging.LogLevel.StandardLocalAndCalculationTracker"/> should be used as level.
        /// </summary>
        /// <param name="userMessage">The Message which should be showed to the user.</param>
        /// <param name="newContextResult">Override or set the ContextResult.</param>
        public virtual void MessageDebugTrace(string userMessage, ContextResult newContextResult = ContextResult.Undefined)
        {
            if (CurrentLogLevel == BRARANIX.LabCalc.Environment.Logging.LogLevel.NoLogging) { return; }
            CurrentContextResult = newContextResult;
            AddMessage(MessageTag.DebugTrace, userMessage, null);
        }

        /// <summary>
        /// Adds a Message to the diagnosis file, which doesn't refer to any status.
        /// </summary>
        /// <param name="userMessage">The Message which should be showed to the user.</param>
        /// <param name="newContextResult">Override or set the ContextResult.</param>
        public virtual void Message(string userMessage, ContextResult newContextResult = ContextResult.Undefined)
        {
            if (CurrentLogLevel == BRARANIX.LabCalc.Environment.Logging.LogLevel.NoLogging) { return; }
            CurrentContextResult = newContextResult;
            AddMessage(MessageTag.Undefined, userMessage, null);
        }

        /// <summary>
        /// Dumps the values into the <see cref="BRARANIX.LabCalc.Environment.Settings.Constants.CalculationTracker.ContextFileNameDefault"/> in the meassured data part.
        /// </summary>
        /// <param name="channel">The channel which should be dumped.</param>
        /// <param name="userMessage">Use for dump name instead of <see cref="BRARANIX.LabCalc.Environment.Settings.Constants.UriFormat.Children.MeasDataChannelValues"/>.</param>
        /// <param name="newContextResult">Use CurrentContextResult when undefined.</param>
        public virtual void DumpChannelValues(BRARANIX.LabCalc.TestData.DataModel.Channel channel, string userMessage = null, ContextResult newContextResult = ContextResult.Undefined)
        {
            if (CurrentLogLevel == BRARANIX.LabCalc.Environment.Logging.LogLevel.NoLogging) { return; }
            // The dump always starts at index 0. DumpDefaultLength caps the length only when it is
            // 0 or more. For example, a vector of 500 points with DumpDefaultLength set to 100
            // dumps indices 0 to 99, and with -1 it dumps all 500.
            int startIndex = 0;
            int length = 0;
            if (null == channel) { return; }
            try
            {
                if (channel.Vector != null && DumpDefaultLength > -1)
                { length = Math.Min(channel.Vector.Size, DumpDefaultLength); }
                else if (channel.Vector != null)
                { length = channel.Vector.Size; }
                else { length = 0; }
            }
            catch (Exception) { length = 0; }
            // Errors raised by the abstract dump go only to the application log, never back to the
            // caller, so a failed dump cannot interrupt FinalizeChannel.
            try
            {
                DumpChannelValues(channel, startIndex, length, userMessage, newContextResult);
            }
            catch (Exception _exInDump)
            {
                string _message1 = BRARANIX.LabCalc.Environment.Localizaton.Strings.CalculationTrackerBase_CouldNotReportDumpValuesForTheChannel0;
                string _message3 = string.Format("{0} {1}", String.Format(_message1, (RamChannel.Uri == null ? BRARANIX.LabCalc.Environment.Localizaton.Strings.Null : RamChannel.Uri)), _exInDump.Message);

                BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(Environment.Logging.LogMessageType.Exception,
                                                                             Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, _message3);
            }
        }

        #endregion

        #region Incoming from MasterFramework
        #region Context method and Dependency
        /// <summary>
        /// This method is called when calculating a <see cref="BRARANIX.LabCalc.TestData.DataModel.Test"/>.
        /// <para>Use this method to signal a report of a result of a Test.</para>
        /// </summary>
        /// <param name="processedTestInstance">The Test which is already calculated.</param>
        /// <param name="message">The message which refers to the result.</param>
        /// <param name="result">The result to which the message refers.</param>
        public virtual void ReportItemResult(TestData.DataModel.Test processedTestInstance, string message, ContextResult result)
        {
            if (CurrentLogLevel == BRARANIX.LabCalc.Environment.Logging.LogLevel.NoLogging) { return; }
            try
            {
                if (processedTestInstance != null)
                {
                    Framework_SetContext(processedTestInstance.Uri, ContextType.TestImportExport, result);
                    ProcessAndReportContextDependentMessage(processedTestInstance, ContextType.TestImportExport, message, result);
                }
            }
            catch (Exception _exc) { WriteExceptionToLog(_exc, processedTestInstance); }
        }

        /// <summary>
        /// This method is called when calculating a <see cref="BRARANIX.LabCalc.TestData.DataModel.Section"/>.
        /// <para>Use this method to signal a report of a result of a Section.</para>
        /// </summary>
        /// <param name="processedSectionInstance">The Section which is already calculated.</param>
        /// <param name="message">The message which refers to the result.</param>
        /// <param name="result">The result to which the message refers.</param>
        public virtual void ReportItemResult(BRARANIX.LabCalc.TestData.DataModel.Section processedSectionInstance, string message, ContextResult result)
        {
            if (CurrentLogLevel == BRARANIX.LabCalc.Environment.Logging.LogLevel.NoLogging) { return; }
            try
            {
                if (processedSectionInstance != null)
                {
                    // The parent test context is set first so that the section dependency is
                    // recorded under the test. Only then does the context move to the section
                    // itself, where the result and the message are stored. Swapping these steps
                    // would file the dependency under the wrong entity.
                    Framework_SetContext(processedSectionInstance.Father.Uri, ContextType.TestImportExport, ContextResult.Undefined);
                    Framework_AddDependency(DependencyTag.Section,
                                         processedSectionInstance.Uri);

                    Framework_SetContext(processedSectionInstance.Uri, ContextType.SectionImportExport, result);

                    ProcessAndReportContextDependentMessage(processedSectionInstance, ContextType.SectionImportExport, message, result);
                }
            }
            catch (Exception _exc) { WriteExceptionToLog(_exc, processedSectionInstance); }
        }

        /// <summary>
        /// This method is called when calculating a <see cref="BRARANIX.LabCalc.TestData.DataModel.Channel"/>.
        /// <para>Use this method to signal a report of a result of a Channel.</para>
        /// </summary>
        /// <param name="processedChannelInstance">The Channel which is already calculated.</param>
        /// <param name="message">The message which refers to the result.</param>
        /// <param name="result">The result to which the message refers.</param>
        public virtual void ReportItemResult(BRARANIX.LabCalc.TestData.DataModel.Channel processedChannelInstance, string message, ContextResult result)
        {
            if (CurrentLogLevel == BRARANIX.LabCalc.Environment.Logging.LogLevel.NoLogging) { return; }
            try
            {
                if (processedChannelInstance != null)
                {
                    // Same pattern one level down: the section context is opened with Undefined,
                    // the channel is added as its dependency, and then the context moves to the
                    // channel and takes the result. A channel without a Father throws here, and
                    // the exception is reported through WriteExceptionToLog.
                    Framework_SetContext(processedChannelInstance.Father.Uri, ContextType.SectionImportExport, ContextResult.Undefined);
                    Framework_AddDependency(DependencyTag.Channel,
                                         processedChannelInstance.Uri);

                    Framework_SetContext(processedChannelInstance.Uri, ContextType.ChannelImportExport, result);
                    ProcessAndReportContextDependentMessage(processedChannelInstance, ContextType.ChannelImportExport, message, result);
                }
            }
            catch (Exception _exc) { WriteExceptionToLog(_exc, processedChannelInstance); }
        }

        /// <summary>
        /// This method is called when calculating a <see cref="BRARANIX.LabCalc.TestData.DataModel.Test"/>.
        /// <para>Use this method to signal a report of a result of a <see cref="BRARANIX.LabCalc.TestData.DataModel.Section"/> which is a child of the given <see cref="BRARANIX.LabCalc.TestData.DataModel.Test"/>.</para>
        /// </summary>
        /// <param name="parentTest">The parent <see cref="BRARANIX.LabCalc.TestData.DataModel.Test"/> of the processed section.</param>
        /// <param name="sectionName">The name of the processed section defined as child right in the <see cref="BRARANIX.LabCalc.Environment.Settings.Constants.FileNameDefault.OtherFilesPath.DefinitionSchemeFile"/>.</param>
        ///  <param name="message">The message which refers to the result.</param>
        /// <param name="result">The result to which the message refers.</param>
        public virtual void ReportItemResult(BRARANIX.LabCalc.TestData.DataModel.Test parentTest, string sectionName, string message, ContextResult result)
        {
            if (CurrentLogLevel == BRARANIX.LabCalc.Environment.Logging.LogLevel.NoLogging) { return; }
            try
            {
                if (parentTest != null && !string.IsNullOrWhiteSpace(sectionName))
                {
                    // parentTest.Uri is already a Uri, so CreateUri is called with firstChildIsUri
                    // set to true and appends the section name as a child, without building a test
                    // Uri from a name.
                    Framework_SetContext(parentTest.Uri, ContextType.TestImportExport, ContextResult.Undefined);
                    Framework_AddDependency(DependencyTag.Section,
                                         this.CreateUri(parentTest.Uri, sectionName, true));

                    Framework_SetContext(this.CreateUri(parentTest.Uri, sectionName, true),
                                         ContextType.SectionImportExport, result);

                    ProcessAndReportContextDependentMessage(sectionName, ContextType.SectionImportExport, message, result);
                }
            }
            catch (Exception _exc) { WriteExceptionToLog(_exc, parentTest, BRARANIX.LabCalc.Environment.Localizaton.Strings.Section, sectionName); }
        }

        /// <summary>
        /// This method is called when calculating a <see cref="BRARANIX.LabCalc.TestData.DataModel.Section"/>.
        /// <para>Use this method to signal a report of a result of a <see cref="BRARANIX.LabCalc.TestData.DataModel.Channel"/> which is a child of the given <see cref="BRARANIX.LabCalc.TestData.DataModel.Section"/>.</para>
        /// </summary>
        /// <param name="parentSection">The parent <see cref="BRARANIX.LabCalc.TestData.DataModel.Section"/> of the processed channel.</param>
        /// <param name="channelName">The name of the processed channel defined as child right in the <see cref="BRARANIX.LabCalc.Environment.Settings.Constants.FileNameDefault.OtherFilesPath.DefinitionSchemeFile"/>.</param>
        /// <param name="message">The message which refers to the result.</param>
        /// <param name="result">The result to which the message refers.</param>
        public virtual void ReportItemResult(BRARANIX.LabCalc.TestData.DataModel.Section parentSection, string channelName, string message, ContextResult result)
        {
            if (CurrentLogLevel == BRARANIX.LabCalc.Environment.Logging.LogLevel.NoLogging) { return; }
            try
            {
                if (parentSection != null && !string.IsNullOrWhiteSpace(channelName))
                {
                    // parentSection.Uri is already a full Uri, so the channel name is only
                    // appended to it as a child.
                    Framework_SetContext(parentSection.Uri, ContextType.SectionImportExport, ContextResult.Undefined);
                    Framework_AddDependency(DependencyTag.Channel,
                                         this.CreateUri(parentSection.Uri, channelName, true));

                    Framework_SetContext(this.CreateUri(parentSection.Uri, channelName, true),
                                         ContextType.ChannelImportExport, result);

                    ProcessAndReportContextDependentMessage(channelName, ContextType.ChannelImportExport, message, result);
                }
            }
            catch (Exception _exc) { WriteExceptionToLog(_exc, parentSection, BRARANIX.LabCalc.Environment.Localizaton.Strings.Channel, channelName); }
        }

        /// <summary>
        /// This method is called when calculating a <see cref="BRARANIX.LabCalc.TestData.DataModel.Test"/>.
        /// <para>Use this method to signal a report of a result of a Test.</para>
        /// </summary>
        /// <param name="testName">The name of the Test which is already calculated.</param>
        /// <param name="message">The message which refers to the result.</param>
        /// <param name="result">The result to which the message refers.</param>
        public virtual void ReportItemResult(string testName, string message, ContextResult result)
        {
            if (CurrentLogLevel == BRARANIX.LabCalc.Environment.Logging.LogLevel.NoLogging) { return; }
            try
            {
                if (!string.IsNullOrWhiteSpace(testName))
                {
                    // From a bare name, the Uri is built with the Test child title. An empty
                    // string comes back if building it fails, and that empty string is then used
                    // as the context path.
                    Framework_SetContext(this.CreateUri(testName), ContextType.TestImportExport, result);
                    ProcessAndReportContextDependentMessage(testName, ContextType.TestImportExport, message, result);
                }
            }
            catch (Exception _exc) { WriteExceptionToLog(_exc, null, BRARANIX.LabCalc.Environment.Localizaton.Strings.Test, testName); }
        }

        /// <summary>
        /// This method is called when calculating a <see cref="BRARANIX.LabCalc.TestData.DataModel.Test"/>.
        /// <para>Use this method to signal a report of a result of a <see cref="BRARANIX.LabCalc.TestData.DataModel.Section"/> which is a child of a given <see cref="BRARANIX.LabCalc.TestData.DataModel.Test"/>.</para>
        /// </summary>
        /// <param name="testName">The name of the parent <see cref="BRARANIX.LabCalc.TestData.DataModel.Test"/> of the processed sections.</param>
        /// <param name="sectionName">The name of the processed section defined as child right in the <see cref="BRARANIX.LabCalc.Environment.Settings.Constants.FileNameDefault.OtherFilesPath.DefinitionSchemeFile"/>.</param>
        /// <param name="message">The message which refers to the result.</param>
        /// <param name="result">The result to which the message refers.</param>
        public virtual void ReportItemResult(string testName, string sectionName, string message, ContextResult result)
        {
            if (CurrentLogLevel == BRARANIX.LabCalc.Environment.Logging.LogLevel.NoLogging) { return; }
            try
            {
                if (!string.IsNullOrWhiteSpace(testName) && !string.IsNullOrWhiteSpace(sectionName))
                {
                    // Both Uris are rebuilt from names here. A failure inside CreateUri is logged
                    // there and yields an empty Uri instead of throwing, so the steps below still
                    // run.
                    Framework_SetContext(this.CreateUri(testName), ContextType.TestImportExport, ContextResult.Undefined);
                    Framework_AddDependency(DependencyTag.Section,
                                         this.CreateUri(testName, sectionName));

                    Framework_SetContext(this.CreateUri(testName, sectionName), ContextType.SectionImportExport, result);
                    ProcessAndReportContextDependentMessage(sectionName, ContextType.SectionImportExport, message, result);
                }
            }
            catch (Exception _exc) { WriteExceptionToLog(_exc, null, BRARANIX.LabCalc.Environment.Localizaton.Strings.Section, sectionName, testName); }
        }

        /// <summary>
        /// This method is called when calculating a <see cref="BRARANIX.LabCalc.TestData.DataModel.Section"/>.
        /// <para>Use this method to signal a report of a result of a <see cref="BRARANIX.LabCalc.TestData.DataModel.Channel"/> which is a child of a given <see cref="BRARANIX.LabCalc.TestData.DataModel.Section"/> of a given <see cref="BRARANIX.LabCalc.TestData.DataModel.Test"/>.</para>
        /// </summary>
        /// <param name="testName">The name of the parent <see cref="BRARANIX.LabCalc.TestData.DataModel.Test"/> of the processed section.</param>
        /// <param name="sectionName">The name of the parent <see cref="BRARANIX.LabCalc.TestData.DataModel.Section"/> of the processed channels.</param>
        /// <param name="channelName">The name of the processed channel defined as child right in the <see cref="BRARANIX.LabCalc.Environment.Settings.Constants.FileNameDefault.OtherFilesPath.DefinitionSchemeFile"/>.</param>
        /// <param name="message">The message which refers to the result.</param>
        /// <param name="result">The result to which the message refers.</param>
        public virtual void ReportItemResult(string testName, string sectionName, string channelName, string message, ContextResult result)
        {
            if (CurrentLogLevel == BRARANIX.LabCalc.Environment.Logging.LogLevel.NoLogging) { return; }
            try
            {
                if (!string.IsNullOrWhiteSpace(testName) && !string.IsNullOrWhiteSpace(sectionName) && !string.IsNullOrWhiteSpace(channelName))
                {
                    // The parent section context is addressed as test name plus section name; the
                    // channel Uri adds the channel name as a third level.
                    Framework_SetContext(this.CreateUri(testName, sectionName), ContextType.SectionImportExport, ContextResult.Undefined);
                    Framework_AddDependency(DependencyTag.Channel,
                                         this.CreateUri(testName, sectionName, channelName));

                    Framework_SetContext(this.CreateUri(testName, sectionName, channelName), ContextType.ChannelImportExport, result);
                    ProcessAndReportContextDependentMessage(channelName, ContextType.ChannelImportExport, message, result);
                }
            }
            catch (Exception _exc)
            {
                // This fallback text is used if building the parent description fails, so the
                // logging call below always receives a value.
                string _parentName1 = BRARANIX.LabCalc.Environment.Localizaton.Strings.NotAvailable;
                try
                {
                    string _parentName2 = string.Format("{0}:{1}", BRARANIX.LabCalc.Environment.Localizaton.Strings.Test, testName);
                    string _parentName3 = string.Format("{0}:{1}", BRARANIX.LabCalc.Environment.Localizaton.Strings.Section, sectionName);
                    _parentName1 = string.Format("{0} {1}", _parentName2, _parentName3);
                }
                catch
                {
                    //kick gracefully
                }
                WriteExceptionToLog(_exc, null, BRARANIX.LabCalc.Environment.Localizaton.Strings.Channel, channelName, _parentName1);
            }
        }

        /// <summary>
        /// Reports to the CalculationTracker that a property has been determined for a <see cref="TestData.DataModel.Test"/>-entity in q function. Example usage: This method will be used by Core.Framework to report effort calculation results to the diagnosis tool.
        /// </summary>
        /// <param name="testInstance">The <see cref="TestData.DataModel.Test"/> for which the property was determined.</param>
        /// <param name="propertyType">The type of the property to be reported.</param>
        /// <param name="value">The value of the property to be reported.</param>
        /// <param name="itemResult">The <see cref="ContextResult"/> for the <see cref="TestData.DataModel.Test"/>.</param>
        /// <param name="optionalMessage">An optional message to augment the information regarding the property.</param>
        public virtual void ReportItemProperty(TestData.DataModel.Test testInstance, TestPropertyType propertyType, string value, ContextResult itemResult = ContextResult.Undefined, string optionalMessage = null)
        {
            if (CurrentLogLevel == BRARANIX.LabCalc.Environment.Logging.LogLevel.NoLogging) { return; }
            ReportItemProperty(testInstance, propertyType.ToString(), value, itemResult, ContextType.TestImportExport, optionalMessage);
        }

        /// <summary>
        /// Reports to the CalculationTracker that a property has been determined for a <see cref="TestData.DataModel.Section"/>-entity in q function. Example usage: This method will be used by Core.Framework to report effort calculation results to the diagnosis tool.
        /// </summary>
        /// <param name="sectionInstance">The <see cref="TestData.DataModel.Section"/> for which the property was determined.</param>
        /// <param name="propertyType">The type of the property to be reported.</param>
        /// <param name="value">The value of the property to be reported.</param>
        /// <param name="itemResult">The <see cref="ContextResult"/> for the <see cref="TestData.DataModel.Section"/>.</param>
        /// <param name="optionalMessage">An optional message to augment the information regarding the property.</param>
        public virtual void ReportItemProperty(TestData.DataModel.Section sectionInstance, SectionPropertyType propertyType, string value, ContextResult itemResult, string optionalMessage = null)
        {
            if (CurrentLogLevel == BRARANIX.LabCalc.Environment.Logging.LogLevel.NoLogging) { return; }
            ReportItemProperty(sectionInstance, propertyType.ToString(), value, itemResult, ContextType.SectionImportExport, optionalMessage);
        }

        /// <summary>
        /// Reports to the CalculationTracker that a property has been determined for a <see cref="TestData.DataModel.Channel"/>-entity. Example usage: This method will be used by Core.Framework to report effort calculation results to the diagnosis tool.
        /// </summary>
        /// <param name="channelInstance">The <see cref="TestData.DataModel.Channel"/> for which the property was determined.</param>
        /// <param name="propertyType">The type of the property to be reported.</param>
        /// <param name="value">The value of the property to be reported.</param>
        /// <param name="itemResult">The <see cref="ContextResult"/> for the <see cref="TestData.DataModel.Channel"/>.</param>
        /// <param name="optionalMessage">An optional message to augment the information regarding the property.</param>
        public virtual void ReportItemProperty(TestData.DataModel.Channel channelInstance, ChannelPropertyType propertyType, string value, ContextResult itemResult, string optionalMessage = null)
        {
            if (CurrentLogLevel == BRARANIX.LabCalc.Environment.Logging.LogLevel.NoLogging) { return; }
            ReportItemProperty(channelInstance, propertyType.ToString(), value, itemResult, ContextType.ChannelImportExport, optionalMessage);
        }

        /// <summary>
        /// Reports to the CalculationTracker that a property has been determined for a <see cref="TestData.DataModel.DataModelBase"/>-entity in q function. Example usage: This method will be used by Core.Framework to report effort calculation results to the diagnosis tool.
        /// </summary>
        /// <param name="dataModelInstance">The <see cref="TestData.DataModel.DataModelBase"/> for which the property was determined.</param>
        /// <param name="propertyType">The type of the property to be reported.</param>
        /// <param name="value">The value of the property to be reported.</param>
        /// <param name="itemResult">The <see cref="ContextResult"/> for the <see cref="TestData.DataModel.DataModelBase"/>.</param>
        /// <param name="contextType">Context type.</param>
        /// <param name="optionalMessage">An optional message to augment the information regarding the property.</param>
        protected virtual void ReportItemProperty(TestData.DataModel.DataModelBase dataModelInstance, string propertyType, string value, ContextResult itemResult, ContextType contextType, string optionalMessage = null)
        {
            if (CurrentLogLevel == BRARANIX.LabCalc.Environment.Logging.LogLevel.NoLogging) { return; }
            try
            {
                // The context is opened with Undefined so that moving into the entity does not
                // change any result recorded earlier. A null instance throws here and ends up in
                // the catch block below.
                Framework_SetContext(dataModelInstance.Uri, contextType, ContextResult.Undefined);
                if (!string.IsNullOrWhiteSpace(optionalMessage))
                {
                    // This makes sure the appended message always yields text. For example, a null
                    // value with the message "limit" becomes " (limit)".
                    if (value == null) { value = string.Empty; }
                    value = string.Format("{0} ({1})", value, optionalMessage);
                }
                // A property whose name equals the Dump member of ChannelPropertyType is treated
                // as a request to dump values instead of as a text property. In this case
                // optionalMessage becomes the dump name, and value has already been extended with
                // that message above but is not used.
                if (propertyType == BRARANIX.LabCalc.Calculation.Tracker.ChannelPropertyType.Dump.ToString())
                {
                    // The dump path requires a Channel. Any other entity raises an exception here,
                    // which the catch block below reports to the application log as a property
                    // that could not be reported.
                    if (!(dataModelInstance is BRARANIX.LabCalc.TestData.DataModel.Channel)) { throw new Exception(BRARANIX.LabCalc.Environment.Localizaton.Strings.CalculationTrackerBase_InstanceIsNotOfAChannelType); }
                    DumpChannelValues(dataModelInstance as BRARANIX.LabCalc.TestData.DataModel.Channel, optionalMessage, itemResult);
                }
                else
                {
                    // Only failed properties go through the context-dependent path, which wraps
                    // the text in the "could not create property" format and sets the context
                    // result. All other results are stored as a plain message tagged with the
                    // property name, and itemResult is not applied.
                    if (itemResult == BRARANIX.LabCalc.Calculation.Tracker.ContextResult.Failed)
                    {
                        ProcessAndReportContextDependentMessage(dataModelInstance, contextType, value, itemResult, propertyType);
                    }
                    else
                    {
                        AddMessage(propertyType, value);
                    }
                }
            }
            catch (Exception _exc)
            {
                try
                {
                    string _propertyType = BRARANIX.LabCalc.Environment.Localizaton.Strings.UnknownProperty;
                    if (!string.IsNullOrWhiteSpace(propertyType)) { _propertyType = propertyType; };
                    string _entityType = BRARANIX.LabCalc.Environment.Localizaton.Strings.UndefinedEntityType;
                    switch (contextType)
                    {
                        case ContextType.TestImportExport:
                            _entityType = BRARANIX.LabCalc.Environment.Localizaton.Strings.Test;
                            break;
                        case ContextType.SectionImportExport:
                            _entityType = BRARANIX.LabCalc.Environment.Localizaton.Strings.Section;
                            break;
                        case ContextType.ChannelImportExport:
                            _entityType = BRARANIX.LabCalc.Environment.Localizaton.Strings.Channel;
                            break;
                    }
                    string _entityName = BRARANIX.LabCalc.Environment.Localizaton.Strings.NameUndefined;
                    if (dataModelInstance != null
                        && !string.IsNullOrWhiteSpace(dataModelInstance.Name))
                    {
                        _entityName = dataModelInstance.Name;
                    }
                    string _message1 = string.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.CalculationTrackerBase_TheProperty0ForThe12CouldNotBeReported
                                                                                     , _propertyType, _entityType, _entityName);
                    string _message2 = string.Format("{0} {1}", _message1, _exc.ToString());
                    BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(Environment.Logging.LogMessageType.Exception,
                                                                                 Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, _message2);
                }
                catch
                {
                    BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(Environment.Logging.LogMessageType.Exception,
                                                                                 Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, _exc.ToString());
                }
            }
        }

        /// <summary>
        /// This method creates an <see cref="BRARANIX.LabCalc.Environment.Utilities.UriHandler"/> from the specified input parameter.
        /// </summary>
        /// <param name="firstChildName">The name of the parent entity of the entity whose <see cref="BRARANIX.LabCalc.Environment.Utilities.UriHandler"/> shall be created.</param>
        /// <returns>The <see cref="BRARANIX.LabCalc.Environment.Utilities.UriHandler"/> which has been created from the specified input parameters.</returns>
        private string CreateUri(string firstChildName)
        {
            string _uri = string.Empty;
            try
            {
                _uri = new BRARANIX.LabCalc.Environment.Utilities.UriHandler(string.Format(BRARANIX.LabCalc.Environment.Settings.Constants.UriFormat.ChildTitleAndName,
                                                                                      BRARANIX.LabCalc.Environment.Settings.Constants.UriFormat.Children.Test,
                                                                                      firstChildName)).ToString();
            }
            catch (Exception _exc)
            {
                string _entityName = BRARANIX.LabCalc.Environment.Localizaton.Strings.UnknownEntity;
                if (!string.IsNullOrWhiteSpace(firstChildName)) { _entityName = firstChildName; }

                string _message1 = string.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.UriCouldNotBeCreatedFor0, _entityName);
                string _message2 = string.Format("{0} {1}", _message1, _exc.ToString());

                BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(Environment.Logging.LogMessageType.Exception,
                                                                             Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, _message2);
            }
            return _uri;
        }

        /// <summary>
        /// This method creates an <see cref="BRARANIX.LabCalc.Environment.Utilities.UriHandler"/> from the specified input parameter.
        /// </summary>
        /// <param name="firstChildName">The name of the parent entity of the entity whose <see cref="BRARANIX.LabCalc.Environment.Utilities.UriHandler"/> shall be created.</param>
        /// <param name="secondChildName">The name of the entity.</param>
        /// <returns>The <see cref="BRARANIX.LabCalc.Environment.Utilities.UriHandler"/> which has been created from the specified input parameters.</returns>
        private string CreateUri(string firstChildName, string secondChildName, bool firstChildIsUri = false)
        {
            string _uri = string.Empty;
            try
            {
                BRARANIX.LabCalc.Environment.Utilities.UriHandler _uriHandler = null;
                if (firstChildIsUri)
                {
                    // With firstChildIsUri set, the first argument is parsed as a complete Uri.
                    // Otherwise it is treated as a test name and wrapped in the Test child format.
                    _uriHandler = new BRARANIX.LabCalc.Environment.Utilities.UriHandler(firstChildName).AddChild(secondChildName);
                }
                else
                {
                    _uriHandler = new BRARANIX.LabCalc.Environment.Utilities.UriHandler(string.Format(BRARANIX.LabCalc.Environment.Settings.Constants.UriFormat.ChildTitleAndName,
                                                                                  BRARANIX.LabCalc.Environment.Settings.Constants.UriFormat.Children.Test,
                                                                                  firstChildName)).AddChild(secondChildName);
                }
                _uri = _uriHandler.ToString();
            }
            catch (Exception _exc)
            {
                string _entityName = BRARANIX.LabCalc.Environment.Localizaton.Strings.UnknownEntity;
                if (!string.IsNullOrWhiteSpace(secondChildName)) { _entityName = secondChildName; }

                string _message1 = string.Format(Environment.Localizaton.Strings.UriCouldNotBeCreatedFor0, _entityName);
                string _message2 = string.Format("{0} {1}", _message1, _exc.ToString());

                BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(Environment.Logging.LogMessageType.Exception,
                                                                             Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, _message2);
            }
            return _uri;
        }

        /// <summary>
        /// This method creates an <see cref="BRARANIX.LabCalc.Environment.Utilities.UriHandler"/> from the specified input parameter.
        /// </summary>
        /// <param name="firstChildName">The name of the parent entity of the entity whose <see cref="BRARANIX.LabCalc.Environment.Utilities.UriHandler"/> shall be created.</param>
        /// <param name="secondChildName">The name of the second child entity, entity whose parent is the entity with name <paramref name="firstChildName"/>.</param>
        /// <param name="thirdChildName">The name of the entity.</param>
        /// <returns>The <see cref="BRARANIX.LabCalc.Environment.Utilities.UriHandler"/> which has been created from the specified input parameters.</returns>
        private string CreateUri(string firstChildName, string secondChildName, string thirdChildName)
        {
            string _uri = string.Empty;
            try
            {
                _uri = new BRARANIX.LabCalc.Environment.Utilities.UriHandler(string.Format(BRARANIX.LabCalc.Environment.Settings.Constants.UriFormat.ChildTitleAndName,
                                                                                      BRARANIX.LabCalc.Environment.Settings.Constants.UriFormat.Children.Test,
                                                                                      firstChildName)).AddChild(secondChildName).AddChild(thirdChildName).ToString();
            }
            catch (Exception _exc)
            {
                string _entityName = BRARANIX.LabCalc.Environment.Localizaton.Strings.UnknownEntity;
                if (!string.IsNullOrWhiteSpace(thirdChildName)) { _entityName = thirdChildName; }

                string _message1 = string.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.UriCouldNotBeCreatedFor0, _entityName);
                string _message2 = string.Format("{0} {1}", _message1, _exc.ToString());

                BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(Environment.Logging.LogMessageType.Exception,
                                                                             Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, _message2);
            }
            return _uri;
        }

        /// <summary>
        /// This method adds the specified message to the logging tags <see cref="MessageTag.Info"/>, <see cref="MessageTag.Warning"/> or <see cref="MessageTag.Error"/> based on the value of the specified result.
        /// </summary>
        /// <param name="message">The message which shall be added to the log in the context.</param>
        /// <param name="result">The result to which the message refers.</param>
        private void AddContextDependentMessage(string message, ContextResult result)
        {
            try
            {
                message = string.IsNullOrEmpty(message) ? string.Empty : message;
                // The result selects the helper and with it the tag. Warning and Failed set their
                // own result. Every other value, Ok included, goes to Info with Undefined, which
                // keeps the current context result unchanged.
                switch (result)
                {
                    case ContextResult.Warning:
                        MessageWarning(message, ContextResult.Warning);
                        break;
                    case ContextResult.Failed:
                        MessageError(message, ContextResult.Failed);
                        break;
                    default:
                        MessageInfo(message, ContextResult.Undefined);
                        break;
                }
            }
            catch (Exception _exc)
            {
                string _message2 = string.Format("{0} {1}", BRARANIX.LabCalc.Environment.Localizaton.Strings.CalculationTrackerBase_CouldNotAddContextDependentMessage, _exc.ToString());
                BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(Environment.Logging.LogMessageType.Exception,
                                                                             Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, _message2);
            }
        }

        /// <summary>
        /// This method processes the message and adds it to the context.
        /// </summary>
        /// <param name="instance">The entity for which the method should be processed.</param>
        /// <param name="instanceContextType">The ContextType of the given entity.</param>
        /// <param name="message">The message which shall be added to the log in the context.</param>
        /// <param name="result">The result to which the message refers.</param>
        /// <param name="property">The property of the entity which the message referes to, null if the message doesn't refer to a property of the entity.</param>
        private void ProcessAndReportContextDependentMessage(object instance, ContextType instanceContextType, string message, ContextResult result, string property = null)
        {
            message = string.IsNullOrEmpty(message) ? string.Empty : message;
            string _message = message;
            try
            {
                // Only a failed result changes the text. With a property name, the text is
                // reformatted to name the property, the entity type, the entity name and the
                // original message as reason. Without a property, the message is passed through
                // unchanged.
                if (result == ContextResult.Failed)
                {
                    string _entityType = string.Empty;
                    string _entityName = BRARANIX.LabCalc.Environment.Localizaton.Strings.Undefined;
                    // A string instance is taken as the entity name itself. A model instance
                    // supplies its Name, with the Undefined text used when Name is null. Any other
                    // object leaves the Undefined text in place.
                    if (instance is string) { _entityName = instance.ToString(); }
                    else if (instance is TestData.DataModel.DataModelBase)
                    {
                        try
                        {
                            _entityName = ((instance as TestData.DataModel.DataModelBase).Name == null ? BRARANIX.LabCalc.Environment.Localizaton.Strings.Undefined : (instance as TestData.DataModel.DataModelBase).Name);
                        }
                        catch { }
                    }
                    switch (instanceContextType)
                    {
                        case ContextType.TestImportExport:
                            _entityType = BRARANIX.LabCalc.Environment.Localizaton.Strings.Test;
                            break;
                        case ContextType.SectionImportExport:
                            _entityType = BRARANIX.LabCalc.Environment.Localizaton.Strings.Section;
                            break;
                        case ContextType.ChannelImportExport:
                            _entityType = BRARANIX.LabCalc.Environment.Localizaton.Strings.Channel;
                            break;
                    }
                    if (string.IsNullOrWhiteSpace(property))
                    {
                        _message = message;
                    }
                    else
                    {
                        _message = string.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.CouldNotCreateProperty0For12Reason3,
                                                 property, _entityType, _entityName, message);
                    }
                }
            }
            catch (Exception _exc)
            {
                try
                {
                    string _entityName = BRARANIX.LabCalc.Environment.Localizaton.Strings.Undefined;
                    if (instance is string) { _entityName = instance.ToString(); }
                    else if (instance is TestData.DataModel.DataModelBase)
                    {
                        try
                        {
                            _entityName = ((instance as TestData.DataModel.DataModelBase).Name == null ? BRARANIX.LabCalc.Environment.Localizaton.Strings.Undefined : (instance as TestData.DataModel.DataModelBase).Name);
                        }
                        catch { }
                    }
                    string _message1 = string.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.CalculationTrackerBase_ExceptionOccurredWhileReporting0For1,
                                                     BRARANIX.LabCalc.Environment.Localizaton.Strings.ContextDependentMessage,
                                                     _entityName);
                    string _message2 = string.Format("{0} {1}", _message1, _exc.ToString());
                    BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(Environment.Logging.LogMessageType.Exception,
                                                                                 Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, _message2);
                }
                catch
                {
                    BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(Environment.Logging.LogMessageType.Exception,
                                                                                 Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, _exc.ToString());
                }
            }
            // This runs after the try/catch, so the message is still added even when building the
            // formatted text failed. In that case the unformatted message is used.
            AddContextDependentMessage(_message, result);
        }

        /// <summary>
        /// Creates an entry in the log which contains the specified information and the specified exception.
        /// </summary>
        /// <param name="ex">The exception which shall be added to the log entry.</param>
        /// <param name="instance">
        /// The instance of the entity.
        /// <para>Note: This will only be used of the parameter <paramref name="instanceName"/> is <see langword="null"/> or empty and the parameter <paramref name="instanceType"/> is <see langword="null"/> or empty.</para>
        /// </param>
        /// <param name="instanceType">
        /// The type of the entity (Test, Section or Channel).
        /// <para>Note: This will only be used of the parameter <paramref name="instanceName"/> is not <see langword="null"/> or empty or the parameter <paramref name="instanceType"/> is not <see langword="null"/> or empty.</para>
        /// </param>
        /// <param name="instanceName">
        /// The name of the entity.
        /// <para>Note: This will only be used if the parameter <paramref name="instanceType"/> is not <see langword="null"/> or empty.</para>
        /// </param>
        /// <param name="parentInstanceName">
        /// The name of the parent entity.
        /// <para>Note: This will only be used of the parameter <paramref name="instanceName"/> is not <see langword="null"/> or empty or the parameter <paramref name="instanceType"/> is not <see langword="null"/> or empty.</para>
        /// </param>
        private void WriteExceptionToLog(Exception ex, BRARANIX.LabCalc.TestData.DataModel.DataModelBase instance, string instanceType = "", string instanceName = "", string parentInstanceName = "")
        {
            try
            {
                string _eType = BRARANIX.LabCalc.Environment.Localizaton.Strings.UndefinedEntity;
                // When neither a type nor a name is given, the entity type comes from the
                // instance's Entity value. An entity outside Test, Section and Channel keeps the
                // UndefinedEntity text.
                if (string.IsNullOrWhiteSpace(instanceName) && string.IsNullOrWhiteSpace(instanceType))
                {
                    if (instance != null)
                    {
                        switch (instance.Entity)
                        {
                            case TestData.Cache.Entity.Test:
                                _eType = BRARANIX.LabCalc.Environment.Localizaton.Strings.Test;
                                break;
                            case TestData.Cache.Entity.Section:
                                _eType = BRARANIX.LabCalc.Environment.Localizaton.Strings.Section;
                                break;
                            case TestData.Cache.Entity.Channel:
                                _eType = BRARANIX.LabCalc.Environment.Localizaton.Strings.Channel;
                                break;
                        }
                    }
                }
                else
                {
                    _eType = instanceType;
                }

                string _pEName = BRARANIX.LabCalc.Environment.Localizaton.Strings.NotAvailable;
                // The parent description prefers the explicit parent name, then the instance Uri,
                // then the instance Name, and falls back to NotAvailable.
                if (!string.IsNullOrWhiteSpace(parentInstanceName)) { _pEName = parentInstanceName; }
                else if (instance != null)
                {
                    if (!string.IsNullOrWhiteSpace(instance.Uri)) { _pEName = instance.Uri; }
                    else if (!string.IsNullOrWhiteSpace(instance.Name)) { _pEName = instance.Name; }
                }

                string _eName = BRARANIX.LabCalc.Environment.Localizaton.Strings.NotAvailable;
                // Without a type or name, the instance itself is the subject, so its Uri or Name
                // stands as the entity name. Otherwise the name is combined with the parent
                // through the "0From1" format, unless no parent is known.
                if (string.IsNullOrWhiteSpace(instanceName) && string.IsNullOrWhiteSpace(instanceType)) { _eName = _pEName; }
                else
                {
                    if (string.IsNullOrWhiteSpace(instanceName)) { instanceName = BRARANIX.LabCalc.Environment.Localizaton.Strings.NameNotAvailable; }
                    if (string.IsNullOrWhiteSpace(_pEName) || _pEName == BRARANIX.LabCalc.Environment.Localizaton.Strings.NotAvailable) { _eName = instanceName; }
                    else { _eName = string.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.CalculationTrackerBase_0From1, instanceName, _pEName); }
                }

                string _message1 = string.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.CalculationTrackerBase_ExceptionOccuredWhileReporting01, _eType, _eName);
                string _message2 = string.Format("{0} {1}", _message1, ex.ToString());
                BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(Environment.Logging.LogMessageType.Exception,
                                                                             Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, _message2);
            }
            catch
            {
                //kick gracefully
            }
        }

        #endregion

        #region Channel, Condition and Equation

        private ChannelRamModel RamChannel
        {
            get
            {
                // The buffer is created lazily, so every getter call yields an instance and the
                // callers can dereference it without a null check.
                if (ramChannelValue == null) { this.ramChannelValue = new ChannelRamModel(); }
                return ramChannelValue;
            }
            set
            {
                if (ramChannelValue == null) { this.ramChannelValue = new ChannelRamModel(); }
                this.ramChannelValue = value;
            }
        }

        /// <summary>
        /// Sets the <see cref="ChannelRamModel"/>.
        /// </summary>
        /// <returns>-</returns>
        public virtual void SetChannel(string channelURI, string unit, TestData.DataModel.DataType dataType, string description, string tags, params string[] patternArguments)
        {
            if (CurrentLogLevel == BRARANIX.LabCalc.Environment.Logging.LogLevel.NoLogging) { return; }
            try
            {
                // The buffered channel is filled before the context is set at the end of this
                // method, and the result is set to Ok. The unit, description and tags pass through
                // FromSpecialSymbols before they are stored.
                RamChannel.Uri = BRARANIX.LabCalc.Environment.Utilities.UriHandler.Create(channelURI);
                RamChannel.Unit = Environment.Utilities.SpecialSymbols.FromSpecialSymbols(unit);
                RamChannel.DataType = dataType;
                RamChannel.Description = Environment.Utilities.SpecialSymbols.FromSpecialSymbols(description);
                RamChannel.Tags = Environment.Utilities.SpecialSymbols.FromSpecialSymbols(tags);
                CurrentContextResult = ContextResult.Ok;

                // The channel Uri is kept as a handler so that ReportCalculationException can read
                // its Parent and Name later.
                currentChannelURI = new Environment.Utilities.UriHandler(channelURI);
                channelDataType = RamChannel.DataType;
                // Pattern arguments are buffered as a Pattern dependency and are written only in
                // FinalizeChannel.
                if (patternArguments != null && patternArguments.Length > 0)
                {
                    RamChannel.Dependencies.Add(new Tuple<string, string[]>(DependencyTag.Pattern.ToString(), patternArguments));
                }

                // The channel context is opened with Undefined, so the Ok just assigned remains
                // the current result.
                Framework_SetContext(RamChannel.Uri, ContextType.ChannelCalculation, ContextResult.Undefined);
            }
            catch (Exception _exc)
            {
                try
                {
                    string _message1 = string.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.CalculationTrackerBase_CouldNotSetChannel0DuringCalculationRoutine, (string.IsNullOrEmpty(channelURI) ? string.Empty : channelURI));
                    string _message2 = string.Format("{0} {1}", _message1, _exc.ToString());
                    BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(Environment.Logging.LogMessageType.Exception,
                                                                                 Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, _message2);
                }
                catch (Exception _exc1)
                {
                    BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(Environment.Logging.LogMessageType.Exception,
                                                                                 Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, _exc1.ToString());
                }
            }
        }

        /// <summary>
        /// Sets the <see cref="ConditionRamModel"/>.
        /// </summary>
        /// <returns>-</returns>
        public virtual void SetCondition(string name, string description, string logicalExpression, string scvUri = "", string linkedTo = "", bool isVectorType = false, params string[] logicalExpressionDependents)
        {
            if (CurrentLogLevel == BRARANIX.LabCalc.Environment.Logging.LogLevel.NoLogging) { return; }
            try
            {
                // A null name is normalized so that the lookups below always get a string.
                name = name ?? string.Empty;
                // A name that RamChannel.Contains already reports is not processed again. The flag
                // makes the very next ReportEquation call return without recording anything, so
                // the equation that belongs to the skipped condition is not attached to whichever
                // condition came before it. The flag stays set until that next ReportEquation call
                // or until FinalizeChannel clears it.
                if (RamChannel.Contains(name)) { blockNextReportEquation = true; return; }

                // A condition is updated and becomes current only when GetCondition returns one.
                // Otherwise, the equations that follow attach to whichever condition was current
                // before.
                ConditionRamModel _condition = RamChannel.GetCondition(name);
                if (_condition != null)
                {
                    _condition.Description = Environment.Utilities.SpecialSymbols.FromSpecialSymbols(description);
                    _condition.LogicalExpression = Environment.Utilities.SpecialSymbols.FromSpecialSymbols(logicalExpression);
                    _condition.LinkedTo = linkedTo ?? string.Empty;
                    _condition.IsVectorType = isVectorType;
                    // An empty scvUri keeps the ScvUri already stored instead of clearing it.
                    if (!string.IsNullOrWhiteSpace(scvUri)) { _condition.ScvUri = scvUri; }
                    currentCondition = _condition;
                }
                // Logical-expression dependents are buffered even when no condition was found.
                if (logicalExpressionDependents != null && logicalExpressionDependents.Length > 0) { RamChannel.Dependencies.Add(new Tuple<string, string[]>(DependencyTag.LogicalCondition.ToString(), logicalExpressionDependents)); }
            }
            catch (Exception _exc)
            {
                try
                {
                    string _message1 = string.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.CalculationTrackerBase_CouldNotSetCondition0ForTheChannel1DuringCalculationRoutine, name, RamChannel.Uri);
                    string _message2 = string.Format("{0} {1}", _message1, _exc.ToString());
                    BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(Environment.Logging.LogMessageType.Exception,
                                                                                 Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, _message2);
                }
                catch (Exception _exc1)
                {
                    BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(Environment.Logging.LogMessageType.Exception,
                                                                                 Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, _exc1.ToString());
                }
            }
        }

        /// <summary>
        /// Reports Equations and sets <see cref="BRARANIX.LabCalc.Environment.Settings.Constants.CalculationTracker.EquationUriTag"/>.
        /// </summary>
        public virtual void ReportEquation(string equation, string scvUri = "", params string[] dependencyURI)
        {
            if (CurrentLogLevel == BRARANIX.LabCalc.Environment.Logging.LogLevel.NoLogging) { return; }
            try
            {
                // This consumes the one-shot flag that SetCondition raises for a name that is
                // already present. The flag is reset before returning, so only one equation is
                // dropped. ReportDefaultEquation never checks this flag, so default equations are
                // always recorded.
                if (blockNextReportEquation) { blockNextReportEquation = false; return; }
                if (currentCondition != null)
                {
                    currentCondition.Equations.Add(Environment.Utilities.SpecialSymbols.FromSpecialSymbols(equation));
                    if (!string.IsNullOrWhiteSpace(scvUri)) { currentCondition.ScvUri = scvUri; }
                }
                // Dependencies are collected for the whole channel and not per condition. Null and
                // empty Uris are skipped.
                if (dependencyURI != null && dependencyURI.Length > 0)
                {
                    foreach (string _dURI in dependencyURI) { if (!string.IsNullOrEmpty(_dURI)) { RamChannel.EquationDependencyUris.Add(_dURI); } }
                }
            }
            catch (Exception _exc)
            {
                try
                {
                    string _message1 = string.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.CalculationTrackerBase_CouldNotReportEquation0ForTheChannel1DuringCalculationRoutine, equation ?? string.Empty, RamChannel.Uri);
                    string _message2 = string.Format("{0} {1}", _message1, _exc.ToString());
                    BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(Environment.Logging.LogMessageType.Exception,
                                                                                 Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, _message2);
                }
                catch (Exception _exc1)
                {
                    BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(Environment.Logging.LogMessageType.Exception,
                                                                                 Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, _exc1.ToString());
                }
            }
        }

        /// <summary>
        /// Reports default Equations and sets <see cref="BRARANIX.LabCalc.Environment.Settings.Constants.CalculationTracker.EquationUriTag"/>.
        /// </summary>
        public virtual void ReportDefaultEquation(string equation, string scvUri = "", ContextResult resetContextResult = ContextResult.Undefined, params string[] dependencyURI)
        {
            if (CurrentLogLevel == BRARANIX.LabCalc.Environment.Logging.LogLevel.NoLogging) { return; }
            try
            {
                if (currentCondition != null)
                {
                    currentCondition.Equations.Add(Environment.Utilities.SpecialSymbols.FromSpecialSymbols(equation));
                    // Default equations also reset the condition's result and the channel's
                    // result, and the tracker result is then copied from the channel. When
                    // resetContextResult is Undefined, neither result is reset, and the tracker
                    // takes the channel's result as it stands.
                    currentCondition.ResetContextResult(resetContextResult);
                    if (!string.IsNullOrWhiteSpace(scvUri)) { currentCondition.ScvUri = scvUri; }
                }

                RamChannel.ResetContextResult(resetContextResult);
                CurrentContextResult = RamChannel.ContextResult;

                if (dependencyURI != null && dependencyURI.Length > 0)
                {
                    // This overload skips whitespace-only Uris as well, while ReportEquation only
                    // skips null and empty ones.
                    foreach (string _dURI in dependencyURI) { if (!string.IsNullOrWhiteSpace(_dURI)) { RamChannel.EquationDependencyUris.Add(_dURI); } }
                }
            }
            catch (Exception _exc)
            {
                try
                {
                    string _message1 = string.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.CalculationTrackerBase_CouldNotReportEquation0ForTheChannel1DuringCalculationRoutine, equation ?? string.Empty, RamChannel.Uri);
                    string _message2 = string.Format("{0} {1}", _message1, _exc.ToString());
                    BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(Environment.Logging.LogMessageType.Exception,
                                                                                 Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, _message2);
                }
                catch (Exception _exc1)
                {
                    BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(Environment.Logging.LogMessageType.Exception,
                                                                                 Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, _exc1.ToString());
                }
            }
        }

        /// <summary>
        /// Reports Messages.
        /// </summary>
        public virtual void ReportMessage(string message, MessageTag messageTag)
        {
            if (CurrentLogLevel == BRARANIX.LabCalc.Environment.Logging.LogLevel.NoLogging) { return; }
            try
            {
                switch (messageTag)
                {
                    // Warning and Error messages raise the channel's result as they are buffered.
                    // All other tags leave it untouched.
                    case MessageTag.Warning:
                        RamChannel.ContextResult = ContextResult.Warning;
                        CurrentContextResult = RamChannel.ContextResult;
                        break;

                    case MessageTag.Error:
                        RamChannel.ContextResult = ContextResult.Failed;
                        CurrentContextResult = RamChannel.ContextResult;
                        break;
                }

                // Buffered messages carry a null context path and index -1. The -1 marks them as
                // not tied to any value index.
                RamChannel.Messages.Add(new Tuple<string, string, string, int>(messageTag.ToString(), message ?? string.Empty, null, -1));
            }
            catch (Exception _exc)
            {
                try
                {
                    string _message1 = string.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.CalculationTrackerBase_CouldNotReportMessage0WithTag1ToChannel2, message ?? string.Empty, messageTag.ToString(), RamChannel.Uri);
                    string _message2 = string.Format("{0} {1}", _message1, _exc.ToString());
                    BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(Environment.Logging.LogMessageType.Exception,
                                                                                 Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, _message2);
                }
                catch (Exception _exc1)
                {
                    BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(Environment.Logging.LogMessageType.Exception,
                                                                                 Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, _exc1.ToString());
                }
            }
        }

        /// <summary>
        /// Finalize the use of <see cref="BRARANIX.LabCalc.Environment.Settings.Constants.CalculationTracker.ChannelUriTag"/> and also sends the exceptions messages of a <see cref="BRARANIX.LabCalc.Environment.Utilities.Logger"/>.
        /// </summary>
        /// <returns>-</returns>
        public virtual void FinalizeChannel(BRARANIX.LabCalc.TestData.DataModel.Channel channel)
        {
            if (CurrentLogLevel == BRARANIX.LabCalc.Environment.Logging.LogLevel.NoLogging) { return; }
            try
            {
                // The buffered unit is written under both the source and the target tag first.
                // When a channel object is passed in, its real source and target units are added
                // right after, under the same tags.
                AddMessage(MessageTag.ChannelSourceUnit, RamChannel.Unit);
                AddMessage(MessageTag.ChannelTargetUnit, RamChannel.Unit);
                AddMessage(MessageTag.ChannelDataType, RamChannel.DataType.ToString());
                AddMessage(MessageTag.ChannelDescription, RamChannel.Description);
                AddMessage(MessageTag.ChannelTags, RamChannel.Tags);
                if (channel != null)
                {
                    AddMessage(MessageTag.ChannelSourceUnit, channel.Unit);
                    AddMessage(MessageTag.ChannelTargetUnit, channel.ContextUnit);
                    // A conversion directive is looked up only for non-string channels whose two
                    // units are both present and differ when compared ignoring case. For example,
                    // "mV" against "MV" counts as equal, so no factor or offset is reported for
                    // that pair.
                    if (channel.DataType != TestData.DataModel.DataType.String
                        && !string.IsNullOrEmpty(channel.Unit) && !string.IsNullOrEmpty(channel.ContextUnit)
                        && !channel.Unit.Equals(channel.ContextUnit, StringComparison.InvariantCultureIgnoreCase))
                    {
                        try
                        {
                            string _report;
                            BRARANIX.LabCalc.TestData.Transformation.UnitProvider.UnitConversionDirective _directive;
                            _report = Environment.Core.Instance.UnitProvider.GetDirective(channel.Unit, channel.ContextUnit, out _directive);
                            // GetDirective returns an empty report on success. Any non-empty text
                            // is treated as the failure description and sent to the application
                            // log instead of the diagnosis file.
                            if (string.IsNullOrEmpty(_report))
                            {
                                // Factor and offset are reported only when the directive says the
                                // conversion is possible. A successful lookup that cannot convert
                                // produces no unit lines at all.
                                if (_directive.CanConvert)
                                {
                                    AddMessage(MessageTag.UnitMultiplier, _directive.Factor.ToString());
                                    AddMessage(MessageTag.UnitOffset, _directive.Offset.ToString());
                                }
                            }
                            else { Environment.Core.Instance.Logger.WriteLogMessage(Environment.Logging.LogMessageType.Exception, BRARANIX.LabCalc.Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, _report); }
                        }
                        catch (Exception) { Environment.Core.Instance.Logger.WriteLogMessage(Environment.Logging.LogMessageType.Exception, BRARANIX.LabCalc.Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, string.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.UnitProvider0WasInitializedWithErrors, Environment.Core.Instance.ApplicationSettings.SharedOptions["BRARANIX.LabCalc.TestData.Transformation.UnitProviderITest.UnitProvider"])); }

                    }
                }


                ///<remarks>Add Dependencies</remarks>
                if (RamChannel.EquationDependencyUris != null && RamChannel.EquationDependencyUris.Count > 0)
                {
                    // Dependencies are written at finalize time in this order: equation Uris, then
                    // buffered tagged dependencies, then the SCV of each condition. Entries with a
                    // blank tag or a null argument array are skipped.
                    foreach (string _dependencyURI in RamChannel.EquationDependencyUris)
                    {
                        if (!string.IsNullOrWhiteSpace(_dependencyURI))
                        {
                            Framework_AddDependency(DependencyTag.Equation, _dependencyURI);
                        }
                    }
                }

                if (RamChannel.Dependencies != null && RamChannel.Dependencies.Count > 0)
                {
                    foreach (Tuple<string, string[]> _dependency in RamChannel.Dependencies)
                    {
                        if (!string.IsNullOrWhiteSpace(_dependency.Item1) && _dependency.Item2 != null)
                        {
                            Framework_AddDependency(_dependency.Item1, _dependency.Item2);
                        }
                    }
                }

                if (RamChannel.Conditions != null && RamChannel.Conditions.Count > 0)
                {
                    // A condition contributes an Scv dependency only when its ScvUri is not null;
                    // an empty string is still passed on.
                    foreach (ConditionRamModel _condition in RamChannel.Conditions) { if (_condition.ScvUri != null) { Framework_AddDependency(DependencyTag.Scv, _condition.ScvUri); } }
                }

                ///<remarks>Add Messages</remarks>
                if (RamChannel.Messages != null && RamChannel.Messages.Count > 0)
                {
                    foreach (Tuple<string, string, string, int> _messageTuple in RamChannel.Messages)
                    {
                        // A null message context path lets AddMessage fall back to the current
                        // context, which at this point is the channel.
                        if (_messageTuple != null) { AddMessage(_messageTuple.Item1, _messageTuple.Item2, _messageTuple.Item3); }
                    }
                }

                // The final dump runs after the buffered messages are written and before the
                // conditions switch the context. The dump therefore lands in the channel context
                // and not inside the last condition's context. The fixed name "$FinalDump$" is
                // passed as userMessage and replaces the default dump name.
                DumpChannelValues(channel, "$FinalDump$");

                ///<remarks>Add Conditions</remarks>
                if (RamChannel.Conditions != null && RamChannel.Conditions.Count > 0)
                {
                    // The list of condition Uris is written while the channel context is still
                    // current, before the loop below moves the context into each condition.
                    // Reordering these two loops would put the list under the last condition.
                    foreach (ConditionRamModel item in RamChannel.Conditions) { AddMessage(MessageTag.ConditionContext, item.Uri); }

                    foreach (ConditionRamModel _condition in RamChannel.Conditions)
                    {
                        // Each condition opens its own context. Every AddMessage that follows in
                        // this iteration is written under that condition's Uri. No context switch
                        // back to the channel happens afterwards, so later callers must set their
                        // own context.
                        Framework_SetContext(_condition.Uri, ContextType.ConditionCalculation, _condition.ContextResult);
                        AddMessage(MessageTag.ConditionDesc, _condition.Description);
                        AddMessage(MessageTag.ConditionExpression, _condition.LogicalExpression);
                        AddMessage(MessageTag.ConditionLink, _condition.LinkedTo);
                        AddMessage(MessageTag.ConditionVector, _condition.IsVectorType.ToString());

                        if (_condition.Equations != null && _condition.Equations.Count > 0)
                        {
                            foreach (string _equation in _condition.Equations)
                            {
                                AddMessage(MessageTag.ConditionEquation, _equation);
                            }
                        }
                    }
                }
            }
            catch (Exception _exc)
            {
                try
                {
                    string _message1 = string.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.CalculationTrackerBase_CouldNotFinalizeChannel0DuringCalculationRoutine, (RamChannel.Uri == null ? BRARANIX.LabCalc.Environment.Localizaton.Strings.Null : RamChannel.Uri));
                    string _message2 = string.Format("{0} {1}", _message1, _exc.ToString());
                    BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(Environment.Logging.LogMessageType.Exception,
                                                                                 Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, _message2);
                }
                catch (Exception _exc1)
                {
                    BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(Environment.Logging.LogMessageType.Exception,
                                                                                 Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, _exc1.ToString());

                }
            }
            finally
            {
                // This cleanup runs whether or not finalizing succeeded. It clears the channel
                // buffer, the current condition and the skip flag, so a failed channel cannot leak
                // conditions, equations or messages into the next SetChannel. The cleanup has its
                // own try block so that a failure here cannot escape the finally block.
                try
                {
                    this.currentCondition = null;
                    RamChannel.Clear();
                    blockNextReportEquation = false;
                }
                catch (Exception _exc) { BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(Environment.Logging.LogMessageType.Exception, BRARANIX.LabCalc.Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, _exc.ToString()); }
            }
        }

        /// <summary>
        /// Reports an Error occurred at a specified index by the channel data type, helps debugging.
        /// </summary>
        /// <param name="message">An optional Message which should be displayed at the index.</param>
        /// <param name="index">The index which refers to the Channel values.</param>
        public virtual void ReportChannelErrorAtIndex(string message, int index)
        {
            if (CurrentLogLevel == BRARANIX.LabCalc.Environment.Logging.LogLevel.NoLogging) { return; }
            try
            {
                string _message1 = string.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.CalculationTrackerBase_ErrorOccurredAtValueIndex0, index);
                // The text combines the index with the optional caller message. A null message is
                // treated as empty.
                string _message2 = string.Format("{0} {1}", _message1, message ?? string.Empty);

                ///<remarks>If an error occurs yet for the same index,then overwrite it</remarks>
                bool _isOverwritten = false;
                for (int i = 0; i < RamChannel.Messages.Count; i++)
                {
                    if (RamChannel.Messages[i] != null && RamChannel.Messages[i].Item4 == index)
                    {
                        string _msgOverwrite = BRARANIX.LabCalc.Environment.Localizaton.Strings.CalculationTrackerBase_TheErrorMessage0ForTheValueIndex1OfTheChannel2WasOverwrittenWith3;
                        string _message3 = string.Format(_msgOverwrite, RamChannel.Messages[i].Item2 ?? BRARANIX.LabCalc.Environment.Localizaton.Strings.Null,
                                                                        index.ToString(),
                                                                        (RamChannel.Uri == null ? BRARANIX.LabCalc.Environment.Localizaton.Strings.Null : RamChannel.Uri),
                                                                        message ?? string.Empty);

                        BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(Environment.Logging.LogMessageType.Info,
                                                                                     Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, _message3);

                        // Only one error entry per value index is kept. A later report for the
                        // same index replaces the earlier tuple in place, so its position in the
                        // message list is preserved, and the replaced text goes to the application
                        // log as an Info entry. Entries added by ReportMessage carry index -1, so
                        // they are only hit when -1 is passed here.
                        RamChannel.Messages[i] = new Tuple<string, string, string, int>(MessageTag.Error.ToString(), _message2, null, index);
                        _isOverwritten = true;
                    }
                }

                // The entry is appended only when no existing entry carried this index. Because
                // the loop above does not stop after the first match, every earlier tuple with the
                // same index is overwritten with the same new text.
                if (!_isOverwritten) { RamChannel.Messages.Add(new Tuple<string, string, string, int>(MessageTag.Error.ToString(), _message2, null, index)); }

                // An error at any index marks the whole channel and the tracker as Failed.
                RamChannel.ContextResult = ContextResult.Failed;
                CurrentContextResult = RamChannel.ContextResult;
            }
            catch (Exception _exc)
            {
                string _message1 = string.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.CalculationTrackerBase_CouldNotFinalizeChannel0DuringCalculationRoutine, (RamChannel.Uri == null ? BRARANIX.LabCalc.Environment.Localizaton.Strings.Null : RamChannel.Uri));
                string _message2 = string.Format("{0} {1}", _message1, _exc.ToString());
                BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(Environment.Logging.LogMessageType.Exception,
                                                                             Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, _message2);

            }
        }

        /// <summary>
        /// Reports an exception that has occurred in the calculation, it can be caused by both discrepancies in SRC syntax and diagnosis/validation errors.
        /// </summary>
        /// <param name="ex">The exception to be reported.</param>
        /// <returns>-</returns>
        public virtual void ReportCalculationException(Exception ex)
        {
            if (CurrentLogLevel == BRARANIX.LabCalc.Environment.Logging.LogLevel.NoLogging) { return; }
            try
            {
                // Reading the channel Uri's Parent fails when no channel has been set. The catch
                // block below then reports the bare exception message instead.
                string _message = string.Format("Calculation of the channel {0}:{1} [{2}] [{3}] fail: {4}", currentChannelURI.Parent.Name, currentChannelURI.Name, RamChannel.Unit, RamChannel.DataType, ex.Message);
                BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(Environment.Logging.LogMessageType.Exception,
                                                                             Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, _message);
                MessageError(_message);
            }
            catch
            {
                // The fallback still records a Failed result through MessageError and writes the
                // full exception text to the application log.
                MessageError(ex.Message);
                BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(Environment.Logging.LogMessageType.Exception,
                                                                             Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, ex.ToString());
            }
        }

        /// <summary>
        /// Reports a <see cref="BRARANIX.LabCalc.TestData.DataModel.Section"/>.
        /// </summary>
        /// <param name="sectionURI">The uri of the section to be reported.</param>
        /// <param name="scvURI">The uri of the SCV used in the calculation.</param>
        /// <returns>-</returns>
        public virtual void ReportSection(string sectionURI, string description, string scvURI)
        {
            if (CurrentLogLevel == BRARANIX.LabCalc.Environment.Logging.LogLevel.NoLogging) { return; }
            try
            {
                // The section context is opened with Ok as its initial result before its
                // description and SCV are added.
                Framework_SetContext(sectionURI, ContextType.SectionCalculation, ContextResult.Ok);
                AddMessage(MessageTag.SectionDescription, Environment.Utilities.SpecialSymbols.FromSpecialSymbols(description));
                AddMessage(MessageTag.SectionScv, scvURI);
            }
            catch (Exception _exc)
            {
                try
                {
                    sectionURI = string.IsNullOrWhiteSpace(sectionURI) ? Environment.Localizaton.Strings.NotAvailable : sectionURI;
                    string _message1 = string.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.CalculationTrackerBase_CouldNotReportSection0DuringCalculationRoutine, sectionURI);
                    string _message2 = string.Format("{0} {1}", _message1, _exc.ToString());
                    BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(Environment.Logging.LogMessageType.Exception,
                                                                                 Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, _message2);
                }
                catch (Exception _exc1)
                {
                    BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(Environment.Logging.LogMessageType.Exception,
                                                                                 Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, _exc1.ToString());
                }
            }
        }
        #endregion
        #endregion
    }
}
