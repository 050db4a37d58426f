/*
 * Builds an ExpressionParser from the core and an optional connection, behind
 * IExpressionParserFactory.
 */
using BRARANIX.LabCalc.Environment;

namespace BRARANIX.LabCalc.Equation.Library.Parsers
{
    public class ExpressionParserFactory : IExpressionParserFactory
    {
        public IExpressionParser CreateExpressionParser(Core core, string connection = "")
        {
            return new ExpressionParser(core, connection);
        }
    }
}
