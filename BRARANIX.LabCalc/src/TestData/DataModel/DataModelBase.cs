using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.TestData.Cache;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BRARANIX.LabCalc.TestData.DataModel
{
    /// <summary>
    /// The base class of the class of the <see cref="Test"/>, <see cref="Section"/>, and <see cref="Channel"/> class.
    /// </summary>
    public abstract class DataModelBase : IEquatable<DataModelBase>
    {
        private string _uri = null;
        private string _name = null;
        private string _description = null;
        private DataModelBase _father = null;

        /// <summary>
        /// Shared by every instance of every entity kind. Zero means not yet loaded, so the first
        /// MaximumChunkSize read fixes the value for all nodes.
        /// </summary>
        private static long s_maximumChunkSize;

        /// <summary>
        /// This method specifies which kind of the entity the instance is.
        /// </summary>
        public abstract Entity Entity { get; }

        /// <summary>
        /// This method removes the specified child.
        /// </summary>
        protected abstract void RemoveChild(DataModelBase child);

        /// <summary>
        /// This method removes all of children.
        /// </summary>
        protected abstract void RemoveChildren();

        /// <summary>
        /// This method attaches children to the database instance.
        /// </summary>
        /// <remarks>
        /// To attach children means to bind the children with the database that the parent is attached.
        /// </remarks>
        protected abstract void AttachChildren();

        /// <summary>
        /// This method detaches children to the database instance. 
        /// </summary>
        /// <remarks>
        /// To detach children means to unbind the children from the database that the parent is attached.
        /// </remarks>
        protected abstract void DetachChildren();

        /// <summary>
        /// This method stores data properties to the database instance.
        /// </summary>
        protected abstract string Store(PropertyKind what);

        #region properties

        /// <summary>
        /// The database that binds to the instance.
        /// </summary>
        public ITestDataAccessor TestDBAccessor
        {
            // Null means the node is in memory only. Most members then skip database work instead
            // of throwing.
            get;
            internal set;
        }

        /// <summary>
        /// Specify the connection string of database that attaches to this instance.
        /// </summary>
        public string Connection
        {
            get
            {
                // Throws if TestDBAccessor is null. Callers read this only after checking the
                // accessor is set.
                try
                {
                    return TestDBAccessor.Connection;
                }
                catch (Exception ex)
                {
                    throw new Exception(string.Format(Strings.The_Cache_COM_Server_stopped_responding, ex.Message));
                }
            }
        }

        /// <summary>
        /// The string of uri.
        /// </summary>
        public string Uri
        {
            get
            {
                // A blank URI is rebuilt from the father's URI and the name, then cached. Anything
                // that changes the father or the binding clears it, so it is rebuilt on the next
                // read.
                if (string.IsNullOrWhiteSpace(_uri))
                {
                    string parentUri = string.Empty;

                    if (Father != null
                        && !string.IsNullOrWhiteSpace(Father.Uri))
                    {
                        parentUri = Father.Uri;
                    }

                    // A node with no father that has a URI becomes a root built from its own
                    // entity kind and name.
                    if (string.IsNullOrWhiteSpace(parentUri))
                    {
                        _uri = BaseUriHandler<Entity>.ConstructPart(Entity, Name);
                        UriHandler uriHandler = UriHandler.Create(_uri);
                        _uri = uriHandler.ToString();
                    }
                    else
                    {
                        UriHandler uriHandler = UriHandler.Create(parentUri);
                        _uri = uriHandler.AddChild(Name).CurrentUri;
                    }
                }

                return _uri;
            }
            private set
            {
                _uri = value;
            }
        }

        /// <summary>
        /// The name of the instance.
        /// </summary>
        public string Name
        {
            get
            {
                // A null or whitespace name reads back as an empty string, so callers never get
                // null.
                if (string.IsNullOrWhiteSpace(_name))
                {
                    return string.Empty;
                }
                return _name;
            }
            set
            {
                string errorMessage;
                // Writes to the database first, when bound. The local value changes only if the
                // database reported no error. The cached URI is not cleared here, so the URI keeps
                // the old name until it is reset.
                SetProperty("Name", DataType.String, new string[1] { value }, out errorMessage, SetMode.Reset);
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    throw new LabCalcException(string.Format(Strings.Error_occured_when_set_Name_property_message, errorMessage), ConsoleExitCode.UnknownException);
                }
                _name = value;
            }
        }

        /// <summary>
        /// The description of the instance.
        /// </summary>
        public string Description
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_description))
                {
                    return string.Empty;
                }
                return _description;
            }
            set
            {
                string errorMessage;
                // Like Name, the value is stored in the database before the local field; on a
                // database error it throws and the local field keeps its old value.
                SetProperty("Description", DataType.String, new string[1] { value }, out errorMessage, SetMode.Reset);
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    throw new LabCalcException(string.Format(Strings.Error_occured_when_set_Description_property_message, errorMessage), ConsoleExitCode.UnknownException);
                }
                _description = value;
            }
        }

        /// <summary>
        /// Set the property of the data model instance.
        /// </summary>
        /// <param name="propertyName">The name of the property to set.</param>
        /// <param name="dataType">The data type of the property value.</param>
        /// <param name="array">The property value.</param>
        /// <param name="error">
        /// The returned error message for the setting is unsuccessful.
        /// The empty string for the setting is successful.
        /// </param>
        /// <param name="setMode">
        /// The type of the setting behavior (Reset by default).
        /// </param>
        protected void SetProperty(string propertyName, DataType dataType, object array, out string error, SetMode setMode = SetMode.Reset)
        {
            error = string.Empty;
            // Unbound nodes return at once with an empty error, so setting a property in memory
            // always succeeds.
            if (TestDBAccessor != null)
            {
                if (string.IsNullOrWhiteSpace(Connection))
                {
                    throw new LabCalcException(string.Format(Strings.WithoutConnection_, "ITestDataAccessor"), ConsoleExitCode.UnknownException);
                }
                if (propertyName == null)
                {
                    return;
                }
                IPropertyValue pPropertyValue = CreatePropertyValue(propertyName);
                pPropertyValue.SetValue(array, string.Empty, false);
                // One value is sent in a one-element array; any error comes back through the error
                // text, not as an exception.
                SetProperties(Uri, new IPropertyValue[1] { pPropertyValue }, setMode, out error);
            }
        }

        /// <summary>
        /// Set the properties of the data model instance.
        /// </summary>
        /// <param name="uri">The URI of the data model instance.</param>
        /// <param name="propertyValues">The collection of property values.</param>
        /// <param name="setMode">
        /// The type of the setting behavior.
        /// </param>
        /// <param name="errMsg">The error message.</param>
        protected void SetProperties(string uri, IPropertyValue[] propertyValues, SetMode setMode, out string errMsg)
        {
            errMsg = string.Empty;
            if (TestDBAccessor != null)
            {
                if (string.IsNullOrWhiteSpace(Connection))
                {
                    throw new LabCalcException(string.Format(Strings.WithoutConnection_, "ITestDataAccessor"), ConsoleExitCode.UnknownException);
                }
                if (propertyValues == null)
                {
                    return;
                }
                if (propertyValues.Length == 0)
                {
                    return;
                }
                int[] andIndex;
                string[] andErrorMessages;
                try
                {
                    // Any COM failure is turned into a plain Exception that carries the original
                    // message. Per-property failures come back in the out arrays instead.
                    TestDBAccessor.SetProperties(uri, propertyValues, setMode, out andIndex, out andErrorMessages);
                }
                catch (Exception ex)
                {
                    throw new Exception(string.Format(Strings.The_Cache_COM_Server_stopped_responding, ex.Message));
                }

                StringBuilder stringBuilder;
                string propertyName;
                // andIndex holds positions in propertyValues of the values that failed, and
                // andErrorMessages is read with the same position i. For example, andIndex {1}
                // with one message produces "uri; Description : msg".
                if (andIndex.Length != 0)
                {
                    stringBuilder = new StringBuilder();
                    stringBuilder.Append(uri);
                    for (int i = 0; i < andIndex.Length; i++)
                    {
                        propertyName = propertyValues[andIndex[i]].Name;
                        stringBuilder.Append("; " + propertyName + " : " + andErrorMessages[i]);
                    }
                    string method = "ITestDataAccessor.SetProperties";
                    string message = string.Format(Strings.MethodReturnError_, method, stringBuilder.ToString());
                    Core.Instance.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.StandardLocalAndCalculationTracker, message);

                    errMsg = stringBuilder.ToString();
                }
            }
        }

        /// <summary>
        /// Create an IPropertyValue interface.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        /// <returns>The IPropertyValue interface of the property.</returns>
        /// <exception cref="LabCalcException"></exception>
        protected IPropertyValue CreatePropertyValue(string propertyName)
        {
            // The COM object is created directly; if it does not support IPropertyValue, the cast
            // yields null and a LabCalcException is thrown.
            IPropertyValue result = new PropertyValueCOMobject() as IPropertyValue;
            if (result == null)
            {
                throw new LabCalcException(Strings.Cannot_create_COM_TestDataAccessor, ConsoleExitCode.UnknownException);
            }
            result.Name = propertyName;
            return result;
        }

        #endregion

        /// <summary>
        /// Get the data model instance of specified type.
        /// </summary>
        /// <param name="uri">The URI of the instance.</param>
        /// <param name="testDB">The test database interface.</param>
        /// <returns>The data model instance.</returns>
        public static DataModelBase GetInstanceByUri(string uri, ITestDataAccessor testDB)
        {
            if (string.IsNullOrWhiteSpace(uri))
            {
                throw new ArgumentNullException("uri");
            }
            if (testDB == null)
            {
                throw new ArgumentNullException("testDB");
            }
            if (string.IsNullOrWhiteSpace(testDB.Connection))
            {
                throw new LabCalcException(string.Format(Strings.WithoutConnection_, "ITestDataAccessor"), ConsoleExitCode.UnknownException);
            }

            UriHandler dataModelUri = new UriHandler(uri);
            DataModelBase instance = null;

            // A URI of any other entity kind yields null instead of throwing, so callers must
            // check the result.
            switch (dataModelUri.EntityType)
            {
                case Entity.Test:
                    instance = new Test(dataModelUri.CurrentUri, testDB);
                    break;

                case Entity.Section:
                    instance = new Section(dataModelUri.CurrentUri, testDB);
                    break;

                case Entity.Channel:
                    instance = new Channel(dataModelUri.CurrentUri, testDB);
                    break;

                default:
                    break;
            }

            return instance;
        }

        /// <summary>
        /// Delete the data model instance.
        /// </summary>
        /// <param name="entity">The entity model base.</param>
        /// <returns>The error message.</returns>
        public static string Remove(DataModelBase entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }
            return entity.Remove();
        }

        /// <summary>
        /// Delete the data model instance.
        /// </summary>
        /// <returns>The error message.</returns>
        public string Remove()
        {
            // Database deletion happens only when the node is bound. Deletion errors are logged
            // and not returned, so this method always returns an empty string.
            if (TestDBAccessor != null)
            {
                if (string.IsNullOrWhiteSpace(Connection))
                {
                    throw new LabCalcException(string.Format(Strings.WithoutConnection_, "ITestDataAccessor"), ConsoleExitCode.UnknownException);
                }
                string[] pUri = new string[] { Uri };
                string[] andErrorMessages;
                int[] andIndex;
                #region Remove from database

                try
                {
                    TestDBAccessor.Delete(pUri, out andIndex, out andErrorMessages);
                }
                catch (Exception ex)
                {
                    throw new Exception(string.Format(Strings.The_Cache_COM_Server_stopped_responding, ex.Message));
                }
                #endregion

                #region log the error that occurred

                if (andIndex.Length != 0)
                {
                    string method = "ITestDataAccessor.Delete";
                    StringBuilder stringBuilder = new StringBuilder();
                    foreach (int num in andIndex)
                    {
                        // Here an index from andIndex is also used to read andErrorMessages,
                        // unlike SetProperties, which reads messages by loop position.
                        stringBuilder.Append("; " + pUri[num] + " : " + andErrorMessages[num]);
                    }
                    string message = string.Format(Strings.MethodReturnError_, method, stringBuilder.ToString());
                    Core.Instance.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.StandardLocalAndCalculationTracker, message);
                }

                #endregion

                // Children are detached before the accessor is cleared.
                DetachChildren();
                TestDBAccessor = null;
            }
            // Local cleanup runs whether or not the node was bound.
            RemoveChildren();
            if (Father != null)
            {
                Father.RemoveChild(this);
                // Setting Father to null asks the old father to remove this child again, then
                // clears the cached URI.
                Father = null;
            }
            Uri = null;
            return string.Empty;
        }

        /// <summary>
        /// Attach the data model instance to database.
        /// </summary>
        /// <param name="fatherUriInDB">The URI of the father of the data model instance.</param>
        /// <param name="testDB">The test database interface.</param>
        /// <returns>The error message. If error occurred, return a non-empty string. Return a empty string if attaching successfully.</returns>
        public virtual string Attach(string fatherUriInDB, ITestDataAccessor testDB)
        {
            if (testDB == null)
            {
                throw new ArgumentNullException("testDB");
            }
            // Name never returns null, so this check never throws.
            if (Name == null)
            {
                throw new ArgumentNullException("Name");
            }
            if (string.IsNullOrWhiteSpace(testDB.Connection))
            {
                throw new LabCalcException(string.Format(Strings.WithoutConnection_, "ITestDataAccessor"), ConsoleExitCode.UnknownException);
            }

            UriHandler fatherUri = new UriHandler(fatherUriInDB);
            string[] childrenNames = new string[] { Name };
            string[] andErrorMessages;
            int[] andIndex;
            // The node is created under the father in the database before any local state changes.
            // A create error is only logged, and the node is still bound and stored.
            testDB.CreateChildren(fatherUri.CurrentUri, Entity, childrenNames, out andIndex, out andErrorMessages);

            #region log the error that occurred

            if (andIndex.Length != 0)
            {
                string method = "ITestDataAccessor.CreateChildren";
                StringBuilder stringBuilder = new StringBuilder();
                foreach (int num in andIndex)
                {
                    stringBuilder.Append("; " + childrenNames[num] + " : " + andErrorMessages[num]);
                }
                string message = string.Format(Strings.MethodReturnError_, method, stringBuilder.ToString());
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.StandardLocalAndCalculationTracker, message);
            }

            #endregion

            UriHandler selfUri = fatherUri.AddChild(Name);
            // The URI is set from the father's URI before TestDBAccessor, so Store and
            // AttachChildren see the final database location.
            Uri = selfUri.CurrentUri;

            TestDBAccessor = testDB;

            // Writes the updatable properties, then attaches the children. Only Store's error text
            // is returned.
            string error = Store(PropertyKind.Updatable);

            AttachChildren();

            return error;
        }

        /// <summary>
        /// Detach the data model instance from database.
        /// </summary>
        /// <param name="boundEntity">The data model bound to database.</param>
        /// <param name="fromParent">The option to remove from father.</param>
        /// <returns>The error message. If error occurred, return a non-empty string. Return a empty string if detaching successfully.</returns>
        public static string Detach(DataModelBase boundEntity, bool fromParent = true)
        {
            if (boundEntity == null)
            {
                throw new ArgumentNullException("boundEntity");
            }
            // Detaching an unbound node does nothing and does not change Father, even when
            // fromParent is true.
            if (boundEntity.TestDBAccessor == null)
            {
                return string.Empty;
            }
            if (fromParent)
            {
                // Run while the accessor is still set, this setter with null does not call the
                // database. It only removes the node from the old father's list and clears the
                // URI.
                boundEntity.Father = null;
            }
            boundEntity.TestDBAccessor = null;
            boundEntity.Uri = null;
            boundEntity.DetachChildren();
            return string.Empty;
        }

        /// <summary>
        /// Create an IPropertyValue interface.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <returns>The IPropertyValue interface of the property.</returns>
        protected virtual IPropertyValue GetPropertyValueModelBase(string propertyName)
        {
            IPropertyValue pPropertyValue;
            switch (propertyName)
            {
                case "Name":
                    {
                        pPropertyValue = CreatePropertyValue(propertyName);
                        pPropertyValue.SetValue(new string[1] { Name }, string.Empty, false);
                        return pPropertyValue;
                    }
                case "Description":
                    {
                        pPropertyValue = CreatePropertyValue(propertyName);
                        // A null description becomes an empty string; Name already never returns
                        // null.
                        pPropertyValue.SetValue(new string[1] { Description ?? "" }, string.Empty, false);
                        return pPropertyValue;
                    }
                case "Uri":
                    {
                        // Uri is not stored as a property value, so null is returned without
                        // logging.
                        return null;
                    }
                default:
                    string message = string.Format(Strings.TestDataModelNotSupportProperty_, Uri, Entity.ToString(), propertyName);
                    Core.Instance.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.StandardLocalAndCalculationTracker, message);
                    return null;
            }
        }

        /// <summary>
        /// Returns the child instances below the Uri of this instance.
        /// </summary>
        /// <param name="nameRegEx">The regular expression string.</param>
        /// <param name="type">The type of the child.</param>
        /// <returns>The child instances.</returns>
        public IEnumerable<DataModelBase> GetListChildren(string nameRegEx, Entity type)
        {
            UriHandler uriHandler = new UriHandler(Uri);
            // Children may only be listed with the entity kind the URI allows below this node.
            if (uriHandler.ChildType() != type)
            {
                throw new LabCalcException(string.Format(Strings.DataModel_NotValidFather_, uriHandler.CurrentUri, type.ToString()), ConsoleExitCode.UnknownException);
            }
            if (TestDBAccessor != null)
            {
                if (string.IsNullOrWhiteSpace(Connection))
                {
                    throw new LabCalcException(string.Format(Strings.WithoutConnection_, "ITestDataAccessor"), ConsoleExitCode.UnknownException);
                }
                string[] tempUris;
                // The list of children is read lazily: the database is queried only when
                // enumeration starts. Unbound nodes yield nothing.
                TestDBAccessor.ListChildren(uriHandler.CurrentUri, nameRegEx, type, out tempUris);
                foreach (string tempUri in tempUris)
                {
                    DataModelBase child = GetInstanceByUri(tempUri, TestDBAccessor);
                    if (child != null)
                    {
                        child.Father = this;
                    }
                    // URIs of an unknown entity kind are still yielded as null items.
                    yield return child;
                }
                yield break;
            }
            yield break;
        }

        /// <summary>
        /// The data model instance of the parent that the instance belongs to.
        /// </summary>
        public DataModelBase Father
        {
            get
            {
                if (_father != null)
                {
                    return _father;
                }
                else if (string.IsNullOrWhiteSpace(_uri))
                {
                    return null;
                }
                else
                {
                    if (TestDBAccessor != null)
                    {
                        if (string.IsNullOrWhiteSpace(Connection))
                        {
                            throw new LabCalcException(string.Format(Strings.WithoutConnection_, "ITestDataAccessor"), ConsoleExitCode.UnknownException);
                        }
                        UriHandler uriHandler = new UriHandler(Uri);
                        UriHandler parentUri = uriHandler.Parent;
                        if (parentUri.IsEmpty)
                        {
                            return null;
                        }
                        else
                        {
                            // A father rebuilt from the URI is a new instance bound to the same
                            // accessor and is cached in _father. An unbound node with a URI gets
                            // null.
                            _father = GetInstanceByUri(parentUri.CurrentUri, TestDBAccessor);
                        }
                    }

                    return _father;
                }
            }
            set
            {
                // Null unlinks the node in memory only; the database parent is not changed.
                if (value == null)
                {
                    if (_father != null)
                    {
                        _father.RemoveChild(this);
                        _father = null;
                        _uri = null;
                    }
                    return;
                }

                UriHandler uriHandler = new UriHandler(value.Uri);
                // An unsuitable father is logged and ignored, not thrown, so the node keeps its
                // old father and URI.
                if (uriHandler.ChildType() != Entity)
                {
                    string message = string.Format(Strings.DataModel_NotValidFather_, value.Entity.ToString(), Entity.ToString());
                    Core.Instance.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.StandardLocalAndCalculationTracker, message);
                    return;
                }

                // Clearing the URI makes the next Uri read build the path under the new father.
                // SetFathers receives the path held before the change.
                string oldUri = Uri;
                _uri = null;
                _father = value;

                if (TestDBAccessor != null)
                {
                    if (string.IsNullOrWhiteSpace(Connection))
                    {
                        throw new LabCalcException(string.Format(Strings.WithoutConnection_, "ITestDataAccessor"), ConsoleExitCode.UnknownException);
                    }
                    string[] pUri = new string[] { oldUri };

                    #region Set father uri of database

                    int[] andIndex;
                    string[] andErrorMessages;
                    try
                    {
                        // Sends the old database path, not the URI built under the new father.
                        TestDBAccessor.SetFathers(pUri, value.Uri, out andIndex, out andErrorMessages);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(string.Format(Strings.The_Cache_COM_Server_stopped_responding, ex.Message));
                    }

                    #endregion

                    #region log the error that occurred

                    if (andIndex.Length != 0)
                    {
                        StringBuilder stringBuilder = new StringBuilder();
                        stringBuilder.Append(value.Uri);
                        foreach (int i in andIndex)
                        {
                            string selfUri = pUri[i];
                            stringBuilder.Append("; " + selfUri + " : " + andErrorMessages[i]);
                        }
                        string method = "ITestDataAccessor.SetFathers";
                        string message = string.Format(Strings.MethodReturnError_, method, stringBuilder.ToString());
                        Core.Instance.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.StandardLocalAndCalculationTracker, message);
                    }

                    #endregion
                }
            }
        }

        /// <summary>
        /// The parameter list of the data model instance.
        /// </summary>
        /// <param name="which">The type of the property.</param>
        /// <returns>A list of the property names.</returns>
        public virtual string[] GetPropertyNames(PropertyKind which)
        {
            if (TestDBAccessor == null)
            {
                Entity entity = Entity;
                string instanceTypeString = entity.ToString();

                // Unbound nodes take their property names from the static table, filtered by kind.
                if (!TestDataConstants.PropertyEntities.ContainsKey(instanceTypeString))
                {
                    throw new LabCalcException(string.Format(Strings.InstanceTypeHasntSpecifiedPropertyInDicrionary_, which, instanceTypeString), ConsoleExitCode.UnknownException);
                }

                IList<string> results = new List<string>();
                foreach (string item in TestDataConstants.PropertyEntities[instanceTypeString])
                {
                    if (TestDataHelper.MatchKind(which, item))
                    {
                        results.Add(item);
                    }
                }

                return results.ToArray();
            }
            else
            {
                if (string.IsNullOrWhiteSpace(Connection))
                {
                    throw new LabCalcException(string.Format(Strings.WithoutConnection_, "ITestDataAccessor"), ConsoleExitCode.UnknownException);
                }
                IPropertyValue[] propertyNames = null;
                try
                {
                    TestDBAccessor.GetProperties(Uri, which, out propertyNames);
                }
                catch (Exception ex)
                {
                    throw new Exception(string.Format(Strings.The_Cache_COM_Server_stopped_responding, ex.Message));
                }

                // Only the names are kept; the property values returned by the database are
                // dropped.
                string[] pNames = new string[propertyNames.Length];
                for (int i = 0; i < propertyNames.Length; i++)
                {
                    pNames[i] = propertyNames[i].Name;
                }

                return pNames;
            }
        }

        /// <summary>
        /// Bind the database.
        /// </summary>
        /// <param name="uri">The URI of the database instance.</param>
        /// <param name="testDB">The test database interface.</param>
        /// <returns>An empty string if the instance bound to the database successfully, otherwise the error message.</returns>
        protected internal string Bind(string uri, ITestDataAccessor testDB)
        {
            if (string.IsNullOrWhiteSpace(uri))
            {
                throw new ArgumentNullException("uri");
            }
            if (testDB == null)
            {
                throw new ArgumentNullException("testDB");
            }
            if (string.IsNullOrWhiteSpace(testDB.Connection))
            {
                throw new LabCalcException(string.Format(Strings.WithoutConnection_, "ITestDataAccessor"), ConsoleExitCode.UnknownException);
            }
            // Binding an already-bound node throws instead of replacing the accessor.
            if (TestDBAccessor != null)
            {
                throw new LabCalcException(string.Format(Strings.EntityAlreadyBinded_, Uri), ConsoleExitCode.UnknownException);
            }

            IPropertyValue[] pPropertyValues;
            testDB.GetProperties(uri, PropertyKind.Scalar, out pPropertyValues);

            // No scalar properties is taken to mean the URI does not exist. An error text is
            // returned and the node stays unbound.
            if (pPropertyValues == null || pPropertyValues.Length == 0)
            {
                return string.Format(Strings.ITestDataAccessorGetPropertiesReturnZero_, PropertyKind.Scalar, uri);
            }

            // URI and accessor are set before the values are loaded, so Bind overrides already see
            // a bound node.
            Uri = uri;
            TestDBAccessor = testDB;
            Bind(pPropertyValues);
            return string.Empty;
        }

        /// <summary>
        /// Bind the database instance properties in database.
        /// </summary>
        /// <param name="propertyValues">The database instance properties in database.</param>
        protected virtual void Bind(IPropertyValue[] propertyValues)
        {
            for (int i = 0; i < propertyValues.Length; i++)
            {
                IPropertyValue pPropertyValue = propertyValues[i];

                object varValues = null;
                pPropertyValue.GetValue(DataType.String, string.Empty, ref varValues);

                string[] strMultipleValues = varValues as string[];

                // Values are read as strings, and only the first of a multi-value property is
                // used. Empty or non-string values leave the field as it was.
                if (strMultipleValues != null && strMultipleValues.Length != 0)
                {
                    switch (pPropertyValue.Name)
                    {
                        case "Name":
                            _name = strMultipleValues[0];
                            break;

                        case "Description":
                            _description = strMultipleValues[0];
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether the specified data model instance is equal 
        /// to the current instance.
        /// </summary>
        /// <param name="other">The specified data model instance.</param>
        /// <returns>true if this data model is equal to the other param; 
        /// otherwise, false.</returns>
        public bool Equals(DataModelBase other)
        {
            if (other == null)
            {
                return false;
            }

            // Check uri
            if (!Uri.Equals(other.Uri, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // Check database instance
            if (TestDBAccessor != other.TestDBAccessor)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Return a name string in a specific format.
        /// </summary>
        /// <returns>The name string of the data model instance.</returns>
        public override string ToString()
        {
            // The connection is read only for its side effect: a failed COM server throws here
            // instead of returning text.
            if (TestDBAccessor != null)
            {
                string connection = Connection;
            }
            return "[" + Entity.ToString() + "]" + Name + ";";
        }

        /// <summary>
        /// Calculates the hash code.
        /// <para>For internal usage.</para>
        /// </summary>
        /// <returns>The hash code.</returns>
        public override int GetHashCode()
        {
            // The hash uses entity kind and name while Equals uses URI and accessor. Equal nodes
            // always share a URI and therefore a name, so their hashes agree. The hash changes
            // when Name changes.
            return this.ToString().GetHashCode();
        }

        /// <summary>
        /// Gets or sets the max size of a raw results data chunk (byte).
        /// </summary>
        public long MaximumChunkSize
        {
            get
            {
                if (s_maximumChunkSize == 0L)
                {
                    try
                    {
                        // An unbound first reader fixes 100000 bytes for every instance, even ones
                        // bound later. A value of 0 from the database is looked up again on every
                        // read.
                        s_maximumChunkSize = TestDBAccessor != null ? TestDBAccessor.MaximumChunkSize : 100000L;
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(string.Format(Strings.The_Cache_COM_Server_stopped_responding, ex.Message));
                    }
                }
                return s_maximumChunkSize;
            }
            internal set
            {
                s_maximumChunkSize = value;
            }
        }
    }
}
