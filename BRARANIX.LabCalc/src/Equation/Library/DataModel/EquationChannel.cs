/*
 * Models one channel of an equation library, keeping its unit, data type, permutation type, tags,
 * storage history and the entities it depends on. Values are loaded from an IEquationAccessor
 * provider through Bind and Refresh, and setters write them back through SavePropertyToProvider
 * whenever a provider is attached. Dependencies are resolved by InitializeDependencies, which
 * walks the channel's own name for pattern channels, then its whole condition tree, then the
 * section control vector, and fills the shared lazy lists and dependencyErrors. The
 * dependenciesResolvedValue flag caches a successful resolution. Renaming, a reload in Refresh or
 * a new Bind clears it, so the next read of a dependency property resolves everything again.
 */
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Settings;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.Equation.Library.Parsers;
using BRARANIX.LabCalc.Equation.Library.Storage;
using BRARANIX.LabCalc.TestData.Cache;
using BRARANIX.LabCalc.TestData.DataModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace BRARANIX.LabCalc.Equation.Library.DataModel
{
    /// <summary>
    /// A channel whose child entities are conditions. Most getters call Refresh first, so stored
    /// values are reloaded whenever the synchronization state is not OK.
    /// </summary>
    public class EquationChannel : EquationStorageEntity
    {
        #region Lazy Initialized Fields
        /// <summary>
        /// All channels this one depends on: pattern channels from the name, section channels
        /// matched by the name's pattern regex, channels used in condition equations or logical
        /// expressions, and the section control vector. Each entry is added only if it is not
        /// already present, so there are no duplicates.
        /// </summary>
        private readonly Lazy<List<EquationChannel>> childrenChannels = new Lazy<List<EquationChannel>>();

        /// <summary>
        /// Functions used by condition equations and logical expressions. GetFunctionFromConditions
        /// fills it, and a full InitializeDependencies run empties it.
        /// </summary>
        private readonly Lazy<List<Function>> childrenFunctions = new Lazy<List<Function>>();

        /// <summary>
        /// Channels resolved from PatternChannelsIdentifier. Each one is also added to
        /// childrenChannels.
        /// </summary>
        private readonly Lazy<List<EquationChannel>> patternChannels = new Lazy<List<EquationChannel>>();

        private readonly Lazy<List<string>> storageLocationHistory = new Lazy<List<string>>();
        #endregion

        #region Fields
        /// <summary>
        /// Built from Children on the first successful read of Conditions and kept after that. A
        /// failed read does not cache its fallback.
        /// </summary>
        private EquationCollection<EquationCondition> conditions;

        /// <summary>
        /// One list instance shared by every out parameter and by DependencyErrors. Clearing it at
        /// the start of a resolution also clears what earlier callers hold.
        /// </summary>
        private List<string> dependencyErrors = new List<string>();

        /// <summary>
        /// Null until PatternChannelsIdentifier is first read. It is rebuilt on the next read after
        /// nameChanged is set.
        /// </summary>
        private List<string> patternChannelsIdentifier;

        /// <summary>
        /// Null means not yet known. Refresh and Bind fill it from a stored "Tags" property, and
        /// the Tags getter otherwise fills it from hashtags in Description.
        /// </summary>
        private HashSet<string> usedTags;

        /// <summary>
        /// Parser error from the last identifier parse. When it is non-empty, the identifier list
        /// is left empty.
        /// </summary>
        private string errorPatternChannels;

        private string unit = string.Empty;

        private DataType dataType;

        /// <summary>
        /// True only after an InitializeDependencies pass that ended with no errors. While it is
        /// true, later calls return the cached lists at once.
        /// </summary>
        private bool dependenciesResolvedValue;

        private PatternPermutationType permutationType;

        /// <summary>
        /// Set by the Name setter and by every Refresh reload. It makes the next
        /// PatternChannelsIdentifier read parse the name again.
        /// </summary>
        private bool nameChanged;

        public bool IsVirtualChannel;
        #endregion

        /// <summary>
        /// Builds a standalone channel with no provider, so setters change only the fields and
        /// Refresh never reloads.
        /// </summary>
        public EquationChannel(string name, Core core) : this((IEquationAccessor)null, core)
        {
            Provider = null;
            Name = name;
            // The history is set to a single fixed entry here, because there is no provider to
            // supply a stack of storages.
            StorageLocationHistory = new string[] { "Demo.xml" };
        }

        internal EquationChannel(string uri, IEquationAccessor equationLib, Core core) : this(equationLib, core)
        {
            Bind(uri, equationLib);
        }

        private EquationChannel(IEquationAccessor equationLib, Core core) : base(equationLib, core)
        {
        }

        public string ChannelNameInVb { get; set; } = string.Empty;

        #region Properties
        public List<string> DependencyErrors => dependencyErrors;

        /// <summary>
        /// Runs dependency resolution and reports whether it succeeded. The errors list filled here
        /// is dropped; the messages can still be read afterwards through DependencyErrors.
        /// </summary>
        public bool Valid
        {
            get
            {
                List<string> errors = new List<string>();
                InitializeDependencies(out errors);

                return dependenciesResolvedValue;
            }
        }

        public IList<EquationChannel> ChildrenChannels
        {
            get
            {
                // The out argument is the field itself, so the field ends up pointing at the same
                // list that InitializeDependencies used.
                InitializeDependencies(out dependencyErrors);
                return new ReadOnlyCollection<EquationChannel>(childrenChannels.Value);
            }
        }

        /// <summary>
        /// Builds the reverse dependencies from the stored "EntityUsing" property, a string array
        /// of URIs. Each URI is turned into an entity. A section contributes all of its channels, a
        /// channel contributes itself, and URIs that resolve to null are skipped. Nothing is added
        /// twice.
        /// </summary>
        public IList<EquationChannel> ReferencedByChannels
        {
            get
            {
                Refresh();
                List<EquationChannel> rtnVal = new List<EquationChannel>();
                EquationPropertyValue[] equationPropertyValueList = new EquationPropertyValue[0];
                EquationPropertyValue equationPropertyValueReferencedBy = null;

                Provider.GetProperties(this.Uri, PropertyKind.All, out equationPropertyValueList);
                foreach (EquationPropertyValue item in equationPropertyValueList)
                {
                    // If several properties share this name, the last one found wins.
                    if (item.Name == "EntityUsing")
                    {
                        equationPropertyValueReferencedBy = item;
                    }
                }
                // With no "EntityUsing" property at all, the result is an empty list.
                if (equationPropertyValueReferencedBy == null)
                {
                    return rtnVal;
                }
                string[] returnList = equationPropertyValueReferencedBy.Value as string[];
                foreach (string s in returnList)
                {
                    EquationStorageEntity eqSE = EquationStorageEntity.GetInstanceByUri(s, this.Provider, this.Core);
                    if (eqSE != null)
                    {
                        // A section that references this channel counts as a reference from every
                        // channel in that section.
                        if (eqSE.EntityType == EquationEntity.Section)
                        {
                            foreach (EquationChannel eqCh in (eqSE as EquationSection).Channels)
                            {
                                if (!rtnVal.Contains(eqCh))
                                {
                                    rtnVal.Add(eqCh);
                                }
                            }
                        }
                        else if (eqSE is EquationChannel eqCh)
                        {
                            Console.WriteLine(eqCh.IsPatterned.ToString() + " " + eqCh.IsDependent.ToString());
                            if (!rtnVal.Contains(eqCh))
                            {
                                rtnVal.Add(eqCh);
                            }
                        }
                    }
                }
                return rtnVal;
            }
        }

        /// <summary>
        /// Resolves dependencies if needed, then walks the condition tree and adds the functions it
        /// finds. Functions are added only if missing, so reading this repeatedly does not create
        /// duplicates. Any exception turns into an empty list.
        /// </summary>
        public IList<Function> ChildrenFunctions
        {
            get
            {
                Refresh();
                try
                {
                    InitializeDependencies(out dependencyErrors);
                    // This is the same list instance that GetFunctionFromConditions fills on the
                    // next line, so the read-only wrapper includes those functions too.
                    var rtnList = childrenFunctions.Value;
                    GetFunctionFromConditions(this.Conditions);

                    return new ReadOnlyCollection<Function>(rtnList);
                }
                catch (Exception)
                {
                    // The failure path returns a new, writable, empty list instead of a read-only
                    // wrapper.
                    return new List<BRARANIX.LabCalc.Equation.Library.Parsers.Function>();
                }
            }
        }

        /// <summary>
        /// Get the list of EquationConditions for this EquationChannel.
        /// </summary>
        /// <returns>The list of EquationConditions.</returns>
        public EquationCollection<EquationCondition> Conditions
        {
            get
            {
                try
                {
                    // Refresh runs first so Children reflects stored state before the collection
                    // is built the first time.
                    this.Refresh();
                    if (conditions == null)
                    {
                        conditions = new EquationCollection<EquationCondition>(this.Children);
                    }
                    return conditions;
                }
                catch (Exception)
                {
                    // The fallback is a new collection built from this channel. It is not cached,
                    // so the next read tries again.
                    return new EquationCollection<EquationCondition>(this);
                }
            }
        }

        /// <summary>
        /// Get/Set the Data Type for this EquationChannel instance.
        /// </summary>
        /// <returns>The DataType of this EquationChannel.</returns>
        public DataType DataType
        {
            get
            {
                Refresh();
                return dataType;
            }
            // With a provider, the value is written to storage first, as an Int32 property named
            // "DataType", and then kept in the field. Without a provider, only the field changes.
            set
            {
                if (Provider != null)
                {
                    SavePropertyToProvider("DataType", false, DataType.Int32, value);
                }
                dataType = value;
            }
        }

        /// <summary>
        /// Get the EquationEntity type of this instance.
        /// It is a helper method to aids program flow thus not
        /// having to do a cast to to determine the type of the
        /// object being used.
        /// </summary>
        /// <returns>The EquationEntity type.</returns>
        public override EquationEntity EntityType => EquationEntity.Channel;

        public override EquationEntity ChildType => EquationEntity.Condition;

        /// <summary>
        /// Reading ChildrenChannels can trigger a full dependency resolution.
        /// </summary>
        public bool IsDependent => ChildrenChannels?.Count > 0;

        /// <summary>
        /// True if any pattern channels were resolved, or if pattern identifiers were already
        /// parsed. Reading PatternChannels refreshes and resolves first.
        /// </summary>
        public bool IsPatterned => PatternChannels?.Count > 0 || patternChannelsIdentifier?.Count > 0;

        public override string Name
        {
            get => base.Name;
            // Null, empty and whitespace names are rejected. A valid name marks the identifiers
            // for re-parsing and forces dependencies to be recomputed on the next access.
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    throw new LabCalcException(Strings.NameSetterFailedValueShouldNotBeEmpty, ConsoleExitCode.UnknownException);
                }
                base.Name = value;
                nameChanged = true;
                dependenciesResolvedValue = false;
            }
        }

        public override string Description
        {
            get => base.Description;
            set
            {
                // Clearing the cache makes Tags re-parse hashtags from the new description, unless
                // a later Refresh loads a stored "Tags" property first.
                usedTags = null;
                base.Description = value;
            }
        }

        /// <summary>
        /// Resolution errors here are only traced, and whatever was collected so far is returned.
        /// </summary>
        public IList<EquationChannel> PatternChannels
        {
            get
            {
                Refresh();
                try
                {

                    InitializeDependencies(out dependencyErrors);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.Message);
                }
                return new ReadOnlyCollection<EquationChannel>(patternChannels.Value);
            }
        }

        public IList<string> PatternChannelsIdentifier
        {
            get
            {
                try
                {
                    // The identifiers are rebuilt after a rename or a reload, and on first use.
                    // Otherwise the parsed list is reused.
                    if (nameChanged || patternChannelsIdentifier == null)
                    {
                        // A fresh list is assigned before parsing, so a parse error or exception
                        // leaves it empty rather than stale.
                        patternChannelsIdentifier = new List<string>();
                        InitializePatternChannelsIdentifier();
                        // Reached only if parsing did not throw. After a throw, the next read
                        // tries again.
                        nameChanged = false;
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.Message);
                }
                return new ReadOnlyCollection<string>(patternChannelsIdentifier);
            }
            // Replaces the contents of the existing list in place, so the field must already exist
            // from an earlier read. The next rename or reload rebuilds the list from the name and
            // discards these values.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                this.patternChannelsIdentifier.Clear();
                this.patternChannelsIdentifier.AddRange(value);
            }
        }

        /// <summary>
        /// Allowed values depend on IsPatterned. All, OneToOne and Inherited require a patterned
        /// channel, and None requires a channel that is not patterned. For example, a channel whose
        /// name yields at least one pattern identifier rejects None with a LabCalcException.
        /// </summary>
        public PatternPermutationType PermutationType
        {
            get
            {
                Refresh();
                return permutationType;
            }
            set
            {
                // Checking IsPatterned may refresh and resolve dependencies before the value is
                // accepted.
                if ((value == PatternPermutationType.All) || value == PatternPermutationType.OneToOne)
                {
                    if (!this.IsPatterned)
                    {
                        throw new LabCalcException(string.Format(Strings.SetPermutationTypeFailedNotValidForNonPatternedOrInDeppendendChannel, Enum.GetName(typeof(PatternPermutationType), value)), ConsoleExitCode.UnknownException);
                    }
                }
                if (value == PatternPermutationType.Inherited && !IsPatterned)
                {
                    throw new LabCalcException(string.Format(Strings.SetPermutationTypeFailedNotValidForNonPatternedOrDependentChannel, Enum.GetName(typeof(PatternPermutationType), value)), ConsoleExitCode.UnknownException);
                }
                if (value == PatternPermutationType.None && this.IsPatterned)
                {
                    throw new LabCalcException(string.Format(Strings.SetPermutationTypeFailedNotValidForPatternedChannel, Enum.GetName(typeof(PatternPermutationType), value)), ConsoleExitCode.UnknownException);
                }
                // The value is stored as an Int32 property named "Permute", and only after all
                // checks have passed.
                if (Provider != null)
                {
                    SavePropertyToProvider("Permute", false, DataType.Int32, value);
                }
                permutationType = value;
            }

        }

        /// <summary>
        /// Section is the parent entity cast to EquationSection. It is null when the parent is
        /// missing or is not a section.
        /// </summary>
        public EquationSection Section
        {
            get
            {
                Refresh();
                return Father as EquationSection;
            }
            set => Father = value;
        }

        public IList<string> StorageLocationHistory
        {
            get
            {
                Refresh();
                return new ReadOnlyCollection<string>(storageLocationHistory.Value);
            }
            // Copies the given values into the lazy list and keeps no reference to the caller's
            // array.
            private set
            {
                List<string> sourceHistory = storageLocationHistory.Value;
                sourceHistory.Clear();
                sourceHistory.AddRange(value);
            }
        }

        /// <summary>
        /// Get a list of the hashtags tags names used by this equation channel.
        ///  Channels created during import have a tags property that overrides 
        ///  the Description property when calling the Tags property.
        /// </summary>
        /// <returns>An IReadOnlyList of the hashtag names.</returns>
        public IList<string> Tags
        {
            // Tags are looked up in this order: the cached set, then a "Tags" property loaded by
            // Refresh, then hashtags parsed from Description. Each call returns a new list. The
            // HashSet removes duplicate tags and does not keep them in a fixed order.
            get
            {
                if (usedTags != null)
                {
                    return usedTags.ToList();
                }
                else
                {
                    if (Provider != null)
                    {
                        Refresh();
                        // If the stored properties held no "Tags" entry, or the entity was already
                        // in sync, usedTags is still null at this point, so the hashtags are parsed
                        // from Description below, as without a provider.
                        if (usedTags != null)
                        {
                            return usedTags.ToList();
                        }
                    }
                    string[] usedHashTagsTemp;
                    Tuple<int, int>[] locationsTemp;
                    // Only the tag names are used; the location output is ignored.
                    HashtagParser.Parse(this.Description, out usedHashTagsTemp, out locationsTemp);
                    // The parsed set is cached, so later reads skip parsing until Description is
                    // set again.
                    usedTags = new HashSet<string>(usedHashTagsTemp);
                    return usedTags.ToList();
                }
            }
        }
        public string Unit
        {
            get
            {
                Refresh();
                return unit;
            }
            set
            {
                // Null is rejected, but an empty string is accepted.
                if (value == null)
                {
                    throw new ArgumentNullException();
                }

                if (Provider != null)
                {
                    SavePropertyToProvider("Unit", false, DataType.String, value);
                }
                unit = value;

            }
        }

        #endregion

        #region Methods
        #region Object
        public override string ToString()
        {
            if (Provider != null)
            {
                var eqConnection = Provider.Connection;
            }

            // A channel "Flow" in a section "S1" gives "[Channel] S1:Flow". With no section, it
            // gives "[Channel] :Flow".
            return ("[" + EntityType.ToString() + "] " + Section?.Name + ":" + this.Name);
        }

        #endregion

        #region Override EquationStorageEntryMethods
        /// <summary>
        /// Does nothing while dependencies are banned or while the DoNotCallRefresh counter is
        /// above zero. Otherwise it reloads from the provider only when the synchronization state
        /// is not OK.
        /// </summary>
        internal override void Refresh()
        {
            if (EquationStorageEntity.BanDependencies || EquationStorageEntity.DoNotCallRefresh > 0)
            {
                return;
            }

            if (SynchronizationState != SynchronizationStatus.OK)
            {
                // The state is set to OK before loading, so any nested Refresh during the reload
                // returns at the check above instead of loading again.
                SynchronizationState = SynchronizationStatus.OK;
                // A reload can change the name, so the pattern identifiers are marked for
                // re-parsing.
                nameChanged = true;

                try
                {
                    if (this.Provider != null)
                    {
                        EquationPropertyValue[] tmpPropertyValues;

                        var status = this.Provider.GetProperties(
                            this.Uri,
                            PropertyKind.All,
                            out tmpPropertyValues);

                        // A non-empty status is a provider error. The cached fields keep their old
                        // values, and because the state is already OK, nothing is reloaded until
                        // the state changes again.
                        if (!string.IsNullOrEmpty(status))
                        {
                            return;
                        }
                        else if (tmpPropertyValues == null ||
                            tmpPropertyValues.Count() <= 0)
                        {
                            return;
                        }
                        else
                        {
                            // Reloaded values can change the dependencies, so the next dependency
                            // read resolves them again.
                            dependenciesResolvedValue = false;
                            // The overload taking property values handles the shared properties.
                            // The loop below then picks out the channel-specific ones.
                            this.Refresh(tmpPropertyValues);

                            foreach (EquationPropertyValue tempPropertyValue in tmpPropertyValues)
                            {
                                switch (tempPropertyValue.Name)
                                {
                                    case "Unit":
                                        unit = tempPropertyValue.Value.ToString();
                                        break;
                                    case "DataType":
                                        var dataTypeInt = Convert.ToInt32(tempPropertyValue.Value);
                                        dataType = (DataType)dataTypeInt;
                                        break;
                                    case "Permute":
                                        var permutationTypeInt = Convert.ToInt32(tempPropertyValue.Value);
                                        permutationType = (PatternPermutationType)permutationTypeInt;
                                        break;
                                    case "Tags":
                                        // A stored "Tags" property replaces the whole set and
                                        // takes priority over hashtags in Description.
                                        usedTags = new HashSet<string>();
                                        usedTags.UnionWith((string[])tempPropertyValue.Value);
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion
        #region Import and Module Population
        /// <summary>
        /// This function parses the equation and name of the channel, of the object's Equation and Name property,
        /// and adds all identified Channel entities associated with this EquationChannel to the children list.
        /// </summary>
        internal void InitializeDependencies(out List<string> errors)
        {
            // Resolves all dependencies in a fixed order: clear the lists, read pattern channels
            // from the name, refresh every descendant entity, walk the conditions, then add the
            // section control vector. The early returns leave the lists and the flag unchanged.
            // The errors out parameter always receives the shared dependencyErrors list.
            try
            {
                if (EquationStorageEntity.BanDependencies)
                {
                    errors = this.dependencyErrors;
                    return;
                }

                if (dependenciesResolvedValue)
                {
                    errors = this.dependencyErrors;
                    return;
                }

                // Reading Value creates each list if needed, so the lists always exist after this
                // step.
                childrenChannels?.Value?.Clear();
                patternChannels?.Value?.Clear();
                childrenFunctions?.Value?.Clear();

                // The shared list is emptied in place, so references handed out earlier see it
                // empty too.
                dependencyErrors.Clear();

                this.AddDependenciesFromChannelName();

                List<EquationStorageEntity> entities = new List<EquationStorageEntity>();
                // Descendants are refreshed before their equations, logical expressions and
                // pattern channels are read below.
                ELReusableOperations.GetAllChildren(this, entities);

                foreach (var conditionEntity in entities)
                {
                    conditionEntity.Refresh();
                }

                if (this.Conditions != null)
                {
                    this.AddDependenciesFromConditions(this.Conditions);
                }

                this.AddDependenciesFromSectionControlVector();

                errors = this.dependencyErrors;
            }
            catch (Exception ex)
            {
                // An exception at any step ends the pass. Its message is recorded alongside any
                // errors already collected, and the lists keep only what was gathered before it.
                dependenciesResolvedValue = false;
                this.dependencyErrors.Add(ex.Message);
                errors = this.dependencyErrors;
            }

            // Errors collected without an exception, such as an unresolved pattern identifier,
            // also keep the flag false. The next access therefore runs the whole resolution again.
            if (this.dependencyErrors.Count > 0)
            {
                dependenciesResolvedValue = false;
                errors = this.dependencyErrors;
                return;
            }
            dependenciesResolvedValue = true;
        }

        /// <summary>
        /// Adds a child only if it is missing. The next full resolution clears it unless the
        /// channel is found again.
        /// </summary>
        internal void AddChildrenChannelInternal(EquationChannel channel)
        {
            if (childrenChannels.Value.Contains(channel))
            {
                return;
            }

            childrenChannels.Value.Add(channel);
        }

        private void InitializePatternChannelsIdentifier()
        {
            // The parser is created for the provider's connection, or for an empty connection
            // string when there is no provider.
            IExpressionParser expressionParser = BRARANIX.LabCalc.Environment.Core.ExpressionParserFactory.CreateExpressionParser(
                this.Core,
                this.Provider?.Connection ?? string.Empty);

            // The name is parsed as a qualified expression, using the literal "Section" as the
            // section part.
            string fineGrainExpression = $"Section{Constants.EL.Separators.SectionAndChannel}{Name}";
            errorPatternChannels = expressionParser.Parse(fineGrainExpression, true);

            // After a parse error, no identifiers are added and the error stays in
            // errorPatternChannels.
            if (!string.IsNullOrWhiteSpace(errorPatternChannels))
            {
                return;
            }

            if (patternChannelsIdentifier.Count > 0)
            {
                patternChannelsIdentifier.Clear();
            }

            // Each pattern channel the parser reports becomes an identifier. For example, a
            // channel P in section S gives S, then the section/channel separator, then P.
            foreach (ParserChannel patternChannel in expressionParser.UsedPatternChannels)
            {
                patternChannelsIdentifier.Add(
                    $"{patternChannel.Section.Name}" +
                    $"{Constants.EL.Separators.SectionAndChannel}" +
                    $"{patternChannel.Name}");
            }
        }

        /// <summary>
        /// Loads the stack of storages for the URI. A non-empty result string is thrown as a
        /// LabCalcException.
        /// </summary>
        private void InitializeStorageLocationHistory(string uriValue)
        {
            string result = this.Provider.GetStackOfStorages(uriValue, out string[] storages);

            if (!string.IsNullOrWhiteSpace(result))
            {
                throw new LabCalcException(
                    string.Format(Strings.EquationStorageSetPropertyFailedReason, result),
                    ConsoleExitCode.UnknownException);
            }

            StorageLocationHistory = storages;
        }

        /// <summary>
        /// This function parses the name of the channel, of the object's Name property,
        /// and adds all identified Channel entities associated with this EquationChannel to the children list.
        /// </summary>
        private void AddDependenciesFromChannelName()
        {
            // Find all pattern channels
            if (PatternChannelsIdentifier == null)
            {
                return; // Ok - channel does not contain pattern based channel identifiers in the channel name
            }

            // Resolves each pattern identifier to a channel and adds it to both the pattern and
            // child lists. Identifiers that do not resolve become dependency errors. If the name
            // gives a pattern regex, every other channel in the section whose name matches it, and
            // contains no braces, also becomes a child.
            List<EquationChannel> extractedChannel = new List<EquationChannel>();
            // Have a copy of the current patternChildren list.
            EquationChannel[] removePatternChannel = patternChannels.Value.ToArray();

            foreach (var patternChannelIdentifier in PatternChannelsIdentifier)
            {
                // Get instance uses GetChannel function which extracts the section
                // from the pattern channel identifier section and channel name
                EquationChannel patternChannel = GetEquationChannel(patternChannelIdentifier);

                // An unresolved identifier is recorded and skipped, so the remaining identifiers
                // are still resolved.
                if (patternChannel == null)
                {
                    string patternChannelInstanceFailedMessage = string.Format(
                        Strings.EquationDataModel_FailedToGetInstance_,
                        patternChannelIdentifier,
                        nameof(PatternChannels));

                    dependencyErrors.Add(patternChannelInstanceFailedMessage);
                    continue;
                }

                extractedChannel.Add(patternChannel);
                if (!patternChannels.Value.Contains(patternChannel))
                {
                    patternChannels.Value.Add(patternChannel);
                }

                if (!childrenChannels.Value.Contains(patternChannel))
                {
                    childrenChannels.Value.Add(patternChannel);
                }
            }

            // Fail if an earlier pattern channel is no longer in the pattern list.
            foreach (var channel in removePatternChannel)
            {
                // A throw here is caught by InitializeDependencies and recorded as a dependency
                // error.
                if (!extractedChannel.Contains(channel))
                {
                    throw new LabCalcException(string.Format(Strings.FineGrainAPI_Channel_does_not_present_in_the_pattern_list, channel.Name, this.Name), ConsoleExitCode.UnknownException);
                }
            }

            // Generate Regular Expression from pattern identifiers
            Regex regexPatternMatch = GenerateRegExFromChannel.RegExFromPatternedChannelName(Name, PatternChannelsIdentifier);
            // Without a regex, only the explicitly resolved pattern channels count as children.
            if (regexPatternMatch == null)
            {
                return; // Not a patterned channel - go home!
            }

            foreach (EquationChannel channel in Section?.Channels)
            {
                // Names with braces are skipped, so other patterned template channels never become
                // children through the regex.
                if (channel != null && channel != this &&
                    regexPatternMatch.IsMatch(channel.Name) &&
                    !channel.Name.Contains("{") &&
                    !channel.Name.Contains("}"))
                {
                    if (!childrenChannels.Value.Contains(channel))
                    {
                        childrenChannels.Value.Add(channel);
                    }
                }
            }
        }

        /// <summary>
        /// The section's control vector is added as a child when the channel has a section and the
        /// section has one.
        /// </summary>
        private void AddDependenciesFromSectionControlVector()
        {
            EquationChannel svChannel = Section?.SectionControlVector;
            if (svChannel == null)
            {
                return;
            }

            if (!childrenChannels.Value.Contains(svChannel))
            {
                childrenChannels.Value.Add(svChannel);
            }
        }

        /// <summary>
        /// Walks the condition tree depth-first. It collects child channels from each equation and
        /// logical expression and records every invalid expression, every unknown pattern channel
        /// and every error a condition carries.
        /// </summary>
        private void AddDependenciesFromConditions(EquationCollection<EquationCondition> conditionCollection)
        {
            if (conditionCollection == null)
            {
                return;
            }

            foreach (EquationCondition condition in conditionCollection)
            {
                if (condition == null) continue;

                // An invalid equation is recorded, but any channels it yielded are still added
                // below.
                if (condition.EquationType == EquationExpressionType.Invalid)
                {
                    string msg = string.Format(Strings.EquationDataModel_InvalidEquationExpression_, condition.Uri, condition.Equation, condition.EquationExpressionError);
                    dependencyErrors.Add(msg);
                }
                if (condition.EquationChildrenChannels != null && condition.EquationChildrenChannels.Count > 0)
                {
                    foreach (BRARANIX.LabCalc.Equation.Library.DataModel.EquationChannel ch in condition.EquationChildrenChannels)
                    {
                        if (!childrenChannels.Value.Contains(ch))
                        {
                            childrenChannels.Value.Add(ch);
                        }
                    }
                }

                // Check Condition Logical Expression
                if (condition.ConditionType == EquationConditionType.Invalid &&
                    !string.IsNullOrWhiteSpace(condition.EquationConditionError))
                {
                    // Unlike the equation check, an invalid logical expression is recorded only
                    // when its error text is non-empty.
                    string msg = string.Format(Strings.EquationDataModel_InvalidLogicalExpression_, condition.Uri, condition.LogicalExpression, condition.EquationConditionError);
                    dependencyErrors.Add(msg);
                }

                if (condition.LogicalExpressionChildrenChannels != null && condition.LogicalExpressionChildrenChannels.Count > 0)
                {
                    foreach (BRARANIX.LabCalc.Equation.Library.DataModel.EquationChannel ch in condition.LogicalExpressionChildrenChannels)
                    {
                        if (!childrenChannels.Value.Contains(ch))
                        {
                            childrenChannels.Value.Add(ch);
                        }
                    }
                }

                // Check Pattern Channels
                if (condition.PatternChannels != null && condition.PatternChannels.Count > 0)
                {
                    // Pattern channels used in a condition must be among the channel's own pattern
                    // channels, which were resolved from the name just before this walk. Any other
                    // one marks the condition invalid.
                    foreach (EquationChannel patternChannel in condition.PatternChannels)
                    {
                        if (patternChannels.Value.Contains(patternChannel) == false)
                        {
                            string failMessage = string.Format(
                                Strings.FineGrainAPI_Channel_does_not_present_in_the_pattern_list,
                                patternChannel.Name,
                                this.Name,
                                condition.Name);

                            condition.ConditionType = EquationConditionType.Invalid;
                            dependencyErrors.Add(failMessage);
                        }
                    }
                }
                // Set the errors from this condition
                if (condition.conditionErrors.Count > 0)
                {
                    // The condition's errors are moved here and then cleared, so a later pass does
                    // not report them twice.
                    dependencyErrors.AddRange(condition.conditionErrors);
                    condition.conditionErrors.Clear();
                }

                // Skip to the children of the Condition.
                if (condition.Conditions != null && condition.Conditions.Count > 0)
                {
                    // Nested conditions are handled by recursion, so the walk is as deep as the
                    // nesting.
                    AddDependenciesFromConditions(condition.Conditions);
                }
            }
        }

        /// <summary>
        /// Mirrors the condition walk but collects functions. Errors added here do not change
        /// dependenciesResolvedValue, which was already set before this walk, and exceptions are
        /// swallowed.
        /// </summary>
        private void GetFunctionFromConditions(EquationCollection<EquationCondition> conditionCollection)
        {
            try
            {
                if (conditionCollection?.Count > 0)
                {
                    foreach (EquationCondition condition in conditionCollection)
                    {
                        if (condition == null) continue;

                        if (condition.EquationType == EquationExpressionType.Invalid)
                        {
                            // The message uses the name of the Invalid enum value as its error
                            // text, not the condition's own error text.
                            string msg = string.Format(Strings.EquationDataModel_InvalidEquationExpression_, condition.Uri, condition.Equation, EquationExpressionType.Invalid.ToString());
                            dependencyErrors.Add(msg);
                        }

                        if (condition.EquationChildrenFunctions != null && condition.EquationChildrenFunctions.Count > 0)
                        {
                            foreach (BRARANIX.LabCalc.Equation.Library.Parsers.Function func in condition.EquationChildrenFunctions)
                            {
                                if (!childrenFunctions.Value.Contains(func))
                                {
                                    childrenFunctions.Value.Add(func);
                                }
                            }
                        }

                        // Check Condition Logical Expression
                        if (condition.ConditionType == EquationConditionType.Invalid)
                        {
                            // Here any Invalid logical expression is recorded, whether or not it
                            // has error text.
                            dependencyErrors.Add(string.Format(Strings.EquationDataModel_InvalidLogicalExpression_, condition.Uri, condition.LogicalExpression, EquationConditionType.Invalid.ToString()));
                        }

                        if (condition.LogicalExpressionChildrenFunctions != null && condition.LogicalExpressionChildrenFunctions.Count > 0)
                        {
                            foreach (BRARANIX.LabCalc.Equation.Library.Parsers.Function func in condition.LogicalExpressionChildrenFunctions)
                            {
                                if (!childrenFunctions.Value.Contains(func))
                                {
                                    childrenFunctions.Value.Add(func);
                                }
                            }
                        }


                        // Skip to the children of the Condition.
                        if (condition.Conditions != null && condition.Conditions.Count > 0)
                        {
                            GetFunctionFromConditions(condition.Conditions);
                        }
                    }
                }

            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region IEquationEntry Methods
        /// <summary>
        /// Loads the stored properties into the fields. Null property values skip everything,
        /// including the storage history. Permute is applied as stored. If no permutation is set, a
        /// name containing "{" falls back to Inherited. The storage history is loaded last and
        /// throws if the provider reports an error.
        /// </summary>
        protected override void Bind(string uriValue, EquationPropertyValue[] propertyValues)
        {
            dependenciesResolvedValue = false;

             if (propertyValues == null)
            {
                return;
            }

            // The base class binds the common properties first, so Name and the URI are set before
            // the channel fields.
            base.Bind(uriValue, propertyValues);

            PatternPermutationType permType = PatternPermutationType.None;

            foreach (EquationPropertyValue equationProperty in propertyValues)
            {
                if (equationProperty.Value == null)
                {
                    continue;
                }

                switch (equationProperty.Name)
                {
                    case "DataType":
                        // Reading DataType calls Refresh. The stored type is used only while the
                        // channel's type is still Null.
                        if (DataType == DataType.Null)
                        {
                            var dataType = Convert.ToInt32(equationProperty.Value);
                            this.dataType = (DataType)dataType;
                        }
                        break;

                    case "Unit":
                        unit = equationProperty.Value.ToString();
                        break;

                    case "Tags":
                        usedTags = new HashSet<string>();
                        usedTags.UnionWith((string[])equationProperty.Value);
                        break;

                    case "Permute":
                        var permutationtType = Convert.ToInt32(equationProperty.Value);
                        permutationType = (PatternPermutationType)permutationtType;
                        break;

                    case "Name":
                        // For example, a stored name "Flow{P}" sets the Inherited fallback. It is
                        // applied after the loop only if no non-None Permute was loaded.
                        if (equationProperty.Value.ToString().Contains("{"))
                        {
                            permType = PatternPermutationType.Inherited;
                        }
                        break;
                    default:
                        break;
                }
            }

            // PermutationType goes through the getter and its Refresh, while the fallback is
            // written straight into the field.
            if (this.PermutationType == PatternPermutationType.None && permType != PatternPermutationType.None)
            {
                this.permutationType = permType;
            }

            InitializeStorageLocationHistory(uriValue);
        }

        /// <summary>
        /// Saves the base properties, then DataType, Permute and Unit. An exception message is
        /// appended to the base result, so a non-empty string signals failure. Tags and the storage
        /// history are not written here.
        /// </summary>
        protected override string Save()
        {
            string result = String.Empty;
            try
            {
                result = base.Save();

                SavePropertyToProvider("DataType", false, DataType.Int32, dataType);
                SavePropertyToProvider("Permute", false, DataType.Int32, permutationType);
                SavePropertyToProvider("Unit", false, DataType.String, unit);
            }
            catch (Exception ex)
            {
                result += ex.Message;
                return result;
            }
            return result;
        }
        /// <summary>
        /// Fills the channel in one call. Section and Description are set directly. DataType and
        /// Unit go through their setters and are persisted when a provider is attached. The child
        /// channels are replaced, and the functions are replaced only when functions is not null.
        /// childrenChannel must not be null, and neither may unit.
        /// </summary>
        public void SetObject(EquationSection section, IList<EquationChannel> childrenChannel, DataType type, string description, string unit, IList<string> tags, EquationCondition condition, IList<Function> functions)
        {
            this.Section = section;
            // Any full InitializeDependencies run that is not short-circuited by the cached flag
            // clears these lists again.
            this.childrenChannels.Value.Clear();
            this.childrenChannels.Value.AddRange(childrenChannel);
            this.DataType = type;
            // Setting Description clears the cached tags, so Tags parses them again from this
            // text.
            this.Description = description;
            this.Unit = unit;
            if (condition != null)
            {
                // A non-null condition is appended through the Conditions getter, which can
                // refresh the channel and build the collection first.
                this.Conditions.Add(condition);
            }
            if (functions!=null)
            {
                this.childrenFunctions.Value.Clear();
                this.childrenFunctions.Value.AddRange(functions);

            }

        }
        #endregion

        #endregion

    }
}
