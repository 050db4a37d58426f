/*
 * Tests that load one embedded calcset definition into a CalcsetDefinition and then query it
 * through path strings of the form "/[sect]Name/[ch]Name/[cond]Name". Initialize parses the XML in
 * the contents field once per test-class instance and stores the result in CS. Each test then
 * calls GetXMLTag to get XmlTag nodes, uses UriELHandler to split or rebuild paths, or asks
 * IEquationAccessor for children and properties. The expected counts, names and orders in the
 * assertions come straight from the XML text above, so any edit to that text must be matched here.
 */
using BRARANIX.LabCalc.Equation.Library.Storage;
using BRARANIX.LabCalc.Equation.Library.StorageXML;
using BRARANIX.LabCalc.TestData.Cache;
using BRARANIX.LabCalc.TestData.DataModel;
using BRARANIX.LabCalc.Environment.Utilities;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System;
using System.IO;
using System.Linq;
using System.Text;


namespace BRARANIX.LabCalc.Equation
{
  /// <summary>
  /// Summary description for CalcsetDefinition_Test
  /// </summary>
  [TestClass()]
  public class CalcsetDefinition_Test
  {

    #region Test Content
    // csd container is the input XML definition file contents for testing.
    public static string contents =
@"<?xml version=""1.0"" encoding=""utf-8""?>
<csd major=""1"" minor=""0""  rev=""0"" auth=""Demo Team"">
  <desc>Demo CalcSet Definition</desc>
  <calc>
    <ch name=""ContinuousResults:Time.Quantum"" />
    <ch name=""ContinuousResults1:Time.Quantum1"" />
  </calc>
  <output>
    <ch name=""PhaseResults:Temp_Fuel_Mean""  dtype=""Double"" unit=""°C""></ch>
    <ch name=""PhaseResults:Temp_Fuel_Min""  dtype=""Double"" unit=""°C""></ch>
    <ch name=""PhaseResults:Temp_Fuel_Max""  dtype=""Double"" unit=""°C""></ch>
  </output>

  <sect name=""Trans""  scv="""">
    <desc>Recorder Trans section description</desc>
    <ch name=""tEng1FuelInlet""  dtype=""Double"" unit=""°C"" >
      <desc>#TestData</desc>
    </ch>
    <ch name=""tEng2FuelInlet""  dtype=""Double"" unit=""°C"" >
      <desc>#TestData</desc>
    </ch>   
    <ch name=""EmissionStandards""  dtype=""String"" unit="""" >
      <desc>This channel demonstrates how scalar  condition   works #TestData</desc>
    </ch>
  </sect>
  <sect name=""TransResults""  scv="""">
    <desc>Recorder Trans Results section description</desc>
    <ch name=""SCV_Phases""  dtype=""Int32"" unit="""" >
      <desc></desc>
      <cond exp=""DEFAULT"" name=""DEFAULT"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.TransformationFuncs.DEFINE(12061, 1)
      </cond>
    </ch>
  </sect>
  <sect name=""PhaseResults""   scv=""TransResults:SCV_Phases"">
    <desc>PhaseResults description</desc>
    <ch name=""Temp_Fuel_Mean""  dtype=""Double"" unit=""°C"" >
      <desc>#TestData  #Report</desc>
      <cond exp=""DEFAULT"" name=""DEFAULT"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.NumericFuncs.AVG(Trans:tEng1FuelInlet)
      </cond>
    </ch>
    <ch name=""Temp_Fuel_Min""  dtype=""Double"" unit=""°C"" >
      <desc>#TestData  #Report</desc>
      <cond exp=""DEFAULT"" name=""DEFAULT"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.NumericFuncs.MIN(Trans:tEng1FuelInlet)
      </cond>
    </ch>
    <ch name=""Temp_Fuel_Max""  dtype=""Double"" unit=""°C"" >
      <desc>#TestData  #Report</desc>
      <cond exp=""DEFAULT"" name=""DEFAULT"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.NumericFuncs.MAX(Trans:tEng1FuelInlet)
      </cond>
    </ch>
  </sect>

  <sect name=""Constants""  scv="""">
    <desc>This sections contains non-varying values.</desc>
    <ch name=""PI"" dtype=""Double"" unit="""" >
      <desc>The number PI is a math constant, the ratio of a circle's circumference to its diameter. #Emission</desc>
      <cond exp=""DEFAULT"" name=""DEFAULT"" link="""">
        <desc>Returns constant pi value.</desc>
        3.14159265359
      </cond>
    </ch>
    <ch name=""NumericArrayOfConstant""  dtype=""Double"" unit="""" >
      <desc>Just Double array of constant. #Emission</desc>
      <cond exp=""DEFAULT"" name=""DEFAULT"" link="""">
        <desc>Returns Double array of constant. </desc>
        { 1, 1.7, 2.3 }
      </cond>
    </ch>
    <ch name=""StringArrayOfConstant""  dtype=""String"" unit="""" >
      <desc>Just string array of constant. #Emission</desc>
      <cond exp=""DEFAULT"" name=""DEFAULT"" link="""">
        <desc>Returns string array of constant. { ""Diesel0"", ""Gasoline0"", ""Gas0"" }</desc>
        { ""Diesel0"", ""Gasoline0"", ""Gas0"" }
      </cond>
    </ch>
  </sect>

  <sect name=""Arithmetical""  scv="""">
    <desc>This section contains set of simple arithmetical channels.</desc>
    <ch name=""FuncABS""  dtype=""Double"" unit=""ppm"" >
      <desc>This channel represents ABS(tEng1FuelInle) * PI channels. #TestData  #Report</desc>
      <cond exp="""" name=""empty"" link="""">
        <desc>ABS(Trans:tEng1FuelInle)*PI equation.</desc>
        BRARANIX.LabCalc.Equation.Math.Native.NumericFuncs.ABS(Trans:tEng1FuelInle) * Constants:PI
      </cond>
    </ch>

    <ch name=""FuncArithm""  dtype=""Double"" unit=""ppm"" >
      <desc>This channel represents tEng1FuelInle * tEng2FuelInle + 2 channels. #TestData  #Report</desc>
      <cond exp="""" name=""empty"" link="""">
        <desc>tEng1FuelInle * tEng2FuelInle + 2 equation.</desc>
        Trans:tEng1FuelInle * Trans:tEng2FuelInle+ 2.00
      </cond>
    </ch>

  </sect>

  <!-- Case to show Conditions. Start:  -->
  <sect name=""Conditional""  scv="""">
    <desc>This sections contains examples of vector and scalar conditions.</desc>

    <ch name=""ArrayEquals""  dtype=""Double"" unit="""" >
      <desc>
        This channel demonstrates how vector condition Trans:tEng1FuelInle = Trans:tEng2FuelInle works,
        where tEng1FuelInle and tEng2FuelInle - array(expected size > 0). #TestData  #Report
      </desc>
      <cond exp=""DEFAULT"" name=""DEFAULT"" link="""">
        <desc>Initial calculation might be empty</desc>
        Trans:tEng1FuelInle
      </cond>
      <cond exp=""Trans:tEng1FuelInle(i) = Trans:tEng2FuelInle(i)"" name=""tEng1FuelInle(i)=tEng2FuelInle(i)"" link="""">
        <desc>Simple vector condition, tEng1FuelInle and tEng2FuelInle vector array. equation for element is true.</desc>
        Trans:tEng1FuelInle(i) + Trans:tEng2FuelInle(i)
      </cond>
      <cond exp=""ELSE"" name=""ELSE"" link=""LinkExample"">
        <desc>Example link condition in scope channel.</desc>        
      </cond>
      <cond exp=""LinkExample"" name=""LinkExample"" link="""">
        <desc>Simple vector condition, Trans:tEng1FuelInle and Trans:tEng2FuelInle vector array. equation for element is false.</desc>
        Trans:tEng2FuelInle(i)
      </cond>
    </ch>    
    
    <ch name=""ArrayEqualsScalar""  dtype=""String"" unit="""" >
      <desc>This channel demonstrates how scalar  condition   works #TestData  #Report</desc>
      <cond exp=""Trans:EmissionStandards(i) = &quot;EPA&quot; Or Trans:EmissionStandards(i)=&quot;CARB&quot;"" name=""Trans_EmissionStandards(i)='EPA'_Or_Trans_EmissionStandards(i)='CARB'"" link="""">
        <desc></desc>
        Trans:EmissionStandards(i) + &quot;EPA&quot;
      </cond>
    </ch>

    <!--
    Q:whether it is possible to consider this case as an example of nested
    A:yes
    -->
    <ch name=""VectorCondition""  dtype=""Double"" unit="""" >
      <desc>
        This channel demonstrates how vector condition tEng1FuelInle > tEng2FuelInle works,
        where tEng1FuelInle, tEng2FuelInle - vectors. #TestData  #Report
      </desc>
      <cond exp=""Trans:tEng1FuelInle(0) > Constants:Pi"" name=""Trans_tEng1FuelInle(0)_bigger_Constants_Pi"" link="""">
        <desc>Simple scalar condition, tEng1FuelInle(0) - input scalar, Pi - constant scalar.</desc>
        <cond exp=""Trans:tEng1FuelInle(i) > Trans:tEng2FuelInle(i)"" name=""Trans_tEng1FuelInle(i)_bigger_Trans_tEng2FuelInle(i)"" link="""">
          <desc>Equation with vector condition.</desc>
          Trans:tEng1FuelInle(i) + Trans:tEng2FuelInle(i)
        </cond>
        <cond exp=""ELSE"" name=""ELSE"" link="""">
          <desc>Else branch of on-line condition.</desc>
          BRARANIX.LabCalc.Equation.Math.Native.NumericFuncs.ABS(Trans:tEng1FuelInle(i)) - Trans:tEng2FuelInle(i)
        </cond>
      </cond>
    </ch>
  </sect>
  <!-- Case to show conditions. Stop ^  -->

  <!-- Case to perform pattern calculations. Start ^  -->
  <sect name=""Attributes"" scv = """">
    <desc>Regular section with strings for pattern</desc>
    <ch name = ""Comp""  dtype=""String"" unit=""-"" >
      <desc>Gaseous components. #TestData  #Report</desc>
      <cond exp=""DEFAULT"" name=""DEFAULT"" link="""">
        {""HCN"",""CO2"", ""CO""}
      </cond>
    </ch>
    <ch name = ""Probe""  dtype=""String"" unit=""-"" >
      <desc>Probe Names #TestData  #Report</desc>
      <cond exp=""DEFAULT"" name=""DEFAULT"" link="""">
        {""Engine.1"", ""Mid2Cat.1"", ""MidCat.1"", ""TailPipe.1""}
      </cond>
    </ch>
    <ch name = ""SpecComp""  dtype=""String"" unit=""-"" >
      <desc>Gaseous components. #TestData  #Report</desc>
      <cond exp=""DEFAULT"" name=""DEFAULT"" link="""">
        {""HCN"",""CO""}
      </cond>
    </ch>
    <ch name = ""SpecProbe""  dtype=""String"" unit=""-"" >
      <desc>Probe Names #TestData  #Report</desc>
      <cond exp=""DEFAULT"" name=""DEFAULT"" link="""">
        {""Engine.1"", ""Mid2Cat.1""}
      </cond>
    </ch>

  </sect>

  <!--
  Example Permute.OneToOne for channel Conc_{Attributes:Comp}.Wet_FTIR_{Attributes:Probe}_Shift
  Conc_HCN.Wet_FTIR_Engine.1_Shift
  Conc_CO2.Wet_FTIR_Mid2Cat.1_Shift
  Conc_CO.Wet_FTIR_MidCat.1_Shift
  Conc_???.Wet_FTIR_TailPipe.1_Shift  
  -->
  
  <sect name = ""OnlineResultsPatterned"" scv="""">
    <desc>
      This is a sample of the section with the patterned input eqs,
      helping to define what to retrieve from DB in the pattern-like way.
    </desc>
    <ch name=""Conc_{Attributes:Comp}.Wet_FTIR_{Attributes:Probe}_Shift""  patmeth=""Permute.OneToOne"" dtype=""Double"" unit=""ppm"" >
      <desc>
        This is a sample of the patterned Conc channels, measured by the system and stored in the test storage under
        the section OnlineResultsPatterned. #TestData  #Report
      </desc>
    </ch>
    <ch name=""Factor.MassFlow_Weight_FTIR_{Attributes:Probe}""  patmeth=""Permute.OneToOne"" dtype=""Double"" unit=""-"" >
      <desc>
      This is a sample of the patterned Factor channels, ""measured"" by the system and stored in the test storage under
      the section OnlineResultsPatterned. #TestData  #Report
      </desc>
    </ch>
    <ch name=""Conc_{Attributes:SpecComp}.Wet_FTIR_{Attributes:SpecProbe}_Shift""  patmeth=""Permute.OneToOne"" dtype=""Double"" unit=""ppm"" >
      <desc>
        This is a sample of the patterned Conc channels, measured by the system and stored in the test storage under
        the section OnlineResultsPatterned. #TestData  #Report
      </desc>
    </ch>
    <ch name=""Factor.MassFlow_Weight_FTIR_{Attributes:SpecProbe}""  patmeth=""Permute.OneToOne"" dtype=""Double"" unit=""-"" >
      <desc>
      This is a sample of the patterned Factor channels, ""measured"" by the system and stored in the test storage under
      the section OnlineResultsPatterned. #TestData  #Report
      </desc>
    </ch>
    <ch name=""SCV_Modes""  dtype=""Int32"" unit=""-"" >
      <desc>#TestData  #Report</desc>
    </ch>
    <ch name=""SCV_Cycles""  dtype=""Int32"" unit=""-"" >
      <desc>#TestData  #Report</desc>
    </ch>
  </sect>

  <!--
  Example Permute.All for channel Conc_{Attributes:Comp}.Wet_FTIR_{Attributes:Probe}_Shift
  Conc_HCN.Wet_FTIR_Engine.1_Shift
  Conc_HCN.Wet_FTIR_Mid2Cat.1_Shift
  Conc_HCN.Wet_FTIR_MidCat.1_Shift
  Conc_HCN.Wet_FTIR_TailPipe.1_Shift 
  
  Conc_CO2.Wet_FTIR_Engine.1_Shift
  Conc_CO2.Wet_FTIR_Mid2Cat.1_Shift
  ...
  CO.Wet_FTIR_MidCat.1_Shift
  CO.Wet_FTIR_TailPipe.1_Shift 
  -->
  <sect name = ""ResultsPatterned"" sectpat=""{'Mode','Cycle'}"" scv=""{'OnlineResultsPatterned:SCV_Modes', 'OnlineResultsPatterned:SCV_Cycles'}"">
    <desc>
      This is a sample of the pattern section, helping to instantiate several sections and their channels from the template parameters.
      The sectpat attribute  will define the name of sections with the suffix ""Results-Patterned""
    </desc>
    <ch name=""UsedIndependently_Conc_{Attributes:Comp}_FTIR_{Attributes:Probe}"" patmeth=""Permute.All""  dtype=""Double"" unit=""ppm"" >
      <desc>
        This is a sample of the pattern ch, helping to instantiate several chs from the template parameters.
        The {Attributes:Comp} and {Attributes:Prob} are indep.channels and they will enumerate all combinations during the calculation. #TestData  #Report
      </desc>
      <cond exp="""" name=""empty"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.NumericFuncs.INTEG(OnlineResultsPatterned:Conc_{Attributes:Comp}.Wet_FTIR_{Attributes:Probe}_Shift * OnlineResultsPatterned:Factor.MassFlow_Weight_FTIR_{Attributes:Probe})
      </cond>
    </ch>
    <ch name=""UsedDependently_Conc_{Attributes:SpecComp}_FTIR_{Attributes:SpecProbe}"" patmeth=""Permute.OneToOne""  dtype=""Double"" unit=""ppm"" >
      <desc>
        This is a sample of the pattern ch, helping to instantiate several chs from the template parameters.
        The {Attributes:SpecComp} and {Attributes:SpecProbe}  will NOT enumerate  ALL combinations but a Row by Row. #TestData  #Report
      </desc>
      <cond exp="""" name=""empty"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.NumericFuncs.INTEG(OnlineResultsPatterned:Conc_{Attributes:SpecComp}.Wet_FTIR_{Attributes:SpecProbe}_Shift * OnlineResultsPatterned:Factor.MassFlow_Weight_FTIR_{Attributes:SpecProbe})
      </cond>
    </ch>
  </sect>

</csd>";

    #endregion

    /// <summary>
    /// Holds the parsed definition that every loaded test reads from; it stays null until
    /// Initialize runs. MSTest normally creates a fresh class instance for each test method, so in
    /// practice each test parses the XML again.
    /// </summary>
    CalcsetDefinition CS = null;
    /// <summary>
    /// Reads static xml contents and initialize CS.
    /// </summary>
    public void Initialize()
    {
      // The guard makes Initialize idempotent, so a test can call it more than once without
      // building a second definition.
      if (CS != null)
        return;

      // csd is the test csd file. It was designed to test all features added in the power reading
      // code. Because MemoryStream can not be rewinded after parse,
      // new variable must be introduced for each utilization.
      MemoryStream csd = new MemoryStream(Encoding.UTF8.GetBytes(contents));

      // The definition starts empty and is only filled by the Connect call below, which takes the
      // object, the UTF-8 stream and an empty string.
      CS = new CalcsetDefinition();
      // Every loaded test assumes that CS can resolve paths once this returns; nothing here closes
      // or reuses the stream afterwards.
      BehindLicenceCheck.Connect(CS, csd, string.Empty);
    }

    /// <summary>
    /// Converts XML-extended language uri to XPath uri.
    /// </summary>
    [TestMethod]
    public void EL_Uri_parse_test()
    {
      // Parsing the path string below does not depend on the loaded data. The condition names in
      // it do not appear in the XML, so this test checks only how UriELHandler splits and rebuilds
      // paths.
      Initialize();
      // Four segments: a section, a channel and two nested conditions. The spaces in "( i)" are
      // kept on purpose so that the round trip at the end shows they survive.
      string xel = "/[sect]Conditional/[ch]VectorCondition/[cond]Input_C(0)_bigger_Constants_Zero/[cond]Input_A( i)_bigger_Input_B( i)";
      UriELHandler u = new UriELHandler(xel);

      // Length counts the segments, and the indexer returns each name without its bracketed tag
      // prefix. For example, "/[sect]Conditional" becomes "Conditional" at index 0.
      Assert.AreEqual(4, u.Length);
      Assert.AreEqual("Conditional", u[0]);
      Assert.AreEqual("VectorCondition", u[1]);
      Assert.AreEqual("Input_C(0)_bigger_Constants_Zero", u[2]);
      Assert.AreEqual("Input_A( i)_bigger_Input_B( i)", u[3]);
      // The entity type comes from the tag of the last segment, which here is [cond], even though
      // the path also passes through [sect] and [ch].
      Assert.AreEqual(ELtagsInXML.cond, u.EntityType);

      // ToString rebuilds the path from the parsed segments.
      string exel = u.ToString();
      // An exact string match means that tag prefixes, slashes and inner spaces are all restored
      // unchanged.
      Assert.AreEqual(xel, exel);
    }


    /// <summary>
    /// Reads condition section in xml tag csd representation.
    /// </summary>
    [TestMethod]
    public void XMLReader_cond_cond()
    {
      Initialize();

      // This channel is a plain input channel in section Trans: it has attributes and a
      // description but no cond children.
      string element_name = "/[sect]Trans/[ch]tEng1FuelInlet";
      // GetXMLTag resolves the path against the loaded tree and returns the matching XmlTag node.
      XmlTag el_tag = CS.GetXMLTag(element_name);
      UriELHandler xPath_ = el_tag.Uri;

      Assert.AreNotEqual(null, el_tag,  "Not exist item " + element_name);
      // The attr dictionary holds the element's XML attributes as written, here name, dtype and
      // unit, so the count is 3.
      Assert.AreEqual(3, el_tag.attr.Count);
      // Attribute values come back as raw strings, keyed by attribute name.
      Assert.AreEqual("Double", el_tag.attr["dtype"]);

      // Condition segments are matched by each cond element's name attribute, not by its exp text.
      // Nested conds are reached by chaining one [cond] segment per level.
      element_name = "/[sect]Conditional/[ch]VectorCondition/[cond]Trans_tEng1FuelInle(0)_bigger_Constants_Pi/[cond]Trans_tEng1FuelInle(i)_bigger_Trans_tEng2FuelInle(i)";
      XmlTag cond_el_tag = CS.GetXMLTag(element_name);
      UriELHandler cond_el_tag_xPath_ = cond_el_tag.Uri;

      Assert.AreNotEqual(null, cond_el_tag, "Not exist item" + element_name);
      // The inner cond carries exp, name and link, giving 3 attributes.
      Assert.AreEqual(3, cond_el_tag.attr.Count);
      // Decription returns the text of the cond's own desc child.
      Assert.AreEqual("Equation with vector condition.", cond_el_tag.Decription);
      // Value is the element's equation text without the desc text. It still carries the newlines
      // and indentation from the XML layout, which is why it is trimmed before comparing.
      Assert.AreEqual("Trans:tEng1FuelInle(i) + Trans:tEng2FuelInle(i)", cond_el_tag.Value.Trim());
      // The XmlTag indexer reads a single attribute by name. The ">" written in the exp attribute
      // comes back as a plain character.
      Assert.AreEqual("Trans:tEng1FuelInle(i) > Trans:tEng2FuelInle(i)", cond_el_tag["exp"]);
    }

    /// <summary>
    /// Tests Storage containance
    /// </summary>
    [TestMethod]
    public void XMLReader_sections_in_Storage()
    {
      Initialize();

      // Sections sit directly under the root element, so their paths have a single segment.
      string e_name = "/[sect]Trans";
      XmlTag e_tag = CS.GetXMLTag(e_name);
      // An empty path resolves to the root csd element itself.
      XmlTag Storage_tag = CS.GetXMLTag(string.Empty);

      // Comparing the section's Parent with the root tag shows that parent links point back to the
      // same node objects that GetXMLTag returns.
      Assert.AreEqual(Storage_tag, e_tag.Parent, "Section /[sect]Trans does not chield of root Storage.");
      string[] tags = null;
      (CS as IEquationAccessor).ListChildren(Storage_tag.Uri.CurrentUri, string.Empty, EquationEntity.Section, out tags );
      // The XML has nine sect elements: Trans, TransResults, PhaseResults, Constants,
      // Arithmetical, Conditional, Attributes, OnlineResultsPatterned and ResultsPatterned. The
      // patterned ResultsPatterned section therefore counts once as written, and calc, output and
      // desc children are not listed as sections.
      Assert.AreEqual(9, tags.Length);

    }

    /// <verifies>
    /// returns property ids for properties Description, Contents,
    /// Value, DataType, Unit, LinkName, Conditions, Precendents XML parameters.
    /// </verifies>
    [TestMethod]
    public void XMLReader_properties_names()
    {
      // The definition is never loaded here. The property names depend only on the entity kind,
      // not on the file contents.
      CalcsetDefinition test = new CalcsetDefinition();
      string[] pnames;
      (test as IEquationAccessor).GetPropertyNames(EquationEntity.Storage, PropertyKind.All, out pnames);
      // These fixed counts per entity kind (15, 5, 7 and 7) must be updated whenever a property is
      // added to or removed from one of the kinds.
      Assert.AreEqual(15, pnames.Length);
      (test as IEquationAccessor).GetPropertyNames(EquationEntity.Section, PropertyKind.All, out pnames);
      Assert.AreEqual(5, pnames.Length);
      (test as IEquationAccessor).GetPropertyNames(EquationEntity.Channel, PropertyKind.All, out pnames);
      Assert.AreEqual(7, pnames.Length);
      (test as IEquationAccessor).GetPropertyNames(EquationEntity.Condition, PropertyKind.All, out pnames);
      Assert.AreEqual(7, pnames.Length);

    }

    /// <verifies>
    /// Gets properties from the XML configuration file basic element
    /// </verifies>
    [TestMethod]
    public void XMLReader_tags_in_Storage()
    {
      Initialize();
      // The root tag, found by the empty path, represents the whole definition.
      XmlTag root_tag = CS.GetXMLTag(string.Empty);
      EquationPropertyValue[] values;

      // The root tag of the tree reports the MODEL entity type, which is why PropertyKind.All is
      // asked for on the empty path below.
      Assert.AreEqual(EquationEntity.Storage, root_tag.Uri.ELType);
      (CS as IEquationAccessor).GetProperties(string.Empty, PropertyKind.All, out values);
      // OutputName is an array of strings that lists the ch names under the output element.
      EquationPropertyValue propOutNames = Array.Find(values, (EquationPropertyValue p) => p.Name == "OutputName");
      // The order follows the document: Mean, then Min, then Max, exactly as the three ch elements
      // appear under output.
      Assert.AreEqual("PhaseResults:Temp_Fuel_Mean", (propOutNames.Value as string[])[0]);
      Assert.AreEqual("PhaseResults:Temp_Fuel_Min", (propOutNames.Value as string[])[1]);
      Assert.AreEqual("PhaseResults:Temp_Fuel_Max", (propOutNames.Value as string[])[2]);

      // CalculationRoots is built from the ch names under the calc element, also in document
      // order.
      string[] calcRoots = Array.Find(values, (EquationPropertyValue p) => p.Name == "CalculationRoots").Value as string[];
      // Checking the length first turns an empty result into a readable assertion message instead
      // of an index exception on the next line.
      Assert.IsTrue(calcRoots.Length > 0, "no calculation roots detected: calculationRoots.Length == 0");
      Assert.AreEqual("ContinuousResults:Time.Quantum", calcRoots[0], "ContinuousResults:Time.Quantum !=" + calcRoots[0]);
      // The second calc entry confirms that every root is collected, not just the first.
      Assert.AreEqual("ContinuousResults1:Time.Quantum1", calcRoots[1], "ContinuousResults1:Time.Quantum1 !=" + calcRoots[1]);
    }
    /// <verifies>
    /// Gets DataType property from the XML configuration file basic element
    /// </verifies>    
    [TestMethod]
    public void XMLReader_datatype_in_channel()
    {
      Initialize();
      // Only scalar properties are requested here, which matters for the Tags check further down.
      EquationPropertyValue[] values;
      (CS as IEquationAccessor).GetProperties("/[sect]Conditional/[ch]VectorCondition", PropertyKind.Scalar, out values);

      // The DataType property of the channel comes from its dtype attribute.
      EquationPropertyValue dtype = Array.Find(values, (EquationPropertyValue p) => p.Name == "DataType");
      EquationPropertyValue tags = Array.Find(values, (EquationPropertyValue p) => p.Name == "Tags");

      // The dtype attribute string "Double" is mapped to the DataType.Double enum member.
      Assert.AreEqual(dtype.DataType, DataType.Double);
      // Asking with PropertyKind.Scalar does not return a Tags property, even though this channel's
      // description contains '#' tags; the next test finds tags only by asking with
      // PropertyKind.All.
      Assert.AreEqual(null, tags);

    }

    /// <verifies>
    /// Gets Content property from the XML configuration file basic element
    /// </verifies>
    [TestMethod]
    public void XMLReader_tags_in_channel()
    {
      // Initialize must run first, because tags are read from the loaded XML description text.
      Initialize();
      EquationPropertyValue[] values;
      (CS as IEquationAccessor).GetProperties("/[sect]PhaseResults/[ch]Temp_Fuel_Mean", PropertyKind.All, out values);

      // Tags are taken from the '#' words in the channel's description, here "#TestData  #Report".
      EquationPropertyValue tags = Array.Find(values, (EquationPropertyValue p) => p.Name == "Tags");
      Assert.AreNotEqual(null, tags, "Tag does not found in /[sect]PhaseResults/[ch]Temp_Fuel_Mean");

      // Two tags are expected. The double space between them must not produce an extra empty
      // entry.
      Assert.AreEqual(2, (tags.Value as string[]).Length);
      // Tags are stored without the leading '#', so the lookup uses the bare word "Report".
      Assert.IsTrue((tags.Value as string[]).Contains("Report"));
      // Both words from the description are present, and order is not checked because Contains is
      // used.
      Assert.IsTrue((tags.Value as string[]).Contains("TestData"));

    }

  }
}
