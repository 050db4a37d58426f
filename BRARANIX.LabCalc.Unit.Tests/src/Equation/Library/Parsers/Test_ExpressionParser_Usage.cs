/*
 * Unit tests that drive the expression parser through its public entry points: name normalization
 * for VB, single and batch parsing, discovery of pattern placeholders, and permutation of
 * placeholders into concrete channel names. Before each test, TestInitialize sets the entry
 * assembly name and builds a MathAssemblyManager over a native and a custom math DLL, ahead of any
 * parser. Parsing goes through the static ExpressionParser.Parse, the instance Parse on a
 * factory-made parser, or the list overload. Most parse results are checked through IsEquation,
 * ExpressionType and the counts of used functions, channels and pattern channels. The boolean
 * passed to Parse marks the text as an equation (true) or a condition (false), and the expected
 * results change with it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using BRARANIX.LabCalc.Equation.Library.DataModel;

namespace BRARANIX.LabCalc.Equation.Library.Parsers
{
    /// <summary>
    /// Groups every parser scenario in one MSTest class; the tests share no fields, so each one
    /// builds its own parser and depends only on the environment set up before it runs.
    /// </summary>
    [TestClass]
    public class Test_ExpressionParser_Usage
    {
        /// <summary>
        /// MSTest runs this before every test method, so each test starts after the entry assembly
        /// name and the math assemblies are set up again.
        /// </summary>
        [TestInitialize]
        public void TestInitialize()
        {
            // Set first, ahead of the assembly manager and of every parser created in the tests.
            BRARANIX.LabCalc.Environment.Deployment.EntryAssemblyName = "BRARANIX.LabCalc.Compiler";

            // Both paths start at the current directory, go up two levels, then down into
            // Binary/Shared/NativeMath and Data/_Instance_/CalculationLibrary/CustomMath;
            // GetFullPath folds the ".." segments into an absolute path, so the tests expect to
            // run two levels below the folder that holds Binary and Data. The namespaces used in
            // function names below (…Math.Native.Numeric and …Math.Custom.TransformationFuncs)
            // share their prefixes with these two assembly names. The instance is not kept in a
            // variable.
            new MathAssemblyManager(new List<string>
                                        {
                                            Path.GetFullPath(
                                                Path.Combine(System.Environment.CurrentDirectory,
                                                             "..", "..", "Binary", "Shared", "NativeMath", "BRARANIX.LabCalc.Equation.Math.Native.dll")),
                                            Path.GetFullPath(
                                                Path.Combine(System.Environment.CurrentDirectory,
                                                             "..", "..", "Data", "_Instance_", "CalculationLibrary", "CustomMath", "BRARANIX.LabCalc.Equation.Math.Custom.dll"))
                                        }, BRARANIX.LabCalc.Environment.Core.Instance);
        }

        /// <summary>
        /// Checks that a channel reference with punctuation in its section part is rewritten into a
        /// name VB accepts.
        /// </summary>
        [TestMethod]
        public void NormalizeExpressionForVB_GiveExpressionText_ReturnVBCorrectExpression()
        {
            // Errors is an out argument, so the callee must assign it before returning and this
            // starting value is never read by the call; the same holds for every errors variable
            // set this way below.
            string errors = String.Empty;
            // Input with an underscore, a dot, an exclamation mark, a dollar sign and an at sign
            // before the section colon.
            string expressionText = "Tra_.!$@ns:tEng1FuelInlet";
            // Traced: "Tra_" stays, "." becomes "_Dot_", "!" becomes "_Exclamation_", "$" becomes
            // "_Dollar_", "@" becomes "_At_", then "ns", and the section colon becomes ".", giving
            // "Tra__Dot__Exclamation__Dollar__At_ns.tEng1FuelInlet".
            string expected = "Tra__Dot__Exclamation__Dollar__At_ns.tEng1FuelInlet";
            var parser = new ExpressionParserFactory().CreateExpressionParser(BRARANIX.LabCalc.Environment.Core.Instance, string.Empty);
            // Only the returned string is compared; the errors text is not checked here, and the
            // true argument is passed as in the function test that follows.
            Assert.IsTrue(parser.NormalizeExpressionForVB(expressionText, true, out errors).Equals(expected));
        }

        /// <summary>
        /// Checks that a qualified function call is kept as written while the patterned channel
        /// references inside it are flattened.
        /// </summary>
        [TestMethod]
        public void NormalizeExpressionForVB_GiveExpressionText_ReturnVBCorrectExpressionWithFunctions()
        {
            string errors = String.Empty;
            // The argument holds two patterned channels, each with "{Section:Name}" placeholders
            // and a dot inside the channel name.
            string expressionText = "BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.INTEG(OnlineResultsPatterned:Conc_{Attributes:Comp}.Wet_FTIR_{Attributes:Probe}_Shift * OnlineResultsPatterned:Factor.MassFlow_Weight_FTIR_{Attributes:Probe})";
            // Traced for the first channel: the section colon becomes ".", each placeholder loses
            // its braces and its inner colon becomes "_" ("{Attributes:Comp}" becomes
            // "Attributes_Comp"), and the dot inside the name becomes "_Dot_". The dotted function
            // path in front stays unchanged.
            string expected = "BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.INTEG(OnlineResultsPatterned.Conc_Attributes_Comp_Dot_Wet_FTIR_Attributes_Probe_Shift * OnlineResultsPatterned.Factor_Dot_MassFlow_Weight_FTIR_Attributes_Probe)";
            var parser = new ExpressionParserFactory().CreateExpressionParser(BRARANIX.LabCalc.Environment.Core.Instance, string.Empty);
            // The errors text is passed as the assertion message, so a failure shows what the
            // parser reported.
            Assert.IsTrue(parser.NormalizeExpressionForVB(expressionText, true, out errors).Equals(expected), errors);
        }

        /// <summary>
        /// Same rewriting as above, applied to a single channel identifier instead of a whole
        /// expression.
        /// </summary>
        [TestMethod]
        public void NormalizeChannelIdentifierForVB_GiveChannelIdentifier_ReturnVBCorrectChannelIdentifier()
        {
            string errors = String.Empty;
            // Holds a dollar sign and an apostrophe before the section colon.
            string identifier = "Trans$':tEng1FuelInlet";
            // Traced: "$" becomes "_Dollar_", the apostrophe is kept, and ":" becomes ".", giving
            // "Trans_Dollar_'.tEng1FuelInlet".
            string expected = "Trans_Dollar_'.tEng1FuelInlet";
            var parser = new ExpressionParserFactory().CreateExpressionParser(BRARANIX.LabCalc.Environment.Core.Instance, string.Empty);
            string result = parser.NormalizeChannelIdentifierForVB(identifier, out errors);
            // Unlike the expression tests above, this one also requires that no error text is
            // reported.
            Assert.IsTrue(string.IsNullOrEmpty(errors));
            Assert.IsTrue(result.Equals(expected));
        }

        [TestMethod]
        public void Parse_GiveStringWithFunctionsAndExpressions_GetInfoAboutInputData()
        {
            string errors = String.Empty;
            // One function and two indexed channels; parsed as an equation, the (i) indices still
            // give the Equation code. Compare the condition tests below, where (i) gives Vector.
            var parser = ExpressionParser.Parse("BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.MAX(Input:A(i)) + Input:B(i)", true, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNotNull(parser);
            Assert.IsTrue(parser.IsEquation);
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Equation);
            // The qualified MAX call counts as one used function; Input:A and Input:B are the two
            // channels.
            Assert.IsTrue(parser.UsedFunctions.Count == 1);
            Assert.IsTrue(parser.UsedChannels.Count == 2);
        }

        [TestMethod]
        public void Parse_GiveStringWithExpressionAndTermainateSymbols_GetInfoAboutInputData()
        {
            string errors = String.Empty;
            // The trailing carriage return must not stop parsing; Constants:Zero is counted as a
            // channel just as Input:A is.
            var parser = ExpressionParser.Parse("Input:A + Constants:Zero\r", true, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNotNull(parser);
            Assert.IsTrue(parser.IsEquation);
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Equation);
            Assert.IsTrue(parser.UsedFunctions.Count == 0);
            Assert.IsTrue(parser.UsedChannels.Count == 2);
        }

        [TestMethod]
        public void Parse_GiveStringWithExpressionFunction_GetInfoAboutInputData()
        {
            string errors = String.Empty;
            // A function from the custom math assembly called only with numeric literals: one
            // function, and the literals add no channels.
            var parser = ExpressionParser.Parse("BRARANIX.LabCalc.Equation.Math.Custom.TransformationFuncs.DEFINE1(12061, 1)", true, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNotNull(parser);
            Assert.IsTrue(parser.IsEquation);
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Equation);
            Assert.IsTrue(parser.UsedFunctions.Count == 1);
            Assert.IsTrue(parser.UsedChannels.Count == 0);
        }

        [TestMethod]
        public void Parse_GiveStringWithExpressionFunctionAndTermainateSymbols_GetInfoAboutInputData()
        {
            string errors = String.Empty;
            // A carriage return between the function name and its opening parenthesis is still
            // read as one call.
            var parser = ExpressionParser.Parse("BRARANIX.LabCalc.Equation.Math.Native.Numeric.ABS\r(Input:A + Constants:Zero)", true, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNotNull(parser);
            Assert.IsTrue(parser.IsEquation);
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Equation);
            Assert.IsTrue(parser.UsedFunctions.Count == 1);
            Assert.IsTrue(parser.UsedChannels.Count == 2);
        }

        [TestMethod]
        public void Parse_GiveStringWithExpressionFunctionAndTermainateSymbolsCase2_GetInfoAboutInputData()
        {
            string errors = String.Empty;
            // Leading and trailing carriage returns and spaces around the whole expression are
            // accepted as well.
            var parser = ExpressionParser.Parse(
                "\r   BRARANIX.LabCalc.Equation.Math.Native.Numeric.ABS(Input:A + Constants:Zero)  \r", true, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNotNull(parser);
            Assert.IsTrue(parser.IsEquation);
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Equation);
            Assert.IsTrue(parser.UsedFunctions.Count == 1);
            Assert.IsTrue(parser.UsedChannels.Count == 2);
        }

        [TestMethod]
        public void Parse_GiveStringWithLogicalExpression_GetInfoAboutInputData()
        {
            string errors = String.Empty;
            // The false argument parses the text as a condition, so IsEquation is false; with only
            // the fixed index (0) the result carries the Equation code.
            var parser = ExpressionParser.Parse("Input:C(0) > Constants:Zero", false, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNotNull(parser);
            Assert.IsFalse(parser.IsEquation);
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Equation);
            Assert.IsTrue(parser.UsedFunctions.Count == 0);
            Assert.IsTrue(parser.UsedChannels.Count == 2);
        }

        [TestMethod]
        public void Parse_GiveStringWithVectorLogicalExpressions_GetInfoAboutInputData()
        {
            string errors = String.Empty;
            // As a condition, the (i) index on the channels makes the result carry the Vector
            // code.
            var parser = ExpressionParser.Parse("Input:A(i) > Input:B(i)", false, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNotNull(parser);
            Assert.IsFalse(parser.IsEquation);
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Vector);
            Assert.IsTrue(parser.UsedFunctions.Count == 0);
            Assert.IsTrue(parser.UsedChannels.Count == 2);
        }

        [TestMethod]
        public void Parse_GiveStringWithScalarLogicalExpressions_GetInfoAboutInputData()
        {
            string errors = String.Empty;
            // The same comparison with fixed index (0) on both sides carries the Equation code, so
            // the index form alone switches the code.
            var parser = ExpressionParser.Parse("Input:A(0) > Input:B(0)", false, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNotNull(parser);
            Assert.IsFalse(parser.IsEquation);
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Equation);
            Assert.IsTrue(parser.UsedFunctions.Count == 0);
            Assert.IsTrue(parser.UsedChannels.Count == 2);
        }

        [TestMethod]
        public void Parse_GiveStringWithVectorandScalarLogicalExpressions_GetInfoAboutInputData()
        {
            string errors = String.Empty;
            // One (i) reference is enough: a mix of scalar and vector sides still carries the
            // Vector code.
            var parser = ExpressionParser.Parse("Input:A(0) > Input:B(i)", false, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNotNull(parser);
            Assert.IsFalse(parser.IsEquation);
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Vector);
            Assert.IsTrue(parser.UsedFunctions.Count == 0);
            Assert.IsTrue(parser.UsedChannels.Count == 2);
        }

        [TestMethod]
        public void Parse_GiveStringWithQuotes_GetInfoAboutInputData()
        {
            string errors = String.Empty;
            // A quoted string literal is not a channel, so only Input:D is counted.
            var parser = ExpressionParser.Parse("Input:D + \"EPA\"", true, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNotNull(parser);
            Assert.IsTrue(parser.IsEquation);
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Equation);
            Assert.IsTrue(parser.UsedFunctions.Count == 0);
            Assert.IsTrue(parser.UsedChannels.Count == 1);
        }

        [TestMethod]
        public void Parse_GiveStringWithDefault_GetInfoAboutInputData()
        {
            string errors = String.Empty;
            // The keyword DEFAULT, parsed as a condition, yields the Default code and no functions
            // or channels.
            var parser = ExpressionParser.Parse("DEFAULT", false, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNotNull(parser);
            Assert.IsFalse(parser.IsEquation);
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Default);
            Assert.IsTrue(parser.UsedFunctions.Count == 0);
            Assert.IsTrue(parser.UsedChannels.Count == 0);
        }

        [TestMethod]
        public void Parse_GiveStringWithElse_GetInfoAboutInputData()
        {
            string errors = String.Empty;
            // The keyword ELSE likewise yields the Else code with nothing used.
            var parser = ExpressionParser.Parse("ELSE", false, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNotNull(parser);
            Assert.IsFalse(parser.IsEquation);
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Else);
            Assert.IsTrue(parser.UsedFunctions.Count == 0);
            Assert.IsTrue(parser.UsedChannels.Count == 0);
        }

        [TestMethod]
        public void Parse_GiveEmptyString_GetInfoAboutInputData()
        {
            string errors = String.Empty;
            // An empty string gives no parser at all: the static Parse returns null rather than an
            // empty result. The errors text is not checked here.
            var parser = ExpressionParser.Parse(string.Empty, false, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNull(parser);
        }

        [TestMethod]
        public void Parse_GiveStringWithFunctionRecursive_GetInfoAboutInputData()
        {
            string errors = String.Empty;
            // Three nested calls of the same ABS function are counted once, so UsedFunctions holds
            // one entry.
            var parser = ExpressionParser.Parse("BRARANIX.LabCalc.Equation.Math.Native.Numeric.ABS(BRARANIX.LabCalc.Equation.Math.Native.Numeric.ABS(BRARANIX.LabCalc.Equation.Math.Native.Numeric.ABS(Input:A)))", true, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNotNull(parser);
            Assert.IsTrue(parser.IsEquation);
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Equation);
            Assert.IsTrue(parser.UsedFunctions.Count == 1);
            Assert.IsTrue(parser.UsedChannels.Count == 1);
        }

        [TestMethod]
        public void Parse_GiveStringWithFunctionRecursiveWithDifferentNumberOfParams_GetInfoAboutInputData()
        {
            string errors = String.Empty;
            // Expected count 2: the two inner-level one-argument AVG calls and the innermost
            // two-argument call (Input:A, 3) are counted apart, while calls of the same form
            // merge, as in the ABS test above.
            var parser = ExpressionParser.Parse("BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.AVG(BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.AVG(BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.AVG(Input:A, 3)))", true, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNotNull(parser);
            Assert.IsTrue(parser.IsEquation);
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Equation);
            Assert.IsTrue(parser.UsedFunctions.Count == 2);
            Assert.IsTrue(parser.UsedChannels.Count == 1);
        }

        [TestMethod]
        public void Parse_GiveStringWithFunction_GetInfoAboutInputData()
        {
            string errors = String.Empty;
            var parser = ExpressionParser.Parse("BRARANIX.LabCalc.Equation.Math.Native.Numeric.ABS(Input:A)", true, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNotNull(parser);
            Assert.IsTrue(parser.IsEquation);
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Equation);
            Assert.IsTrue(parser.UsedFunctions.Count == 1);
            Assert.IsTrue(parser.UsedChannels.Count == 1);
        }

        [TestMethod]
        public void Parse_GiveStringWithFunctionOfOptionalParametersNoOptionalArguments_GetInfoAboutInputData()
        {
            string errors = String.Empty;
            // POSITIVE called with only its required argument: one function, one channel.
            var parser = ExpressionParser.Parse("BRARANIX.LabCalc.Equation.Math.Native.Numeric.POSITIVE(Input:A)", true, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNotNull(parser);
            Assert.IsTrue(parser.IsEquation);
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Equation);
            Assert.IsTrue(parser.UsedFunctions.Count == 1);
            Assert.IsTrue(parser.UsedChannels.Count == 1);
        }

        [TestMethod]
        public void Parse_GiveStringWithFunctionOfOptionalParametersWithOptionalArguments_GetInfoAboutInputData()
        {
            string errors = String.Empty;
            // The same function with the optional second argument 12 still counts as one function;
            // the literal adds no channel.
            var parser = ExpressionParser.Parse("BRARANIX.LabCalc.Equation.Math.Native.Numeric.POSITIVE(Input:A, 12)", true, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNotNull(parser);
            Assert.IsTrue(parser.IsEquation);
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Equation);
            Assert.IsTrue(parser.UsedFunctions.Count == 1);
            Assert.IsTrue(parser.UsedChannels.Count == 1);
        }

        [TestMethod]
        public void Parse_GiveStringWithEquationIncludingNothing_GetInfoAboutInputData()
        {
            string errors = String.Empty;
            // A bare Nothing parsed as an equation carries the Vector code and uses no functions,
            // channels or pattern channels.
            var parser = ExpressionParser.Parse("Nothing", true, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNotNull(parser);
            Assert.IsTrue(parser.IsEquation);
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Vector);
            Assert.IsTrue(parser.UsedFunctions.Count == 0);
            Assert.IsTrue(parser.UsedChannels.Count == 0);
            Assert.IsTrue(parser.UsedPatternChannels.Count == 0);
        }

        [TestMethod]
        public void Parse_GiveStringWithConditionScalarIncludingNothing_GetInfoAboutInputData()
        {
            string errors = String.Empty;
            // Nothing on one side of a scalar condition adds no channel; only Input:A is counted
            // and the code is Equation.
            var parser = ExpressionParser.Parse("Input:A > Nothing", false, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNotNull(parser);
            Assert.IsFalse(parser.IsEquation);
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Equation);
            Assert.IsTrue(parser.UsedFunctions.Count == 0);
            Assert.IsTrue(parser.UsedChannels.Count == 1);
            Assert.IsTrue(parser.UsedPatternChannels.Count == 0);
        }

        [TestMethod]
        public void Parse_GiveStringWithConditionVectorIncludingNothing_GetInfoAboutInputData()
        {
            string errors = String.Empty;
            // With (i) on the channel side the same condition carries the Vector code, as in the
            // other vector conditions.
            var parser = ExpressionParser.Parse("Input:A(i) > Nothing", false, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNotNull(parser);
            Assert.IsFalse(parser.IsEquation);
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Vector);
            Assert.IsTrue(parser.UsedFunctions.Count == 0);
            Assert.IsTrue(parser.UsedChannels.Count == 1);
            Assert.IsTrue(parser.UsedPatternChannels.Count == 0);
        }

        [TestMethod]
        public void Parse_GiveStringWithFunctionWithNothingArgument_GetInfoAboutInputData()
        {
            string errors = String.Empty;
            // Nothing as a function argument: the ABS call is counted, and no channel is.
            var parser = ExpressionParser.Parse("BRARANIX.LabCalc.Equation.Math.Native.Numeric.ABS(Nothing)", true, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNotNull(parser);
            Assert.IsTrue(parser.IsEquation);
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Equation);
            Assert.IsTrue(parser.UsedFunctions.Count == 1);
            Assert.IsTrue(parser.UsedChannels.Count == 0);
            Assert.IsTrue(parser.UsedPatternChannels.Count == 0);
        }

        [TestMethod]
        public void Parse_GiveStringComplexExpressions_GetInfoAboutInputData()
        {
            string errors = String.Empty;
            // Unary minus, parentheses and division are all accepted; Input:A(0), Constants:PI and
            // Input:B give three channels.
            var parser = ExpressionParser.Parse("(-Input:A(0) - Constants:PI)/Input:B", true, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNotNull(parser);
            Assert.IsTrue(parser.IsEquation);
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Equation);
            Assert.IsTrue(parser.UsedFunctions.Count == 0);
            Assert.IsTrue(parser.UsedChannels.Count == 3);
        }

        [TestMethod]
        public void Parse_GiveStringWithSimpleExpressions_GetInfoAboutInputData()
        {
            string errors = String.Empty;
            // The numeric literal 2.00 adds no channel, leaving Input:A and Input:B.
            var parser = ExpressionParser.Parse("Input:A * Input:B + 2.00", true, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNotNull(parser);
            Assert.IsTrue(parser.IsEquation);
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Equation);
            Assert.IsTrue(parser.UsedFunctions.Count == 0);
            Assert.IsTrue(parser.UsedChannels.Count == 2);
        }

        [TestMethod]
        public void Parse_GiveStringWithAnOnlyExpression_GetInfoAboutInputData()
        {
            string errors = String.Empty;
            // A single constant reference alone is a complete equation with one channel.
            var parser = ExpressionParser.Parse("Constants:PI", true, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNotNull(parser);
            Assert.IsTrue(parser.IsEquation);
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Equation);
            Assert.IsTrue(parser.UsedFunctions.Count == 0);
            Assert.IsTrue(parser.UsedChannels.Count == 1);
        }

        [TestMethod]
        public void Parse_GiveStringWithAnOnlyScalarExpression_GetInfoAboutInputData()
        {
            string errors = String.Empty;
            // The constant with a fixed index (0) gives the same result as without it.
            var parser = ExpressionParser.Parse("Constants:PI(0)", true, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNotNull(parser);
            Assert.IsTrue(parser.IsEquation);
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Equation);
            Assert.IsTrue(parser.UsedFunctions.Count == 0);
            Assert.IsTrue(parser.UsedChannels.Count == 1);
        }

        [TestMethod]
        public void Parse_GiveStringWithAnOnlyVectorExpression_GetInfoAboutInputData()
        {
            string errors = String.Empty;
            // As an equation, an (i) index still carries the Equation code; in the condition tests
            // an (i) index gives Vector.
            var parser = ExpressionParser.Parse("Constants:PI(i)", true, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNotNull(parser);
            Assert.IsTrue(parser.IsEquation);
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Equation);
            Assert.IsTrue(parser.UsedFunctions.Count == 0);
            Assert.IsTrue(parser.UsedChannels.Count == 1);
        }

        [TestMethod]
        public void Parse_GiveStringWithSimpleNumericExpression_GetInfoAboutInputData()
        {
            string errors = String.Empty;
            // A comparison of two numeric literals is a valid condition with no channels; the
            // parser does not evaluate it.
            var parser = ExpressionParser.Parse("1 > 2", false, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNotNull(parser);
            Assert.IsFalse(parser.IsEquation);
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Equation);
            Assert.IsTrue(parser.UsedFunctions.Count == 0);
            Assert.IsTrue(parser.UsedChannels.Count == 0);
        }

        [TestMethod]
        public void Parse_GiveStringWithSimpleStringExpression_GetInfoAboutInputData()
        {
            string errors = String.Empty;
            // Quoted strings compared with "=" form a valid condition with no channels.
            var parser = ExpressionParser.Parse("\"EPA\" = \"EPA\"", false, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNotNull(parser);
            Assert.IsFalse(parser.IsEquation);
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Equation);
            Assert.IsTrue(parser.UsedFunctions.Count == 0);
            Assert.IsTrue(parser.UsedChannels.Count == 0);
        }

        [TestMethod]
        public void Parse_GiveStringWithSimpleStringAndNumericExpression_GetInfoAboutInputData()
        {
            string errors = String.Empty;
            // A number compared with a string is accepted at parse time as well.
            var parser = ExpressionParser.Parse("1 = \"EPA\"", false, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNotNull(parser);
            Assert.IsFalse(parser.IsEquation);
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Equation);
            Assert.IsTrue(parser.UsedFunctions.Count == 0);
            Assert.IsTrue(parser.UsedChannels.Count == 0);
        }

        [TestMethod]
        public void Parse_GiveStringWithArrayOfDoubleValues_GetInfoAboutInputData()
        {
            string errors = string.Empty;
            // An array literal in braces, parsed as an equation, carries the Vector code and uses
            // no channels.
            var parser = ExpressionParser.Parse("{ 1.1, 1.7, 2.3 }", true, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNotNull(parser);
            Assert.IsTrue(parser.IsEquation);
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Vector);
            Assert.IsTrue(parser.UsedFunctions.Count == 0);
            Assert.IsTrue(parser.UsedChannels.Count == 0);
        }

        [TestMethod]
        public void Parse_GiveStringWithDoubleValue_GetInfoAboutInputData()
        {
            string errors = string.Empty;
            // A single numeric literal as an equation also carries the Vector code, while the next
            // test shows that adding a channel gives Equation.
            var parser = ExpressionParser.Parse("2.3", true, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNotNull(parser);
            Assert.IsTrue(parser.IsEquation);
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Vector);
            Assert.IsTrue(parser.UsedFunctions.Count == 0);
            Assert.IsTrue(parser.UsedChannels.Count == 0);
        }

        [TestMethod]
        public void Parse_GiveComplexStandardStringWithDoubleValue_GetInfoAboutInputData()
        {
            string errors = string.Empty;
            // The same literal added to Input:D carries the Equation code with one channel.
            var parser = ExpressionParser.Parse("Input:D + 2.3", true, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNotNull(parser);
            Assert.IsTrue(parser.IsEquation);
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Equation);
            Assert.IsTrue(parser.UsedFunctions.Count == 0);
            Assert.IsTrue(parser.UsedChannels.Count == 1);
        }

        [TestMethod]
        public void Parse_GiveComplexLogicalStringWithDoubleValue_GetInfoAboutInputData()
        {
            string errors = string.Empty;
            // A channel compared with a string literal: one channel, Equation code.
            var parser = ExpressionParser.Parse("Input:D = \"EPA\"", false, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNotNull(parser);
            Assert.IsFalse(parser.IsEquation);
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Equation);
            Assert.IsTrue(parser.UsedFunctions.Count == 0);
            Assert.IsTrue(parser.UsedChannels.Count == 1);
        }

        [TestMethod]
        public void Parse_GiveComplexLogicalStringWithNothing_GetInfoAboutInputData()
        {
            string errors = string.Empty;
            // An empty string literal "" on one side is accepted, counted as neither a channel nor
            // a pattern channel.
            var parser = ExpressionParser.Parse("Input:D = \"\"", false, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNotNull(parser);
            Assert.IsFalse(parser.IsEquation);
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Equation);
            Assert.IsTrue(parser.UsedFunctions.Count == 0);
            Assert.IsTrue(parser.UsedChannels.Count == 1);
            Assert.IsTrue(parser.UsedPatternChannels.Count == 0);
        }

        [TestMethod]
        public void Parse_GiveStringWithManyExpressions_GetInfoAboutInputData()
        {
            // Four inputs in order: two scalar conditions, an empty string at index 2 and the ELSE
            // keyword at index 3.
            var expressions = new List<string>() { "Input:C(0) > Constants:Zero", "Input:C(0) < Constants:Zero", string.Empty, "ELSE" };
            IList<string> errors;
            // The list overload returns one parser per input and fills errors the same way, so
            // both lists line up with the inputs by index.
            var parsers = ExpressionParser.Parse(expressions, false, BRARANIX.LabCalc.Environment.Core.Instance, out errors);

            Assert.IsNotNull(parsers);

            Assert.IsFalse(parsers[0].IsEquation);
            Assert.IsTrue(parsers[0].ExpressionType == ExpressionType.Equation);
            Assert.IsTrue(parsers[0].UsedFunctions.Count == 0);
            Assert.IsTrue(parsers[0].UsedChannels.Count == 2);

            Assert.IsFalse(parsers[1].IsEquation);
            Assert.IsTrue(parsers[1].ExpressionType == ExpressionType.Equation);
            Assert.IsTrue(parsers[1].UsedFunctions.Count == 0);
            Assert.IsTrue(parsers[1].UsedChannels.Count == 2);

            // The empty input leaves a null slot with error text at the same index, while the
            // inputs around it still parse; one failure does not stop the batch.
            Assert.IsNull(parsers[2]);
            Assert.IsTrue(!string.IsNullOrEmpty(errors[2]));

            // ELSE inside a batch gives the same Else code as when parsed alone.
            Assert.IsFalse(parsers[3].IsEquation);
            Assert.IsTrue(parsers[3].ExpressionType == ExpressionType.Else);
            Assert.IsTrue(parsers[3].UsedFunctions.Count == 0);
            Assert.IsTrue(parsers[3].UsedChannels.Count == 0);
        }

        [TestMethod]
        public void Parse_GiveStringWithManyEquations_GetErrorInfoAboutInputData()
        {
            // Arithmetic expressions and a function call, all of which are parsed below as
            // conditions (false).
            var expressions = new List<string>() { "Input:C(0) + Constants:Zero", "Input:C(0) - Constants:Zero", "BRARANIX.LabCalc.Equation.Math.Native.NumericFuncs.ABS(Input:A)" };
            IList<string> errors;
            // Declared as IList<IExpressionParser>, so the list overload hands back interface
            // references.
            IList<IExpressionParser> parsers = ExpressionParser.Parse(expressions, false, BRARANIX.LabCalc.Environment.Core.Instance, out errors);

            Assert.IsNotNull(parsers);
            Assert.IsNull(parsers[0]);
            Assert.IsNull(parsers[1]);
            Assert.IsNull(parsers[2]);
            // Each rejected input still takes a slot, so the count stays 3 and indexes still match
            // the inputs.
            Assert.IsTrue(parsers.Count == 3);
            // Every input has a non-null errors entry here, matching its null parser slot.
            CollectionAssert.AllItemsAreNotNull(errors as System.Collections.ICollection);
        }

        [TestMethod]
        public void Parse_GiveStringEquationAndChangeEquationInsideInstance_GetInfoAboutInputData()
        {
            string errors = String.Empty;
            // First parse an ABS call as an equation, which gives one function and one channel.
            var parser = ExpressionParser.Parse("BRARANIX.LabCalc.Equation.Math.Native.Numeric.ABS(Input:A)", true, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            // The instance Parse returns its error text and replaces the earlier results in place:
            // after parsing DEFAULT as a condition the function and channel counts drop to zero
            // and the code becomes Default.
            errors = parser.Parse("DEFAULT", false);

            Assert.IsNotNull(parser);
            Assert.IsFalse(parser.IsEquation);
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Default);
            Assert.IsTrue(parser.UsedFunctions.Count == 0);
            Assert.IsTrue(parser.UsedChannels.Count == 0);
        }

        [TestMethod]
        public void Parse_GiveComplexStringWithPatterns_GetInfoAboutInputData()
        {
            string errors = String.Empty;
            // Same patterned INTEG expression as in the normalization test, parsed as an equation;
            // the expected code here is Default.
            var parser = ExpressionParser.Parse("BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.INTEG(OnlineResultsPatterned:Conc_{Attributes:Comp}.Wet_FTIR_{Attributes:Probe}_Shift * OnlineResultsPatterned:Factor.MassFlow_Weight_FTIR_{Attributes:Probe})", true, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNotNull(parser);
            Assert.IsTrue(parser.IsEquation);
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Default);
            // Counts are kept apart: one function, two channels (the two patterned channel
            // references) and two pattern channels (Attributes:Comp and Attributes:Probe; Probe
            // appears twice but counts once).
            Assert.IsTrue(parser.UsedFunctions.Count == 1);
            Assert.IsTrue(parser.UsedChannels.Count == 2);
            Assert.IsTrue(parser.UsedPatternChannels.Count == 2);
        }

        [TestMethod]
        public void Parse_GiveComplexStringWithPatterns_GetInfoAboutInputData2()
        {
            string errors = String.Empty;
            // The same call wrapped in "> 0" and parsed as a condition carries the Equation code,
            // with the same three counts.
            var parser = ExpressionParser.Parse("BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.INTEG(OnlineResultsPatterned:Conc_{Attributes:Comp}.Wet_FTIR_{Attributes:Probe}_Shift * OnlineResultsPatterned:Factor.MassFlow_Weight_FTIR_{Attributes:Probe}) > 0", false, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNotNull(parser);
            Assert.IsFalse(parser.IsEquation);
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Equation);
            Assert.IsTrue(parser.UsedFunctions.Count == 1);
            Assert.IsTrue(parser.UsedChannels.Count == 2);
            Assert.IsTrue(parser.UsedPatternChannels.Count == 2);
        }

        [TestMethod]
        public void Parse_GiveStringPatternsAsLogicalExpression_GetError()
        {
            string errors = String.Empty;
            // A patterned channel compared with an indexed channel parses as a condition, with a
            // non-null parser and no error text.
            Assert.IsNotNull(ExpressionParser.Parse("OnlineResultsPatterned:Conc_{Attributes:Comp}.Wet_FTIR_{Attributes:Probe} > Phase:A(0)", false, BRARANIX.LabCalc.Environment.Core.Instance, out errors));
            Assert.IsTrue(string.IsNullOrEmpty(errors));
        }

        [TestMethod]
        public void Parse_GiveStringThatStartstWithPatterns_GetError()
        {
            string errors = String.Empty;
            // A placeholder placed before the section name makes the parse fail: null parser and
            // non-empty error text.
            Assert.IsNull(ExpressionParser.Parse("{Attributes:Comp}OnlineResultsPatterned_Conc", true, BRARANIX.LabCalc.Environment.Core.Instance, out errors));
            Assert.IsFalse(string.IsNullOrEmpty(errors));
        }

        [TestMethod]
        public void Parse_GiveStringWithPatternsInSection_GetError()
        {
            string errors = String.Empty;
            // Here the braces hold "AttributesComp" with no colon, unlike every placeholder this
            // file accepts, and the parse fails with error text.
            Assert.IsNull(ExpressionParser.Parse("OnlineResults:Patterned_Conc_{AttributesComp}", true, BRARANIX.LabCalc.Environment.Core.Instance, out errors));
            Assert.IsFalse(string.IsNullOrEmpty(errors));
        }

        [TestMethod]
        public void Parse_GiveExpressionWithPatterns_GetCountPatternedChannels()
        {
            // Takes the factory from Core.ExpressionParserFactory instead of constructing one,
            // passing the same empty second argument as the tests above.
            var parser = BRARANIX.LabCalc.Environment.Core.ExpressionParserFactory.CreateExpressionParser(BRARANIX.LabCalc.Environment.Core.Instance, string.Empty);
            // The instance Parse returns error text, which this test does not keep.
            parser.Parse(
                "BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.INTEG(OnlineResultsPatterned:Conc_{Attributes:Comp}.Wet_FTIR_{Attributes:Probe}_Shift * OnlineResultsPatterned:Factor.MassFlow_Weight_FTIR_{Attributes:Probe})", true);
            // The as-cast gives null if the factory returns another IExpressionParser type, and
            // the test then stops with a NullReferenceException instead of this assertion.
            Assert.IsTrue((parser as ExpressionParser).UsedPatternChannels.Count == 2);
        }

        [TestMethod]
        public void GetUsedPatternChannels_GiveStringWithNoPatterns_GetInfo()
        {
            // A plain "Section:Name" text without braces holds no placeholder.
            var patterns = ExpressionParser.GetUsedPatternChannels(@"Attributes:Probe", BRARANIX.LabCalc.Environment.Core.Instance);
            Assert.IsNotNull(patterns);
            // Only a non-null list with no null items is required; an empty list passes.
            CollectionAssert.AllItemsAreNotNull(patterns as System.Collections.ICollection);
        }

        [TestMethod]
        public void Parse_GiveStringWithPatterns_GetInfoAboutInputData()
        {
            string errors = String.Empty;
            var parser = ExpressionParser.Parse("OnlineResultsPatterned:Conc_{ Attributes :Comp      }.Wet_FTIR_{Attributes:Probe}_Shift", true, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNotNull(parser, "ExpressionParser returned NULL.");
            Assert.IsTrue(string.IsNullOrEmpty(errors), "Error list is not empty (contains error messages).");
            Assert.IsTrue(parser.IsEquation, "Parsed expression is not an equation.");
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Default, "Wrong type of expression.");
            Assert.IsTrue(parser.UsedFunctions.Count == 0, "Wrong amount of functions.");
            Assert.IsTrue(parser.UsedChannels.Count == 1, "Wrong amount of channels.");
            Assert.IsTrue(parser.UsedPatternChannels.Count == 2, "Wrong amount of patterned channels.");
        }

        [TestMethod]
        public void Parse_GiveStringWithPatternsIndex_GetInfoAboutInputData()
        {
            string errors = String.Empty;
            var parser = ExpressionParser.Parse("ModeResultsFromContinuous:Mass.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}(i)/ModeResultsFromContinuous:Distance.Dyno(i)*1000", true, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNotNull(parser, "ExpressionParser returned NULL.");
            Assert.IsTrue(string.IsNullOrEmpty(errors), "Error list is not empty (contains error messages).");
            Assert.IsTrue(parser.IsEquation, "Parsed expression is not an equation.");
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Default, "Wrong type of expression.");
            Assert.IsTrue(parser.UsedFunctions.Count == 0, "Wrong amount of functions.");
            Assert.IsTrue(parser.UsedChannels.Count == 2, "Wrong amount of channels.");
            Assert.IsTrue(parser.UsedPatternChannels.Count == 2, "Wrong amount of patterned channels.");
        }

        [TestMethod]
        public void Parse_GiveStringWithPatternsIndexNumbered_GetInfoAboutInputData()
        {
            string errors = String.Empty;
            var parser = ExpressionParser.Parse("ModeResultsFromContinuous:Mass.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}(12345345)/ModeResultsFromContinuous:Distance.Dyno(i)*1000", true, BRARANIX.LabCalc.Environment.Core.Instance, out errors);
            Assert.IsNotNull(parser, "ExpressionParser returned NULL.");
            Assert.IsTrue(string.IsNullOrEmpty(errors), "Error list is not empty (contains error messages).");
            Assert.IsTrue(parser.IsEquation, "Parsed expression is not an equation.");
            Assert.IsTrue(parser.ExpressionType == ExpressionType.Default, "Wrong type of expression.");
            Assert.IsTrue(parser.UsedFunctions.Count == 0, "Wrong amount of functions.");
            Assert.IsTrue(parser.UsedChannels.Count == 2, "Wrong amount of channels.");
            Assert.IsTrue(parser.UsedPatternChannels.Count == 2, "Wrong amount of patterned channels.");
        }

        [TestMethod]
        public void GetUsedPatternChannels_GiveStringPatterns_GetPatternedChannels()
        {
            string errors = String.Empty;
            IList<ParserChannel> result = null;
            try
            {
                // Any exception from placeholder extraction is caught below and reported through
                // Assert.Fail with its message, so it shows as a test failure instead of an error.
                result = ExpressionParser.GetUsedPatternChannels("OnlineResultsPatterned:Conc_{Attributes:Comp}.Wet_FTIR_{Attributes:Probe}_Shift", BRARANIX.LabCalc.Environment.Core.Instance);
            }
            catch (Exception e)
            {
                Assert.Fail(e.Message);
            }
            Assert.IsNotNull(result, "Collection is null.");
            Assert.IsTrue(string.IsNullOrEmpty(errors), "Error list is not empty (contains error messages).");
            CollectionAssert.AllItemsAreNotNull(result as System.Collections.ICollection, "Collection contains null elements.");
            // The two placeholders must be distinct entries.
            CollectionAssert.AllItemsAreUnique(result as System.Collections.ICollection, "Collection items are not unique.");
            // Attributes:Probe appears once here and Attributes:Comp once, giving exactly two.
            Assert.IsTrue(result.Count == 2, "Wrong amount of patterned channels.");
            // The first entry must be Attributes:Comp, the earlier placeholder in the text; each
            // entry carries its section name and channel name separately.
            Assert.IsTrue(result[0].Section.Name.Equals("Attributes") && result[0].Name.Equals("Comp"), "Wrong first channel. Should be \"Attributes:Comp\".");
        }

        [TestMethod]
        public void CheckPatternedChannelNamePermutationFromDictionary()
        {
            // A channel name without a section prefix, holding two placeholders.
            string channelName = @"Conc_{Attributes:Comp}.Wet_FTIR_{Attributes:Probe}_Shift";
            // Maps each placeholder, written as "Section:Name" without braces, to the text that
            // replaces it.
            IDictionary<string, string> pattern = new Dictionary<string, string>
                                                      {
                                                          { "Attributes:Comp", "CO2" },
                                                          { "Attributes:Probe", "Mid2Cat.1" }
                                                      };
            // Traced: "{Attributes:Comp}" becomes "CO2" and "{Attributes:Probe}" becomes
            // "Mid2Cat.1"; the dot inside the replacement value is kept as it is.
            string expectedChannelName = @"Conc_CO2.Wet_FTIR_Mid2Cat.1_Shift";

            string result;
            // This Permute overload returns error text, empty on success, and writes the resulting
            // name to result.
            string permutationError = ExpressionParser.Permute(channelName, pattern, BRARANIX.LabCalc.Environment.Core.Instance, out result);

            Assert.IsTrue(string.IsNullOrEmpty(permutationError), "Permutation failed. Error text: " + permutationError);
            Assert.AreEqual(expectedChannelName, result, "Permutation failed. Expected channel name: \"" + expectedChannelName + "\", generated channel name: \"" + result + "\"");
        }

        [TestMethod]
        public void CheckPatternedChannelNamePermutationFromLookup()
        {
            // The full name includes the section prefix, which the generated names below keep.
            string channelName = @"OnlineResultsPatterned:Conc_{Attributes:Comp}.Wet_FTIR_{Attributes:Probe}_Shift";
            // ToLookup groups the values by key and keeps their order: Attributes:Comp gives HCN
            // then CO2, Attributes:Probe gives Engine.1 then Mid2Cat.1.
            ILookup<string, string> pattern = 
                new[]
                {
                    new Tuple<string, string>("Attributes:Comp", "HCN"),
                    new Tuple<string, string>("Attributes:Comp", "CO2"),
                    new Tuple<string, string>("Attributes:Probe", "Engine.1"),
                    new Tuple<string, string>("Attributes:Probe", "Mid2Cat.1")
                }.ToLookup(item => item.Item1, item => item.Item2);

            {
                // PatternPermutationType.All expects every combination: 2 components × 2 probes =
                // 4 names.
                IList<string> expectedChannelsNames = new List<string>
                                                          {
                                                            "OnlineResultsPatterned:Conc_HCN.Wet_FTIR_Engine.1_Shift",
                                                            "OnlineResultsPatterned:Conc_HCN.Wet_FTIR_Mid2Cat.1_Shift",
                                                            "OnlineResultsPatterned:Conc_CO2.Wet_FTIR_Engine.1_Shift",
                                                            "OnlineResultsPatterned:Conc_CO2.Wet_FTIR_Mid2Cat.1_Shift"
                                                          };
                IDictionary<string, IDictionary<string, string>> generatedChannelNames;
                string warnings;
                // The generated names come back as the keys of the outer dictionary; warnings is a
                // separate out text, also expected empty.
                string permutationError = ExpressionParser.Permute(channelName, pattern, PatternPermutationType.All, BRARANIX.LabCalc.Environment.Core.Instance, out generatedChannelNames, out warnings);

                Assert.IsTrue(string.IsNullOrEmpty(permutationError), "Permutation with PatternPermutationType.All failed. Error text: " + permutationError);
                Assert.IsTrue(string.IsNullOrEmpty(warnings), "Permutation with PatternPermutationType.All finished with warnings. Warning text: " + warnings);
                // Compares the count and checks that each expected name is a key, so the order of
                // generation does not matter.
                Assert.IsTrue(expectedChannelsNames.Count == generatedChannelNames.Count && expectedChannelsNames.All(item => generatedChannelNames.ContainsKey(item)), "Permutation with PatternPermutationType.All failed. Expected channels names don`t equal generated channels names");
            }

            {
                // OneToOne expects values paired by position: the first Comp value with the first
                // Probe value (HCN, Engine.1) and the second with the second (CO2, Mid2Cat.1),
                // giving 2 names.
                IList<string> expectedChannelsNames = new List<string>
                                                          {
                                                            "OnlineResultsPatterned:Conc_HCN.Wet_FTIR_Engine.1_Shift",
                                                            @"OnlineResultsPatterned:Conc_CO2.Wet_FTIR_Mid2Cat.1_Shift"
                                                          };
                IDictionary<string, IDictionary<string, string>> generatedChannelNames;
                string warnings;
                string permutationError = ExpressionParser.Permute(channelName, pattern, PatternPermutationType.OneToOne, BRARANIX.LabCalc.Environment.Core.Instance, out generatedChannelNames, out warnings);

                Assert.IsTrue(string.IsNullOrEmpty(permutationError), "Permutation with PatternPermutationType.OneToOne failed. Error text: " + permutationError);
                Assert.IsTrue(string.IsNullOrEmpty(warnings), "Permutation with PatternPermutationType.OneToOne finished with warnings. Warning text: " + warnings);
                // Same order-free comparison as for All, now against the two paired names.
                Assert.IsTrue(expectedChannelsNames.Count == generatedChannelNames.Count && expectedChannelsNames.All(item => generatedChannelNames.ContainsKey(item)), "Permutation with PatternPermutationType.OneToOne failed. Expected channels names don`t equal generated channels names");
            }
        }
    }

    /// <summary>
    /// The parser's integer codes (IExpressionParser.ExpressionType) under the names these tests use.
    /// </summary>
    internal static class ExpressionType
    {
        /// <summary>
        /// Each constant is an enum member cast to int, taken from two different enums, so the
        /// assertions compare integer codes only; a parse result matches whichever name carries the
        /// same number.
        /// </summary>
        public const int Equation = (int)EquationExpressionType.EquationRegular;
        public const int Vector = (int)EquationConditionType.LogicalExpressionVector;
        public const int Default = (int)EquationConditionType.Default;
        public const int Else = (int)EquationConditionType.Else;
    }
}
