namespace BRARANIX.LabCalc.ITest.DatFileSupport.Export
{
    using System.Collections.Generic;

    /// <summary>
    /// This class contains all constants that are required by Exporter class
    /// </summary>
    public class ExporterConstants
    {
        #region Public constants

        /// <summary>
        /// Test key constant
        /// </summary>
        public const string Test = "Test";

        /// <summary>
        /// Section key constant
        /// </summary>
        public const string Section = "Section";

        /// <summary>
        /// Channelkey constant
        /// </summary>
        public const string Channel = "Channel";

        /// <summary>
        /// param name value contstant
        /// </summary>
        public const string ParamNameValue = "{0:12} {1}";

        /// <summary>
        /// param name constant
        /// </summary>
        public const string ParamName = "{0}; ";

        /// <summary>
        /// Attribute Section key constant
        /// </summary>
        public const string AttributeSectionKey = "AttributesSection";

        /// <summary>
        /// general section constant
        /// </summary>
        public const string GeneralSection = "General";

        /// <summary>
        /// Attribute Section key constant
        /// </summary>
        public const string PropertiesDefaultSection = "Attributes";

        /// <summary>
        /// Column section constant
        /// </summary>
        public const string ColumnSection = "Column";

        /// <summary>
        /// The number pre defined columns constant
        /// </summary>
        public const string NumPredefColumns = "NumberOfPreDefinedColumns";

        /// <summary>
        /// The column type constant
        /// </summary>
        public const string ColumnTypeKey = "Type";

        /// <summary>
        /// The column unit constant
        /// </summary>
        public const string ColumnUnitKey = "Unit";

        /// <summary>
        /// The column name constant
        /// </summary>
        public const string ColumnNameKey = "Name";

        /// <summary>
        /// The column value constant
        /// </summary>
        public const string ColumnValueKey = "Value";

        /// <summary>
        /// The column default value constant
        /// </summary>
        public const string ColumnDefaultKey = "Default";

        /// <summary>
        /// The test name wildcard
        /// </summary>
        public const string TestNameWildcard = "%TestName%";

        /// <summary>
        /// The section name wildcard
        /// </summary>
        public const string SectionNameWildcard = "%SectionName%";
        #endregion

        /// <summary>
        /// The dictionary of keys encapsulating configurable columns
        /// </summary>
        public static IDictionary<string, string> ConfiguredParams = new Dictionary<string, string>()
        {
            { GeneralSection + @"\" + AttributeSectionKey, ExporterConstants.PropertiesDefaultSection },
        };
    }
}
