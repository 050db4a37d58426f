/*
 * Defines an exception that carries the name of the type whose creation failed, besides the
 * message and the inner exception. The two shorter constructors chain to the three-argument one,
 * which stores that name. Binary serialization writes the name under the key "Type" and the
 * private constructor reads it back from that key, so both must keep the same key. ToString folds
 * the name into the text it returns.
 */
using System;
using System.Runtime.Serialization;
using System.Text;

namespace BRARANIX.LabCalc.Environment.Utilities
{
    #region TypeInstantiationException

    /// <summary>
    /// Exception used to propagate the failures encountered when instantiating a type
    /// from its XML definition.
    /// </summary>
    [Serializable]
    public sealed class TypeInstantiationException
        : Exception
    {
        /// <summary>
        /// Default message.
        /// </summary>
        private const string c_defaultMessage = "An error occurred during creating an instance of a type.";

        #region Fields

        /// <summary>
        /// Type name.
        /// </summary>
        private string m_Type;

        #endregion

        #region Public interface

        /// <summary>
        /// Gets the type name associated with the cause of the exception.
        /// </summary>
        public string Type
        {
            get
            { 
                return m_Type; 
            }
        }

        #endregion


        public TypeInstantiationException(string type)
            : this(type, c_defaultMessage, null)
        {
        }

        public TypeInstantiationException(string type, string message)
            : this(type, message, null)
        {
        }

        public TypeInstantiationException(string type, string message, Exception innerException)
            : base(message, innerException)
        {
            m_Type = type;
        }

        private TypeInstantiationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            m_Type = info.GetString("Type");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Type", m_Type);
            base.GetObjectData(info, context);
        }

        public override string ToString()
        {
            // For example, message "Failed" with type "Foo" gives "Failed", a newline and "Type:
            // 'Foo'", then the inner exception between arrows, then the stack trace appended with
            // no separator.
            StringBuilder builder = new StringBuilder(Message);

            // A null or empty type name leaves out the whole Type line, including its newline.
            if (!String.IsNullOrEmpty(m_Type))
            {
                builder.AppendLine().AppendFormat("Type: '{0}'", m_Type);
            }

            if (InnerException != null)
            {
                builder.AppendFormat(" ---> {0} <--- ", InnerException.ToString());
            }

            if (StackTrace != null)
            {
                builder.Append(StackTrace);
            }

            return builder.ToString();
        }
    }

    #endregion
}
