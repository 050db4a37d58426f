using System;

namespace BRARANIX.LabCalc.Environment.Utilities.Ini
{
    /// <summary>
    /// A parsed key/value pair; the lower-case name is computed once so lookups can ignore case.
    /// </summary>
    internal sealed class Key
    {
        //------------------------------------------------------------------------------------
        /// <summary>
        ///     Gets the name of the key.
        /// </summary>
        //------------------------------------------------------------------------------------
        public string Name => this.m_keyName;
        internal string NameLower => this.m_keyLowerName;
        /// <summary>
        ///     Key or value.
        /// </summary>
        public string Value
        {
            // Value is never null; a null is stored and returned as an empty string.
            get => this.m_keyValue == null ? "" : this.m_keyValue;
            set => this.m_keyValue = value == null ? "" : value;
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        ///     Factory method.
        ///     <para>Creates a new KeyValue-object with the given parameters as name-value-pair.</para>
        /// </summary>
        /// <param name="name">Name of key.</param>
        /// <param name="value">Value of key.</param>
        /// <returns></returns>
        //------------------------------------------------------------------------------------
        public static Key Create(string name, string value)
        {
            try
            {
                // Object cannot be created without valid key name.
                if (name == null)
                {
                    return (null);
                }
                // We allow an empty value, so we ensure that this is not NULL.
                if (value == null)
                {
                    value = "";
                }

                // Create the KeyValue-object.
                return new Key()
                {
                    m_keyName = name,
                    m_keyLowerName = name.ToLower(),
                    m_keyValue = value
                };
            }
            catch (Exception ex)
            {
                return (null);
            }
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        ///     Private constructor to prevent creation of instances from this class by calling new().
        /// </summary>
        //------------------------------------------------------------------------------------
        private Key()
        {
            this.m_keyName = "undefined";
            this.m_keyLowerName = this.m_keyName.ToLower();
            this.m_keyValue = "";
        }

        //------------------------------------------------------------------------------------
        private string m_keyName;
        private string m_keyValue;
        private string m_keyLowerName;
    }
}
