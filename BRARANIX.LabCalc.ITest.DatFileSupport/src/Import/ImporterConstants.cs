namespace BRARANIX.LabCalc.ITest.DatFileSupport.Import
{
    using System.Collections.Generic;

    /// <summary>
    /// Importer specific constants
    /// </summary>
    public static class ImporterConstants
    {
        /// <summary>
        /// Vector Section key constant
        /// </summary>
        public const string VectorSectionKey = "VectSection";

        /// <summary>
        /// The initial values num
        /// </summary>
        public const string InitialValuesNumKey = "NumInitialValues";

        /// <summary>
        /// Attribute Section key
        /// </summary>
        public const string PropertiesDefaultSection = "Attributes";

        /// <summary>
        /// The section for vectors
        /// </summary>
        public const string VectorsDefaultSection = "OnlineResults";

        /// <summary>
        /// Attribute Section key constant
        /// </summary>
        public const string AttributeSectionKey = "AttributesSection";

        /// <summary>
        /// general section constant
        /// </summary>
        public const string GeneralSection = "General";

        /// <summary>
        /// The initial values num default
        /// </summary>
        public const int InitialValuesDefaultNum = 1000;

        /// <summary>
        /// The database setting for data frame name/data type read
        /// </summary>
        public const string ReadAdditionalChannelNamesKey = "ReadAdditionalChannelNames";

        /// <summary>
        /// The default setting for data frame name/data type read
        /// </summary>
        public const bool ReadAdditionalChannelNamesDefault = false;

        /// <summary>
        /// Row Filter constants
        /// </summary>
        public const string RowFilterSection = "RowFilter";

        /// <summary>
        /// The num row filters key
        /// </summary>
        public const string NumRowFiltersKey = "NumberOfRowFilters";

        /// <summary>
        /// The filter channel key
        /// </summary>
        public const string FilterChannelKey = "Channel";

        /// <summary>
        /// The filter value key for the channel
        /// </summary>
        public const string FilterValueKey = "Value";

        /// <summary>
        /// The character in the row filter value prefix
        /// </summary>
        public const string CharInRowFilterPrefix = "&#";

        /// <summary>
        /// The character in the row filter value postfix
        /// </summary>
        public const string CharInRowFilterPostfix = @";";

        /// <summary>
        /// The dictionary of keys encapsulating configurable columns
        /// </summary>
        public static IDictionary<string, string> ConfiguredParams = new Dictionary<string, string>()
        {
            { GeneralSection + @"\" + VectorSectionKey, ImporterConstants.VectorsDefaultSection },
            { GeneralSection + @"\" + AttributeSectionKey, ImporterConstants.PropertiesDefaultSection },
        };
    }
}
