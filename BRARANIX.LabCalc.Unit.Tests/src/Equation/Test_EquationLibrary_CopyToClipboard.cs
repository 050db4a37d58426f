using System;
using System.Windows.Forms;
using System.Collections.Generic;
using BRARANIX.LabCalc.TestData.DataModel;
using BRARANIX.LabCalc.Equation.Library.DataModel;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace BRARANIX.LabCalc.Equation
{
  /// <summary>
  /// Test class to test functionality of methods which were created in chapter added in the dev.1.4
  /// </summary>
  [TestClass]
  public class Test_EquationLibrary_CopyToClipboard
  {
    /// <summary>
    /// Test sections list
    /// </summary>
    private List<EquationSection> sections;

    /// <summary>
    /// Uris of node
    /// </summary>
    private List<string> uris;

    /// <summary>
    /// This method will be called for each test
    /// </summary>
    [TestInitialize]
    public void TestInitialize()
    {
      // Every section shares the Core of this one storage. The accessor string is just a label;
      // nothing here reads it back.
      EquationStorage element = new EquationStorage("No accessor", LabCalc.Environment.Core.Instance);

      // The descriptions contain non-ASCII text so that the XML written to the clipboard has to
      // carry it intact.
      EquationSection section = new EquationSection("Section1", element.Core)
      {
        Name = "Section1",
        Description = "Description Section1 驚いた彼は道を走っていった日本語"
      };

      element.Sections.Add(section);

      EquationChannel channel = new EquationChannel("Channel1", section.Core)
      {
        Description = "Description Channel1 驚いた彼は道を走っていった日本語",
        Unit = "h",
        DataType = DataType.Int32
      };

      section.Channels.Add(channel);

      EquationSection section2 = new EquationSection("Section2", element.Core)
      {
        Description = "Description Section2 驚いた彼は道を走っていった日本語"
      };

      element.Sections.Add(section2);

      // Same name as the channel in Section1, but under another section. The URIs still differ
      // because each one includes its section name.
      EquationChannel channel2 = new EquationChannel("Channel1", section2.Core)
      {
        Description = "Description Channel1",
        Unit = "m",
        DataType = DataType.Double
      };
      EquationChannel channel3 = new EquationChannel("Channel2", section2.Core)
      {
        Description = "Description Channel2 驚いた彼は道を走っていった日本語",
        Unit = "kg",
        DataType = DataType.Double
      };

      section2.Channels.Add(channel2);
      section2.Channels.Add(channel3);

      EquationCondition cond1 = new EquationCondition("Condition1", channel.Core)
      {
        Description = "Description Condition1",
        LogicalExpression = "default",
        Equation = "0"
      };
      channel.Conditions.Add(cond1);

      EquationCondition cond2 = new EquationCondition("Condition1", channel2.Core)
      {
        Description = "Description Condition1",
        LogicalExpression = "else",
        Equation = "1"
      };
      channel2.Conditions.Add(cond2);

      EquationCondition cond3 = new EquationCondition("Condition1", channel3.Core)
      {
        Description = "Description Condition1",
        LogicalExpression = "1 > 0",
        Equation = "123"
      };
      channel3.Conditions.Add(cond3);      
      
      // Condition nested under another condition, so copying a channel has to carry a second level
      // of conditions along with it.
      EquationCondition cond4 = new EquationCondition("Condition1Condition1", cond3.Core)
      {
        Description = "Description Condition1Condition1",
        LogicalExpression = "3 > 0",
        Equation = "132"
      };
      cond3.Conditions.Add(cond4);

      // Only the sections go to CopyToClipBoard; which channels inside them get copied is chosen
      // by the URI list.
      sections = new List<EquationSection>()
      {
        section, 
        section2
      };

      // One URI per channel in the tree, in the order the channels were added. The copy test
      // compares this list element by element with the pasted UriCollection, and the round-trip
      // test expects one pasted entity per entry, so three URIs give three entities.
      uris = new List<string>()
      {
        "/[sect]Section1/[chan]Channel1", 
        "/[sect]Section2/[chan]Channel1",
        "/[sect]Section2/[chan]Channel2"
      };
    }


    /// <summary>
    /// Test1
    /// Null pointer is given to the first parameter of the method. 
    /// Expected result is an error message.
    /// </summary>
    [TestMethod]
    public void CopyToClipBoard_NullEntityCollectionIsGiven_ReturnsErrorMessage()
    {
      string result = EquationStorageEntity.CopyToClipBoard(null, null);
      Assert.IsFalse(string.IsNullOrEmpty(result));
    }

    /// <summary>
    /// Test2
    /// Null pointer is given to the second parameter of the method. 
    /// Expected result is an error message.
    /// </summary>
    [TestMethod]
    public void CopyToClipBoard_NullUriCollectionIsGiven_ReturnsErrorMessage()
    {
      string result = EquationStorageEntity.CopyToClipBoard(sections, null);
      Assert.IsFalse(string.IsNullOrEmpty(result));
    }

    /// <summary>
    /// Test3
    /// Method which will copy data to the clipboard will used with correct data. 
    /// Expected result is string.empty and correct information in the clipboard.
    /// </summary>
    [TestMethod]
    public void CopyToClipBoard_CorrectCollectionsAreGiven_ReturnsStringEmpty()
    {
      string result = EquationStorageEntity.CopyToClipBoard(sections, uris);
      Assert.IsTrue(string.IsNullOrEmpty(result));

      ClipBoardEquationLibraryStorage deserializedObject = null;
      // Reads the data back through the Windows Forms clipboard. The calls need an STA thread, and
      // the test fails instead of throwing when the expected format is missing.
      IDataObject dataObject = Clipboard.GetDataObject();
      if (dataObject == null ||
         !dataObject.GetDataPresent(typeof(ClipBoardEquationLibraryStorage)))
      {
        Assert.Fail("No appropriate objects were found in Clipboard.");
      }
      deserializedObject = (ClipBoardEquationLibraryStorage)dataObject.GetData(typeof(ClipBoardEquationLibraryStorage));
      Assert.IsNotNull(deserializedObject, "Object in Clipboard is null or not appropriate type.");
      Assert.IsFalse(string.IsNullOrWhiteSpace(deserializedObject.XmlStorage), "XmlStorage is null, empty or whitespace.");
      // The order of the URIs must be kept, because CollectionAssert.AreEqual compares the items
      // position by position.
      CollectionAssert.AreEqual(uris, deserializedObject.UriCollection, "Uri collections are not eaual.");
    }

    /// <summary>
    /// Test4
    /// Clear the clipboard and give an empty object to function.
    /// Expected result is an error message.
    /// </summary>
    [TestMethod]
    public void CopyFromClipBoard__EmptyClipboard_ErrorMessage()
    {
      List<EquationStorageEntity> result;
      // The clipboard is shared by the whole system and keeps its content between tests, so it is
      // cleared here to make sure it holds nothing the paste could read.
      Clipboard.Clear();
      string error = EquationStorageEntity.CopyFromClipBoard(out result, LabCalc.Environment.Core.Instance);
      Assert.IsFalse(string.IsNullOrEmpty(error));
    }

    /// <summary>
    /// Test5
    /// Put Eqyation sections in the clipboard.
    /// Expected result is an error message.
    /// </summary>
    [TestMethod]
    public void CopyFromClipBoard__ClipboardWithWrongObjectType_ErrorMessage()
    {
      List<EquationStorageEntity> result;
      // A plain List is put on the clipboard under its own type, so the format the paste looks for
      // is not there.
      Clipboard.SetDataObject(sections);
      string error = EquationStorageEntity.CopyFromClipBoard(out result, LabCalc.Environment.Core.Instance);
      Assert.IsFalse(string.IsNullOrEmpty(error));
    }

    /// <summary>
    /// Test6
    /// Read from the clipboard without putting appropriate data into it.
    /// Expected result is an error message.
    /// </summary>
    [TestMethod]
    public void CopyFromClipBoard__NullEquationAccessor_ErrorMessage()
    {
      List<EquationStorageEntity> result;
      // The clipboard is not prepared here, so the outcome depends on whatever an earlier test or
      // another program left in it. The test only passes when that content is not a valid copied
      // storage.
      string error = EquationStorageEntity.CopyFromClipBoard(out result, LabCalc.Environment.Core.Instance);
      Assert.IsFalse(string.IsNullOrEmpty(error));
    }

    /// <summary>
    /// Test7
    /// Give an event accessor with empty object in the clipboard.
    /// Expected result is an error message.
    /// </summary>
    [TestMethod]
    public void CopyFromClipBoard_ClipboardWithEmptyObject_ErrorMessage()
    {
      List<EquationStorageEntity> result;
      // The storage object is present in the right format, but both its XML and its URI list are
      // null.
      Clipboard.SetDataObject(new ClipBoardEquationLibraryStorage(null, null));

      string error = EquationStorageEntity.CopyFromClipBoard(out result, LabCalc.Environment.Core.Instance);
      Assert.IsFalse(string.IsNullOrEmpty(error));
    }

    /// <summary>
    /// Test8
    /// Give an event accessor with wrong XML inside the object.
    /// Expected result is an error message.
    /// </summary>
    [TestMethod]
    public void CopyFromClipBoard_ClipboardWithEmptyXML__ErrorMessage()
    {
      List<EquationStorageEntity> result;
      // The URI list is valid and only the XML is empty, so the error can only come from the XML
      // check.
      Clipboard.SetDataObject(new ClipBoardEquationLibraryStorage(string.Empty, uris));

      string error = EquationStorageEntity.CopyFromClipBoard(out result, LabCalc.Environment.Core.Instance);
      Assert.IsFalse(string.IsNullOrEmpty(error));
    }

    /// <summary>
    /// Test9
    /// Give an event accessor with wrong uri collection inside the object.
    /// Expected result is an error message.
    /// </summary>
    [TestMethod]
    public void CopyFromClipBoard_ClipboardWithEmptyUriCollection__ErrorMessage()
    {
      List<EquationStorageEntity> result;
      // The XML is valid and only the URI list is null, so the error can only come from the URI
      // check.
      Clipboard.SetDataObject(new ClipBoardEquationLibraryStorage(this.xml, null));

      string error = EquationStorageEntity.CopyFromClipBoard(out result, LabCalc.Environment.Core.Instance);
      Assert.IsFalse(string.IsNullOrEmpty(error));
    }

    /// <summary>
    /// Test10
    /// Give an event accessor with correct data.
    /// Expected result is successfully copied objects.
    /// </summary>
    [TestMethod]
    public void CopyFromClipBoard_ClipboardWithCorrectData__ErrorMessage()
    {
      // Copy and paste are run one after the other in this test, so the paste does not depend on
      // what other tests left on the clipboard.
      Assert.IsTrue(string.IsNullOrWhiteSpace(EquationStorageEntity.CopyToClipBoard(sections, uris)));

      List<EquationStorageEntity> resultList;

      Assert.IsTrue(string.IsNullOrWhiteSpace(EquationStorageEntity.CopyFromClipBoard(out resultList, LabCalc.Environment.Core.Instance)));

      // Only the number of pasted entities is checked here, one per copied URI. Their content is
      // not compared.
      Assert.IsTrue(uris.Count == resultList.Count);
    }

    /// <summary>
    /// Well-formed XML fed to the paste path together with a null URI list, so that the error in
    /// that test comes from the URI collection and not from unreadable XML. Its sections, channels
    /// and conditions do not match the tree built in TestInitialize.
    /// </summary>
    private string xml = @"<?xml version=""1.0"" encoding=""utf-8""?>
<elf>
  <revs>
    <rev major = ""1"" minor= ""1""  rev= ""Blabla1"" auth= ""Sample Team1"" time= ""2012-09-22T09:35:12"" />
    <rev major= ""2"" minor= ""0""  rev= ""Blabla2"" auth= ""Sample Team2"" time= ""2011-09-22T09:35:12"" />
  </revs>
  <desc>Demo Equation Library Definition</desc>
  <sect name=""Section1""  scv="""">
    <desc>Description Section1</desc>
    <ch name=""Channel1""  dtype=""Int32"" unit=""h"" >
      <desc>>Description Channel1</desc>
    </ch>
    <ch name=""Channel2""  dtype=""Int32"" unit=""h"" >
      <desc>>Description Channel2</desc>
    </ch>   
    <ch name=""Channel3""  dtype=""Int32"" unit=""h"" >
      <desc>Description Channel3</desc>
    </ch>
  </sect>
  <sect name=""Section2""  scv="""">
    <desc>>Description Section2</desc>
    <ch name=""Channel1""  dtype=""Int32"" unit="""" >
      <desc>>Description Channel1</desc>

        <cond exp=""else"" name=""Condition1"" link="""">
        <desc></desc>
      </cond>

      <cond exp=""DEFAULT"" name=""Condition2"" link="""">
        <desc></desc>
        0
      </cond>
    </ch>
 <ch name=""Channel2""  dtype=""Int32"" unit="""" >
      <desc>>Description Channel1</desc>

        <cond exp=""1 > 0"" name=""Condition1"" link="""">
        <desc></desc>
            <cond exp=""3 > 0"" name=""Condition1Condition1"" link="""">
            <desc></desc>
            0
            </cond>
      </cond>

      <cond exp=""DEFAULT"" name=""Condition2"" link="""">
        <desc></desc>
        0
      </cond>
    </ch>
  </sect>
  
</elf>";
  }
}
