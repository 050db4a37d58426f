// Stand-in for the COM coclasses of the test data cache server (folder 016). There is no COM here:
// compiled into BRARANIX.LabCalc. TestDataAccessorCOMobject gets a TestDataAccessor of its own from the
// class object that the running Cache process serves over .NET Remoting on loopback (port: [Cache] Port
// of the instance's BRARANIX.LabCalc.EnvironmentConfig.ini) and hands every call on to it;
// PropertyValueCOMobject is a plain value that crosses the channel by serialization. The assembly Guid is the type library identity that the Cache's -u reads.
[assembly: System.Runtime.InteropServices.Guid("5D0C4C7E-8F1B-4E0A-9C55-2B7A1E6F3D41")]

namespace BRARANIX.LabCalc.TestData.Cache
{
    using System;
    using System.Runtime.Remoting.Channels;
    using System.Runtime.Remoting.Channels.Tcp;
    using System.Runtime.Serialization;
    using BRARANIX.LabCalc.Environment;
    using BRARANIX.LabCalc.Environment.Settings;
    using BRARANIX.LabCalc.Environment.Utilities;
    using BRARANIX.LabCalc.TestData.DataModel;
    using BRARANIX.LabCalc.TestData.Transformation;
    using BRARANIX.LabCalc.TestData.Transformation.UnitProvider;

    public class TestDataAccessorCOMobject : ITestDataAccessor
    {
        /// <summary>The name under which the Cache process publishes its class object (the ProgId).</summary>
        public const string ObjectUri = "BRARANIX.LabCalc.TestData.Cache.COM.TestDataAccessor";

        private ITestDataAccessor _server;

        /// <summary>
        /// The proxy is made on first use; the port is read from the settings of the instance named
        /// in the connection string, or of this process's instance.
        /// </summary>
        private ITestDataAccessor Server(string instanceName = null)
        {
            if (_server == null)
            {
                ApplicationSettings settings = string.IsNullOrWhiteSpace(instanceName)
                    ? Core.Instance.ApplicationSettings
                    : new ApplicationSettings(new[] { "-i", instanceName }, false);
                lock (typeof(TestDataAccessorCOMobject))
                {
                    if (ChannelServices.GetChannel("tcp") == null)
                    {
                        ChannelServices.RegisterChannel(new TcpClientChannel(), false);
                    }
                }
                var classObject = (IServiceProvider)Activator.GetObject(typeof(IServiceProvider),
                    string.Format("tcp://127.0.0.1:{0}/{1}", settings.SharedOptions[Constants.Uri.CachePortKey], ObjectUri));
                _server = (ITestDataAccessor)classObject.GetService(typeof(ITestDataAccessor));
            }
            return _server;
        }

        public string Connection => Server().Connection;

        public long MaximumChunkSize => Server().MaximumChunkSize;

        public string Connect(string connectionString)
        {
            string instanceName;
            connectionString.BreakCommandLine(true, true).TryGetValue("-i", out instanceName);
            return Server(instanceName).Connect(connectionString);
        }

        public void Disconnect() => Server().Disconnect();

        public void CreateChildren(string parentUri, Entity entityType, string[] names, out int[] failedIndices, out string[] errorMessagesForFailedIndices)
            => Server().CreateChildren(parentUri, entityType, names, out failedIndices, out errorMessagesForFailedIndices);

        public void Delete(string[] fullUris, out int[] failedIndices, out string[] errorMessagesForFailedIndices)
            => Server().Delete(fullUris, out failedIndices, out errorMessagesForFailedIndices);

        public void ListChildren(string parentUri, string nameRegExp, Entity entityType, out string[] uris)
            => Server().ListChildren(parentUri, nameRegExp, entityType, out uris);

        public void SetFathers(string[] childUris, string fatherUri, out int[] failedIndices, out string[] errorMessagesForFailedIndices)
            => Server().SetFathers(childUris, fatherUri, out failedIndices, out errorMessagesForFailedIndices);

        public void SetProperties(string entityUri, IPropertyValue[] newPropertyValues, SetMode arraySetMode, out int[] failedIndices, out string[] errorMessagesForFailedIndices)
            => Server().SetProperties(entityUri, newPropertyValues, arraySetMode, out failedIndices, out errorMessagesForFailedIndices);

        public void GetProperties(string entityUri, PropertyKind propertyKindsToFilter, out IPropertyValue[] propertyValues)
            => Server().GetProperties(entityUri, propertyKindsToFilter, out propertyValues);

        public void GetPropertyNames(Entity entityType, PropertyKind propertyKindsToFilter, out string[] propertyNames)
            => Server().GetPropertyNames(entityType, propertyKindsToFilter, out propertyNames);
    }

    /// <summary>
    /// A named value (a scalar or an array) with its unit. GetValue hands it out as an array of the
    /// asked type in the asked unit. Derived classes travel as this class.
    /// </summary>
    [Serializable]
    public class PropertyValueCOMobject : IPropertyValue, ISerializable
    {
        private object _values;

        public PropertyValueCOMobject()
        {
        }

        protected PropertyValueCOMobject(SerializationInfo info, StreamingContext context)
        {
            Name = info.GetString("Name");
            Unit = info.GetString("Unit");
            _values = info.GetValue("Values", typeof(object));
        }

        public string Name { get; set; }

        public string Unit { get; set; }

        public DataType DataType => _values == null ? DataType.Null : _values.GetType().ToDataType();

        /// <summary>The unit provider that converts between units.</summary>
        protected virtual IUnitProvider UnitProvider => Core.Instance.UnitProvider;

        /// <summary>
        /// Stores the values, converted from unit to this property's unit; without a unit of its own
        /// the property takes unit. On a failed conversion the values are stored as given and false
        /// is returned. Every caller passes autoCast false.
        /// </summary>
        public bool SetValue(object values, string unit, bool autoCast)
        {
            if (string.IsNullOrEmpty(Unit))
            {
                Unit = unit;
            }
            _values = values;
            Array converted;
            if (!Convert(values as Array, unit, Unit, out converted))
            {
                return false;
            }
            _values = (object)converted ?? values;
            return true;
        }

        public bool GetValue(DataType dataType, string unit, ref object values)
        {
            if (_values == null)
            {
                values = null;
                return true;
            }
            Array array = _values as Array;
            if (array == null)
            {
                array = Array.CreateInstance(_values.GetType(), 1);
                array.SetValue(_values, 0);
            }
            try
            {
                if (!Convert(array, Unit, unit, out array))
                {
                    return false;
                }
                values = dataType == DataType.Null ? array : array.Convert(dataType.ToType());
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Unit conversion of an array; nothing to do when a unit is empty or both are the same.</summary>
        private bool Convert(Array source, string fromUnit, string toUnit, out Array target)
        {
            target = source;
            if (source == null || string.IsNullOrEmpty(fromUnit) || string.IsNullOrEmpty(toUnit) || fromUnit.Equals(toUnit, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            UnitConversionDirective directive;
            return string.IsNullOrEmpty(UnitProvider.GetDirective(fromUnit, toUnit, out directive))
                && string.IsNullOrEmpty(directive.Convert(source, out target));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.SetType(typeof(PropertyValueCOMobject));
            info.AddValue("Name", Name);
            info.AddValue("Unit", Unit);
            info.AddValue("Values", _values);
        }
    }
}
