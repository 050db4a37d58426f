using System;

namespace BRARANIX.LabCalc.TestData.Import.ASCII
{
    /// <summary>
    /// This class contains some used constants in this namespace.
    /// </summary>
    public static class ConstantsImport
    {
        /// <summary>
        /// Splitter for CSV files.
        /// </summary>
        public const char Splitter = ';';

        /// <summary>
        /// File extension for read directory.
        /// </summary>
        public const string FileExtension = "*.csv";

        /// <summary>
        /// Final value of vector.
        /// </summary>
        public const string Value = "Value";

        /// <summary>
        /// Vector Value
        /// </summary>
        public const string Vector = "vector";

        /// <summary>
        /// Value URI
        /// </summary>
        public const string Uri = "uri";

        /// <summary>
        /// Name of vector.
        /// </summary>
        public const string Name = "Name";

        /// <summary>
        /// Sub matrix string.
        /// </summary>
        public const string Submatrix = "Submatrix";

        /// <summary>
        /// Character to trim " "
        /// </summary>
        public const string Space = " ";

        /// <summary>
        /// Count of rows in vector
        /// </summary>
        public const string Count = "Count";

        /// <summary>
        /// 0 Value
        /// </summary>
        public const string Zero = "0";

        /// <summary>
        /// 1 Value
        /// </summary>
        public const string One = "1";

        /// <summary>
        /// Independent
        /// </summary>
        public const string Independent = "Independent";
        
        /// <summary>
        /// Type of vector.
        /// </summary>
        public const string Type = "Type";

        /// <summary>
        /// Unit values: mm, m, ....
        /// </summary>
        public const string Unit = "Unit";

        /// <summary>
        /// Test value
        /// </summary>
        public const string Test = "Test";

        /// <summary>
        /// Section value
        /// </summary>
        public const string Section = "Section";

        /// <summary>
        /// Channel Value
        /// </summary>
        public const string Channel = "Channel";

        /// <summary>
        /// Param name and value format
        /// </summary>
        public const string ParamNameValue = "{0:12} {1}";

        /// <summary>
        /// Param name format
        /// </summary>
        public const string ParamName = "{0}; ";

        /// <summary>
        /// Test name
        /// </summary>
        public const string TestName="/{0}";

        /// <summary>
        /// Uri created with / oparator
        /// </summary>
        public const string ConcatenateUri = "{0}/{1}";

        /// <summary>
        /// Channel URI format
        /// </summary>
        public const string ChannelWithUri = "Channel with uri: {0}";
    }
}
