/*
 * Appends a colon to text; null text gives a lone colon.
 */
namespace BRARANIX.LabCalc.Environment.Utilities
{
    public static class StringExtensions
    {
        public static string AddColon(this string text)
        {
            return $"{text}:";
        }
    }
}
