/*
 * Tests two static helpers. BreakCommandLine splits one command-line string into a dictionary
 * keyed by the program name and the dash-prefixed switches, each mapped to the value after it. The
 * command-line cases cover quoting, runs of spaces, stray words, repeated switches, and a third
 * argument that keeps or drops the program-name entry. TryGetSliceDescriptorValuesFromParam
 * returns an error text and an out array. For blank input it returns an empty string; for each
 * malformed input it returns Strings.WrongSliceValues. In every case shown, the out array is
 * non-null and empty.
 */
using System.Collections.Generic;

using Microsoft.VisualStudio.TestTools.UnitTesting;

using BRARANIX.LabCalc.Environment.Localizaton;

namespace BRARANIX.LabCalc.Environment.Utilities.Tests
{
    [TestClass]
    public class CommandLineHelpersTests
    {
        [TestMethod]
        public void EmptyStringTest()
        {
            // An empty line yields no entries at all.
            Assert.AreEqual(CommandLineHelpers.BreakCommandLine(string.Empty, true, false).Count,
                0);
            // With the third argument true, a line made only of plain words with no switch also
            // yields no entries.
            Assert.AreEqual(CommandLineHelpers.BreakCommandLine("It's a junk string may be clear", true, true).Count,
                0);
        }

        [TestMethod]
        public void IncorrectStringTest2()
        {
            // Even when the program name is dropped, a line that starts directly with a switch
            // keeps that switch and its value, giving one entry.
            var args = CommandLineHelpers.BreakCommandLine(@"-i Demo", true, true);
            Assert.AreEqual(args.Count, 1);
            Assert.AreEqual(args["-i"], "Demo");
        }

        [TestMethod]
        public void IncorrectStringTest()
        {
            // The quoted word, the bare word and the quoted path are discarded because none of
            // them follows a switch, so only the program name, -p and -ssid remain, giving three
            // entries.
            Dictionary<string, string> args = CommandLineHelpers.BreakCommandLine(@"LabCalc.Compiler.exe ""Incorrect"" WhatIsIt -p 0 ""C:\Program files(x86)\my Programm mine "" -ssid auto", true, false);
            Assert.AreEqual(args.Count, 3);
            Assert.AreEqual(args.ContainsKey(@"LabCalc.Compiler.exe"), true);
            Assert.AreEqual(args["-ssid"], @"auto");
            Assert.AreEqual(args["-p"], @"0");
            // The same line with the third argument true loses only the program-name entry,
            // leaving two.
            args = CommandLineHelpers.BreakCommandLine(@"LabCalc.Compiler.exe ""Incorrect"" WhatIsIt -p 0 ""C:\Program files(x86)\my Programm mine "" -ssid auto", true, true);
            Assert.AreEqual(args.Count, 2);
            Assert.AreEqual(args.ContainsKey(@"LabCalc.Compiler.exe"), false);
            Assert.AreEqual(args["-ssid"], @"auto");
            Assert.AreEqual(args["-p"], @"0");
        }

        [TestMethod]
        public void SpacesTest()
        {
            // The closing quote ends the value of -n even though -ssid follows with no space, so
            // the value is "test" without quotes and -ssid is still read as a switch.
            Dictionary<string, string> args = CommandLineHelpers.BreakCommandLine(@"LabCalc.Compiler.exe -n ""test""-ssid auto -name testName", true, false);
            Assert.AreEqual(args.Count, 4);
            Assert.AreEqual(args.ContainsKey(@"LabCalc.Compiler.exe"), true);
            Assert.AreEqual(args["-n"], @"test");
            Assert.AreEqual(args["-ssid"], @"auto");
            Assert.AreEqual(args["-name"], @"testName");
            // Leading, trailing and repeated spaces between tokens do not change the result of the
            // previous line.
            args = CommandLineHelpers.BreakCommandLine(@"    LabCalc.Compiler.exe         -n     ""test""-ssid     auto -name   testName       ", true, false);
            Assert.AreEqual(args.Count, 4);
            Assert.AreEqual(args.ContainsKey(@"LabCalc.Compiler.exe"), true);
            Assert.AreEqual(args["-n"], @"test");
            Assert.AreEqual(args["-ssid"], @"auto");
            Assert.AreEqual(args["-name"], @"testName");
            // A switch at the end of the line with nothing after it but a space is still stored as
            // a key, so there are two entries.
            Dictionary<string, string> argsT = CommandLineHelpers.BreakCommandLine(@"LabCalc.Compiler.exe -h ", true, false);
            Assert.AreEqual(argsT.Count, 2);
            Assert.AreEqual(argsT.ContainsKey(@"LabCalc.Compiler.exe"), true);
            Assert.AreEqual(argsT.ContainsKey(@"-h"), true);
        }
        [TestMethod]
        public void NormalStringtest()
        {
            // There are six entries: the program name, four switch-value pairs, and the final -h,
            // which has no value.
            Dictionary<string, string> args = CommandLineHelpers.BreakCommandLine(@"LabCalc.Compiler.exe -n CalcSetToolname -ssid auto -p 0 -l 2 -h", true, false);
            Assert.AreEqual(args.Count, 6);
            Assert.AreEqual(args.ContainsKey(@"LabCalc.Compiler.exe"), true);
            Assert.AreEqual(args["-n"], @"CalcSetToolname");
            Assert.AreEqual(args["-ssid"], @"auto");
            Assert.AreEqual(args["-p"], @"0");
            Assert.AreEqual(args["-l"], @"2");
            Assert.AreEqual(args.ContainsKey(@"-h"), true);
            // This line gives seven entries: the program name, -h, -d, -n, -ssid, -p and -l. The
            // second -h neither adds a key nor makes the call fail, and an empty quoted value
            // still records -n. The key "LabCalc.Compiler.exe" is found even though the quotes
            // around it hold trailing spaces.
            args = CommandLineHelpers.BreakCommandLine(@"   ""LabCalc.Compiler.exe  ""    -h   -d -n """" -ssid auto -p ""0"" -l   2    -h", true, false);
            Assert.AreEqual(args.Count, 7);
            Assert.AreEqual(args.ContainsKey(@"LabCalc.Compiler.exe"), true);
            Assert.AreEqual(args.ContainsKey(@"-n"), true);
            Assert.AreEqual(args["-ssid"], @"auto");
            Assert.AreEqual(args["-p"], @"0");
            Assert.AreEqual(args["-l"], @"2");
            Assert.AreEqual(args.ContainsKey(@"-h"), true);
            Assert.AreEqual(args.ContainsKey(@"-d"), true);
        }
        [TestMethod]
        public void BracketsTest()
        {
            // Quotes around the program name and around values are removed, giving the same four
            // keys and values as the unquoted line below.
            Dictionary<string, string> args = CommandLineHelpers.BreakCommandLine(@"""LabCalc.Compiler.exe"" -ssid ""auto"" -p ""0"" -l 2", true, false);
            Assert.AreEqual(args.Count, 4);
            Assert.AreEqual(args["-ssid"], @"auto");
            Assert.AreEqual(args["-p"], @"0");
            Assert.AreEqual(args["-l"], @"2");
            args = CommandLineHelpers.BreakCommandLine(@"LabCalc.Compiler.exe -ssid ""auto"" -p ""0"" -l 2", true, false);
            Assert.AreEqual(args.Count, 4);
            Assert.AreEqual(args["-ssid"], @"auto");
            Assert.AreEqual(args["-p"], @"0");
            Assert.AreEqual(args["-l"], @"2");
        }

        [TestMethod]
        public void TryGetSliceDescriptorsValue_NullString_NoValues_WrongOptionValueError()
        {
            int[] value = null;
            // Null input is rejected with the WrongSliceValues text, yet the out array is still
            // assigned as an empty array, so Length can be read.
            var error = CommandLineHelpers.TryGetSliceDescriptorValuesFromParam(null, out value);
            Assert.AreEqual(Strings.WrongSliceValues, error);
            Assert.AreEqual(0, value.Length);
        }

        [TestMethod]
        public void TryGetSliceDescriptorsValue_EmptyString_NoValues()
        {
            int[] value = null;
            // An empty parameter is not an error: the method returns an empty string and no
            // values.
            var error = CommandLineHelpers.TryGetSliceDescriptorValuesFromParam(string.Empty, out value);
            Assert.AreEqual(string.Empty, error);
            Assert.AreEqual(0, value.Length);
        }

        [TestMethod]
        public void TryGetSliceDescriptorsValue_WhitespaceString_NoValues()
        {
            int[] value = null;
            // Whitespace-only input behaves like empty input, not like a malformed one.
            var error = CommandLineHelpers.TryGetSliceDescriptorValuesFromParam("   ", out value);
            Assert.AreEqual(string.Empty, error);
            Assert.AreEqual(0, value.Length);
        }

        [TestMethod]
        public void TryGetSliceDescriptorsValue_OneValueWithoutBrackets_Positive_Error()
        {
            int[] value = null;
            // A bare number with no surrounding parentheses is rejected.
            var error = CommandLineHelpers.TryGetSliceDescriptorValuesFromParam("5", out value);
            Assert.AreEqual(Strings.WrongSliceValues, error);
            Assert.AreEqual(0, value.Length);
        }

        [TestMethod]
        public void TryGetSliceDescriptorsValue_TwoWrongValues_Error()
        {
            int[] value = null;
            // The pair (2,8) is rejected even though it has parentheses and a comma.
            var error = CommandLineHelpers.TryGetSliceDescriptorValuesFromParam("(2,8)", out value);
            Assert.AreEqual(Strings.WrongSliceValues, error);
            Assert.AreEqual(0, value.Length);
        }

        [TestMethod]
        public void TryGetSliceDescriptorsValue_OneWrongValue_Error()
        {
            int[] value = null;
            // A single value in parentheses is rejected as well.
            var error = CommandLineHelpers.TryGetSliceDescriptorValuesFromParam("(9)", out value);
            Assert.AreEqual(Strings.WrongSliceValues, error);
            Assert.AreEqual(0, value.Length);
        }

        [TestMethod]
        public void TryGetSliceDescriptorsValue_TwoValuesWithoutBrackets_PositiveIndex_PositiveOffset_Error()
        {
            int[] value = null;
            // The same two numbers as (2,8), written without parentheses, are also rejected.
            var error = CommandLineHelpers.TryGetSliceDescriptorValuesFromParam("2,8", out value);
            Assert.AreEqual(Strings.WrongSliceValues, error);
            Assert.AreEqual(0, value.Length);
        }

        [TestMethod]
        public void TryGetSliceDescriptorsValue_TwoValues_NegativeIndex_NegativeOffset_Error()
        {
            int[] value = null;
            // Negative numbers in both positions are rejected.
            var error = CommandLineHelpers.TryGetSliceDescriptorValuesFromParam("(-2,-8)", out value);
            Assert.AreEqual(Strings.WrongSliceValues, error);
            Assert.AreEqual(0, value.Length);
        }

        [TestMethod]
        public void TryGetSliceDescriptorsValue_TwoValues_PositiveIndex_NegativeOffset_Error()
        {
            int[] value = null;
            // A negative second number alone is enough for rejection.
            var error = CommandLineHelpers.TryGetSliceDescriptorValuesFromParam("(2,-8)", out value);
            Assert.AreEqual(Strings.WrongSliceValues, error);
            Assert.AreEqual(0, value.Length);
        }

        [TestMethod]
        public void TryGetSliceDescriptorsValue_TwoValues_PositiveIndex_ZeroOffset_Error()
        {
            int[] value = null;
            // A zero second number is rejected too.
            var error = CommandLineHelpers.TryGetSliceDescriptorValuesFromParam("(2,0)", out value);
            Assert.AreEqual(Strings.WrongSliceValues, error);
            Assert.AreEqual(0, value.Length);
        }

        [TestMethod]
        public void TryGetSliceDescriptorsValue_WrongCharacter_Error()
        {
            int[] value = null;
            // A stray brace inside the parentheses makes the input fail.
            var error = CommandLineHelpers.TryGetSliceDescriptorValuesFromParam("({2,1)", out value);
            Assert.AreEqual(Strings.WrongSliceValues, error);
            Assert.AreEqual(0, value.Length);
        }

        [TestMethod]
        public void TryGetSliceDescriptorsValue_ManyCommas_Error()
        {
            int[] value = null;
            // An empty item between two commas is rejected.
            var error = CommandLineHelpers.TryGetSliceDescriptorValuesFromParam("(2,,1)", out value);
            Assert.AreEqual(Strings.WrongSliceValues, error);
            Assert.AreEqual(0, value.Length);
        }

        [TestMethod]
        public void TryGetSliceDescriptorsValue_ManyCommas2_Error()
        {
            int[] value = null;
            // A trailing comma, which leaves an empty last item, is rejected.
            var error = CommandLineHelpers.TryGetSliceDescriptorValuesFromParam("(2,1,)", out value);
            Assert.AreEqual(Strings.WrongSliceValues, error);
            Assert.AreEqual(0, value.Length);
        }

        [TestMethod]
        public void TryGetSliceDescriptorsValue_WrongSquareBraces_Error()
        {
            int[] value = null;
            // Square brackets are not accepted in place of parentheses.
            var error = CommandLineHelpers.TryGetSliceDescriptorValuesFromParam("[2,1]", out value);
            Assert.AreEqual(Strings.WrongSliceValues, error);
            Assert.AreEqual(0, value.Length);
        }

        [TestMethod]
        public void TryGetSliceDescriptorsValue_WrongCurlyBraces_Error()
        {
            int[] value = null;
            // Curly braces are not accepted in place of parentheses either.
            var error = CommandLineHelpers.TryGetSliceDescriptorValuesFromParam("{2,1}", out value);
            Assert.AreEqual(Strings.WrongSliceValues, error);
            Assert.AreEqual(0, value.Length);
        }
    }
}
