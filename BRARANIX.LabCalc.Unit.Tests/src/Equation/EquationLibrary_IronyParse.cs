/*
 * Tests how equation strings are rewritten when a channel reference is renamed. Each test builds
 * an Irony Parser from ExpressionGrammar and parses the pattern to be replaced. It then passes
 * four things to DependencyCreator.ReplaceText: the original text, the pattern text, the pattern's
 * parse tree and the replacement text. ReplaceText reports success as a bool and returns the
 * rewritten equation through an out parameter. Every call starts from the unchanged original
 * equation, so each expected string checks one replacement on its own.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using BRARANIX.LabCalc.Equation.Library;
using BRARANIX.LabCalc.Calculation.Compiler;
using BRARANIX.LabCalc.TestData.Transformation.UnitProviderTest;
using BRARANIX.LabCalc.Equation.Library.Parsers;
using BRARANIX.LabCalc.Equation.Library.StorageXML;
using Irony.Parsing;

namespace BRARANIX.LabCalc.Equation

{
    [TestClass]
    public class EquationLibrary_IronyParse
    {
        #region Public Methods

        /// <summary>
        /// Covers a two-term expression. It replaces the index channel inside the braces, then the
        /// divisor channel, then the whole indexed term, changing either side of the colon in turn.
        /// </summary>
        [TestMethod]
        public void EquationLibrary_replaceChannel_in_Expression()
        {
            // The equation divides an indexed channel (Mass indexed by
            // PatternVectors:MeasuredPhaseComponents, then .Bag) by a dotted channel and
            // multiplies by 1000. The operators and the other term must come back unchanged after
            // every replacement.
            string longEq = @"PhaseResultsFromPhaseDevices:Mass.{PatternVectors:MeasuredPhaseComponents}.Bag / PhaseResultsFromCycleResults:Distance.Dyno * 1000";
            string shortEq = @"PhaseResultsFromPhaseDevices:Mass.{PatternVectors:MeasuredPhaseComponents}.Bag";
            string pattern = @"PatternVectors:MeasuredPhaseComponents";
            string pattern2 = @"PhaseResultsFromCycleResults:Distance.Dyno";

            Parser parser = new Parser(new ExpressionGrammar());

            var parsedTree = parser.Parse(longEq);
            var shortTree = parser.Parse(shortEq);
            var patternTree = parser.Parse(pattern);
            var pattern2Tree = parser.Parse(pattern2);

            DependencyCreator dc = new DependencyCreator();
            string newEq;
            bool bResult;
            // The pattern goes in both as text and as its parse tree, while the replacement is
            // passed only as text, with no tree.
            bResult = dc.ReplaceText(longEq, pattern, patternTree, "PatternVectors:xxx", out newEq);
            Assert.IsTrue(bResult);
            Assert.AreEqual(newEq, "PhaseResultsFromPhaseDevices:Mass.{PatternVectors:xxx}.Bag / PhaseResultsFromCycleResults:Distance.Dyno * 1000");
            // Replacing only indexing dimension 
            bResult = dc.ReplaceText(longEq, pattern, patternTree, "YYYYYY:MeasuredPhaseComponents", out newEq);
            Assert.IsTrue(bResult);
            Assert.AreEqual(newEq, "PhaseResultsFromPhaseDevices:Mass.{YYYYYY:MeasuredPhaseComponents}.Bag / PhaseResultsFromCycleResults:Distance.Dyno * 1000");


            // A dotted channel outside any braces is replaced as one unit, whether the new name
            // keeps its .Distance.Dyno tail or not.
            bResult = dc.ReplaceText(longEq, pattern2, pattern2Tree, "AAAA:BBBBB", out newEq);
            Assert.IsTrue(bResult);
            Assert.AreEqual(newEq, "PhaseResultsFromPhaseDevices:Mass.{PatternVectors:MeasuredPhaseComponents}.Bag / AAAA:BBBBB * 1000");

            bResult = dc.ReplaceText(longEq, pattern2, pattern2Tree, "AAAA:Distance.Dyno", out newEq);
            Assert.IsTrue(bResult);
            Assert.AreEqual(newEq, "PhaseResultsFromPhaseDevices:Mass.{PatternVectors:MeasuredPhaseComponents}.Bag / AAAA:Distance.Dyno * 1000");

            // Using shortEq as the pattern swaps the entire indexed term, braces included. The
            // replacement may carry its own index ({KKK:UUUU}) or, as the next call shows, none at
            // all.
            bResult = dc.ReplaceText(longEq, shortEq, shortTree, "ZZZ:GGGG{KKK:UUUU}", out newEq);
            Assert.IsTrue(bResult);
            Assert.AreEqual(newEq, "ZZZ:GGGG{KKK:UUUU} / PhaseResultsFromCycleResults:Distance.Dyno * 1000");

            bResult = dc.ReplaceText(longEq, shortEq, shortTree, "ZZZ:UUUU", out newEq);
            Assert.IsTrue(bResult);
            Assert.AreEqual(newEq, "ZZZ:UUUU / PhaseResultsFromCycleResults:Distance.Dyno * 1000");

            Assert.AreEqual(1, 1);
        }

        /// <summary>
        /// Checks that matching is by whole channel name across repeated, indexed and near-miss
        /// occurrences.
        /// </summary>
        [TestMethod]
        public void EquationLibrary_replaceChannel_in_Expression2()
        {
            // same variable used multiple times, including indexing
            // adjacent other channels
            // partial match 
            string longEq = @"A:B + C:D.{A:B}.F / A:B2 + A2:B - C:D.{A:B3}.F - C:D.{A3:B}.F + c:d.{A:B}.F";
            string pattern = @"A:B";
            string pattern2 = @"C:D.{A:B}.F";

            Parser parser = new Parser(new ExpressionGrammar());

            var parsedTree = parser.Parse(longEq);
            var patternTree = parser.Parse(pattern);
            var pattern2Tree = parser.Parse(pattern2);

            DependencyCreator dc = new DependencyCreator();
            string newEq;
            bool bResult;

            // C:D.{A:B}.F matches its exact occurrence and also the lower-case c:d.{A:B}.F at the
            // end. C:D.{A:B3}.F and C:D.{A3:B}.F stay as they are.
            bResult = dc.ReplaceText(longEq, pattern2, pattern2Tree, "aa:bb", out newEq);
            Assert.IsTrue(bResult);
            Assert.AreEqual(newEq, "A:B + aa:bb / A:B2 + A2:B - C:D.{A:B3}.F - C:D.{A3:B}.F + aa:bb");

            // A:B is replaced in three places: standalone, inside C:D's index and inside c:d's
            // index. A:B2, A2:B, A:B3 and A3:B are kept, so a pattern that is only a prefix or
            // suffix of a name does not match.
            bResult = dc.ReplaceText(longEq, pattern, patternTree, "x:y", out newEq);
            Assert.IsTrue(bResult);
            Assert.AreEqual(newEq, "x:y + C:D.{x:y}.F / A:B2 + A2:B - C:D.{A:B3}.F - C:D.{A3:B}.F + c:d.{x:y}.F");
            bResult = dc.ReplaceText(longEq, pattern, patternTree, "W:B", out newEq);
            Assert.IsTrue(bResult);
            Assert.AreEqual(newEq, "W:B + C:D.{W:B}.F / A:B2 + A2:B - C:D.{A:B3}.F - C:D.{A3:B}.F + c:d.{W:B}.F");
            // Changing only the part after the colon is handled the same as changing the part
            // before it.
            bResult = dc.ReplaceText(longEq, pattern, patternTree, "A:Z", out newEq);
            Assert.IsTrue(bResult);
            Assert.AreEqual(newEq, "A:Z + C:D.{A:Z}.F / A:B2 + A2:B - C:D.{A:B3}.F - C:D.{A3:B}.F + c:d.{A:Z}.F");

            Assert.AreEqual(1, 1);
        }
        
        /// <summary>
        /// Covers an equation that is a single indexed channel, including a pattern that is absent
        /// and a pattern equal to the whole text.
        /// </summary>
        [TestMethod]
        public void EquationLibrary_replaceChannel_in_Name()
        {
            string longEq = @"PhaseResultsFromPhaseDevices:Mass.{PatternVectors:MeasuredPhaseComponents}.Bag";
            string shortEq = @"PatternVectors:MeasuredPhaseComponents2";
            string pattern = @"PatternVectors:MeasuredPhaseComponents";

            Parser parser = new Parser(new ExpressionGrammar());

            var parsedTree = parser.Parse(longEq);
            var shortTree = parser.Parse(shortEq);
            var patternTree = parser.Parse(pattern);

            DependencyCreator dc = new DependencyCreator();
            string newEq;
            bool bResult;
            bResult = dc.ReplaceText(longEq, pattern, patternTree, "PatternVectors:xxx", out newEq);
            Assert.IsTrue(bResult);
            Assert.AreEqual(newEq, "PhaseResultsFromPhaseDevices:Mass.{PatternVectors:xxx}.Bag");
            bResult = dc.ReplaceText(longEq, pattern, patternTree, "YYY:MeasuredPhaseComponents", out newEq);
            Assert.IsTrue(bResult);
            Assert.AreEqual(newEq, "PhaseResultsFromPhaseDevices:Mass.{YYY:MeasuredPhaseComponents}.Bag");

            // PatternVectors:MeasuredPhaseComponents2 does not occur in longEq; only the shorter
            // name without the trailing 2 does. ReplaceText therefore returns false, and newEq is
            // not checked.
            bResult = dc.ReplaceText(longEq, shortEq, shortTree, "a:a", out newEq);
            Assert.IsFalse(bResult);
            // The pattern here is the whole equation with its own tree, and the result is exactly
            // the replacement text.
            bResult = dc.ReplaceText(longEq, longEq, parsedTree, "PhaseResultsFromPhaseDevices:Mass.{PatternVectors:MeasuredPhaseComponents}.Bag_2", out newEq);
            Assert.IsTrue(bResult);
            Assert.AreEqual(newEq, "PhaseResultsFromPhaseDevices:Mass.{PatternVectors:MeasuredPhaseComponents}.Bag_2");

            Assert.AreEqual(1, 1);
        }
        /// <summary>
        /// Parses a full expression, a single indexed term and a bare channel name with one Parser
        /// instance. These are the same three shapes the replacement tests pass to ReplaceText.
        /// </summary>
        [TestMethod]
        public void EquationLibrary_parse_patternedchannels_in_expression()
        {
            string longEq = @"PhaseResultsFromPhaseDevices:Mass.{PatternVectors:MeasuredPhaseComponents}.Bag / PhaseResultsFromCycleResults:Distance.Dyno * 1000";
            string shortEq = @"PhaseResultsFromPhaseDevices:Mass.{PatternVectors:MeasuredPhaseComponents}.Bag";
            string pattern = @"PatternVectors:MeasuredPhaseComponents";

            Parser parser = new Parser(new ExpressionGrammar());


            var parsedTree = parser.Parse(longEq);

            var shortTree = parser.Parse(shortEq);
            var patternTree = parser.Parse(pattern);

            Assert.AreEqual(1, 1);
        }
        #endregion Public Methods
    }
}
