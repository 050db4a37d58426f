namespace BRARANIX.LabCalc.Equation.Library.Parsers
{
    using System.Collections.Generic;
    using BRARANIX.LabCalc.Environment;

    /// <summary>
    /// Parses equations and conditions (implemented by the Equation.Library assembly).
    /// </summary>
    public interface IExpressionParser
    {
        /// <summary>The parser's integer code of the expression, cast to EquationExpressionType.</summary>
        int ExpressionType { get; }

        bool IsEquation { get; }

        IList<ParserChannel> UsedChannels { get; }

        IList<Function> UsedFunctions { get; }

        IList<ParserChannel> UsedPatternChannels { get; }

        /// <summary>Parses the expression; returns an empty string on success, else the error.</summary>
        string Parse(string expression, bool parseAsEquation);

        string NormalizeExpressionForVB(string expression, bool isEquation, out string error);

        string NormalizeChannelIdentifierForVB(string equationChannelName, out string error);

        string NormalizeNameForVB(string name);
    }

    /// <summary>
    /// Creates expression parsers.
    /// </summary>
    public interface IExpressionParserFactory
    {
        IExpressionParser CreateExpressionParser(Core core, string connection = "");
    }
}
