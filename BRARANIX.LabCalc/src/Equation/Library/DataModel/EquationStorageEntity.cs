/*
 * Keeps a tree of equation library entities (storage, sections, channels and conditions) in step
 * with an IEquationAccessor store, using a static cache per accessor that maps each URI to one
 * shared instance. GetInstanceByUri fills that cache on demand and hooks each new instance to its
 * father, while Children lists child URIs from the store on first read and then keeps the list.
 * The Name, Description and ReadOnly setters write to the store through SavePropertyToProvider
 * before changing the field. Store calls that report changed URIs pass them to ProcessURIStatuses,
 * which marks statuses and renames, moves or drops cached entities. Attach and Detach bind a
 * locally built tree to a store or unbind it, and the clipboard methods and CopyAsNewChildren copy
 * subtrees between libraries, relinking conditions and section control vectors once every copy
 * exists.
 */
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Environment.Settings;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.Equation.Library.Parsers;
using BRARANIX.LabCalc.Equation.Library.Storage;
using BRARANIX.LabCalc.TestData.Cache;
using BRARANIX.LabCalc.TestData.DataModel;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace BRARANIX.LabCalc.Equation.Library.DataModel
{
    /// <summary>   An Equation library storage entity. </summary>
    public abstract class EquationStorageEntity : IEquatable<EquationStorageEntity>
    {
        #region Private Members

        #region Fields
        /// <summary>
        /// The identifier
        /// </summary>
        private static long globalID;
        /// <summary>
        /// Number taken from the static globalID counter in the constructor, one higher for each
        /// instance created. It is shown by DebugInformation and plays no part in Equals or
        /// GetHashCode, which rely on the URI, accessor, type and name instead.
        /// </summary>
        private readonly long ID;

        /// <summary>
        /// Static, so one value is shared by every entity of every derived type. CopyAsNewChildren
        /// sets it to false before it starts and again in its finally block, so it is false after
        /// any paste, whether the paste succeeded or threw.
        /// </summary>
        protected static bool BanDependencies = false;

        /// <summary>   The officially loaded entities dictionary accessor. </summary>
        private static Dictionary<IEquationAccessor, Dictionary<string, EquationStorageEntity>> _loadedEntitiesDictionary;

        /// <summary>   Do to not call refresh. </summary>
        protected static int DoNotCallRefresh;

        /// <summary>   The children. </summary>
        private EquationCollection<EquationStorageEntity> children;

        /// <summary>   The description. </summary>
        private string description;

        /// <summary>
        /// father of child (in EL structure)
        /// </summary>
        private EquationStorageEntity father;

        /// <summary>   The name. </summary>
        private string name;

        /// <summary>   URI(path to this storage entity in db, for example "/storage/sections"). </summary>
        private string uri;

        /// <summary>   The read only. </summary>
        private string readOnly;

        /// <summary>
        /// Filled while CopyAsNewChildren pastes sections: the key is the URI of a newly pasted
        /// section and the value is "sectionName:channelName" of the source section's control
        /// vector. The pairs are resolved only after all sections and channels exist, because the
        /// target channel may be pasted later than the section that refers to it. Entries are not
        /// cleared after use, and the ContainsKey guard keeps the first value recorded for a URI.
        /// </summary>
        private Dictionary<string, string> scvCollection = new Dictionary<string, string>();

        /// <summary>
        /// Filled by PasteChildrenConditionsRecursive: the key is the URI of a pasted condition
        /// whose source had LinkedTo set, and the value is the name of the linked condition.
        /// CopyAsNewChildren resolves each pair by name once everything is pasted, then clears the
        /// map.
        /// </summary>
        private Dictionary<string, string> linkedToCollection = new Dictionary<string, string>();
        #endregion


        #region Static Properties
        /// <summary>   Gets the loaded entities dictionary. </summary>
        /// <value> The loaded entities dictionary. </value>
        private static Dictionary<IEquationAccessor, Dictionary<string, EquationStorageEntity>> LoadedEntitiesDictionary
        {
            get
            {
                // Created on first use. The outer map is keyed by accessor instance. Each inner
                // map is keyed by URI string with the default case-sensitive comparer, so two URIs
                // that differ only in case are cached as two entries.
                if (_loadedEntitiesDictionary == null)
                {
                    _loadedEntitiesDictionary = new Dictionary<IEquationAccessor, Dictionary<string, EquationStorageEntity>>();
                }

                return _loadedEntitiesDictionary;
            }
        }
        #endregion
        #endregion


        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="EquationStorageEntity"/> class.
        /// </summary>
        /// <param name="equationLib"> IEquationAccessor to work with.</param>
        /// <param name="core">Instance of core.</param>
        protected EquationStorageEntity(IEquationAccessor equationLib, Core core)
        {
            //Set ID
            ID = globalID++;

            // Set fields.
            this.description = string.Empty;
            // Name, Description and ReadOnly start as empty strings, not null, so their getters
            // never return null before binding. An empty name still makes the Uri getter throw
            // until Name is set or Bind supplies one.
            this.name = string.Empty;
            this.readOnly = string.Empty;
            // The accessor may be null for an entity built locally before Attach. Children, the
            // setters, Uri and the cache helpers each branch on whether it is set.
            this.Provider = equationLib;
            this.Core = core;
            // Null means the children have not been read yet. The Children getter fills the list
            // on first access and keeps it.
            this.children = null;

            // New instances start with this state. UpdateStatus replaces a state only with one
            // that compares greater in the enum's order, so later marks can raise the state but
            // never lower it.
            this.SynchronizationState = SynchronizationStatus.OutdatedObjectIdentity;
        }
        #endregion


        #region Properties

        /// <summary>   Gets the child storage entities. </summary>
        /// <value> The child entities. </value>
        public EquationCollection<EquationStorageEntity> Children
        {
            // Builds the child list once and stores it in the field. Every later read returns the
            // same collection without asking the store again, so changes made in the store
            // afterwards arrive only through ProcessURIStatuses or explicit AddInternal and
            // RemoveInternal calls.
            get
            {
                try
                {
                    if (this.children != null)
                    {
                        return this.children;
                    }

                    // The empty collection is stored before the store is queried. While this loop
                    // runs, GetInstanceByUri resolves each child, reaches this entity again as the
                    // child's father and reads its Children. That nested read finds the field
                    // already set and returns the partial list instead of starting the listing a
                    // second time.
                    this.children = new EquationCollection<EquationStorageEntity>(this);
                    // An entity without an accessor holds only the children added to it in memory,
                    // so an empty list is returned for it at once.
                    if (this.Provider == null)
                    {
                        return this.children;
                    }

                    // An accessor whose Connection is blank counts as disconnected. Reading
                    // children from it throws instead of returning an empty list.
                    if (string.IsNullOrWhiteSpace(this.Provider.Connection))
                    {
                        throw new LabCalcException(string.Format(Strings.WithoutConnection_, "IEquationAccessor"), ConsoleExitCode.UnknownException);
                    }

                    UriELHandler uriParser = new UriELHandler(this.Uri);

                    string[] sourceChildrenUris;
                    // The URI parser gives the entity type one level below this URI (for example
                    // sections under a storage), and ListChildren uses it to filter what it
                    // returns.
                    EquationEntity entityToFind = uriParser.ChildEquationEntityType();

                    string errorMessageString = this.Provider.ListChildren(this.Uri, string.Empty, entityToFind, out sourceChildrenUris);

                    // A ListChildren error is only logged to the standard log and the calculation
                    // tracker. The loop below still walks whatever array the call returned.
                    if (!string.IsNullOrWhiteSpace(errorMessageString))
                    {
                        var thisMethodErrorMessage = string.Format(Strings.DataModel_Method0_Uri1_ReturnError2, "ListChildren", this.Uri, errorMessageString);
                        this.Core.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.StandardLocalAndCalculationTracker, thisMethodErrorMessage);
                    }

                    foreach (string uri in sourceChildrenUris)
                    {
                        // Each child is resolved through the shared cache, so an object loaded
                        // earlier is reused and no duplicate is created. A URI that cannot be
                        // resolved stops the whole listing with an exception.
                        EquationStorageEntity child = EquationStorageEntity.GetInstanceByUri(uri, this.Provider, this.Core);
                        if (child == null)
                        {
                            throw new Exception("Cannot create " + uri);
                        }

                        // GetInstanceByUri may already have added the child while hooking it to
                        // its father, so the add is guarded to keep one entry per child.
                        if (!this.children.Contains(child))
                        {
                            this.children.AddInternal(child);
                        }

                        if (child.Father == null || child.Father != this)
                        {
                            // SetFatherInternal changes only the in-memory link and, when the
                            // chain ends in a storage, rebuilds the child's cached URI. Nothing is
                            // written to the store.
                            child.SetFatherInternal(this);
                        }
                    }
                }
                catch(Exception)
                {
                    throw;
                }

                return this.children;
            }
        }

        /// <summary>   Gets the core. </summary>
        /// <value> The core. </value>
        public Core Core { get; private set; }

        /// <summary> Gets or sets the description. </summary>
        /// <value> The description. </value>
        public virtual string Description
        {
            get
            {
                // Refresh is virtual, so a derived type can reload the stored value before the
                // field is returned. The base version does nothing.
                this.Refresh();
                return this.description;
            }

            set
            {
                // Null is rejected, but an empty string is accepted and saved like any other
                // value.
                if (value == null)
                {
                    throw new ArgumentNullException();
                }

                // The store is written first. If SavePropertyToProvider throws, the exception
                // leaves the setter before the field changes, so memory and store stay in
                // agreement.
                if (this.Provider != null)
                {
                    this.SavePropertyToProvider(
                        propertyName: "Description",
                        isArray: false,
                        type: DataType.String,
                        value: value);
                }

                this.description = value;
            }
        }

        /// <summary>   Gets or sets the father of this entity. </summary>
        /// <value> The father. </value>
        public EquationStorageEntity Father
        {
            get
            {
                return this.father;
            }
            set
            {
                // A father can only be replaced, never removed, through this setter.
                // ProcessURIStatuses detaches deleted entities with SetFatherInternal(null)
                // instead.
                if (value == null)
                {
                    throw new LabCalcException(string.Format("Assigning an empty value to an ancestor of the '{0}' is prohibited.", this.Uri), ConsoleExitCode.UnknownException);
                }

                // The new father must use the same accessor as this entity. An entity with no
                // accessor may still be placed under a bound father.
                if (this.Provider != null && this.Provider != value.Provider)
                {
                    throw new LabCalcException(Strings.EntityProviderDifferentFromNewValueProvider, ConsoleExitCode.UnknownException);
                }

                // The current URI is saved because ProcessURIStatuses below may rewrite this
                // instance's uri field while it applies the move. It is put back before the
                // in-memory lists change, and ResetUri then rebuilds it from the new chain of
                // fathers.
                var oldUri = this.Uri;

                if (this.Provider != null)
                {
                    int[] changedUriIndex;
                    string[] errorMessages;
                    ChangedURICollection eventArgs;
                    // SetFathers moves this URI under the new father's URI in the store. The URI
                    // changes it reports are applied to the cache before any error is checked, so
                    // the cache follows the store even when the call then fails.
                    string mainError = this.Provider.SetFathers(new string[] {this.Uri}, value.Uri, out changedUriIndex, out errorMessages, out eventArgs);

                    EquationStorageEntity.ProcessURIStatuses(eventArgs, this.Core);

                    // Failure means either a main error or both a changed index and a per-item
                    // message. Only the first per-item message goes into the report.
                    if (!String.IsNullOrEmpty(mainError) || (changedUriIndex.Length != 0 && errorMessages.Length != 0))
                    {
                        StringBuilder report = new StringBuilder();
                        report.AppendLine(mainError);
                        if (errorMessages != null && errorMessages.Length != 0)
                        {
                            report.AppendLine(errorMessages[0]);
                        }

                        string methodName = "IEquationAccessor.SetFathers";
                        string error = string.Format(Strings.MethodReturnError_, methodName, report);
                        throw new LabCalcException(string.Format(Strings.SetFatherFailedReason, error), ConsoleExitCode.UnknownException);
                    }
                }

                // The entity is taken out of the old father's list in memory only, because the
                // store has already been updated by SetFathers.
                if (this.father != null)
                {
                    this.father.Children.RemoveInternal(this);
                }

                this.uri = oldUri;

                // The new father's Children read may list that father's children from the store
                // first. The entity is then added there before the father field is set.
                value.Children.AddInternal(this);
                this.father = value;

                // without it it gives improper URI
                this.ResetUri();
            }
        }

        /// <summary>   Returns the name of current equation storage. </summary>
        /// <value> The name. </value>
        public virtual string Name
        {
            get
            {
                this.Refresh();
                return this.name;
            }

            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }

                // With an accessor the new name is written to the store first. Without one, the
                // cached uri is cleared instead, because the URI is built from the name and must
                // be rebuilt on the next read.
                if (this.Provider != null)
                {
                    this.SavePropertyToProvider(
                        propertyName: "Name",
                        isArray: false,
                        type: DataType.String,
                        value: value);
                }
                else
                {
                    this.uri = null; // force to recalculate uri at a time next usage
                }

                this.name = value;
                // ResetUri rebuilds the URI at once only when the chain of fathers ends in a
                // storage. Otherwise a bound entity keeps the uri field it had before the rename.
                this.ResetUri();
            }
        }

        /// <summary>   Gets or sets the provider. </summary>
        /// <value> The provider. </value>
        public IEquationAccessor Provider { get; protected set; }

        /// <summary>   Gets the state of the synchronization. </summary>
        /// <value> The state of the synchronization. </value>
        public SynchronizationStatus SynchronizationState { get; protected set; }

        /// <summary>   Gets the URI. It will generate it automatically if it is not set.</summary>
        /// <remarks>
        /// Generates the URI from all its parents names.
        /// </remarks>
        /// <value> The URI. </value>
        public virtual string Uri
        {
            get
            {
                // Once computed or bound, the URI is returned as is. The Name setter, ResetUri,
                // Bind, Attach and ProcessURIStatuses are the places that change the field.
                if (this.uri != null)
                {
                    return this.uri;
                }

                // An empty name throws rather than producing a URI with an empty last part.
                if (string.IsNullOrEmpty(this.name))
                {
                    throw new Exception("for not to return an incorrect uri.");
                }

                EquationStorageEntity parent = this.Father;

                // The parent's URI is computed the same way, so the call climbs the whole chain of
                // fathers up to the root.
                string parentUri = (parent != null) ? parent.Uri : null;

                if (parentUri == null)
                {
                    // Without a father URI, only an unbound entity or a ParserChannel gets a URI
                    // here, built as one part from its type and name. Any other bound entity must
                    // have a father or have its URI set by Bind or Attach.
                    if (this.Provider != null && !(this is ParserChannel))
                    {
                        throw new Exception("Cannot construct URI " + UriELHandler.ConstructPart(this.EntityType, this.name));
                    }
                    else
                    {
                        this.uri = UriELHandler.ConstructPart(this.EntityType, this.name);
                    }
                }
                else
                {
                    // With a father, the child's name is appended to the parent URI. For example,
                    // a condition under a channel under a section gets a URI built from the
                    // storage, section, channel and condition parts in that order.
                    UriELHandler parentUriHandler = UriELHandler.Create(parentUri);
                    this.uri = parentUriHandler.AddChild(this.name).CurrentUri;
                }

                return this.uri;
            }
        }

        /// <summary>   Gets or sets the read only. </summary>
        /// <value> The read only information. </value>
        public virtual string ReadOnly
        {
            get
            {
                this.Refresh();
                return this.readOnly;
            }

            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }

                // As with Description, the store is written before the field, so a failed write
                // leaves the old value in memory.
                if (this.Provider != null)
                {
                    this.SavePropertyToProvider(
                        "ReadOnly",
                        isArray: false,
                        type: DataType.String,
                        value: value);
                }

                this.readOnly = value;
            }
        }

        /// <summary>
        /// EntityType decides how a root URI is built, which type Bind and CreateChildren ask the
        /// store for, which properties Bind requests and which fields FindRecursive also searches.
        /// A Storage value here also ends the climb in IsLastFatherStorage.
        /// </summary>
        public abstract EquationEntity EntityType { get; }

        public abstract EquationEntity ChildType { get; }
        #endregion


        #region Static Methods

        /// <summary>   Return the EquationStorageEntity by uri. </summary>
        ///
        /// <remarks>
        /// If entity not exist in DB then return null.
        /// </remarks>
        ///
        /// <returns>   The instance by uri. </returns>
        public static EquationStorageEntity GetInstanceByUri( string uri, IEquationAccessor equationLib, Core core)
        {
            // Every argument is checked before the cache is touched: a null uri, accessor or core
            // throws ArgumentNullException, and an accessor with a blank Connection throws
            // LabCalcException.
            if (uri == null)
            {
                throw new ArgumentNullException("uri");
            }

            if (equationLib == null)
            {
                throw new ArgumentNullException("equationLib");
            }

            if (string.IsNullOrWhiteSpace(equationLib.Connection))
            {
                throw new LabCalcException(string.Format(Strings.WithoutConnection_,"IEquationAccessor"), ConsoleExitCode.UnknownException);
            }

            if (core == null)
            {
                throw new ArgumentNullException("core == null");
            }

            EquationStorageEntity result = null;

            Dictionary<string, EquationStorageEntity> loadedEntities;
            // A cache hit returns the shared instance without contacting the store. The match is
            // on the exact URI string, so a URI that differs only in case is loaded as a separate
            // object.
            if (LoadedEntitiesDictionary.ContainsKey(equationLib))
            {
                loadedEntities = LoadedEntitiesDictionary[equationLib];
                if (loadedEntities.ContainsKey(uri))
                {
                    return loadedEntities[uri];
                }
            }
            else
            {
                // The first request for a new accessor also drops the cache maps of any accessors
                // whose Connection has become empty. Only then is a fresh map added for this
                // accessor.
                RemoveDisconnectedAccessors();

                loadedEntities = new Dictionary<string, EquationStorageEntity>();
                LoadedEntitiesDictionary.Add(equationLib, loadedEntities);
            }

            UriELHandler parser = new UriELHandler(uri);
            string[] childUris;
            // Listing this URI's children serves as an existence check: the call succeeds only for
            // a URI the store knows. Any error returns null, which is how a missing entity is
            // reported to callers.
            EquationEntity type = parser.ChildEquationEntityType();

            string error = equationLib.ListChildren(parser.CurrentUri, string.Empty, type, out childUris);
            if (!String.IsNullOrEmpty(error))
            {
                return result;
            }

            // The URI's own type picks the class to build. A storage URI is handed to
            // EquationStorage.GetEquationStorage, and any other type leaves the result null.
            switch (parser.ELType)
            {
                case EquationEntity.Storage:
                    result = EquationStorage.GetEquationStorage(equationLib, core);
                    break;
                case EquationEntity.Section:
                    result = new EquationSection(uri, equationLib, core);
                    break;
                case EquationEntity.Channel:
                    result = new EquationChannel(uri, equationLib, core);
                    break;
                case EquationEntity.Condition:
                    result = new EquationCondition(uri, equationLib, core);
                    break;
            }

            // Attach result to it's Father (it is not EquationStorage)
            if (result != null && result.EntityType != EquationEntity.Storage)
            {
                EquationStorageEntity father = GetInstanceByUri(parser.ParentUri, equationLib, core);
                if (father != null)
                {
                    result.SetFatherInternal(father);
                    // The father's Children read may already have listed and added this result
                    // from the store, so the add is guarded against a duplicate entry.
                    if (!father.Children.Contains(result))
                    {
                        father.Children.AddInternal(result);
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// Returns an empty string on success, or a formatted failure message. Every exception is
        /// caught and turned into a message, so callers only need to check the returned text.
        /// </summary>
        public static string CopyToClipBoard(List<EquationSection> sectionsToCopy, List<string> uris)
        {
            try
            {
                // Both lists must be non-empty. The sections supply the XML content, and the URIs
                // name the entities that CopyFromClipBoard rebuilds from that XML.
                if (sectionsToCopy == null || sectionsToCopy.Count == 0)
                {
                    return string.Format(Strings.CopyToClipboardFailed, Strings.EquationStorageEntity_ItemCollectionIsNull);
                }

                if (uris == null || uris.Count == 0)
                {
                    return string.Format(Strings.CopyToClipboardFailed, Strings.EquationStorageEntity_UriCollectionIsNull);
                }

                // Create xml Builder for all selected Sections
                CalcSetXMLBuilder xmlbuilder = new CalcSetXMLBuilder();

                string xmlversion;
                // The sections are serialized into an XML string held in memory and returned
                // through xmlversion. A non-blank error aborts before anything is placed on the
                // clipboard.
                var errorMessage = xmlbuilder.BuildELInMemory(sectionsToCopy, null, out xmlversion);
                if (!string.IsNullOrWhiteSpace(errorMessage))
                {
                    // Can't build xml file
                    return string.Format(Strings.CopyToClipboardFailed, errorMessage);
                }

                // Data object will serialize ClipBoardEquationLibraryStorage class only and can not serialize class derived of ClipBoardEquationLibraryStorage.
                // The DataObject is made here: Mono's clipboard registers no format for a bare object.
                Clipboard.SetDataObject(new DataObject(new ClipBoardEquationLibraryStorage(xmlversion, uris)));
            }
            catch (Exception ex)
            {
                return string.Format(Strings.CopyToClipboardFailed, ex.Message);
            }

            return string.Empty;
        }

        /// <summary>
        /// Rebuilds entities from the clipboard by connecting a newly created accessor to the
        /// stored XML text and resolving each stored URI in it. The returned entities belong to
        /// that temporary accessor, not to any open library, and serve as sources for
        /// CopyAsNewChildren.
        /// </summary>
        public static string CopyFromClipBoard(out List<EquationStorageEntity> copiedEntities, Core core)
        {
            // Collects one message for each URI that could not be resolved. It stays empty when
            // every URI is found.
            string result = string.Empty;
            copiedEntities = new List<EquationStorageEntity>();

            try
            {
            ClipBoardEquationLibraryStorage storage = null;

            // IDataObject is used to work correctly under platform "x64" or "Any CPU"
            IDataObject obj = Clipboard.GetDataObject();
            // Only a ClipBoardEquationLibraryStorage object is accepted. Any other clipboard
            // content returns a failure message without touching the store.
            if (obj == null || !obj.GetDataPresent(typeof(ClipBoardEquationLibraryStorage)))
            {
                return string.Format(Strings.CopyFromClipboardFailed, Strings.EquationStorageEntity_NoCorrectObjectInCB);
            }

                storage = (ClipBoardEquationLibraryStorage)obj.GetData(typeof(ClipBoardEquationLibraryStorage));

            if (storage == null)
            {
                return string.Format(Strings.CopyFromClipboardFailed, Strings.EquationStorageEntity_NoCorrectObjectInCB);
            }

            // Both the XML text and the URI list must be present, because one is the content and
            // the other names what to take from it.
            if (string.IsNullOrEmpty(storage.XmlStorage))
            {
                return string.Format(Strings.CopyFromClipboardFailed, Strings.EquationStorageEntity_XmlStorageInCBIsNull);
            }

            if (storage.UriCollection == null || storage.UriCollection.Count == 0)
            {
                return string.Format(Strings.CopyFromClipboardFailed, Strings.EquationStorageEntity_UriInCBIsNull);
            }

            // The accessor comes from the static Core factory, not from the core argument, and is
            // used only for this paste.
            IEquationAccessor eqLib = Core.CreateEquationAccessor();
            if (eqLib == null)
            {
                return string.Format(Strings.CopyFromClipboardFailed, Strings.EquationStorageEntity_EquatinAccessorIsNull);
            }
                // The XML string is encoded as UTF-8 bytes into a memory stream, and the accessor
                // connects to that stream as its store.
                var ms = new MemoryStream(Encoding.UTF8.GetBytes(storage.XmlStorage));
                var connectErrorMessage = eqLib.Connect(ms, string.Empty);

            if (!string.IsNullOrEmpty(connectErrorMessage))
            {
                return string.Format(Strings.CopyFromClipboardFailed, connectErrorMessage);
            }

                // Each stored URI is resolved through the shared cache keyed by the new accessor.
                // A missing URI is reported and skipped, so the output list can be shorter than
                // the stored list.
                foreach (string uri in storage.UriCollection)
                {
                    EquationStorageEntity copiedFromEntity = GetInstanceByUri(uri, eqLib, core);

                    if (copiedFromEntity == null)
                    {
                        result += string.Format(Strings.EquationStorageEntity_NoObjectByUriFound, uri);
                        continue;
                    }

                    copiedEntities.Add(copiedFromEntity);
                }
            }
            catch (Exception e)
            {
                // Any exception ends the paste with a failure message, and the entities already
                // collected stay in the output list.
                Trace.WriteLine(e.Message);
                return string.Format(Strings.CopyFromClipboardFailed, e.Message);
            }
            return result;
        }

        /// <summary>
        /// Pastes copies of the given entities under this entity: a section with its channels and
        /// their conditions, a channel with its conditions, or a single condition tree. Each copy
        /// starts as a new object named after its source and is added through Children.Add. A name
        /// clash either removes the existing child or takes a new name from
        /// ELReusableOperations.CreateItemName, depending on overrideExistingItems. Links to
        /// conditions and section control vectors are recorded during the paste and resolved in two
        /// passes at the end. Each failure adds one line to the returned text, and the remaining
        /// items are still pasted.
        /// </summary>
        public string CopyAsNewChildren(List<EquationStorageEntity> entitiesToAdd, bool overrideExistingItems)
        {
            string result = string.Empty;
            // These accumulators sum DateTime.Now differences for each phase of the paste:
            // creating the section, copying its properties, copying its channels, and the
            // per-channel property and condition steps, plus totals per source type.
            TimeSpan t2 = TimeSpan.Zero;
            TimeSpan t3 = TimeSpan.Zero;
            TimeSpan t4 = TimeSpan.Zero;
            TimeSpan t6 = TimeSpan.Zero;
            TimeSpan t7 = TimeSpan.Zero;
            TimeSpan t8 = TimeSpan.Zero;
            TimeSpan tsec = TimeSpan.Zero;
            TimeSpan tchan = TimeSpan.Zero;
            TimeSpan tcond = TimeSpan.Zero;

            // Cleared before the loop and again in the finally block, so the shared flag is false
            // whenever this method returns or throws.
            BanDependencies = false;
            try
            {
                foreach (var sourceEntity in entitiesToAdd)
                {
                    // Dispatches on the source's runtime type. A source that is not a section,
                    // channel or condition is skipped silently.
                    if (sourceEntity is EquationSection)
                    {
                        DateTime start = DateTime.Now;
                        try
                        {
                            DateTime now = DateTime.Now;
                            var copiedFromSection = sourceEntity as EquationSection;
                            // The copy is built from the source's name and core only, without an
                            // accessor. Everything else is copied after it has been placed under
                            // this entity.
                            var newSection = new EquationSection(copiedFromSection.Name, copiedFromSection.Core);
                            t2 += DateTime.Now - now;
                            now = DateTime.Now;

                            // A clash is handled only when the URI built from this entity's URI
                            // plus the copied name parses as a section URI.
                            if (this.Children.Contains(newSection))
                            {
                                UriELHandler destinationUriHandler = new UriELHandler(this.Uri);
                                UriELHandler existingSectionUri = destinationUriHandler.AddChild(copiedFromSection.Name);
                                if (!string.IsNullOrWhiteSpace(existingSectionUri.ToString()) &&
                                    existingSectionUri.ELType == EquationEntity.Section)
                                {
                                    // When overriding, the existing section is looked up in this
                                    // entity's accessor using the source section's URI and removed
                                    // from Children. Otherwise the copy is renamed before it is
                                    // added.
                                    if (overrideExistingItems)
                                    {
                                        // new object give same uri, as URI uses name of section only for generation
                                        EquationStorageEntity existingSection = EquationStorageEntity.GetInstanceByUri(
                                            copiedFromSection.Uri, this.Provider, this.Core);
                                        if (existingSection != null)
                                        {
                                            this.Children.Remove(existingSection);
                                        }
                                    }
                                    else
                                    {
                                        newSection.Name = ELReusableOperations.CreateItemName(this, newSection.Name);
                                    }
                                }
                            }

                            // The copy is added before its properties are set, so the setters
                            // below run with the copy already placed under this entity.
                            this.Children.Add(newSection);

                            // A failure to copy the description is only logged as a warning and
                            // does not add to the returned text.
                            try
                            {
                                newSection.Description = copiedFromSection.Description;
                            }
                            catch (Exception ex)
                            {
                                Core.Logger.WriteLogMessage(LogMessageType.Warning,
                                    LogLevel.StandardLocalAndCalculationTracker, ex.Message);
                            }

                            try
                            {
                                // Records the source section's control vector as
                                // "sectionName:channelName" under the copy's URI. For example, a
                                // vector channel Speed in section Main is stored as "Main:Speed"
                                // and is resolved in the destination after all items are pasted.
                                if (copiedFromSection.SectionControlVector != null)
                                {
                                    string childSecUri = newSection != null ? newSection.Uri : null;
                                    if (!scvCollection.ContainsKey(childSecUri))
                                    {
                                        EquationChannel scv = copiedFromSection?.SectionControlVector;

                                        if (scv?.Section != null)
                                        {
                                            EquationSection scvParentSec = scv.Section;

                                            if (!string.IsNullOrWhiteSpace(scvParentSec.Name) &&
                                                !string.IsNullOrWhiteSpace(scv.Name))
                                            {
                                                string secName = scvParentSec.Name;
                                                string scvName = scv.Name;
                                                string secNameColonScvName = secName + ":" + scvName;
                                                if (!string.IsNullOrWhiteSpace(childSecUri) &&
                                                    !string.IsNullOrWhiteSpace(scvName))
                                                {
                                                    scvCollection.Add(childSecUri, secNameColonScvName);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                result += ex.Message + "\n";
                            }

                            t3 += DateTime.Now - now;
                            now = DateTime.Now;
                            // Every child of the source section is treated as a channel. A child
                            // of any other type fails the cast and ends up in the per-channel
                            // catch below.
                            foreach (var child in copiedFromSection.Children)
                            {
                                try
                                {
                                    DateTime channelStart = DateTime.Now;
                                    var copiedFromChannel = child as EquationChannel;

                                    // Same order as for the section: create the channel by name,
                                    // add it, then copy Description, DataType, Unit and
                                    // PermutationType. A failure in that block stops the remaining
                                    // property copies and is logged as a warning.
                                    var newChannel = new EquationChannel(copiedFromChannel.Name, copiedFromChannel.Core);
                                    t6 += DateTime.Now - channelStart;
                                    channelStart = DateTime.Now;

                                    newSection.Children.Add(newChannel);

                                    try
                                    {
                                        newChannel.Description = copiedFromChannel.Description;
                                        newChannel.DataType = copiedFromChannel.DataType;
                                        newChannel.Unit = copiedFromChannel.Unit;
                                        newChannel.PermutationType = copiedFromChannel.PermutationType;
                                    }
                                    catch (Exception ex)
                                    {
                                        Core.Logger.WriteLogMessage(LogMessageType.Warning,
                                                                    LogLevel.StandardLocalAndCalculationTracker,
                                                                    ex.Message);
                                    }

                                    t7 += DateTime.Now - channelStart;
                                    channelStart = DateTime.Now;
                                    // Each condition under the source channel is pasted
                                    // recursively under the new channel. These nested calls use
                                    // the default override of true.
                                    foreach (var channelChild in copiedFromChannel.Children)
                                    {
                                        var newCondition = channelChild as EquationCondition;

                                        string error = this.PasteChildrenConditionsRecursive(newCondition, newChannel);

                                        if (!string.IsNullOrWhiteSpace(error))
                                            result += error + "\n";
                                    }

                                    t8 += DateTime.Now - channelStart;
                                }
                                catch (Exception ex) {
                                    // A failing channel adds its message and the loop moves on to
                                    // the next channel of the same section.
                                    Trace.WriteLine(ex.Message);
                                    result += ex.Message + "\n";
                                }
                            }

                            t4 += DateTime.Now - now;
                        }
                        catch (Exception ex)
                        {
                            // A failing section adds its message and moves on to the next source
                            // entity. Whatever was already added under this entity is left in
                            // place.
                            Trace.WriteLine(ex.Message);
                            result += ex.Message + "\n";
                            continue;
                        }
                        tsec += (DateTime.Now - start);
                    }
                    else if (sourceEntity is EquationChannel)
                    {
                        // Same steps as for a channel inside a section. Here the clash URI is
                        // checked only when overriding, and the existing channel is looked up by
                        // the destination URI built from the channel's name.
                        DateTime start = DateTime.Now;
                        try
                        {
                            var copiedFromChannel = sourceEntity as EquationChannel;
                            var newChannel = new EquationChannel(copiedFromChannel.Name, copiedFromChannel.Core);

                            if (this.Children.Contains(newChannel))
                            {
                                if (overrideExistingItems)
                                {
                                    UriELHandler destinationUriHandler = new UriELHandler(this.Uri);
                                    UriELHandler existingChannelUri = destinationUriHandler.AddChild(newChannel.Name);
                                    if (!string.IsNullOrWhiteSpace(existingChannelUri.ToString()) &&
                                        existingChannelUri.ELType == EquationEntity.Channel)
                                    {
                                        // new object give same uri, as URI uses name of channel only for generation
                                        EquationStorageEntity existingChannel =
                                            EquationStorageEntity.GetInstanceByUri(existingChannelUri.ToString(),
                                                this.Provider, this.Core);
                                        if (existingChannel != null)
                                        {
                                            this.Children.Remove(existingChannel);
                                        }
                                    }
                                }
                                else
                                {
                                    // Without override, the copy takes a new name from
                                    // CreateItemName before it is added, so the existing channel
                                    // stays untouched.
                                    newChannel.Name = ELReusableOperations.CreateItemName(this, newChannel.Name);
                                }
                            }

                            this.Children.Add(newChannel);

                            try
                            {
                                newChannel.Description = copiedFromChannel.Description;
                                newChannel.DataType = copiedFromChannel.DataType;
                                newChannel.Unit = copiedFromChannel.Unit;
                                newChannel.PermutationType = copiedFromChannel.PermutationType;
                            }
                            catch (Exception ex)
                            {
                                Core.Logger.WriteLogMessage(LogMessageType.Warning,
                                    LogLevel.StandardLocalAndCalculationTracker, ex.Message);
                            }

                            foreach (var channelChild in copiedFromChannel.Children)
                            {
                                var copiedFromCondition = channelChild as EquationCondition;

                                // Conditions under the source channel are pasted recursively under
                                // the new channel. Each error is appended as its own line.
                                string error = this.PasteChildrenConditionsRecursive(copiedFromCondition, newChannel);
                                if (!string.IsNullOrWhiteSpace(error))
                                {
                                    result += error + "\n";
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine(ex.Message);
                            result += ex.Message + "\n";
                            continue;
                        }
                        tchan += (DateTime.Now - start);
                    }
                    else if (sourceEntity is EquationCondition)
                    {
                        DateTime start = DateTime.Now;
                        try
                        {
                            var copiedFromCondition = sourceEntity as EquationCondition;
                            // A condition pasted on its own passes overrideExistingItems on,
                            // unlike the nested calls, which always override.
                            string error = this.PasteChildrenConditionsRecursive(copiedFromCondition, this, overrideExistingItems);

                            if (!string.IsNullOrWhiteSpace(error))
                                result += error + "\n";
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine(ex.Message);
                            result += ex.Message + "\n";
                            continue;
                        }
                        tcond += (DateTime.Now - start);
                    }
                }

                // Second pass, run once every copy exists: each recorded pasted condition gets
                // LinkedTo set to the first condition with the recorded name, searched depth-first
                // under that condition's own channel. For example, if source A linked to B, the
                // pasted A is linked to the first condition named B under its new channel.
                foreach (var pair in linkedToCollection)
                {
                    try
                    {
                        if (string.IsNullOrWhiteSpace(pair.Key) || string.IsNullOrWhiteSpace(pair.Value))
                        {
                            continue;
                        }

                        EquationChannel selChildParentChannel = null;
                        // The pasted condition is resolved again through the cache. A URI that no
                        // longer maps to a condition, or a condition without a channel, is
                        // skipped.
                        EquationCondition selChildCond = EquationStorageEntity.GetInstanceByUri(pair.Key, Provider, Core) as EquationCondition;

                        if (selChildCond?.Channel != null)
                        {
                            selChildParentChannel = selChildCond.Channel;
                        }
                        else
                        {
                            continue;
                        }

                        EquationCondition linkedToConditionInParentChannel = FindConditionInChannelRecursive(selChildParentChannel, pair.Value);

                        if (linkedToConditionInParentChannel != null)
                        {
                            selChildCond.LinkedTo = linkedToConditionInParentChannel;
                        }
                    }
                    catch (Exception ex)
                    {
                        result += ex.Message + "\n";
                    }
                }

                // Third pass: each recorded section gets its control vector from the storage that
                // now hosts it, found by the "section:channel" text recorded during the paste.
                foreach (var pair in scvCollection)
                {
                    try
                    {
                        if (string.IsNullOrWhiteSpace(pair.Key) || string.IsNullOrWhiteSpace(pair.Value))
                        {
                            continue;
                        }

                        // A recorded URI that no longer resolves to a section is skipped without a
                        // message.
                        EquationSection selChildSec = EquationStorageEntity.GetInstanceByUri(pair.Key, Provider, Core) as EquationSection;

                        if (selChildSec == null)
                        {
                            continue;
                        }

                        EquationChannel scvChannelInSelChildHostStorage = FindScv(selChildSec.EquationStorage, pair.Value);

                        if (scvChannelInSelChildHostStorage != null)
                        {
                            selChildSec.SectionControlVector = scvChannelInSelChildHostStorage;
                        }
                    }
                    catch (Exception ex)
                    {
                        result += ex.Message + "\n";
                    }
                }

                // Only the LinkedTo records are cleared here. scvCollection keeps its entries on
                // this instance after the paste.
                linkedToCollection.Clear();
            }
            finally
            {
                BanDependencies = false;
            }

            string times = "total_sec = " + tsec.TotalSeconds.ToString("F4") +
               "\r\ntotal_ch = " + tchan.TotalSeconds.ToString("F4") +
               "\r\ntotal_cond = " + tcond.TotalSeconds.ToString("F4") +
               "\r\nt1 = " + t2.TotalSeconds.ToString("F4") +
               "\r\nt2 = " + t3.TotalSeconds.ToString("F4") +
               "\r\nt3 = " + t4.TotalSeconds.ToString("F4") +
               "\r\nt4 = " + t7.TotalSeconds.ToString("F4") +
               "\r\nt5 = " + t8.TotalSeconds.ToString("F4") + "\r\n";

            // Returns the collected messages, one per line. An empty string means every item was
            // pasted and linked without error.
            return result;
        }

        /// <summary>
        /// Applies a batch of URI changes reported by the accessor to the cached entities. A pair
        /// whose before and after URIs are equal marks that subtree's properties as outdated. An
        /// empty after URI marks the subtree deleted, clears any section control vector that
        /// pointed to the deleted channel, unlinks the entity from its father and drops it from the
        /// cache. A different non-empty after URI renames the cached entity, moves it if its parent
        /// changed and re-keys it with its subtree. A failure on one pair is swallowed, so the
        /// remaining pairs are still applied.
        /// </summary>
        public static void ProcessURIStatuses(ChangedURICollection eventArgsToProcess, Core core)
        {
            // The before and after arrays are matched by index, so null arrays or arrays of
            // different lengths leave the batch unapplied.
            if (eventArgsToProcess == null || eventArgsToProcess.Provider == null)
            {
                return;
            }

            if (eventArgsToProcess.BeforeURIs == null ||
                eventArgsToProcess.AfterURIs == null ||
                eventArgsToProcess.BeforeURIs.Length != eventArgsToProcess.AfterURIs.Length)
            {
                return;
            }

            // It's a very bad permission for checking as changing URIs cannot be related to loaded URIs only
            if (!LoadedEntitiesDictionary.ContainsKey(eventArgsToProcess.Provider))
            {
                return;
            }

            for (int i = 0; i < eventArgsToProcess.BeforeURIs.Length; i++)
            {
                try
                {
                    string oldUri = eventArgsToProcess.BeforeURIs[i];
                    string newUri = eventArgsToProcess.AfterURIs[i];

                    // An unchanged URI means only properties changed. The subtree is marked and
                    // identity is left alone.
                    if (newUri.Equals(oldUri))
                    {
                        UpdateStatus(eventArgsToProcess.Provider, newUri, SynchronizationStatus.OutdatedObjectProperties, core);
                        continue;
                    }

                    // The UriELHandler.Empty value, converted to a string, is treated like a blank
                    // URI on either side of the pair.
                    if (!string.IsNullOrWhiteSpace(oldUri) && oldUri != (string)UriELHandler.Empty)
                    {
                        if (string.IsNullOrWhiteSpace(newUri) || newUri == (string)UriELHandler.Empty)
                        {
                            // The status is set first, while the entity can still be found through
                            // the cache, and the same instance is then fetched for unlinking.
                            UpdateStatus(eventArgsToProcess.Provider, oldUri, SynchronizationStatus.DeletedObject, core);
                            EquationStorageEntity oldEntity = GetInstanceByUri(oldUri, eventArgsToProcess.Provider, core);
                            if (oldEntity != null)
                            {
                                if (oldEntity.Father != null)
                                {
                                    // A deleted channel may be the control vector of a section.
                                    // The channel's grandfather's children (the sections, when the
                                    // grandfather is the storage) are checked, and any section
                                    // pointing to it has its vector cleared. The field is read
                                    // directly, so nothing is listed from the store here.
                                    if (oldEntity.EntityType == EquationEntity.Channel && oldEntity.Father.Father != null)
                                    {
                                        foreach (var child in oldEntity.Father.Father.children)
                                        {
                                            var section = child as EquationSection;
                                            if (section == null)
                                            {
                                                continue;
                                            }

                                            if (section.SectionControlVector == oldEntity)
                                            {
                                                section.SectionControlVector = null;
                                            }
                                        }
                                    }

                                    oldEntity.Father.Children.RemoveInternal(oldEntity);
                                }

                                // A null father skips ResetUri, so the entity keeps its last URI.
                                // It is then removed from the cache together with its loaded
                                // subtree.
                                oldEntity.SetFatherInternal(null);
                                RemoveFromLoaded(oldEntity);
                            }
                        }
                        else
                        {
                            // A changed URI marks the old identity as outdated before the entity
                            // is renamed.
                            UpdateStatus(eventArgsToProcess.Provider, oldUri, SynchronizationStatus.OutdatedObjectIdentity, core);

                            UriELHandler oldUriHandler = new UriELHandler(oldUri);
                            UriELHandler newUriHandler = new UriELHandler(newUri);

                            if (oldUriHandler.Length > 0 && newUriHandler.Length > 0)
                            {
                                EquationStorageEntity existingEntity = GetInstanceByUri((string)oldUriHandler, eventArgsToProcess.Provider, core);
                                if (existingEntity != null)
                                {
                                    // Name and uri are set directly from the new URI, bypassing
                                    // the setters, so nothing is written back to the store that
                                    // reported the change.
                                    existingEntity.name = newUriHandler.Name;
                                    existingEntity.uri = (string)newUriHandler;

                                    // The parent of the new URI is resolved, and the entity moves
                                    // between father lists in memory only if that parent differs
                                    // from the current father.
                                    EquationStorageEntity newUriParent = GetInstanceByUri(newUriHandler.ParentUri, eventArgsToProcess.Provider, core);
                                    if (existingEntity.father != newUriParent)
                                    {
                                        if (existingEntity.father != null)
                                        {
                                            existingEntity.father.Children.RemoveInternal(existingEntity);
                                        }

                                        existingEntity.SetFatherInternal(newUriParent);

                                        // Only children already read are joined here: a list read
                                        // later comes from the store and holds the entity anyway.
                                        if (newUriParent != null && newUriParent.children != null)
                                        {
                                            newUriParent.children.AddInternal(existingEntity);
                                        }
                                    }

                                    // Re-keys the entity and all its children under their new
                                    // URIs, removing every key that still points to them.
                                    UpdateRegisterInLoaded(existingEntity);
                                }
                                else
                                {
                                    // Refresh additional entities that were detected in the server session and are not related to the local session
                                    EquationStorageEntity newEntity = GetInstanceByUri((string)newUriHandler, eventArgsToProcess.Provider, core);
                                    if (newEntity != null)
                                    {
                                        UpdateRegisterInLoaded(newEntity);
                                    }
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

        /// <summary>
        /// Raises the status of an entity and, recursively, of its children. A status is only
        /// replaced by one that compares greater in the enum's order, so repeating a call with the
        /// same status stops at the first entity that already has it. Reading Children may list
        /// children from the store when they were not loaded yet.
        /// </summary>
        public static void UpdateStatus(IEquationAccessor provider, string entityUri, SynchronizationStatus status, Core core)
        {
            EquationStorageEntity entity = GetInstanceByUri(entityUri, provider, core);
            if (entity != null && entity.SynchronizationState < status)
            {
                entity.SynchronizationState = status;
                foreach (var child in entity.Children)
                {
                    UpdateStatus(provider, child.Uri, status, core);
                }
            }
        }

        /// <summary>
        /// Gets the debug information as string.
        /// The string consists of list of Uri-EquationStorageEntity pairs.
        /// </summary>
        /// <returns>A string.</returns>
        internal static string DebugInformation
        {
            // Builds one block per accessor with its Connection and each cached URI with the
            // instance's ID. URIs are sorted with the default current-culture string comparer, so
            // the order can vary with culture.
            get
            {
                StringBuilder result = new StringBuilder("");
                foreach (var pair in LoadedEntitiesDictionary)
                {
                    Dictionary<string, EquationStorageEntity> dict = pair.Value;

                    result.AppendLine("Storage " + pair.Key.Connection);
                    result.AppendLine();

                    List<string> list = new List<string>(dict.Keys);
                    list.Sort();

                    foreach (string key in list)
                    {
                        EquationStorageEntity entity = dict[key];
                        result.AppendLine(string.Format("Key ({0}) \t\t ID={1}", key, entity.ID));
                    }
                }

                return result.ToString();
            }
        }
        #endregion


        #region Methods

        /// <summary>   Refreshes this instance. </summary>
        internal virtual void Refresh()
        {
            // DoNotCallRefresh is a counter: Attach raises it for its duration and lowers it in
            // its finally block, so nested Attach calls on child entities keep it positive until
            // the outermost call returns.
            if (DoNotCallRefresh > 0)
            {
                // do nothing to save time on single file usage
                return;
            }
        }

        /// <summary>
        /// Attach to the DB
        /// </summary>
        /// <param name="uriValue">The URI value.</param>
        /// <param name="provider">The provider.</param>
        /// <returns>An empty string if success, otherwise error message</returns>
        internal string Bind(string uriValue, IEquationAccessor provider)
        {
            // Binds this instance to a URI in the store. The URI is stored and registered in the
            // cache first, and the registration uses this instance's current Provider, not the
            // provider argument. Properties are then read from the store. If that read fails and
            // no child of the parent has this URI, the entity is created under the parent URI with
            // the URI's last part as its name.
            this.uri = uriValue;
            RegisterInLoaded(this.uri, this);

            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }

            if (string.IsNullOrWhiteSpace(provider.Connection))
            {
                throw new LabCalcException(string.Format(Strings.WithoutConnection_ ,"IEquationAccessor"), ConsoleExitCode.UnknownException);
            }

            // The URI must at least parse as a URI, or a LabCalcException is thrown before the
            // store is called.
            CheckUri(uriValue);

            // Channels also request their tag properties. Other types ask only for the general
            // object information.
            PropertyKind kind = this.EntityType == EquationEntity.Channel ? PropertyKind.EL_OBJECT_INFORMATION | PropertyKind.EL_OBJECT_CHANNEL_TAG : PropertyKind.EL_OBJECT_INFORMATION; 
            EquationPropertyValue[] properties;
            string error = provider.GetProperties(uriValue, kind, out properties);

            if (!string.IsNullOrWhiteSpace(error))
            {
                // Equation storage provider don't have this uri, need to create new one
                string[] listChiURIs;
                UriELHandler parserCi = new UriELHandler(uriValue);
                string search = parserCi.ToString();
                provider.ListChildren(parserCi.ParentUri, string.Empty, this.EntityType, out listChiURIs);
                // The parent's children are compared ignoring case under the current culture. If
                // the URI exists but its properties still could not be read, that is a real read
                // error and is thrown, so no duplicate child is created.
                foreach (var uri in listChiURIs)
                {
                    if (uri.Equals(search, StringComparison.CurrentCultureIgnoreCase))
                    {
                        throw new LabCalcException(string.Format(Strings.EquationStorageReadPropertiesFailedReason, error), ConsoleExitCode.UnknownException);
                    }
                }

                // creation by parent URI
                int[] indexCre;
                string[] messCre;

                ChangedURICollection changedURIsCreate;
                // Creates a single child under the parent URI, using the name part parsed from the
                // requested URI.
                string errorCre = provider.CreateChildren(parserCi.ParentUri, this.EntityType, new string[] { parserCi.Name }, out indexCre, out messCre, out changedURIsCreate);

                // URI changes from the creation are applied to the cache before any error is
                // checked.
                EquationStorageEntity.ProcessURIStatuses(changedURIsCreate, Core);

                // A per-item message is thrown before the main error is checked, so it takes
                // precedence when both are present.
                if (messCre != null && messCre.Length != 0)
                {
                    throw new LabCalcException(messCre[0], ConsoleExitCode.UnknownException);
                }

                if (!string.IsNullOrEmpty(errorCre))
                {
                    throw new LabCalcException(errorCre, ConsoleExitCode.UnknownException);
                }
            }

            // After a creation, properties is whatever the failed read returned, possibly null.
            // The protected Bind then keeps the current fields and only sets the URI.
            this.Bind(uriValue, properties);
            return string.Empty;
        }

        /// <summary>   Sets the father without notifying the provider. </summary>
        /// <param name="fatherValue"> The new father. </param>
        internal void SetFatherInternal(EquationStorageEntity fatherValue)
        {
            // Setting the same father is a no-op. A null father clears the link but leaves the
            // cached URI unchanged.
            if (this.father == fatherValue)
            {
                return;
            }

            this.father = fatherValue;

            if (fatherValue != null)
            {
                this.ResetUri();
            }
        }

        /// <summary>
        /// Attach _this_ entity to specified place in provider.
        /// </summary>
        /// <param name="fatherUriInDb">URI to parent equation storage entity.</param>
        /// <param name="equationAccessor">Equation accessor to work with.</param>
        /// <returns>Empty string on success; otherwise an error message string.</returns>
        public string Attach(string fatherUriInDb, IEquationAccessor equationAccessor)
        {
            // Raised for the whole attach, including the recursive child attaches, and always
            // lowered in finally, even when an exception is thrown.
            DoNotCallRefresh++;
            try
            {
                // The father URI must parse. A null accessor or a blank Connection throws, while
                // conflicts with existing bindings return a message instead.
                CheckUri(fatherUriInDb);

                if (equationAccessor == null)
                    throw new ArgumentNullException("equationAccessor");

                if (string.IsNullOrEmpty(equationAccessor.Connection))
                    throw new LabCalcException(Strings.EquationStorageAttachFailedDbIsNotConnected, ConsoleExitCode.UnknownException);

                // Every name in the loaded subtree must be set, because each child's URI is built
                // from its name.
                if (!this.AreNamesDefined())
                    throw new LabCalcException(Strings.EquationStorageAttachFailedEntityNameIsNotDefined, ConsoleExitCode.UnknownException);

                if (this.Provider != null)
                    return string.Format(Strings.EquationStorageAttachFailedThisEntityIsAlreadyBoundToSomeDb, this.Provider.Connection);

                // Only direct children are checked. Any bound child refuses the attach.
                if (this.IsSomeChildBoundToProvider())
                    return Strings.EquationStorageAttachFailedSomeChildEntityIsAlreadyBoundToDb;

                // The URI is set as the father URI plus this entity's name before the store call,
                // so that CreateChildren and Save work against it.
                this.uri = (string)UriELHandler.Create(fatherUriInDb).AddChild(this.name);
                this.Provider = equationAccessor;

                // Creates the entity in the store under the father URI. On failure the accessor is
                // cleared again so the entity stays unbound.
                string error = this.CreateChildren(fatherUriInDb, equationAccessor, this.name);
                if (!string.IsNullOrEmpty(error))
                {
                    this.Provider = null;
                    return string.Format(Strings.AttachFailedReason, error);
                }

                // Registers this entity and its subtree already in memory in the cache, unless
                // this instance is already registered under some key.
                if (!CurrentStorage().Values.Contains(this))
                {
                    RegisterInLoaded(this.uri, this);
                    RegisterInLoadedChildren(this);
                }

                this.Provider = equationAccessor;
                // Writes Name, Description and ReadOnly. If that fails, the created URI is deleted
                // from the store and the entity is unbound again.
                error = this.Save();
                if (!string.IsNullOrEmpty(error))
                {
                    string[] urisToRollback = new[] { this.uri };
                    int[] index;
                    string[] errorsToRollback;
                    ChangedURICollection eventArgs;
                    this.Provider.Delete(urisToRollback, out index, out errorsToRollback, out eventArgs);
                    this.Provider = null;
                    return string.Format(Strings.AttachFailedReason, error);
                }

                if (!LoadedEntitiesDictionary.ContainsKey(this.Provider))
                {
                    LoadedEntitiesDictionary.Add(this.Provider, new Dictionary<string, EquationStorageEntity>());
                }

                if (!LoadedEntitiesDictionary[this.Provider].ContainsKey(this.uri))
                {
                    LoadedEntitiesDictionary[this.Provider].Add(this.uri, this);
                }

                // continue
                foreach (EquationStorageEntity child in this.Children)
                {
                    // Children are attached under this entity's URI one by one. The first failure
                    // returns at once, and children attached before it stay attached.
                    error = child.Attach(this.uri, equationAccessor);
                    if (!string.IsNullOrEmpty(error))
                    {
                        return string.Format(Strings.AttachFailedReason, error);
                    }
                }

                // Reaches here with an empty error, so success is reported as an empty string.
                return error;
            }
            finally
            {
                DoNotCallRefresh--;
            }
        }

        /// <summary>
        /// Detaches this instance from the current provider.
        /// </summary>
        /// <returns>Returns empty string on success; 
        /// an error message if there is something wrong.</returns>
        public string Detach()
        {
            // Detaching an unbound entity throws. Because this method recurses, a child that is
            // already unbound also throws.
            if (this.Provider == null)
                throw new LabCalcException(Strings.EquationStorageEntityDetachFailedEntityIsNotConnectedToDb, ConsoleExitCode.UnknownException);

            this.Provider = null;

            // Provider is cleared before Children is read. If the list was never loaded it comes
            // back empty, so only children already in memory are detached. Cache entries are left
            // as they are.
            foreach (EquationStorageEntity child in this.Children)
            {
                child.Detach();
            }

            return string.Empty;
        }

        /// <summary>
        /// Determines whether this instance and another specified Equation library Storage Entity
        /// object have the same value.
        /// </summary>
        /// <param name="other">An equation storage entity to compare to this instance.</param>
        /// <returns>true if the other parameter is equal to this instance; otherwise, false.</returns>
        /// <remarks>
        /// True is returned when this object's Uri property equals the other object's Uri property
        /// and both objects use the same data source.
        /// </remarks>
        public bool Equals(EquationStorageEntity other)
        {
            // Equal means the same URI ignoring case and the same accessor instance, compared by
            // reference. Reading Uri can throw for an entity with no name and no cached URI.
            if (other == null)
                return false;

            if (!this.Uri.Equals(other.Uri, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            if (this.Provider != other.Provider)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash is built from the ToString text, for example "[Section] Main". It follows
            // the type and the name, so it changes when Name changes.
            return this.ToString().GetHashCode();
        }

        public override string ToString()
        {
            var provider = this.Provider;
            
            if (provider != null)
            {
                var connection = provider.Connection;
            }
            // The text is the entity type in brackets followed by the name. Name's getter calls
            // Refresh first.
            return string.Format("[{0}] {1}", this.EntityType.ToString(), this.Name);
        }
        #endregion


        #region Private Methods

        /// <summary>   Regenerates the URI when the entity belongs to a storage. </summary>
        private void ResetUri()
        {
            // Only an entity whose chain of fathers ends in a storage has its cached URI cleared
            // and rebuilt at once. Rebuilding right away means any error from the Uri getter (an
            // empty name, for example) is thrown here, from the caller of ResetUri.
            if (this.IsLastFatherStorage(this))
            {
                this.uri = null;

                // Regenerate the URI from the fathers' names.
                string regeneratedUri = this.Uri;
            }
        }

        /// <summary>   Gets the current storage. </summary>
        /// <returns>   The current storage. </returns>
        private Dictionary<string, EquationStorageEntity> CurrentStorage()
        {
            // Returns this accessor's cache map, creating it if needed, or null for an unbound
            // entity so callers skip caching.
            if (this.Provider != null)
            {
                if (!LoadedEntitiesDictionary.ContainsKey(this.Provider))
                {
                    LoadedEntitiesDictionary.Add(this.Provider, new Dictionary<string, EquationStorageEntity>());
                }

                return LoadedEntitiesDictionary[this.Provider];
            }
            else
            {
                return null;
            }
        }

        /// <summary>   Registers the loaded entities. </summary>
        /// <param name="uri">  URI of the resource. </param>
        /// <param name="item"> The item. </param>
        private static void RegisterInLoaded(string uri, EquationStorageEntity item)
        {
            // Overwrites any entity already cached under the same URI. An unbound item or a blank
            // URI is skipped without error.
            Dictionary<string, EquationStorageEntity> loadedEntities = item.CurrentStorage();
            if (loadedEntities != null && !string.IsNullOrWhiteSpace(uri))
            {
                loadedEntities[uri] = item;
            }
        }

        /// <summary>   Registers the loaded entities children. </summary>
        /// <param name="item"> The item. </param>
        private static void RegisterInLoadedChildren(EquationStorageEntity item)
        {
            // Walks only children already held in memory, through the field, so the store is never
            // asked for listings here.
            if (item != null && item.children != null)
            {
                foreach (EquationStorageEntity child in item.children)
                {
                    RegisterInLoaded(child.Uri, child);
                    RegisterInLoadedChildren(child);
                }
            }
        }

        /// <summary>   Updates the loaded entities. </summary>
        /// <param name="item"> The item. </param>
        private static void UpdateRegisterInLoaded(EquationStorageEntity item)
        {
            if (item == null)
            {
                return;
            }

            // An entity may be cached under several keys, for example its old and new URI. Every
            // key pointing to it is removed, its URI is rebuilt, and it is stored under the new
            // key. Its children are handled the same way, because their URIs contain the parent's.
            // For example, a section renamed from A to B loses the key built with A and gains the
            // one built with B, and each of its channels is re-keyed likewise.
            List<string> removeUris = new List<string>();
            Dictionary<string, EquationStorageEntity> loadedEntities = item.CurrentStorage();
            if (loadedEntities != null)
            {
                if (loadedEntities.ContainsValue(item))
                {
                    foreach (var pair in loadedEntities)
                    {
                        if (pair.Value == item)
                        {
                            removeUris.Add(pair.Key);
                        }
                    }
                }

                foreach (string revoveUri in removeUris)
                {
                    loadedEntities.Remove(revoveUri);
                }

                item.ResetUri();
                if (!string.IsNullOrWhiteSpace(item.Uri))
                {
                    loadedEntities[item.Uri] = item;
                }

                // Recursion uses the Children property, which may list children from the store if
                // they were not loaded.
                foreach (EquationStorageEntity child in item.Children)
                {
                    UpdateRegisterInLoaded(child);
                }
            }
        }

        /// <summary>   Removes from loaded enties. </summary>
        /// <param name="item"> The item. </param>
        private static void RemoveFromLoaded(EquationStorageEntity item)
        {
            // Removes every key that points to this item, then does the same for each child. The
            // keys are collected first, because removing entries while enumerating the dictionary
            // would throw.
            Dictionary<string, EquationStorageEntity> loadedEntities = item.CurrentStorage();
            if (loadedEntities != null)
            {
                if (loadedEntities.ContainsValue(item))
                {
                    List<string> removeUris = new List<string>();
                    foreach (var pair in loadedEntities)
                    {
                        if (pair.Value == item)
                        {
                            removeUris.Add(pair.Key);
                        }
                    }

                    foreach (string revoveUri in removeUris)
                    {
                        loadedEntities.Remove(revoveUri);
                    }
                }

                foreach (EquationStorageEntity child in item.Children)
                {
                    RemoveFromLoaded(child);
                }
            }
        }

        /// <summary>   Query if 'entity' is last father storage. </summary>
        /// <param name="entity"> The entity. </param>
        /// <returns>   true if last father storage, false if not. </returns>
        private bool IsLastFatherStorage(EquationStorageEntity entity)
        {
            // Climbs the fathers until it finds a storage or runs out. A condition under a
            // channel, section and storage returns true, and a section with no father returns
            // false.
            if (entity == null)
            {
                return false;
            }

            if (entity.EntityType == EquationEntity.Storage)
            {
                return true;
            }

            return this.IsLastFatherStorage(entity.Father);
        }

        /// <summary>
        /// Check if a given URI is at least a well-formed URI.
        /// </summary>
        /// <param name="targetUri">Target URI which is to be tested.</param>
        private static void CheckUri(string targetUri)
        {
            // Any exception from the UriHandler constructor is turned into a LabCalcException that
            // names the rejected URI.
            try
            {
                var uhandler = new UriHandler(targetUri);
            }
            catch
            {
                throw new LabCalcException(string.Format(Strings.EquationStorageAttachFailedFatherUriIsNotWellFormed, targetUri), ConsoleExitCode.UnknownException);
            }
        }

        /// <summary>
        /// Determines whether some child is bound to provider.
        /// </summary>
        /// <returns>Returns true if there is at least one child, which is bound to provider.</returns>
        private bool IsSomeChildBoundToProvider()
        {
            // Only direct children are inspected. Reading Children can list them from the store
            // when this entity is bound.
            foreach (EquationStorageEntity child in this.Children)
            {
                if (child.Provider != null)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether names of this instance and all of its children are defined.
        /// </summary>
        /// <returns>Returns true if names of this instance and all of its children are defined.</returns>
        private bool AreNamesDefined()
        {
            // Checks this name and, recursively, every descendant's name. The first empty one
            // returns false.
            if (string.IsNullOrEmpty(this.name))
                return false;

            foreach (var child in this.Children)
            {
                if (!child.AreNamesDefined())
                    return false;
            }

            return true;
        }

        /// <summary>   Saves the children. </summary>
        /// <returns>   An empty string if no error, otherwise error message. </returns>
        private string CreateChildren(string fatherUriInDb, IEquationAccessor equationAccessor, string childName)
        {
            // Creates one named child of this entity's type under the father URI. URI changes are
            // applied to the cache first. Failure is either a main error or both a changed index
            // and a per-item message, and it is returned as formatted text rather than thrown.
            int[] index;
            string[] errorMessage;
            ChangedURICollection eventArgs;
            string errorMessageString = equationAccessor.CreateChildren(fatherUriInDb, this.EntityType, new string[] { childName }, out index, out errorMessage, out eventArgs);

            EquationStorageEntity.ProcessURIStatuses(eventArgs, this.Core);

            if (!string.IsNullOrEmpty(errorMessageString) || ((index != null && index.Length != 0 && errorMessage != null && errorMessage.Length != 0)))
            {
                StringBuilder report = new StringBuilder();
                report.AppendLine(errorMessageString);
                if (index.Length != 0 && errorMessage.Length != 0)
                {
                    report.AppendLine(errorMessage[0]);
                }

                string methodName = "IEquationAccessor.CreateChildren";
                return string.Format(Strings.MethodReturnError_, methodName, report);
            }

            return string.Empty;
        }

        /// <summary>
        /// Remove Disconnected Accessors.
        /// </summary>
        private static void RemoveDisconnectedAccessors()
        {
            // Drops the cache map of every accessor whose Connection is empty, so entities of
            // closed libraries are no longer returned.
            List<IEquationAccessor> obsoleteProviders = null;
            if (CheckAccessorsDisconnected(out obsoleteProviders) && obsoleteProviders != null && obsoleteProviders.Count > 0)
            {
                foreach (var obsoleteProvider in obsoleteProviders)
                {
                    LoadedEntitiesDictionary.Remove(obsoleteProvider);
                }
            }
        }

        /// <summary>
        /// Checks the accessors disconnected.
        /// </summary>
        /// <param name="accessorsToBeRemoved">The accessors to be removed.</param>
        /// <returns>True if at least one accessor has no connection.</returns>
        private static bool CheckAccessorsDisconnected(out List<IEquationAccessor> accessorsToBeRemoved)
        {
            // Disconnected accessors are collected into a separate list, because the caller
            // removes them only after the dictionary's keys have been enumerated. The list stays
            // null when none is found.
            accessorsToBeRemoved = null;
            if (LoadedEntitiesDictionary.Count == 0)
            {
                return false;
            }

            foreach (var equationAccessor in LoadedEntitiesDictionary.Keys)
            {
                if (string.IsNullOrEmpty(equationAccessor.Connection))
                {
                    if (accessorsToBeRemoved == null)
                    {
                        accessorsToBeRemoved = new List<IEquationAccessor>();
                    }

                    accessorsToBeRemoved.Add(equationAccessor);
                }
            }

            if (accessorsToBeRemoved != null && accessorsToBeRemoved.Count > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>   Copy children conditions recursive. </summary>
        /// <param name="condition">                The condition. </param>
        /// <param name="parentEntity">             The parent entity. </param>
        /// <param name="overrideExistingItems">    true to override existing items. </param>
        /// <returns>   A string. </returns>
        private string PasteChildrenConditionsRecursive(EquationCondition condition, EquationStorageEntity parentEntity, bool overrideExistingItems = true)
        {
            // Pastes a copy of a condition, with its nested conditions, under parentEntity. The
            // parent must have a name, and the condition must have both a name and a logical
            // expression. Under a condition parent, the parent's expression must be non-empty and
            // not the default expression, and the pasted condition must not be a default one. Each
            // rule that fails returns one message, and errors from nested conditions are appended
            // as lines.
            string result = string.Empty;

            try
            {
                if (string.IsNullOrWhiteSpace(parentEntity?.Name))
                {
                    result = string.Format("Paste operation failed. Reason: {0}", "Empty parent.");
                    return result;
                }

                if (condition == null || string.IsNullOrWhiteSpace(condition.Name) ||
                    string.IsNullOrWhiteSpace(condition.LogicalExpression))
                {
                    result = string.Format("Paste operation failed. Reason: {0}", "Empty child.");
                    return result;
                }

                if (parentEntity is EquationCondition)
                {
                    var parentCondition = parentEntity as EquationCondition;
                    // The parent's expression is compared with the default case-sensitively, while
                    // the pasted condition's expression is compared ignoring case.
                    if (string.IsNullOrEmpty(parentCondition.LogicalExpression) || parentCondition.LogicalExpression.Equals(Constants.EL.ExpressionDefault))
                    {
                        result = string.Format("Paste operation failed. Reason: {0}", "DEFAULT conditions cannot have nested children conditions.");
                        return result;
                    }
                    if (!string.IsNullOrWhiteSpace(condition.LogicalExpression) &&
                        condition.LogicalExpression.Equals(Constants.EL.ExpressionDefault,
                            StringComparison.OrdinalIgnoreCase))
                    {
                        result =
                            string.Format("Paste operation failed. Reason: {0}",
                                "Default condition may exist only under Channel and cannot be nested.");
                        return result;
                    }
                }

                // The copy takes only the source name and core at first. The clash check works
                // because the copy's URI is built from that name under the parent.
                var copiedConditionToParrentEntity = new EquationCondition(condition.Name, condition.Core);
                if (parentEntity.Children.Contains(copiedConditionToParrentEntity))
                {
                    // When overriding, the existing condition is looked up under the URI of this
                    // entity, the paste target of CopyAsNewChildren, and removed from this
                    // entity's Children. Without override, the copy takes a new name from
                    // CreateItemName.
                    if (overrideExistingItems)
                    {
                        // new object give same uri, as URI uses name of channel only for generation
                        UriELHandler destinationUriHandler = new UriELHandler(this.Uri);
                        UriELHandler existingConditionUri =
                            destinationUriHandler.AddChild(condition.Name);
                        if (!string.IsNullOrWhiteSpace(existingConditionUri.ToString()) &&
                            existingConditionUri.ELType == EquationEntity.Condition)
                        {
                            // same as channel
                            EquationStorageEntity existingCondition = EquationStorageEntity.GetInstanceByUri(
                                (string)existingConditionUri,
                                this.Provider, this.Core);
                            if (existingCondition != null)
                            {
                                this.Children.Remove(existingCondition);
                            }
                        }
                    }
                    else
                    {
                        copiedConditionToParrentEntity.Name = ELReusableOperations.CreateItemName(this, copiedConditionToParrentEntity.Name);
                    }
                }

                try
                {
                    // Unlike sections and channels, the condition's properties are copied before
                    // it is added to the parent. A failure here is only logged as a warning.
                    copiedConditionToParrentEntity.Description = condition?.Description;
                    copiedConditionToParrentEntity.Equation = condition?.Equation;
                    copiedConditionToParrentEntity.LogicalExpression = condition?.LogicalExpression;
                }
                catch (Exception ex)
                {
                    Core.Logger.WriteLogMessage(LogMessageType.Warning,
                                                LogLevel.StandardLocalAndCalculationTracker,
                                                ex.Message);
                }

                parentEntity.Children.Add(copiedConditionToParrentEntity);

                // Nested conditions are pasted under the new copy, recursively. These calls use
                // the default override of true.
                foreach (var conditionChild in condition.Conditions)
                {
                    string error = this.PasteChildrenConditionsRecursive(conditionChild, copiedConditionToParrentEntity);
                    if (!string.IsNullOrWhiteSpace(error))
                        result += error + "\n";
                }

                try
                {
                    // The link cannot be set yet, because the target condition may not have been
                    // pasted. The copy's URI and the target's name are recorded for
                    // CopyAsNewChildren to resolve.
                    if (condition.LinkedTo != null)
                    {
                        // This condition will have a new uri, so we will need to link to a
                        // condition with the original name we copied it from. 
                        string copiedChildCondUri = copiedConditionToParrentEntity != null ? copiedConditionToParrentEntity.Uri : null;
                        if (!linkedToCollection.ContainsKey(copiedChildCondUri))
                        {
                            string linkedToName = condition?.LinkedTo?.Name;
                            if (!string.IsNullOrWhiteSpace(copiedChildCondUri) &&
                                !string.IsNullOrWhiteSpace(linkedToName))
                            {
                                linkedToCollection.Add(copiedChildCondUri, linkedToName);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    result += ex.Message + "\n";
                }
            }
            catch (Exception ex)
            {
                result += ex.Message + "\n";
            }

            return result;
        }

        /// <summary> Searches for the first condition in channel. </summary>
        /// <param name="parentEntity">    The channel. </param>
        /// <param name="scvName"> The condition name. </param>
        /// <returns> The found condition. </returns>
        private EquationCondition FindConditionInChannelRecursive(EquationStorageEntity parentEntity, string scvName)
        {
            // Depth-first search that checks the entity itself and then its children in order,
            // returning the first condition whose name matches exactly, case-sensitive. For
            // example, searching a channel for B returns a condition named B even when it sits
            // deep in the first branch, before checking later siblings. Any exception ends the
            // search with null.
            EquationCondition result = null;
            try
            {
                if (string.IsNullOrWhiteSpace(scvName))
                {
                    return result;
                }

                if (parentEntity == null || string.IsNullOrWhiteSpace(parentEntity.Name))
                {
                    return result;
                }

                if (parentEntity.Name.Equals(scvName) && parentEntity is EquationCondition)
                {
                    result = parentEntity as EquationCondition;
                    return result;
                }

                if (parentEntity.Children != null)
                {
                    foreach (var child in parentEntity.Children)
                    {
                        result = this.FindConditionInChannelRecursive(child, scvName);
                        if (result != null)
                        {
                            return result;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary> Searches for the first scv in equation storage. </summary>
        /// <param name="parentEntity">    Equation storage.</param>
        /// <param name="scvName"> The full name of scv in format "sectionName:channelName". </param>
        /// <returns> The found scv. Null if nothing found. </returns>
        private EquationChannel FindScv(EquationStorage parentEntity, string scvName)
        {
            // Resolves a "sectionName:channelName" text in a storage. The first section with that
            // exact name is chosen, then the first channel in it with the exact channel name. Null
            // is returned for any missing part, and also when an exception occurs.
            EquationChannel result = null;
            try
            { 
                if (parentEntity == null)
                {
                    return null;
                }

                if (string.IsNullOrWhiteSpace(scvName))
                {
                    return null;
                }

                // The text is split at the first colon only. "Main:Speed:X" gives section Main and
                // channel "Speed:X", while text without a colon gives one part and returns null.
                string[] splittedScvString = scvName.Split(new char[] { ':' }, 2);
                if (splittedScvString.Length != 2 ||
                    string.IsNullOrWhiteSpace(splittedScvString[0]) ||
                    string.IsNullOrWhiteSpace(splittedScvString[1]))
                {
                    return null;
                }

                string secName = splittedScvString[0];
                string scvChannelName = splittedScvString[1];

                if (parentEntity.Sections == null)
                {
                    return null;
                }

                EquationSection selSection = null;
                foreach (var section in parentEntity.Sections)
                {
                    if (section != null &&
                        !string.IsNullOrWhiteSpace(section.Name) &&
                        section.Name.Equals(secName))
                    {
                        selSection = section;
                        break;
                    }
                }

                if (selSection == null || selSection.Channels == null)
                {
                    return null;
                }

                foreach (var channel in selSection.Channels)
                {
                    if (channel != null &&
                        !string.IsNullOrWhiteSpace(channel.Name) &&
                        channel.Name.Equals(scvChannelName))
                    {
                        result = channel;
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// Binds the specified property values to a <see cref="EquationStorageEntity"/> instance.
        /// </summary>
        /// <param name="uriValue">The URI value.</param>
        /// <param name="propertyValues">The property values.</param>
        protected virtual void Bind(string uriValue, EquationPropertyValue[] propertyValues)
        {
            // The URI is always taken, even when no properties came back. Unknown property names
            // are ignored. Convert.ToString turns a null Name or Description value into an empty
            // string. Setting Name rebuilds the URI through ResetUri, which can replace the value
            // just set when the entity sits under a storage.
            this.uri = uriValue;

            if (propertyValues == null)
            {
                return;
            }

            foreach (EquationPropertyValue property in propertyValues)
            {
                switch (property.Name)
                {
                    case "Name":
                        this.name = Convert.ToString(property.Value);
                        this.ResetUri();
                        break;
                    case "Description":
                        this.description = Convert.ToString(property.Value);
                        break;
                    case "ReadOnly":
                        this.readOnly = property.Value.ToString();
                        break;
                }
            }
        }

        /// <summary> Finds with text in a specified entity and all of its children.</summary>
        ///
        /// <param name="searchString">  Text to search.</param>
        /// <param name="entity">   Entity to search. Usually a highest level entity is used.</param>
        /// <param name="matchText"> Is true if match text option is selected</param>
        /// <param name="foundUris">The URIs of the found entities.</param>
        ///
        /// <returns> Message about success or unsuccess. </returns>
        protected string FindRecursive(string searchString, EquationStorageEntity entity, bool matchText, ref HashSet<string> foundUris)
        {
            // Adds to foundUris the URI of every entity in the subtree whose fields match. With
            // matchText a field must equal the search text exactly. Otherwise the search text and
            // the field are both upper-cased and a substring test is used, so "spe" matches a name
            // Speed. The set ignores case, so an entity that matches several fields is listed
            // once. The first error returned from any level stops the search.
            if (foundUris == null)
                foundUris = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            if (string.IsNullOrEmpty(searchString))
            {
                return "Nothing to search.";
            }

            // A null entity resets the caller's set to a new empty one as well as returning an
            // error.
            if (entity == null)
            {
                // foundUris entitites clear
                foundUris = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

                return "Entity could not be null.";
            }

            try
            {
                // if for phrase return capital 
                if (!matchText)
                {
                    searchString = searchString.ToUpper();
                }

                if (matchText)
                {
                    if (entity.Name == searchString)
                    {
                        foundUris.Add(entity.Uri);
                    }
                }
                else
                {
                    if (entity.Name.ToUpper().Contains(searchString))
                    {
                        foundUris.Add(entity.Uri);
                    }
                }

                if (matchText)
                {
                    if (entity.Description == searchString)
                    {
                        foundUris.Add(entity.Uri);
                    }
                }
                else
                {
                    if (entity.Description.ToUpper().Contains(searchString))
                    {
                        foundUris.Add(entity.Uri);
                    }
                }

                // Beyond name and description, each type searches its own fields: a section its
                // control vector's name, a channel its data type, unit and permutation type, and a
                // condition its expression, equation and linked condition's name.
                switch (entity.EntityType)
                {
                    case EquationEntity.Section:
                        var section = entity as EquationSection;
                        if (section.SectionControlVector != null)
                        {
                            if (matchText)
                            {
                                if (section.SectionControlVector.Name == searchString)
                                {
                                    foundUris.Add(section.Uri);
                                }
                            }
                            else
                            {
                                if (section.SectionControlVector.Name.ToUpper().Contains(searchString))
                                {
                                    foundUris.Add(section.Uri);
                                }
                            }
                        }

                        break;

                    case EquationEntity.Channel:
                        var channel = entity as EquationChannel;
                        if (matchText)
                        {
                            // Enum values are compared by their names as text, so a search for an
                            // enum member's name finds channels that use it.
                            if (channel.DataType.ToString() == searchString ||
                                channel.Unit == searchString ||
                                channel.PermutationType.ToString() == searchString)
                            {
                                foundUris.Add(channel.Uri);
                            }
                        }
                        else
                        {
                            if (channel.DataType.ToString().ToUpper().Contains(searchString) ||
                                channel.PermutationType.ToString().ToUpper().Contains(searchString) ||
                                channel.Unit.ToUpper().Contains(searchString))
                            {
                                foundUris.Add(channel.Uri);
                            }
                        }

                        break;

                    case EquationEntity.Condition:
                        var condition = entity as EquationCondition;
                        if (matchText)
                        {
                            if (condition.LogicalExpression == searchString ||
                                condition.Equation == searchString ||
                                (condition.LinkedTo != null && condition.LinkedTo.Name == searchString))
                            {
                                foundUris.Add(condition.Uri);
                            }
                        }
                        else
                        {
                            if (condition.LogicalExpression.ToUpper().Contains(searchString) ||
                                condition.Equation.ToUpper().Contains(searchString) ||
                                (condition.LinkedTo != null && condition.LinkedTo.Name.ToUpper().Contains(searchString)))
                            {
                                foundUris.Add(condition.Uri);
                            }
                        }

                        break;
                }

                // Children are searched depth-first in list order, each call sharing the same set.
                if (entity.Children != null)
                {
                    foreach (EquationStorageEntity child in entity.Children)
                    {
                        var errorMessage = this.FindRecursive(searchString, child, matchText, ref foundUris);
                        if (!string.IsNullOrEmpty(errorMessage))
                        {
                            return errorMessage;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

            return string.Empty;
        }

        protected EquationChannel GetEquationChannel(string channelIdentifier)
        {
            // The identifier must contain the section-and-channel separator. It is split at the
            // first one, so anything after it stays in the channel name, and an identifier without
            // it leaves s with one element, so reading s[1] throws.
            string[] s = channelIdentifier.Split(new[] {Constants.EL.Separators.SectionAndChannel}, 2);

            string sectionName = s[0];
            string channelName = s[1];

            // An entity with no father returns null. Otherwise the fathers are climbed to the
            // nearest storage, and null is returned if none is found.
            if (this.Father != null)
            {
                EquationStorageEntity storage = this.Father;
                EquationStorage currentStorage = storage as EquationStorage;
                while (currentStorage == null && storage.Father != null)
                {
                    storage = storage.Father;
                    currentStorage = storage as EquationStorage;
                }

                if (currentStorage == null)
                {
                    return null;
                }

                // Looks the section up by name in the storage, then the channel by name in that
                // section. An exact channel match is returned first.
                EquationSection section = currentStorage.Sections[sectionName];

                if (section == null)
                {
                    return null;
                }


                EquationChannel channel = section.Channels[channelName];

                if (channel != null)
                {
                    return channel;
                }
                else
                {
                    // Without an exact match, each channel's name and pattern identifier are
                    // turned into a regular expression. A channel with no expression is skipped,
                    // and the first pattern that matches a requested name without braces is
                    // returned.
                    var channels = section.Channels.ToArray();

                    foreach (var ch in channels)
                    {
                        var rx = GenerateRegExFromChannel.RegExFromPatternedChannelName(ch.Name, ch.PatternChannelsIdentifier);
                        if (rx != null)
                        {
                            var match = rx.IsMatch(channelName);
                            if (match && !channelName.Contains("{") && !channelName.Contains("}"))
                            {
                                return ch;
                            }
                        }
                        else
                        {
                            //This section is not a TD I/O section, skip it.
                            continue;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Refreshes the tags.
        /// </summary>
        /// <param name="properties">The properties.</param>
        protected void Refresh(EquationPropertyValue[] properties)
        {
            // Same property names as the protected Bind, but the URI is not touched and ResetUri
            // is not called, so only the cached fields change.
            if (properties != null)
            {
                foreach (var property in properties)
                {
                    switch (property.Name)
                    {
                        case "Name":
                            this.name = property.Value.ToString();
                            break;
                        case "Description":
                            this.description = property.Value.ToString();
                            break;
                        case "ReadOnly":
                            this.readOnly = property.Value.ToString();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Saves this instance name
        /// </summary>
        /// <returns>Returns an empty string on success; an error message otherwise.</returns>
        protected virtual string Save()
        {
            // Writes Name, Description and ReadOnly in that order. The first failure skips the
            // rest, and its message is returned instead of thrown.
            string result = string.Empty;
            try
            {
                this.SavePropertyToProvider("Name", false, type: DataType.String, value: this.name);
                this.SavePropertyToProvider("Description", false, type: DataType.String, value: this.description);
                this.SavePropertyToProvider("ReadOnly", false, type: DataType.String, value: this.readOnly);
            }
            catch (Exception ex)
            {
                result += ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Saves the property <see cref="Provider"/>.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="isArray">True if the value is an array.</param>
        /// <param name="type">The type.</param>
        /// <param name="value">Value of property.</param>
        protected void SavePropertyToProvider(string propertyName, bool isArray, DataType type, object value)
        {
            // Requires a bound accessor, because Provider is dereferenced without a check. Writes
            // one property at this entity's current URI.
            int[] index;
            string[] messages;
            ChangedURICollection eventArgs;
            string error = this.Provider.SetProperties(
                uri: this.Uri,
                pProperties: new EquationPropertyValue[] { new EquationPropertyValue(propertyName, isArray, type, value) },
                pIndexes: out index,
                pMessages: out messages,
                changedURIs: out eventArgs);

            // URI changes are applied to the cache before errors are checked, so a rename reported
            // by the store is followed even when the write also returns an error.
            EquationStorageEntity.ProcessURIStatuses(eventArgs, this.Core);

            // Failure is a main error, or both a changed index and a per-item message. The
            // exception text combines the main error with the first per-item message.
            if (!string.IsNullOrEmpty(error) || ((index.Length != 0 && messages.Length != 0)))
            {
                StringBuilder report = new StringBuilder();
                report.AppendLine(error);
                if (index.Length != 0 && messages.Length != 0)
                {
                    report.AppendLine(messages[0]);
                }

                throw new LabCalcException(string.Format(Strings.EquationStorageSetPropertyFailedReason, report), ConsoleExitCode.UnknownException);
            }
        }
        #endregion
    }
}
