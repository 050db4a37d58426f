/*
 * Keeps one test's cached structure (its URI, description and a list of sections, each with
 * channels) and stores it with BinaryFormatter in Structure.dat. That file sits in the instance
 * folder under CalculationResults, in a subfolder named from the URI, then TestData. The internal
 * constructor checks its inputs, creates that folder and adopts any structure already saved there.
 * Load and LoadFromFile deserialize through LoadingBinder and then attach the current
 * InstanceValue to the test, its sections and its channels. LeaveTest saves the structure and then
 * each channel's vector. SetProperties renames a test by copying every section, channel and vector
 * under the new URI and then deleting the old test.
 */
namespace BRARANIX.LabCalc.TestData.Cache
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.IO;
  using System.Runtime.Serialization;
  using System.Runtime.Serialization.Formatters.Binary;
  using System.Security.Permissions;
  using BRARANIX.LabCalc.Environment.Localizaton;
  using BRARANIX.LabCalc.TestData.Cache.COM;
  using BRARANIX.LabCalc.Environment.Utilities;
  using BRARANIX.LabCalc.TestData.DataModel;

  /// <summary>
  /// Only Uri, the description and the section list pass through GetObjectData, so the instance
  /// link and the folder path must be set again after loading.
  /// </summary>
  [Serializable]
  [global::System.Runtime.InteropServices.ComVisible(false)]
  public class TestValue : ISerializable
  {
    #region properties

    /// <summary>
    /// This is the directory that holds Structure.dat and the vector files. CheckFolderExistence or
    /// LoadFromFile sets it, and Save and DeleteFolder read it.
    /// </summary>
    internal string _testFolder;
    /// <summary>
    /// GetObjectData does not write this field, so a deserialized object has no instance until Load
    /// or LoadFromFile assigns the context's InstanceData.
    /// </summary>
    internal InstanceValue _instanceValue;

    public string Name
    {
      get
      {
        // The name is the last segment that UriHandler extracts from Uri, so it changes only when
        // Uri changes.
        return UriHandler.Create(Uri).Name;
      }
      set
      {
        // Renaming goes through SetProperties, which moves the data to a test under a new URI
        // rather than editing this one.
        throw new global::BRARANIX.LabCalc.Environment.Utilities.LabCalcException(Strings.Cache_Cannot_change_the_name_of_the_Test, ConsoleExitCode.UnsupportedOperation_NotEmplemented);
      }
    }

    public string Description
    {
      get
      {
        return _description;
      }
      set
      {
        _description = value;
      }
    }

    public string Uri { get; set; }

    #endregion

    #region Fields

    string _description = string.Empty;
    /// <summary>
    /// This list is what Save writes and what FindSection, ReadAllSections and the section methods
    /// search.
    /// </summary>
    public List<SectionValue> _sections = new List<SectionValue>();

    #endregion

    #region Constructors

    public TestValue()
    {
      // The internal constructor runs this first and then overwrites Uri. The deserialization
      // constructor does not chain here.
      Uri = string.Empty;
    }

    internal TestValue(SsidContext context, UriHandler testUri, bool isLazy = true)
      : this()
    {
      // The context is checked first because the empty-name error message is built through it.
      if (context == null)
      {
        throw new ApplicationException(Strings.Cache_TestValue_cannot_be_created_without_InstanceValue);
      }
      if (testUri.IsEmpty)
      {
        throw new ApplicationException(context.Error(Strings.Cache_Cannot_create_Test_with_Empty_name));
      }
      _instanceValue = context.InstanceData;
      // Uri must be set before BindToFolder runs, because both the folder path and Load derive
      // from it.
      Uri = testUri;
      BindToFolder(context);
    }

    protected TestValue(SerializationInfo info, StreamingContext context)
    {
      #region Check Arguments

      if (info == null)
      {
        throw new ArgumentNullException("info");
      }

      #endregion

      // These keys must match the ones GetObjectData writes, or stored files will not read back.
      Uri = (string)info.GetValue("uri1", typeof(string));
      _description = (string)info.GetValue("description1", typeof(string));
      _sections = (List<SectionValue>)info.GetValue("sections1", typeof(List<SectionValue>));
    }

    #endregion

    #region ISerializable Members

    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter | SecurityPermissionFlag.SkipVerification)]
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      #region Check Arguments

      if (info == null)
      {
        throw new ArgumentNullException(Strings.Cache_Serialization_TestValue_error_info_is_null);
      }

      #endregion

      // The same three keys are read back by the protected constructor.
      info.AddValue("uri1", Uri, typeof(string));
      info.AddValue("description1", _description, typeof(string));
      info.AddValue("sections1", _sections, typeof(List<SectionValue>));
    }

    #endregion

    #region methods
    internal bool SsidMatch(SsidContext context)
    {
      // The context is never read, so every call reports a match.
      return true;
    }

    internal static string GetTestFolder(InstanceValue instance, string uri)
    {
      // The result has the form instance folder, CalculationResults, then the folder name made
      // from the URI, then TestData.
      return Path.Combine(instance._instanceFolder, "CalculationResults", UriHandler.GetCompatibleFolderName(uri, false, false), "TestData");
    }

    internal void LeaveTest(SsidContext context)
    {
      Console.WriteLine("        LeaveTest (" + Name + ")");
      _instanceValue._core.Logger.WriteStdInfo("    Test.LeaveTest (" + Name + ")");
      // The structure is saved before the vectors. If Save throws, no vector is saved.
      Save(context);
      #region Save vectors

      foreach (var section in _sections)
      {
        foreach (var channel in section._channels)
        {
          _instanceValue._core.Logger.WriteStdInfo("    Vector.Save (" + channel.Uri + ") " + channel.GetDataFileInfo(context));
          // A channel that fails to save is logged, and the loop goes on with the other channels.
          try
          {
            channel.SaveVectorToFile();
          }
          catch (Exception e)
          {
            _instanceValue._core.Logger.WriteStdInfo("Cannot save channel (" + channel.Uri + ") " + e.ToString());
          }
        }
      }

      #endregion
    }

    void CheckFolderExistence(InstanceValue instance)
    {
      // The path is worked out again from Uri on every call, so it follows the current URI.
      _testFolder = GetTestFolder(instance, Uri);
      if (!Directory.Exists(_testFolder))
      {
        try
        {
          Directory.CreateDirectory(_testFolder);
        }
        catch (Exception e)
        {
          // A creation failure is rethrown with the test name, the folder and the original reason.
          throw new Exception(String.Format(Strings.Cannot_create_Test_folder_because, Name, _testFolder, e.Message));
        }
      }
    }

    internal void BindToFolder(SsidContext context)
    {
      CheckFolderExistence(context.InstanceData);

      // Load returns null when no Structure.dat exists. In that case this object keeps its empty
      // section list and its description.
      var test = Load(context, Uri);
      if (test != null)
      {
        _sections = test._sections;
        _description = test._description;
        // A stored file may hold no section list, so an empty one is put in to keep later loops
        // working.
        if (_sections == null)
        {
          _sections = new List<SectionValue>();
        }
      }
    }

    internal void Save(SsidContext context)
    {
      // The path is built from _testFolder before CheckFolderExistence runs, so _testFolder must
      // already be set by the constructor or by LoadFromFile.
      string path = Path.GetFullPath(Path.Combine(_testFolder, "Structure.dat"));
      SsidHelper.TraceInfo(context, "    Test.Save (" + Uri + ") " + path);
      try
      {
        CheckFolderExistence(_instanceValue);
        try
        {
          // The old file is removed first. A delete failure is reported with the path and stops
          // the save.
          if (File.Exists(path)) File.Delete(path);
        }
        catch (Exception e)
        {
          var msg = String.Format(Strings.Cannot_delete_because, path, e.Message);
          throw new Exception(SsidHelper.SafeError(context, msg));
        }

        using (var stream = new FileStream(path, FileMode.Create))
        {
          var formatter = new BinaryFormatter();
          formatter.Binder = new LoadingBinder();
          try
          {
            // When the instance's DebugLevelOnSave is above zero, an XML copy of the object is
            // also written to Structure.dat.txt, replacing any earlier copy.
            if (_instanceValue != null && _instanceValue.DebugLevelOnSave > 0)
            {
              string debuggingXml = CacheHelper.SerializeToXml(this);
              string path1 = path + ".txt";
              File.Delete(path1);
              File.AppendAllText(path1, debuggingXml);
            }
            formatter.Serialize(stream, this);
          }
          catch (SerializationException exceptionSerialization)
          {
            // Only serialization errors are wrapped here. Other exceptions propagate unchanged.
            throw new ApplicationException(SsidHelper.SafeError(context, String.Format(Strings.Cache_Failed_to_serialize_Reason,
               exceptionSerialization.Message)));
          }
          finally
          {
            stream.Close();
          }
        }
      }
      catch (Exception)
      {
        throw;
      }
    }

    internal List<SectionValue> ReadAllSections(string filter)
    {
      List<SectionValue> result = new List<SectionValue>();
      // Each section name is tested against the filter pattern, and the matching section objects
      // themselves are returned.
      AsterixPattern template = new AsterixPattern(filter);

      foreach (var section in _sections)
      {
        if (template.Match(section.Name))
        {
          // Sections read from a file may have no instance, so it is attached before they are
          // handed out.
          section.Instance = _instanceValue;
          result.Add(section);
        }
      }
      return result;
    }

    internal SectionValue FindSection(UriHandler sectionUri)
    {
      foreach (SectionValue _section in _sections)
      {
        // Comparison ignores case and looks at the full section URI. The first match wins, and
        // null means no match.
        if (string.Compare(_section.Uri, sectionUri.CurrentUri, true) == 0)
        {
          return _section;
        }
      }
      return null;
    }

    internal string DeleteTest(SsidContext context)
    {
      // The in-memory state is dropped before the files are removed, so the object is unusable
      // afterwards whatever DeleteFolder reports.
      _instanceValue = null;
      _sections.Clear();
      return DeleteFolder(context);
    }

    internal string DeleteFolder(SsidContext context)
    {
      DirectoryInfo pdi = null;
      string errMessage = string.Empty;
      try
      {
        DirectoryInfo di = new DirectoryInfo(_testFolder);
        // Only the files directly in TestData are deleted one by one. A file that fails is
        // recorded and the loop continues.
        FileInfo[] fis = di.GetFiles();
        foreach (FileInfo fi in fis)
        {
          try
          {
            fi.Delete();
          }
          catch (Exception ex)
          {
            errMessage += SsidHelper.SafeError(context, ex.Message + fi.FullName);
          }
        }
        // This non-recursive delete fails if any file or subfolder remains. The outer catch then
        // records the failure.
        di.Delete();
        // The parent is the folder named from the test URI. It is removed only if it is already
        // empty.
        pdi = Directory.GetParent(_testFolder);
        pdi.Delete();
      }
      catch (Exception ex)
      {
        string msg = ex.Message;
        // pdi is still null when the failure came earlier, so the message then has no parent path.
        if (pdi != null)
        {
          msg += pdi.FullName;
        }
        errMessage += SsidHelper.SafeError(context, msg);
      }
      // An empty string means every file and both folders were removed. Errors are returned, not
      // thrown.
      return errMessage;
    }

    internal SectionValue GetOrCreateSection(SsidContext context, UriHandler sectionUri)
    {
      SectionValue section = FindSection(sectionUri);

      if (section == null)
      {
        // A missing section is created and appended, so it reaches disk only with the next Save.
        section = new SectionValue(context, _instanceValue, sectionUri);
        _sections.Add(section);
      }
      // The instance is refreshed on both paths, because found sections may have come from a file.
      section.Instance = _instanceValue;
      return section;
    }

    public SectionValue ReadSection(UriHandler sectionUri)
    {
      SectionValue result = FindSection(sectionUri);

      if (result != null)
      {
        result.Instance = _instanceValue;
      }

      return result;
    }

    public bool DeleteSection(SsidContext context, string uri)
    {
      UriHandler sectionHandler = new UriHandler(uri);
      SectionValue section = FindSection(sectionHandler);
      // An unknown URI gives a null section, which the overload below reports as false.
      return DeleteSection(context, section);
    }

    public bool DeleteSection(SsidContext context, SectionValue section)
    {
      if (section == null)
      {
        return false;
      }
      section.Instance = _instanceValue;

      // The section leaves the list before its own data is deleted. Structure.dat keeps the old
      // list until the next Save.
      _sections.Remove(section);
      section.DeleteSection(context);

      return true;
    }

    internal void GetProperties(SsidContext context, PropertyKind propertyKindsToFilter, out IPropertyValue[] propertyValues)
    {
      SsidHelper.TraceInfo(context, "    Test.GetProperties (" + propertyKindsToFilter.ToString() + ")");

      var list = new List<IPropertyValue>();

      // Each property is added only if MatchKind accepts its name, always in the order Name,
      // Description, Uri.
      if (TestDataHelper.MatchKind(propertyKindsToFilter, "Name"))
      {
        var pv = new PropertyValue(context, "Name", this.Name);
        list.Add(pv);
      }
      if (TestDataHelper.MatchKind(propertyKindsToFilter, "Description"))
      {
        var pv = new PropertyValue(context, "Description", this.Description);
        list.Add(pv);
      }
      if (TestDataHelper.MatchKind(propertyKindsToFilter, "Uri"))
      {
        var pv = new PropertyValue(context, "Uri", this.Uri);
        list.Add(pv);
      }
      propertyValues = list.ToArray();
    }

    internal static TestValue Load(SsidContext context, string testUri)
    {
      SsidHelper.TraceInfo(context, "    Test.Load (" + testUri + ")");
      // This is the same path that Save writes, built from the instance folder and testUri rather
      // than from an object's _testFolder.
      string filenameStructure = Path.GetFullPath(Path.Combine(GetTestFolder(context.InstanceData, testUri), "Structure.dat"));
      if (!File.Exists(filenameStructure))
      {
        return null;
      }

      TestValue test = null;
      try
      {
        test = LoadFromFile(context, filenameStructure);
        // The instance is attached to the test, to every section and to every channel, because the
        // file does not carry it.
        test._instanceValue = context.InstanceData;
        foreach (var section in test._sections)
        {
          section.Instance = context.InstanceData;
          foreach (var channel in section._channels)
          {
            channel.Instance = context.InstanceData;
          }
        }
      }
      catch (Exception e)
      {
        // Any failure inside, including one from LoadFromFile, comes out as an
        // ApplicationException with the reason.
        throw new ApplicationException(SsidHelper.SafeError(context, string.Format(Strings.Cache_LoadFromFile_failed_because, e.Message)));
      }

      return test;
    }

    internal static TestValue LoadFromFile(SsidContext context, string filenameStructure)
    {
      SsidHelper.TraceInfo(context, "    Test.LoadFromFile (" + filenameStructure + ")");
      TestValue test = null;

      try
      {
        // A missing file gives null. LoadFromFile returns null and reports through context.Error
        // rather than throwing.
        if (!File.Exists(filenameStructure))
        {
          return null;
        }

        using (FileStream stream = new FileStream(filenameStructure, FileMode.Open))
        {
          BinaryFormatter formatter = new BinaryFormatter();
          formatter.Binder = new LoadingBinder();
          try
          {
            test = (TestValue)(formatter.Deserialize(stream));
            test._instanceValue = context.InstanceData;
            // The folder is taken from the file's location, so Save writes back to where the file
            // was read from.
            test._testFolder = Path.GetDirectoryName(filenameStructure);
          }
          catch (SerializationException)
          {
            var message = string.Format(Strings.The_file_for_the_class_contains_an_invalid_data_format, filenameStructure);
            context.Error(message);
          }
        }
      }
      catch (Exception ex)
      {
        context.Error(string.Format(Strings.Cache_LoadFromFile_failed_because, ex.Message));
      }

      return test;
    }

    internal static void SetProperties(SsidContext _context, TestValue currentTest, IPropertyValue[] newPropertyValues, SetMode arraySetMode,
       out int[] failedIndices,
       out string[] errorMessagesForFailedIndices)
    {
      SsidHelper.TraceInfo(_context, "    Test.SetProperties (" + arraySetMode.ToString() + ")");
      // The setter gathers failed indices and messages. Its two lists become the output arrays at
      // the end.
      SetPropertiesHelper setter = new SetPropertiesHelper(_context, newPropertyValues);
      for (int ipv = 0; ipv < newPropertyValues.Length; ipv++)
      {
        try
        {
          // When PrepareProperty refuses an entry, that entry is skipped.
          if (!setter.PrepareProperty(ipv))
          {
            continue;
          }
          string newName;
          switch (setter.Name)
          {
            case "Name":

              newName = setter.ScalarValue.ToString();
              // An empty or whitespace name is rejected and recorded against this index.
              if (string.IsNullOrWhiteSpace(newName))
              {
                setter.Error(string.Format(Strings.The_name_of_the_Test_cannot_to_set_the_empty_value,
                  currentTest.Name));
                continue;
              }
              UriHandler oldTestUriHandler = UriHandler.Create(currentTest.Uri);
              // A second handler is built from the same URI, so renaming it leaves
              // oldTestUriHandler untouched.
              UriHandler newTestUriHandler = UriHandler.Create(currentTest.Uri);
              newTestUriHandler.Name = newName;
              // The URIs are compared ignoring case, so a change only in letter case counts as the
              // same name and is skipped.
              if (oldTestUriHandler.CurrentUri.Equals(newTestUriHandler.CurrentUri, StringComparison.OrdinalIgnoreCase))
              {
                SsidHelper.TraceInfo(_context,
                   string.Format(Strings.The_name_of_the_Test_is_the_same,
                      currentTest.Name));
                continue;
              }

              // The target is rejected if it is loaded in memory or already has a Structure.dat on
              // disk.
              if (TestExists(_context, newTestUriHandler))
              {
                var error = string.Format(Strings.The_Test_with_name_exists_renaming_fail, newName);
                setter.Error(error);
                continue;
              }

              // Every section and channel is rebuilt under the new test URI, keeping the section
              // and channel names.
              var newTest = _context.InstanceData.GetOrCreateTestValue(_context, newTestUriHandler);
              foreach (var section in currentTest._sections)
              {
                UriHandler oldSectionUri = UriHandler.Create(section.Uri);
                UriHandler newSectionUri = newTestUriHandler.AddChild(oldSectionUri.Name);
                var newSection = newTest.GetOrCreateSection(_context, newSectionUri);
                foreach (var channel in section._channels)
                {
                  UriHandler newChannelUri = newSectionUri.AddChild(channel.Name);
                  var newChannel = newSection.GetOrCreateChannel(_context, newChannelUri);
                  VectorValue oldVector = channel.GetVector(_context);
                  VectorValue newVector = new VectorValue(_context, newChannelUri);
                  // The new vector gets the old vector's array by reference. Whatever VectorValue
                  // read from the new path is replaced.
                  newVector.Data = oldVector.Data;
                  newChannel.SetVector(_context, newVector);
                }
              }
              // The old test is deleted only after all data has been copied. Delete errors are
              // recorded but do not undo the copy.
              var error1 = _context.InstanceData.DeleteTest(_context, oldTestUriHandler);
              // Later entries in the same call, such as Description, then apply to the renamed
              // test.
              currentTest = newTest;
              if (!string.IsNullOrWhiteSpace(error1))
              {
                setter.Error(error1);
              }
              break;
            case "Description":
                // This changes only the in-memory value. It reaches Structure.dat with the next
                // Save.
                currentTest.Description = setter.ScalarValue.ToString();
                break;
            default:
              // An unsupported property is reported through the context, not through the setter,
              // so its index is not listed as failed.
              _context.Error(string.Format(Strings.Test_does_not_support_set_operation_with_the_property, currentTest.Name, setter.Name));
              break;
          }
        }
        catch (Exception e)
        {
          setter.Error(string.Format(Strings.An_error_occurred_when_working_with_the_property, ipv, e.Message));
        }
      }
      failedIndices = setter.listFailedIndices.ToArray();
      errorMessagesForFailedIndices = setter.listErrorMessagesForFailedIndices.ToArray();
    }

    static bool TestExists(SsidContext context, UriHandler testUri)
    {
      // Tests already loaded are found first, without touching the disk.
      if (context.InstanceData.FindTest(context, testUri) != null)
      {
        return true;
      }

      // A folder alone does not count as an existing test. Structure.dat must be in it.
      if (Directory.Exists(GetTestFolder(context.InstanceData, testUri)) &&
          File.Exists(Path.GetFullPath(Path.Combine(GetTestFolder(context.InstanceData, testUri), "Structure.dat"))))
      {
        return true;
      }
      return false;
    }
    #endregion methods

    #region theSerializationBinder

    public sealed class LoadingBinder : SerializationBinder
    {
      public override Type BindToType(string assemblyName, string typeName)
      {
        // The three cache types are matched by simple name and the assembly name is ignored, so
        // files written by another assembly still bind.
        if (typeName == typeof(TestValue).Name)
        {
          return typeof(TestValue);
        }
        if (typeName == typeof(SectionValue).Name)
        {
          return typeof(SectionValue);
        }
        if (typeName == typeof(ChannelValue).Name)
        {
          return typeof(ChannelValue);
        }
        // Only the types that Save writes are read back.
        Type type = Type.GetType(String.Format("{0}, {1}", typeName, assemblyName));
        // Any other name is resolved in full, and only the cache types or their list types are
        // accepted. Everything else raises SerializationException.
        if (type == typeof(TestValue) || type == typeof(SectionValue) || type == typeof(ChannelValue) ||
            type == typeof(List<SectionValue>) || type == typeof(List<ChannelValue>))
        {
          return type;
        }
        throw new SerializationException(String.Format("{0}, {1}", typeName, assemblyName));
      }
    }
    #endregion
  }
}
