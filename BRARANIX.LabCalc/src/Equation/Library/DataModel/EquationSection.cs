/*
 * Represents one section of an equation storage and manages its child channels and its section
 * control vector. The section control vector is stored in the provider as a "Scv" text property
 * that joins a section name and a channel name. Bind keeps that text unresolved, and the first
 * read of SectionControlVector resolves it through the parent storage's sections. Save writes it
 * back in the same form. Refresh and InitializeDependencies first handle this section and then
 * pass the work to every channel.
 */
namespace BRARANIX.LabCalc.Equation.Library.DataModel
{
    using System;
    using System.Collections.Generic;
    using Environment;
    using Environment.Logging;
    using Environment.Localizaton;
    using Environment.Settings;
    using Environment.Utilities;
    using Storage;
    using TestData.Cache;
    using TestData.DataModel;

    /// <summary>
    /// An equation section that holds equation channels.
    /// </summary>
    public class EquationSection : EquationStorageEntity
    {
        // The child equations.
        private EquationCollection<EquationChannel> channels;
        /// <summary>
        /// Cached parent storage, filled either by the setter or lazily from Father.
        /// </summary>
        private EquationStorage equationStorage;
        /// <summary>
        /// Raw "section, separator, channel" text taken from the "Scv" property; it stays set until
        /// a read resolves it or a set replaces it.
        /// </summary>
        private string scvIdentifier;
        /// <summary>
        /// The resolved control vector channel; once it is non-null, Bind no longer overwrites the
        /// identifier.
        /// </summary>
        private EquationChannel sectionControlVector;
        public string SectionNameInVb { get; set; } = String.Empty;

        #region Constructors

        /// <summary>
        /// EquationSection constructor for a new uri in the database.
        /// </summary>
        /// <param name="name">Name of equation to create.</param>
        /// <param name="core">The core.</param>
        public EquationSection(string name, Core core) : base(null, core)
        {
            // A new section starts without a provider; the EquationStorage setter attaches it when
            // the storage has one.
            Provider = null;
            Name = name;
        }
        /// <summary>
        /// EquationSection constructor for an existing uri in the database.
        /// </summary>
        /// <param name="uri">The uri of the existing equation.</param>
        /// <param name="equationAccessor">The Equation Accessor of the existing equation.</param>
        /// <param name="core">The core.</param>
        internal EquationSection(string uri, IEquationAccessor equationAccessor, Core core) : base(
            equationAccessor, core)
        {
            // The accessor is passed here as the property source, so the stored "Scv" text is
            // captured at construction.
            Bind(uri, equationAccessor);
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the equation entity type of this instance.
        /// </summary>
        public override EquationEntity EntityType => EquationEntity.Section;

        /// <summary>
        /// Gets the equation type of the children of this instance.
        /// </summary>
        public override EquationEntity ChildType => EquationEntity.Channel;

        /// <summary>
        /// Gets or sets the section control vector of this section.
        /// </summary>
        public EquationChannel SectionControlVector
        {
            get
            {
                // Resolution needs both pending text and a parent; without a parent, the cached
                // channel, which may be null, is returned and the text is kept.
                if (scvIdentifier != null && !string.IsNullOrWhiteSpace(scvIdentifier) && Father != null)
                {
                    // For example, with text "Main", separator, "Speed", r[0] is "Main" and r[1]
                    // is "Speed".
                    string[] r = scvIdentifier.Split(Constants.EL.Separators.SectionAndChannel);
                    string sectionName = r[0];
                    string channelName = r[1];
                    // The section is looked up by name among the parent storage's sections, not
                    // only in this section.
                    EquationSection sect = ((EquationStorage) Father)?.Sections[sectionName];
                    if (sect == null)
                    {
                        string err =
                            string.Format(
                                Strings.DataModel_NotFoundDependentItemType0_Name1_Uri2_Connection3,
                                nameof(EquationSection), sectionName, Uri, Provider.Connection);
                        Core.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.StandardLocalAndCalculationTracker,
                            err);
                        // On a failed lookup the identifier is left in place, so every later read
                        // retries and logs again.
                        return null;
                    }

                    EquationChannel ch = sect.Channels[channelName];
                    if (ch == null)
                    {
                        string err =
                            string.Format(
                                Strings.DataModel_NotFoundDependentItemType0_Name1_Uri2_Connection3,
                                nameof(EquationChannel), channelName, Uri, Provider.Connection);
                        Core.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.StandardLocalAndCalculationTracker,
                            err);
                        return null;
                    }

                    // The identifier is cleared only after both lookups succeed, so the text is
                    // resolved once.
                    scvIdentifier = null;
                    sectionControlVector = ch;
                    return sectionControlVector;
                }

                return sectionControlVector;
            }
            set
            {
                // A channel that belongs to a different provider is rejected; if either side has
                // no provider, the check is skipped.
                if (value != null && Provider != null && !ReferenceEquals(Provider, value.Provider))
                {
                    throw new LabCalcException(
                        Strings.EntityProviderDifferentFromNewValueProvider,
                        ConsoleExitCode.UnknownException);
                }

                if (Provider != null)
                {
                    // A null value is saved as an empty string, which the getter treats as no
                    // control vector.
                    string valueAsString = value == null
                        ? string.Empty
                        : value.Section.Name + Constants.EL.Separators.SectionAndChannel + value.Name;
                    SavePropertyToProvider("Scv", false, DataType.String, valueAsString);
                }

                // A stored identifier not yet resolved is dropped, so the next read returns this value.
                scvIdentifier = null;
                sectionControlVector = value;
            }
        }

        /// <summary>
        /// Gets or sets the master equation storage.
        /// </summary>
        public EquationStorage EquationStorage
        {
            get
            {
                // If Father is not an EquationStorage, the cast gives null and is retried on the
                // next get.
                if (equationStorage == null && Father != null)
                {
                    equationStorage = Father as EquationStorage;
                }

                return equationStorage;
            }

            set
            {
                // The storage is required because its provider decides how this section is
                // attached.
                if (value == null)
                {
                    throw new ArgumentNullException();
                }

                if (Provider != null && !ReferenceEquals(Provider, value.Provider))
                {
                    throw new LabCalcException(
                        Strings.EquationSectionProviderDifferentFromNewEquationStorageProvider,
                        ConsoleExitCode.UnknownException);
                }

                // An unattached section takes on the storage's Uri and provider, so later property
                // saves reach that provider.
                if (Provider == null && value.Provider != null)
                {
                    Attach(value.Uri, value.Provider);
                }

                equationStorage = value;
            }
        }

        /// <summary>
        /// Gets the collection of children.
        /// </summary>
        public EquationCollection<EquationChannel> Channels
        {
            get
            {
                if (channels == null)
                {
                    // The collection wraps Children, so channels added here are the entity's
                    // children.
                    channels = new EquationCollection<EquationChannel>(Children);
                }

                return channels;
            }
        }

        #endregion Properties

        #region Functions

        internal override void Refresh()
        {
            // Each early return leaves SynchronizationState unchanged; the state is set to OK only
            // when the refresh goes ahead.
            if (BanDependencies)
            {
                return;
            }

            if (DoNotCallRefresh > 0)
            {
                return;
            }

            if (SynchronizationState == SynchronizationStatus.DeletedObject)
            {
                return;
            }

            // The state is set to OK before reading, so a provider error still leaves it OK.
            SynchronizationState = SynchronizationStatus.OK;
            try
            {
                if (Provider != null)
                {
                    var err = Provider.GetProperties(Uri, PropertyKind.Scalar, out var vc);
                    if (!String.IsNullOrEmpty(err))
                    {
                        // A provider error stops the refresh here, and the channels are not
                        // refreshed either.
                        return;
                    }

                    if (vc != null && vc.Length > 0)
                    {
                        // Only a non-empty property array is applied, so an empty result keeps the
                        // current values.
                        Refresh(vc);
                    }
                }

                // Channels are refreshed even when the section has no provider; any exception from
                // the whole block is swallowed.
                if (Channels != null && Channels.Count > 0)
                {
                    foreach (EquationChannel eqCh in Channels)
                    {
                        eqCh.Refresh();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Collects dependency errors from all channels that are not deleted; an empty list means
        /// none were reported.
        /// </summary>
        internal void InitializeDependencies(out List<string> errors)
        {
            errors = new List<string>();
            var chErrors = new List<string>();
            foreach (EquationChannel ch in Channels)
            {
                // Null and deleted channels are skipped, so their errors never appear in the
                // result.
                if (ch != null && ch.SynchronizationState != SynchronizationStatus.DeletedObject)
                {
                    chErrors.Clear();
                    ch.InitializeDependencies(out chErrors);
                    if (chErrors.Count > 0)
                    {
                        errors.AddRange(chErrors);
                    }
                }
            }
        }

        /// <summary>
        /// Used by Uri constructors.
        /// </summary>
        /// <param name="uriValue">The uri value.</param>
        /// <param name="propertyValues">The property values; any unexpected values are ignored.</param>
        protected override void Bind(string uriValue, EquationPropertyValue[] propertyValues)
        {
            // With null values the base Bind is skipped as well, so no Uri or properties are set.
            if (propertyValues == null)
            {
                return;
            }

            base.Bind(uriValue, propertyValues);
            foreach (EquationPropertyValue pv in propertyValues)
            {
                if (pv.Value != null)
                {
                    // A channel that is already resolved or set wins over the stored text, and
                    // later "Scv" entries overwrite earlier ones.
                    if (pv.Name == "Scv" && sectionControlVector == null)
                    {
                        scvIdentifier = pv.Value.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Saves the section and its section control vector.
        /// </summary>
        /// <returns>Empty string of success; otherwise the error.</returns>
        protected override string Save()
        {
            var result = string.Empty;

            try
            {
                // The base result is kept and the "Scv" write still happens even if the base
                // reported an error.
                result = base.Save();

                // The resolved object is saved; an identifier that was bound but never read is
                // written back as it was stored.
                string wcValueAsText = sectionControlVector == null ? scvIdentifier ?? string.Empty : sectionControlVector.Section.Name +
                                                                                     Constants.EL.Separators
                                                                                         .SectionAndChannel +
                                                                                     sectionControlVector.Name;
                SavePropertyToProvider("Scv", false, DataType.String, wcValueAsText);
            }
            catch (Exception e)
            {
                // The exception message is added to any error text the base returned, so the
                // result can hold both errors.
                result += e.Message;
            }

            return result;
        }


        /// <summary>
        /// Fills a section in one call: each channel is appended to Channels, then the description
        /// and the control vector are set.
        /// </summary>
        public void SetObject(IList<EquationChannel> childrenChannels,
            string description, EquationChannel scv)
        {
            foreach (EquationChannel ch in childrenChannels)
            {
                Channels.Add(ch);
            }

            Description = description;
            // A null control vector leaves any existing or pending control vector unchanged
            // instead of clearing it.
            if (scv != null)
            {
                SectionControlVector = scv;
            }
        }

        #endregion Functions
    }
}
