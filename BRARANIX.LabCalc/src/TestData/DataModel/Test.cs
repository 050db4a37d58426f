using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.TestData.Cache;

namespace BRARANIX.LabCalc.TestData.DataModel
{
    /// <summary>
    /// A test is the root of the data model and owns its sections. Bound and unbound forms work as
    /// they do for Section.
    /// </summary>
    public class Test : DataModelBase, IEquatable<Test>
    {
        /// <summary>
        /// Create/gets the test based on the specified name to the given parent url and 
        /// returns the test class.
        /// </summary>
        public static Test CreateOrGetTest(string parentUri, string name, ITestDataAccessor testDB)
        {
            // A database with a connection is required, because the test is created in the store
            // before it is wrapped.
            if (testDB == null)
            {
                throw new ArgumentNullException("testDB");
            }

            if (string.IsNullOrWhiteSpace(testDB.Connection))
            {
                throw new LabCalcException(string.Format(Strings.WithoutConnection_, "ITestDataAccessor"), ConsoleExitCode.UnknownException);
            }

            var uriHandler = new UriHandler(parentUri);

            var names = new[] { name };
            string[] errors;
            int[] errorIndexes;
            testDB.CreateChildren(uriHandler.CurrentUri, Entity.Test, names, out errorIndexes, out errors);
            // A creation failure is logged rather than thrown, and the test object is still
            // returned. This fits an existing test being fetched under the same name.
            if (errorIndexes.Length != 0)
            {
                var strBuilder = new StringBuilder();
                strBuilder.Append(uriHandler.CurrentUri);
                foreach (var errorIndex in errorIndexes)
                {
                    // The error indexes point into names, and with one name only index 0 can
                    // appear.
                    var message = names[errorIndex];
                    strBuilder.Append("; " + message + " : " + errors[errorIndex]);
                }

                var method = "ITestDataAccessor.CreateChildren";
                var message1 = string.Format(Strings.MethodReturnError_, method, strBuilder.ToString());
                Environment.Core.Instance.Logger.WriteLogMessage(Environment.Logging.LogMessageType.Error, Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, message1);
            }

            // The returned test is bound to the parent URI with the name added as a child.
            return new Test(uriHandler.AddChild(name).CurrentUri, testDB);
        }

        internal Test(string uri, ITestDataAccessor testDB)
        {
            Bind(uri, testDB);
        }

        /// <summary>
        /// Creates a test that is not bound to a database.
        /// </summary>
        /// <param name="name">Test Name.</param>
        public Test(string name)
        {
            this.Name = name;
            this.Father = null;
            this.TestDBAccessor = null;
        }

        #region Properties

        /// <summary>
        /// Gets the Entity this <see cref="Test"/> represents.
        /// </summary>
        public override Entity Entity
        {
            get
            {
                return Entity.Test;
            }
        }

        public override string Attach(string fatherUriInDB, ITestDataAccessor testDB)
        {
            // Attaching a test also attaches its loaded sections, so the profiled time covers the
            // whole subtree.
            var sw = Stopwatch.StartNew();
            var message = base.Attach(fatherUriInDB, testDB);
            // The log text reads testDB.Connection, so a null testDB throws here after the base
            // attach has run.
            Environment.Core.Instance.Logger.WriteProfilingMessage(Environment.Logging.LogLevel.AdvancedLocalAndCalculationTracker, sw.Elapsed, string.Format(Strings.AttachToCacheDb, testDB.Connection, Entity, this.Name));
            return message;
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
            // Reference identity is checked first, so an object always equals itself.
            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }

            return this.Equals(obj as Test);
        }

        ///<summary>
        /// Indicates whether the current object is equal to another object of the same type.
        ///</summary>
        ///
        ///<returns>
        /// true if the current object is equal to the <paramref name="other">other</paramref> parameter; otherwise, false.
        ///</returns>
        ///<param name="other">An object to compare with this object.</param>
        public bool Equals(Test other)
        {
            if (other == null)
            {
                return false;
            }

            // Equality is a case-insensitive URI match combined with the same accessor reference.
            if (!this.Uri.Equals(other.Uri, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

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
            // A null list means Sections was never read, so no section objects exist yet.
            if (this._sections == null)
            {
                return;
            }

            for (int index = 0; index < this._sections.Count; ++index)
            {
                // Each section is detached while staying in the list, so a later AttachChildren
                // can rebind it.
                DataModelBase.Detach(this._sections[index], false);
            }
        }

        protected override void AttachChildren()
        {
            if (this._sections == null)
            {
                return;
            }
            
            for (int index = 0; index < this._sections.Count; ++index)
            {
                // Sections reattach under this test's URI and in turn reattach their own loaded
                // channels.
                this._sections[index].Attach(this.Uri, this.TestDBAccessor);
            }
        }

        /// <summary>
        /// Removes a specific child from the <see cref="Test"/>.
        /// </summary>
        /// <param name="child">The child.</param>
        protected override void RemoveChild(DataModelBase child)
        {
            if (this._sections != null)
            {
                // The cast throws InvalidCastException if the child is not a Section.
                this._sections.Remove((Section) child);
            }
        }

        protected override void RemoveChildren()
        {
            if (this._sections == null)
            {
                return;
            }

            // The loop runs backwards because Remove can take each section out of this list.
            for (int index = this._sections.Count - 1; index >= 0; --index)
            {
                this._sections[index].Remove();
            }
        }

        protected override string Store(PropertyKind what)
        {
            // Storing needs a bound test with a live connection. Unbound tests throw.
            if (this.TestDBAccessor == null)
            {
                throw new ArgumentNullException("TestDBAccessor");
            }

            if (string.IsNullOrWhiteSpace(this.Connection))
            {
                throw new LabCalcException(string.Format(Strings.WithoutConnection_, "ITestDataAccessor"), ConsoleExitCode.UnknownException);
            }

            var pvList = new List<IPropertyValue>();
            foreach (var propName in TestDataConstants.TestProperties)
            {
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
            // Matching non-null properties are written in update mode, and the database message is
            // returned.
            this.SetProperties(this.Uri, pvList.ToArray(), SetMode.Update, out message);
            return message;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the sections in a test.
        /// </summary>
        public Collection<Section> Sections
        {
            get
            {
                // Sections load lazily once from the database and are then cached. An unbound test
                // gets an empty collection.
                if (this._sections == null)
                {
                    this._sections = new Collection<Section>(this);
                    if (this.TestDBAccessor != null)
                    {
                        if (string.IsNullOrWhiteSpace(this.Connection))
                        {
                            this._sections = null;
                            throw new LabCalcException(string.Format(Strings.WithoutConnection_, "ITestDataAccessor"), ConsoleExitCode.UnknownException);
                        }

                        // An empty path lists the direct section children of this test. Null
                        // entries are skipped.
                        var children = this.GetListChildren("", Entity.Section);
                        foreach (var child in children)
                        {
                            if (child != null)
                            {
                                var childTemp = (Section) child;
                                this._sections.Add(childTemp);
                            }
                        }
                    }
                }

                return this._sections;
            }
        }

        #endregion

        #region Private Fields

        private Collection<Section> _sections;

        #endregion
    }
}
