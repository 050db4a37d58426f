using System;
using System.IO;
using System.Reflection;
using System.Text;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Equation.Library.Storage;
using BRARANIX.LabCalc.Equation.Library.StorageXML;

namespace BRARANIX.LabCalc.Equation
{
    /// <summary>
    /// IEquationAccessor.Connect of EquationLibrary and CalcsetDefinition as it runs once its licence
    /// check has passed. The check refuses without the dongle, so the tests start just behind it.
    /// </summary>
    internal static class BehindLicenceCheck
    {
        /// <summary>
        /// NonPublic is included so that reflection also finds non-public members such as the ones
        /// named below. Without it, GetMethod or GetProperty returns null and the call on that
        /// result throws NullReferenceException.
        /// </summary>
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// The stream is disposed whether parsing succeeds or throws. A null or blank
        /// connectionInfo becomes "Memory stream" plus the stream's hash code, so a hash of 4711
        /// gives "Memory stream4711". The name is null, so Store leaves Name unset.
        /// </summary>
        internal static string Connect(IEquationAccessor accessor, Stream stream, string connectionInfo)
        {
            try
            {
                return Parse(accessor, null, string.IsNullOrWhiteSpace(connectionInfo) ? "Memory stream" + stream.GetHashCode() : connectionInfo, stream);
            }
            finally
            {
                stream.Dispose();
            }
        }

        internal static string Connect(IEquationAccessor accessor, string connectionString, bool createIfNotExisting)
        {
            bool library = accessor is EquationLibrary;
            // Only an EquationLibrary gets a Name, taken from the file name without extension, so
            // "C:\data\Lib.xml" gives "Lib".
            string name = library ? Path.GetFileNameWithoutExtension(connectionString) : null;
            if (!File.Exists(connectionString))
            {
                // The connection is stored even for a missing file, before deciding whether that
                // is an error.
                Store(accessor, name, connectionString);
                // Only an EquationLibrary asked to create itself continues; every other case
                // returns the localized "does not exist" text.
                if (!library || !createIfNotExisting)
                {
                    return string.Format(Strings.File_does_not_exists_0, connectionString);
                }
                accessor.GetType().GetMethod("Initialize", Members).Invoke(accessor, null);
                return string.Empty;
            }
            // A protected library is read whole as text, decrypted from Base64 and parsed from a
            // UTF-8 memory copy. Any other file is opened directly. Either stream is disposed once
            // parsing returns.
            Stream content = library && EquationLibrary.IsProtectedEquationLibrary(connectionString)
                ? new MemoryStream(Encoding.UTF8.GetBytes(StringEncryptor.DecryptStringFromBase64(File.ReadAllText(connectionString))))
                : (Stream)new FileStream(connectionString, FileMode.Open);
            using (content)
            {
                return Parse(accessor, name, connectionString, content);
            }
        }

        private static void Store(IEquationAccessor accessor, string name, string connection)
        {
            Type type = accessor.GetType();
            // A null name leaves any existing Name untouched.
            if (name != null)
            {
                type.GetProperty("Name", Members).SetValue(accessor, name);
            }
            // An EquationLibrary keeps its connection in a Connection property, while any other
            // accessor keeps it in a field named "connection".
            if (accessor is EquationLibrary)
            {
                type.GetProperty("Connection", Members).SetValue(accessor, connection);
            }
            else
            {
                type.GetField("connection", Members).SetValue(accessor, connection);
            }
        }

        private static string Parse(IEquationAccessor accessor, string name, string connection, Stream content)
        {
            // Store runs before parsing, so the name and connection are set even when parsing
            // fails.
            Store(accessor, name, connection);
            try
            {
                accessor.GetType().GetMethod("ParseContent", Members).Invoke(accessor, new object[] { content });
            }
            catch (TargetInvocationException e)
            {
                // Invoke wraps anything ParseContent throws in TargetInvocationException, and only
                // the inner message is returned. Reflection errors outside Invoke are not caught
                // and propagate. An empty string means success.
                return e.InnerException.Message;
            }
            return string.Empty;
        }
    }
}
