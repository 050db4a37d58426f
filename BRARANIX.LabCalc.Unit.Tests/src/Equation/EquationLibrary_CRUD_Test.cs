/*
 * MSTest cases that drive an equation library through its IEquationAccessor interface: creating,
 * listing, moving, renaming and deleting sections, channels and conditions, and reading or writing
 * their properties. A static constructor loads the XML text in contents into one EquationLibrary
 * held in the static EL, and most tests read or change that single instance through EL or the IEL
 * property. Edits made by one test (a deleted Trans section, a renamed ForRename section, moved
 * channels, added children) therefore stay visible to tests that run after it. Entities are
 * addressed by paths such as /[sect]Name/[ch]Name/[cond]Name, while equations refer to channels as
 * Section:Channel. Operations report failure as a non-empty returned message, and per-item
 * failures as out arrays of indices and exception texts. A few tests build their own library or
 * call the parser, dependency and string-replacement helpers directly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using BRARANIX.LabCalc.Equation.Library;
using BRARANIX.LabCalc.Equation.Library.Parsers;
using BRARANIX.LabCalc.Equation.Library.Storage;
using BRARANIX.LabCalc.Equation.Library.StorageXML;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.TestData.Cache;
using BRARANIX.LabCalc.TestData.DataModel;
using Irony.Parsing;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.IO;
using System.Text;
using BRARANIX.LabCalc.TestData.Transformation;

/*
 * Execution order is alphabetical. Avoid cases when creation depends on execution order.
 * Think about many users cases are executing tests in parallel.
 */

namespace BRARANIX.LabCalc.Equation
{
    /// <summary>
    /// Throughout the class an empty returned string means success, so the asserts compare call
    /// results against string.Empty or "" instead of checking a boolean.
    /// </summary>
    [TestClass]
    public class EquationLibrary_CRUD_Test
    {
        public EquationLibrary_CRUD_Test()
        {

        }

        /// <summary>
        /// Library shared by every test in the class and set once by the static constructor. It
        /// stays null when loading throws, which is why most tests begin by failing on a null EL
        /// instead of hitting a NullReferenceException further down.
        /// </summary>
        static EquationLibrary EL = null;
        /// <summary>
        /// Fixture definition: an elf root with two rev entries and a desc, then sect elements
        /// holding ch channels, which hold cond conditions whose inner text is the equation.
        /// Sections appear in the order Trans, TransResults, PhaseResults, RenameSCV,
        /// RenameTwoChannels, Constants, Arithmetical, Conditional, Attributes,
        /// OnlineResultsPatterned, ResultsPatterned, ForRename, and ListChildren reports them in
        /// that order. Channels whose names contain {Section:Channel} placeholders and carry
        /// patmeth form the patterned cases. Tests pin exact names, counts and positions from this
        /// text, so any edit here means updating those asserts.
        /// </summary>
        internal static string contents=@"<?xml version=""1.0"" encoding=""utf-8""?>
<elf>
  <revs>
    <rev major = ""1"" minor= ""1""  rev= ""Blabla1"" auth= ""ICE Team1"" time= ""2012-09-22T09:35:12"" />
    <rev major= ""2"" minor= ""0""  rev= ""Blabla2"" auth= ""ICE Team2"" time= ""2011-09-22T09:35:12"" />
  </revs>
  <desc>Demo Equation Library Definition</desc>
  <sect name=""Trans""  scv="""">
    <desc>Recorder Trans section description</desc>
    <ch name=""tEng1FuelInlet""  dtype=""Double"" unit=""°C"" >
      <desc></desc>
    </ch>
    <ch name=""tEng2FuelInlet""  dtype=""Double"" unit=""°C"" >
      <desc></desc>
    </ch>   
    <ch name=""EmissionStandards""  dtype=""String"" unit="""" >
      <desc>This channel demonstrates how scalar  condition   works</desc>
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
      <desc></desc>
      <cond exp=""DEFAULT"" name=""DEFAULT"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.NumericFuncs.AVG(Trans:tEng1FuelInlet)
      </cond>
    </ch>
    <ch name=""Temp_Fuel_Min""  dtype=""Double"" unit=""°C"" >
      <desc></desc>
      <cond exp=""DEFAULT"" name=""DEFAULT"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.NumericFuncs.MIN(Trans:tEng1FuelInlet)
      </cond>
    </ch>
    <ch name=""Temp_Fuel_Max""  dtype=""Double"" unit=""°C"" >
      <desc></desc>
      <cond exp=""DEFAULT"" name=""DEFAULT"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.NumericFuncs.MAX(Trans:tEng1FuelInlet)
      </cond>
    </ch>
  </sect>

<sect name=""RenameSCV""  scv=""Trans:tEng1FuelInlet"">
    <desc>When channel svc renamed.</desc>
</sect>

<sect name=""RenameTwoChannels""  scv=""Trans:tEng1FuelInlet"">
    <desc>When channel svc renamed.</desc>
    <ch name=""BothChannelInOnleEquation""  dtype=""Double"" unit=""°C"" >
      <desc></desc>
      <cond exp=""DEFAULT"" name=""DEFAULT"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.NumericFuncs.MAX(Trans:tEng1FuelInlet) + BRARANIX.LabCalc.Equation.Math.Native.NumericFuncs.MAX(Trans:tEng1FuelInlet2)
      </cond>
    </ch>
</sect>

  <sect name=""Constants""  scv="""">
    <desc>This sections contains non-varying values.</desc>
    <ch name=""PI"" dtype=""Double"" unit="""" >
      <desc>The number PI is a math constant, the ratio of a circle's circumference to its diameter.</desc>
      <cond exp=""DEFAULT"" name=""DEFAULT"" link="""">
        <desc>Returns constant pi value.</desc>
        3.14159265359
      </cond>
    </ch>
    <ch name=""NumericArrayOfConstant""  dtype=""Double"" unit="""" >
      <desc>Just Double array of constant.</desc>
      <cond exp=""DEFAULT"" name=""DEFAULT"" link="""">
        <desc>Returns Double array of constant.</desc>
        { 1, 1.7, 2.3 }
      </cond>
    </ch>
    <ch name=""StringArrayOfConstant""  dtype=""String"" unit="""" >
      <desc>Just string array of constant.</desc>
      <cond exp=""DEFAULT"" name=""DEFAULT"" link="""">
        <desc>Returns string array of constant. { ""Diesel0"", ""Gasoline0"", ""Gas0"" }</desc>
        { ""Diesel0"", ""Gasoline0"", ""Gas0"" }
      </cond>
    </ch>
  </sect>

  <sect name=""Arithmetical""  scv="""">
    <desc>This section contains set of simple arithmetical channels.</desc>
    <ch name=""FuncABS""  dtype=""Double"" unit=""ppm"" >
      <desc>This channel represents ABS(tEng1FuelInle) * PI channels.</desc>
      <cond exp="""" name=""empty"" link="""">
        <desc>ABS(Trans:tEng1FuelInle)*PI equation.</desc>
        BRARANIX.LabCalc.Equation.Math.Native.NumericFuncs.ABS(Trans:tEng1FuelInle) * Constants:PI
      </cond>
    </ch>

    <ch name=""FuncArithm""  dtype=""Double"" unit=""ppm"" >
      <desc>This channel represents tEng1FuelInle * tEng2FuelInle + 2 channels.</desc>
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
        where tEng1FuelInle and tEng2FuelInle - array(expected size > 0).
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
      <desc>This channel demonstrates how scalar  condition   works</desc>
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
        where tEng1FuelInle, tEng2FuelInle - vectors.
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
      <desc>Gaseous components.</desc>
      <cond exp=""DEFAULT"" name=""DEFAULT"" link="""">
        {""HCN"",""CO2"", ""CO""}
      </cond>
    </ch>
    <ch name = ""Probe""  dtype=""String"" unit=""-"" >
      <desc>Probe Names</desc>
      <cond exp=""DEFAULT"" name=""DEFAULT"" link="""">
        {""Engine.1"", ""Mid2Cat.1"", ""MidCat.1"", ""TailPipe.1""}
      </cond>
    </ch>
    <ch name = ""SpecComp""  dtype=""String"" unit=""-"" >
      <desc>Gaseous components.</desc>
      <cond exp=""DEFAULT"" name=""DEFAULT"" link="""">
        {""HCN"",""CO""}
      </cond>
    </ch>
    <ch name = ""SpecProbe""  dtype=""String"" unit=""-"" >
      <desc>Probe Names</desc>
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
        the section OnlineResultsPatterned.
      </desc>
    </ch>
    <ch name=""Factor.MassFlow_Weight_FTIR_{Attributes:Probe}""  patmeth=""Permute.OneToOne"" dtype=""Double"" unit=""-"" >
      <desc>
      This is a sample of the patterned Factor channels, ""measured"" by the system and stored in the test storage under
      the section OnlineResultsPatterned.
      </desc>
    </ch>
    <ch name=""Conc_{Attributes:SpecComp}.Wet_FTIR_{Attributes:SpecProbe}_Shift""  patmeth=""Permute.OneToOne"" dtype=""Double"" unit=""ppm"" >
      <desc>
        This is a sample of the patterned Conc channels, measured by the system and stored in the test storage under
        the section OnlineResultsPatterned.
      </desc>
    </ch>
    <ch name=""Factor.MassFlow_Weight_FTIR_{Attributes:SpecProbe}""  patmeth=""Permute.OneToOne"" dtype=""Double"" unit=""-"" >
      <desc>
      This is a sample of the patterned Factor channels, ""measured"" by the system and stored in the test storage under
      the section OnlineResultsPatterned.
      </desc>
    </ch>
    <ch name=""SCV_Modes""  dtype=""Int32"" unit=""-"" >
      <desc></desc>
    </ch>
    <ch name=""SCV_Cycles""  dtype=""Int32"" unit=""-"">
      <desc></desc>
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
        The {Attributes:Comp} and {Attributes:Prob} are indep.channels and they will enumerate all combinations during the calculation.
      </desc>
      <cond exp="""" name=""empty"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.NumericFuncs.INTEG(OnlineResultsPatterned:Conc_{Attributes:Comp}.Wet_FTIR_{Attributes:Probe}_Shift * OnlineResultsPatterned:Factor.MassFlow_Weight_FTIR_{Attributes:Probe})
      </cond>
    </ch>
    <ch name=""UsedDependently_Conc_{Attributes:SpecComp}_FTIR_{Attributes:SpecProbe}"" patmeth=""Permute.OneToOne""  dtype=""Double"" unit=""ppm"" >
      <desc>
        This is a sample of the pattern ch, helping to instantiate several chs from the template parameters.
        The {Attributes:SpecComp} and {Attributes:SpecProbe}  will NOT enumerate  ALL combinations but a Row by Row.
      </desc>
      <cond exp="""" name=""empty"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.NumericFuncs.INTEG(OnlineResultsPatterned:Conc_{Attributes:SpecComp}.Wet_FTIR_{Attributes:SpecProbe}_Shift * OnlineResultsPatterned:Factor.MassFlow_Weight_FTIR_{Attributes:SpecProbe})
      </cond>
    </ch>
  </sect>


  <sect name=""ForRename""  scv="""">
    <desc>Recorder Trans section description</desc>
    <ch name=""tEng1FuelInlet""  dtype=""Double"" unit=""°C"" >
      <desc></desc>
    </ch>
    <ch name=""RenamePatterned"" patmeth=""Permute.OneToOne""  dtype=""Double"" unit=""ppm"" >
      <cond exp="""" name=""empty"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.NumericFuncs.INTEG(ResultsPatterned:UsedDependently_Conc_{Attributes:SpecComp}_FTIR_{Attributes:SpecProbe})
      </cond>
    </ch>
  </sect>



</elf>";

        /// <summary>
        /// Exposes the shared instance as IEquationAccessor. The implicit conversion from
        /// EquationLibrary shows that the class implements the interface. Tests make their CRUD
        /// calls through IEL and call GetXMLTag and CreateXML on EL directly.
        /// </summary>
        IEquationAccessor IEL
        {
            get
            {
                return EL;
            }
        }
        /// <summary>
        /// Runs once, before the class is first used. It encodes contents as UTF-8 bytes in a
        /// MemoryStream and connects a new EquationLibrary to that stream.
        /// </summary>
        static EquationLibrary_CRUD_Test()
        {
            if (EL != null) return;
            try
            {
                // The ?? guard passes an empty string instead of null to GetBytes.
                byte[] bytes = UTF8Encoding.UTF8.GetBytes(contents ?? "");
                MemoryStream s = new MemoryStream(bytes);

                EL = new EquationLibrary();
                // Loads the definition from the stream into EL, passing string.Empty as the third
                // argument. Nothing else is inspected, so only an exception from this call marks
                // the load as failed.
                BehindLicenceCheck.Connect(EL, s, string.Empty);
            }
            catch
            {
                // Swallowing the exception keeps the static constructor from throwing. A throw
                // there would make every use of the type fail with a TypeInitializationException;
                // instead each guarded test fails with a readable message.
                EL = null;
            }
        }

        // Prototype tests for test driven development of EQ Lib
       [TestMethod]
        public void Create_EL_children()
        {
            // Guard repeated at the top of most tests. Assert.Fail throws, so nothing below it
            // runs against a null library.
            if (EL == null) Assert.Fail("EquationLibrary does not initialized correctly");

            // Looks up the root, a section and a channel and discards the results. These lines
            // only require the three paths to resolve without throwing.
            EL.GetXMLTag("");
            string XmlPath = "/[sect]Trans";
            EL.GetXMLTag(XmlPath);
            string ChannelPath = "/[sect]Trans/[ch]tEng1FuelInlet";
            EL.GetXMLTag(ChannelPath);
            // Names for the successful call below. The empty name is expected to be refused and
            // reported as index 0 in faildedCreation0, while y and z are created.
            string[] newNames0 = new string[] { "", "y", "z" };
            int[] faildedCreation0;
            string[] Exeptions0;
            ChangedURICollection saveInfo0;
            // This is a regular string, not a verbatim one, so the URI is a backslash-slash pair
            // repeated seven times. The library must return an error message for a path it cannot
            // resolve.
            string mess5 = IEL.CreateChildren("\\/\\/\\/\\/\\/\\/\\/",EquationEntity.Channel, newNames0,out faildedCreation0,out Exeptions0, out saveInfo0);
            Assert.AreNotEqual(string.Empty, mess5, "Create chield with incorrect uri.");
            // Asks for a section as a child of a section, which is refused with a non-empty
            // message.
            mess5 = IEL.CreateChildren(XmlPath, EquationEntity.Section, newNames0, out faildedCreation0, out Exeptions0, out saveInfo0);
            Assert.AreNotEqual(string.Empty, mess5, "Create section inside section.");
            // The call as a whole succeeds even though one name fails. The returned message stays
            // empty, and the failure shows up only in the out array.
            mess5 = IEL.CreateChildren(XmlPath, EquationEntity.Channel, newNames0, out faildedCreation0, out Exeptions0, out saveInfo0);
            Assert.AreEqual(string.Empty, mess5,mess5);
            // The first failed index is 0, the position of the empty name in newNames0.
            Assert.AreEqual(faildedCreation0[0],0);
  
            string[] names1;

            // ListChildren takes the parent path, a second string passed empty here, and the kind
            // of entity to list. It returns the full paths of the matching children.
            mess5 = IEL.ListChildren(XmlPath, "",EquationEntity.Channel, out names1);
            Assert.AreEqual(string.Empty, mess5,mess5);
            // Only a lower bound is checked; Trans already holds three fixture channels before y
            // and z are added.
            Assert.AreEqual((names1.Length >= 2), true);
        }

        [TestMethod]
        public void Create_EL_cond_in_cond()
        {
            if (EL == null) Assert.Fail("EquationLibrary does not initialized correctly");

            // Path to the outer scalar condition of VectorCondition. Conditions can nest, so the
            // new condition is created inside this one and not under the channel.
            string s1 = @"/[sect]Conditional/[ch]VectorCondition/[cond]Trans_tEng1FuelInle(0)_bigger_Constants_Pi";
            XmlTag tag = EL.GetXMLTag(s1);
            Assert.AreNotEqual(null, tag, "Condition does not exists ^ " + s1 + " ");

            string[] newNames1 = new string[] { "Trans_bigger_Trans_tEng2FuelInle" };

            int[] faildedCreation1;
            string[] Exeptions1;
            ChangedURICollection saveInfo1;
            // Creating a Condition under a condition must succeed, matching the nested cond
            // elements in the fixture.
            string mess6 = IEL.CreateChildren(s1, EquationEntity.Condition, newNames1, out faildedCreation1, out Exeptions1, out saveInfo1);
            Assert.AreEqual(string.Empty, mess6, "Cannot Create cond inside cond.");
        }

        [TestMethod]
        public void Create_empty_root()
        {
            if (EL == null) Assert.Fail("EquationLibrary does not initialized correctly");

            string s1 = "";
            // An empty path resolves to the root tag, which must exist.
            XmlTag tag = EL.GetXMLTag(s1);
            Assert.AreNotEqual(null, tag, "Condition does not exists ^ " + s1 + " ");

            string[] newNames1 = new string[] { "root1" };

            int[] faildedCreation1;
            string[] Exeptions1;
            ChangedURICollection saveInfo1;
            // EquationEntity.Any is rejected as a creation kind. Only a concrete kind is accepted,
            // and a section is the one allowed under the root.
            string mess6 = IEL.CreateChildren(s1, EquationEntity.Any, newNames1, out faildedCreation1, out Exeptions1, out saveInfo1);
            Assert.AreNotEqual(string.Empty, mess6, "Create section inside root.");
            // Creates root1 as a section at the root. EL is shared, so root1 stays in the library
            // for tests that run afterwards.
            mess6 = IEL.CreateChildren(s1, EquationEntity.Section, newNames1, out faildedCreation1, out Exeptions1, out saveInfo1);
            Assert.AreEqual(string.Empty, mess6, "Cannot Create section inside root.");
        }

        [TestMethod]
        public void SaveXML_example()
        {
            if (EL == null) Assert.Fail("EquationLibrary does not initialized correctly");

            EquationPropertyValue[] prop;
            // The message and properties are not checked. The test only requires that reading the
            // root's arrayed properties and serializing the library don't throw.
            string mess7 = IEL.GetProperties("",PropertyKind.Arrayed, out prop);

            // CreateXML returns the serialized library text, which
            // EquationLibrary_rename_undependent_channel searches; here the return value is
            // ignored. Every call in this class passes false.
            EL.CreateXML(false);
        }

        [TestMethod]
        public void Delete_EL_children()
        {
            if (EL == null) Assert.Fail("EquationLibrary does not initialized correctly");

            // Named ConditionPath, but it points at the channel EmissionStandards, which has no
            // cond elements in the fixture. Starting from no conditions is what makes the count of
            // 3 below exact.
            string ConditionPath = @"/[sect]Trans/[ch]EmissionStandards";
            XmlTag tag = EL.GetXMLTag(ConditionPath);

            // Four names with bb repeated. The test expects no failure index for the duplicate and
            // only three conditions afterwards, so the repeat adds no second bb.
            string[] newNames = new string[] { "aa", "bb", "cc", "bb" };

            int[] faildedCreation;
            string[] Exeptions;
            ChangedURICollection saveInfo;
            string mess2 = IEL.CreateChildren(ConditionPath, EquationEntity.Condition, newNames, out faildedCreation, out Exeptions, out saveInfo);
            Assert.AreEqual(string.Empty, mess2);
            Assert.AreEqual(faildedCreation.Length, 0);

            string[] names;
            mess2 = IEL.ListChildren(ConditionPath, "",EquationEntity.Condition, out names);
            Assert.AreEqual(string.Empty, mess2,mess2);
            // Three conditions: aa, bb and cc.
            Assert.AreEqual(names.Length == 3, true);

            // Deletes only cc, by its full path. Delete takes an array of paths and reuses the
            // same out variables, which are not checked afterwards.
            string[] delPaths = { "/[sect]Trans/[ch]EmissionStandards/[cond]cc" };

           IEL.Delete(delPaths, out faildedCreation, out Exeptions, out saveInfo);

            mess2 = IEL.ListChildren(ConditionPath, "",EquationEntity.Condition, out names);
            Assert.AreEqual(string.Empty, mess2,mess2);
            // Two remain, aa and bb, showing that the delete removed exactly one child.
            Assert.AreEqual(names.Length == 2, true);

            // Serializes the changed library; the result is not inspected.
            EL.CreateXML(false);
        }

        [TestMethod]
        public void Create_Child_with_Any_type()
        {
            if (EL == null) Assert.Fail("EquationLibrary does not initialized correctly");

            // The same one-name array is reused at all three levels, so the calls below build
            // /[sect]section1, then its channel section1, then that channel's condition section1.
            string[] newSectionNames = new string[] { "section1" };
            int[] faildedCreation;
            string[] Exeptions;
            ChangedURICollection saveInfo;
            string mess1 = IEL.CreateChildren(string.Empty, EquationEntity.Any, newSectionNames, out faildedCreation, out Exeptions, out saveInfo);
            Assert.AreNotEqual(string.Empty, mess1, "Wrong operation result, child was create.");

            mess1 = IEL.CreateChildren(string.Empty, EquationEntity.Section, newSectionNames, out faildedCreation, out Exeptions, out saveInfo);
            Assert.AreEqual(string.Empty, mess1, "Wrong operation result, child was not create.");

            // The path has no leading slash and is still accepted. ListChildren returns paths with
            // a leading slash, so both forms reach the same entity.
            mess1 = IEL.CreateChildren("[sect]section1", EquationEntity.Channel, newSectionNames, out faildedCreation, out Exeptions, out saveInfo);
            Assert.AreEqual(string.Empty, mess1, "Wrong operation result, child was not create.");

            mess1 = IEL.CreateChildren("[sect]section1/[ch]section1", EquationEntity.Condition, newSectionNames, out faildedCreation, out Exeptions, out saveInfo);
            Assert.AreEqual(string.Empty, mess1, "Wrong operation result, child was not create.");
        }

        [TestMethod]
        public void Create_empty_el()
        {
            // Builds a separate library instead of using the shared EL, so changes here don't
            // touch the fixture. The local IEL hides the instance property of the same name.
            EquationLibrary el = new EquationLibrary();
            IEquationAccessor IEL = el as IEquationAccessor;
            // Uses the Connect overload that takes the accessor, a string and a bool, instead of
            // the stream overload used by the static constructor. An empty returned message means
            // the new library is ready for use.
            string mess = BehindLicenceCheck.Connect(IEL, "456745674567", true);
            Assert.AreEqual(string.Empty, mess, "Wrong EquationLibrary file.");

            EquationPropertyValue[] Property;
            mess = IEL.GetProperties("", PropertyKind.All, out Property);
            Assert.AreEqual(mess, string.Empty, mess);
            // Even an empty library reports 22 root properties for PropertyKind.All, the same
            // count XMLReader_properties_values checks on the fixture.
            Assert.AreEqual(22, Property.Length);

            string[] newSectionNames = new string[] { "aaa" };
            int[] faildedCreation1;
            string[] Exeptions;
            ChangedURICollection saveInfo;

            // Same four-step sequence as Create_Child_with_Any_type, run against the fresh
            // library: a section, a channel and a condition, all named aaa.
            mess = IEL.CreateChildren("", EquationEntity.Any, newSectionNames, out faildedCreation1, out Exeptions, out saveInfo);
            Assert.AreNotEqual(string.Empty, mess, "Wrong operation result, child was create.");

            mess = IEL.CreateChildren("", EquationEntity.Section, newSectionNames, out faildedCreation1, out Exeptions, out saveInfo);
            Assert.AreEqual(string.Empty, mess, "Wrong operation result, child was not create.");

            mess = IEL.CreateChildren("[sect]" + "aaa", EquationEntity.Channel, newSectionNames, out faildedCreation1, out Exeptions, out saveInfo);
            Assert.AreEqual(string.Empty, mess, "Wrong operation result, child was not create.");

            // The message from the condition call is not asserted; the test ends by serializing
            // the new library.
            mess = IEL.CreateChildren("[sect]" + "aaa" + "/[ch]" + "aaa", EquationEntity.Condition, newSectionNames, out faildedCreation1, out Exeptions, out saveInfo);

            el.CreateXML(false);
        }


        [TestMethod]
        public void SetFather()
        {
            if (EL == null) Assert.Fail("EquationLibrary does not initialized correctly");

            // The target section is given without a leading slash; ListChildren still returns full
            // paths that begin with /.
            string SectPath = @"[sect]PhaseResults";

            string[] names;
            ChangedURICollection saveInfo;
            string mess5 = IEL.ListChildren(SectPath, "", EquationEntity.Channel, out names);
            Assert.AreEqual(string.Empty, mess5, mess5);
            // PhaseResults starts with its three fixture channels, in file order.
            Assert.AreEqual<bool>(names.Length == 3, true);
            Assert.AreEqual<string>(names[0], "/[sect]PhaseResults/[ch]Temp_Fuel_Mean");
            Assert.AreEqual<string>(names[1], "/[sect]PhaseResults/[ch]Temp_Fuel_Min");
            Assert.AreEqual<string>(names[2], "/[sect]PhaseResults/[ch]Temp_Fuel_Max");

            // Four entities to move under PhaseResults: two channels from other sections, one
            // channel already in PhaseResults, and a condition, which a section cannot hold.
            string[] id = new string[]{
            "[sect]Attributes/[ch]Probe",
            "[sect]Conditional/[ch]ArrayEqualsScalar",
            "[sect]PhaseResults/[ch]Temp_Fuel_Min", 
            "[sect]TransResults/[ch]SCV_Phases/[cond]DEFAULT"};

            int[] moved;
            string[] exceptions;
            // SetFathers returns an empty message even though one item fails. Per-item failures
            // come back as indices in moved and as texts in exceptions.
            mess5 = IEL.SetFathers(id, SectPath, out moved, out exceptions, out saveInfo);
            Assert.AreEqual("", mess5);
            Assert.AreEqual(1, moved.Length);
            // Index 3 is the fourth id, the DEFAULT condition of SCV_Phases, and exceptions[0]
            // carries its refusal text.
            Assert.AreEqual(3, moved[0]);
            Assert.AreEqual<string>(@"Cannot create child 'Condition' inside parrent 'Section'", exceptions[0], @"Can create child 'Condition' inside parrent 'Section'");

            mess5 = IEL.ListChildren(SectPath, "", EquationEntity.Channel, out names);
            Assert.AreEqual(string.Empty, mess5, mess5);
            // Worked count: 3 existing channels plus Probe plus ArrayEqualsScalar gives 5.
            // Temp_Fuel_Min was already a child, so it is not duplicated and stays at index 1.
            Assert.AreEqual<bool>(names.Length == 5, true);

            Assert.AreEqual<string>(names[0], "/[sect]PhaseResults/[ch]Temp_Fuel_Mean");
            Assert.AreEqual<string>(names[1], "/[sect]PhaseResults/[ch]Temp_Fuel_Min");
            Assert.AreEqual<string>(names[2], "/[sect]PhaseResults/[ch]Temp_Fuel_Max");
            // Moved channels are appended after the existing ones, in the order they appear in id.
            // The shared EL keeps this move for later tests.
            Assert.AreEqual<string>(names[3], "/[sect]PhaseResults/[ch]Probe");
            Assert.AreEqual<string>(names[4], "/[sect]PhaseResults/[ch]ArrayEqualsScalar");
        }

        [TestMethod]
        public void SetProperties_channel_description()
        {
            if (EL == null) Assert.Fail("EquationLibrary does not initialized correctly");

            string ChannelPath = @"/[sect]PhaseResults/[ch]Temp_Fuel_Mean";

            EquationPropertyValue[] prop;
            ChangedURICollection saveInfo;
            // The Updatable properties of a channel include DataType. Its value is an integer
            // code, and the property itself is typed Int32.
            string mess1 = IEL.GetProperties(ChannelPath, PropertyKind.Updatable, out prop);
            Assert.AreEqual(mess1, string.Empty, mess1);

            EquationPropertyValue dataType = Array.Find(prop, p => { return p.Name == "DataType"; });
            Assert.AreEqual(dataType.Name, "DataType");
            Assert.AreEqual(dataType.IsArray, false);
            Assert.AreEqual(dataType.DataType, DataType.Int32);
            Assert.AreEqual(dataType.Value, 11);

            // Set io property for a channel
            EquationPropertyValue[] prop1 = new EquationPropertyValue[] { new EquationPropertyValue("Description", false, DataType.String, "Decription") };
            int[] failed;
            string[] exceptions;
            // SetProperties takes the target path and an array of values. A non-empty exceptions
            // array lists items that were not applied, so the test fails with the first one.
            mess1 = IEL.SetProperties(ChannelPath, prop1, out failed, out exceptions, out saveInfo);
            Assert.AreEqual(string.Empty, mess1, mess1);
            if (exceptions.Length != 0)
                Assert.Fail(exceptions[0]);
            mess1 = IEL.GetProperties(ChannelPath, PropertyKind.Updatable, out prop);
            Assert.AreEqual(mess1, string.Empty, mess1);
            Assert.AreEqual("Decription", Array.Find(prop, p => { return p.Name == "Description"; }).Value);


            // Set io property when property type differ from definition
            prop1 = new EquationPropertyValue[] { new EquationPropertyValue("DataType", false, DataType.String, "String") };
            // DataType is given as the text "String", typed DataType.String, although the stored
            // property is an integer code. The library converts the name, and the value read back
            // is 13.
            mess1 = IEL.SetProperties(ChannelPath, prop1, out failed, out exceptions, out saveInfo);
            Assert.AreEqual(string.Empty, mess1, mess1);
            if (exceptions.Length != 0)
                Assert.Fail(exceptions[0]);
            mess1 = IEL.GetProperties(ChannelPath, PropertyKind.Updatable, out prop);
            Assert.AreEqual(13, Array.Find(prop, p => { return p.Name == "DataType"; }).Value);


            // Set io property can convert data to accetpable type
            prop1 = new EquationPropertyValue[] { new EquationPropertyValue("DataType", false, DataType.Int32, 7) };
            // An integer code passed with DataType.Int32 is stored as given, and 7 is read back.
            mess1 = IEL.SetProperties(ChannelPath, prop1, out failed, out exceptions, out saveInfo);
            Assert.AreEqual(string.Empty, mess1, mess1);
            if (exceptions.Length != 0)
                Assert.Fail(exceptions[0]);
            mess1 = IEL.GetProperties(ChannelPath, PropertyKind.Updatable, out prop);
            Assert.AreEqual(7, Array.Find(prop, p => { return p.Name == "DataType"; }).Value);

            // Set io property from empty path
            prop1 = new EquationPropertyValue[] { new EquationPropertyValue("DataType", false, DataType.Int32, 7) };
            // Setting DataType at the root path must also produce no message and no exceptions.
            // The Find result below is not asserted, so the channel's value after this call goes
            // unchecked.
            mess1 = IEL.SetProperties("", prop1, out failed, out exceptions, out saveInfo); //Set from empty path
            Assert.AreEqual(string.Empty, mess1, mess1);
            if (exceptions.Length != 0)
                Assert.Fail(exceptions[0]);
            mess1 = IEL.GetProperties(ChannelPath, PropertyKind.Updatable, out prop);
            Array.Find(prop, p => { return p.Name == "DataType"; });

        }

        [TestMethod]
        public void SetProperties_channel_uri()
        {

        }

        [TestMethod]
        public void XMLReader_Revs_in_Storage()
        {
            if (EL == null) Assert.Fail("EquationLibrary does not initialized correctly");
            EquationPropertyValue[] prop;
            // The root (empty path) exposes revision history as arrayed properties. The checks
            // read the last two entries: l-2 holds the first fixture rev and l-1 the second.
            IEL.GetProperties("", PropertyKind.Arrayed, out prop);

            string[] arr1 = Array.Find(prop, p => { return p.Name == "HistoryAuth"; }).Value as string[];
            // The length of the author array indexes every other history array, so all these
            // arrays are expected to have the same length.
            int l = arr1.Length;
            Assert.AreEqual(arr1[l - 2], "ICE Team1");
            Assert.AreEqual(arr1[l - 1], "ICE Team2");

            int[] arr2 = Array.Find(prop, p => { return p.Name == "HistoryMajor"; }).Value as int[];
            Assert.AreEqual(arr2[l - 2], 1);
            Assert.AreEqual(arr2[l - 1], 2);

            int[] arr3 = Array.Find(prop, p => { return p.Name == "HistoryMinor"; }).Value as int[];

            Assert.AreEqual(arr3[l - 2], 1);
            Assert.AreEqual(arr3[l - 1], 0);

            string[] arr5 = Array.Find(prop, p => { return p.Name == "HistoryRevisionString"; }).Value as string[];
            Assert.AreEqual(arr5[l - 2], "Blabla1");
            Assert.AreEqual(arr5[l - 1], "Blabla2");
        }

        [TestMethod]
        public void XMLReader_propname_of_the__Storage()
        {
            if (EL == null) Assert.Fail("EquationLibrary does not initialized correctly");
            string[] retStr;
            // Names for the Storage entity: 10 arrayed and 10 scalar, matching the lists spelled
            // out in full in XMLReader_CRUD_properties_names.
            IEL.GetPropertyNames(EquationEntity.Storage, PropertyKind.Arrayed, out retStr);
            
            Assert.AreEqual(10, retStr.Length);
            Assert.AreEqual(retStr[0], "HistoryRevisionString");

            IEL.GetPropertyNames(EquationEntity.Storage, PropertyKind.Scalar, out retStr);
            Assert.AreEqual(10, retStr.Length);
            Assert.AreEqual(retStr[0], "RevisionInt");
        }

        [TestMethod]
        public void XMLReader_scv_of_the__Section()
        {
                if (EL == null) Assert.Fail("EquationLibrary does not initialized correctly");

                string s1 = @"/[sect]Constants";
                XmlTag tag = EL.GetXMLTag(s1);
                int[] failed;
                string[] exeptions;
                ChangedURICollection saveInfo;

                // Scv is a plain string. The path is stored and read back verbatim, with no
                // leading slash added.
                EquationPropertyValue[] prop1 = new EquationPropertyValue[] { new EquationPropertyValue("Scv", false, DataType.String, "[sect]TransResults/[ch]PI") };
                string mess = IEL.SetProperties(s1, prop1, out failed, out exeptions, out saveInfo);
                Assert.AreEqual(string.Empty, mess, mess);

                EquationPropertyValue[] prop2;
                mess = IEL.GetProperties(s1, PropertyKind.Updatable, out prop2);
                Assert.AreEqual(mess, string.Empty, mess);
                EquationPropertyValue s = Array.Find(prop2, p => { return p.Name == "Scv"; });
                Assert.AreEqual(s.Name, "Scv");
                Assert.AreEqual(s.IsArray, false);
                Assert.AreEqual(s.DataType, DataType.String);
                Assert.AreEqual(s.Value.ToString(), (@"[sect]TransResults/[ch]PI"));
        }

        [TestMethod]
        public void XMLReader_List_section_in_the_storage()
        {
            string[] xmlPaths;
            // Sections are listed in fixture order. Indices 3 to 7 are RenameSCV,
            // RenameTwoChannels, Constants, Arithmetical and Conditional, which puts Attributes at
            // 8.
            string result = IEL.ListChildren("", "",EquationEntity.Section, out xmlPaths);
            Assert.AreEqual(string.Empty, result,result);

            // EquationLibrary_delete_dependent deletes /[sect]Trans from the same shared EL, so
            // these indices hold only if that test has not yet run.
            Assert.AreEqual(@"/[sect]Trans", xmlPaths[0], @"Wrong 0 section " + xmlPaths[0]);
            Assert.AreEqual(@"/[sect]TransResults", xmlPaths[1], @"Wrong 1 section " + xmlPaths[1]);
            Assert.AreEqual(@"/[sect]PhaseResults", xmlPaths[2], @"Wrong 2 section " + xmlPaths[2]);
            Assert.AreEqual(@"/[sect]Attributes", xmlPaths[8], @"Wrong 8 section " + xmlPaths[8]);
        }

        [TestMethod]
        public void XMLReader_read_revs_in_the_Storage()
        {
            if (EL == null) Assert.Fail("EquationLibrary does not initialized correctly");
            EquationPropertyValue[] props;
            // Both the arrayed and the scalar reads of the root must succeed; prop1 is checked
            // only for an empty message.
            string message = IEL.GetProperties("", PropertyKind.Arrayed, out props);
            Assert.AreEqual(message, string.Empty, message);

            EquationPropertyValue[] prop1;
            message = IEL.GetProperties("", PropertyKind.Scalar, out prop1);
            Assert.AreEqual(message, string.Empty, message);

            // HistoryTimeLow and HistoryTimeHigh split each rev time into two Int32 arrays.
            // XmlContentCorrector.doubleInt2time joins a low/high pair back into a DateTime.
            EquationPropertyValue timel = Array.Find(props, p => { return p.Name == "HistoryTimeLow"; });
            EquationPropertyValue timeh = Array.Find(props, p => { return p.Name == "HistoryTimeHigh"; });

            Assert.AreNotEqual(timel, null, "Property 'timeLow' does not exist.");
            Assert.AreNotEqual(timeh, null, "Property 'timeHigh' does not exist.");

            Assert.AreEqual(timel.IsArray, true);
            Assert.AreEqual(timeh.IsArray, true);

            Assert.AreEqual(timel.DataType, DataType.Int32);
            Assert.AreEqual(timeh.DataType, DataType.Int32);

            int[] low = timel.Value as int[];
            int[] high = timeh.Value as int[];
            Assert.AreNotEqual(low, null, "Property 'auths' does not exist #2.");
            Assert.AreNotEqual(high, null, "Property 'auths' does not exist #2.");

            Assert.AreEqual(low.Length >= 2, true);
            Assert.AreEqual(high.Length >= 2, true);

            // Time pairs are read at indices 0 and 1, while the other arrays below are read from
            // the end. The converted times are only formatted, never compared.
            DateTime t1 = XmlContentCorrector.doubleInt2time(low[0], high[0]);
            DateTime t2 = XmlContentCorrector.doubleInt2time(low[1], high[1]);

            t1.ToString();
            t2.ToString();


            EquationPropertyValue auth = Array.Find(props, p => { return p.Name == "HistoryAuth"; });
            Assert.AreNotEqual(auth, null, "Property 'auths' does not exist.");
            Assert.AreEqual(auth.IsArray, true);
            Assert.AreEqual(auth.DataType, DataType.String);

            string[] auths = auth.Value as string[];
            Assert.AreNotEqual(auths, null, "Property 'auths' does not exist #2.");

            // iLength, taken from the author array, also indexes the minor, major and revision
            // arrays. For the two fixture revs the minors are 1 then 0 and the majors are 1 then
            // 2.
            int iLength = auths.Length;
            Assert.AreEqual(auths.Length >= 2, true);
            Assert.AreEqual(auths[iLength - 2], "ICE Team1");
            Assert.AreEqual(auths[iLength - 1], "ICE Team2");

            EquationPropertyValue minor = Array.Find(props, p => { return p.Name == "HistoryMinor"; });
            Assert.AreNotEqual(minor, null, "Property 'Minors' does not exist.");
            Assert.AreEqual(minor.IsArray, true);
            Assert.AreEqual(minor.DataType, DataType.Int32);
            int[] minors = minor.Value as int[];
            Assert.AreNotEqual(minors, null, "Property 'Minors' does not exist #2.");
            Assert.AreEqual(minors.Length >= 2, true);
            Assert.AreEqual(minors[iLength - 2], 1);
            Assert.AreEqual(minors[iLength - 1], 0);


            EquationPropertyValue maj = Array.Find(props, p => { return p.Name == "HistoryMajor"; });
            Assert.AreNotEqual(maj, null, "Property 'majors' does not exist.");
            Assert.AreEqual(maj.IsArray, true);
            Assert.AreEqual(maj.DataType, DataType.Int32);
            int[] majors = maj.Value as int[];
            Assert.AreNotEqual(majors, null, "Property 'majors' does not exist #2.");
            Assert.AreEqual(majors.Length >= 2, true);
            Assert.AreEqual(majors[iLength - 2], 1);
            Assert.AreEqual(majors[iLength - 1], 2);

            EquationPropertyValue rev = Array.Find(props, p => { return p.Name == "HistoryRevisionString"; });
            Assert.AreNotEqual(rev, null, "Property 'rev' does not exist.");
            Assert.AreEqual(rev.IsArray, true);
            Assert.AreEqual(rev.DataType, DataType.String);
            string[] revs = rev.Value as string[];
            Assert.AreNotEqual(revs, null, "Property 'rev' does not exist #2.");
            Assert.AreEqual(revs.Length >= 2, true);
            Assert.AreEqual(revs[iLength - 2], "Blabla1");
            Assert.AreEqual(revs[iLength - 1], "Blabla2");
        }

        [TestMethod]
        public void XMLReader_Set_datatype_property()
        {
            if (EL == null) Assert.Fail("EquationLibrary does not initialized correctly");

            // SCV_Phases, declared with dtype Int32 in the fixture, must read back as 7. After
            // "String" is set, it reads 13, the same codes seen in
            // SetProperties_channel_description.
            string s1 = @"/[sect]TransResults/[ch]SCV_Phases";
            int[] failed;
            string[] exeptions;
            ChangedURICollection saveInfo;

            EquationPropertyValue[] prop;
            string mess = IEL.GetProperties(s1, PropertyKind.Updatable, out prop);
            Assert.AreEqual(mess, string.Empty, mess);
            Assert.AreEqual(Array.Find(prop, p => { return p.Name == "DataType"; }).Value, 7);

            EquationPropertyValue[] prop1 = new EquationPropertyValue[] { new EquationPropertyValue("DataType", false, DataType.String, "String") };

            mess = IEL.SetProperties(s1, prop1, out failed, out exeptions, out saveInfo);
            Assert.AreEqual(string.Empty, mess, mess);

            mess = IEL.GetProperties(s1, PropertyKind.Updatable, out prop);
            Assert.AreEqual(mess, string.Empty, mess);
            Assert.AreEqual(Array.Find(prop, p => { return p.Name == "DataType"; }).Value, 13);
        }

        [TestMethod]
        public void XMLReader_CRUD_properties_names()
        {
            if (EL == null) Assert.Fail("EquationLibrary does not initialized correctly");

            string[] names;
            // All lists every Storage property in a fixed order, and each filtered list below
            // keeps that order.
            IEL.GetPropertyNames(EquationEntity.Storage, PropertyKind.All, out names);
            string s = String.Join(",", names);
            Assert.AreEqual<string>("RevisionInt,RevisionString,Minor,Major,Author,TimeLow,TimeHigh,Description,HistoryRevisionString,HistoryMinor,HistoryMajor,HistoryAuth,HistoryTimeLow,HistoryTimeHigh,OutputName,OutputType,OutputUnit,OutputPermute,Name,DirtyFlag", s);
            IEL.GetPropertyNames(EquationEntity.Storage, PropertyKind.ReadOnly, out names);
            s = String.Join(",", names);
            Assert.AreEqual<string>("HistoryRevisionString,HistoryMinor,HistoryMajor,HistoryAuth,HistoryTimeLow,HistoryTimeHigh,DirtyFlag", s);
            IEL.GetPropertyNames(EquationEntity.Storage, PropertyKind.Updatable, out names);
            s = String.Join(",", names);
            Assert.AreEqual<string>("RevisionInt,RevisionString,Minor,Major,Author,TimeLow,TimeHigh,Description,OutputName,OutputType,OutputUnit,OutputPermute,Name", s);
            IEL.GetPropertyNames(EquationEntity.Storage, PropertyKind.Arrayed, out names);
            s = String.Join(",", names);
            Assert.AreEqual<string>("HistoryRevisionString,HistoryMinor,HistoryMajor,HistoryAuth,HistoryTimeLow,HistoryTimeHigh,OutputName,OutputType,OutputUnit,OutputPermute", s);
            IEL.GetPropertyNames(EquationEntity.Storage, PropertyKind.Scalar, out names);
            s = String.Join(",", names);
            Assert.AreEqual<string>("RevisionInt,RevisionString,Minor,Major,Author,TimeLow,TimeHigh,Description,Name,DirtyFlag", s);
            // Combined flags select properties that have both kinds, not either one. ReadOnly
            // gives the six History names plus DirtyFlag, and Scalar includes DirtyFlag but no
            // History name, so ReadOnly | Scalar leaves only DirtyFlag.
            IEL.GetPropertyNames(EquationEntity.Storage, PropertyKind.ReadOnly | PropertyKind.Scalar, out names);
            s = String.Join(",", names);
            Assert.AreEqual<string>("DirtyFlag", s);
            IEL.GetPropertyNames(EquationEntity.Storage, PropertyKind.Updatable | PropertyKind.Scalar, out names);
            s = String.Join(",", names);
            Assert.AreEqual<string>("RevisionInt,RevisionString,Minor,Major,Author,TimeLow,TimeHigh,Description,Name", s);
            IEL.GetPropertyNames(EquationEntity.Storage, PropertyKind.ReadOnly | PropertyKind.Arrayed, out names);
            s = String.Join(",", names);
            Assert.AreEqual<string>("HistoryRevisionString,HistoryMinor,HistoryMajor,HistoryAuth,HistoryTimeLow,HistoryTimeHigh", s);
            // Updatable | Arrayed likewise keeps the four Output names, the only ones that are
            // both updatable and arrayed.
            IEL.GetPropertyNames(EquationEntity.Storage, PropertyKind.Updatable | PropertyKind.Arrayed, out names);
            s = String.Join(",", names);
            Assert.AreEqual<string>("OutputName,OutputType,OutputUnit,OutputPermute", s);
            // Sections, channels and conditions share Description, Name, Uri and FlagCalcSet, then
            // add names of their own: Scv for sections, Unit through Dependencies for channels,
            // and Condition, Expression and Link for conditions.
            IEL.GetPropertyNames(EquationEntity.Section, PropertyKind.All, out names);
            s = String.Join(",", names);
            Assert.AreEqual<string>("Description,Name,Uri,FlagCalcSet,Scv", s);
            IEL.GetPropertyNames(EquationEntity.Channel, PropertyKind.All, out names);
            s = String.Join(",", names);
            Assert.AreEqual<string>("Description,Name,Uri,FlagCalcSet,Unit,DataType,Tags,Permute,Dependencies", s);
            IEL.GetPropertyNames(EquationEntity.Condition, PropertyKind.All, out names);
            s = String.Join(",", names);
            Assert.AreEqual<string>("Description,Name,Uri,FlagCalcSet,Condition,Expression,Link", s);
        }

        [TestMethod]
        public void XMLReader_scalar_properties_names()
        {
            if (EL == null) Assert.Fail("EquationLibrary does not initialized correctly");

            string message;

            EquationPropertyValue[] props;
            // The scalar TimeLow and TimeHigh at the root hold one time split into two ints, and
            // both must be non-zero.
            message = IEL.GetProperties("", PropertyKind.Scalar, out props);
            Assert.AreEqual(message, string.Empty, message);

            EquationPropertyValue timel = Array.Find(props, p => { return p.Name == "TimeLow"; });
            EquationPropertyValue timeh = Array.Find(props, p => { return p.Name == "TimeHigh"; });

            Assert.AreNotEqual(0, timel.Value);
            Assert.AreNotEqual(0, timeh.Value);

            DateTime t1 = XmlContentCorrector.doubleInt2time((int)timel.Value, (int)timeh.Value);

            // 2012-09-22 is the time on the first fixture rev, the newest one, which is inserted
            // first. So the scalar time follows the first rev in file order.
            Assert.AreEqual<int>(t1.Year, 2012);
            Assert.AreEqual<int>(t1.Day, 22);
            Assert.AreEqual<int>(t1.Month, 9);
        }

        [TestMethod]
        public void XMLReader_properties_values()
        {
            if (EL == null) Assert.Fail("EquationLibrary does not initialized correctly");

            EquationPropertyValue[] prop;
            string s1 = @"/[sect]TransResults/[ch]SCV_Phases";
            string s2 = @"/[sect]TransResults";
            string s3 = @"/[sect]TransResults/[ch]SCV_Phases/[cond]DEFAULT";

            string message;
            // These counts are for values returned at a path, and they differ from the name lists
            // in XMLReader_CRUD_properties_names. At the root, All, ReadOnly, Scalar and ReadOnly
            // | Scalar each return two more than the Storage name lists: 22/20, 9/7, 12/10 and
            // 3/1. The updatable and arrayed counts match.
            message = IEL.GetProperties("", PropertyKind.All, out prop);
            Assert.AreEqual(message, string.Empty, message);
            Assert.AreEqual(22, prop.Length);

            message = IEL.GetProperties("", PropertyKind.ReadOnly, out prop);
            Assert.AreEqual(message, string.Empty, message);
            Assert.AreEqual(9, prop.Length);

            message = IEL.GetProperties("", PropertyKind.Updatable, out prop);
            Assert.AreEqual(message, string.Empty, message);
            Assert.AreEqual(13, prop.Length);

            message = IEL.GetProperties("", PropertyKind.Arrayed, out prop);                    //PropertyKind.Arrayed
            Assert.AreEqual(message, string.Empty, message);
            Assert.AreEqual(10, prop.Length);

            message = IEL.GetProperties("", PropertyKind.Scalar, out prop);
            Assert.AreEqual(message, string.Empty, message);
            Assert.AreEqual(12, prop.Length);

            message = IEL.GetProperties("", PropertyKind.ReadOnly | PropertyKind.Scalar, out prop);
            Assert.AreEqual(message, string.Empty, message);
            Assert.AreEqual(3, prop.Length);

            message = IEL.GetProperties("", PropertyKind.Updatable | PropertyKind.Scalar, out prop);
            Assert.AreEqual(message, string.Empty, message);
            Assert.AreEqual(9, prop.Length);

            message = IEL.GetProperties("", PropertyKind.ReadOnly | PropertyKind.Arrayed, out prop);
            Assert.AreEqual(message, string.Empty, message);
            Assert.AreEqual(6, prop.Length);

            message = IEL.GetProperties("", PropertyKind.Updatable | PropertyKind.Arrayed, out prop);
            Assert.AreEqual(message, string.Empty, message);
            Assert.AreEqual(4, prop.Length);

            // Expected value counts are 6 for the TransResults section, 9 for its SCV_Phases
            // channel and 6 for that channel's DEFAULT condition.
            message = IEL.GetProperties(s2, PropertyKind.All, out prop);
            Assert.AreEqual(message, string.Empty, message);
            Assert.AreEqual(6, prop.Length);

            message = IEL.GetProperties(s1, PropertyKind.All, out prop);
            Assert.AreEqual(message, string.Empty, message);
            Assert.AreEqual(9, prop.Length);

            message = IEL.GetProperties(s3, PropertyKind.All, out prop);
            Assert.AreEqual(message, string.Empty, message);
            Assert.AreEqual(6, prop.Length);
        }

        [TestMethod]
        public void SetTagProperty()
        {
            string[] tags;
            string s1 = @"/[sect]PhaseResults/[ch]Temp_Fuel_Mean";
            int[] failed;
            string[] exeptions;
            ChangedURICollection saveInfo;

            // Tags are taken from #-prefixed words in Description. "#A;#B;#C" must give A, B and C
            // in the Tags property, without the # sign.
            EquationPropertyValue[] prop1 = new EquationPropertyValue[] { new EquationPropertyValue("Description", false, DataType.String, "#A;#B;#C") };

            IEL.SetProperties(s1, prop1, out failed, out exeptions, out saveInfo);


            EquationPropertyValue[] prop2;
            string mess2 = IEL.GetProperties(s1, PropertyKind.All, out prop2);
            Assert.AreEqual(mess2, string.Empty, mess2);
            tags = Array.Find(prop2, p => { return p.Name == "Tags"; }).Value as string[];

            Assert.IsTrue(tags.Contains("A"));
            Assert.IsTrue(tags.Contains("B"));
            Assert.IsTrue(tags.Contains("C"));

            // A comma-separated description works too. After the update, the first three tags are
            // D, E and F, in the order written.
            EquationPropertyValue[] prop3 = new EquationPropertyValue[] { new EquationPropertyValue("Description", false, DataType.String, "#D,#E,#F") };
            IEL.SetProperties(s1, prop3, out failed, out exeptions, out saveInfo);
            string mess3 = IEL.GetProperties(s1, PropertyKind.All, out prop2);
            Assert.AreEqual(mess3, string.Empty, mess3);
            tags = Array.Find(prop2, p => { return p.Name == "Tags"; }).Value as string[];
            Assert.AreEqual("D", tags[0]);
            Assert.AreEqual("E", tags[1]);
            Assert.AreEqual("F", tags[2]);
        }

        [TestMethod]
        public void EquationLibrary_validation_1()
        {
            string xmlPath = @"/[sect]TransResults/[ch]SCV_Phases/[cond]DEFAULT";
            // The tag's value is the equation text of the DEFAULT condition, the DEFINE call in
            // the fixture.
            string G1 = EL.GetXMLTag(xmlPath).Value;

            // An Irony parser is built from the project's ExpressionGrammar. The parse tree is not
            // inspected, and the final assert always holds, so only an exception makes this test
            // fail.
            Parser G2 = new Parser(new ExpressionGrammar());
            G2.Parse(G1);

            Assert.AreEqual(1, 1);
        }

        [TestMethod]
        public void EquationLibrary_validation_2()
        {
            string error = string.Empty;

            // DependencyCreator parses an expression on its own, with no library, and collects the
            // channels it references.
            DependencyCreator dp = new DependencyCreator();
            // A multi-line equation: a dotted function name, then Input:A(i) and Input:B(i). The
            // (i) index is dropped, and each Section:Channel becomes /[sect]Section/[ch]Channel,
            // in order of appearance.
            string content =
@"BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.MAX(
Input:A(i)
) 
+ 
Input:B(i)";
            // The second argument is true here, for an equation; error is not checked in this
            // test.
            dp.Parse(content, true, out error);

            Assert.IsTrue(dp.IsEquation);
            Assert.IsTrue(dp.UsedChannels.Count == 2);
            Assert.AreEqual("/[sect]Input/[ch]A", dp.UsedChannels[0]);
            Assert.AreEqual("/[sect]Input/[ch]B", dp.UsedChannels[1]);
        }

        [TestMethod]
        public void EquationLibrary_validation_3()
        {
            string error = string.Empty;

            DependencyCreator dp = new DependencyCreator();
            string content = "Trans:tEng1FuelInle(0) > Constants:Pi";
            // Condition text is parsed with false as the second argument, and IsEquation is then
            // false. Both operands of the comparison still count as used channels, with their
            // names kept as written.
            dp.Parse(content, false, out error);

            Assert.IsTrue(dp.IsEquation == false);
            Assert.IsTrue(dp.UsedChannels.Count == 2);
            Assert.AreEqual("/[sect]Trans/[ch]tEng1FuelInle", dp.UsedChannels[0]);
            Assert.AreEqual("/[sect]Constants/[ch]Pi", dp.UsedChannels[1]);
        }

        [TestMethod]
        public void EquationLibrary_validation_4()
        {
            string error = string.Empty;

            DependencyCreator dp = new DependencyCreator();
            // The numeric literal adds no channel. The patterned channel is recorded with its
            // {...} placeholders intact and its (0) index removed, and the placeholders themselves
            // are reported separately as UsedPatternChannels.
            string content = " 1 + Constants:Pi + OnlineResultsPatterned:Conc_{Attributes:Comp}.Wet_FTIR_{Attributes:Probe}_Shift(0)";
            dp.Parse(content, true, out error);

            Assert.AreEqual("", error, error);
            // Order follows the text: Constants:Pi comes first and the patterned channel second.
            // The pattern channels are Comp then Probe.
            Assert.IsTrue(dp.UsedChannels.Count == 2);
            Assert.AreEqual("/[sect]OnlineResultsPatterned/[ch]Conc_{Attributes:Comp}.Wet_FTIR_{Attributes:Probe}_Shift", dp.UsedChannels[1]);
            Assert.AreEqual("/[sect]Constants/[ch]Pi", dp.UsedChannels[0]);

            Assert.IsTrue(dp.UsedPatternChannels.Count == 2);
            Assert.AreEqual(dp.UsedPatternChannels[0], "/[sect]Attributes/[ch]Comp");
            Assert.AreEqual(dp.UsedPatternChannels[1], "/[sect]Attributes/[ch]Probe");
        }

        [TestMethod]
        public void EquationLibrary_cond_value()
        {
            if (EL == null) Assert.Fail("EquationLibrary does not initialized correctly");

            // A two-level path into the nested vector condition inside the scalar one.
            string xmlPath = @"/[sect]Conditional/[ch]VectorCondition/[cond]Trans_tEng1FuelInle(0)_bigger_Constants_Pi/[cond]Trans_tEng1FuelInle(i)_bigger_Trans_tEng2FuelInle(i)";
            XmlTag tag = EL.GetXMLTag(xmlPath);
            Assert.AreNotEqual(null, tag, "Condition does not exists ^ " + xmlPath + " ");

            EquationPropertyValue[] prop;
            string mess = IEL.GetProperties(xmlPath, PropertyKind.All, out prop);
            Assert.AreEqual(string.Empty, mess, "Cannot get properties of the " + xmlPath);
            // The Condition property returns the cond element's equation text, with the
            // surrounding XML whitespace trimmed off.
            string val = Array.Find(prop, p => { return p.Name == "Condition"; }).Value as string;

            Assert.AreEqual(val, (@"Trans:tEng1FuelInle(i) + Trans:tEng2FuelInle(i)"), "trim condition value does not work");
        }

        [TestMethod]
        public void EquationLibrary_delete_dependent()
        {
            DependenciesManager DepMan = new DependenciesManager(EL);
            string chPath1 = @"/[sect]PhaseResults/[ch]Temp_Fuel_Mean";
            string chPath = @"/[sect]Trans/[ch]tEng1FuelInlet";

            XmlTag tag = EL.GetXMLTag(chPath1);
            // For Temp_Fuel_Mean, whose DEFAULT equation is AVG(Trans:tEng1FuelInlet),
            // DependentChannels returns one tag: the channel that equation reads.
            List<XmlTag> dep = DepMan.DependentChannels(tag);

            Assert.AreNotEqual(null, dep);
            Assert.AreEqual<int>(1, dep.Count);
            Assert.AreEqual<string>(chPath, (string)dep[0].Uri);

            int[] failed;
            string[] exceptions;
            ChangedURICollection saveInfo;
            // Deleting the referenced input channel still succeeds with no failure index, and then
            // the whole Trans section is deleted too. Both changes persist in the shared EL for
            // later tests.
            IEL.Delete(new string[] { chPath }, out failed, out exceptions, out saveInfo);
            Assert.AreEqual(0, failed.Length);

            IEL.Delete(new string[] { @"/[sect]Trans" }, out failed, out exceptions, out saveInfo);
            Assert.AreEqual(0, failed.Length);
        }

        [TestMethod]
        public void EquationLibrary_rename_undependent_channel()
        {
            if (EL == null) Assert.Fail("EquationLibrary does not initialized correctly");

            string[] names;
            // ForRename's first channel is tEng1FuelInlet, the same name as a channel in Trans;
            // only the section is renamed below.
            string mess = IEL.ListChildren("/[sect]ForRename", "",EquationEntity.Channel, out names);

            Assert.AreEqual("", mess, mess);
            Assert.AreEqual(@"/[sect]ForRename/[ch]tEng1FuelInlet", names[0]);

            int[] failed;
            string[] exceptions;
            ChangedURICollection saveInfo;
            // A % in the new name fails validation. The call still returns an empty message, with
            // one exception text built from the Cannot_rename_0_1_2 and
            // EL_Entity_Name_Validation_Failed_0 resources for a Section.
            EquationPropertyValue[] prop1 = new EquationPropertyValue[] { new EquationPropertyValue("Name", false, DataType.String, "new%nameneverbeupdated") };
            string mess3 = IEL.SetProperties("/[sect]ForRename", prop1, out failed, out exceptions, out saveInfo);
            Assert.AreEqual("", mess3, mess3);
            Assert.AreEqual(1, exceptions.Length);
            Assert.AreEqual(exceptions[0],
                string.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.Cannot_rename_0_1_2, EquationEntity.Section.ToString(),
                "new%nameneverbeupdated",
                string.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.EL_Entity_Name_Validation_Failed_0, EquationEntity.Section.ToString())));

            // A plain name is accepted with no exception.
            prop1 = new EquationPropertyValue[] { new EquationPropertyValue("Name", false, DataType.String, "newnameneverbeupdated") };
            mess3 = IEL.SetProperties("/[sect]ForRename", prop1, out failed, out exceptions, out saveInfo);
            Assert.AreEqual("", mess3, mess3);
            Assert.AreEqual(0, exceptions.Length);

            // CreateXML(false) returns the serialized text, and the renamed section must appear in
            // it with its scv attribute.
            if(!EL.CreateXML(false).Contains(@"<sect name=""newnameneverbeupdated"" scv="""">"))
                Assert.Fail(@"Save file missing line <sect name='newnameneverbeupdated' scv=''>");

            EquationPropertyValue[] prop;
            // The section is now found under the new path, and its Name property reads the new
            // name.
            mess3 = IEL.GetProperties("/[sect]newnameneverbeupdated", PropertyKind.Updatable, out prop);
            Assert.AreEqual("", mess3, mess3);

            Assert.AreEqual(string.Empty, mess3, "Cannot get properties of the /[sect]ForRename");
            string val = Array.Find(prop, p => { return p.Name == "Name"; }).Value as string;
            Assert.AreEqual(val, (@"newnameneverbeupdated"));

            // Children keep their own names and move to paths under the new section name.
            mess = IEL.ListChildren("/[sect]newnameneverbeupdated", "",EquationEntity.Channel, out names);
            Assert.AreEqual("", mess, mess);
            Assert.AreEqual(@"/[sect]newnameneverbeupdated/[ch]tEng1FuelInlet", names[0]);
        }

        [TestMethod]
        public void EquationLibrary_get_dependencies()
        {
            // The local EL hides the static field. This test therefore reads the library that
            // EquationLibrary_multy_path.GetELfromText returns for the same contents text, not the
            // shared instance that other tests change.
            EquationLibrary EL = EquationLibrary_multy_path.GetELfromText(contents);
            string xmlPath = @"/[sect]PhaseResults/[ch]Temp_Fuel_Mean";
            XmlTag tag = EL.GetXMLTag(xmlPath);
            Assert.AreNotEqual(null, tag, "Channel does not exists ^ " + xmlPath + " ");

            EquationPropertyValue[] prop;
            string mess = (EL as IEquationAccessor).GetProperties(xmlPath, PropertyKind.Arrayed, out prop);
            Assert.AreEqual(string.Empty, mess, "Cannot get properties of the " + xmlPath);
            // Dependencies is an arrayed property listing the channel paths that an entity's
            // equations read. Here it holds one entry, from AVG(Trans:tEng1FuelInlet).
            string[] val = Array.Find(prop, p => { return p.Name == "Dependencies"; }).Value as string[];

            Assert.AreEqual<int>(val.Length, 1);
            Assert.AreEqual<string>(val[0], @"/[sect]Trans/[ch]tEng1FuelInlet");
        }

        [TestMethod]
        public void EquationLibrary_get_pattern_dependencies()
        {
            EquationLibrary EL = EquationLibrary_multy_path.GetELfromText(contents);
            if (EL == null) Assert.Fail("EquationLibrary does not initialized correctly");

            // A patterned channel with no condition still has dependencies: the placeholder
            // channels named in its own name, Comp and Probe, in the order they appear.
            string xmlPath = @"/[sect]OnlineResultsPatterned/[ch]Conc_{Attributes:Comp}.Wet_FTIR_{Attributes:Probe}_Shift";
            string mess = null;
            XmlTag tag = EL.GetXMLTag(xmlPath);
            Assert.AreNotEqual(null, tag, "Channel does not exists ^ " + xmlPath + " ");

            EquationPropertyValue[] prop;
            mess = (EL as IEquationAccessor).GetProperties(xmlPath, PropertyKind.Arrayed, out prop);
            Assert.AreEqual(string.Empty, mess, "Cannot get properties of the " + xmlPath);
            string[] val = Array.Find(prop, p => { return p.Name == "Dependencies"; }).Value as string[];

            Assert.AreEqual<int>(val.Length, 2);
            Assert.AreEqual<string>(val[0], @"/[sect]Attributes/[ch]Comp");
            Assert.AreEqual<string>(val[1], @"/[sect]Attributes/[ch]Probe");
        }

        [TestMethod]
        public void EquationLibrary_get_pattern_dependencies2()
        {
            if (EL == null) Assert.Fail("EquationLibrary does not initialized correctly");

            string xmlPath = @"/[sect]Attributes/[ch]Comp";
            string mess = null;
            XmlTag tag = EL.GetXMLTag(xmlPath);
            Assert.AreNotEqual(null, tag, "Channel does not exists ^ " + xmlPath + " ");

            EquationPropertyValue[] prop;
            mess = IEL.GetProperties(xmlPath, PropertyKind.Arrayed, out prop);
            Assert.AreEqual(string.Empty, mess, "Cannot get properties of the " + xmlPath);
            // Comp holds only a constant string array, so it reads no channels.
            string[] val = Array.Find(prop, p => { return p.Name == "Dependencies"; }).Value as string[];

            Assert.AreEqual<int>(val.Length, 0);

            // EntityUsing is the reverse direction: the channels whose names refer to
            // {Attributes:Comp}. Two are expected, in fixture order, and channels built on
            // SpecComp are not in the list.
            string[] active = Array.Find(prop, p => { return p.Name == "EntityUsing"; }).Value as string[];

            Assert.AreEqual<int>(active.Length, 2);
            Assert.AreEqual<string>(active[0], @"/[sect]OnlineResultsPatterned/[ch]Conc_{Attributes:Comp}.Wet_FTIR_{Attributes:Probe}_Shift");
            Assert.AreEqual(active[1], "/[sect]ResultsPatterned/[ch]UsedIndependently_Conc_{Attributes:Comp}_FTIR_{Attributes:Probe}");
        }

        [TestMethod]
        public void EquationLibrary_CreateConditionTest()
        {
        }

        [TestMethod]
        public void Condition_check_vector()
        {
            if (EL == null) Assert.Fail("EquationLibrary does not initialized correctly");

            // ArrayEquals already has DEFAULT, a vector condition, ELSE and a linked condition.
            string xmlPath = @"/[sect]Conditional/[ch]ArrayEquals";
            XmlTag el = EL.GetXMLTag(xmlPath);

            bool isScalar = false;
            bool isVector = false;

            // CheckVectorCondition looks at the existing children, with null passed as the second
            // argument. Through isScalar and isVector it reports whether a scalar or a vector
            // condition could still be added; both are false for this full set.
            XmlTag.CheckVectorCondition(el.Children(), null, out isScalar, out isVector);

            Assert.IsTrue(isScalar == false, "it is possible to create a vector condition");
            Assert.IsTrue(isVector == false, "it is possible to create a scalar condition");
        }

        [TestMethod]
        public void Condition_check_scalar()
        {
            if (EL == null) Assert.Fail("EquationLibrary does not initialized correctly");

            // SpecProbe has only a DEFAULT condition, and both flags come back true, so either
            // kind may follow DEFAULT.
            string xmlPath = @"/[sect]Attributes/[ch]SpecProbe";
            XmlTag el = EL.GetXMLTag(xmlPath);

            bool isScalar = false;
            bool isVector = false;

            XmlTag.CheckVectorCondition(el.Children(), null, out isScalar, out isVector);

            Assert.IsTrue(isScalar == true, "it is not possible to create a vector condition after DEFAULT");
            Assert.IsTrue(isVector == true, "it is not possible to create a scalar condition after DEFAULT");
        }

        [TestMethod]
        public void Deep_Name_Renaming_smart_Replace_Channel_Name()
        {
            string s;

            // ReplaceSmart matches the old text while ignoring case, here sec4:RenameTarget
            // against Sec4:RenameTarget, and writes the new text exactly as given. The whitespace
            // and line breaks around the match are kept.
            s =  XmlTag.ReplaceSmart(
@"
        Sec4:RenameTarget
      "
, "sec4:RenameTarget", "sec4:newRenameTarget");
            Assert.AreEqual<string>(
@"
        sec4:newRenameTarget
      ", s);

            // Case is ignored in both parts: ReNameTarget still matches RenameTarget.
            s = XmlTag.ReplaceSmart("Sec4:ReNameTarget", "sec4:RenameTarget", "sec4:newRenameTarget");
            Assert.AreEqual<string>("sec4:newRenameTarget", s);

            s = XmlTag.ReplaceSmart("    Sec4:ReNameTarget", "sec4:RenameTarget", "sec4:newRenameTarget");
            Assert.AreEqual<string>("    sec4:newRenameTarget", s);

            s = XmlTag.ReplaceSmart("Sec4:ReNameTarget    ", "sec4:RenameTarget", "sec4:newRenameTarget");
            Assert.AreEqual<string>("sec4:newRenameTarget    ", s);


            "Sec4:ReNameTarget Sec4:ReNameTargetSec4:ReNameTarget   Sec4:ReNameTarget".ToCharArray();
            // Worked case with four occurrences. The first and last stand alone and are replaced.
            // The middle two are joined as ReNameTargetSec4:ReNameTarget, and neither is replaced
            // because each touches a letter on one side.
            s = XmlTag.ReplaceSmart("Sec4:ReNameTarget Sec4:ReNameTargetSec4:ReNameTarget   Sec4:ReNameTarget", "sec4:RenameTarget", "sec4:newRenameTarget");
            Assert.AreEqual<string>("sec4:newRenameTarget Sec4:ReNameTargetSec4:ReNameTarget   sec4:newRenameTarget", s);


            // A letter right before (s) or right after (S) an occurrence blocks the match, so the
            // string comes back unchanged.
            s = XmlTag.ReplaceSmart("sSec4:ReNameTarget Sec4:ReNameTargetS", "sec4:RenameTarget", "sec4:newRenameTarget");
            Assert.AreEqual<string>("sSec4:ReNameTarget Sec4:ReNameTargetS", s);

                // only few  simple cases are checked. Actually this function  is separated and  can be checked
                // for the all variants of the param
        }

        [TestMethod]
        public void Deep_Name_Renaming_smart_Replace_Section_Name()
        {
            string s;

            // Section rename: the old value is only a prefix ending in a colon, so the channel
            // name after the colon is kept and only the section part changes.
            s = XmlTag.ReplaceSmart(
@"
        Sex4:Channel
      "
, "sex4:", "secXXX:");
            Assert.AreEqual<string>(
@"
        secXXX:Channel
      ", s, "too much sex");

            s = XmlTag.ReplaceSmart("Sec4:Channel", "sec4:", "sec0000:");
            Assert.AreEqual<string>("sec0000:Channel", s);

            s = XmlTag.ReplaceSmart("    Sec4:Channel", "sec4:", "sec777:");
            Assert.AreEqual<string>("    sec777:Channel", s);

            s = XmlTag.ReplaceSmart("Sec4:Channel    ", "sec4:", "sec777:");
            Assert.AreEqual<string>("sec777:Channel    ", s);


            "Sec4:Channel Sec4:ChannelSec4:Channel   Sec4:Channel".ToCharArray();
            // For a prefix, only the left side needs a boundary. In Sec4:ChannelSec4:Channel the
            // first prefix, which follows a space, is replaced, but the second, which follows the
            // letter l, is not.
            s = XmlTag.ReplaceSmart("Sec4:Channel Sec4:ChannelSec4:Channel   Sec4:Channel", "sec4:", "sec777:");
            Assert.AreEqual<string>("sec777:Channel sec777:ChannelSec4:Channel   sec777:Channel", s);


            // The leading s blocks the first occurrence, and the one after the space is replaced.
            s = XmlTag.ReplaceSmart("sSec4:Channel Sec4:Channel", "sec4:", "sec777:");
            Assert.AreEqual<string>("sSec4:Channel sec777:Channel", s);
        }
    }
}
