/*
 * Holds the fixed lowercase element names of the mapping XML as string constants, visible only
 * inside this assembly.
 */
namespace BRARANIX.LabCalc.ITest.DatFileSupport.Mapping
{
    internal class XmlElements
    {
        /// <summary>
        /// As const values they are compiled into each use, so changing one needs a rebuild of the
        /// code that uses it.
        /// </summary>
        public const string Root = "labcalcmaps";
        public const string Map = "map";
        public const string Description = "desc";
        public const string LCName = "lcname";
        public const string LCPatName = "lcpatname";
        public const string LCPatUnit = "lcpatunit";
        public const string LCUnit = "lcunit";
        public const string PatternArguments = "patargs";
        public const string Argument = "arg";
        public const string Name = "name";
        public const string DatName = "datname";
        public const string DatUnit = "datunit";
    }
}
