namespace BRARANIX.LabCalc.TestData.Cache
{
    using BRARANIX.LabCalc.TestData.DataModel;

    /// <summary>
    /// Access to the test data held by the cache server (implemented by the Cache's TestDataAccessor).
    /// </summary>
    public interface ITestDataAccessor
    {
        string Connection { get; }

        long MaximumChunkSize { get; }

        string Connect(string connectionString);

        void Disconnect();

        void CreateChildren(string parentUri, Entity entityType, string[] names, out int[] failedIndices, out string[] errorMessagesForFailedIndices);

        void Delete(string[] fullUris, out int[] failedIndices, out string[] errorMessagesForFailedIndices);

        void ListChildren(string parentUri, string nameRegExp, Entity entityType, out string[] uris);

        void SetFathers(string[] childUris, string fatherUri, out int[] failedIndices, out string[] errorMessagesForFailedIndices);

        void SetProperties(string entityUri, IPropertyValue[] newPropertyValues, SetMode arraySetMode, out int[] failedIndices, out string[] errorMessagesForFailedIndices);

        void GetProperties(string entityUri, PropertyKind propertyKindsToFilter, out IPropertyValue[] propertyValues);

        void GetPropertyNames(Entity entityType, PropertyKind propertyKindsToFilter, out string[] propertyNames);
    }

    /// <summary>
    /// A named property value (scalar or array, with its unit) as the cache exchanges it.
    /// </summary>
    public interface IPropertyValue
    {
        string Name { get; set; }

        string Unit { get; set; }

        DataType DataType { get; }

        bool SetValue(object values, string unit, bool scalar);

        bool GetValue(DataType dataType, string unit, ref object values);
    }
}
