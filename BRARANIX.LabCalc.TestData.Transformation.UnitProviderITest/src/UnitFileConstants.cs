namespace BRARANIX.LabCalc.TestData.Transformation.UnitProviderITest
{
    /// <summary>
    /// Defines the constant values for definition and parsing of unit conversion database file.
    /// </summary>
    internal static class UnitFileConstants
    {
        /// <summary>
        /// Defines the delimeter for the entitities in the line.
        /// </summary>
        public static string UnitFileDelimeter = "\t";

        /// <summary>
        /// Defines the delimeter for the comment lines in the file.
        /// </summary>
        public static string UnitFileCommentsDelimeter = "#";
    }
}
