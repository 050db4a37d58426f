/*
 * Tests set out the stencil text format of CodeStencils and StencilBody and how variables are
 * filled into it. Header lines of the form "%name% - description" declare a stencil's variables,
 * and the first empty line ends the header. Everything after that line is the body. CodeStencils
 * stores stencils by name through its indexer, which returns only the body, and keeps values in
 * Variables. FillWithVariables expands a named stencil, repeats the text around a variable for
 * each line of a multi-line value, and expands nested stencils whose names appear as variables.
 */
namespace BRARANIX.LabCalc.Environment.Utilities
{
  using System;
  using System.Linq;
  using BRARANIX.LabCalc.Calculation.Compiler;
  using BRARANIX.LabCalc.Equation.Library.DataModel;
  using BRARANIX.LabCalc.TestData.DataModel;
  using BRARANIX.LabCalc.TestData.Transformation.UnitProviderTest;
  using Microsoft.VisualStudio.TestTools.UnitTesting;

  /// <summary>
  /// Summary description for StencilTest
  /// </summary>
  [TestClass]
  public class StencilTest
  {
    private ILookup<int, EquationChannel> lookup;

    [TestMethod]
    public void Stencil_AddExisting_Stencil()
    {
      var stencil1 = "line 1" + "\r\n" + "\r\n" + "line2";
      var stencil2 = "\r\n" + "line 3" + "\r\n" + "line4";
      CodeStencils stencils = new CodeStencils(false);
      stencils["x"] = stencil1;
      stencils["x"] = stencil2;
      var s = stencils["x"];
      Assert.AreEqual("line 3" + "\r\n" + "line4", s, "Cannot rewrite existing stencil.");
    }

    [TestMethod]
    [ExpectedException(typeof(Exception))]
    public void Stencil_not_found()
    {
      CodeStencils stencils = new CodeStencils(false);
      // No stencil is stored under "y", so the read throws; by default ExpectedException accepts
      // exactly System.Exception, not a subclass.
      var s = stencils["y"];
    }

    [TestMethod]
    public void Stencil_Read_its_body()
    {
      var stencil = new StencilBody("bla bla" + "\r\n" + "%value% - bal bala bal" + "\r\n" + "%other_value% - many lines bal bala bal" + "\r\n" + "//%fgjkhkfj - bla bla" + "\r\n" + "//%%" + "\r\n" + "\r\n" + "    %value%" + "\r\n" + "    Public Sub New( ByVal sectionInfo As LabCalc.TestData.DataModel.SectionClass )" + "\r\n" + "        Me.sectionInfoValue = sectionInfo( %value% )" + "\r\n" + "    End Sub");

      // Only the two header lines that begin with a %...% name are counted, in their order; "bla
      // bla" and the lines starting with "//" declare nothing.
      Assert.AreEqual(2, stencil.UsedVariables.Count);
      Assert.AreEqual("%value%", stencil.UsedVariables[0].Name);
      Assert.AreEqual("%other_value%", stencil.UsedVariables[1].Name);
      var s = stencil.Body;
      // Body is the text after the first empty line, with its %value% occurrences left as they
      // are, since reading Body substitutes nothing.
      Assert.AreEqual("    %value%" + "\r\n"
                        + "    Public Sub New( ByVal sectionInfo As LabCalc.TestData.DataModel.SectionClass )" + "\r\n"
                        + "        Me.sectionInfoValue = sectionInfo( %value% )" + "\r\n"
                        + "    End Sub", s);
    }

    [TestMethod]
    public void Stencil_Read_its_body2_with_new_line_char_at_the_end()
    {
      var stencil = new StencilBody("%value% - bal bala bal" + "\r\n" + "\r\n" + "    %value%" + "\r\n" + "    Public Sub New( ByVal sectionInfo As LabCalc.TestData.DataModel.SectionClass )" + "\r\n" + "        Me.sectionInfoValue = sectionInfo" + "\r\n" + "    End Sub" + "\r\n");

      Assert.AreEqual(1, stencil.UsedVariables.Count);
      Assert.AreEqual("%value%", stencil.UsedVariables[0].Name);
      var s = stencil.Body;
      // The trailing line break of the input stays in Body and is not trimmed.
      Assert.AreEqual("    %value%" + "\r\n"
                        + "    Public Sub New( ByVal sectionInfo As LabCalc.TestData.DataModel.SectionClass )" + "\r\n"
                        + "        Me.sectionInfoValue = sectionInfo" + "\r\n"
                        + "    End Sub" + "\r\n"
                        , s);
    }

    [TestMethod]
    public void Stencil_ManyLineVariableInsert()
    {
      var stencil1 = "%value% - one line description" + "\r\n" + "\r\n" + "    %value%" + "\r\n" + "    Public Sub New( ByVal sectionInfo As LabCalc.TestData.DataModel.SectionClass )" + "\r\n" + "        Me.sectionInfoValue = sectionInfo" + "\r\n" + "    End Sub";
      CodeStencils stencils = new CodeStencils(false);
      stencils["stensil1"] = stencil1;
      stencils.Variables["%value%"] = "One Line Description body";
      // A one-line value replaces %value% in place and keeps the four-space indent before it.
      var s = stencils.FillWithVariables("stensil1");
      Assert.AreEqual("    One Line Description body" + "\r\n"
                        + "    Public Sub New( ByVal sectionInfo As LabCalc.TestData.DataModel.SectionClass )" + "\r\n"
                        + "        Me.sectionInfoValue = sectionInfo" + "\r\n"
                        + "    End Sub", s);
    }

    [TestMethod]
    public void Stencil_ManyLineVariableInsert2()
    {
      var stencil1 = "%value% - many line description" + "\r\n" + "\r\n" + "\r\n" + "    ''' %value%" + "\r\n" + "    Public Sub New( ByVal sectionInfo As LabCalc.TestData.DataModel.SectionClass )" + "\r\n" + "        Me.sectionInfoValue = sectionInfo" + "\r\n" + "    End Sub";
      CodeStencils stencils = new CodeStencils(false);
      stencils["stensil1"] = stencil1;
      stencils.Variables["%value%"] = "<summary>" + "\r\n"
                                      + "Creates a new instance of this section" + "\r\n"
                                      + "</summary>" + "\r\n"
                                      + "\r\n"
                                      + "<param name=\"sectionInfo\">The section info container with section control vector, section size,...</param>" + "\r\n"
                                      + "<remarks></remarks>";
      var s = stencils.FillWithVariables("stensil1");
      // Two line breaks follow the header, so only the first acts as separator and the body opens
      // with an empty line, hence the leading \r\n. Each of the six value lines, the empty one
      // too, gets the text before %value% on its line, "    ''' ", so the empty line becomes "
      // ''' " with a trailing space.
      Assert.AreEqual("\r\n    ''' <summary>" + "\r\n"
                        + "    ''' Creates a new instance of this section" + "\r\n"
                        + "    ''' </summary>" + "\r\n"
                        + "    ''' " + "\r\n"
                        + "    ''' <param name=\"sectionInfo\">The section info container with section control vector, section size,...</param>" + "\r\n"
                        + "    ''' <remarks></remarks>" + "\r\n"
                        + "    Public Sub New( ByVal sectionInfo As LabCalc.TestData.DataModel.SectionClass )" + "\r\n"
                        + "        Me.sectionInfoValue = sectionInfo" + "\r\n"
                        + "    End Sub", s);
    }

    [TestMethod]
    public void Stencil_Resursive_call()
    {
      var mainStencilName = "%stensilMainBody%";
      var mainStencilBody = "%DescriptionFormat% - stencil of the description format" + "\r\n" + "\r\n" + "    ''' %DescriptionFormat%" + "\r\n" + "    Public Sub New( ByVal sectionInfo As LabCalc.TestData.DataModel.SectionClass )" + "\r\n" + "        Me.sectionInfoValue = sectionInfo" + "\r\n" + "    End Sub";
      var recursiveBody = "%Description% - Description from the XML" + "\r\n"
                            + "%sectionInfo% - sectionInfo from the XML" + "\r\n"
                            + "%remarks% - remarks from the XML" + "\r\n"
                            + "\r\n"
                            + "<summary>" + "\r\n"
                            + "%Description%" + "\r\n"
                            + "</summary>" + "\r\n"
                            + "<param name=\"sectionInfo\">%sectionInfo%</param>" + "\r\n"
                            + "<remarks>%remarks%</remarks>";

      CodeStencils stencils = new CodeStencils(false);
      stencils[mainStencilName] = mainStencilBody;
      // This stencil is named like the %DescriptionFormat% variable in the main body, so filling
      // the main stencil expands it there. Its own %Description%, %sectionInfo% and %remarks% come
      // from Variables, and the empty %remarks% leaves <remarks></remarks>.
      stencils["%DescriptionFormat%"] = recursiveBody;
      stencils.Variables["%Description%"] = "Creates a new instance of this section";
      stencils.Variables["%sectionInfo%"] = "The section info container with section control vector, section size,...";
      stencils.Variables["%remarks%"] = "";
      var s = stencils.FillWithVariables(mainStencilName);
      // Each line of the nested expansion gets the "    ''' " prefix, and no empty line leads the
      // result because both stencils have one empty line after their header.
      Assert.AreEqual("    ''' <summary>" + "\r\n"
                        + "    ''' Creates a new instance of this section" + "\r\n"
                        + "    ''' </summary>" + "\r\n" + "    ''' <param name=\"sectionInfo\">The section info container with section control vector, section size,...</param>" + "\r\n"
                        + "    ''' <remarks></remarks>" + "\r\n"
                        + "    Public Sub New( ByVal sectionInfo As LabCalc.TestData.DataModel.SectionClass )" + "\r\n"
                        + "        Me.sectionInfoValue = sectionInfo" + "\r\n"
                        + "    End Sub", s);
    }

    [TestMethod]
    [ExpectedException(typeof(Exception))]
    public void Stencil_Recursive_Call_Error()
    {
      var mainStencilName = "%recursive%";
      var mainStencilBody = "%recursive% - stencil of the description format" + "\r\n" + "\r\n" + "                                    %recursive%";
      CodeStencils stencils = new CodeStencils(false);
      stencils[mainStencilName] = mainStencilBody;
      // The body of %recursive% names %recursive% itself, so expansion would not end; the test
      // expects an Exception instead.
      var s = stencils.FillWithVariables(mainStencilName);
    }

    
    /// <summary>
    /// Method check the stencil calculation. 
    /// The using derective will be added to the stencil body.
    /// </summary>
    [TestMethod]
    public void Stencil_using_derective()
    {
      var stencil1 = "%library% - one line description" + "\r\n" + "\r\n" + "\r\n" +"    Using %library%;";
      CodeStencils stencils = new CodeStencils(false);
      stencils["stensil1"] = stencil1;
      stencils.Variables["%library%"] = "aaaaa\r\nbbbbb\r\nccccc\r\neeeee\r\n\r\nddddd";
      // The value has six lines, one empty. Each line is output with the prefix "    Using " and
      // the suffix ";" copied, so the empty one yields "    Using ;". Three line breaks follow the
      // header, so the body starts with \r\n.
      var body = stencils.FillWithVariables("stensil1");
      Assert.AreEqual("\r\n" +
                      "    Using aaaaa;" + "\r\n" +
                      "    Using bbbbb;" + "\r\n" +
                      "    Using ccccc;" + "\r\n" +
                      "    Using eeeee;" + "\r\n" +
                      "    Using ;" + "\r\n" +
                      "    Using ddddd;"
                      , body);
    }

    /// <summary>
    /// Method tests the insertion of the multiline value to the stencil body.
    /// All new lines in the inserted value must not depend from the windiws-like NewLine character "\r\n", 
    /// unix-like NewLine character "\n" or the old deprecated macintosh NewLine character "\r".
    /// In all cases the new lines will be founded in the stencil body and will be normalized with the 
    /// NewLine character "\r\n".
    /// </summary>
    [TestMethod]
    public void Stencil_multiline_problem()
    {
      var stencil1 = "%library% - one line description" + "\r\n" + "\r\n" + "\r\n" + "    Using %library%;";
      CodeStencils stencils = new CodeStencils(false);
      stencils["stensil1"] = stencil1;
      // System.Environment is written in full because the enclosing namespace also contains
      // Environment. The value mixes \r, \n, \r\n and \n\r breaks, and seven lines are expected:
      // \r\n is one break but \n\r is two, which gives the empty "    Using ;" line. Each line
      // keeps its leading space, hence two spaces after Using.
      stencils.Variables["%library%"] = " aaaaa\r bbbbb\n ccccc\r\n eeeee\n\r ddddd" + System.Environment.NewLine + " fffffff";
      var body = stencils.FillWithVariables("stensil1");
      Assert.AreEqual("\r\n" +
        "    Using  aaaaa;" + "\r\n" +
        "    Using  bbbbb;" + "\r\n" +
        "    Using  ccccc;" + "\r\n" +
        "    Using  eeeee;" + "\r\n" +
        "    Using ;" + "\r\n" +
        "    Using  ddddd;" + "\r\n" +
        "    Using  fffffff;"
        , body);
    }
  }
}
