/*
 * Models the root node of an equation library, holding the storage-level metadata: version,
 * author, revision text, timestamp, calculation flag, output channels and revision history. An
 * instance built with a name and no provider lives in memory only, and its setters just update
 * fields. A provider-backed instance gets its scalar properties through Bind, which parses,
 * validates and then stores them. Output channels and history are fetched lazily by
 * GetArrayedProperty the first time either list is read empty. Sections wrap the base node's
 * Children, and UsedTags, Find and InitializeDependencies walk those sections.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using BRARANIX.LabCalc.Calculation;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.Equation.Library.Storage;
using BRARANIX.LabCalc.TestData.Cache;
using BRARANIX.LabCalc.TestData.DataModel;
using Version = System.Version;

namespace BRARANIX.LabCalc.Equation.Library.DataModel
{
    /// <summary>
    /// Equation store
    /// </summary>
    public class EquationStorage : EquationStorageEntity
    {
        /// <summary>
        /// Both lists are filled together by SetArrayedProperties from the provider; only
        /// OutputChannels can also be filled by its setter, and only in memory. Each list is filled
        /// only while it is empty.
        /// </summary>
        private readonly Lazy<List<EquationStorageRevision>> history = new Lazy<List<EquationStorageRevision>>();
        private readonly Lazy<List<OutputChannel>> outputChannels = new Lazy<List<OutputChannel>>();

        /// <summary>
        /// Empty string means "not yet set": SetScalarProperties replaces author and revision from
        /// provider data only while they are still empty, so a value assigned earlier is kept.
        /// </summary>
        private string author = string.Empty;
        /// <summary>
        /// Cached on the first successful read of CalculationRootChannels and never reset
        /// afterwards.
        /// </summary>
        private ReadOnlyCollection<string> calculationRoots;
        private EquationCollection<EquationSection> sections;
        /// <summary>
        /// Stays null unless Bind sees a FlagCalcSet value that bool.TryParse accepts.
        /// </summary>
        private bool? isCalcSet;
        private string revision = string.Empty;
        /// <summary>
        /// Starts at DateTime.MinValue, which SetScalarProperties treats as unset; there is no
        /// setter, so only Bind assigns it.
        /// </summary>
        private DateTime time;
        /// <summary>
        /// Starts at 0.0, which SetScalarProperties treats as unset, so a version left at 0.0 is
        /// replaced by the provider's Major and Minor on Bind.
        /// </summary>
        private Version version = new Version();

        /// <summary>
        /// Initializes a new instance of the <see cref="EquationStorage"/> class
        /// </summary>
        /// <param name="name">Name of equation storage</param>
        /// <param name="core">TDM Core</param>
        public EquationStorage(string name, Core core) : base(null, core)
        {
            Name = name;
            // A null provider marks a memory-only storage: setters skip persistence, Store returns
            // an error text and CalculationRootChannels throws.
            Provider = null;
        }

        internal EquationStorage(IEquationAccessor equationLib, Core core) : base(equationLib, core)
        {
            // Binds the root node, whose Uri is the empty string, to the given library.
            Bind(UriELHandler.Create(string.Empty), equationLib);
        }

        /// <summary>
        /// Author of current equation store (Complies with section in CLDT)
        /// </summary>
        public string Author
        {
            get => this.author;
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }

                // When a provider is present, the value is written there before the field changes,
                // so the field reflects what was sent.
                if (this.Provider != null)
                {
                    this.SavePropertyToProvider("Author", false, DataType.String, value);
                }

                this.author = value;
            }
        }

        /// <summary>
        /// Flag indicating if equation calculation was finished successfully in DataStorageManager (Complies with section in CLDT)
        /// </summary>
        public bool IsCalcSet => this.isCalcSet ?? false;

        /// <summary>
        /// Entity type of current instance
        /// </summary>
        public override EquationEntity EntityType => EquationEntity.Storage;

        /// <summary>
        /// Entity type of current instance's children
        /// </summary>
        public override EquationEntity ChildType => EquationEntity.Section;

        /// <summary>
        /// History of equation (Complies with section in CLDT)
        /// </summary>
        public IList<EquationStorageRevision> History
        {
            get
            {
                List<EquationStorageRevision> list = this.history.Value;
                // An empty list triggers a provider read. If the stored history really has zero
                // revisions, every read of this property queries the provider again, because the
                // list stays empty.
                if (list.Count == 0 && this.Provider != null)
                {
                    this.GetArrayedProperty();
                }

                // The wrapper is read-only for callers but views the live list, so a later lazy
                // load shows through it.
                return new ReadOnlyCollection<EquationStorageRevision>(list);
            }
        }

        /// <summary>
        /// Output channels of equation (Complies with section in CLDT).
        /// Please use only for creating new equations in RAM
        /// </summary>
        public IList<OutputChannel> OutputChannels
        {
            get
            {
                List<OutputChannel> outputChannelsValue = this.outputChannels.Value;
                // Shares GetArrayedProperty with History; one call fills whichever of the two
                // lists is still empty.
                if (outputChannelsValue.Count <= 0 && this.Provider != null)
                {
                    this.GetArrayedProperty();
                }

                return new ReadOnlyCollection<OutputChannel>(outputChannelsValue);
            }

            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }

                // Assignment is allowed only for memory-only storages; provider-backed output
                // channels come solely from the lazy load.
                if (this.Provider != null)
                {
                    throw new LabCalcException(Strings.InvalidOperationSupportsRAMCaseOnly, ConsoleExitCode.UnknownException);
                }

                List<OutputChannel> outputChannelsValue = this.outputChannels.Value;
                outputChannelsValue.Clear();
                outputChannelsValue.AddRange(value); // shallow copying is enough
            }
        }

        /// <summary>
        /// Calculation roots channels of equation (Complies with section in CLDT)
        /// </summary>
        public IList<string> CalculationRootChannels
        {
            get
            {
                // The cache holds even an empty list, so the provider is queried for roots at most
                // once.
                if (this.calculationRoots != null)
                {
                    return this.calculationRoots;
                }

                if (this.Provider is null)
                {
                    throw new LabCalcException(string.Format(Strings.PropCantExistInRAMStor_0,
                       "CalculationRootChannels"), ConsoleExitCode.UnknownException);
                }

                // The provider must declare a CalculationRoots arrayed property for the storage
                // entity; Array.Find returns null when none matches, and IsNullOrEmpty then
                // triggers the exception.
                this.Provider.GetPropertyNames(this.EntityType, PropertyKind.Arrayed, out var propertyNames);
                if (string.IsNullOrEmpty(Array.Find(propertyNames, p =>
                       p.Equals("CalculationRoots", StringComparison.OrdinalIgnoreCase))))
                {
                    throw new LabCalcException(string.Format(Strings.PropNotSupportedBy_01,
                       "CalculationRootChannels",
                       "Equation library"), ConsoleExitCode.UnknownException);
                }

                // The empty string addresses the root node, matching this storage's Uri.
                this.Provider.GetProperties(string.Empty, PropertyKind.Arrayed, out var propertyValue);
                var roots = Array.Find(propertyValue, p => p.Name.Equals("CalculationRoots", StringComparison.OrdinalIgnoreCase));

                if (roots != null)
                {
                    // The value must be a string array. Otherwise "as" yields null and the
                    // ReadOnlyCollection constructor throws ArgumentNullException.
                    this.calculationRoots = new ReadOnlyCollection<string>(roots.Value as string[]);
                }
                else
                {
                    // A declared but absent value caches an empty list rather than failing.
                    this.calculationRoots = new ReadOnlyCollection<string>(new string[0]);
                }

                return this.calculationRoots;
            }
        }

        /// <summary>
        /// Revision text of equation (Complies with section in CLDT)
        /// </summary>
        public string Revision
        {
            get => this.revision;
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }

                if (this.Provider != null)
                {
                    this.SavePropertyToProvider("RevisionString", false, DataType.String, value);
                }

                this.revision = value;
            }
        }

        /// <summary>
        /// Sections of equation (Complies with section in CLDT)
        /// </summary>
        public EquationCollection<EquationSection> Sections
        {
            get
            {
                if (this.sections == null)
                {
                    // Built once and wraps the base Children, so sections added through this
                    // collection belong to the node tree.
                    this.sections = new EquationCollection<EquationSection>(this.Children);
                }

                return this.sections;
            }
        }

        /// <summary>
        /// Timestamp of equation (Complies with section in CLDT)
        /// </summary>
        public DateTime Time => this.time;

        /// <summary>
        /// Tags used in current equation storage
        /// </summary>
        public IList<string> UsedTags
        {
            get
            {
                // Comparison ignores case, so tags "Temp" and "temp" collapse to one entry and the
                // spelling added first is kept.
                var tagsHashSet = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (var section in this.Sections)
                {
                    foreach (var channel in section.Channels)
                    {
                        tagsHashSet.UnionWith(channel.Tags);
                    }
                }

                var tags = tagsHashSet.ToList();
                // Sorted with the default string comparer. A new list is returned on each read, so
                // editing it does not affect the storage.
                tags.Sort();
                return tags;
            }
        }

        /// <summary>
        /// Major and minor version parts of equation (Complies with section in CLDT)
        /// </summary>
        public Version Version
        {
            get => this.version;
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }

                // Only Major and Minor are persisted as two separate Int32 properties, while the
                // field keeps the whole Version object given.
                if (this.Provider != null)
                {
                    this.SavePropertyToProvider("Major", false, DataType.Int32, value.Major);
                    this.SavePropertyToProvider("Minor", false, DataType.Int32, value.Minor);
                }

                this.version = value;
            }
        }

        /// <summary>
        /// Unique identifier of current instance of equation storage
        /// </summary>
        public override string Uri => string.Empty;

        /// <summary>
        /// Searches for connection name and section/channel id's for channel(s) and store them in foundUris. Only a single instance of a given text can be searched for.
        /// This can be within any of several sections, and channel names/tags.
        /// </summary>
        /// <param name="searchString">String to find</param>
        /// <param name="matchText">True = match case, false = ignore case</param>
        /// <param name="foundUris">channel UID's of all channels found that contain current searched string</param>
        /// <returns>errors</returns>
        public string Find(string searchString, bool matchText, out string[] foundUris)
        {
            // The case-insensitive set removes duplicate URIs when one channel matches through
            // several names or tags.
            var resultSet = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            string error = FindRecursive(searchString, this, matchText, ref resultSet);
            // An error discards any partial matches, so callers get an empty array together with
            // the error text.
            if (!string.IsNullOrEmpty(error))
            {
                foundUris = new string[0];
                return error;
            }

            foundUris = resultSet.ToArray();
            return string.Empty;
        }

        /// <summary>
        /// Gets instance of EquationStorage class from equation library under connection of DataCenterManager
        /// Note: equation library properties are loaded in lazy mode
        /// </summary>
        /// <param name="equationLib">Equation library</param>
        /// <param name="core">TDM Core</param>
        /// <returns>Initialized instance of equation library</returns>
        public static EquationStorage GetEquationStorage(IEquationAccessor equationLib, Core core)
        {
            return new EquationStorage(equationLib, core);
        }

        /// <summary>
        /// Stores this equation to equation library under connection of DataCenterManager
        /// </summary>
        public string Store()
        {
            // A memory-only storage reports failure as a returned message instead of throwing.
            if (this.Provider is null)
            {
                return Strings.StoringFailedDBNotConnected;
            }

            // The provider's result string is passed through; an empty string means success,
            // following the convention used by Find.
            return this.Provider.Save();
        }

        /// <summary>
        /// Initializes dependencies
        /// </summary>
        /// <param name="errors">Errors during initializing the dependencies</param>
        public void InitializeDependencies(out List<string> errors)
        {
            errors = new List<string>();
            // When dependencies are banned, the method returns at once with an empty error list
            // and visits no sections.
            if (BanDependencies)
            {
                return;
            }

            List<string> childrenErrors = new List<string>();
            // Errors from all sections are collected in section order; a failing section does not
            // stop the others from initializing.
            foreach (var childNode in this.Sections)
            {
                childrenErrors.Clear();
                childNode.InitializeDependencies(out childrenErrors);
                if (childrenErrors.Count > 0)
                {
                    errors.AddRange(childrenErrors);
                }
            }
        }

        internal override void Refresh()
        {
            // A positive DoNotCallRefresh counter suppresses refreshing; otherwise the storage
            // node only marks itself synchronized.
            if (DoNotCallRefresh > 0)
            {
                return;
            }

            SynchronizationState = SynchronizationStatus.OK;
        }

        /// <summary>
        /// Nothing is saved at storage level
        /// </summary>
        /// <returns>Empty string</returns>
        protected override string Save()
        {
            return string.Empty;
        }

        /// <summary>
        /// Binds data into current instance of EquationStorage class
        /// </summary>
        /// <param name="uriValue">unique identifier</param>
        /// <param name="propertyValues">properties of current node</param>
        /// <remarks> this method is called only at reading time for filling node or on creation new node</remarks>
        protected override void Bind(string uriValue, EquationPropertyValue[] propertyValues)
        {
            // A null array leaves the instance untouched and skips validation entirely.
            if (propertyValues == null)
            {
                return;
            }

            base.Bind(uriValue, propertyValues);

            // The value -1 marks a missing Major or Minor so validation can reject it.
            // Int32.TryParse writes 0 on failure, so an unparsable value passes as 0, while only
            // an absent or null one stays at -1.
            int majorValue = -1;
            int minorValue = -1;
            // Null marks a missing author or revision text; an empty string is accepted.
            string authorValue = null;
            string revisionTextValue = null;
            // Unlike Major and Minor, an unparsable time half stays null, which makes TryGetTime
            // fail.
            int? timeLow = null;
            int? timeHigh = null;

            // Select all scalar properties
            foreach (var value in propertyValues)
            {
                // A property with a null value is treated exactly like a missing one.
                if (value.Value is null)
                {
                    continue;
                }

                // Names match exactly and with case; unknown names are ignored.
                switch (value.Name)
                {
                    case "Major":
                        Int32.TryParse(value.Value.ToString(), out majorValue);
                        break;

                    case "Minor":
                        Int32.TryParse(value.Value.ToString(), out minorValue);
                        break;

                    case "Author":
                        authorValue = Convert.ToString(value.Value);
                        break;

                    case "RevisionString":
                        revisionTextValue = Convert.ToString(value.Value);
                        break;

                    case "TimeLow":
                        if (!Int32.TryParse(value.Value.ToString(), out var timeLowParsed))
                        {
                            break;
                        }

                        timeLow = timeLowParsed;
                        break;

                    case "TimeHigh":
                        if (!Int32.TryParse(value.Value.ToString(), out var timeHighParsed))
                        {
                            break;
                        }

                        timeHigh = timeHighParsed;
                        break;

                    // FlagCalcSet is optional. If it is missing or unparsable, isCalcSet stays
                    // null and reading IsCalcSet returns false.
                    case "FlagCalcSet":
                        if (bool.TryParse(value.Value.ToString(), out var isCalcSetResult))
                        {
                            this.isCalcSet = isCalcSetResult;
                        }

                        break;
                }
            }

            // Both halves are needed; if either is missing the time counts as not parsed.
            var timeParsed = TryGetTime(timeLow, timeHigh, out var timeValue);

            // Only the first failing check is reported, and the exception leaves every scalar
            // field unchanged.
            string scalarErrors = ValidateScalarProperties(majorValue, minorValue, authorValue, revisionTextValue, timeParsed);
            if (!string.IsNullOrWhiteSpace(scalarErrors))
            {
                throw new LabCalcException(string.Format(Strings.EquationStorageReadPropertiesFailedReason, scalarErrors), ConsoleExitCode.UnknownException);
            }

            // Runs only after validation, so authorValue and revisionTextValue are non-null here.
            SetScalarProperties(majorValue, minorValue, authorValue, revisionTextValue, timeValue);

            // When no name is set, the connection's file name without extension is used, for
            // example "libs/Pumps.elb" gives "Pumps".
            if (string.IsNullOrEmpty(Name) && Provider != null && !string.IsNullOrEmpty(Provider.Connection))
            {
                Name = Path.GetFileNameWithoutExtension(Provider.Connection);
            }
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure's message is returned; an empty string
        /// means every value is usable.
        /// </summary>
        private static string ValidateScalarProperties(
            int majorValue,
            int minorValue,
            string authorValue,
            string revisionTextValue,
            bool timeParsed)
        {
            if (majorValue < 0)
            {
                return Strings.EquationStorageMajorMissed;
            }

            if (minorValue < 0)
            {
                return Strings.EquationStorageMinorMissed;
            }

            if (authorValue is null)
            {
                return Strings.EquationStorageAuthorMissed;
            }

            if (revisionTextValue is null)
            {
                return Strings.EquationStorageRevisionTextMissed;
            }

            if (!timeParsed)
            {
                return Strings.EquationStorageTimeParsingFailed;
            }

            return string.Empty;
        }

        /// <summary>
        /// Output data arrives as four parallel arrays and history as six, each indexed by the same
        /// position. Every array must exist and each group must share one length: three output
        /// names with two units fails.
        /// </summary>
        private static string ValidateArrayedProperties(
            string[] outputNamesValue,
            string[] outputUnitsValue,
            int[] outputPermutesValue,
            int[] outputDataTypesValue,
            int[] majorHistoryValue,
            int[] minorHistoryValue,
            string[] revisionHistoryValue,
            string[] authorHistoryValue,
            int[] timeLowHistoryValue,
            int[] timeHighHistoryValue)
        {
            if (outputNamesValue is null)
            {
                return Strings.EquationStorageOutputNamesMissed;
            }

            if (outputUnitsValue is null)
            {
                return Strings.EquationStorageOutputUnitsMissed;
            }

            if (outputPermutesValue is null)
            {
                return Strings.EquationStorageOutputPermutesMissed;
            }

            if (outputDataTypesValue is null)
            {
                return Strings.EquationStorageOutputDataTypesMissed;
            }

            if (outputNamesValue.Length != outputUnitsValue.Length
                || outputNamesValue.Length != outputPermutesValue.Length
                || outputNamesValue.Length != outputDataTypesValue.Length)
            {
                return Strings.EquationStorageOutputNamesOutputUnitsOutputPermutesOutputDataTypesHaveDifferentCount;
            }

            if (majorHistoryValue is null)
            {
                return Strings.EquationStorageMajorHistoryMissed;
            }

            if (minorHistoryValue is null)
            {
                return Strings.EquationStorageMinorHistoryMissed;
            }

            if (revisionHistoryValue is null)
            {
                return Strings.EquationStorageRevisionHistoryMissed;
            }

            if (authorHistoryValue is null)
            {
                return Strings.EquationStorageAuthorHistoryMissed;
            }

            // Both time halves share one message because either missing one makes history times
            // impossible to build.
            if (timeLowHistoryValue is null || timeHighHistoryValue is null)
            {
                return Strings.EquationStorageTimeHistoryParsingFailed;
            }

            if (majorHistoryValue.Length != minorHistoryValue.Length
                || majorHistoryValue.Length != revisionHistoryValue.Length
                || majorHistoryValue.Length != authorHistoryValue.Length
                || majorHistoryValue.Length != timeLowHistoryValue.Length
                || majorHistoryValue.Length != timeHighHistoryValue.Length)
            {
                return Strings.EquationStorageMajorMinorRevisionAuthorTtimeHistoryHaveDifferentCount;
            }

            return string.Empty;
        }

        /// <summary>
        /// Any exception from the conversion is swallowed and reported as false, with time set to
        /// default(DateTime).
        /// </summary>
        private static bool TryGetTime(int? timeLow, int? timeHigh, out DateTime time)
        {
            if (timeLow.HasValue && timeHigh.HasValue)
            {
                try
                {
                    time = XmlContentCorrector.doubleInt2time(timeLow.Value, timeHigh.Value);
                    return true;
                }
                catch
                {
                }
            }

            time = default(DateTime);
            return false;
        }

        private void SetScalarProperties(int majorValue, int minorValue, string authorValue, string revisionTextValue, DateTime timeValue)
        {
            // Each field is filled only while it still holds its initial value. For example, a
            // version of 0.0 becomes 2.5 from Major 2 and Minor 5, while a version already set to
            // 1.3 is kept.
            if (this.version.Major == 0 && this.version.Minor == 0)
            {
                this.version = new Version(majorValue, minorValue);
            }

            if (this.author == string.Empty)
            {
                this.author = authorValue;
            }

            if (this.revision == string.Empty)
            {
                this.revision = revisionTextValue;
            }

            if (this.time == DateTime.MinValue)
            {
                this.time = timeValue;
            }
        }

        private void GetArrayedProperty()
        {
            // Returns early only when both lists already hold items; if either is empty the
            // provider is read again.
            if (this.outputChannels.Value.Count != 0 && this.history.Value.Count != 0)
            {
                return;
            }

            // A non-blank returned string is the provider's error, turned into an exception before
            // any property is used.
            string errorString = this.Provider.GetProperties(string.Empty, PropertyKind.Arrayed, out var properties);
            if (!string.IsNullOrWhiteSpace(errorString))
            {
                throw new LabCalcException(string.Format(Strings.EquationStorageReadPropertiesFailedReason, errorString), ConsoleExitCode.UnknownException);
            }

            string[] outputNamesValue = null;
            int[] outputDataTypesValue = null;
            string[] outputUnitsValue = null;
            int[] outputPermutesValue = null;
            int[] majorHistoryValue = null;
            int[] minorHistoryValue = null;
            string[] revisionHistoryValue = null;
            string[] authorHistoryValue = null;
            int[] timeLowHistoryValue = null;
            int[] timeHighHistoryValue = null;
            foreach (var value in properties)
            {
                // A value of the wrong array type also ends up null through "as", and validation
                // then reports it as missing.
                if (value.Value is null)
                {
                    continue;
                }

                switch (value.Name)
                {
                    case "OutputName":
                        outputNamesValue = value.Value as string[];
                        break;

                    case "OutputType":
                        outputDataTypesValue = value.Value as int[];
                        break;

                    case "OutputUnit":
                        outputUnitsValue = value.Value as string[];
                        break;

                    case "OutputPermute":
                        outputPermutesValue = value.Value as int[];
                        break;

                    case "HistoryMajor":
                        majorHistoryValue = value.Value as int[];
                        break;

                    case "HistoryMinor":
                        minorHistoryValue = value.Value as int[];
                        break;

                    case "HistoryRevisionString":
                        revisionHistoryValue = value.Value as string[];
                        break;

                    case "HistoryAuth":
                        authorHistoryValue = value.Value as string[];
                        break;

                    case "HistoryTimeLow":
                        timeLowHistoryValue = value.Value as int[];
                        break;

                    case "HistoryTimeHigh":
                        timeHighHistoryValue = value.Value as int[];
                        break;
                }
            }

            string arrayedErrors = ValidateArrayedProperties(outputNamesValue, outputUnitsValue, outputPermutesValue, outputDataTypesValue, majorHistoryValue, minorHistoryValue, revisionHistoryValue, authorHistoryValue, timeLowHistoryValue, timeHighHistoryValue);
            if (!string.IsNullOrWhiteSpace(arrayedErrors))
            {
                throw new LabCalcException(string.Format(Strings.EquationStorageReadPropertiesFailedReason, arrayedErrors), ConsoleExitCode.UnknownException);
            }

            this.SetArrayedProperties(outputNamesValue, outputUnitsValue, outputPermutesValue, outputDataTypesValue, majorHistoryValue, minorHistoryValue, revisionHistoryValue, authorHistoryValue, timeLowHistoryValue, timeHighHistoryValue);
        }

        private void SetArrayedProperties(
            string[] outputNamesValue,
            string[] outputUnitsValue,
            int[] outputPermutesValue,
            int[] outputDataTypesValue,
            int[] majorHistoryValue,
            int[] minorHistoryValue,
            string[] revisionHistoryValue,
            string[] authorHistoryValue,
            int[] timeLowHistoryValue,
            int[] timeHighHistoryValue)
        {
            // Index i reads the same position in all four output arrays, so for i = 1 the channel
            // takes names[1], types[1], units[1] and permutes[1]. The integer casts to the enums
            // do no range check.
            if (this.outputChannels.Value.Count == 0)
            {
                for (int i = 0; i < outputNamesValue.Length; i++)
                {
                    var type = (DataType)outputDataTypesValue[i];
                    PatternPermutationType permute = (PatternPermutationType)outputPermutesValue[i];
                    this.outputChannels.Value.Add(new OutputChannel(outputNamesValue[i], type,  outputUnitsValue[i], permute));
                }
            }

            if (this.history.Value.Count == 0)
            {
                for (int i = 0; i < majorHistoryValue.Length; i++)
                {
                    // Unlike TryGetTime, a conversion exception here is not caught and propagates
                    // to the History or OutputChannels caller.
                    DateTime timeValue = XmlContentCorrector.doubleInt2time(timeLowHistoryValue[i], timeHighHistoryValue[i]);
                    this.history.Value.Add(new EquationStorageRevision(new Version(majorHistoryValue[i], minorHistoryValue[i]), revisionHistoryValue[i], authorHistoryValue[i], timeValue));
                }
            }
        }
    }
}
