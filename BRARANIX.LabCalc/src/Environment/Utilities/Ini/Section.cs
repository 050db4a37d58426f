/*
 * Holds one ini section for IniFileBuffer: its name as written, a lowercased copy, and its keys in
 * the order they were added. IniFileBuffer matches lowercased names against NameLower, so lookups
 * ignore case while Name keeps the original spelling.
 */
using System;
using System.Collections.Generic;

namespace BRARANIX.LabCalc.Environment.Utilities.Ini
{
    internal sealed class Section
    {
        //------------------------------------------------------------------------------------
        /// <summary>
        ///     Gets the name of the section.
        /// </summary>
        //------------------------------------------------------------------------------------
        public string Name => this.m_nameValue;
        internal string NameLower => this.m_nameLowerValue;
        /// <summary>
        ///     Gets a list of all keys in this section.
        /// </summary>
        public List<Key> Keys => this.m_keysValue;

        //------------------------------------------------------------------------------------
        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="name">Name of the new section.</param>
        //------------------------------------------------------------------------------------
        public Section(string name)
        {
            try
            {
                this.m_nameValue = name;
                // A null name makes ToLower throw before the key list is created. The catch then
                // leaves Name empty and NameLower and Keys null.
                this.m_nameLowerValue = name.ToLower();
                this.m_keysValue = new List<Key>();
            }
            catch (Exception ex)
            {
                this.m_nameValue = "";
            }
        }

        //------------------------------------------------------------------------------------
        private string m_nameValue;
        private string m_nameLowerValue;
        private List<Key> m_keysValue;
    }
}
