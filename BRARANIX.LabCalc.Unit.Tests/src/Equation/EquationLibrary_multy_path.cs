/*
 * Unit tests that load equation libraries from inline XML text and check how Patch layers one
 * library over another. The tests check which sections and channels win, the exact error for a
 * refused overwrite, and which storages supply a channel. They also check delete, create and
 * rename across the stacked layers. Every library is built through GetELfromText, and each test
 * patches its main library in a fixed order because a later patch is expected to override an
 * earlier one for the same channel. Several rename tests keep XmlTag objects fetched before a
 * rename and assert that those same objects later show the new name in their text.
 */
namespace BRARANIX.LabCalc.Equation
{
    using BRARANIX.LabCalc.Calculation.Compiler;
    using BRARANIX.LabCalc.Equation.Library.Storage;
    using BRARANIX.LabCalc.Equation.Library.StorageXML;
    using BRARANIX.LabCalc.TestData.Cache;
    using BRARANIX.LabCalc.TestData.DataModel;
    using BRARANIX.LabCalc.TestData.Transformation;
    using Microsoft.VisualStudio.TestTools.UnitTesting;
    using System;
    using System.IO;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Holds the XML fixtures as static strings and the tests that combine them. Each test builds
    /// its own library instances from the strings, so tests share no library state.
    /// </summary>
    [TestClass]
    public class EquationLibrary_multy_path
    {
        /// <summary>
        /// Turns the text into a MemoryStream of its UTF-8 bytes, with null treated as an empty
        /// string, and connects a new EquationLibrary to that stream with an empty third argument.
        /// Connect signals problems through its returned string. Any non-blank return is raised as
        /// an Exception carrying that text, so a malformed fixture fails the test at load time
        /// rather than at some later assertion.
        /// </summary>
        public static EquationLibrary GetELfromText(string text)
        {
            try
            {
                var memStream = new MemoryStream(Encoding.UTF8.GetBytes(text ?? ""));
                var el = new EquationLibrary();
                // An empty or whitespace-only result means success; the check below relies on
                // exactly that convention.
                var Err = BehindLicenceCheck.Connect(el, memStream, String.Empty);
                if (!string.IsNullOrWhiteSpace(Err))
                {
                    throw new Exception(Err);
                }
                return el;
            }
            catch (Exception)
            {
                // A bare throw rethrows the caught exception with its original stack trace intact.
                throw;
            }
        }


        /// <summary>
        /// Connects a new library through the Connect overload that takes a string and a flag,
        /// passing true, and returns the library.
        /// </summary>
        public static EquationLibrary GetELfromFile(string text)
        {
            try
            {
                var el = new EquationLibrary();
                BehindLicenceCheck.Connect(el, text, true);
                return el;
                
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Main library used by the first three tests. Trans holds exactly three channels, and the
        /// channel count asserted after patching depends on that. TransResults/SCV_Phases has an
        /// empty description and a DEFAULT condition, so a patch that redefines it is a real
        /// channel conflict. ResultsPatterned carries a non-empty scv and a multi-line description
        /// that the second test expects to survive a patch. Channel names containing {Section:Name}
        /// placeholders, together with the patmeth attribute, give the patterned rename tests their
        /// shape.
        /// </summary>
        static string EL1 =
        #region el_body
        @"<?xml version=""1.0"" encoding=""utf-8""?>
<elf>
  <revs>
    <rev major = ""1"" minor= ""1""  rev= ""Blabla1"" auth= ""Sample Team1"" time= ""2012-09-22T09:35:12"" />
    <rev major= ""2"" minor= ""0""  rev= ""Blabla2"" auth= ""Sample Team2"" time= ""2011-09-22T09:35:12"" />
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

  <!-- Case to show Conditions. Start:  -->
  <sect name=""Conditional""  scv="""">
    <desc>This sections contains examples of vector and scalar conditions.</desc>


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


  <sect name = ""ResultsPatterned"" sectpat=""{'Mode','Cycle'}"" scv=""OnlineResultsPatterned:SCV_Modes"">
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

</elf>";
        #endregion

        /// <summary>
        /// First patch for EL1. It adds EmissionStandards2 to Trans and redefines
        /// TransResults/SCV_Phases with the description Replaced Channel and no condition. Because
        /// SCV_Phases already exists in EL1, a non-overwriting Patch with this text is expected to
        /// be refused, while an overwriting one replaces the channel.
        /// </summary>
        static string EL_path1 =
       #region el1_body
       @"<?xml version=""1.0"" encoding=""utf-8""?>
<elf>
  <revs>
    <rev major = ""1"" minor= ""1""  rev= ""Blabla1"" auth= ""Sample Team1"" time= ""2012-09-22T09:35:12"" />
    <rev major= ""2"" minor= ""0""  rev= ""Blabla2"" auth= ""Sample Team2"" time= ""2011-09-22T09:35:12"" />
  </revs>
  <desc>Demo Equation Library Definition</desc>
  
  <sect name=""Trans""  scv="""">
    <desc>Recorder Trans section description</desc>    
    <ch name=""EmissionStandards2""  dtype=""String"" unit="""" >
      <desc>This channel demonstrates how scalar  condition   works</desc>
    </ch>
  </sect>

  <sect name=""TransResults""  scv="""">
    <desc>Recorder Trans Results section description</desc>
    <ch name=""SCV_Phases""  dtype=""Int32"" unit="""" >
      <desc>Replaced Channel</desc>      
    </ch>
  </sect>
  
</elf>";
        #endregion

        /// <summary>
        /// Patch that redefines the ResultsPatterned section with a new description, an empty scv
        /// and no channels, and adds a new section BlaBlaBla. It shares a section name with EL1 but
        /// no channel, which is why a non-overwriting Patch with it is expected to succeed.
        /// </summary>
        static string EL_path2 =
       #region el1_body
       @"<?xml version=""1.0"" encoding=""utf-8""?>
<elf>
  <revs>
    <rev major = ""1"" minor= ""1""  rev= ""Blabla1"" auth= ""Sample Team1"" time= ""2012-09-22T09:35:12"" />
    <rev major= ""2"" minor= ""0""  rev= ""Blabla2"" auth= ""Sample Team2"" time= ""2011-09-22T09:35:12"" />
  </revs>
  <desc>New decription</desc>
  
  <sect name = ""ResultsPatterned"" sectpat=""{'Mode','Cycle'}"" scv="""">
     <desc>New decription</desc>
  </sect>

  <sect name = ""BlaBlaBla"" scv="""">
    <desc>New decription</desc>
    <ch name=""BlaBlaBlaName""  dtype=""Int32"" unit="""" >
      <desc>BlaBlaBla description</desc>      
    </ch>
  </sect>

</elf>";
        #endregion

        /// <summary>
        /// Minimal patch with no revs or top-level description. It only redefines
        /// TransResults/SCV_Phases, and its path 3 wording identifies this layer in assertions.
        /// </summary>
        static string EL_path3 =
     #region el1_body
     @"<?xml version=""1.0"" encoding=""utf-8""?>
<elf>
  <sect name=""TransResults""  scv="""">
    <desc>TransResults path 3</desc>
    <ch name=""SCV_Phases""  dtype=""Int32"" unit="""" >
      <desc>Replaced Channel path 3</desc>      
    </ch>
  </sect>
  
</elf>";
        #endregion
       
        /// <summary>
        /// Same shape as EL_path3 but worded path 4. The delete test applies it after EL_path3, so
        /// the expected path 4 description shows that the last overwriting patch wins.
        /// </summary>
        static string EL_path4 =
     #region el1_body
     @"<?xml version=""1.0"" encoding=""utf-8""?>
<elf>
  <sect name=""TransResults""  scv="""">
    <desc>TransResults path 4</desc>
    <ch name=""SCV_Phases""  dtype=""Int32"" unit="""" >
      <desc>Replaced Channel path 4</desc>      
    </ch>
  </sect>
  
</elf>";
        #endregion


        /// <summary>
        /// Base layer for the multi-patch and rename tests. The DEFAULT condition of sec1/ch2
        /// refers to Sec4:RenameTarget, a channel that exists only in simple_Path2. The section is
        /// written Sec4 here, but the rename test expects the rewritten text to read
        /// sec4:newRenameTarget after the channel is renamed.
        /// </summary>
        static string simple_Path1 =
       #region el1_body
       @"<?xml version=""1.0"" encoding=""utf-8""?>
<elf>
  <sect name=""sec1""  scv="""">
    <desc>Path1 sec1</desc>    
    <ch name=""ch1""  dtype=""String"" unit="""" >
      <desc>Path1 sec1 ch1</desc>
    </ch>
    <ch name=""ch2""  dtype=""String"" unit="""" >
      <desc>Path1 sec1 ch2</desc>
      <cond exp=""DEFAULT"" name=""DEFAULT"" link="""">
        <desc>Default density</desc>
        Sec4:RenameTarget
      </cond>
    </ch>
  </sect>
</elf>";
        #endregion

        /// <summary>
        /// Second layer. It redefines sec1/ch2 without a condition and adds sec3 and sec4. In sec4,
        /// newnameneverbeupdated gives the rename test a name to collide with, and RenameTarget is
        /// the channel referenced from the base layer's condition.
        /// </summary>
        static string simple_Path2 =
       #region el1_body
       @"<?xml version=""1.0"" encoding=""utf-8""?>
<elf>
  <sect name=""sec1""  scv="""">
    <desc>Path2 sec1</desc>    
    <ch name=""ch2""  dtype=""String"" unit="""" >
      <desc>Path2 sec1 ch2</desc>
    </ch>
  </sect>
  <sect name=""sec3""  scv="""">
    <desc>Path2 sec3</desc>    
    <ch name=""ch4""  dtype=""String"" unit="""" >
      <desc>Path2 sec3 ch4</desc>
    </ch>
  </sect>
  <sect name=""sec4""  scv="""">
    <desc>Path2 sec4</desc>    
    <ch name=""ch5""  dtype=""String"" unit="""" >
      <desc>Path2 sec4 ch5</desc>
    </ch>
    <ch name=""newnameneverbeupdated""  dtype=""String"" unit="""" >
      <desc>Path3 sec4 newnameneverbeupdated</desc>
    </ch>
    <ch name=""RenameTarget""  dtype=""String"" unit="""" >
      <desc>Path3 sec4 RenameTarget</desc>
    </ch>
  </sect>
</elf>";
        #endregion

        /// <summary>
        /// Third layer. It adds sec2 and a second definition of sec4 holding only ch5, so after
        /// both patches ch5 is defined in two layers with different descriptions.
        /// </summary>
        static string simple_Path3 =
        #region el1_body
        @"<?xml version=""1.0"" encoding=""utf-8""?>
<elf>
  <sect name=""sec2""  scv="""">
    <desc>Path3 sec2</desc>    
    <ch name=""ch3""  dtype=""String"" unit="""" >
      <desc>Path3 sec2 ch3</desc>
    </ch>
  </sect>
  <sect name=""sec4""  scv="""">
    <desc>Path3 sec4</desc>    
    <ch name=""ch5""  dtype=""String"" unit="""" >
      <desc>Path3 sec4 ch5</desc>
    </ch>    
  </sect>
</elf>";
        #endregion


        /// <summary>
        /// 
        /// EL1 (main) is patched with EL_path1 without overwriting, which must fail.
        /// Then it is patched with another copy of EL_path1 with overwriting and
        /// the added and replaced channels are checked.
        /// 
        /// </summary>
        [TestMethod]
        public void EquationLibrary_path1_addChanel_and_replace_channel()
        {
            // arrange, GetELfromText EL1, EL_path1 twice
            EquationLibrary MAIN  = GetELfromText (EL1);
            // Two libraries are built from the same EL_path1 text, so the refused non-overwriting
            // patch and the later overwriting patch each work on their own instance.
            IEquationAccessor PATH1 = GetELfromText(EL_path1);
            IEquationAccessor PATH2 = GetELfromText(EL_path1); // again another

            // act
            string err = String.Empty;
            // URIs follow the form /[sect]Section/[ch]Channel, and deeper levels append further
            // /[kind]Name segments.
            String section = "/[sect]Trans";
            String existing = "/[sect]Trans/[ch]EmissionStandards2";
            // EmissionStandards is defined in EL1 but not in EL_path1; EmissionStandards2 is
            // defined only in EL_path1.
            String notExisting = "/[sect]Trans/[ch]EmissionStandards";
            String old_path_section_with_adding = "/[sect]TransResults/[ch]SCV_Phases";

            // test #1: ListChildren children of MAIN before PATH1
            String[] children;
            // ListChildren returns an error string, empty on success, and fills children with full
            // child URIs. The empty second argument is passed as the filter.
            err = ((IEquationAccessor)MAIN).ListChildren(section, String.Empty, 
                EquationEntity.Channel, out children);
            Assert.AreEqual(String.Empty, err, err);
            // 3 is the number of channels under Trans in EL1 alone.
            Assert.AreEqual(children.Length == 3, true); // whole main

            // This is the same object as MAIN, held as EquationLibrary so that GetXMLTag can be
            // called for direct tag access.
            EquationLibrary mainConnected = MAIN as EquationLibrary;

            //test #2: get direct access to the TransResults/SCV_Phases before Patching 
            XmlTag beforePatch = mainConnected.GetXMLTag(old_path_section_with_adding);
            // EL1 gives SCV_Phases an empty desc element, so the description reads as an empty
            // string before patching.
            Assert.AreEqual("", beforePatch.Decription); // no abstract and description

            // test #42: patch and attempt to patch the section with new channel
            err = ((IEquationAccessor)MAIN).Patch(PATH1, false);
            // The exact wording is asserted, so changing the message text for a refused channel
            // overwrite breaks this test.
            Assert.AreEqual("Channel /[sect]TransResults/[ch]SCV_Phases cannot be overwrited in path.", err,
                "Wrong Path 1 pathed correctly.");

            // test #42: patch and overwrite channel
            err = ((IEquationAccessor)MAIN).Patch(PATH2, true);
            // With overwriting allowed, the same kind of conflict yields an empty error string.
            Assert.AreEqual("", err, "Path 2 does not pathed.");

            //test #2.1: get direct access to the TransResults/SCV_Phases
            XmlTag afterPatch = mainConnected.GetXMLTag(old_path_section_with_adding);
            // The tag is fetched again after the patch; the test expects the description from
            // EL_path1 in place of EL1's empty one.
            Assert.AreEqual("Replaced Channel", afterPatch.Decription);

            XmlTag Tranc = mainConnected.GetXMLTag(existing);
            XmlTag Condi = mainConnected.GetXMLTag(notExisting);


            //test 3.1: get process description
            err = ((IEquationAccessor)MAIN).ListChildren(section, String.Empty, 
                EquationEntity.Channel, out children);
            Assert.AreEqual(String.Empty, err, err);
            // 4 is EL1's three Trans channels plus EmissionStandards2 from the patch.
            Assert.AreEqual(children.Length == 4, true); // whole main

            // EL1's channels come first in their XML order, and the patch's new channel is
            // appended after them.
            Assert.AreEqual("/[sect]Trans/[ch]tEng1FuelInlet", children[0]);
            Assert.AreEqual("/[sect]Trans/[ch]tEng2FuelInlet", children[1]);
            Assert.AreEqual("/[sect]Trans/[ch]EmissionStandards", children[2]);
            Assert.AreEqual("/[sect]Trans/[ch]EmissionStandards2", children[3]);

            // test #2: stack of patches - URI to tell us from which storage comes from - test
            IEquationAccessor[] stack = ((IEquationAccessor)MAIN).StackOfPatches;
            // Two entries are expected after one refused and one accepted patch.
            Assert.AreEqual(stack.Length == 2, true);
            // The patches were loaded from memory streams by GetELfromText, and the test expects
            // the second stack entry's Connection text to reflect that.
            Assert.AreEqual(stack[1].Connection.StartsWith("Memory stream"), true);
            ((IEquationAccessor)MAIN).Disconnect();
        }

        [TestMethod]
        public void EquationLibrary_path2_description_replace_in_section()
        {
            // get both files
            EquationLibrary MAIN = GetELfromText(EL1);
            // EL_path2 redefines only a section and adds another, so even the non-overwriting
            // Patch below is expected to return an empty string.
            IEquationAccessor PATH2 = GetELfromText(EL_path2);
            // patch main with path
            string err = ((IEquationAccessor)MAIN).Patch(PATH2, false);
            Assert.AreEqual("", err, "Path 2 does not pathed.");

            // list sections 
            string[] Sections;
            // An empty parent URI with EquationEntity.Section lists the top-level sections.
            err = ((IEquationAccessor)MAIN).ListChildren("", "", EquationEntity.Section, out Sections);
            Assert.AreEqual("", err, "Path 2 does not pathed.");
            // EL1's five sections are expected in document order, followed by BlaBlaBla, the one
            // section the patch adds.
            Assert.AreEqual("/[sect]Trans", Sections[0]);
            Assert.AreEqual("/[sect]TransResults", Sections[1]);
            Assert.AreEqual("/[sect]Conditional", Sections[2]);
            Assert.AreEqual("/[sect]OnlineResultsPatterned", Sections[3]);
            Assert.AreEqual("/[sect]ResultsPatterned", Sections[4]);
            Assert.AreEqual("/[sect]BlaBlaBla", Sections[5]);

            // check for the content - it should contains of the reworked section description
            var PATH22 = PATH2 as EquationLibrary;
            // This reads the patch library itself, not MAIN, so it shows the patch's own section
            // description.
            XmlTag contentXML =  PATH22.GetXMLTag("/[sect]ResultsPatterned");
            Assert.AreEqual("New decription", contentXML.Decription);

            // but another sections should be not touched
            EquationPropertyValue[] properties;
            // Reading the same section through MAIN is expected to give EL1's description and scv.
            // The patch's new description and its empty scv did not replace them.
            err = ((IEquationAccessor)MAIN).GetProperties(
                "/[sect]ResultsPatterned", PropertyKind.All, out properties);
            Assert.AreEqual("", err, "Path 2 does not pathed.");
            // FirstOrDefault yields null when no property has that name, and the Value access
            // below would then throw and fail the test.
            var scv_res = properties.FirstOrDefault(x => x.Name == "Scv");
            var desc_res = properties.FirstOrDefault(x => x.Name == "Description");

            // Contains is used because EL1's description spans several indented lines, so the
            // stored text carries surrounding whitespace and line breaks.
            Assert.AreEqual(true, desc_res.Value.ToString().Contains(
                "This is a sample of the pattern section, helping to instantiate several sections and their channels from the template parameters."));
            Assert.AreEqual("OnlineResultsPatterned:SCV_Modes", scv_res.Value);
        }

        #region Path handling


        /// <summary>
        /// find all sections, channels in EL1. and then delete - look this
        /// </summary>
        [TestMethod]
        public void EquationLibrary_delete_channel_from_path4_path3_path1_and_main_el()
        {
            // get both files
            IEquationAccessor MAIN = GetELfromText(EL1);
            // EL_path1, EL_path3 and EL_path4 all define TransResults/SCV_Phases and are applied
            // with overwrite in that order, so the channel ends up defined in four layers.
            IEquationAccessor PATH1 = GetELfromText(EL_path1);
            IEquationAccessor PATH3 = GetELfromText(EL_path3);
            IEquationAccessor PATH4 = GetELfromText(EL_path4);

            // patch main with path and overwrite
            string err = MAIN.Patch(PATH1, true);
            Assert.AreEqual("", err, "Path 1 does not pathed.");
            err = MAIN.Patch(PATH3, true);
            Assert.AreEqual("", err, "Path 3 does not pathed.");
            err = MAIN.Patch(PATH4, true);
            Assert.AreEqual("", err, "Path 4 does not pathed.");

            // get some props from the main one to check how it deleted
            EquationPropertyValue[] properties;
            err = MAIN.GetProperties(
                "/[sect]TransResults/[ch]SCV_Phases", PropertyKind.All, out properties);
            Assert.AreEqual("", err);
            var desc_res = properties.FirstOrDefault(x => x.Name == "Description");
            // The last overwriting patch wins, so the description comes from EL_path4.
            Assert.AreEqual("Replaced Channel path 4", desc_res.Value); // path4 overwrites all path before

            // lets check what we have
            (MAIN as EquationLibrary).CreateXML(true);
            
            // delete the channel - look that it is totally deleted
            int[] PositionOfItemInListToDelete;
            // Delete fills three out values: positions, names of children removed from patch
            // layers, and a collection of changed URIs. The test asserts only the first two.
            string[] ChildItemDeletedOutOfPath;
            ChangedURICollection Changes;
            // The URIs to remove are passed as an array, so one call can delete several items.
            MAIN.Delete(new []{"/[sect]TransResults/[ch]SCV_Phases"}, 
                out PositionOfItemInListToDelete, out ChildItemDeletedOutOfPath, out Changes);
            // No positions and no child names are expected for this channel, although it was
            // defined in four layers.
            Assert.AreEqual(PositionOfItemInListToDelete.Length, 0);
            Assert.AreEqual(ChildItemDeletedOutOfPath.Length, 0);

            (MAIN as EquationLibrary).CreateXML(true);

            // tries to get a abstract and properties from the channel
            err = MAIN.GetProperties(
                "/[sect]TransResults/[ch]SCV_Phases", PropertyKind.All, out properties);
            // After the delete the URI no longer resolves through MAIN, and GetProperties reports
            // it with the Incorrect uri message wrapping the URI in quotes.
            Assert.AreEqual("Incorrect uri ='/[sect]TransResults/[ch]SCV_Phases'", err);
        }

        #endregion Path handling

        #region multypath rename
        
        [TestMethod]
        public void EquationLibrary_simple_pathes()
        {
            // get both files
            EquationLibrary CRUD = GetELfromText(simple_Path1);
            // Two patch layers are applied on top of simple_Path1, in the order simple_Path2 then
            // simple_Path3.
            IEquationAccessor PATH2 = GetELfromText(simple_Path2);
            IEquationAccessor PATH3 = GetELfromText(simple_Path3);

            // go
            ((IEquationAccessor)CRUD).Patch(PATH2, true);
            ((IEquationAccessor)CRUD).Patch(PATH3, true);

            // get 
            var crudDB = CRUD as EquationLibrary;
            // GetXMLTag with an empty URI returns the root tag, and Children() gives its sections
            // in merged order. sec1 keeps the base description Path1 sec1 even though simple_Path2
            // redefines it, and sec4 keeps Path2 sec4 even though simple_Path3 also defines it. So
            // an overwriting patch is expected to leave an existing section's description alone.
            string[] resSecsCompletedLevel1 = crudDB.GetXMLTag("").Children().Select(o => o.Decription).ToArray();
            Assert.AreEqual(resSecsCompletedLevel1[0], "Path1 sec1");
            Assert.AreEqual(resSecsCompletedLevel1[1], "Path2 sec3");
            Assert.AreEqual(resSecsCompletedLevel1[2], "Path2 sec4");
            // sec2 appears only in the last patch, so it comes after sec3 and sec4 rather than in
            // name order.
            Assert.AreEqual(resSecsCompletedLevel1[3], "Path3 sec2");

            // Unlike the sections, the channel ch2 is replaced. ch1 keeps its base description,
            // while ch2 takes simple_Path2's description.
            string[] resChCompletedLevel2_sec1 = crudDB.GetXMLTag("/[sect]sec1").Children().Select(o => o.Decription).ToArray();
            Assert.AreEqual(resChCompletedLevel2_sec1[0], "Path1 sec1 ch1");
            Assert.AreEqual(resChCompletedLevel2_sec1[1], "Path2 sec1 ch2");

            string[] resChCompletedLevel2_sec2 = crudDB.GetXMLTag("/[sect]sec2").Children().Select(o => o.Decription).ToArray();
            Assert.AreEqual(resChCompletedLevel2_sec2[0], "Path3 sec2 ch3");
            string[] resChCompletedLevel2_sec3 = crudDB.GetXMLTag("/[sect]sec3").Children().Select(o => o.Decription).ToArray();
            Assert.AreEqual(resChCompletedLevel2_sec3[0], "Path2 sec3 ch4");
            string[] resChCompletedLevel2_sec4 = crudDB.GetXMLTag("/[sect]sec4").Children().Select(o => o.Decription).ToArray();
            // ch5 in sec4 shows simple_Path3's description because that layer was applied last.
            Assert.AreEqual(resChCompletedLevel2_sec4[0], "Path3 sec4 ch5");
            
            // stub at all
            Assert.IsTrue(true);
        }

        [TestMethod]
        public void EquationLibrary_simple_pathes_create()
        {
            // get both files
            EquationLibrary CRUD = GetELfromText(simple_Path1);
            IEquationAccessor PATH2 = GetELfromText(simple_Path2);
            IEquationAccessor PATH3 = GetELfromText(simple_Path3);

            // go
            ((IEquationAccessor)CRUD).Patch(PATH2, true);
            ((IEquationAccessor)CRUD).Patch(PATH3, true);

            // get 
            EquationLibrary crudDB = CRUD as EquationLibrary;
            crudDB.GetXMLTag("/[sect]sec1");
            crudDB.GetXMLTag("/[sect]sec2");
            crudDB.GetXMLTag("/[sect]sec3");
            crudDB.GetXMLTag("/[sect]sec4");

            int[] positions;
            string[] created;
            ChangedURICollection Changed;

            // test create empty items + 1
            var res = ((IEquationAccessor)CRUD).CreateChildren( "/[sect]sec1",
                EquationEntity.Channel, new String[] { "ch1" }, out positions, out created, out Changed);
            // ch1 already exists under sec1 in the merged library. The call returns no error but
            // reports zero positions and zero created names.
            Assert.AreEqual("", res);
            Assert.AreEqual(positions.Length, 0);
            Assert.AreEqual(created.Length, 0);

            // test create empty items + 1
            res = PATH2.CreateChildren("/[sect]sec1",
                EquationEntity.Channel, new String[] { "ch1" }, out positions, out created, out Changed);
            // PATH2's own sec1 holds only ch2, yet the test still expects no error and nothing
            // reported as created.
            Assert.AreEqual("", res);
            Assert.AreEqual(positions.Length, 0);
            Assert.AreEqual(created.Length, 0);

            // test create empty items + 1
            res = PATH3.CreateChildren("/[sect]sec1",
                EquationEntity.Channel, new String[] { "ch1" }, out positions, out created, out Changed);
            // simple_Path3 has no sec1, so creating a child there fails with the Incorrect uri
            // message for the parent URI.
            Assert.AreEqual("Incorrect uri ='/[sect]sec1'", res);
            

            Assert.IsTrue(true);
        }

        [TestMethod]
        public void EquationLibrary_stack_ch2_sources()
        {
            // get both files
            EquationLibrary CRUD = GetELfromText(simple_Path1);
            IEquationAccessor PATH2 = GetELfromText(simple_Path2);
            IEquationAccessor PATH3 = GetELfromText(simple_Path3);

            // go
            ((IEquationAccessor)CRUD).Patch(PATH2, true);
            ((IEquationAccessor)CRUD).Patch(PATH3, true);

            // get the sources of the channel
            string[] sources;
            ((IEquationAccessor)CRUD).GetStackOfStorages("/[sect]sec1/[ch]ch2", out sources);
            // ch2 is defined in simple_Path1 and simple_Path2 but not in simple_Path3. The test
            // expects only those two storages, with the later-applied layer first and the base
            // library's connection second.
            Assert.AreEqual(PATH2.Connection, sources[0]);
            Assert.AreEqual(((IEquationAccessor)CRUD).Connection, sources[1]);
            // stub at all
            Assert.IsTrue(true);
        }

        #endregion Multipath rename

        #region Rename: single and multy path aspects

        /// <summary>
        /// - simple_Path1 is patched with simple_Path2 and renaming of channels is checked.
        /// - Then it is patched with simple_Path3 and renaming of channels and sections is checked.
        /// </summary>
        [TestMethod]
        public void EquationLibrary_RenameChannel()
        {
            //////////////////////////////////////////////////////////////
            // Patch path element              
            IEquationAccessor CRUD  = GetELfromText(simple_Path1);
            IEquationAccessor PATH2 = GetELfromText(simple_Path2);
            IEquationAccessor PATH3 = GetELfromText(simple_Path3);

            // extraction level
            XmlTag NowEquationCrud =  (CRUD as EquationLibrary).GetXMLTag("/[sect]sec1/[ch]ch2/[cond]DEFAULT");
            // Both tags are taken before any patch or rename. The first is the base condition
            // whose text names RenameTarget. The second is ch5 inside PATH2's own tree, kept so
            // later assertions can show that a rename reaches that layer's tag object.
            XmlTag inPath1EquationNumber88 = (PATH2 as EquationLibrary).GetXMLTag("/[sect]sec4/[ch]ch5");

            // patch
            var errMessage = CRUD.Patch(PATH2, true);
            Assert.AreEqual(errMessage, "");
            
            string[] err;
            int[] valsNonActive;
            ChangedURICollection renameCHRefs;

            /////////////////////////////////////////////////////////////
            // The final ch sometimes shall be removed by it new name ( in case of collision).
            Assert.AreEqual("",  CRUD.SetProperties(
                "/[sect]sec4/[ch]ch5", 
                new EquationPropertyValue[] { 
                    new EquationPropertyValue("Name", false, DataType.String, "newnameneverbeupdated") }, 
                out valsNonActive, out err, out renameCHRefs));
            // SetProperties returns an empty overall result, and per-property failures arrive in
            // err. Renaming ch5 to the name of an existing sibling gives exactly one error with
            // this wording, and the channel keeps its name.
            Assert.AreEqual(1, err.Length);
            Assert.AreEqual("Rename '/[sect]sec4/[ch]ch5' fail, node with the same name exists /[sect]sec4/[ch]newnameneverbeupdated.", err[0]);
            
            // The renaming have to go through dependent channels ( in case of no collision).
            Assert.AreEqual("",  CRUD.SetProperties(
                "/[sect]sec4/[ch]RenameTarget", 
                new EquationPropertyValue[] { 
                    new EquationPropertyValue ("Name", false, DataType.String, "newRenameTarget") }, 
                out valsNonActive, out err, out renameCHRefs));
            // RenameTarget lives in the patch layer, but its new name is expected to be written
            // into the base layer's condition text read through the tag captured earlier.
            Assert.AreEqual(0, err.Length);
            Assert.IsTrue(
                 NowEquationCrud.Value.Contains("sec4:newRenameTarget"),
                 "Deep renaming RenameTarget fail");
            //////////////////////////////////////////////////////////////
            // patch with simple_Path3
            Assert.AreEqual("",  CRUD.Patch(PATH3, true)); 

            //////////////////////////////////////////////////////////////////
            // set a new name of the channel which exists in both patches
            Assert.AreEqual("",  CRUD.SetProperties(
                "/[sect]sec4/[ch]ch5", 
                new EquationPropertyValue[] { 
                    new EquationPropertyValue ("Name", false, DataType.String, "newCh5Value") }, 
                out valsNonActive, out err, out renameCHRefs));
            // ch5 is now defined in both patch layers, and one rename is expected to succeed
            // without errors for both.
            Assert.AreEqual(0, err.Length);

            // check that renaming is applied on all layers
            XmlTag NowEquationTagCrud  =  (CRUD as EquationLibrary).GetXMLTag("/[sect]sec4/[ch]newCh5Value");          
            // The tag captured from PATH2 before the rename now carries the new name.
            Assert.AreEqual(inPath1EquationNumber88.Name,      "newCh5Value",    
                "Rename channel name on all layers fail");
            // Each layer keeps its own description while sharing the new name, and the merged view
            // shows simple_Path3's version.
            Assert.AreEqual(inPath1EquationNumber88.Decription, "Path2 sec4 ch5");
            Assert.AreEqual(NowEquationTagCrud.Decription,     "Path3 sec4 ch5");
            Assert.AreNotEqual(inPath1EquationNumber88, NowEquationTagCrud); // must be not the same
            // Renaming a channel to its current name is not treated as a collision and yields no
            // error.
            Assert.AreEqual("",  CRUD.SetProperties(
                "/[sect]sec4/[ch]newCh5Value", 
                new EquationPropertyValue[] { 
                    new EquationPropertyValue ("Name", false, DataType.String, "newCh5Value") }, 
                out valsNonActive, out err, out renameCHRefs));
            Assert.AreEqual(0, err.Length);

            
            // --------------------------------------------------------------------------------
            // rename a very long name - is should pass the validation
            Assert.AreEqual("",  CRUD.SetProperties(
                "/[sect]sec4", 
                new EquationPropertyValue[] { 
                    new EquationPropertyValue ("Name", false, DataType.String,
                        "secccccccccccccccccccccccccccc") }, 
                out valsNonActive, out err, out renameCHRefs));
            // A long section name passes validation, and the section rename is expected to change
            // the section prefix in the dependent condition text.
            Assert.AreEqual(0, err.Length);
            
            // Depended ch function have to be updated 
            Assert.IsTrue(
                 NowEquationCrud.Value.Contains("secccccccccccccccccccccccccccc:newRenameTarget"),
                 "Deep renaming RenameTarget fail");

            // change it back with the same result
            Assert.AreEqual("",  CRUD.SetProperties(
                "/[sect]secccccccccccccccccccccccccccc", 
                new EquationPropertyValue[] { 
                    new EquationPropertyValue ("Name", false, DataType.String, "sec4") }, 
                out valsNonActive, out err, out renameCHRefs));
            // Renaming the section back to sec4 is expected to succeed with no error.
            Assert.AreEqual(0, err.Length);

            // collision
            Assert.AreEqual("",  CRUD.SetProperties(
                "/[sect]sec3", 
                new EquationPropertyValue[] { 
                    new EquationPropertyValue ("Name", false, DataType.String, "sec2") }, 
                out valsNonActive, out err, out renameCHRefs));
            // sec2 exists in the merged library from simple_Path3, so renaming sec3 to it fails
            // with one error naming the existing section.
            Assert.AreEqual(1, err.Length);
            Assert.AreEqual("Rename '/[sect]sec3' fail, node with the same name exists /[sect]sec2.",
                err[0]);

            // lenght
            Assert.AreEqual("",  CRUD.SetProperties(
                "/[sect]sec3", 
                new EquationPropertyValue[] { 
                    new EquationPropertyValue ("Name", false, DataType.String, "sec333333333333333") }, 
                out valsNonActive, out err, out renameCHRefs));
            // A new name that collides with nothing succeeds; sec3 keeps this longer name for the
            // rest of the test.
            Assert.AreEqual(0, err.Length);
            
            // A third section rename checks that the dependent condition keeps following the
            // section through repeated renames.
            Assert.AreEqual("",  CRUD.SetProperties(
                "/[sect]sec4", 
                new EquationPropertyValue[] { 
                    new EquationPropertyValue ("Name", false, DataType.String, "DeepSec4") }, 
                out valsNonActive, out err, out renameCHRefs));
            Assert.AreEqual(0, err.Length);
            
            // After the renames sec4, then secccccccccccccccccccccccccccc, then sec4, then
            // DeepSec4, the captured condition is expected to hold only the latest section prefix.
            Assert.IsTrue(
                 NowEquationCrud.Value.Contains("DeepSec4:newRenameTarget"),
                 "Deep renaming RenameTarget fail");

            Assert.IsTrue(true);
        }

        [TestMethod]
        public void EquationLibrary_rename_all_places_of_using()
        {

            //////////////////////////////////////////////////////////////
            // Patch path element              
            IEquationAccessor CRUD = GetELfromText(EquationLibrary_CRUD_Test.contents);
            
            // check that we have a variables 
            string[] names;
            // Uses the fixture text held by EquationLibrary_CRUD_Test, which is expected to
            // contain OnlineResultsPatterned with these four patterned channels.
            Assert.AreEqual("", CRUD.ListChildren(
                "/[sect]OnlineResultsPatterned",
            String.Empty, EquationEntity.Channel, out names));
            // FirstOrDefault returns null when the name is missing, so AreNotEqual(null, ...)
            // asserts that the name is present.
            Assert.AreNotEqual(null, names.FirstOrDefault(x => x == "/[sect]OnlineResultsPatterned/[ch]Conc_{Attributes:Comp}.Wet_FTIR_{Attributes:Probe}_Shift"));
            Assert.AreNotEqual(null, names.FirstOrDefault(x => x == "/[sect]OnlineResultsPatterned/[ch]Factor.MassFlow_Weight_FTIR_{Attributes:Probe}"));
            Assert.AreNotEqual(null, names.FirstOrDefault(x => x == "/[sect]OnlineResultsPatterned/[ch]Conc_{Attributes:SpecComp}.Wet_FTIR_{Attributes:SpecProbe}_Shift"));
            Assert.AreNotEqual(null, names.FirstOrDefault(x => x == "/[sect]OnlineResultsPatterned/[ch]Factor.MassFlow_Weight_FTIR_{Attributes:SpecProbe}"));            

            // rename attrib {Attributes:Comp}
            int[] act;
            string[] err;
            ChangedURICollection renameCHRefs;
            // The new name is applied to the Attributes section, whose name appears inside the
            // {Section:Name} placeholders of the patterned channel names.
            EquationPropertyValue[] valNewsNonActive = new EquationPropertyValue[]{
                    new EquationPropertyValue("Name", false, DataType.String, "XXXXXXXXX")};

            // Renaming a section that the patterned names refer to is expected to produce no
            // per-property errors.
            Assert.AreEqual("",  CRUD.SetProperties(
                "/[sect]Attributes", valNewsNonActive, out act, out err, out renameCHRefs));
            Assert.AreEqual(0, err.Length);


            Assert.AreEqual("", CRUD.ListChildren(
                "/[sect]OnlineResultsPatterned",
            String.Empty, EquationEntity.Channel, out names));

            
            // The placeholder prefix is rewritten inside the channel names themselves, including
            // names with two placeholders:
            // Conc_{Attributes:Comp}.Wet_FTIR_{Attributes:Probe}_Shift becomes
            // Conc_{XXXXXXXXX:Comp}.Wet_FTIR_{XXXXXXXXX:Probe}_Shift.
            Assert.AreNotEqual(null, names.FirstOrDefault(x => x == "/[sect]OnlineResultsPatterned/[ch]Conc_{XXXXXXXXX:Comp}.Wet_FTIR_{XXXXXXXXX:Probe}_Shift"));
            Assert.AreNotEqual(null, names.FirstOrDefault(x => x == "/[sect]OnlineResultsPatterned/[ch]Factor.MassFlow_Weight_FTIR_{XXXXXXXXX:Probe}"));
            Assert.AreNotEqual(null, names.FirstOrDefault(x => x == "/[sect]OnlineResultsPatterned/[ch]Conc_{XXXXXXXXX:SpecComp}.Wet_FTIR_{XXXXXXXXX:SpecProbe}_Shift"));
            Assert.AreNotEqual(null, names.FirstOrDefault(x => x == "/[sect]OnlineResultsPatterned/[ch]Factor.MassFlow_Weight_FTIR_{XXXXXXXXX:SpecProbe}"));
        }


        [TestMethod]
        public void EquationLibrary_rename_section_everywhere()
        {
            // Each rename test builds a fresh library from the shared fixture text, so renames in
            // one test do not affect another.
            IEquationAccessor CRUD = GetELfromText(EquationLibrary_CRUD_Test.contents);

            int[] act;
            string[] err;
            ChangedURICollection renameCHRefs;
            // ".Trans."
            EquationPropertyValue[] valsNews = new EquationPropertyValue[]{
                    new EquationPropertyValue("Name", false, DataType.String, "XXXXXXXXX")};
            // Renaming Trans is expected to rewrite every Trans: prefix in expressions, conditions
            // and scv values across the library.
            Assert.AreEqual("",  CRUD.SetProperties(
                "/[sect]Trans", valsNews, out act, out err, out renameCHRefs));
            Assert.AreEqual(0, err.Length);


            // check of cond where a long name is used
            EquationPropertyValue[] properties;
            // Nested conditions are addressed by chaining [cond] segments after the channel.
            Assert.AreEqual("", CRUD.GetProperties(
                "/[sect]Conditional/[ch]VectorCondition/[cond]Trans_tEng1FuelInle(0)_bigger_Constants_Pi/[cond]Trans_tEng1FuelInle(i)_bigger_Trans_tEng2FuelInle(i)",
                PropertyKind.All, out properties));
            // The test expects the Expression property to hold the comparison and the Condition
            // property the sum, both with XXXXXXXXX in place of Trans.
            var exper = properties.FirstOrDefault(x => x.Name == "Expression");
            Assert.AreEqual("XXXXXXXXX:tEng1FuelInle(i) > XXXXXXXXX:tEng2FuelInle(i)", exper.Value);
            exper = properties.FirstOrDefault(x => x.Name == "Condition");
            Assert.AreEqual("XXXXXXXXX:tEng1FuelInle(i) + XXXXXXXXX:tEng2FuelInle(i)", exper.Value);


            string[] sections;
            // The section list is checked both ways: the old name is absent and the new one
            // present.
            Assert.AreEqual("", CRUD.ListChildren("", String.Empty,
                EquationEntity.Section, out sections));
            Assert.AreEqual(null, sections.FirstOrDefault(x => x == "/[sect]Trans"));
            Assert.AreNotEqual(null, sections.FirstOrDefault(x => x == "/[sect]XXXXXXXXX"));


            // check for 'Trans'
            string[] children;
            // The channels move with the section and are listed under its new URI.
            Assert.AreEqual("", CRUD.ListChildren(
                "/[sect]XXXXXXXXX",
                String.Empty, EquationEntity.Channel, out children));
            Assert.AreNotEqual(null, children.FirstOrDefault(x => x == "/[sect]XXXXXXXXX/[ch]tEng2FuelInlet"));


            // check for 'SCV'
            Assert.AreEqual("", CRUD.GetProperties(
                "/[sect]RenameSCV",
                PropertyKind.All, out properties));
            // The scv of RenameSCV is a Section:Channel reference, and its section part is
            // expected to follow the rename.
            exper = properties.FirstOrDefault(x => x.Name == "Scv");
            Assert.AreEqual("XXXXXXXXX:tEng1FuelInlet", exper.Value);

        }


        [TestMethod]
        public void EquationLibrary_rename_dependent_channel()
        {
            //////////////////////////////////////////////////////////////
            // Patch path element              
            var CRUD = (GetELfromText(EquationLibrary_CRUD_Test.contents)) as IEquationAccessor;
            int[] act;
            string[] err;
            ChangedURICollection renameCHRefs;
            
            EquationPropertyValue[] valsIn = new EquationPropertyValue[]{
                    new EquationPropertyValue("Name", false, DataType.String, "newnameneverbeupdated")
            };
            // Renaming tEng1FuelInlet within Trans is expected to succeed and to update every
            // equation that references it.
            string errMessage = CRUD.SetProperties(
                "/[sect]Trans/[ch]tEng1FuelInlet", valsIn, out act, out err, out renameCHRefs);
            Assert.AreEqual("", errMessage, errMessage);

            //  the properties was changed
            EquationPropertyValue[] values;
            
            // The old URI no longer resolves and gives the Incorrect uri message.
            errMessage  = CRUD.GetProperties("/[sect]Trans/[ch]tEng1FuelInlet", PropertyKind.All, out values);
            Assert.AreEqual("Incorrect uri ='/[sect]Trans/[ch]tEng1FuelInlet'", errMessage, "Cannot get properties of the /[sect]Trans /[ch]tEng1FuelInlet");
            
            errMessage = CRUD.GetProperties("/[sect]Trans/[ch]newnameneverbeupdated", PropertyKind.All, out values);
            Assert.AreEqual("", errMessage, "Cannot get properties of the /[sect]Trans/[ch]tEng1FuelInlet");
            // LastOrDefault picks the last Name property if several are returned; it must hold the
            // new name.
            Assert.AreEqual(values.LastOrDefault(x => x.Name == "Name").Value, "newnameneverbeupdated");

            // applied channels should be
            string absPath = "/[sect]PhaseResults/[ch]Temp_Fuel_Max/[cond]DEFAULT";
            // The DEFAULT condition of Temp_Fuel_Max refers to the renamed channel, and its
            // Condition text is expected to read MAX(Trans:newnameneverbeupdated).
            errMessage = CRUD.GetProperties(absPath, PropertyKind.All, out values);
            Assert.AreEqual(String.Empty, errMessage, "Cannot get properties of the /[sect]Trans/[ch]tEng1FuelInlet");
            
            Assert.AreEqual(
                (Array.Find(values,
                (EquationPropertyValue p) => p.Name == "Condition").Value
                as string),
                "BRARANIX.LabCalc.Equation.Math.Native.NumericFuncs.MAX(Trans:newnameneverbeupdated)");
        }


        [TestMethod]
        public void EquationLibrary_rename_dependent_channel2()
        {
            //////////////////////////////////////////////////////////////
            // Patch path element              
            var CRUD = (GetELfromText(EquationLibrary_CRUD_Test.contents)) as IEquationAccessor;

            string errMessage;
            // The verbatim literal changes nothing here, because the URI contains no backslashes.
            string uri = @"/[sect]TransResults/[ch]SCV_Phases";

            int[] act;
            string[] err;
            ChangedURICollection renameCHRefs;
            EquationPropertyValue[] valsIn = new EquationPropertyValue[]{
                    new EquationPropertyValue("Name", false, DataType.String, "newnameneverbeupdated")
            };
            // SCV_Phases is referenced by the scv of PhaseResults, so this rename must reach a
            // section property as well as equations.
            errMessage = CRUD.SetProperties(
                uri, valsIn, out act, out err, out renameCHRefs);
            Assert.AreEqual("", errMessage, errMessage);

            // the properties was changed
            EquationPropertyValue[] values;
            errMessage = CRUD.GetProperties(uri, PropertyKind.All, out values);
            // After the rename the old channel URI no longer resolves.
            Assert.AreEqual("Incorrect uri ='/[sect]TransResults/[ch]SCV_Phases'", errMessage, "Cannot get properties of the " + uri);
            
            // applied channels should be
            string absPath = @"/[sect]PhaseResults";
            // The scv is read from the section itself and is expected to read
            // TransResults:newnameneverbeupdated.
            errMessage = CRUD.GetProperties(absPath, PropertyKind.All, out values);
            Assert.AreEqual(String.Empty, errMessage, "Cannot get properties of the " + uri);
            Assert.AreEqual(
                (Array.Find(values,
                (EquationPropertyValue p) => p.Name == "Scv").Value
                as string),
                "TransResults:newnameneverbeupdated");
        }


        [TestMethod]
        public void EquationLibrary_rename_two_channels()
        {
            //////////////////////////////////////////////////////////////
            // Patch path element              
            var CRUD = (GetELfromText(EquationLibrary_CRUD_Test.contents)) as IEquationAccessor;

            string errMessage;
            string uri = "/[sect]Trans/[ch]tEng1FuelInlet";
            // This condition uses tEng1FuelInlet and tEng1FuelInlet2. The latter begins with the
            // renamed name, which makes it a check that only whole names are replaced.
            string absPath1 = @"/[sect]RenameTwoChannels/[ch]BothChannelInOnleEquation/[cond]DEFAULT";

            int[] act;
            string[] err;
            ChangedURICollection renameCHRefs;
            EquationPropertyValue[] valsIn = new EquationPropertyValue[]{
                    new EquationPropertyValue("Name", false, DataType.String, "XXXXXXX")
            };
            // Only tEng1FuelInlet is renamed, to XXXXXXX.
            errMessage = CRUD.SetProperties(
                uri, valsIn, out act, out err, out renameCHRefs);
            Assert.AreEqual("", errMessage, errMessage);


            // the properties was changed
            Assert.AreEqual(0, err.Length, err.FirstOrDefault());

            EquationPropertyValue[] values;
            errMessage  = CRUD.GetProperties(absPath1, PropertyKind.All, out values);
            Assert.AreEqual(String.Empty, errMessage, "Cannot get properties of the " + uri);
            
            string cond = (Array.Find(values,
                (EquationPropertyValue p) => p.Name == "Condition")
                .Value as string);
            // The expected text shows MAX(Trans:XXXXXXX) next to the untouched
            // MAX(Trans:tEng1FuelInlet2), so no substring replacement touched the longer name.
            Assert.AreEqual(true, cond.Contains(
                "BRARANIX.LabCalc.Equation.Math.Native.NumericFuncs.MAX(Trans:XXXXXXX) + BRARANIX.LabCalc.Equation.Math.Native.NumericFuncs.MAX(Trans:tEng1FuelInlet2)"));
        }


        [TestMethod]
        public void EquationLibrary_rename_patterned_channels()
        {
            //////////////////////////////////////////////////////////////
            // Patch path element              
            var CRUD = (GetELfromText(EquationLibrary_CRUD_Test.contents)) as IEquationAccessor;

            // The channel is a patterned one, and its name carries two {Attributes:...}
            // placeholders.
            string inp1absNameP = @"/[sect]ResultsPatterned/[ch]UsedDependently_Conc_{Attributes:SpecComp}_FTIR_{Attributes:SpecProbe}";

            int[] act;
            string[] err;
            ChangedURICollection renameCHRefs;
            // The new name keeps both placeholders and only changes the fixed text around them,
            // dropping Conc_ and appending xxx.
            EquationPropertyValue[] valsIn = new EquationPropertyValue[]{ 
                new EquationPropertyValue ("Name", false, DataType.String,
    "UsedDependently{Attributes:SpecComp}_FTIR_{Attributes:SpecProbe}xxx") };

            // rename of channel with the second kind of patterned channels
            string inp1errMessage = CRUD.SetProperties(inp1absNameP, valsIn, out act, out err, out renameCHRefs);
            // Both the overall result and the per-property error list must be empty for the
            // patterned rename.
            Assert.AreEqual("", inp1errMessage, inp1errMessage);
            Assert.AreEqual(0, err.Length, err.FirstOrDefault());

            // check a section condition
            EquationPropertyValue[] values;

            // The empty condition of ForRename/RenamePatterned refers to the patterned channel,
            // and its text is checked for the new name.
            inp1errMessage = CRUD.GetProperties("/[sect]ForRename/[ch]RenamePatterned/[cond]empty", PropertyKind.All, out values);
            Assert.AreEqual(String.Empty, inp1errMessage, "Cannot get properties of the " + inp1absNameP);
            
            // The section condition is updated?
            string inp1cond = (Array.Find(values, (EquationPropertyValue p) => p.Name == "Condition").Value
                as string);

            // Contains is used because the condition may hold more text around the reference; only
            // the presence of the new patterned name is asserted.
            Assert.AreEqual(true, inp1cond.Contains(
                "UsedDependently{Attributes:SpecComp}_FTIR_{Attributes:SpecProbe}xxx"));
        }

        #endregion Rename section in the path
    }
}
