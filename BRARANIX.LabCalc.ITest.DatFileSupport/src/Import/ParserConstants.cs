namespace BRARANIX.LabCalc.ITest.DatFileSupport.Import
{
    /// <summary>
    /// Parser constants
    /// </summary>
    public static class ParserConstants
    {
        /// <summary>
        /// Separation char cr '\r' constant
        /// </summary>
        public static readonly char cr = '\r';

        /// <summary>
        /// separation char lf '\n' constant
        /// </summary>
        public static readonly char lf = '\n';

        /// <summary>
        /// separation char tab char
        /// </summary>
        public static readonly char tab = '\t';

        /// <summary>
        /// separation char '=' constant
        /// </summary>
        public static readonly char eqSign = '=';

        /// <summary>
        /// Column id for Keywords, Date and Time vectors
        /// </summary>
        public const int ColumnIdForKeywords = 5;

        /// <summary>
        /// Column for 'EpochTime' vector is typically the first column.
        /// </summary>
        public static readonly int ColumnForEpochTimeDefaultValue = 1;

        /// <summary>
        /// FileAttributes section key names
        /// </summary>
        public const string KeyWordParams = @"PARAMS";

        /// <summary>
        /// Field used for CustomerName
        /// </summary>
        public const string KeyWordCustomerName = @"Customer Name";

        /// <summary>
        /// Field used for ModuleName
        /// </summary>
        public const string KeyWordModuleName = @"Module Name";

        /// <summary>
        /// Vectors block key names constant
        /// </summary>
        public const string KeyWordUnits = @"UNITS";

        /// <summary>
        /// Vectors block keyword Data constant
        /// </summary>
        public const string KeyWordData = @"DATA";

        /// <summary>
        /// Keyword for slice section name
        /// </summary>
        public const string SliceSectionName = "Slice";

        /// <summary>
        /// collection of vectors which are not suported for exporting back into dat files
        /// </summary>
        public static readonly string[] VectorsNotExported = new string[] { string.Empty,
                                                                            VectorDataSetNum,
                                                                            VectorLogName,
                                                                            VectorLogType,
                                                                            VectorKeywords,
                                                                            VectorDate,
                                                                            VectorTime };

        /// <summary>
        /// 'DataSetNum' vector keyword
        /// </summary>
        public const string VectorDataSetNum = "DataSetNum";

        /// <summary>
        /// key for epoch timeones with offset
        /// </summary>
        public const string VectorEpochTime = "EpochTime";

        /// <summary>
        /// 'Logname' vector keyword
        /// </summary>
        public const string VectorLogName = "LogName";

        /// <summary>
        /// 'LogType' vector keyword
        /// </summary>
        public const string VectorLogType = "LogType";

        /// <summary>
        /// 'Keywords' vector keyword
        /// </summary>
        public const string VectorKeywords = "Keywords";

        /// <summary>
        /// 'Date' vector keyword
        /// </summary>
        public const string VectorDate = "Date";

        /// <summary>
        /// 'Time' vector keyword
        /// </summary>
        public const string VectorTime = "Time";
    }
}
