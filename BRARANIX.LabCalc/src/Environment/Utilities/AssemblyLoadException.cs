using System;
using System.Runtime.Serialization;
using System.Text;

namespace BRARANIX.LabCalc.Environment.Utilities
{
    /// <summary>
    /// Represents an exception thrown when an operation fails during
    /// dynamic assembly loading.
    /// </summary>
    [Serializable]
    public sealed class AssemblyLoadException : Exception
    {
        #region Constants

        /// <summary>
        /// Defines a default message for an assembly load exception.
        /// </summary>
        private const string c_defaultMessage = "An error occurred during loading an assembly.";

        #endregion // Constants

        #region Fields

        /// <summary>
        /// Stores a file name of the assembly.
        /// </summary>
        private string m_assemblyFileName;

        #endregion // Fields

        #region Properties

        /// <summary>
        /// Gets a file name of the assembly.
        /// </summary>
        public string AssemblyFileName
        {
            // May be null when the exception was created with a null file name.
            get { return m_assemblyFileName; }
        }

        #endregion // Properties

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="AssemblyLoadException"/> class
        /// with a default message, a specified file name of the assembly
        /// and with no reference to the inner exception that is the cause
        /// of this exception.
        /// </summary>
        /// <param name="assemblyFileName">A file name of the assembly.
        /// Can be null reference.</param>
        /// <returns>The new instance of the <see cref="AssemblyLoadException"/> class.</returns>
        public AssemblyLoadException(string assemblyFileName)
            : this(assemblyFileName, c_defaultMessage, null)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="AssemblyLoadException"/> class
        /// with a specified error message, a specified file name of the assembly
        /// and with no reference to the inner exception that is the cause
        /// of this exception.
        /// </summary>
        /// <param name="assemblyFileName">A file name of the assembly.
        /// Can be null reference.</param>
        /// <param name="message">A message that describes the exception.
        /// Can be null reference</param>
        /// <returns>The new instance of the <see cref="AssemblyLoadException"/> class.</returns>
        public AssemblyLoadException(string assemblyFileName, string message)
            : this(assemblyFileName, message, null)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="AssemblyLoadException"/> class
        /// with a specified error message, a specified file name of the assembly
        /// and a reference to the inner exception that is the cause
        /// of this exception.
        /// </summary>
        /// <param name="assemblyFileName">A file name of the assembly.
        /// Can be null reference.</param>
        /// <param name="message">A message that describes the exception.
        /// Can be null reference</param>
        /// <param name="innerException">Reference to the inner exception that is the cause
        /// of this exception.</param>
        /// <returns>The new instance of the <see cref="AssemblyLoadException"/> class.</returns>
        public AssemblyLoadException(string assemblyFileName, string message, Exception innerException)
            : base(message, innerException)
        {
            m_assemblyFileName = assemblyFileName;
        }

        #endregion // Construction

        #region Serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="AssemblyLoadException"/> class
        /// with serialized data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> that holds
        /// the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="StreamingContext"/> that contains
        /// contextual information about the source or destination.</param>
        /// <returns>The new instance of the <see cref="AssemblyLoadException"/> class.</returns>
        private AssemblyLoadException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
			// The key must match the one written in GetObjectData, or deserialization fails.
			m_assemblyFileName = info.GetString("AssemblyFileName");
        }

		/// <summary>
		/// When overridden in a derived class, sets the <see cref="System.Runtime.Serialization.SerializationInfo"/>
		/// with information about the exception.
		/// </summary>
		/// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo"/> that
		/// holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="System.Runtime.Serialization.StreamingContext"/> that
		/// contains contextual information about the source or destination.</param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The file name is stored before the base data. The key name is shared with the
            // serialization constructor.
            info.AddValue("AssemblyFileName", m_assemblyFileName);

            base.GetObjectData(info, context);
        }

        #endregion // Serialization

        #region  Exception Overrides

        /// <summary>
        /// Creates and returns a string representation of the current exception.
        /// </summary>
        /// <returns>A string representation of the current exception.</returns>
        public override string ToString()
        {
            // The output has the message, then the file name on a new line if it is present, then
            // the inner exception in arrows, then the stack trace directly after it with no
            // separator.
            StringBuilder sb = new StringBuilder(this.Message);

            if (!string.IsNullOrEmpty(m_assemblyFileName))
            {
                sb.AppendLine()
                    .AppendFormat("Assembly file name: '{0}'", m_assemblyFileName);
            }

            if (this.InnerException != null)
                sb.AppendFormat(" ---> {0} <--- ", this.InnerException.ToString());

            if (this.StackTrace != null)
                sb.Append(this.StackTrace);

            return sb.ToString();
        }
        #endregion // Exception Overrides
    }
}
