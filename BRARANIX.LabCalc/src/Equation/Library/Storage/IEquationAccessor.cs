namespace BRARANIX.LabCalc.Equation.Library.Storage
{
    using System.IO;
    using BRARANIX.LabCalc.Equation.Library.DataModel;
    using BRARANIX.LabCalc.TestData.Cache;

    /// <summary>
    /// Access to an equation library storage (implemented by the StorageXML library). Methods that
    /// return a string return an empty one on success and the error text otherwise.
    /// </summary>
    public interface IEquationAccessor
    {
        string Connection { get; }

        IEquationAccessor[] StackOfPatches { get; }

        string Connect(string connectionString, bool createIfNotExisting);

        string Connect(Stream streamToConnect, string connectionInfo);

        void Disconnect();

        /// <summary>
        /// Failed indices and their error messages pair up by position. Changed URIs come back in
        /// the collection.
        /// </summary>
        string CreateChildren(string parentUri, EquationEntity entityType, string[] names, out int[] failedIndices, out string[] errorMessagesForFailedIndices, out ChangedURICollection changedURIs);

        string ListChildren(string parentUri, string nameRegExp, EquationEntity entityType, out string[] uris);

        string SetFathers(string[] childUris, string fatherUri, out int[] failedIndices, out string[] errorMessagesForFailedIndices, out ChangedURICollection changedURIs);

        /// <summary>
        /// Delete returns nothing, so failures show up only through the out arrays.
        /// </summary>
        void Delete(string[] fullUris, out int[] failedIndices, out string[] errorMessagesForFailedIndices, out ChangedURICollection changedURIs);

        string SetProperties(string uri, EquationPropertyValue[] pProperties, out int[] pIndexes, out string[] pMessages, out ChangedURICollection changedURIs);

        string GetProperties(string uri, PropertyKind propertyKindsToFilter, out EquationPropertyValue[] propertyValues);

        /// <summary>
        /// This returns void, so no error text comes back from it.
        /// </summary>
        void GetPropertyNames(EquationEntity entityType, PropertyKind propertyKindsToFilter, out string[] propertyNames);

        string Patch(IEquationAccessor thatEquationAccessor, bool allowOverride);

        string GetMostRecentStorages(string[] channelUris, out string[] connectionStrings, out int[] failedIndices, out string[] errorMessagesForFailedIndices);

        string GetStackOfStorages(string channelUri, out string[] connectionStrings);

        string Flatten(string targetConnectionString, bool overWrite);

        string Save();
    }
}
