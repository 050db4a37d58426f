/*
 * Exercises the change reports an equation library returns when its tree of sections, channels and
 * conditions is edited. Each accessor test parses one of two embedded XML texts into a library,
 * makes one delete, property update, rename or reparent through IEquationAccessor, and compares
 * the returned ChangedURICollection, flattened by ChangedUrisToText, with an exact expected
 * listing. The comparison is plain string equality, so the order of lines, repeated lines and the
 * final line break all count. Most tests then read the library-level properties and expect
 * DirtyFlag to be true. The last two tests skip the accessor and check that a pattern rename
 * rewrites dependent names and equations in the object model, and that dependencies on channels
 * not yet created resolve once those channels are added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using BRARANIX.LabCalc.Equation.Library;
using BRARANIX.LabCalc.Equation.Library.DataModel;
using BRARANIX.LabCalc.Equation.Library.Storage;
using BRARANIX.LabCalc.TestData.Cache;
using BRARANIX.LabCalc.TestData.DataModel;

namespace BRARANIX.LabCalc.Equation
{
    #region Unit tests

    /// <summary>
    /// Test class whose only fields are the two XML texts, which are assigned once and only read.
    /// Each test parses its own library from one of them instead of sharing an instance. The
    /// expected listings depend on the exact contents of those texts: adding, removing or
    /// reordering any section, channel or condition that references an edited entity changes which
    /// URIs appear, or their order, and breaks the string comparisons.
    /// </summary>
    [TestClass]
    public class EquationLibrary_Event
    {
        #region Additional test attributes

        /// <summary>
        /// MSTest runs a [TestInitialize] method before every test method. The parser factory on
        /// the Core singleton is therefore constructed again before each test loads a library from
        /// text.
        /// </summary>
        [TestInitialize()]
        public void Init()
        {
            // Passes null as the only argument and relies on whatever default that gives.
            // Core.Instance is the same object later passed to EquationStorage.GetEquationStorage
            // and EquationStorageEntity.GetInstanceByUri, so those lookups use the factory set up
            // here.
            LabCalc.Environment.Core.Instance.ConstructExpressionParserFactory(null);
        }

        #endregion

        /// <summary>
        /// Turns a change collection into one line per entry: the URI before the edit, " ---&gt; ",
        /// the URI after it, then Environment.NewLine. In the expected listings an entity that is
        /// only affected maps to itself, and a removed entity maps to "/". For example, deleting
        /// Temp_Fuel_Mean gives the line "/[sect]PhaseResults/[ch]Temp_Fuel_Mean ---&gt; /". Every
        /// line ends with a line break, including the last, so every expected verbatim string ends
        /// with a break before its closing quote.
        /// </summary>
        private string ChangedUrisToText(Library.Storage.ChangedURICollection changedURICollection)
        {
            // Starts as the empty string, so a null collection or one with no entries gives ""
            // rather than null.
            string text = "";
            // A null collection is treated as a report with no changes instead of throwing. An
            // assertion against a non-empty expected listing then fails and shows the empty value.
            if (changedURICollection != null)
            {
                // Loops over the length of BeforeURIs and reads AfterURIs at the same index, so
                // the two arrays are treated as parallel: entry i of each describes one entity. If
                // AfterURIs were shorter this would throw IndexOutOfRangeException; extra
                // AfterURIs entries are never read.
                for (int i = 0; i < changedURICollection.BeforeURIs.Length; i++)
                {
                    // The separator is a space, "--->" and a space, and each line ends with
                    // Environment.NewLine. The verbatim expected strings hold whatever line breaks
                    // the source file has, so the comparisons match only where those breaks equal
                    // Environment.NewLine on the machine running the tests.
                    text = text + changedURICollection.BeforeURIs[i] + " ---> " + changedURICollection.AfterURIs[i] + System.Environment.NewLine;
                }
            }
            // Callers pass this value as the first argument of Assert.AreEqual. MSTest labels that
            // argument "Expected" in failure messages, so on a mismatch the computed listing is
            // shown as Expected and the literal text as Actual.
            return text;
        }

        #region Tests

        /// <summary>
        /// Library text used by most of the edit tests. Trans holds three input channels with no
        /// conditions. PhaseResults, Arithmetical and Conditional hold channels whose equations or
        /// condition expressions read Trans:tEng1FuelInlet. RenameSCV and RenameTwoChannels name
        /// that channel in their scv attribute, which is why those sections show up in the
        /// listings. Condition URIs use the name attribute as written, e.g.
        /// [cond]Trans_tEng1FuelInle(0)_bigger_Constants_Pi. No listing contains a URI for
        /// Trans:tEng2FuelInle or Trans:tEng1FuelInlet2222, and the ForRename section and the
        /// pattern sections never appear.
        /// </summary>
        private string contentsEvent = @"<?xml version=""1.0"" encoding=""utf-8""?>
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
        BRARANIX.LabCalc.Equation.Math.Native.NumericFuncs.MAX(Trans:tEng2FuelInlet) + BRARANIX.LabCalc.Equation.Math.Native.NumericFuncs.MAX(Trans:tEng2FuelInlet) + Trans:tEng1FuelInlet2222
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
      <desc>This channel represents ABS(tEng1FuelInlet) * PI channels.</desc>
      <cond exp="""" name=""empty"" link="""">
        <desc>ABS(Trans:tEng1FuelInlet)*PI equation.</desc>
        BRARANIX.LabCalc.Equation.Math.Native.NumericFuncs.ABS(Trans:tEng1FuelInlet) * Constants:PI
      </cond>
    </ch>

    <ch name=""FuncArithm""  dtype=""Double"" unit=""ppm"" >
      <desc>This channel represents tEng1FuelInlet * tEng2FuelInle + 2 channels.</desc>
      <cond exp="""" name=""empty"" link="""">
        <desc>tEng1FuelInlet * tEng2FuelInle + 2 equation.</desc>
        Trans:tEng1FuelInlet * Trans:tEng2FuelInle+ 2.00
      </cond>
    </ch>

  </sect>

  <!-- Case to show Conditions. Start:  -->
  <sect name=""Conditional""  scv="""">
    <desc>This sections contains examples of vector and scalar conditions.</desc>

    <ch name=""ArrayEquals""  dtype=""Double"" unit="""" >
      <desc>
        This channel demonstrates how vector condition Trans:tEng1FuelInlet = Trans:tEng2FuelInle works,
        where tEng1FuelInlet and tEng2FuelInle - array(expected size > 0).
      </desc>
      <cond exp=""DEFAULT"" name=""DEFAULT"" link="""">
        <desc>Initial calculation might be empty</desc>
        Trans:tEng1FuelInlet
      </cond>
      <cond exp=""Trans:tEng1FuelInlet(i) = Trans:tEng2FuelInle(i)"" name=""tEng1FuelInlet(i)=tEng2FuelInle(i)"" link="""">
        <desc>Simple vector condition, tEng1FuelInlet and tEng2FuelInle vector array. equation for element is true.</desc>
        Trans:tEng1FuelInlet(i) + Trans:tEng2FuelInle(i)
      </cond>
      <cond exp=""ELSE"" name=""ELSE"" link=""LinkExample"">
        <desc>Example link condition in scope channel.</desc>        
      </cond>
      <cond exp=""LinkExample"" name=""LinkExample"" link="""">
        <desc>Simple vector condition, Trans:tEng1FuelInlet and Trans:tEng2FuelInle vector array. equation for element is false.</desc>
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
        This channel demonstrates how vector condition tEng1FuelInlet > tEng2FuelInle works,
        where tEng1FuelInlet, tEng2FuelInle - vectors.
      </desc>
      <cond exp=""Trans:tEng1FuelInlet(0) > Constants:Pi"" name=""Trans_tEng1FuelInle(0)_bigger_Constants_Pi"" link="""">
        <desc>Simple scalar condition, tEng1FuelInlet(0) - input scalar, Pi - constant scalar.</desc>
        <cond exp=""Trans:tEng1FuelInlet(i) > Trans:tEng2FuelInle(i)"" name=""Trans_tEng1FuelInle(i)_bigger_Trans_tEng2FuelInle(i)"" link="""">
          <desc>Equation with vector condition.</desc>
          Trans:tEng1FuelInlet(i) + Trans:tEng2FuelInle(i)
        </cond>
        <cond exp=""ELSE"" name=""ELSE"" link="""">
          <desc>Else branch of on-line condition.</desc>
          BRARANIX.LabCalc.Equation.Math.Native.NumericFuncs.ABS(Trans:tEng1FuelInlet(i)) - Trans:tEng2FuelInle(i)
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
    <ch name=""SCV_Cycles""  dtype=""Int32"" unit=""-"" >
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
        /// Larger library used by the pattern-rename tests. Many channel names embed a braced
        /// reference such as
        /// Conc.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}, and
        /// many equations repeat it. Renaming PatternVectors:MeasuredModalComponents therefore has
        /// to rewrite names and equation text across Continuous, ContinuousResults, the mode, cycle
        /// and phase result sections and TestResults. The section control sections chain through
        /// scv attributes: Mode reads SectionControlContinuous:ModeID, Cycle reads
        /// SectionControlMode:CycleID, Phase reads SectionControlCycle:PhaseID, and Test reads
        /// SectionControlPhase:TestID.
        /// </summary>
        private string contentsChassisDynoEU_CalcSet = @"<!-- Rule1. Attributes always must be available even if they are equal to """" but tag attributes can be missing -->
<!-- Rule2. If the channel is a leaf then the DB look up is a must.  -->
<!-- Rule3. The condition name is auto-generated from the exp attribute. Full name is channel->cond->cond... -->
<!--   There is a hash function, calculating cond.name from the value of exp attribute: 
          2) exp=""ValidIdentifierForFileOS"" -> name=""ValidIdentifierForFileOS"". For example, exp=""Default"" -> name = ""Default""
          3) cond = ""NotValidIdentifierForFileOS"" -> name=""Escaped(NotValidIdentifierForFileOS)""
          For example, exp=""Input:C(0) > Constants:Zero"" -> name=""Input_C(0)_bigger_Constants_Zero""
          For example, exp=""Input:D = &quot;EPA&quot; Or Input:D(0)=&quot;CARB&quot;"" -> name=""Input_D_=_'EPA'_Or_Input_D(0)_=_'CARB'""
-->

<!-- Rule4. The fully qualified name of functions are to be used in XML like BRARANIX.LabCalc.Equation.Math.Native.NumericFuncs.INTEG(Input:A, Input:Duration). -->
<!--   But the short name appears in UI and compiled code if the default name space (Native/Custom) is used. if the same full -->
<!--   function name is used then warning message and assembly with higher version/later time stamp is used-->
<!-- Rule5. The name of the calcset definition is the name of the calcset file and not the csd.name attribute -->

<!-- think about integer enumerations for patmeth and dtype to have  smaller footprint -->
<elf>
  <desc>This calculation is restricted analogue of real CS.xml. Designed for testing.</desc>

  <revs>
    <rev major=""1"" minor=""3""  rev=""Created everything anew."" auth=""Alex Miller"" time=""2017-10-22T09:35:12"" />
    <rev major=""1"" minor=""2""  rev=""Lost all content."" auth=""Alex Miller"" time=""2018-01-01T09:35:12"" />
    <rev major=""1"" minor=""1""  rev=""Making some changes."" auth=""Sam Carter"" time=""2017-10-22T09:35:12"" />
    <rev major=""1"" minor=""0""  rev=""Product owner create this content."" auth=""Pat Jordan"" time=""2017-08-12T09:35:12"" />
  </revs>

<sect name=""Constants"" scv="""">
    <desc>This section contains scalar constants to be used in calculations, like densities, conversion factors,...</desc>
    <!--Place the channels which belong to this section here:-->

    <ch name=""Density.HC""  dtype=""Double"" unit=""g/l"" >
      <desc>Density of Propane at 20degC and 1014mBar</desc>
      <cond exp=""ELSE"" name=""ELSE"" link="""">
        <desc>Default density</desc>
        0.5768
      </cond>
    </ch>

    <ch name=""Density.CH4""  dtype=""Double"" unit=""g/l"" >
      <desc>Density of Methane at 20degC and 1014mBar</desc>
      <cond exp=""ELSE"" name=""ELSE"" link="""">
        <desc>Default density</desc>
        0.6672
      </cond>
    </ch>

    <ch name=""Density.NOX""  dtype=""Double"" unit=""g/l"" >
      <desc>Density of Nitrogene Dioxyde at 20degC and 1014mBar</desc>
      <cond exp=""ELSE"" name=""ELSE"" link="""">
        <desc>Default density</desc>
        1.913
      </cond>
    </ch>

    <ch name=""Density.NO""  dtype=""Double"" unit=""g/l"" >
      <desc>Density of Nitrogene Monoxyde at 20degC and 1014mBar</desc>
      <cond exp=""ELSE"" name=""ELSE"" link="""">
        <desc>Default density</desc>
        1.913
      </cond>
    </ch>

    <ch name=""Density.CO""  dtype=""Double"" unit=""g/l"" >
      <desc>Density of Carbon Monoxyde at 20degC and 1014mBar</desc>
      <cond exp=""ELSE"" name=""ELSE"" link="""">
        <desc>Default density</desc>
        1.164
      </cond>
    </ch>

    <ch name=""Density.CO2""  dtype=""Double"" unit=""g/l"" >
      <desc>Density of Carbon Dioxyde at 20degC and 1014mBar</desc>
      <cond exp=""ELSE"" name=""ELSE"" link="""">
        <desc>Default density</desc>
        1.830
      </cond>
    </ch>

    <ch name=""StringListSepartor""  dtype=""String"" unit="""" >
      <desc>The separtion character of String-Lists</desc>
      <cond exp=""ELSE"" name=""ELSE"" link="""">
        <desc>Default character</desc>
        "",""
      </cond>
    </ch>
    <ch name=""ScanInterval""  dtype=""Double"" unit=""s"" >
      <desc>The interval between 2 subsequent samples of continuous data items</desc>
      <cond exp=""ELSE"" name=""ELSE"" link="""">
        <desc>Default value</desc>
        0.1
      </cond>
    </ch>

    <ch name=""ResponseFactor.CH4""  dtype=""Double"" unit=""1"" >
      <desc>The response factor of Cutter FID</desc>
      <cond exp=""ELSE"" name=""ELSE"" link="""">
        <desc>Default value</desc>
        1
      </cond>
    </ch>

    <ch name=""Numerator.DilFactor.Fuel""  dtype=""Double"" unit=""1"" >
      <desc>The numerator for DF calculation, derived from test fuel coefficients</desc>
      <cond exp=""ELSE"" name=""ELSE"" link="""">
        <desc>Default value</desc>
        100*(Properties:Coefficient.Fuel.Cx /(Properties:Coefficient.Fuel.Cx + Properties:Coefficient.Fuel.Hy /2+3.76*(Properties:Coefficient.Fuel.Cx +Properties:Coefficient.Fuel.Hy /4-Properties:Coefficient.Fuel.Oz /2)))
      </cond>
    </ch>
	
	<ch name=""Numerator.Power.Base""  dtype=""Double"" unit="""" >
      <desc>Power base</desc>
      <cond exp=""ELSE"" name=""ELSE"" link="""">
        <desc>Default value</desc>
        10
      </cond>
    </ch>
    
    <ch name=""Density.{PatternVectors:MeasuredModalComponents}"" patmeth=""Permute.All"" dtype=""Double"" unit=""g/l"" >
      <desc>Dummy channel to bypass current compiler inconvenience regarding patterned equations</desc>
      <cond exp=""DEFAULT"" name=""DEFAULT"" link="""">
        <desc>Default density</desc>
        1
      </cond>
    </ch>

    <ch name=""Density.{PatternVectors:MeasuredPhaseComponents}"" patmeth=""Permute.All"" dtype=""Double"" unit=""g/l"" >
      <desc>Dummy channel to bypass current compiler inconvenience regarding patterned equations</desc>
      <cond exp=""DEFAULT"" name=""DEFAULT"" link="""">
        <desc>Default density</desc>
        1
      </cond>
    </ch>	
	
  </sect>

  <!--
*******************************************************************************************************************************************
                    Definition of test property section
******************************************************************************************************************************************* 
-->
  <sect name=""Properties"" scv="""">
    <desc>Test properties, imported from the header section of the DAT files</desc>

    <ch name=""TestDescription""  dtype=""String"" unit="""" >
      <desc>A free descriptional text of this test</desc>
    </ch>

    <ch name=""TestType""  dtype=""String"" unit="""" >
      <desc>A descriptive name of the test</desc>
    </ch>

    <ch name=""Legislation""  dtype=""String"" unit="""" >
      <desc>The major legislation under which this test falls, like EPA, EU, JAPAN, CHINA, CARB</desc>
    </ch>

    <ch name=""LegislationGeneration""  dtype=""String"" unit="""" >
      <desc>The specific generation of the major legislation under which this test falls like EU5, EU6, EU6+...</desc>
    </ch>

    <ch name=""Operator""  dtype=""String"" unit="""" >
      <desc>The name of the test cell operator</desc>
    </ch>

    <ch name=""Driver""  dtype=""String"" unit="""" >
      <desc>The name of the driver</desc>
    </ch>

    <ch name=""MeasuredModalComponents""  dtype=""String"" unit="""" >
      <desc>A comma-separated string with the continuous measured components like: HC,CH4,NOX,CO,CO2</desc>
    </ch>

    <ch name=""MeasuredModalProbes""  dtype=""String"" unit="""" >
      <desc>A comma-separated string with the continuous measured probes like: PreCat,MidCat,PostCat,Diluted</desc>
    </ch>

    <ch name=""MeasuredPhaseComponents""  dtype=""String"" unit="""" >
      <desc>A comma-separated string with the phase wise measured components (Bag-Analysis-Components) like: HC,CH4,NOX,CO,CO2</desc>
    </ch>

    <ch name=""TypeOfFuel""  dtype=""String"" unit="""" >
      <desc>A generic fuel type identifier like: DIESEL, GASOLINE, CNG, LPG...</desc>
    </ch>

    <ch name=""Comment""  dtype=""String"" unit="""" >
      <desc>Custom comment for this test</desc>
    </ch>

    <ch name=""Coefficient.Fuel.Cx""  dtype=""Double"" unit=""1"" >
      <desc>Volumetric portion of Carbon within the used fuel</desc>
      <cond exp=""DEFAULT"" name=""DEFAULT"" link="""">
        <desc>Default value</desc>
        1
      </cond>
    </ch>

    <ch name=""Coefficient.Fuel.Hy""  dtype=""Double"" unit=""1"" >
      <desc>Volumetric portion of Hydrogen within the used fuel</desc>
      <cond exp=""DEFAULT"" name=""DEFAULT"" link="""">
        <desc>Default value</desc>
        1
      </cond>
    </ch>

    <ch name=""Coefficient.Fuel.Oz""  dtype=""Double"" unit=""1"" >
      <desc>Volumetric portion of Oxygene within the used fuel</desc>
      <cond exp=""DEFAULT"" name=""DEFAULT"" link="""">
        <desc>Default value</desc>
        1
      </cond>
    </ch>
	
	<ch name=""Time.Recorder.Begin.Abs""  dtype=""Double"" unit=""s"" >
      <desc>The absolute epoch time in fractional seconds since 1/1/1970, when test was started</desc>
      <cond exp=""ELSE"" name=""ELSE"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.MIN(ModeResultsFromContinuous:Time.Recorder.Begin.Abs)
      </cond>
    </ch>
	
	<ch name=""TestName""  dtype=""String"" unit="""" >
      <desc>Full test Name expected from test data </desc>
	  <cond name=""Default_Nothing"" Exp=""Default"" link="""">
        <desc></desc>
        Nothing
      </cond>
    </ch>
	
	<ch name=""Test.FullName""  dtype=""String"" unit="""" >
      <desc>A test full name</desc>
	  <cond exp=""Properties:TestName = Nothing"" name=""Properties_TestName_Nothing"" link="""">
        <desc></desc>
        Properties:Legislation + &quot; &quot; + Properties:LegislationGeneration + &quot; &quot; + Properties:TestType
      </cond>
	  <cond exp=""ELSE"" name=""ELSE"" link="""">
        <desc></desc>
        Nothing
      </cond>
    </ch>
	

  </sect>

  <!--
*******************************************************************************************************************************************
                    Definition of pattern channels section
******************************************************************************************************************************************* 
-->
  <sect name=""PatternVectors"" scv="""">
    <desc>This section contains the calculated pattern vectors</desc>

    <ch name=""MeasuredModalComponents""  dtype=""String"" unit="""" >
      <desc>Channel which defines the continuously measured components for pattern equations</desc>
      <cond exp=""(Properties:MeasuredModalComponents &lt;&gt; Nothing) AND (Properties:MeasuredModalComponents &lt;&gt; &quot;&quot;)"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc>Build valid pattern vector from input property</desc>
        BRARANIX.LabCalc.Equation.Math.Native.String.SPLIT(Properties:MeasuredModalComponents,Constants:StringListSepartor)
      </cond>
      <cond exp=""DEFAULT"" name=""DEFAULT"" link="""">
        <desc>By default the permutation vector is empty</desc>
        {}
      </cond>
    </ch>

    <ch name=""MeasuredModalProbes""  dtype=""String"" unit="""" >
      <desc>Channel which defines the continuously measured sample points for pattern equations</desc>
      <cond exp=""(Properties:MeasuredModalProbes &lt;&gt; Nothing) AND (Properties:MeasuredModalProbes &lt;&gt; &quot;&quot;)"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc>Build valid pattern vector from input property</desc>
        BRARANIX.LabCalc.Equation.Math.Native.String.SPLIT(Properties:MeasuredModalProbes,Constants:StringListSepartor)
      </cond>
      <cond exp=""DEFAULT"" name=""DEFAULT"" link="""">
        <desc>By default the permutation vector is empty</desc>
        {}
      </cond>
    </ch>

    <ch name=""MeasuredPhaseComponents""  dtype=""String"" unit="""" >
      <desc>Channel which defines the phase wise measured components (typically Bag Results) for pattern equations</desc>
      <cond exp=""(Properties:MeasuredPhaseComponents &lt;&gt; Nothing) AND (Properties:MeasuredPhaseComponents &lt;&gt; &quot;&quot;)"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc>Build valid pattern vector from input property</desc>
        BRARANIX.LabCalc.Equation.Math.Native.String.SPLIT(Properties:MeasuredPhaseComponents,Constants:StringListSepartor)
      </cond>
      <cond exp=""DEFAULT"" name=""DEFAULT"" link="""">
        <desc>By default the permutation vector is empty</desc>
        {}
      </cond>
    </ch>

  </sect>

  <!--
*******************************************************************************************************************************************
                    Definition of section control channels, synchronous to Continuous channels
******************************************************************************************************************************************* 
-->

  <sect name=""SectionControlContinuous"" scv="""">
    <desc>This section contains the section control vector channels, synchronous to Continuous vectors</desc>
    <ch name=""CycleID""  dtype=""Int32"" unit=""1"" >
      <desc>Section control vector for cycles, written by importer</desc>
    </ch>

    <ch name=""ModeID""  dtype=""Int32"" unit=""1"" >
      <desc>Section control vector for modes, written by importer</desc>
    </ch>

    <ch name=""PhaseID""  dtype=""Int32"" unit=""1"" >
      <desc>Section control vector for phases, written by importer</desc>
    </ch>

    <ch name=""TestID""  dtype=""Int32"" unit=""1"" >
      <desc>Section control vector for the test, written by importer</desc>
    </ch>

  </sect>

  <!--
*******************************************************************************************************************************************
                    Definition of section control channels, synchronous to ModeResult channels
******************************************************************************************************************************************* 
-->
  <sect name=""SectionControlMode"" scv=""SectionControlContinuous:ModeID"">
    <desc>This section contains the section control vector channels, synchronous to mode result vectors</desc>
    <ch name=""CycleID""  dtype=""Int32"" unit=""1"" >
      <desc>Section control vector for cycles</desc>
      <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.MAX(SectionControlContinuous:CycleID)
      </cond>
    </ch>

    <ch name=""ModeID""  dtype=""Int32"" unit=""1"" >
      <desc>Section control vector for modes</desc>
      <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.MAX(SectionControlContinuous:ModeID)
      </cond>
    </ch>

    <ch name=""PhaseID""  dtype=""Int32"" unit=""1"" >
      <desc>Section control vector for phases</desc>
      <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.MAX(SectionControlContinuous:PhaseID)
      </cond>
    </ch>

    <ch name=""TestID""  dtype=""Int32"" unit=""1"" >
      <desc>Section control vector for the test</desc>
      <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.MAX(SectionControlContinuous:TestID)
      </cond>
    </ch>
  </sect>

  <!--
*******************************************************************************************************************************************
                    Definition of section control channels, synchronous to CycleResult channels
******************************************************************************************************************************************* 
-->
  <sect name=""SectionControlCycle"" scv=""SectionControlMode:CycleID"">
    <desc>This section contains the section control vector channels, synchronous to cycle result vectors</desc>
    <ch name=""CycleID""  dtype=""Int32"" unit=""1"" >
      <desc>Section control vector for cycles</desc>
      <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.MAX(SectionControlMode:CycleID)
      </cond>
    </ch>

    <ch name=""PhaseID""  dtype=""Int32"" unit=""1"" >
      <desc>Section control vector for phases</desc>
      <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.MAX(SectionControlMode:PhaseID)
      </cond>
    </ch>

    <ch name=""TestID""  dtype=""Int32"" unit=""1"" >
      <desc>Section control vector for the test</desc>
      <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.MAX(SectionControlMode:TestID)
      </cond>
    </ch>
  </sect>

  <!--
*******************************************************************************************************************************************
                    Definition of section control channels, synchronous to PhaseResult channels
******************************************************************************************************************************************* 
-->
  <sect name=""SectionControlPhase"" scv=""SectionControlCycle:PhaseID"">
    <desc>This section contains the section control vector channels, synchronous to phase result vectors</desc>
    <ch name=""PhaseID""  dtype=""Int32"" unit=""1"" >
      <desc>Section control vector for phases</desc>
      <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.MAX(SectionControlCycle:PhaseID)
      </cond>
    </ch>

    <ch name=""TestID""  dtype=""Int32"" unit=""1"" >
      <desc>Section control vector for the test</desc>
      <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.MAX(SectionControlCycle:TestID)
      </cond>
    </ch>
  </sect>

  <!--
*******************************************************************************************************************************************
                    Definition of section control channels, synchronous to TestResult channels
******************************************************************************************************************************************* 
-->
  <sect name=""SectionControlTest"" scv=""SectionControlPhase:TestID"">
    <desc>This section contains the section control vector channels, synchronous to test result vectors</desc>
    <ch name=""TestID""  dtype=""Int32"" unit=""1"" >
      <desc>Section control vector for the test</desc>
      <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.MAX(SectionControlPhase:TestID)
      </cond>
    </ch>
  </sect>

  <!--
*******************************************************************************************************************************************
                    Definition of continuous input channels
******************************************************************************************************************************************* 
-->
  <sect name=""Continuous"" scv="""">
    <desc>Continuous channel definitions which are fed by importer</desc>

    <ch name=""Conc.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}""  patmeth=""Permute.All"" dtype=""Double"" unit=""ppm"" >
      <desc>Modal concentation channels, written by importer</desc>
    </ch>

    <ch name=""Distance.Dyno.Abs""  dtype=""Double"" unit=""m"" >
      <desc>The measured distance at chassis dynamometer</desc>
    </ch>

    <ch name=""Humdity.Environment.Abs""  dtype=""Double"" unit=""g/kg"" >
      <desc>The absolute humidity of environment air</desc>
    </ch>

    <ch name=""Humdity.Environment.Rel""  dtype=""Double"" unit=""%"" >
      <desc>The relative humidity of environment air</desc>
    </ch>

    <ch name=""MassFlow.Engine.Air.Intake""  dtype=""Double"" unit=""kg/h"" >
      <desc>The massflow of ambient air measured at engine intake connection</desc>
    </ch>

    <ch name=""MassFlow.Engine.Fuel.Intake""  dtype=""Double"" unit=""kg/h"" >
      <desc>The massflow of fuel measured at engine intake connection</desc>
    </ch>

    <ch name=""Pressure.CVS.Air.Tunnel""  dtype=""Double"" unit=""kPa"" >
      <desc>The pressure of Diluted Air measured at the CVS Tunnel connection</desc>
    </ch>

    <ch name=""Pressure.CVS.Diff.Venturi""  dtype=""Double"" unit=""kPa"" >
      <desc>The pressure difference measured at the CVS Venturi</desc>
    </ch>

    <ch name=""Pressure.CVS.Mix.PostCat""  dtype=""Double"" unit=""kPa"" >
      <desc>The pressure measured at the TailPipe connection before Mixing-T</desc>
    </ch>


    <ch name=""Pressure.Engine.Air.Intake""  dtype=""Double"" unit=""mbar"" >
      <desc>The  pressure of ambient air measured at engine intake connection</desc>
    </ch>

    <ch name=""Pressure.Environment.Abs""  dtype=""Double"" unit=""mbar"" >
      <desc>The absolute pressure of environment air</desc>
    </ch>

    <ch name=""Revolution.Engine.Crankshaft""  dtype=""Double"" unit=""rpm"" >
      <desc>The revolution per minute measured at engine crankshaft</desc>
    </ch>

    <ch name=""Speed.Dyno.Measured""  dtype=""Double"" unit=""km/h"" >
      <desc>The measured speed at chassis dynamometer</desc>
    </ch>

    <ch name=""Speed.Dyno.Scheduled""  dtype=""Double"" unit=""km/h"" >
      <desc>The scheduled speed at chassis dynamometer</desc>
    </ch>

    <ch name=""Temp.CVS.Air.Dilution""  dtype=""Double"" unit=""degC"" >
      <desc>The temperature of CVS dilution air</desc>
    </ch>

    <ch name=""Temp.Engine.Air.Intake""  dtype=""Double"" unit=""degC"" >
      <desc>The temperature of ambient air measured at engine intake connection</desc>
    </ch>

    <ch name=""Temp.Engine.Fuel.Intake""  dtype=""Double"" unit=""degC"" >
      <desc>The temperature of fuel measured at engine intake connection</desc>
    </ch>

    <ch name=""Temp.Environment""  dtype=""Double"" unit=""degC"" >
      <desc>The temperature of environment air</desc>
    </ch>

    <ch name=""Temp.Environment.DewPoint""  dtype=""Double"" unit=""degC"" >
      <desc>The dew point temperature of environment air</desc>
    </ch>

    <ch name=""Temp.PTS.Air.Dilution""  dtype=""Double"" unit=""degC"" >
      <desc>The temperature of PTS dilution air</desc>
    </ch>

    <ch name=""Temp.PTS.Filter""  dtype=""Double"" unit=""degC"" >
      <desc>The temperature of PTS filter</desc>
    </ch>

    <ch name=""Temp.PTS.Mix""  dtype=""Double"" unit=""degC"" >
      <desc>The temperature of PTS diluted air measured before Mixing-T</desc>
    </ch>

    <ch name=""Temp.PTS.Tunnel""  dtype=""Double"" unit=""degC"" >
      <desc>The temperature of PTS diluted air measured at the  Tunnel connection</desc>
    </ch>
	
	<ch name=""Time.Recorder.Abs""  dtype=""Double"" unit=""s"" >
      <desc>The epoch timestamp of iTest recorder in fractional seconds sine 1/1/1970</desc>
    </ch>

    <ch name=""Torque.Engine.Crankshaft""  dtype=""Double"" unit=""Nm"" >
      <desc>The torque  measured at engine crankshaft</desc>
    </ch>

    <ch name=""VolFlow.CVS.Air.Dilution""  dtype=""Double"" unit=""m3/min"" >
      <desc>The volume flow of CVS Dilution Air</desc>
    </ch>

    <ch name=""VolFlow.CVS.Mix""  dtype=""Double"" unit=""m3/min"" >
      <desc>The volume flow of CVS Diluted Air measured before Mixing-T</desc>
    </ch>
    <ch name=""Volume.CVS.Mix""  dtype=""Double"" unit=""m3"" >
      <desc>The volume of CVS Diluted Air measured before Mixing-T</desc>
    </ch>

  </sect>


  <!--
*******************************************************************************************************************************************
                    Definition of phase device result channels, like bag results, filter results...
******************************************************************************************************************************************* 
-->
  <sect name=""PhaseDeviceResults"" scv="""">
    <desc>This section contains input vectors from phase sampling devices like CVS-Volumes, measured Bag consentrations, measured filter weights...</desc>

    <ch name=""Conc.{PatternVectors:MeasuredPhaseComponents}.SampleBag"" patmeth=""Permute.All"" dtype=""Double"" unit=""ppm"" >
      <desc>The patterned input vectors for measured sample bag concentrations</desc>
    </ch>

    <ch name=""Conc.{PatternVectors:MeasuredPhaseComponents}.AmbientBag"" patmeth=""Permute.All"" dtype=""Double"" unit=""ppm"" >
      <desc>The patterned input vectors for measured ambient bag concentrations</desc>
    </ch>

    <ch name=""Duration.CVS.Bag.Fill""  dtype=""Double"" unit=""s"" >
      <desc>The measured fill times of the CVS bag pairs</desc>
    </ch>

    <ch name=""Volume.CVS.Mix""  dtype=""Double"" unit=""m3"" >
      <desc>The integrated volume of diluted exhaust gas which was measured over each bag filling phase</desc>
    </ch>

  </sect>
  <!--
*******************************************************************************************************************************************
                    Definition of Continuous result channels, like Continuous mass flow
******************************************************************************************************************************************* 
-->
  <sect name=""ContinuousResults"" scv="""">
    <desc>This section contains calculation results based on continuous channels base</desc>
    <ch name=""MassFlow.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}"" patmeth=""Permute.All"" dtype=""Double"" unit=""g/s"" >
      <desc>Modal mass flow channels</desc>
      <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>        Continuous:Conc.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}*Continuous:VolFlow.CVS.Mix/60*Constants:Density.{PatternVectors:MeasuredModalComponents}*10^-3
      </cond>
    </ch>

    <ch name=""Time.Quantum""  dtype=""Double"" unit=""s"" >
      <desc>Creates a channel with the time quantum of each sample item within Continuous channels</desc>
      <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Transformation.DEFINE(BRARANIX.LabCalc.Equation.Math.Native.Transformation.SIZEOF(Continuous:Temp.Environment), Constants:ScanInterval)
      </cond>
    </ch>


  </sect>
  <!--
*******************************************************************************************************************************************
                    Definition of calculated mode result channels, like average concentrations and masses
******************************************************************************************************************************************* 
-->
  <sect name=""ModeResultsFromContinuous"" scv=""SectionControlContinuous:ModeID"">
    <desc>This section contains calculation results based on continuous channels</desc>
    <!--
        *time Quantum per Mode (Duration)
        * Average conc as patterns (no Background correction) with encapsulated PosiConc-Channels from Pattern
        * Dyno Distance from DistanceAbs via DELTA
        * MassPerDist patterned        
        -->
		
	<ch name=""Time.Recorder.Begin.Abs""  dtype=""Double"" unit=""s"" >
      <desc>The mode begin epoch timestamp of iTest recorder in fractional seconds sine 1/1/1970</desc>
	  <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.Min(Continuous:Time.Recorder.Abs)
	  </cond>
    </ch>
	
	<ch name=""Date.Recorder.Begin.Abs""  dtype=""String"" unit=""YYYY/MM/DD"" >
      <desc>The mode begin date out of epoch timestamp of iTest recorder</desc>
	  <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Custom.DatFileSupport.DateStringFromEpochTime(ModeResultsFromContinuous:Time.Recorder.Begin.Abs)
	  </cond>
    </ch>
	
	<ch name=""TimeOfDay.Recorder.Begin.Abs""  dtype=""String"" unit=""HH:MM:SS.SSS"" >
      <desc>The mode begin time of day out of epoch timestamp of iTest recorder</desc>
	  <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Custom.DatFileSupport.ToDFromEpochTime(ModeResultsFromContinuous:Time.Recorder.Begin.Abs)
	  </cond>
    </ch>
	
	<ch name=""Time.Recorder.End.Abs""  dtype=""Double"" unit=""s"" >
      <desc>The mode end epoch timestamp of iTest recorder in fractional seconds sine 1/1/1970</desc>
	  <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.Max(Continuous:Time.Recorder.Abs)
	  </cond>
    </ch>
	
    <ch name=""Time.Quantum""  dtype=""Double"" unit=""s"" >
      <desc>Calculates the time quantum per mode</desc>
      <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.INTEG(ContinuousResults:Time.Quantum)
      </cond>
    </ch>
    <ch name=""Conc.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}"" patmeth=""Permute.All"" dtype=""Double"" unit=""ppm"" >
      <desc>The average modal measured exhaust gas concentrations per mode</desc>
      <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.AVG(BRARANIX.LabCalc.Equation.Math.Native.Numeric.POSITIVE(Continuous:Conc.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}))
      </cond>
    </ch>
    <ch name=""Distance.Dyno""  dtype=""Double"" unit=""m"" >
      <desc>The traveled distance of the vehicle on the chassis dyno per mode</desc>
      <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.DELTA(Continuous:Distance.Dyno.Abs)
      </cond>
    </ch>
    <ch name=""Mass.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}"" patmeth=""Permute.All"" dtype=""Double"" unit=""g"" >
      <desc>The absolute emitted modal masses per mode</desc>
      <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.INTEG(ContinuousResults:MassFlow.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}, Nothing, 1/Constants:ScanInterval)
      </cond>
    </ch>
    <ch name=""MassPerDist.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}"" patmeth=""Permute.All"" dtype=""Double"" unit=""g/km"" >
      <desc>The emitted modal masses per traveled distance per mode</desc>
      <cond exp=""ModeResultsFromContinuous:Distance.Dyno(i) &lt;&gt; 0"" name=""Not_Equal_0"" link="""">
        <desc>vector condition to check if distance in denominator is NOT equal to 0</desc>
        ModeResultsFromContinuous:Mass.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}(i)/ModeResultsFromContinuous:Distance.Dyno(i)*1000
      </cond>
	  <cond exp=""ModeResultsFromContinuous:Distance.Dyno(i) = 0"" name=""Equal_0"" link="""">
        <desc>vector condition to check if distance in denominator is equal to 0</desc>
        0
      </cond>
	  <cond exp=""ELSE"" name=""else"" link=""Not_Equal_0"">
        <desc></desc>
      </cond>
    </ch>

  </sect>


  <!--
*******************************************************************************************************************************************
  Definition of calculated cycle result channels, like average concentrations and masses, derived from previously calculated mode results
******************************************************************************************************************************************* 
-->
  <sect name=""CycleResultsFromModeResults"" scv=""SectionControlMode:CycleID"">
    <desc>This section contains cycle calculation results based on ModeResult channels</desc>
    <!--
        * Average conc as patterns (no Background correction) with encapsulated PosiConc-Channels from Pattern
        * Dyno Distance
        * Mass patterned
        * MassPerDist patterned        
        -->
	<ch name=""Time.Recorder.Begin.Abs""  dtype=""Double"" unit=""s"" >
      <desc>The cycle begin epoch timestamp of iTest recorder in fractional seconds sine 1/1/1970</desc>
	  <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.Min(ModeResultsFromContinuous:Time.Recorder.Begin.Abs)
	  </cond>
    </ch>
	
	<ch name=""Date.Recorder.Begin.Abs""  dtype=""String"" unit=""YYYY/MM/DD"" >
      <desc>The cycle begin date out of epoch timestamp of iTest recorder</desc>
	  <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Custom.DatFileSupport.DateStringFromEpochTime(CycleResultsFromModeResults:Time.Recorder.Begin.Abs)
	  </cond>
    </ch>
	
	<ch name=""TimeOfDay.Recorder.Begin.Abs""  dtype=""String"" unit=""HH:MM:SS.SSS"" >
      <desc>The cycle begin time of day out of epoch timestamp of iTest recorder</desc>
	  <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Custom.DatFileSupport.ToDFromEpochTime(CycleResultsFromModeResults:Time.Recorder.Begin.Abs)
	  </cond>
    </ch>
	
	<ch name=""Time.Recorder.End.Abs""  dtype=""Double"" unit=""s"" >
      <desc>The cycle end epoch timestamp of iTest recorder in fractional seconds sine 1/1/1970</desc>
	  <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.Max(ModeResultsFromContinuous:Time.Recorder.End.Abs)
	  </cond>
    </ch>
	
    <ch name=""Time.Quantum""  dtype=""Double"" unit=""s"" >
      <desc>Calculates the time quantum per cycle</desc>
      <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.INTEG(ModeResultsFromContinuous:Time.Quantum)
      </cond>
    </ch>

    <ch name=""Conc.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}"" patmeth=""Permute.All"" dtype=""Double"" unit=""ppm"" >
      <desc>The average modal measured exhaust gas concentrations per cycle</desc>
      <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>                     BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.AVG(ModeResultsFromContinuous:Conc.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes},ModeResultsFromContinuous:Time.Quantum)
      </cond>
    </ch>
    <ch name=""Distance.Dyno""  dtype=""Double"" unit=""m"" >
      <desc>The traveled distance of the vehicle on the chassis dyno per cycle</desc>
      <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.INTEG(ModeResultsFromContinuous:Distance.Dyno)
      </cond>
    </ch>
    <ch name=""Mass.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}"" patmeth=""Permute.All"" dtype=""Double"" unit=""g"" >
      <desc>The absolute emitted modal masses per cycle</desc>
      <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>                     BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.INTEG(ModeResultsFromContinuous:Mass.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes})
      </cond>
    </ch>
    <ch name=""MassPerDist.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}"" patmeth=""Permute.All"" dtype=""Double"" unit=""g/km"" >
      <desc>The emitted modal masses per traveled distance per cycle</desc>
      <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>                      BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.AVG(ModeResultsFromContinuous:MassPerDist.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}, ModeResultsFromContinuous:Distance.Dyno)
      </cond>
    </ch>

  </sect>


  <!--
*******************************************************************************************************************************************
  Definition of calculated phase result channels, like average concentrations and masses, derived from previously calculated cycle results
******************************************************************************************************************************************* 
-->
  <sect name=""PhaseResultsFromCycleResults"" scv=""SectionControlCycle:PhaseID"">
    <desc>This section contains phase calculation results based on CycleResult channels</desc>
    <!--
        * Average conc as patterns (no Background correction) with encapsulated PosiConc-Channels from Pattern
        * Dyno Distance
        * Mass patterned
        * MassPerDist patterned        
        -->
		
	<ch name=""Time.Recorder.Begin.Abs""  dtype=""Double"" unit=""s"" >
      <desc>The phase begin epoch timestamp of iTest recorder in fractional seconds sine 1/1/1970</desc>
	  <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.Min(CycleResultsFromModeResults:Time.Recorder.Begin.Abs)
	  </cond>
    </ch>
	
	<ch name=""Date.Recorder.Begin.Abs""  dtype=""String"" unit=""YYYY/MM/DD"" >
      <desc>The phase begin date out of epoch timestamp of iTest recorder</desc>
	  <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Custom.DatFileSupport.DateStringFromEpochTime(PhaseResultsFromCycleResults:Time.Recorder.Begin.Abs)
	  </cond>
    </ch>
	
	<ch name=""TimeOfDay.Recorder.Begin.Abs""  dtype=""String"" unit=""HH:MM:SS.SSS"" >
      <desc>The phase begin time of day out of epoch timestamp of iTest recorder</desc>
	  <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Custom.DatFileSupport.ToDFromEpochTime(PhaseResultsFromCycleResults:Time.Recorder.Begin.Abs)
	  </cond>
    </ch>
	
	<ch name=""Time.Recorder.End.Abs""  dtype=""Double"" unit=""s"" >
      <desc>The phase end epoch timestamp of iTest recorder in fractional seconds sine 1/1/1970</desc>
	  <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.Max(CycleResultsFromModeResults:Time.Recorder.End.Abs)
	  </cond>
    </ch>
	
    <ch name=""Time.Quantum""  dtype=""Double"" unit=""s"" >
      <desc>Calculates the time quantum per phase</desc>
      <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.INTEG(CycleResultsFromModeResults:Time.Quantum)
      </cond>
    </ch>

    <ch name=""Conc.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}"" patmeth=""Permute.All"" dtype=""Double"" unit=""ppm"" >
      <desc>The average modal measured exhaust gas concentrations per phase</desc>
      <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.AVG(CycleResultsFromModeResults:Conc.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes},CycleResultsFromModeResults:Time.Quantum)
      </cond>
    </ch>
    <ch name=""Distance.Dyno""  dtype=""Double"" unit=""m"" >
      <desc>The traveled distance of the vehicle on the chassis dyno per phase</desc>
      <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.INTEG(CycleResultsFromModeResults:Distance.Dyno)
      </cond>
    </ch>
    <ch name=""Mass.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}"" patmeth=""Permute.All"" dtype=""Double"" unit=""g"" >
      <desc>The absolute emitted modal masses per phase</desc>
      <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.INTEG(CycleResultsFromModeResults:Mass.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes})
      </cond>
    </ch>
    <ch name=""MassPerDist.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}"" patmeth=""Permute.All"" dtype=""Double"" unit=""g/km"" >
      <desc>The emitted modal masses per traveled distance per phase</desc>
      <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.AVG(CycleResultsFromModeResults:MassPerDist.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}, CycleResultsFromModeResults:Distance.Dyno)
      </cond>
    </ch>

  </sect>


  <!--
*******************************************************************************************************************************************
  Definition of calculated phase result channels, like average concentrations and masses, derived from phase sampling device (e.g. Bag Results)
******************************************************************************************************************************************* 
-->
  <sect name=""PhaseResultsFromPhaseDevices"" scv="""">
    <desc>This section contains phase calculation results based on all phase results</desc>
    <!--
        	*DF, based on FuelType (Gasoline/Diesel)
            *Corrected Bag Concentrations (Sample-Ambient) with patterned equation
            *Masses from Bags - patterned
            *Masses per distance from bags - patterned
            *Fuel consumption from bag masses, based on fuel type
            
        -->
	<ch name=""Time.Recorder.Begin.Abs""  dtype=""Double"" unit=""s"" >
      <desc>The phase begin epoch timestamp of iTest recorder in fractional seconds sine 1/1/1970</desc>
	  <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
         PhaseResultsFromCycleResults:Time.Recorder.Begin.Abs
	  </cond>
    </ch>
	
	<ch name=""Date.Recorder.Begin.Abs""  dtype=""String"" unit=""YYYY/MM/DD"" >
      <desc>The phase begin date out of epoch timestamp of iTest recorder</desc>
	  <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        PhaseResultsFromCycleResults:Date.Recorder.Begin.Abs
	  </cond>
    </ch>
	
	<ch name=""TimeOfDay.Recorder.Begin.Abs""  dtype=""String"" unit=""HH:MM:SS.SSS"" >
      <desc>The phase begin time of day out of epoch timestamp of iTest recorder</desc>
	  <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        PhaseResultsFromCycleResults:TimeOfDay.Recorder.Begin.Abs
	  </cond>
    </ch>
	
	<ch name=""Time.Recorder.End.Abs""  dtype=""Double"" unit=""s"" >
      <desc>The phase end epoch timestamp of iTest recorder in fractional seconds sine 1/1/1970</desc>
	  <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
         PhaseResultsFromCycleResults:Time.Recorder.End.Abs
	  </cond>
    </ch>
	
    <ch name=""Conc.NMHC.SampleBag"" dtype=""Double"" unit=""ppm"" >
      <desc>The diluted exhaust gas concentrations of NMHC per test, mesured from CVS sample bags</desc>
      <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.POSITIVE((3*PhaseDeviceResults:Conc.HC.SampleBag) - (PhaseDeviceResults:Conc.CH4.SampleBag * Constants:ResponseFactor.CH4))
      </cond>
    </ch>


    <ch name=""Factor.Dilution""  dtype=""Double"" unit=""1"" >
      <desc>The dilution factor, DF, is the ratio of the volumetric flow rate of the background air to that of the raw engine exhaust.</desc>
      <cond exp=""Properties:Legislation = &quot;EU&quot;"" name=""Df_EU"" link="""">
        <desc>DF for European legislation</desc>
        <cond exp=""Properties:TypeOfFuel = &quot;GASOLINE&quot;"" name=""Df_EU_GASOLINE"" link="""">
          <desc>DF for European Gasoline based fuels</desc>
          13.4 * 10^4 / (PhaseDeviceResults:Conc.HC.SampleBag * 3 + PhaseDeviceResults:Conc.CO.SampleBag + PhaseDeviceResults:Conc.CO2.SampleBag)
        </cond>
        <cond exp=""Properties:TypeOfFuel = &quot;DIESEL&quot;"" name=""Df_EU_DIESEL"" link=""Df_EU_GASOLINE"">
          <desc>DF for European Diesel based fuels</desc>
        </cond>
        <cond exp=""ELSE"" name=""Df_EU_UNDEFINED"" link="""">
          <desc>Undefined fuel for European legislation</desc>
        </cond>
      </cond>
      <cond exp=""Properties:Legislation = &quot;EPA&quot;"" name=""Df_EPA"" link="""">
        <desc>DF for Noth American legislation</desc>
        <cond exp=""Properties:TypeOfFuel = &quot;GASOLINE&quot;"" name=""Df_EPA_GASOLINE"" link=""Df_EU_GASOLINE"">
          <desc>DF for Noth American Gasoline based fuels</desc>
        </cond>
        <cond exp=""Properties:TypeOfFuel = &quot;DIESEL&quot;"" name=""Df_EPA_DIESEL"" link=""Df_EU_GASOLINE"">
          <desc>DF for Noth American Diesel based fuels</desc>
        </cond>
        <cond exp=""ELSE"" name=""Df_EPA_UNDEFINED"" link="""">
          <desc>Undefined fuel for European legislation</desc>
        </cond>
      </cond>
      <cond exp=""Properties:Legislation = &quot;CARB&quot;"" name=""Df_CARB"" link="""">
        <desc>DF for Californian legislation</desc>
        <cond exp=""Properties:TypeOfFuel = &quot;GASOLINE&quot;"" name=""Df_CARB_GASOLINE"" link="""">
          <desc>DF for Noth Californian Gasoline based fuels</desc>
          Constants:Numerator.DilFactor.Fuel * 10^4 / (PhaseResultsFromPhaseDevices:Conc.NMHC.SampleBag + PhaseDeviceResults:Conc.CH4.SampleBag + PhaseDeviceResults:Conc.CO.SampleBag + PhaseDeviceResults:Conc.CO2.SampleBag)
        </cond>
        <cond exp=""Properties:TypeOfFuel = &quot;DIESEL&quot;"" name=""Df_CARB_DIESEL"" link=""Df_CARB_GASOLINE"">
          <desc>DF for Noth Californian Diesel based fuels</desc>
          13.47 * 10^4 / (PhaseResultsFromPhaseDevices:Conc.NMHC.SampleBag + PhaseDeviceResults:Conc.CH4.SampleBag + PhaseDeviceResults:Conc.CO.SampleBag + PhaseDeviceResults:Conc.CO2.SampleBag)
        </cond>
        <cond exp=""ELSE"" name=""UnknownFuelType"" link=""Df_CARB_UNDEFINED"">
          <desc>Undefined fuel for Californian legislation</desc>
        </cond>
      </cond>
      <cond exp=""ELSE"" name=""Df_ELSE"" link="""">
        <desc>Undefined Legislation has been used</desc>
      </cond>
    </ch>

    <ch name=""Conc.{PatternVectors:MeasuredPhaseComponents}.Bag"" patmeth=""Permute.All"" dtype=""Double"" unit=""ppm"" >
      <desc>The background corrected, diluted exhaust gas concentrations per test, mesured from CVS bags</desc>
      <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.POSITIVE(PhaseDeviceResults:Conc.{PatternVectors:MeasuredPhaseComponents}.SampleBag - (PhaseDeviceResults:Conc.{PatternVectors:MeasuredPhaseComponents}.AmbientBag * (1-1/PhaseResultsFromPhaseDevices:Factor.Dilution)))
      </cond>
    </ch>

    <ch name=""Mass.{PatternVectors:MeasuredPhaseComponents}.Bag"" patmeth=""Permute.All"" dtype=""Double"" unit=""g"" >
      <desc>The total emission masses per test</desc>
      <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        PhaseResultsFromPhaseDevices:Conc.{PatternVectors:MeasuredPhaseComponents}.Bag*PhaseDeviceResults:Volume.CVS.Mix/60*Constants:Density.{PatternVectors:MeasuredPhaseComponents}*Constants:Numerator.Power.Base^-3
      </cond>
    </ch>

    <ch name=""MassPerDist.{PatternVectors:MeasuredPhaseComponents}.Bag"" patmeth=""Permute.All"" dtype=""Double"" unit=""g/km"" >
      <desc>The total emission masses per test</desc>
      <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        PhaseResultsFromPhaseDevices:Mass.{PatternVectors:MeasuredPhaseComponents}.Bag / PhaseResultsFromCycleResults:Distance.Dyno * 1000
      </cond>
    </ch>

    

  </sect>

  <!--
*******************************************************************************************************************************************
  Definition of calculated test result channels, like average concentrations and masses
******************************************************************************************************************************************* 
-->
  <sect name=""TestResults"" scv="""">
    <desc>This section contains test calculation results based on phase device results</desc>
    <!--
        	*DF, based on FuelType (Gasoline/Diesel)
            *Corrected Bag Concentrations (Sample-Ambient) with patterned equation
            *Masses from Bags - patterned
            *Masses per distance from bags - patterned
            *Fuel consumption from bag masses, based on fuel type
            
        -->
	
	<ch name=""Time.Recorder.Begin.Abs""  dtype=""Double"" unit=""s"" >
      <desc>The test begin epoch timestamp of iTest recorder in fractional seconds sine 1/1/1970</desc>
	  <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.Min(PhaseResultsFromCycleResults:Time.Recorder.Begin.Abs)
	  </cond>
    </ch>
	
	<ch name=""Date.Recorder.Begin.Abs""  dtype=""String"" unit=""YYYY/MM/DD"" >
      <desc>The test begin date out of epoch timestamp of iTest recorder</desc>
	  <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Custom.DatFileSupport.DateStringFromEpochTime(TestResults:Time.Recorder.Begin.Abs)
	  </cond>
    </ch>
	
	<ch name=""TimeOfDay.Recorder.Begin.Abs""  dtype=""String"" unit=""HH:MM:SS.SSS"" >
      <desc>The test begin time of day out of epoch timestamp of iTest recorder</desc>
	  <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Custom.DatFileSupport.ToDFromEpochTime(TestResults:Time.Recorder.Begin.Abs)
	  </cond>
    </ch>
	
	<ch name=""Time.Recorder.End.Abs""  dtype=""Double"" unit=""s"" >
      <desc>The test end epoch timestamp of iTest recorder in fractional seconds sine 1/1/1970</desc>
	  <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.Max(PhaseResultsFromCycleResults:Time.Recorder.End.Abs)
	  </cond>
    </ch>
		
    <ch name=""Factor.Dilution""  dtype=""Double"" unit=""1"" >
      <desc>The dilution factor, DF, is the ratio of the volumetric flow rate of the background air to that of the raw engine exhaust.</desc>
      <cond exp=""ELSE"" name=""ELSE"" link="""">
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.AVG(PhaseResultsFromPhaseDevices:Factor.Dilution)
      </cond>
    </ch>

    <ch name=""Conc.{PatternVectors:MeasuredPhaseComponents}.Bag"" patmeth=""Permute.All"" dtype=""Double"" unit=""ppm"" >
      <desc>The background corrected, diluted exhaust gas concentrations per phase, mesured from CVS bags</desc>
      <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.AVG(PhaseResultsFromPhaseDevices:Conc.{PatternVectors:MeasuredPhaseComponents}.Bag,PhaseResultsFromCycleResults:Time.Quantum)
      </cond>
    </ch>

    <ch name=""Conc.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}"" patmeth=""Permute.All"" dtype=""Double"" unit=""ppm"" >
      <desc>The background corrected, exhaust gas concentrations per phase, mesured modal</desc>
      <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.AVG(PhaseResultsFromCycleResults:Conc.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes},PhaseResultsFromCycleResults:Time.Quantum)
      </cond>
    </ch>
	
	<ch name=""Distance.Dyno""  dtype=""Double"" unit=""m"" >
      <desc>The traveled distance of the vehicle on the chassis dyno per test</desc>
      <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.INTEG(PhaseResultsFromCycleResults:Distance.Dyno)
      </cond>
    </ch>

    <ch name=""Mass.{PatternVectors:MeasuredPhaseComponents}.Bag"" patmeth=""Permute.All"" dtype=""Double"" unit=""g"" >
      <desc>The total emission masses per phase</desc>
      <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.INTEG(PhaseResultsFromPhaseDevices:Mass.{PatternVectors:MeasuredPhaseComponents}.Bag)
      </cond>
    </ch>

    <ch name=""Mass.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}"" patmeth=""Permute.All"" dtype=""Double"" unit=""g"" >
      <desc>The total emission masses per phase</desc>
      <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.INTEG(PhaseResultsFromCycleResults:Mass.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes})
      </cond>
    </ch>

    <ch name=""MassPerDist.{PatternVectors:MeasuredPhaseComponents}.Bag"" patmeth=""Permute.All"" dtype=""Double"" unit=""g/km"" >
      <desc>The total emission masses per phase</desc>
      <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.AVG(PhaseResultsFromPhaseDevices:MassPerDist.{PatternVectors:MeasuredPhaseComponents}.Bag,PhaseResultsFromCycleResults:Distance.Dyno)
      </cond>
    </ch>

    <ch name=""MassPerDist.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}"" patmeth=""Permute.All"" dtype=""Double"" unit=""g/km"" >
      <desc>The total emission masses per phase</desc>
      <cond exp=""ELSE"" name=""ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute"" link="""">
        <desc></desc>
        BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.AVG(PhaseResultsFromCycleResults:MassPerDist.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes},PhaseResultsFromCycleResults:Distance.Dyno)
      </cond>
    </ch>
	
	 <ch name=""MassPerDist.{PatternVectors:MeasuredPhaseComponents}.Bag.Weighted"" patmeth=""Permute.All"" dtype=""Double"" unit=""g/km"" >
      <desc>The weighted  emissions for bag measurement</desc>
      <cond exp=""ELSE"" name=""ELSE"" link="""">
        <desc></desc>
        TestResults:MassPerDist.{PatternVectors:MeasuredPhaseComponents}.Bag
      </cond>
	  <cond exp=""Properties:TestType = &quot;FTP75&quot;"" name=""FTP75"" link="""">
        <desc></desc>       0.43*((PhaseResultsFromPhaseDevices:Mass.{PatternVectors:MeasuredPhaseComponents}.Bag(0)+PhaseResultsFromPhaseDevices:Mass.{PatternVectors:MeasuredPhaseComponents}.Bag(1))/(PhaseResultsFromCycleResults:Distance.Dyno(0)+PhaseResultsFromCycleResults:Distance.Dyno(1))) + 0.57*((PhaseResultsFromPhaseDevices:Mass.{PatternVectors:MeasuredPhaseComponents}.Bag(1)+PhaseResultsFromPhaseDevices:Mass.{PatternVectors:MeasuredPhaseComponents}.Bag(2))/(PhaseResultsFromCycleResults:Distance.Dyno(1)+PhaseResultsFromCycleResults:Distance.Dyno(2)))
      </cond>
	  <cond exp=""Properties:TestType = &quot;WMTC&quot;"" name=""WMTC"" link="""">
        <desc></desc>
        0.3*PhaseResultsFromPhaseDevices:MassPerDist.{PatternVectors:MeasuredPhaseComponents}.Bag(0) + 0.7*PhaseResultsFromPhaseDevices:MassPerDist.{PatternVectors:MeasuredPhaseComponents}.Bag(1)
      </cond>
	  <cond exp=""Properties:TestType = &quot;MVEG-Weighted&quot; OR Properties:TestType = &quot;MVEG-W&quot;"" name=""MVEG-Weighted"" link=""WMTC"">
        <desc></desc>  
      </cond>  
    </ch>
	
	<ch name=""MassPerDist.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}.Weighted"" patmeth=""Permute.All"" dtype=""Double"" unit=""g/km"" >
      <desc>The weighted  emissions for modal measurement</desc>
      <cond exp=""ELSE"" name=""ELSE"" link="""">
        <desc></desc>
        TestResults:MassPerDist.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}
      </cond>
	  <cond exp=""Properties:TestType = &quot;FTP75&quot;"" name=""FTP75"" link="""">
        <desc></desc>       0.43*((PhaseResultsFromCycleResults:Mass.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}(0)+PhaseResultsFromCycleResults:Mass.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}(1))/(PhaseResultsFromCycleResults:Distance.Dyno(0)+PhaseResultsFromCycleResults:Distance.Dyno(1))) + 0.57*((PhaseResultsFromCycleResults:Mass.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}(1)+PhaseResultsFromCycleResults:Mass.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}(2))/(PhaseResultsFromCycleResults:Distance.Dyno(1)+PhaseResultsFromCycleResults:Distance.Dyno(2)))
      </cond>
	  <cond exp=""Properties:TestType = &quot;WMTC&quot;"" name=""WMTC"" link="""">
        <desc></desc>
        0.3*PhaseResultsFromCycleResults:MassPerDist.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}(0) + 0.7*PhaseResultsFromCycleResults:MassPerDist.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}(1)
      </cond>
	  <cond exp=""Properties:TestType = &quot;MVEG-Weighted&quot; OR Properties:TestType = &quot;MVEG-W&quot;"" name=""MVEG-Weighted"" link=""WMTC"">
        <desc></desc>
      </cond>  
    </ch>

  </sect>

  
</elf>";

        /// <summary>
        /// Deletes a channel that depends on another channel but that nothing else references.
        /// Temp_Fuel_Mean's DEFAULT body is AVG(Trans:tEng1FuelInlet), so the listing holds that
        /// input with the same URI on both sides, then the deleted channel mapped to "/". No
        /// section scv, equation or condition names Temp_Fuel_Mean, so nothing else is reported.
        /// </summary>
        [TestMethod]
        public void EL_Call_Event_Delete_Ch_with_dependencies()
        {
            // Builds the library with a helper from another test class. The check below turns a
            // failed load into a clear test failure instead of a NullReferenceException on first
            // use.
            Library.StorageXML.EquationLibrary EL = EquationLibrary_multy_path.GetELfromText(contentsEvent);

            if (EL == null)
            {
                // Assert.Fail throws AssertFailedException, so the rest of the method runs only
                // with a loaded library.
                Assert.Fail("EquationLibrary does not initialized correctly");
            }

            // The library is used through its IEquationAccessor view. Delete, SetProperties,
            // SetFathers and GetProperties are all called on this interface-typed variable.
            Library.Storage.IEquationAccessor accessor = EL;

            // Filled by Delete. This test checks only the change collection, not the conversions
            // or their error texts.
            int[] conversions;
            string[] conversionErrors;
            // Receives the before/after URI pairs for the edit. ChangedUrisToText renders it for
            // the comparison.
            Library.Storage.ChangedURICollection changedURICollection;

            // Test Delete channel

            accessor.Delete(new[] { "/[sect]PhaseResults/[ch]Temp_Fuel_Mean" }, out conversions, out conversionErrors, out changedURICollection);
            // The dependency comes first and the deleted entity last with "/" as its target. The
            // dependency keeps identical before and after URIs because deleting one of its
            // consumers does not move or rename it.
            Assert.AreEqual(ChangedUrisToText(changedURICollection),
              @"/[sect]Trans/[ch]tEng1FuelInlet ---> /[sect]Trans/[ch]tEng1FuelInlet
/[sect]PhaseResults/[ch]Temp_Fuel_Mean ---> /
");

            // Receives the library-level property values read after the edit.
            EquationPropertyValue[] properties;
            // An empty URI with PropertyKind.All asks for the properties at library level, where
            // DirtyFlag lives. The return value is an error text, and success is signalled by the
            // empty string.
            string results = accessor.GetProperties("", PropertyKind.All, out properties);
            // Passing results as the message puts the error text into the failure report if the
            // read fails.
            Assert.AreEqual(results, "", results);

            // Every test that reads properties expects exactly 22 values at library level. Adding
            // or removing a property there means updating this count everywhere in the file.
            Assert.AreEqual(22, properties.Length);

            // Finds the flag by name, so the assertions do not depend on where it sits among the
            // 22 values. Array.Find returns the element type's default when no name matches, and
            // the next assertions would then fail.
            EquationPropertyValue DirtyFlag = Array.Find<EquationPropertyValue>(properties, p => p.Name == "DirtyFlag");

            Assert.AreEqual(DirtyFlag.Name, "DirtyFlag");
            // The flag must be a single value, not an array.
            Assert.AreEqual(DirtyFlag.IsArray, false);
            Assert.AreEqual(DirtyFlag.DataType, DataType.Boolean);
            // The delete must leave the library marked as modified. Value is compared through
            // object equality, so a boxed bool true passes but a string "True" or an integer 1
            // would not.
            Assert.AreEqual(DirtyFlag.Value, true);
        }

        /// <summary>
        /// Deletes the input channel that most entities reference. The referrers come first, each
        /// with an unchanged URI: the three PhaseResults channels, the two sections whose scv is
        /// Trans:tEng1FuelInlet, then the Arithmetical and Conditional channels whose bodies or
        /// condition expressions name it. ArrayEqualsScalar reads only Trans:EmissionStandards, and
        /// BothChannelInOnleEquation reads Trans:tEng2FuelInlet and Trans:tEng1FuelInlet2222, so
        /// neither is listed.
        /// </summary>
        [TestMethod]
        public void EL_Call_Event_Delete_Ch_with_refBy()
        {
            // A fresh library for this test means deletions made in other tests cannot change this
            // listing.
            Library.StorageXML.EquationLibrary EL = EquationLibrary_multy_path.GetELfromText(contentsEvent);

            if (EL == null)
            {
                Assert.Fail("EquationLibrary does not initialized correctly");
            }

            Library.Storage.IEquationAccessor accessor = EL;

            int[] conversions;
            string[] conversionErrors;
            Library.Storage.ChangedURICollection changedURICollection;

            // Test Delete channel

            accessor.Delete(new[] { "/[sect]Trans/[ch]tEng1FuelInlet" }, out conversions, out conversionErrors, out changedURICollection);
            // Referrers are reported as the channel or section holding the reference, not the
            // condition. FuncABS appears but its condition "empty" does not, and the scv referrers
            // appear as bare sections such as /[sect]RenameSCV. They follow the order in which
            // they appear in contentsEvent, and the deleted channel closes the list.
            Assert.AreEqual(ChangedUrisToText(changedURICollection),
@"/[sect]PhaseResults/[ch]Temp_Fuel_Mean ---> /[sect]PhaseResults/[ch]Temp_Fuel_Mean
/[sect]PhaseResults/[ch]Temp_Fuel_Min ---> /[sect]PhaseResults/[ch]Temp_Fuel_Min
/[sect]PhaseResults/[ch]Temp_Fuel_Max ---> /[sect]PhaseResults/[ch]Temp_Fuel_Max
/[sect]RenameSCV ---> /[sect]RenameSCV
/[sect]RenameTwoChannels ---> /[sect]RenameTwoChannels
/[sect]Arithmetical/[ch]FuncABS ---> /[sect]Arithmetical/[ch]FuncABS
/[sect]Arithmetical/[ch]FuncArithm ---> /[sect]Arithmetical/[ch]FuncArithm
/[sect]Conditional/[ch]ArrayEquals ---> /[sect]Conditional/[ch]ArrayEquals
/[sect]Conditional/[ch]VectorCondition ---> /[sect]Conditional/[ch]VectorCondition
/[sect]Trans/[ch]tEng1FuelInlet ---> /
");

            EquationPropertyValue[] properties;
            // Same library-level read as in the other tests. It must succeed after a channel with
            // many referrers has been removed.
            string results = accessor.GetProperties("", PropertyKind.All, out properties);
            Assert.AreEqual(results, "", results);

            Assert.AreEqual(22, properties.Length);

            EquationPropertyValue DirtyFlag = Array.Find<EquationPropertyValue>(properties, p => p.Name == "DirtyFlag");

            Assert.AreEqual(DirtyFlag.Name, "DirtyFlag");
            Assert.AreEqual(DirtyFlag.IsArray, false);
            Assert.AreEqual(DirtyFlag.DataType, DataType.Boolean);
            // Removing a referenced channel sets the flag just as removing a leaf consumer does.
            Assert.AreEqual(DirtyFlag.Value, true);
        }

        /// <summary>
        /// Deletes a whole section, and the listing is the union of the referrers of all three
        /// Trans channels. It starts with the referrers of tEng1FuelInlet in the same order as when
        /// that channel alone is deleted. Next comes BothChannelInOnleEquation, which reads
        /// Trans:tEng2FuelInlet, then ArrayEqualsScalar, which reads Trans:EmissionStandards. Last
        /// is the section itself mapped to "/".
        /// </summary>
        [TestMethod]
        public void EL_Call_Event_Delete_Section()
        {
            // Each test repeats the load so that a deletion in one test cannot affect the tree
            // another test sees.
            Library.StorageXML.EquationLibrary EL = EquationLibrary_multy_path.GetELfromText(contentsEvent);

            if (EL == null)
            {
                Assert.Fail("EquationLibrary does not initialized correctly");
            }

            Library.Storage.IEquationAccessor accessor = EL;

            int[] conversions;
            string[] conversionErrors;
            Library.Storage.ChangedURICollection changedURICollection;

            // Test Delete Section.

            accessor.Delete(new[] { "/[sect]Trans" }, out conversions, out conversionErrors, out changedURICollection);
            // Each referrer appears once. RenameTwoChannels is listed as a section for its scv,
            // and its channel BothChannelInOnleEquation is listed separately for reading
            // Trans:tEng2FuelInlet. The three Trans channels get no lines of their own; only the
            // section line records their removal.
            Assert.AreEqual(ChangedUrisToText(changedURICollection),
@"/[sect]PhaseResults/[ch]Temp_Fuel_Mean ---> /[sect]PhaseResults/[ch]Temp_Fuel_Mean
/[sect]PhaseResults/[ch]Temp_Fuel_Min ---> /[sect]PhaseResults/[ch]Temp_Fuel_Min
/[sect]PhaseResults/[ch]Temp_Fuel_Max ---> /[sect]PhaseResults/[ch]Temp_Fuel_Max
/[sect]RenameSCV ---> /[sect]RenameSCV
/[sect]RenameTwoChannels ---> /[sect]RenameTwoChannels
/[sect]Arithmetical/[ch]FuncABS ---> /[sect]Arithmetical/[ch]FuncABS
/[sect]Arithmetical/[ch]FuncArithm ---> /[sect]Arithmetical/[ch]FuncArithm
/[sect]Conditional/[ch]ArrayEquals ---> /[sect]Conditional/[ch]ArrayEquals
/[sect]Conditional/[ch]VectorCondition ---> /[sect]Conditional/[ch]VectorCondition
/[sect]RenameTwoChannels/[ch]BothChannelInOnleEquation ---> /[sect]RenameTwoChannels/[ch]BothChannelInOnleEquation
/[sect]Conditional/[ch]ArrayEqualsScalar ---> /[sect]Conditional/[ch]ArrayEqualsScalar
/[sect]Trans ---> /
");

            EquationPropertyValue[] properties;
            string results = accessor.GetProperties("", PropertyKind.All, out properties);
            // The property read must still succeed with an entire section gone, including the scv
            // targets of two other sections.
            Assert.AreEqual(results, "", results);

            // The count of library-level values does not change when sections are deleted.
            Assert.AreEqual(22, properties.Length);

            EquationPropertyValue DirtyFlag = Array.Find<EquationPropertyValue>(properties, p => p.Name == "DirtyFlag");

            Assert.AreEqual(DirtyFlag.Name, "DirtyFlag");
            Assert.AreEqual(DirtyFlag.IsArray, false);
            Assert.AreEqual(DirtyFlag.DataType, DataType.Boolean);
            Assert.AreEqual(DirtyFlag.Value, true);
        }

        /// <summary>
        /// Deletes a section that references others rather than one that is referenced.
        /// RenameTwoChannels uses Trans:tEng1FuelInlet as its scv, and its only channel reads
        /// Trans:tEng2FuelInlet. Both inputs are reported unchanged before the section's own "/"
        /// line. The channel inside the section is removed with it and gets no line.
        /// </summary>
        [TestMethod]
        public void EL_Call_Event_Delete_Section_with_SCV()
        {
            Library.StorageXML.EquationLibrary EL = EquationLibrary_multy_path.GetELfromText(contentsEvent);

            if (EL == null)
            {
                Assert.Fail("EquationLibrary does not initialized correctly");
            }

            Library.Storage.IEquationAccessor accessor = EL;

            int[] conversions;
            string[] conversionErrors;
            Library.Storage.ChangedURICollection changedURICollection;

            // Test Delete Section.

            accessor.Delete(new[] { "/[sect]RenameTwoChannels" }, out conversions, out conversionErrors, out changedURICollection);
            // The listing puts tEng2FuelInlet, read by the channel, before tEng1FuelInlet, named
            // by the section's scv. Because the comparison is exact, this order is part of what
            // the test checks.
            Assert.AreEqual(ChangedUrisToText(changedURICollection),
        @"/[sect]Trans/[ch]tEng2FuelInlet ---> /[sect]Trans/[ch]tEng2FuelInlet
/[sect]Trans/[ch]tEng1FuelInlet ---> /[sect]Trans/[ch]tEng1FuelInlet
/[sect]RenameTwoChannels ---> /
");

            EquationPropertyValue[] properties;
            string results = accessor.GetProperties("", PropertyKind.All, out properties);
            Assert.AreEqual(results, "", results);

            // Library-level values stay at 22 after this deletion too.
            Assert.AreEqual(22, properties.Length);

            EquationPropertyValue DirtyFlag = Array.Find<EquationPropertyValue>(properties, p => p.Name == "DirtyFlag");

            Assert.AreEqual(DirtyFlag.Name, "DirtyFlag");
            Assert.AreEqual(DirtyFlag.IsArray, false);
            Assert.AreEqual(DirtyFlag.DataType, DataType.Boolean);
            // A delete that only removes references from the library still sets the modified flag.
            Assert.AreEqual(DirtyFlag.Value, true);
        }

        /// <summary>
        /// Deletes a nested condition. Its URI chains [cond] segments from the channel through the
        /// outer condition. The inner body reads Trans:tEng1FuelInlet and Trans:tEng2FuelInle, and
        /// the outer expression reads Trans:tEng1FuelInlet(0) and Constants:Pi. The listing shows
        /// the owning channel, tEng1FuelInlet and the constant, then the deleted condition mapped
        /// to "/".
        /// </summary>
        [TestMethod]
        public void EL_Call_Event_Delete_Condition()
        {
            Library.StorageXML.EquationLibrary EL = EquationLibrary_multy_path.GetELfromText(contentsEvent);

            if (EL == null)
            {
                Assert.Fail("EquationLibrary does not initialized correctly");
            }

            Library.Storage.IEquationAccessor accessor = EL;

            int[] conversions;
            string[] conversionErrors;
            Library.Storage.ChangedURICollection changedURICollection;

            // Test Delete Condition.

            accessor.Delete(new[] { "/[sect]Conditional/[ch]VectorCondition/[cond]Trans_tEng1FuelInle(0)_bigger_Constants_Pi/[cond]Trans_tEng1FuelInle(i)_bigger_Trans_tEng2FuelInle(i)" }, out conversions, out conversionErrors, out changedURICollection);
            // The reference written Constants:Pi is reported as /[sect]Constants/[ch]PI, the name
            // as stored in the library, so this listing depends on that lookup succeeding despite
            // the different letter case. The outer condition and its sibling ELSE stay in place
            // and are not listed.
            Assert.AreEqual(ChangedUrisToText(changedURICollection),
        @"/[sect]Conditional/[ch]VectorCondition ---> /[sect]Conditional/[ch]VectorCondition
/[sect]Trans/[ch]tEng1FuelInlet ---> /[sect]Trans/[ch]tEng1FuelInlet
/[sect]Constants/[ch]PI ---> /[sect]Constants/[ch]PI
/[sect]Conditional/[ch]VectorCondition/[cond]Trans_tEng1FuelInle(0)_bigger_Constants_Pi/[cond]Trans_tEng1FuelInle(i)_bigger_Trans_tEng2FuelInle(i) ---> /
");

            EquationPropertyValue[] properties;
            string results = accessor.GetProperties("", PropertyKind.All, out properties);
            // The property read is repeated after a condition-level delete, the smallest edit
            // among the delete tests.
            Assert.AreEqual(results, "", results);

            Assert.AreEqual(22, properties.Length);

            EquationPropertyValue DirtyFlag = Array.Find<EquationPropertyValue>(properties, p => p.Name == "DirtyFlag");

            Assert.AreEqual(DirtyFlag.Name, "DirtyFlag");
            Assert.AreEqual(DirtyFlag.IsArray, false);
            Assert.AreEqual(DirtyFlag.DataType, DataType.Boolean);
            // Removing one condition is enough to mark the whole library as modified.
            Assert.AreEqual(DirtyFlag.Value, true);
        }

        /// <summary>
        /// Replaces the logical expression of the ArrayEqualsScalar condition through the property
        /// named Condition. The new expression reads only Trans:EmissionStandards, which the
        /// condition already depended on. The edit is still reported: the owning channel and
        /// EmissionStandards both appear with unchanged URIs. The URI addresses the condition by
        /// its name attribute, which is derived from the old expression and is not changed by this
        /// edit.
        /// </summary>
        [TestMethod]
        public void EL_Call_Event_UpdateExpresion_oneself()
        {
            Library.StorageXML.EquationLibrary EL = EquationLibrary_multy_path.GetELfromText(contentsEvent);

            if (EL == null)
            {
                Assert.Fail("EquationLibrary does not initialized correctly");
            }

            Library.Storage.IEquationAccessor accessor = EL;

            int[] conversions;
            string[] conversionErrors;
            Library.Storage.ChangedURICollection changedURICollection;

            // Test Update Expresion

            string results = accessor.SetProperties("/[sect]Conditional/[ch]ArrayEqualsScalar/[cond]Trans_EmissionStandards(i)='EPA'_Or_Trans_EmissionStandards(i)='CARB'", new EquationPropertyValue[] { new EquationPropertyValue("Condition", false, LabCalc.TestData.DataModel.DataType.String, "Trans:EmissionStandards(i)") }, out conversions, out conversionErrors, out changedURICollection);
            // The edit must produce no conversions. If it does, the first conversion error becomes
            // the assertion message. The length check guards the index, because
            // conversionErrors[0] would throw on an empty array.
            Assert.AreEqual(0, conversions.Length, conversions.Length > 0 ? conversionErrors[0] : "");
            // results is an error text. Null and empty both mean success, and ?? keeps the message
            // argument from being null.
            Assert.IsTrue(string.IsNullOrEmpty(results), results ?? "");
            // The edited condition itself is not listed; only its channel and the channel its
            // expression and body read are.
            Assert.AreEqual(ChangedUrisToText(changedURICollection),
                @"/[sect]Conditional/[ch]ArrayEqualsScalar ---> /[sect]Conditional/[ch]ArrayEqualsScalar
/[sect]Trans/[ch]EmissionStandards ---> /[sect]Trans/[ch]EmissionStandards
");

            EquationPropertyValue[] properties;
            results = accessor.GetProperties("", PropertyKind.All, out properties);
            // The library-level read must succeed after a condition's expression has been
            // replaced.
            Assert.AreEqual(results, "", results);

            Assert.AreEqual(22, properties.Length);

            EquationPropertyValue DirtyFlag = Array.Find<EquationPropertyValue>(properties, p => p.Name == "DirtyFlag");

            Assert.AreEqual(DirtyFlag.Name, "DirtyFlag");
            Assert.AreEqual(DirtyFlag.IsArray, false);
            Assert.AreEqual(DirtyFlag.DataType, DataType.Boolean);
            // A property update sets the flag just as the deletes do, even when the new expression
            // has the same dependencies as before.
            Assert.AreEqual(DirtyFlag.Value, true);
        }

        /// <summary>
        /// Points the same condition at a different channel, Arithmetical:FuncABS(i). The body
        /// still reads Trans:EmissionStandards(i), so that dependency stays, and FuncABS is added.
        /// </summary>
        [TestMethod]
        public void EL_Call_Event_UpdateExpresion()
        {
            Library.StorageXML.EquationLibrary EL = EquationLibrary_multy_path.GetELfromText(contentsEvent);

            if (EL == null)
            {
                Assert.Fail("EquationLibrary does not initialized correctly");
            }

            Library.Storage.IEquationAccessor accessor = EL;

            int[] conversions;
            string[] conversionErrors;
            Library.Storage.ChangedURICollection changedURICollection;

            // Test Update Expresion

            string results = accessor.SetProperties("/[sect]Conditional/[ch]ArrayEqualsScalar/[cond]Trans_EmissionStandards(i)='EPA'_Or_Trans_EmissionStandards(i)='CARB'", new EquationPropertyValue[] { new EquationPropertyValue("Condition", false, LabCalc.TestData.DataModel.DataType.String, "Arithmetical:FuncABS(i)") }, out conversions, out conversionErrors, out changedURICollection);
            Assert.AreEqual(0, conversions.Length, conversions.Length > 0 ? conversionErrors[0] : "");
            Assert.IsTrue(string.IsNullOrEmpty(results), results ?? "");
            // Three lines: the owning channel, EmissionStandards kept through the body, then
            // FuncABS. FuncABS itself reads Trans:tEng1FuelInlet and Constants:PI, but those are
            // not listed, so only direct references are reported.
            Assert.AreEqual(ChangedUrisToText(changedURICollection),
                @"/[sect]Conditional/[ch]ArrayEqualsScalar ---> /[sect]Conditional/[ch]ArrayEqualsScalar
/[sect]Trans/[ch]EmissionStandards ---> /[sect]Trans/[ch]EmissionStandards
/[sect]Arithmetical/[ch]FuncABS ---> /[sect]Arithmetical/[ch]FuncABS
");

            EquationPropertyValue[] properties;
            results = accessor.GetProperties("", PropertyKind.All, out properties);
            // Properties are read again after an expression that adds a new dependency.
            Assert.AreEqual(results, "", results);

            Assert.AreEqual(22, properties.Length);

            EquationPropertyValue DirtyFlag = Array.Find<EquationPropertyValue>(properties, p => p.Name == "DirtyFlag");

            Assert.AreEqual(DirtyFlag.Name, "DirtyFlag");
            Assert.AreEqual(DirtyFlag.IsArray, false);
            Assert.AreEqual(DirtyFlag.DataType, DataType.Boolean);
            // The modified flag is expected after this dependency-changing update as well.
            Assert.AreEqual(DirtyFlag.Value, true);
        }

        /// <summary>
        /// Changes a section's scv rather than an equation. PhaseResults switches from
        /// TransResults:SCV_Phases to Trans:EmissionStandards through the property named Scv.
        /// </summary>
        [TestMethod]
        public void EL_Call_Event_Update_SCV()
        {
            Library.StorageXML.EquationLibrary EL = EquationLibrary_multy_path.GetELfromText(contentsEvent);

            if (EL == null)
            {
                Assert.Fail("EquationLibrary does not initialized correctly");
            }

            Library.Storage.IEquationAccessor accessor = EL;

            int[] conversions;
            string[] conversionErrors;
            Library.Storage.ChangedURICollection changedURICollection;

            // Test Update Section svc property.
            string result = accessor.SetProperties("/[sect]PhaseResults", new EquationPropertyValue[] { new EquationPropertyValue("Scv", false, LabCalc.TestData.DataModel.DataType.String, "Trans:EmissionStandards") }, out conversions, out conversionErrors, out changedURICollection);
            // An scv change must not produce conversions either. The first error text is shown if
            // it does.
            Assert.AreEqual(0, conversions.Length, conversions.Length > 0 ? conversionErrors[0] : "");
            Assert.IsTrue(string.IsNullOrEmpty(result), result ?? "");
            // Order: the edited section, then tEng1FuelInlet, which the section's channels read,
            // then the old control channel SCV_Phases, then the new one, EmissionStandards. Both
            // the dropped and the newly named control channel appear, each with identical before
            // and after URIs.
            Assert.AreEqual(ChangedUrisToText(changedURICollection),
                @"/[sect]PhaseResults ---> /[sect]PhaseResults
/[sect]Trans/[ch]tEng1FuelInlet ---> /[sect]Trans/[ch]tEng1FuelInlet
/[sect]TransResults/[ch]SCV_Phases ---> /[sect]TransResults/[ch]SCV_Phases
/[sect]Trans/[ch]EmissionStandards ---> /[sect]Trans/[ch]EmissionStandards
");

            EquationPropertyValue[] properties;
            result = accessor.GetProperties("", PropertyKind.All, out properties);
            Assert.AreEqual(result, "", result);

            // The scv edit leaves the number of library-level values unchanged.
            Assert.AreEqual(22, properties.Length);

            EquationPropertyValue DirtyFlag = Array.Find<EquationPropertyValue>(properties, p => p.Name == "DirtyFlag");

            Assert.AreEqual(DirtyFlag.Name, "DirtyFlag");
            Assert.AreEqual(DirtyFlag.IsArray, false);
            Assert.AreEqual(DirtyFlag.DataType, DataType.Boolean);
            // Changing only a section attribute still marks the library as modified.
            Assert.AreEqual(DirtyFlag.Value, true);
        }

        /// <summary>
        /// Renames the input channel tEng1FuelInlet to T12 through the Name property. The renamed
        /// channel's line is the only one whose URIs differ. It is followed by the referring
        /// channels and sections, in the order used by the delete tests, and then by each condition
        /// whose text contains the reference. The rename therefore reaches down to condition level,
        /// which a delete does not.
        /// </summary>
        [TestMethod]
        public void EL_Call_Event_Rename_Channel()
        {
            Library.StorageXML.EquationLibrary EL = EquationLibrary_multy_path.GetELfromText(contentsEvent);

            if (EL == null)
            {
                Assert.Fail("EquationLibrary does not initialized correctly");
            }

            Library.Storage.IEquationAccessor accessor = EL;

            int[] conversions;
            string[] conversionErrors;
            Library.Storage.ChangedURICollection changedURICollection;

            // Test Update Channel Name.

            string result = accessor.SetProperties("/[sect]Trans/[ch]tEng1FuelInlet", new EquationPropertyValue[] { new EquationPropertyValue("Name", false, LabCalc.TestData.DataModel.DataType.String, "T12") }, out conversions, out conversionErrors, out changedURICollection);
            Assert.AreEqual(0, conversions.Length, conversions.Length > 0 ? conversionErrors[0] : "");
            Assert.IsTrue(string.IsNullOrEmpty(result), result ?? "");
            // Conditions are listed only when their expression or body contains
            // Trans:tEng1FuelInlet. ArrayEquals contributes DEFAULT and
            // tEng1FuelInlet(i)=tEng2FuelInle(i) but not ELSE or LinkExample, and
            // VectorCondition's ELSE is listed for its ABS body. BothChannelInOnleEquation's
            // DEFAULT, which reads Trans:tEng1FuelInlet2222, is absent. Condition names are not
            // rewritten, so Trans_tEng1FuelInle(0)_bigger_Constants_Pi keeps its URI.
            Assert.AreEqual(ChangedUrisToText(changedURICollection),
            @"/[sect]Trans/[ch]tEng1FuelInlet ---> /[sect]Trans/[ch]T12
/[sect]PhaseResults/[ch]Temp_Fuel_Mean ---> /[sect]PhaseResults/[ch]Temp_Fuel_Mean
/[sect]PhaseResults/[ch]Temp_Fuel_Min ---> /[sect]PhaseResults/[ch]Temp_Fuel_Min
/[sect]PhaseResults/[ch]Temp_Fuel_Max ---> /[sect]PhaseResults/[ch]Temp_Fuel_Max
/[sect]RenameSCV ---> /[sect]RenameSCV
/[sect]RenameTwoChannels ---> /[sect]RenameTwoChannels
/[sect]Arithmetical/[ch]FuncABS ---> /[sect]Arithmetical/[ch]FuncABS
/[sect]Arithmetical/[ch]FuncArithm ---> /[sect]Arithmetical/[ch]FuncArithm
/[sect]Conditional/[ch]ArrayEquals ---> /[sect]Conditional/[ch]ArrayEquals
/[sect]Conditional/[ch]VectorCondition ---> /[sect]Conditional/[ch]VectorCondition
/[sect]PhaseResults/[ch]Temp_Fuel_Mean/[cond]DEFAULT ---> /[sect]PhaseResults/[ch]Temp_Fuel_Mean/[cond]DEFAULT
/[sect]PhaseResults/[ch]Temp_Fuel_Min/[cond]DEFAULT ---> /[sect]PhaseResults/[ch]Temp_Fuel_Min/[cond]DEFAULT
/[sect]PhaseResults/[ch]Temp_Fuel_Max/[cond]DEFAULT ---> /[sect]PhaseResults/[ch]Temp_Fuel_Max/[cond]DEFAULT
/[sect]Arithmetical/[ch]FuncABS/[cond]empty ---> /[sect]Arithmetical/[ch]FuncABS/[cond]empty
/[sect]Arithmetical/[ch]FuncArithm/[cond]empty ---> /[sect]Arithmetical/[ch]FuncArithm/[cond]empty
/[sect]Conditional/[ch]ArrayEquals/[cond]DEFAULT ---> /[sect]Conditional/[ch]ArrayEquals/[cond]DEFAULT
/[sect]Conditional/[ch]ArrayEquals/[cond]tEng1FuelInlet(i)=tEng2FuelInle(i) ---> /[sect]Conditional/[ch]ArrayEquals/[cond]tEng1FuelInlet(i)=tEng2FuelInle(i)
/[sect]Conditional/[ch]VectorCondition/[cond]Trans_tEng1FuelInle(0)_bigger_Constants_Pi ---> /[sect]Conditional/[ch]VectorCondition/[cond]Trans_tEng1FuelInle(0)_bigger_Constants_Pi
/[sect]Conditional/[ch]VectorCondition/[cond]Trans_tEng1FuelInle(0)_bigger_Constants_Pi/[cond]Trans_tEng1FuelInle(i)_bigger_Trans_tEng2FuelInle(i) ---> /[sect]Conditional/[ch]VectorCondition/[cond]Trans_tEng1FuelInle(0)_bigger_Constants_Pi/[cond]Trans_tEng1FuelInle(i)_bigger_Trans_tEng2FuelInle(i)
/[sect]Conditional/[ch]VectorCondition/[cond]Trans_tEng1FuelInle(0)_bigger_Constants_Pi/[cond]ELSE ---> /[sect]Conditional/[ch]VectorCondition/[cond]Trans_tEng1FuelInle(0)_bigger_Constants_Pi/[cond]ELSE
");

            EquationPropertyValue[] properties;
            result = accessor.GetProperties("", PropertyKind.All, out properties);
            // The read after a rename uses the same empty URI; a channel rename does not move the
            // library level.
            Assert.AreEqual(result, "", result);

            Assert.AreEqual(22, properties.Length);

            EquationPropertyValue DirtyFlag = Array.Find<EquationPropertyValue>(properties, p => p.Name == "DirtyFlag");

            Assert.AreEqual(DirtyFlag.Name, "DirtyFlag");
            Assert.AreEqual(DirtyFlag.IsArray, false);
            Assert.AreEqual(DirtyFlag.DataType, DataType.Boolean);
            // The rename marks the library as modified.
            Assert.AreEqual(DirtyFlag.Value, true);
        }

        /// <summary>
        /// Renames Density.CO, which no equation in contentsChassisDynoEU_CalcSet names directly.
        /// Besides the renamed channel, the listing holds only the two patterned Density.{...}
        /// channels of the same section, with unchanged URIs, and no condition lines. This test
        /// does not read DirtyFlag.
        /// </summary>
        [TestMethod]
        public void EL_Call_Event_Rename_Channel_ChassisDynoEU_CalcSet()
        {
            // Uses the larger library, whose Constants section holds both plain and patterned
            // Density channels.
            Library.StorageXML.EquationLibrary EL = EquationLibrary_multy_path.GetELfromText(contentsChassisDynoEU_CalcSet);

            if (EL == null)
            {
                Assert.Fail("EquationLibrary does not initialized correctly");
            }

            Library.Storage.IEquationAccessor accessor = EL;

            int[] conversions;
            string[] conversionErrors;
            Library.Storage.ChangedURICollection changedURICollection;

            // Test Update Channel Name.

            string result = accessor.SetProperties("/[sect]Constants/[ch]Density.CO", new EquationPropertyValue[] { new EquationPropertyValue("Name", false, LabCalc.TestData.DataModel.DataType.String, "Density.COxxx") }, out conversions, out conversionErrors, out changedURICollection);
            // Renaming a constant must convert without errors.
            Assert.AreEqual(0, conversions.Length, conversions.Length > 0 ? conversionErrors[0] : "");
            Assert.IsTrue(string.IsNullOrEmpty(result), result ?? "");
            // The renamed channel comes first with its new URI. The two patterned siblings follow
            // in the order they appear in the section, MeasuredModalComponents before
            // MeasuredPhaseComponents.
            Assert.AreEqual(ChangedUrisToText(changedURICollection),
            @"/[sect]Constants/[ch]Density.CO ---> /[sect]Constants/[ch]Density.COxxx
/[sect]Constants/[ch]Density.{PatternVectors:MeasuredModalComponents} ---> /[sect]Constants/[ch]Density.{PatternVectors:MeasuredModalComponents}
/[sect]Constants/[ch]Density.{PatternVectors:MeasuredPhaseComponents} ---> /[sect]Constants/[ch]Density.{PatternVectors:MeasuredPhaseComponents}
");

        }

        /// <summary>
        /// Renames the section Trans to Mops. The section line is the only one whose URIs differ,
        /// and its channels get no lines of their own. The referrers of all three Trans channels
        /// follow, in the order of the section-delete test, and then the condition lines. The
        /// condition lines include ArrayEquals' LinkExample, whose body reads only
        /// Trans:tEng2FuelInle(i), and BothChannelInOnleEquation's DEFAULT. Neither of those is
        /// listed when only the channel tEng1FuelInlet is renamed.
        /// </summary>
        [TestMethod]
        public void EL_Call_Event_Rename_Section()
        {
            Library.StorageXML.EquationLibrary EL = EquationLibrary_multy_path.GetELfromText(contentsEvent);

            if (EL == null)
            {
                Assert.Fail("EquationLibrary does not initialized correctly");
            }

            Library.Storage.IEquationAccessor accessor = EL;

            int[] conversions;
            string[] conversionErrors;
            Library.Storage.ChangedURICollection changedURICollection;

            // Test Update Section Name.

            string result = accessor.SetProperties("/[sect]Trans", new EquationPropertyValue[] { new EquationPropertyValue("Name", false, LabCalc.TestData.DataModel.DataType.String, "Mops") }, out conversions, out conversionErrors, out changedURICollection);
            Assert.AreEqual(0, conversions.Length, conversions.Length > 0 ? conversionErrors[0] : "");
            Assert.IsTrue(string.IsNullOrEmpty(result), result ?? "");
            // Condition lines follow document order, and each condition keeps its URI because
            // section renames leave condition names alone, as channel renames do.
            Assert.AreEqual(ChangedUrisToText(changedURICollection),
                @"/[sect]Trans ---> /[sect]Mops
/[sect]PhaseResults/[ch]Temp_Fuel_Mean ---> /[sect]PhaseResults/[ch]Temp_Fuel_Mean
/[sect]PhaseResults/[ch]Temp_Fuel_Min ---> /[sect]PhaseResults/[ch]Temp_Fuel_Min
/[sect]PhaseResults/[ch]Temp_Fuel_Max ---> /[sect]PhaseResults/[ch]Temp_Fuel_Max
/[sect]RenameSCV ---> /[sect]RenameSCV
/[sect]RenameTwoChannels ---> /[sect]RenameTwoChannels
/[sect]Arithmetical/[ch]FuncABS ---> /[sect]Arithmetical/[ch]FuncABS
/[sect]Arithmetical/[ch]FuncArithm ---> /[sect]Arithmetical/[ch]FuncArithm
/[sect]Conditional/[ch]ArrayEquals ---> /[sect]Conditional/[ch]ArrayEquals
/[sect]Conditional/[ch]VectorCondition ---> /[sect]Conditional/[ch]VectorCondition
/[sect]RenameTwoChannels/[ch]BothChannelInOnleEquation ---> /[sect]RenameTwoChannels/[ch]BothChannelInOnleEquation
/[sect]Conditional/[ch]ArrayEqualsScalar ---> /[sect]Conditional/[ch]ArrayEqualsScalar
/[sect]PhaseResults/[ch]Temp_Fuel_Mean/[cond]DEFAULT ---> /[sect]PhaseResults/[ch]Temp_Fuel_Mean/[cond]DEFAULT
/[sect]PhaseResults/[ch]Temp_Fuel_Min/[cond]DEFAULT ---> /[sect]PhaseResults/[ch]Temp_Fuel_Min/[cond]DEFAULT
/[sect]PhaseResults/[ch]Temp_Fuel_Max/[cond]DEFAULT ---> /[sect]PhaseResults/[ch]Temp_Fuel_Max/[cond]DEFAULT
/[sect]RenameTwoChannels/[ch]BothChannelInOnleEquation/[cond]DEFAULT ---> /[sect]RenameTwoChannels/[ch]BothChannelInOnleEquation/[cond]DEFAULT
/[sect]Arithmetical/[ch]FuncABS/[cond]empty ---> /[sect]Arithmetical/[ch]FuncABS/[cond]empty
/[sect]Arithmetical/[ch]FuncArithm/[cond]empty ---> /[sect]Arithmetical/[ch]FuncArithm/[cond]empty
/[sect]Conditional/[ch]ArrayEquals/[cond]DEFAULT ---> /[sect]Conditional/[ch]ArrayEquals/[cond]DEFAULT
/[sect]Conditional/[ch]ArrayEquals/[cond]tEng1FuelInlet(i)=tEng2FuelInle(i) ---> /[sect]Conditional/[ch]ArrayEquals/[cond]tEng1FuelInlet(i)=tEng2FuelInle(i)
/[sect]Conditional/[ch]ArrayEquals/[cond]LinkExample ---> /[sect]Conditional/[ch]ArrayEquals/[cond]LinkExample
/[sect]Conditional/[ch]ArrayEqualsScalar/[cond]Trans_EmissionStandards(i)='EPA'_Or_Trans_EmissionStandards(i)='CARB' ---> /[sect]Conditional/[ch]ArrayEqualsScalar/[cond]Trans_EmissionStandards(i)='EPA'_Or_Trans_EmissionStandards(i)='CARB'
/[sect]Conditional/[ch]VectorCondition/[cond]Trans_tEng1FuelInle(0)_bigger_Constants_Pi ---> /[sect]Conditional/[ch]VectorCondition/[cond]Trans_tEng1FuelInle(0)_bigger_Constants_Pi
/[sect]Conditional/[ch]VectorCondition/[cond]Trans_tEng1FuelInle(0)_bigger_Constants_Pi/[cond]Trans_tEng1FuelInle(i)_bigger_Trans_tEng2FuelInle(i) ---> /[sect]Conditional/[ch]VectorCondition/[cond]Trans_tEng1FuelInle(0)_bigger_Constants_Pi/[cond]Trans_tEng1FuelInle(i)_bigger_Trans_tEng2FuelInle(i)
/[sect]Conditional/[ch]VectorCondition/[cond]Trans_tEng1FuelInle(0)_bigger_Constants_Pi/[cond]ELSE ---> /[sect]Conditional/[ch]VectorCondition/[cond]Trans_tEng1FuelInle(0)_bigger_Constants_Pi/[cond]ELSE
");

            EquationPropertyValue[] properties;
            result = accessor.GetProperties("", PropertyKind.All, out properties);
            // The property read must succeed after the section that others' scv attributes name
            // has been renamed.
            Assert.AreEqual(result, "", result);

            Assert.AreEqual(22, properties.Length);

            EquationPropertyValue DirtyFlag = Array.Find<EquationPropertyValue>(properties, p => p.Name == "DirtyFlag");

            Assert.AreEqual(DirtyFlag.Name, "DirtyFlag");
            Assert.AreEqual(DirtyFlag.IsArray, false);
            Assert.AreEqual(DirtyFlag.DataType, DataType.Boolean);
            // A section rename sets the modified flag like the channel-level edits.
            Assert.AreEqual(DirtyFlag.Value, true);
        }

        /// <summary>
        /// Moves tEng1FuelInlet from Trans into PhaseResults with SetFathers, which takes the URIs
        /// to move and the URI of the new parent. The inputs use the tags [Sect] and [Ch] with
        /// capitals, while the listing shows [sect] and [ch], so either spelling is expected to
        /// work. The moved channel's line shows its new URI. Unlike a rename, the referrers that
        /// follow come without condition lines.
        /// </summary>
        [TestMethod]
        public void EL_Call_Event_SetFather()
        {
            Library.StorageXML.EquationLibrary EL = EquationLibrary_multy_path.GetELfromText(contentsEvent);

            if (EL == null)
            {
                Assert.Fail("EquationLibrary does not initialized correctly");
            }

            Library.Storage.IEquationAccessor accessor = EL;

            int[] conversions;
            string[] conversionErrors;
            Library.Storage.ChangedURICollection changedURICollection;

            // Test Set Father.

            string result = accessor.SetFathers(new string[] { "/[Sect]Trans/[Ch]tEng1FuelInlet" }, "/[Sect]PhaseResults", out conversions, out conversionErrors, out changedURICollection);
            // Moving a channel must convert without errors. The first error text becomes the
            // message otherwise.
            Assert.AreEqual(0, conversions.Length, conversions.Length > 0 ? conversionErrors[0] : "");
            Assert.IsTrue(string.IsNullOrEmpty(result), result ?? "");
            // Referrers keep their URIs and appear in the same order as for deleting the channel;
            // the moved channel leads the list.
            Assert.AreEqual(ChangedUrisToText(changedURICollection),
            @"/[sect]Trans/[ch]tEng1FuelInlet ---> /[sect]PhaseResults/[ch]tEng1FuelInlet
/[sect]PhaseResults/[ch]Temp_Fuel_Mean ---> /[sect]PhaseResults/[ch]Temp_Fuel_Mean
/[sect]PhaseResults/[ch]Temp_Fuel_Min ---> /[sect]PhaseResults/[ch]Temp_Fuel_Min
/[sect]PhaseResults/[ch]Temp_Fuel_Max ---> /[sect]PhaseResults/[ch]Temp_Fuel_Max
/[sect]RenameSCV ---> /[sect]RenameSCV
/[sect]RenameTwoChannels ---> /[sect]RenameTwoChannels
/[sect]Arithmetical/[ch]FuncABS ---> /[sect]Arithmetical/[ch]FuncABS
/[sect]Arithmetical/[ch]FuncArithm ---> /[sect]Arithmetical/[ch]FuncArithm
/[sect]Conditional/[ch]ArrayEquals ---> /[sect]Conditional/[ch]ArrayEquals
/[sect]Conditional/[ch]VectorCondition ---> /[sect]Conditional/[ch]VectorCondition
");

            EquationPropertyValue[] properties;
            result = accessor.GetProperties("", PropertyKind.All, out properties);
            Assert.AreEqual(result, "", result);

            Assert.AreEqual(22, properties.Length);

            EquationPropertyValue DirtyFlag = Array.Find<EquationPropertyValue>(properties, p => p.Name == "DirtyFlag");

            Assert.AreEqual(DirtyFlag.Name, "DirtyFlag");
            Assert.AreEqual(DirtyFlag.IsArray, false);
            Assert.AreEqual(DirtyFlag.DataType, DataType.Boolean);
            // After the move and before any save the flag is true, the state every other edit test
            // ends in.
            Assert.AreEqual(DirtyFlag.Value, true);

            // Test DirtyFlag get after save.

            EL.CreateXML(true);

            // Read again after CreateXML(true). The flag is still expected to be true, so that
            // call does not clear it.
            result = accessor.GetProperties("", PropertyKind.All, out properties);
            Assert.AreEqual(result, "", result);

            Assert.AreEqual(22, properties.Length);

            DirtyFlag = Array.Find<EquationPropertyValue>(properties, p => p.Name == "DirtyFlag");

            Assert.AreEqual(DirtyFlag.Name, "DirtyFlag");
            Assert.AreEqual(DirtyFlag.IsArray, false);
            Assert.AreEqual(DirtyFlag.DataType, DataType.Boolean);
            // Confirms the flag survived the first CreateXML call.
            Assert.AreEqual(DirtyFlag.Value, true);

            // CreateXML(false) is the call expected to reset the flag. The true call comes first,
            // so the test shows that it alone does not clear the flag before this one does.
            EL.CreateXML(false);

            result = accessor.GetProperties("", PropertyKind.All, out properties);
            Assert.AreEqual(result, "", result);

            Assert.AreEqual(22, properties.Length);

            DirtyFlag = Array.Find<EquationPropertyValue>(properties, p => p.Name == "DirtyFlag");

            Assert.AreEqual(DirtyFlag.Name, "DirtyFlag");
            Assert.AreEqual(DirtyFlag.IsArray, false);
            Assert.AreEqual(DirtyFlag.DataType, DataType.Boolean);
            // After CreateXML(false) the library reports itself as unmodified.
            Assert.AreEqual(DirtyFlag.Value, false);
        }

        /// <summary>
        /// Renames PatternVectors:MeasuredModalComponents, whose name appears inside braces in many
        /// channel names. Each channel embedding it is listed twice: once unchanged under the old
        /// name, then mapping the old name to the one containing
        /// {PatternVectors:MeasuredModalComponents777}. Next come the two inputs the renamed
        /// channel reads, Properties:MeasuredModalComponents and Constants:StringListSepartor.
        /// After them come the rewritten conditions, and finally every renamed channel again under
        /// its new name.
        /// </summary>
        [TestMethod]
        public void EL_Event_Rename_Channel_ChassisDynoEU_CalcSet()
        {
            Library.StorageXML.EquationLibrary EL = EquationLibrary_multy_path.GetELfromText(contentsChassisDynoEU_CalcSet);

            if (EL == null)
            {
                Assert.Fail("EquationLibrary does not initialized correctly");
            }

            Library.Storage.IEquationAccessor accessor = EL;

            int[] conversions;
            string[] conversionErrors;
            Library.Storage.ChangedURICollection changedURICollection;

            // Test Update Channel Name.

            string result = accessor.SetProperties("/[sect]PatternVectors/[ch]MeasuredModalComponents", new EquationPropertyValue[] { new EquationPropertyValue("Name", false, LabCalc.TestData.DataModel.DataType.String, "MeasuredModalComponents777") }, out conversions, out conversionErrors, out changedURICollection);
            // A rename that rewrites dozens of names must still produce no conversions.
            Assert.AreEqual(0, conversions.Length, conversions.Length > 0 ? conversionErrors[0] : "");
            Assert.IsTrue(string.IsNullOrEmpty(result), result ?? "");
            // Condition lines already use the new channel URIs. Conditions whose text does not
            // contain the reference are absent, such as MassPerDist's Equal_0 and the body-less
            // MVEG-Weighted. The other braced reference, {PatternVectors:MeasuredModalProbes}, is
            // left unchanged in every name.
            Assert.AreEqual(ChangedUrisToText(changedURICollection),
            @"/[sect]PatternVectors/[ch]MeasuredModalComponents ---> /[sect]PatternVectors/[ch]MeasuredModalComponents777
/[sect]Constants/[ch]Density.{PatternVectors:MeasuredModalComponents} ---> /[sect]Constants/[ch]Density.{PatternVectors:MeasuredModalComponents}
/[sect]Constants/[ch]Density.{PatternVectors:MeasuredModalComponents} ---> /[sect]Constants/[ch]Density.{PatternVectors:MeasuredModalComponents777}
/[sect]Continuous/[ch]Conc.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes} ---> /[sect]Continuous/[ch]Conc.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}
/[sect]Continuous/[ch]Conc.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes} ---> /[sect]Continuous/[ch]Conc.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}
/[sect]ContinuousResults/[ch]MassFlow.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes} ---> /[sect]ContinuousResults/[ch]MassFlow.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}
/[sect]ContinuousResults/[ch]MassFlow.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes} ---> /[sect]ContinuousResults/[ch]MassFlow.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}
/[sect]ModeResultsFromContinuous/[ch]Conc.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes} ---> /[sect]ModeResultsFromContinuous/[ch]Conc.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}
/[sect]ModeResultsFromContinuous/[ch]Conc.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes} ---> /[sect]ModeResultsFromContinuous/[ch]Conc.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}
/[sect]ModeResultsFromContinuous/[ch]Mass.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes} ---> /[sect]ModeResultsFromContinuous/[ch]Mass.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}
/[sect]ModeResultsFromContinuous/[ch]Mass.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes} ---> /[sect]ModeResultsFromContinuous/[ch]Mass.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}
/[sect]ModeResultsFromContinuous/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes} ---> /[sect]ModeResultsFromContinuous/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}
/[sect]ModeResultsFromContinuous/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes} ---> /[sect]ModeResultsFromContinuous/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}
/[sect]CycleResultsFromModeResults/[ch]Conc.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes} ---> /[sect]CycleResultsFromModeResults/[ch]Conc.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}
/[sect]CycleResultsFromModeResults/[ch]Conc.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes} ---> /[sect]CycleResultsFromModeResults/[ch]Conc.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}
/[sect]CycleResultsFromModeResults/[ch]Mass.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes} ---> /[sect]CycleResultsFromModeResults/[ch]Mass.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}
/[sect]CycleResultsFromModeResults/[ch]Mass.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes} ---> /[sect]CycleResultsFromModeResults/[ch]Mass.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}
/[sect]CycleResultsFromModeResults/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes} ---> /[sect]CycleResultsFromModeResults/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}
/[sect]CycleResultsFromModeResults/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes} ---> /[sect]CycleResultsFromModeResults/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}
/[sect]PhaseResultsFromCycleResults/[ch]Conc.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes} ---> /[sect]PhaseResultsFromCycleResults/[ch]Conc.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}
/[sect]PhaseResultsFromCycleResults/[ch]Conc.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes} ---> /[sect]PhaseResultsFromCycleResults/[ch]Conc.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}
/[sect]PhaseResultsFromCycleResults/[ch]Mass.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes} ---> /[sect]PhaseResultsFromCycleResults/[ch]Mass.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}
/[sect]PhaseResultsFromCycleResults/[ch]Mass.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes} ---> /[sect]PhaseResultsFromCycleResults/[ch]Mass.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}
/[sect]PhaseResultsFromCycleResults/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes} ---> /[sect]PhaseResultsFromCycleResults/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}
/[sect]PhaseResultsFromCycleResults/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes} ---> /[sect]PhaseResultsFromCycleResults/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}
/[sect]TestResults/[ch]Conc.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes} ---> /[sect]TestResults/[ch]Conc.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}
/[sect]TestResults/[ch]Conc.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes} ---> /[sect]TestResults/[ch]Conc.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}
/[sect]TestResults/[ch]Mass.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes} ---> /[sect]TestResults/[ch]Mass.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}
/[sect]TestResults/[ch]Mass.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes} ---> /[sect]TestResults/[ch]Mass.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}
/[sect]TestResults/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes} ---> /[sect]TestResults/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}
/[sect]TestResults/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes} ---> /[sect]TestResults/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}
/[sect]TestResults/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}.Weighted ---> /[sect]TestResults/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}.Weighted
/[sect]TestResults/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}.Weighted ---> /[sect]TestResults/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}.Weighted
/[sect]Properties/[ch]MeasuredModalComponents ---> /[sect]Properties/[ch]MeasuredModalComponents
/[sect]Constants/[ch]StringListSepartor ---> /[sect]Constants/[ch]StringListSepartor
/[sect]ContinuousResults/[ch]MassFlow.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}/[cond]ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute ---> /[sect]ContinuousResults/[ch]MassFlow.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}/[cond]ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute
/[sect]ModeResultsFromContinuous/[ch]Conc.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}/[cond]ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute ---> /[sect]ModeResultsFromContinuous/[ch]Conc.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}/[cond]ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute
/[sect]ModeResultsFromContinuous/[ch]Mass.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}/[cond]ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute ---> /[sect]ModeResultsFromContinuous/[ch]Mass.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}/[cond]ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute
/[sect]ModeResultsFromContinuous/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}/[cond]Not_Equal_0 ---> /[sect]ModeResultsFromContinuous/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}/[cond]Not_Equal_0
/[sect]CycleResultsFromModeResults/[ch]Conc.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}/[cond]ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute ---> /[sect]CycleResultsFromModeResults/[ch]Conc.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}/[cond]ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute
/[sect]CycleResultsFromModeResults/[ch]Mass.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}/[cond]ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute ---> /[sect]CycleResultsFromModeResults/[ch]Mass.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}/[cond]ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute
/[sect]CycleResultsFromModeResults/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}/[cond]ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute ---> /[sect]CycleResultsFromModeResults/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}/[cond]ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute
/[sect]PhaseResultsFromCycleResults/[ch]Conc.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}/[cond]ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute ---> /[sect]PhaseResultsFromCycleResults/[ch]Conc.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}/[cond]ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute
/[sect]PhaseResultsFromCycleResults/[ch]Mass.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}/[cond]ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute ---> /[sect]PhaseResultsFromCycleResults/[ch]Mass.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}/[cond]ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute
/[sect]PhaseResultsFromCycleResults/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}/[cond]ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute ---> /[sect]PhaseResultsFromCycleResults/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}/[cond]ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute
/[sect]TestResults/[ch]Conc.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}/[cond]ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute ---> /[sect]TestResults/[ch]Conc.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}/[cond]ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute
/[sect]TestResults/[ch]Mass.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}/[cond]ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute ---> /[sect]TestResults/[ch]Mass.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}/[cond]ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute
/[sect]TestResults/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}/[cond]ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute ---> /[sect]TestResults/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}/[cond]ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute
/[sect]TestResults/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}.Weighted/[cond]ELSE ---> /[sect]TestResults/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}.Weighted/[cond]ELSE
/[sect]TestResults/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}.Weighted/[cond]FTP75 ---> /[sect]TestResults/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}.Weighted/[cond]FTP75
/[sect]TestResults/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}.Weighted/[cond]WMTC ---> /[sect]TestResults/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}.Weighted/[cond]WMTC
/[sect]Constants/[ch]Density.{PatternVectors:MeasuredModalComponents777} ---> /[sect]Constants/[ch]Density.{PatternVectors:MeasuredModalComponents777}
/[sect]Continuous/[ch]Conc.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes} ---> /[sect]Continuous/[ch]Conc.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}
/[sect]ContinuousResults/[ch]MassFlow.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes} ---> /[sect]ContinuousResults/[ch]MassFlow.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}
/[sect]ModeResultsFromContinuous/[ch]Conc.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes} ---> /[sect]ModeResultsFromContinuous/[ch]Conc.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}
/[sect]ModeResultsFromContinuous/[ch]Mass.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes} ---> /[sect]ModeResultsFromContinuous/[ch]Mass.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}
/[sect]ModeResultsFromContinuous/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes} ---> /[sect]ModeResultsFromContinuous/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}
/[sect]CycleResultsFromModeResults/[ch]Conc.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes} ---> /[sect]CycleResultsFromModeResults/[ch]Conc.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}
/[sect]CycleResultsFromModeResults/[ch]Mass.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes} ---> /[sect]CycleResultsFromModeResults/[ch]Mass.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}
/[sect]CycleResultsFromModeResults/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes} ---> /[sect]CycleResultsFromModeResults/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}
/[sect]PhaseResultsFromCycleResults/[ch]Conc.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes} ---> /[sect]PhaseResultsFromCycleResults/[ch]Conc.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}
/[sect]PhaseResultsFromCycleResults/[ch]Mass.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes} ---> /[sect]PhaseResultsFromCycleResults/[ch]Mass.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}
/[sect]PhaseResultsFromCycleResults/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes} ---> /[sect]PhaseResultsFromCycleResults/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}
/[sect]TestResults/[ch]Conc.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes} ---> /[sect]TestResults/[ch]Conc.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}
/[sect]TestResults/[ch]Mass.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes} ---> /[sect]TestResults/[ch]Mass.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}
/[sect]TestResults/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes} ---> /[sect]TestResults/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}
/[sect]TestResults/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}.Weighted ---> /[sect]TestResults/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}.Weighted
");

        }

        /// <summary>
        /// Performs the rename tested by EL_Event_Rename_Channel_ChassisDynoEU_CalcSet through the
        /// object model instead of IEquationAccessor. Three dependent entities are fetched before
        /// the rename and read again afterwards. Those same objects report the new names and
        /// equation, so the rename updates them in place rather than replacing them.
        /// </summary>
        [TestMethod]
        public void RenamePatter_OnFineGrain_API()
        {
            // This test works on the larger library and never calls the accessor interface.
            Library.StorageXML.EquationLibrary EL = EquationLibrary_multy_path.GetELfromText(contentsChassisDynoEU_CalcSet);

            // Get channel for rename
            EquationSection SectionPatternVectors = EquationStorage.GetEquationStorage(EL, LabCalc.Environment.Core.Instance).Sections["PatternVectors"];
            // Sections and channels are found by plain name through indexers, without the section
            // prefix used in equations.
            EquationChannel MeasuredModalComponents = SectionPatternVectors.Channels["MeasuredModalComponents"];
            // Before refactoring
            EquationStorageEntity MassPerDistWeighted = EquationStorageEntity.GetInstanceByUri("/[sect]TestResults/[ch]MassPerDist.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}.Weighted", EL, LabCalc.Environment.Core.Instance);
            // This entity is a channel; its URI ends in a [ch] segment.
            EquationStorageEntity Cond = EquationStorageEntity.GetInstanceByUri("/[sect]Continuous/[ch]Conc.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}", EL, LabCalc.Environment.Core.Instance);
            // The as cast gives null if the URI resolves to something other than an
            // EquationCondition, and the IsNotNull check below catches that.
            EquationCondition WideChannelName = (EquationStorageEntity.GetInstanceByUri("/[sect]ContinuousResults/[ch]MassFlow.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}/[cond]ChannelWideUniqueEquationNameIdentifier_ToBeUsedOptionalByLinkAttribute", EL, LabCalc.Environment.Core.Instance) as EquationCondition);
            string debug = EquationStorageEntity.DebugInformation;
            // All four lookups must succeed before any name or equation is compared.
            Assert.IsNotNull(MeasuredModalComponents);
            Assert.IsNotNull(MassPerDistWeighted);
            Assert.IsNotNull(Cond);
            Assert.IsNotNull(WideChannelName);

            // These checks record the state before the rename: names and equation still contain
            // {PatternVectors:MeasuredModalComponents}.
            Assert.AreEqual(MassPerDistWeighted.Name, "MassPerDist.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}.Weighted");
            Assert.AreEqual(Cond.Name, "Conc.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}");
            // Equation holds only the condition body. The XML places that body after the desc
            // element on the same line, and the expected text shows neither the desc element nor
            // surrounding whitespace.
            Assert.AreEqual(WideChannelName.Equation, "Continuous:Conc.{PatternVectors:MeasuredModalComponents}.{PatternVectors:MeasuredModalProbes}*Continuous:VolFlow.CVS.Mix/60*Constants:Density.{PatternVectors:MeasuredModalComponents}*10^-3");
            // The description is returned exactly as stored, double space included.
            Assert.AreEqual(MassPerDistWeighted.Description, "The weighted  emissions for modal measurement");
            // The description is changed before the rename so that the test can later check the
            // rename keeps it.
            MassPerDistWeighted.Description = "New description";
            Assert.AreEqual(MassPerDistWeighted.Description, "New description");

            // Rename test1
            // Renaming channel is following: /[sect]PatternVectors/[ch]MeasuredModalComponents to /[sect]PatternVectors/[ch]MeasuredModalComponents777
            MeasuredModalComponents.Name = "MeasuredModalComponents777";

            // The Name assignment just above is the whole rename. The assertions that follow read
            // the updated dependents without any further call.
            debug = EquationStorageEntity.DebugInformation;
            // After refactoring
            Assert.AreEqual(MassPerDistWeighted.Name, "MassPerDist.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}.Weighted");
            // The Continuous channel's name is rewritten the same way as the weighted TestResults
            // channel checked just above.
            Assert.AreEqual(Cond.Name, "Conc.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}");
            // Both braced references to the renamed channel in the equation are rewritten,
            // including the one inside Constants:Density.{...}.
            Assert.AreEqual(WideChannelName.Equation, "Continuous:Conc.{PatternVectors:MeasuredModalComponents777}.{PatternVectors:MeasuredModalProbes}*Continuous:VolFlow.CVS.Mix/60*Constants:Density.{PatternVectors:MeasuredModalComponents777}*10^-3");
            // The description set before the rename survives it, so a rename changes names and
            // text references but not other properties.
            Assert.AreEqual(MassPerDistWeighted.Description, "New description");
            MassPerDistWeighted.Description = "Old description";
            // Description stays writable after the rename.
            Assert.AreEqual(MassPerDistWeighted.Description, "Old description");
            // More asserts
            Assert.AreEqual("MeasuredModalComponents777", MeasuredModalComponents.Name);
            // The channel's Uri follows its new name.
            Assert.AreEqual("/[sect]PatternVectors/[ch]MeasuredModalComponents777", MeasuredModalComponents.Uri);
        }

        /// <summary>
        /// Adds a channel whose only condition refers to channels that do not exist yet, then
        /// creates them one at a time and watches ChildrenChannels grow. Nothing resolves at first,
        /// one reference resolves after Constants:X is added, and two after Constants:Y. X is read
        /// only by the Equation and Y only by the LogicalExpression, so the count covers both
        /// texts.
        /// </summary>
        [TestMethod]
        public void Event_Add_VirtualChannal_Implementation()
        {
            Library.StorageXML.EquationLibrary EL = EquationLibrary_multy_path.GetELfromText(contentsChassisDynoEU_CalcSet);

            // Gets the object model over the parsed library, bound to Core.Instance. Every later
            // lookup goes through this storage.
            EquationStorage storage = EquationStorage.GetEquationStorage(EL, LabCalc.Environment.Core.Instance);
            Library.DataModel.EquationSection section = storage.Sections["TestResults"];
            // Channel A is built detached, given its properties, and only then added to
            // TestResults.
            EquationChannel newChannel = new EquationChannel("A", storage.Core);
            newChannel.Description = "Expression with virtual channel inside";
            newChannel.DataType = DataType.Null;
            newChannel.PermutationType = PatternPermutationType.None;
            newChannel.Unit = "kg";
            EquationChannel channelA = newChannel;
            // Adding A to Channels places it under /[sect]TestResults. The URI lookup below
            // depends on that.
            section.Channels.Add(channelA);
            // The name given here becomes the condition's URI segment, /[cond]TestSection_B_1.
            EquationCondition newCondition = new EquationCondition("TestSection_B_1", storage.Core);
            newCondition.Description = "test nested condition";
            // Neither Constants:X nor Constants:Y exists in the Constants section of
            // contentsChassisDynoEU_CalcSet at this point.
            newCondition.Equation = "Constants:X";
            newCondition.LogicalExpression = "Constants:Y=1";
            EquationCondition condition_B_1 = newCondition;
            // The condition is attached after its channel is already in the section, so it becomes
            // reachable by URI at once.
            channelA.Conditions.Add(condition_B_1);

            // Resolving the new URI must return the condition added above. Assert.AreEqual uses
            // Equals, so either the same instance or an overridden equality satisfies it.
            EquationStorageEntity expectedA_B_1 = EquationStorageEntity.GetInstanceByUri("/[sect]TestResults/[ch]A/[cond]TestSection_B_1", EL, LabCalc.Environment.Core.Instance);
            Assert.AreEqual(condition_B_1, expectedA_B_1);

            // With neither referenced channel present, nothing resolves and the child list is
            // empty.
            int expectedDependenciesCount = channelA.ChildrenChannels.Count;
            Assert.AreEqual(expectedDependenciesCount, 0);

            string dependenciesCompilationResults = string.Join(@"
", channelA.DependencyErrors);

            // The model is still edited after CreateXML(false). The counts below show that
            // channels added afterwards still update A's dependencies.
            EL.CreateXML(false);

            Library.DataModel.EquationSection sectionConstants = storage.Sections["Constants"];
            // X is created with the same property values as A, then added to Constants.
            EquationChannel newChannel1 = new EquationChannel("X", storage.Core);
            newChannel1.Description = "Replace virtual channel on creating";
            newChannel1.DataType = DataType.Null;
            newChannel1.PermutationType = PatternPermutationType.None;
            newChannel1.Unit = "kg";
            EquationChannel channelConstants_X = newChannel1;
            // Adding X to Constants is enough for A to pick it up; no call on A is made between
            // this add and the count.
            sectionConstants.Channels.Add(channelConstants_X);

            string expectedName = channelA.Name;
            System.Collections.Generic.IList<EquationChannel> dependencies = channelA.ChildrenChannels;

            // X now resolves, while Y still does not.
            Assert.AreEqual(dependencies.Count, 1);
            dependenciesCompilationResults = string.Join(@"
", channelA.DependencyErrors);

            // Y is created the same way as X, completing the set of names A's condition reads.
            EquationChannel newChannel2 = new EquationChannel("Y", storage.Core);
            newChannel2.Description = "Replace virtual channel on creating";
            newChannel2.DataType = DataType.Null;
            newChannel2.PermutationType = PatternPermutationType.None;
            newChannel2.Unit = "kg";
            EquationChannel channelConstants_Y = newChannel2;
            sectionConstants.Channels.Add(channelConstants_Y);

            expectedName = channelA.Name;
            dependencies = channelA.ChildrenChannels;

            // Both references resolve once Y exists, which covers the logical expression as well
            // as the equation.
            Assert.AreEqual(dependencies.Count, 2);
            dependenciesCompilationResults = string.Join(@"
", channelA.DependencyErrors);

            System.Collections.Generic.List<string> messages = new System.Collections.Generic.List<string>();
            // Rebuilds A's dependency information explicitly, returning messages through the out
            // parameter, after both referenced channels exist.
            channelA.InitializeDependencies(out messages);

            dependenciesCompilationResults = string.Join(@"
", channelA.DependencyErrors);
        }

        #endregion
    }
    #endregion
}
