namespace LabCalc.Tests.Equation
{
    using System.Collections.Generic;
    using System.Linq;
    using BRARANIX.LabCalc.Equation.Library.DataModel;
    using BRARANIX.LabCalc.Equation.Library.Parsers;
    using Microsoft.VisualStudio.TestTools.UnitTesting;
    using Core = BRARANIX.LabCalc.Environment.Core;

    /// <summary>026 through Core.ExpressionParserFactory: equations, conditions, patterns, permutation.</summary>
    [TestClass]
    public class ExpressionParserTests
    {
        /// <summary>
        /// Reading EquationFixture.Core only makes the fixture set itself up before the first test.
        /// </summary>
        [ClassInitialize]
        public static void Init(TestContext c) { var core = EquationFixture.Core; }

        static IExpressionParser Parser() => Core.ExpressionParserFactory.CreateExpressionParser(EquationFixture.Core);

        [TestMethod]
        public void Equation_UsedChannelsAndFunctions()
        {
            var parser = Parser();
            // The second argument selects an equation (true) or a condition (false). Functions
            // carry their full namespace, channels are written Section:Name(i).
            Assert.AreEqual(string.Empty, parser.Parse("BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.MAX(Trans:tFuel(i)) + Trans:pFuel(i) * 2", true));
            // UsedChannels keeps the order in which the channels appear.
            CollectionAssert.AreEqual(new[] { "Trans:tFuel", "Trans:pFuel" }, parser.UsedChannels.Select(c => c.Section.Name + ":" + c.Name).ToList());
            Assert.AreEqual("MAX", parser.UsedFunctions.Single().Name);
            // ExpressionType is an int, so the enum is cast to compare.
            Assert.AreEqual((int)EquationExpressionType.EquationRegular, parser.ExpressionType);

            // The parser is reused: each Parse replaces the previous lists, so a constant leaves
            // no channels.
            Assert.AreEqual(string.Empty, parser.Parse("42", true));
            Assert.AreEqual(0, parser.UsedChannels.Count);
            Assert.AreEqual((int)EquationExpressionType.EquationConstant, parser.ExpressionType);
            Assert.AreNotEqual(string.Empty, parser.Parse("Trans:tFuel +", true));
            // A dangling operator and an unknown function are both refused.
            Assert.AreNotEqual(string.Empty, parser.Parse("NoSuchFunction(Trans:tFuel)", true));
        }

        [TestMethod]
        public void Condition_IsALogicalExpression()
        {
            var parser = Parser();
            // A condition has to end in a logical value: a sum is refused as a condition, a
            // comparison as an equation.
            Assert.AreEqual(string.Empty, parser.Parse("Trans:pFuel(i) > 1 And Trans:tFuel(i) <= 90", false));
            Assert.AreEqual(2, parser.UsedChannels.Count);
            Assert.AreNotEqual(string.Empty, parser.Parse("Trans:pFuel(i) + 1", false), "an equation is not a condition");
            Assert.AreNotEqual(string.Empty, parser.Parse("Trans:pFuel(i) > 1", true), "a condition is not an equation");
            Assert.AreNotEqual(string.Empty, parser.Parse("", false));
        }

        [TestMethod]
        public void PatternChannels_AndPermutation()
        {
            var parser = Parser();
            // A {Section:Channel} placeholder is listed under UsedPatternChannels by the channel's
            // name alone.
            Assert.AreEqual(string.Empty, parser.Parse("Results:Conc_{Attributes:Comp} * 2", true));
            CollectionAssert.AreEqual(new[] { "Comp" }, parser.UsedPatternChannels.Select(c => c.Name).ToList());

            // With a constant key both values land under Attributes:Comp.
            var values = new[] { "CO2", "NOx" }.ToLookup(v => "Attributes:Comp");
            // names maps each generated name to the values that filled its placeholders.
            Assert.AreEqual(string.Empty, ExpressionParser.Permute("Conc_{Attributes:Comp}", values, PatternPermutationType.All, EquationFixture.Core, out var names, out string warning));
            CollectionAssert.AreEqual(new[] { "Conc_CO2", "Conc_NOx" }, names.Keys.ToList());
            Assert.AreEqual("NOx", names["Conc_NOx"]["Attributes:Comp"]);

            // The dictionary overload fills every placeholder with a single value; a placeholder
            // without a value is refused.
            Assert.AreEqual(string.Empty, ExpressionParser.Permute("Conc_{Attributes:Comp}", new Dictionary<string, string> { { "Attributes:Comp", "CO" } }, EquationFixture.Core, out string one));
            Assert.AreEqual("Conc_CO", one);
            Assert.AreNotEqual(string.Empty, ExpressionParser.Permute("Conc_{Attributes:Comp}", new Dictionary<string, string>(), EquationFixture.Core, out one));
        }

        [TestMethod]
        public void OneToOne_PairsValuesAndWarnsOnDifferentCounts()
        {
            // A:X gets CO2 and NOx, A:Y gets 1; Substring(2) drops the "a:" or "b:" prefix.
            var values = new[] { "a:CO2", "a:NOx", "b:1" }.ToLookup(v => v.StartsWith("a") ? "A:X" : "A:Y", v => v.Substring(2));
            // OneToOne pairs the n-th values: A:Y has one value, so only C_CO2_1 is made, NOx is
            // dropped and a warning says so.
            Assert.AreEqual(string.Empty, ExpressionParser.Permute("C_{A:X}_{A:Y}", values, PatternPermutationType.OneToOne, EquationFixture.Core, out var names, out string warning));
            CollectionAssert.AreEqual(new[] { "C_CO2_1" }, names.Keys.ToList());
            Assert.AreNotEqual(string.Empty, warning);
            // All takes every combination: 2 × 1 = 2 names, and no pair is dropped.
            Assert.AreEqual(string.Empty, ExpressionParser.Permute("C_{A:X}_{A:Y}", values, PatternPermutationType.All, EquationFixture.Core, out names, out warning));
            Assert.AreEqual(2, names.Count);
        }
    }
}
