extern alias CompilerLibrary;

namespace LabCalc.Tests.Compiler
{
    using System.IO;
    using CompilerLibrary::BRARANIX.LabCalc.Calculation.Compiler;
    using LabCalc.Tests.Equation;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>036's CodeStencils and StencilBody, and the deployed stencil files.</summary>
    [TestClass]
    public class StencilTests
    {
        [TestMethod]
        public void DeployedStencils_EachHasAHeaderOfVariablesAndABody()
        {
            string[] files = Directory.GetFiles(Path.Combine(EquationFixture.Deploy, "Binary", "Compiler", "Stencils"), "*.txt");
            Assert.IsTrue(files.Length > 40, files.Length.ToString());
            foreach (string file in files)
            {
                var body = new StencilBody(File.ReadAllText(file));
                Assert.IsTrue(body.UsedVariables.Count > 0, file);
                Assert.IsFalse(string.IsNullOrWhiteSpace(body.Body), file);
            }
        }

        [TestMethod]
        public void Fill_HonoursRemoveEmptyInlineAndQuotesIfEmpty_AndSplitsCrLfOnce()
        {
            var stencils = new CodeStencils(false);
            stencils.AddStencil("%S%", "header\n%A% <removeempty>\n%B% <inline>\n%C% <quotesifempty>\n%D%\n\nx %A%\ny = %B%\nz = %C%\n  ' %D%");
            stencils.Variables["%A%"] = " ";
            stencils.Variables["%B%"] = "1 + _\r\n2";
            stencils.Variables["%C%"] = "";
            stencils.Variables["%D%"] = "a\r\nb";
            Assert.AreEqual("y = 1 + _\r\n2\r\nz = \"\"\r\n  ' a\r\n  ' b", stencils.FillWithVariables("%S%"));
        }
    }
}
