using System;
using System.Collections.Generic;
using System.Linq;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.TestData.Cache;

namespace BRARANIX.LabCalc.TestData.DataModel
{
    /// <summary>
    /// A section belongs to a test and owns its channels. It is either bound to a test database by
    /// URI or built unbound from a name alone.
    /// </summary>
    public class Section : DataModelBase, IEquatable<Section>
    {
        /// <summary>
        /// Bound sections are made inside the library, so callers get them from a test's Sections
        /// collection rather than constructing them.
        /// </summary>
        internal Section(string uri, ITestDataAccessor testDB)
        {
            Bind(uri, testDB);
        }

        /// <summary>
        /// Creates a section that is not bound to a database.
        /// </summary>
        /// <param name="name">Section Name.</param>
        public Section(string name)
        {
            // With no father and no accessor, Channels stays empty and Store throws until the
            // section is attached.
            this.Name = name;
            this.Father = null;
            this.TestDBAccessor = null;
        }

        #region Properties

        /// <summary>
        /// Gets the Entity this <see cref="Section"/> represents.
        /// </summary>
        public override Entity Entity
        {
            get
            {
                return Entity.Section;
            }
        }

        #endregion

        #region IEquatable

        ///<summary>
        /// Indicates whether the current object is equal to another object.
        ///</summary>
        ///
        ///<returns>
        /// true if the current object is equal to the <paramref name="obj">obj</paramref> parameter; otherwise, false.
        ///</returns>
        ///<param name="obj">An object to compare with this object.</param>
        public override bool Equals(object obj)
        {
            // Reference identity is checked first, so an object always equals itself without any
            // URI comparison.
            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }

            return this.Equals(obj as Section);
        }

        ///<summary>
        /// Indicates whether the current object is equal to another object of the same type.
        ///</summary>
        ///
        ///<returns>
        /// true if the current object is equal to the <paramref name="other">other</paramref> parameter; otherwise, false.
        ///</returns>
        ///<param name="other">An object to compare with this object.</param>
        public bool Equals(Section other)
        {
            if (other == null)
            {
                return false;
            }

            // URIs compare without regard to case, so two sections whose paths differ only in
            // letter case count as equal when they share an accessor.
            if (!this.Uri.Equals(other.Uri, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // The same URI under a different accessor instance is a different section, because the
            // accessors are compared by reference.
            if (this.TestDBAccessor != other.TestDBAccessor)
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
            // The hash comes from the URI without regard to case, matching what Equals compares.
            return this.Uri == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(this.Uri);
        }

        #endregion

        #region Behavior

        protected override void DetachChildren()
        {
            // A null list means Channels was never read, so no channel objects exist yet and there
            // is nothing to detach.
            if (this._channels == null)
            {
                return;
            }

            for (int index = 0; index < this._channels.Count; ++index)
            {
                // Each channel is detached from the database while staying in this section's list.
                DataModelBase.Detach(this._channels[index], false);
            }
        }

        protected override void AttachChildren()
        {
            if (this._channels == null)
            {
                return;
            }

            for (int index = 0; index < this._channels.Count; ++index)
            {
                // Channels are reattached under this section's current URI and accessor, so this
                // must run after the section itself is bound.
                this._channels[index].Attach(this.Uri, this.TestDBAccessor);
            }
        }

        /// <summary>
        /// Removes a specific child from the <see cref="Section"/>.
        /// </summary>
        /// <param name="child">The child.</param>
        protected override void RemoveChild(DataModelBase child)
        {
            if (this._channels != null)
            {
                // The cast throws InvalidCastException if the child is not a Channel.
                this._channels.Remove((Channel) child);
            }
        }

        protected override void RemoveChildren()
        {
            if (this._channels == null)
            {
                return;
            }

            // The loop runs backwards because each channel's Remove can take it out of this list,
            // which would shift later indexes in a forward loop.
            for (int index = this._channels.Count - 1; index >= 0; --index)
            {
                this._channels[index].Remove();
            }
        }

        protected override string Store(PropertyKind what)
        {
            // Only a bound section can store, so an unbound one fails here before the connection
            // is read.
            if (this.TestDBAccessor == null)
            {
                throw new ArgumentNullException("TestDBAccessor");
            }

            if (string.IsNullOrWhiteSpace(this.Connection))
            {
                throw new LabCalcException(string.Format(Strings.WithoutConnection_, "ITestDataAccessor"), ConsoleExitCode.UnknownException);
            }

            var pvList = new List<IPropertyValue>();
            foreach (var propName in TestDataConstants.SectionProperties)
            {
                // Only the properties whose kind matches what are written, and properties without
                // a value are skipped.
                if (TestDataHelper.MatchKind(what, propName))
                {
                    var propValue = this.GetPropertyValueModelBase(propName);
                    if (propValue != null)
                    {
                        pvList.Add(propValue);
                    }
                }
            }

            string message;
            // The write uses update mode, and any message from the database is returned to the
            // caller instead of being thrown.
            this.SetProperties(this.Uri, pvList.ToArray(), SetMode.Update, out message);
            return message;
        }

        #endregion

        /// <summary>
        /// Gets the channels in a section.
        /// </summary>
        public Collection<Channel> Channels
        {
            get
            {
                // Channels load lazily on first read and are cached. Later database changes are
                // not reloaded unless the collection is rebuilt.
                if (this._channels == null)
                {
                    this._channels = new Collection<Channel>(this);
                    if (this.TestDBAccessor != null)
                    {
                        if (string.IsNullOrWhiteSpace(this.Connection))
                        {
                            this._channels = null;
                            throw new LabCalcException(string.Format(Strings.WithoutConnection_, "ITestDataAccessor"), ConsoleExitCode.UnknownException);
                        }

                        // An empty path lists the direct channel children of this section's URI.
                        // Null entries are dropped.
                        var children = this.GetListChildren("", Entity.Channel);
                        foreach (var child in children)
                        {
                            if (child != null)
                            {
                                var childTemp = (Channel) child;
                                this._channels.Add(childTemp);
                            }
                        }
                    }
                }

                return this._channels;
            }
        }

        /// <summary>
        /// Gets the scv (section control vector).
        /// </summary>
        public Channel SectionControlVector
        {
            get
            {
                return this._scv;
            }

            set
            {
                // Replacing the control vector clears the cached bins and out-of-range results, so
                // the next GetScvBins recomputes them from the new vector.
                this._bins = null;
                this._counterOutOfRangeBins = 0;
                this._outOfRangeIndexes = string.Empty;
                this._scv = value;
            }
        }

        public Test Test
        {
            get { return (Test) this.Father; }
        }

        private Channel _scv;
        private Bin[] _bins = null;
        private int _counterOutOfRangeBins = 0;
        private string _outOfRangeIndexes = string.Empty;
        private Collection<Channel> _channels;

        /// <summary>
        /// Returns the bins of the section control vector, or null with zero counts when there is
        /// none. The result is cached until the vector is replaced.
        /// </summary>
        public Bin[] GetScvBins(out int counterOutOfRangeBins, out string outOfRangeIndexes)
        {
            if (this.SectionControlVector == null)
            {
                counterOutOfRangeBins = 0;
                outOfRangeIndexes = string.Empty;
                return null;
            }

            
            if (this._bins != null)
            {
                counterOutOfRangeBins = this._counterOutOfRangeBins;
                outOfRangeIndexes = this._outOfRangeIndexes;
                return this._bins;
            }

            // The out arguments write straight into the cache fields, so the counts are stored
            // together with the bins.
            this._bins = Bin.GetBins(this.SectionControlVector.Vector, out this._counterOutOfRangeBins, out this._outOfRangeIndexes);
            counterOutOfRangeBins = this._counterOutOfRangeBins;
            outOfRangeIndexes = this._outOfRangeIndexes;

            return this._bins;
        }
    }
}
