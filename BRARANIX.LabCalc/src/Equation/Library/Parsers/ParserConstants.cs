namespace BRARANIX.LabCalc.Equation.Library.Parsers
{
    public class ParserConstants
    {
        #region Constructors

        public ParserConstants()
        {
        }

        #endregion Constructors


        /// <summary>
        /// Used when serialize to Xml
        /// </summary>
        public static string Number = "number";

        /// <summary>
        /// Used when serialize to Xml
        /// </summary>
        public static string String = "string";

        /// <summary>
        /// Used when serialize to Xml
        /// </summary>
        public static string Index = "i";

        /// <summary>
        /// Used when serialize to Xml
        /// </summary>
        public static string Equation = "equation";

        /// <summary>
        /// Used when serialize to Xml
        /// </summary>
        public static string Function = "function";

        /// <summary>
        /// Used when serialize to Xml
        /// and when tokenizing Equation expression.
        /// </summary>
        public static char DotSeparator = '.';
    }
}
