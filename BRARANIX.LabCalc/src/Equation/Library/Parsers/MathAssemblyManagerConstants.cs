/*
 * Shared fixed values naming math library files: the DLL extension and a search mask for it, the
 * file names of a custom and a native math library, an ampersand character, and three strings
 * equal to their own field names.
 */
namespace BRARANIX.LabCalc.Equation.Library.Parsers
{
    /// <summary>
    /// Declares constants used in AssemblyManager
    /// </summary>
    public class MathAssemblyManagerConstants
    {
        #region Constructors

        public MathAssemblyManagerConstants()
        {
        }

        #endregion Constructors


        #region Fields

        public static readonly string dllExtension = ".dll";

        /// <summary>
        /// Wildcard form, unlike the bare dllExtension.
        /// </summary>
        public static readonly string maskDLLExtension = "*.dll";

        public static readonly string customMathDLL = "BRARANIX.LabCalc.Equation.Math.Custom.dll";

        public static readonly string standardMathDLL = "BRARANIX.LabCalc.Equation.Math.Native.dll";

        public static readonly char andSign = '&';

        public static readonly string NativeMath = "NativeMath";

        public static readonly string CalculationLibrary = "CalculationLibrary";

        public static readonly string CustomMath = "CustomMath";
        #endregion Fields
    }
}
