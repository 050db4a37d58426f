/*
 * Defines an Irony grammar for calculator formulas. It covers arithmetic, comparisons joined by
 * And/Or, string concatenation, function calls, brace-delimited constant arrays, and variables
 * with an index or brace patterns. The string constants are the term names given to terminals and
 * nonterminals, so code that walks the parse tree can match nodes by these names. The constructor
 * builds terminals and nonterminals, assigns their rules, sets Root to a whole expression followed
 * by end of input, then registers operator precedence, punctuation and brace pairs.
 */
using System;
using Irony.Parsing;

namespace BRARANIX.LabCalc.Equation.Library.Parsers
{
    public class ExpressionGrammar : Grammar
    {
        //Terminals
        public const string String = "string";
        public const string Number = "number";
        public const string Comma = "comma";
        public const string Variable = "variable";
        public const string NameFunction = "nameFunction";
        public const string VariableInd = "variableInd";
        public const string Index = "index";
        
        //NonTerminals
        public const string Equation = "equation";
        public const string Unit = "unit";
        public const string Function = "function";
        public const string BinaryOperator = "binaryOperator";
        public const string SimpleLogicalOperator = "simpleLogicalOperator";
        public const string BinaryLogicalOperator = "binaryLogicalOperator";
        public const string BinaryStrOperator = "binaryStrOperator";
        public const string ExpressionLine = "expressionLine";
        public const string UnaryOperator = "unaryOperator";
        public const string ArgumentList = "argumentList";
        public const string Expression = "expression";
        public const string LogicalExpression = "logicalExpression";
        public const string BinaryExpression = "binaryExpression";
        public const string ArrayOfConstant = "arrayOfConstant";
        public const string ArrayOfConstantExpression = "arrayOfConstantExpression";
        public const string ScalarConstant = "scalarConstant";
        public const string ScalarConstantExpression = "scalarConstantExpression";
        /// <summary>
        /// The term name is "expressionByIndex", so parse tree nodes for this rule carry that
        /// string rather than the constant's identifier.
        /// </summary>
        public const string LogicalExpressionVector = "expressionByIndex";
        /// <summary>
        /// Used as a literal token in the rules: a variable directly followed by "(i)" selects the
        /// vector form, in contrast to a numeric index such as "(3)".
        /// </summary>
        public const string ExpressionIndexConstant = "(i)";
        
        public const string DefaultLogicalexpression = "defaultLogicalexpression";
        public const string ElseLogicalexpression = "elseLogicalexpression";
        public const string LogicalExpressionEmpty = "logicalExpressionEmpty";
        
        public const string LogicalExpressionScalar = "logicalExpressionScalar";
        public const string PatternDependentChannel = "PatternDependentChannel";
        public const string PatternChannel = "PatternChannel";
        public const string Pattern = "Pattern";
        public const string Nothing = "Nothing";
        
        /// <summary>
        /// Passing false makes the grammar case-insensitive, so keywords such as And, DEFAULT or
        /// ELSE match in any letter case.
        /// </summary>
        public ExpressionGrammar() : base(false)
        {
            //Terminals            
            var strLiteral = new StringLiteral(String, "\"", StringOptions.None);
            // Variable names may begin with and contain ':', '_', '.', '!', '$', '@' or a space,
            // in addition to ordinary identifier characters.
            var variableID = new IdentifierTerminal(Variable, ":_.!$@ ", ":_.!$@ ");
            // Function names accept only '.' and '_' as extra characters, so they are stricter
            // than variable names.
            var nameFunctionID = new IdentifierTerminal(NameFunction, "._", "._");
            var number = new NumberLiteral(Number);
            var comma = ToTerm(",", Comma);
            
            //Non-Terminals
            
            var exprLine = new NonTerminal(ExpressionLine);
            var expression = new NonTerminal(Expression);
            var logicalExpression = new NonTerminal(LogicalExpression);
            var binaryExpression = new NonTerminal(BinaryExpression);
            var arrayOfConstant = new NonTerminal(ArrayOfConstant);
            var arrayOfConstantExpression = new NonTerminal(ArrayOfConstantExpression);
            var scalarConstantExpression = new NonTerminal(ScalarConstantExpression);
            var binaryOperator = new NonTerminal(BinaryOperator);
            var simpleLogicalOperator = new NonTerminal(SimpleLogicalOperator);
            var binaryLogicalOperator = new NonTerminal(BinaryLogicalOperator);
            var binaryStrOperator = new NonTerminal(BinaryStrOperator);
            var unaryOperator = new NonTerminal(UnaryOperator);
            var argumentList = new NonTerminal(ArgumentList);
            var function = new NonTerminal(Function);
            var equation = new NonTerminal(Equation);
            var index = new NonTerminal(Index);
            var logicalExpressionScalar = new NonTerminal(LogicalExpressionScalar);
            var logicalExpressionVector = new NonTerminal(LogicalExpressionVector);
            var defaultLogicalexpression = new NonTerminal(DefaultLogicalexpression);
            var elseLogicalexpression = new NonTerminal(ElseLogicalexpression);
            var logicalExpressionEmpty = new NonTerminal(LogicalExpressionEmpty);
            var patternDependentChannel = new NonTerminal(PatternDependentChannel);
            var patternChannel = new NonTerminal(PatternChannel);
            var pattern = new NonTerminal(Pattern);
            var nothing = new NonTerminal(Nothing);

            // Comparisons and And/Or combinations over numbers, variables, patterns, arithmetic
            // and strings; binaryLogicalOperator includes the simple comparisons, so "x > 3" and
            // "a And b" both use it. Strings take only simple comparisons, never And/Or. Because
            // of the empty alternative, an empty input also parses as a logical expression.
            logicalExpression.Rule = 
                    //NUMBER 'OPERATOR' VALUE
                    number + binaryLogicalOperator + equation
                    | number + binaryLogicalOperator + pattern
                    | equation + binaryLogicalOperator + number
                    | pattern + binaryLogicalOperator + number

                    //EXPRESSION 'OPERATOR' VALUE
                    | logicalExpression + binaryLogicalOperator + number
                    | logicalExpression + binaryLogicalOperator + equation
                    | logicalExpression + binaryLogicalOperator + pattern

                    //VALUE 'OPERATOR' BINARY EXPRESSION
                    | number + binaryLogicalOperator + binaryExpression
                    | equation + binaryLogicalOperator + binaryExpression
                    | pattern + binaryLogicalOperator + binaryExpression

                    //EXPRESSION 'OPERATOR' EXPRESSION
                    | logicalExpression + binaryLogicalOperator + logicalExpression
                    | pattern + binaryLogicalOperator + logicalExpression
                    | equation + binaryLogicalOperator + logicalExpression
                    | logicalExpression + binaryLogicalOperator + equation
                    | logicalExpression + binaryLogicalOperator + pattern

                    //BRACKETS
                    | "(" + logicalExpression + ")"

                    //Logical EXPRESSION
                    | defaultLogicalexpression
                    | elseLogicalexpression
                    | logicalExpressionEmpty
                    | binaryExpression + binaryLogicalOperator + binaryExpression
                    | strLiteral + simpleLogicalOperator + strLiteral

                    //Value + String
                    | equation + simpleLogicalOperator + strLiteral
                    | pattern + simpleLogicalOperator + strLiteral
                    | number + simpleLogicalOperator + strLiteral

                    //String + Value
                    | strLiteral + simpleLogicalOperator + equation
                    | strLiteral + simpleLogicalOperator + pattern
                    | strLiteral + simpleLogicalOperator + number;

                                    
            // Operands and arithmetic or string concatenation. For example, "-x + 2" applies the
            // unary rule to x and then the binary '+' rule.
            binaryExpression.Rule =
                    equation | pattern | number | function | nothing
                    | binaryExpression + binaryStrOperator + strLiteral
                    | binaryExpression + binaryStrOperator + binaryExpression
                    | strLiteral + binaryStrOperator + binaryExpression
                    | binaryExpression + binaryOperator + binaryExpression
                    | unaryOperator + binaryExpression
                    | "(" + binaryExpression + ")";
            
            // Top-level choice: a condition, a value expression, a braced constant array, or a
            // bare string.
            expression.Rule = logicalExpression | binaryExpression | arrayOfConstantExpression | strLiteral;
            // MakePlusRule produces one or more string or number items separated by commas, as in
            // {1,"a",2}.
            arrayOfConstant.Rule = MakePlusRule(arrayOfConstant, comma, strLiteral | number);
            // The separate "{}" alternative is needed because the plus rule requires at least one
            // item.
            arrayOfConstantExpression.Rule = "{" + arrayOfConstant + "}"
                                             | "{}";
            // At least one argument is required, so a call with empty parentheses such as "f()"
            // does not match the function rule.
            argumentList.Rule = MakePlusRule(argumentList, comma, equation | strLiteral | number | function | binaryExpression
                                                                  | pattern | nothing);
            function.Rule = nameFunctionID + "(" + argumentList + ")";
            // An empty value is written either as two adjacent quotes or as the keyword Nothing.
            nothing.Rule = ToTerm("\"\"")
                           | Nothing;
            binaryOperator.Rule = ToTerm("+")
                                  | "-"
                                  | "*"
                                  | "/"
                                  | "^";
            simpleLogicalOperator.Rule = ToTerm("<")
                                         | "<="
                                         | ">"
                                         | ">="
                                         | "="
                                         | "<>";
            // And/Or plus every simple comparison; the string rules use only
            // simpleLogicalOperator.
            binaryLogicalOperator.Rule = ToTerm("And")
                                         | "Or"
                                         | simpleLogicalOperator;
            // Shares the "+" token with arithmetic, so which rule applies depends on whether a
            // string literal is involved.
            binaryStrOperator.Rule = ToTerm("+");
            
            // A numeric index in parentheses; "x(3)" parses as a scalar logical expression.
            index.Rule = "(" + number + ")";
            logicalExpressionScalar.Rule = variableID + index;
            
            // A variable reference takes one of three forms: plain "x", vector "x(i)" or indexed
            // "x(3)".
            equation.Rule = variableID
                            | logicalExpressionVector | logicalExpressionScalar;

            logicalExpressionVector.Rule = variableID + ExpressionIndexConstant;
            defaultLogicalexpression.Rule = ToTerm("DEFAULT");
            elseLogicalexpression.Rule = ToTerm("ELSE");
            // The empty rule lets logicalExpression match no tokens at all.
            logicalExpressionEmpty.Rule = string.Empty;

            // A channel reference is a variable name in braces, such as "{x}".
            patternDependentChannel.Rule = "{" + variableID + "}";
            // Channels chain: each "{name}" may be followed by a plain name, and the rule repeats.
            // For example, "{a}b{c}" is a channel "{a}" with suffix b, followed by channel "{c}".
            patternChannel.Rule = patternDependentChannel + variableID
                                  | patternDependentChannel
                                  | patternChannel + patternChannel;
            // A pattern is a name followed by one or more channels, with an optional numeric index
            // or "(i)", as in "ch{x}y(2)".
            pattern.Rule = variableID + patternChannel
                           | variableID + patternChannel + index
                           | variableID + patternChannel + ExpressionIndexConstant;
            unaryOperator.Rule = ToTerm("-");
            // Requiring Eof makes the parse fail unless the whole input is consumed.
            exprLine.Rule = expression + Eof;
            
            Root = exprLine;

            // '*' and '/' bind tighter than '+' and '-', so "1+2*3" groups as 1+(2*3); '^' is
            // given no precedence level here.
            RegisterOperators(1, "+", "-");
            RegisterOperators(2, "*", "/");

            
            // Parentheses and commas are dropped from the parse tree, while '{' and '}' stay as
            // nodes; the brace pair registration lets the parser match '(' with ')'.
            MarkPunctuation("(", ")", ",");
            RegisterBracePair("(", ")");
        }
    }
}
