using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using BRARANIX.LabCalc.Environment.Licensing;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Settings;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.Equation.Library.DataModel;
using BRARANIX.LabCalc.Equation.Library.Storage;
using BRARANIX.LabCalc.TestData.Cache;
using BRARANIX.LabCalc.TestData.DataModel;

namespace BRARANIX.LabCalc.Equation.Library.StorageXML
{
  /// <summary>
  /// This class works with xml files containing calculation set definitions.
  /// </summary>
  public class CalcsetDefinition : StorageBase, IEquationAccessor
  {
    private const int CalcSetFeatureId = 3200;
    private const int EqDefinitionsFeatureId = 3201;

    private XmlTag root;
    private string connection;

    private string permuteAttrPrefixName = "Permute";
    // This dictionary provides names for tags that have multiple names corresponding to the various languages
    private Dictionary<string, string> tagsName = new Dictionary<string, string>();

    /// <summary>
    /// Initializes a new instance of the <see cref="CalcsetDefinition"/> class.
    /// </summary>
    public CalcsetDefinition()
    {
      this.connection = string.Empty;
    }

    #region IEquationAccessor Members

    /// <summary>
    /// Gets the connection string to the definition.
    /// </summary>
    /// <value>The connection string.</value>
    string IEquationAccessor.Connection => this.connection;

    /// <summary>
    /// Gets stack of patches.
    /// </summary>
    /// <value>The stack of patches.</value>
    IEquationAccessor[] IEquationAccessor.StackOfPatches => new IEquationAccessor[0];

    /// <summary>
    /// Connects the equation accessor component to the specified connection string.
    /// If the specified connection is not exists c-d definition exists already but it's
    /// not connected yet, it will be connected.
    /// </summary>
    /// <param name="connectionString">The connection string specific to the implementation.</param>
    /// <param name="createIfNotExisting">If set to true, the testaccessor will create resource
    /// that has not been existing at the time of the call.</param>
    /// <returns>An empty string if the implemenation was succesful or the batlab error message
    /// string if the method failed to deliver the expected result.</returns>
    /// <exception cref="ArgumentNullException">Thrown when the connection string
    /// or the batlab account reference object is invalid.</exception>
    string IEquationAccessor.Connect(string connectionString, bool createIfNotExisting)
    {
      // The license is checked before the connection string is stored, so a failed check leaves
      // the previous connection in place.
      string licenseCheck = this.CheckLicense();
      if(!string.IsNullOrWhiteSpace(licenseCheck))
      {
        return licenseCheck;
      }

      // The path is stored before the existence check, so Connection reports the requested file
      // even when connecting fails.
      this.connection = connectionString;
      if(!File.Exists(connectionString))
      {
        return string.Format(CultureInfo.InvariantCulture, Strings.File_does_not_exists_0, connectionString);
      }

      try
      {
        // FileMode.Open fails if the file was removed after the existence check; the catch turns
        // that into a returned message rather than an exception.
        using(FileStream stream = new FileStream(connectionString, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
        {
          this.ParseContent(stream);
        }
      }
      catch(Exception e)
      {
        // Parse errors come back as the message text, following the interface rule of returning an
        // empty string on success.
        return e.Message;
      }

      return string.Empty;
    }

    /// <summary>
    /// Connects the equation accessor component to the specified stream.
    /// </summary>
    /// <param name="streamToConnect">The stream containing the equation.</param>
    /// <param name="connectionInfo">The information used to connect to the storage.
    /// If empty, a connection string is produced based on the streamToConnect stream.</param>
    /// <returns>An empty string if the implementation was succesful or the batlab error message
    /// string if the method failed to deliver the expected result.</returns>
    string IEquationAccessor.Connect(Stream streamToConnect, string connectionInfo)
    {
      string licenseCheck = this.CheckLicense();
      if(!string.IsNullOrWhiteSpace(licenseCheck))
      {
        return licenseCheck;
      }

      if(!string.IsNullOrWhiteSpace(connectionInfo))
      {
        this.connection = connectionInfo;
      }
      else
      {
        // Without connection info, the name comes from the stream's hash code. This only tells
        // connections apart within one process and is not unique, nor can the stream be opened
        // again from it.
        this.connection = "Memory stream" + streamToConnect.GetHashCode().ToString();
      }

      try
      {
        this.ParseContent(streamToConnect);
      }
      catch(Exception e)
      {
        return e.Message;
      }
      finally
      {
        // The stream is disposed whether parsing succeeds or fails; callers must not use it after
        // connecting.
        streamToConnect.Dispose();
      }

      return string.Empty;
    }

    /// <summary>
    /// Disconnects the equation accessor component from connection.
    /// </summary>
    void IEquationAccessor.Disconnect()
    {
      this.connection = string.Empty;
      // Clearing root makes later lookups throw until the accessor connects again.
      this.root = null;
      return;
    }

    /// <summary>
    /// Creates one or more children with given names and default property values to the given parent.
    /// </summary>
    /// <param name="parentUri">The parent uri, which is the parent of the created children.</param>
    /// <param name="entityType">The type of hierarchy entity which will be created.
    /// This parameter is checked against the tag pointed by the parent uri.</param>
    /// <param name="names">The names of the children. These are combined with the entity type and the uri
    /// of the given parent to the create the uri of the child.</param>
    /// <param name="failedIndices">The indices of the children indicated by the names which could not be
    /// created. Failures to create a child indicated by a certain name typically result from the uri
    /// built with the given name not being valid.</param>
    /// <param name="errorMessagesForFailedIndices">Error messages explaining why the creation of
    /// a child failed.</param>
    /// <param name="changedURIs">The URIs of nodes that have changed in the hierarchy.</param>
    /// <returns>An empty string if the implemenation was succesful or the batlab error message
    /// string if the method failed to deliver the expected result.</returns>
    string IEquationAccessor.CreateChildren(string parentUri, EquationEntity entityType, string[] names, out int[] failedIndices, out string[] errorMessagesForFailedIndices, out ChangedURICollection changedURIs)
    {
      Func<string, EquationEntity, string[], string> arguments = delegate (string parentUri1, EquationEntity entityType1, string[] names1)
      {
        // Arrays print as their type name here, not their elements.
        return "ParentUri=" + parentUri1 + ", EntityType=" + entityType1.ToString() + ", Names=" + names1.ToString();
      };

      changedURIs = ChangedURICollection.Empty;
      failedIndices = null;
      errorMessagesForFailedIndices = null;
      return string.Format(CultureInfo.InvariantCulture, "A calcset function {0} is not implemented: the file is {1}, the arguments are {2}.", "CalcsetDefinition.CreateChildren()", ((IEquationAccessor)this).Connection, arguments(parentUri, entityType, names));
    }

    /// <summary>
    /// Lists all children for the given parent URI.
    /// </summary>
    /// <param name="parentUri">The parent uri, whose children are listed by this operation.</param>
    /// <param name="nameRegExp">The regular expression describing the name formulation of the children
    /// that are included in the list. For all names, use the ".*" expression.</param>
    /// <param name="entityType">The entity type of children that are searched from the parent
    /// identified by the given parent uri. If the entity type is set to undefined, all children regardless
    /// of the entity type are listed.</param>
    /// <param name="uris">The resulted array of children.</param>
    /// <returns>An empty string if the implemenation was succesful or the batlab error message
    /// string if the method failed to deliver the expected result.</returns>
    /// <exception cref="ArgumentNullException">Thrown when the client parameters are incorrect.</exception>
    string IEquationAccessor.ListChildren(string parentUri, string nameRegExp, EquationEntity entityType, out string[] uris)
    {
      // uris starts as an empty array so that the error return never leaves it null.
      uris = new string[0];

      XmlTag xmlTag = this.GetXMLTag(parentUri);
      if(xmlTag == null)
      {
        return string.Format(CultureInfo.InvariantCulture, Strings.Incorrect_uri_0, parentUri);
      }

      // match patern
      Regex matchNamePattern = new Regex(nameRegExp, RegexOptions.IgnoreCase);
      List<string> names = new List<string>();
      foreach(XmlTag tag in xmlTag.Children())
      {
        // Undefined acts as a wildcard for the entity type, as stated in the parameter docs.
        if(entityType == EquationEntity.Any || tag.Uri.ELType == entityType)
        {
          if(matchNamePattern.Match(tag.Name).Success)
          {
            names.Add((string)tag.Uri);
          }
        }
      }

      uris = names.ToArray();
      return string.Empty;
    }

    /// <summary>
    /// Sets the hierarchy fathers of the children.
    /// </summary>
    /// <param name="childUris">The children uris for which the father is set.</param>
    /// <param name="fatherUri">The father uri of the children uris.</param>
    /// <param name="failedIndices">The indices of the children indicated by the names which could not be
    /// created. Failures to create a child indicated by a certain name typically result from the uri
    /// built with the given name not being valid.</param>
    /// <param name="errorMessagesForFailedIndices">Error messages explaining why the creation of
    /// a child failed.</param>
    /// <param name="changedURIs">The URIs of nodes that have changed in the hierarchy.</param>
    /// <returns>An empty string if the implemenation was succesful or the batlab error message
    /// string if the method failed to deliver the expected result.</returns>
    string IEquationAccessor.SetFathers(string[] childUris, string fatherUri, out int[] failedIndices, out string[] errorMessagesForFailedIndices, out ChangedURICollection changedURIs)
    {
      Func<string[], string, string> arguments = delegate (string[] childUris1, string fatherUri1)
      {
        return childUris1 != null ? childUris1.ToString() + ", FatherUri=" + fatherUri1 : "  ";
      };

      changedURIs = ChangedURICollection.Empty;
      failedIndices = null;
      errorMessagesForFailedIndices = null;
      return string.Format(CultureInfo.InvariantCulture, "A calcset function {0} is not implemented: the file is {1}, the arguments are {2}.", "CalcsetDefinition.SetFathers()", ((IEquationAccessor)this).Connection, arguments(childUris, fatherUri));
    }

    /// <summary>
    /// Deletes the source-derived hierarchy entities indicated by the given uris and stores them to patch.
    /// </summary>
    /// <param name="fullUris">The full uris of entities that are deleted.</param>
    /// <param name="failedIndices">The indices of the fullUris indicated entries which could not be deleted
    /// from the source accessor type. Note that patch can be used to ensure that no data or structural
    /// changes are made to the source accessor component while still deleting the entries. Failures to
    /// delete typically result from the attempt to create an invalid uri on patch/reference storage.</param>
    /// <param name="errorMessagesForFailedIndices">Error messages explaining why the deletion of indexed
    /// entry failed.</param>
    /// <param name="changedURIs">The URIs of nodes that have changed in the hierarchy.</param>
    /// <exception cref="NotImplementedException">Thrown always since not implemented in definition-derived class always.</exception>
    void IEquationAccessor.Delete(string[] fullUris, out int[] failedIndices, out string[] errorMessagesForFailedIndices, out ChangedURICollection changedURIs)
    {
      Func<string[], string> arguments = delegate (string[] fullUris1)
      {
        return fullUris1 != null ? fullUris1.ToString() : "   ";
      };

      changedURIs = ChangedURICollection.Empty;
      failedIndices = null;
      errorMessagesForFailedIndices = null;
      // Unlike the other unsupported operations, Delete throws instead of returning a message,
      // because its signature has no return value.
      throw new NotImplementedException(string.Format(CultureInfo.InvariantCulture, "A calcset function {0} is not implemented: the file is {1}, the arguments are {2}.", "CalcsetDefinition.Delete()", ((IEquationAccessor)this).Connection, arguments(fullUris)));
    }

    /// <summary>
    /// Sets the compression and chunk size properties of stream defining structures like testdef
    /// and vname.
    /// </summary>
    /// <param name="uri">The uri of structure.</param>
    /// <param name="newPropertyValues">The new property values.</param>
    /// <param name="failedIndices">The indices of newPropertyValues that could not be set for
    /// the given uri.</param>
    /// <param name="errorMessagesForFailedIndices">Error messages explaining why setting
    /// particular property failed.</param>
    /// <param name="changedURIs">The URIs of nodes that have changed in the hierarchy.</param>
    /// <returns>An empty string if the implemenation was succesful or the batlab error message
    /// string if the method failed to deliver the expected result.</returns>
    string IEquationAccessor.SetProperties(string uri, EquationPropertyValue[] newPropertyValues, out int[] failedIndices, out string[] errorMessagesForFailedIndices, out ChangedURICollection changedURIs)
    {
      changedURIs = ChangedURICollection.Empty;
      // Empty arrays are returned rather than null so that callers can iterate the results without
      // null checks.
      failedIndices = new int[] { };
      errorMessagesForFailedIndices = new string[] { };

      string arguments = "Uri=" + uri + ", NewPropertyValues=";
      if(newPropertyValues != null)
      {
        foreach(EquationPropertyValue element in newPropertyValues)
        {
          arguments += element.ToString();
          arguments += ", ";
        }
      }

      return string.Format(CultureInfo.InvariantCulture, "A calcset function {0} is not implemented: the file is {1}, the arguments are {2}.", "CalcsetDefinition.SetProperties()", ((IEquationAccessor)this).Connection, arguments);
    }

    /// <summary>
    /// Gets the compression and chunk size properties of stream defining structures like testdef
    /// and vname.
    /// </summary>
    /// <param name="uri">The uri of structure.</param>
    /// <param name="propertyKindsToFilter">The propertykind flags which indicates propertyvalues that are enumerated.</param>
    /// <param name="propertyValues">The propertyvalues which are stored physically in storage and read.</param>
    /// <returns>An empty string if the implemenation was succesful or the batlab error message
    /// string if the method failed to deliver the expected result.</returns>
    /// <exception cref="ArgumentNullException">Thrown when the client parameters are incorrect.</exception>
    string IEquationAccessor.GetProperties(string uri, PropertyKind propertyKindsToFilter, out EquationPropertyValue[] propertyValues)
    {
      propertyValues = new EquationPropertyValue[] { };
      List<EquationPropertyValue> propertyValueList = new List<EquationPropertyValue>();
      string res = string.Empty;

      // get correct xmltag from uri
      XmlTag xmlTag = this.GetXMLTag(uri);
      if(xmlTag == null)
      {
        return string.Format(CultureInfo.InvariantCulture, Strings.Incorrect_uri_0, uri);
      }

      // get generic (non type specific) properties
      this.GetGenericProperties(xmlTag, propertyKindsToFilter, ref propertyValueList);

      if(xmlTag.Uri.ELType == EquationEntity.Storage)
      {
        if(MatchKind(propertyKindsToFilter, "DirtyFlag"))
        {
          EquationPropertyValue epv = new EquationPropertyValue("DirtyFlag", false, DataType.Boolean, xmlTag.DirtyFlag);
          propertyValueList.Add(epv);
        }

        if(MatchKind(propertyKindsToFilter, "Major"))
        {
          int major;
          // A missing or non-numeric major falls back to 0; minor, build and revs below follow the
          // same rule. Major and Minor are typed String while their values are ints.
          if(!Int32.TryParse(xmlTag["major"], out major))
          {
            major = 0;
          }

          EquationPropertyValue epv = new EquationPropertyValue("Major", false, DataType.String, major);
          propertyValueList.Add(epv);
        }

        if(MatchKind(propertyKindsToFilter, "Minor"))
        {
          int minor;
          if(!Int32.TryParse(xmlTag["minor"], out minor))
          {
            minor = 0;
          }

          EquationPropertyValue epv = new EquationPropertyValue("Minor", false, DataType.String, minor);
          propertyValueList.Add(epv);
        }

        if(MatchKind(propertyKindsToFilter, "Author"))
        {
          EquationPropertyValue epv = new EquationPropertyValue("Author", false, DataType.String, xmlTag["auth"]);
          propertyValueList.Add(epv);
        }

        if(MatchKind(propertyKindsToFilter, "Build"))
        {
          int build;
          if(!Int32.TryParse(xmlTag["build"], out build))
          {
            build = 0;
          }

          EquationPropertyValue epv = new EquationPropertyValue("Build", false, DataType.Int32, build);
          propertyValueList.Add(epv);
        }

        if(MatchKind(propertyKindsToFilter, "RevisionString"))
        {
          // The revision string is always empty; only the numeric revision is read from the file.
          EquationPropertyValue epv = new EquationPropertyValue("RevisionString", false, DataType.String, string.Empty);
          propertyValueList.Add(epv);
        }

        if(MatchKind(propertyKindsToFilter, "RevisionInt"))
        {
          int revisionInt;
          if(!Int32.TryParse(xmlTag["revs"], out revisionInt))
          {
            revisionInt = 0;
          }

          EquationPropertyValue epv = new EquationPropertyValue("RevisionInt", false, DataType.Int32, revisionInt);
          propertyValueList.Add(epv);
        }

        if(MatchKind(propertyKindsToFilter, "FlagCalcSet"))
        {
          EquationPropertyValue epv = new EquationPropertyValue("FlagCalcSet", false, DataType.Boolean, true);
          propertyValueList.Add(epv);
        }

        // timestamps
        int timeLow = 0, timeHigh = 0;
        int[] timestamp = XmlContentCorrector.time2doubleInt(DateTime.Now);
        timeLow = timestamp[0];
        timeHigh = timestamp[1];

        if(MatchKind(propertyKindsToFilter, "TimeLow"))
        {
          EquationPropertyValue epv = new EquationPropertyValue("TimeLow", false, DataType.Int32, timeLow);
          propertyValueList.Add(epv);
        }

        if(MatchKind(propertyKindsToFilter, "TimeHigh"))
        {
          EquationPropertyValue epv = new EquationPropertyValue("TimeHigh", false, DataType.Int32, timeHigh);
          propertyValueList.Add(epv);
        }

        if(MatchKind(propertyKindsToFilter, "CalculationRoots"))
        {
          XmlTag calcXmlTag = xmlTag.GetChildByTagName("calc");
          if(calcXmlTag == null)
          {
            EquationPropertyValue epv = new EquationPropertyValue("CalculationRoots", false, DataType.String, new string[] { });
            propertyValueList.Add(epv);
          }
          else
          {
            List<string> stringList = new List<string>();
            foreach(XmlTag child in calcXmlTag.Children())
            {
              stringList.Add(child.Name);
            }

            // The multi-value flag is true only when a calc element exists; without one, an empty
            // array is reported with the flag false.
            EquationPropertyValue epv = new EquationPropertyValue("CalculationRoots", true, DataType.String, stringList.ToArray());
            propertyValueList.Add(epv);
          }
        }

        // Without an output element, all four output properties are still reported as empty
        // arrays. This keeps the set of property names the same whether or not outputs are
        // defined.
        if(MatchKind(propertyKindsToFilter, "Output"))
        {
          XmlTag outputXmlTag = xmlTag.GetChildByTagName("output");
          if(outputXmlTag == null)
          {
            EquationPropertyValue epv = new EquationPropertyValue("OutputName", false, DataType.String, new string[] { });
            propertyValueList.Add(epv);

            epv = new EquationPropertyValue("OutputType", false, DataType.Int32, new int[] { });
            propertyValueList.Add(epv);

            epv = new EquationPropertyValue("OutputUnit", false, DataType.String, new string[] { });
            propertyValueList.Add(epv);

            epv = new EquationPropertyValue("OutputPermute", false, DataType.Int32, new int[] { });
            propertyValueList.Add(epv);
          }
          else
          {
            List<string> names = new List<string>();
            List<int> dataTypes = new List<int>();
            List<string> units = new List<string>();
            List<int> patMethods = new List<int>();
            foreach(XmlTag child in outputXmlTag.Children())
            {
              names.Add(child.Name);
              units.Add(child["unit"]);

              DataType dataType;
              string dtString = child["dtype"];
              // An empty or missing dtype turns into an empty string that fails to parse, so every
              // output must declare a valid DataType or the whole call throws.
              if(string.IsNullOrWhiteSpace(dtString))
              {
                dtString = string.Empty;
              }

              if(!Enum.TryParse(dtString, out dataType))
              {
                throw new LabCalcException(string.Format(Strings.CalcSetDefXml0Uri1OutputChannel2Attr3HasInvalidValue4, this.connection, uri, child.Name, "dtype", dtString), ConsoleExitCode.EquationLoadFailure);
              }

              dataTypes.Add((int)dataType);
              PatternPermutationType patternPermutationType = PatternPermutationType.None;
              string permStr = child["patmeth"];
              // A missing patmeth means None. The value may be a plain enum name or take the
              // form "Permute.X"; any other dotted form is parsed whole and fails.
              if(!string.IsNullOrWhiteSpace(permStr))
              {
                string enumStr = permStr;
                if(permStr.Contains("."))
                {
                  string[] split = permStr.Split(new char[] { '.' });
                  if(split.Length == 2 && split[0].Equals(permuteAttrPrefixName))
                  {
                    enumStr = split[1];
                  }
                }

                // A bad permutation value throws a LabCalcException out of GetProperties, not an
                // error string, and the error names "Permute" as the attribute.
                if(!Enum.TryParse(enumStr, out patternPermutationType))
                {
                  // If we somehow didn't parse this then throw.
                  throw new LabCalcException(string.Format(Strings.CalcSetDefXml0Uri1OutputChannel2Attr3HasInvalidValue4, this.connection, uri, child.Name, this.permuteAttrPrefixName, permStr), ConsoleExitCode.EquationLoadFailure);
                }
              }

              patMethods.Add((int)patternPermutationType);
            }

            EquationPropertyValue epv = new EquationPropertyValue("OutputName", true, DataType.String, names.ToArray());
            propertyValueList.Add(epv);

            epv = new EquationPropertyValue("OutputType", true, DataType.Int32, dataTypes.ToArray());
            propertyValueList.Add(epv);

            epv = new EquationPropertyValue("OutputUnit", true, DataType.String, units.ToArray());
            propertyValueList.Add(epv);

            epv = new EquationPropertyValue("OutputPermute", true, DataType.Int32, patMethods.ToArray());
            propertyValueList.Add(epv);
          }
        }

        // The history properties are returned as empty arrays, all typed String, since no history
        // is read from the file.
        if(MatchKind(propertyKindsToFilter, "HistoryRevisionString"))
        {
          EquationPropertyValue epv = new EquationPropertyValue("HistoryRevisionString", true, DataType.String, new string[] { });
          propertyValueList.Add(epv);
          epv = new EquationPropertyValue("HistoryAuth", true, DataType.String, new string[] { });
          propertyValueList.Add(epv);
          epv = new EquationPropertyValue("HistoryMajor", true, DataType.String, new int[] { });
          propertyValueList.Add(epv);
          epv = new EquationPropertyValue("HistoryMinor", true, DataType.String, new int[] { });
          propertyValueList.Add(epv);
          epv = new EquationPropertyValue("HistoryTimeLow", true, DataType.String, new int[] { });
          propertyValueList.Add(epv);
          epv = new EquationPropertyValue("HistoryTimeHigh", true, DataType.String, new int[] { });
          propertyValueList.Add(epv);
        }

        // Calculation tags return here, so the channel and condition lookups below only run for
        // other entity types.
        propertyValues = propertyValueList.ToArray();
        return res;
      }
      else if(xmlTag.Uri.ELType == EquationEntity.Channel)
      {
        if(MatchKind(propertyKindsToFilter, "Scv"))
        {
          EquationPropertyValue epv = new EquationPropertyValue("Scv", false, DataType.String, xmlTag["scv"]);
          propertyValueList.Add(epv);
        }
      }

      // For non-calculation tags, a channel-property error stops the lookup early and
      // propertyValues stays empty.
      res = this.GetChannelProperties(xmlTag, propertyKindsToFilter, ref propertyValueList);
      if(!string.IsNullOrWhiteSpace(res))
      {
        return res;
      }

      this.GetConditionProperties(xmlTag, propertyKindsToFilter, ref propertyValueList);

      propertyValues = propertyValueList.ToArray();
      return res;
    }

    /// <summary>
    /// Gets the property value names for given entity type filtered by the given property kinds.
    /// </summary>
    /// <param name="entityType">The entity type which property value names are filtered.</param>
    /// <param name="propertyKindsToFilter">The property kinds which filters the found propertyvalue names.</param>
    /// <param name="propertyNames">The resulted property value names.</param>
    void IEquationAccessor.GetPropertyNames(EquationEntity entityType, PropertyKind propertyKindsToFilter, out string[] propertyNames)
    {
      List<string> propertyValueList = new List<string>();

      // get generic (non type specific) properties
      if(MatchKind(propertyKindsToFilter, "Name"))
      {
        propertyValueList.Add("Name");
      }

      if(MatchKind(propertyKindsToFilter, "Description"))
      {
        propertyValueList.Add("Description");
      }

      if(MatchKind(propertyKindsToFilter, "Uri"))
      {
        propertyValueList.Add("Uri");
      }

      if(MatchKind(propertyKindsToFilter, "Tags"))
      {
        propertyValueList.Add("Tags");
      }

      if(MatchKind(propertyKindsToFilter, "ReadOnly"))
      {
        propertyValueList.Add("ReadOnly");
      }

      // Undefined collects the names of every entity type. A name can appear twice, because Tags
      // is added both as a generic name and for Input.
      if(entityType == EquationEntity.Storage || entityType == EquationEntity.Any)
      {
        if(MatchKind(propertyKindsToFilter, "DirtyFlag"))
        {
          propertyValueList.Add("DirtyFlag");
        }

        if(MatchKind(propertyKindsToFilter, "Major"))
        {
          propertyValueList.Add("Major");
        }

        if(MatchKind(propertyKindsToFilter, "Minor"))
        {
          propertyValueList.Add("Minor");
        }

        if(MatchKind(propertyKindsToFilter, "Build"))
        {
          propertyValueList.Add("Build");
        }

        if(MatchKind(propertyKindsToFilter, "Author"))
        {
          propertyValueList.Add("Author");
        }

        if(MatchKind(propertyKindsToFilter, "RevisionInt"))
        {
          propertyValueList.Add("RevisionInt");
        }

        if(MatchKind(propertyKindsToFilter, "OutputName"))
        {
          propertyValueList.Add("OutputName");
        }

        if(MatchKind(propertyKindsToFilter, "OutputType"))
        {
          propertyValueList.Add("OutputType");
        }

        if(MatchKind(propertyKindsToFilter, "OutputUnit"))
        {
          propertyValueList.Add("OutputUnit");
        }

        if(MatchKind(propertyKindsToFilter, "CalculationRoots"))
        {
          propertyValueList.Add("CalculationRoots");
        }

        if(MatchKind(propertyKindsToFilter, "FlagCalcSet"))
        {
          propertyValueList.Add("FlagCalcSet");
        }
      }

      if(entityType == EquationEntity.Channel || entityType == EquationEntity.Any)
      {
        if(MatchKind(propertyKindsToFilter, "Scv"))
        {
          propertyValueList.Add("Scv");
        }
      }

      if(entityType == EquationEntity.Channel || entityType == EquationEntity.Any)
      {
        if(MatchKind(propertyKindsToFilter, "Unit"))
        {
          propertyValueList.Add("Unit");
        }

        if(MatchKind(propertyKindsToFilter, "DataType"))
        {
          propertyValueList.Add("DataType");
        }

        if(MatchKind(propertyKindsToFilter, "Tags"))
        {
          propertyValueList.Add("Tags");
        }
      }

      if(entityType == EquationEntity.Condition || entityType == EquationEntity.Any)
      {
        if(MatchKind(propertyKindsToFilter, "Condition"))
        {
          propertyValueList.Add("Condition");
        }

        if(MatchKind(propertyKindsToFilter, "Expression"))
        {
          propertyValueList.Add("Expression");
        }

        if(MatchKind(propertyKindsToFilter, "Link"))
        {
          propertyValueList.Add("Link");
        }
      }

      propertyNames = propertyValueList.ToArray();
      return;
    }

    /// <summary>
    /// Stores the stack of one or more equation provider patches to this definition (normally used). This
    /// is used to create one storage unit from many storage units to ensure efficient retrieval
    /// of the most recent data. The default value for this must be string.Empty.
    /// </summary>
    /// <param name="thatEquationAccessor">The storage to be patched to this storage. The connection
    /// properties of the storages must match.</param>
    /// <param name="allowOverride">True on value non-destructive patch is executed, i.e.
    /// if the patch contains an hierarcy entity that also exist in this (reference) storage,
    /// this storage's version is maintained. If false, the old data is overwritten. </param>
    /// <returns>String.Empty on success or a baterr.</returns>
    /// <preconditions>The connection to the calcsetdef must be configured, the patchee storage accessor
    /// may not be readonly, the patchee storage accessor may not be a cache.</preconditions>
    /// <postconditions>-</postconditions>
    string IEquationAccessor.Patch(IEquationAccessor thatEquationAccessor, bool allowOverride)
    {
      Func<IEquationAccessor, bool, string> arguments = delegate (IEquationAccessor thatEquationAccessor1, bool allowOverride1)
      {
        return thatEquationAccessor1 != null ? thatEquationAccessor1.Connection + ", AllowOverride=" + allowOverride1.ToString() : "null";
      };

      return string.Format(CultureInfo.InvariantCulture, "A calcset function {0} is not implemented: the file is {1}, the arguments are {2}.", "CalcsetDefinition.Patch()", ((IEquationAccessor)this).Connection, arguments(thatEquationAccessor, allowOverride));
    }

    /// <summary>
    /// Gets the most recent storage url associated with the given channel URIs. This implementation returns
    /// array with equal connectionstrings as there were channelUris.
    /// </summary>
    /// <param name="channelUris">The channel URIs.</param>
    /// <param name="connectionStrings">The most recent channel URI associated storage. This must have equal
    /// length with the length of channelUris. If for some URI there is no connection string, string.empty
    /// should be returned in the particular position in the array.</param>
    /// <param name="failedIndices">The URIs for which querying the storage url failed.</param>
    /// <param name="errorMessagesForFailedIndices">Error messages for every failed URI.</param>
    /// <returns>String.Empty on success or a baterror message on failure.</returns>
    /// <preconditions>The calcsetdef must be configured.</preconditions>
    /// <postconditions>-</postconditions>
    string IEquationAccessor.GetMostRecentStorages(string[] channelUris, out string[] connectionStrings, out int[] failedIndices, out string[] errorMessagesForFailedIndices)
    {
      // The same connection is returned once for each channel URI.
      connectionStrings = new string[channelUris?.Length ?? 0];
      for(int i = 0; i < connectionStrings.Length; i++)
      {
        connectionStrings[i] = ((IEquationAccessor)this).Connection;
      }

      failedIndices = new int[] { };
      errorMessagesForFailedIndices = new string[] { };
      return string.Empty;
    }

    /// <summary>
    /// Gets the storages at which channel exists starting from the newest based on patchcontents. This
    /// implementation returns single element array containing the storage connection.
    /// </summary>
    /// <param name="channelUri">The channel URI.</param>
    /// <param name="connectionStrings">The resulted connection strings.</param>
    /// <returns>String.Empty on success or a baterr message.</returns>
    string IEquationAccessor.GetStackOfStorages(string channelUri, out string[] connectionStrings)
    {
      // This storage has no patches, so the stack holds only its own connection.
      connectionStrings = new string[] { ((IEquationAccessor)this).Connection };
      return string.Empty;
    }

    /// <summary>
    /// Flattens the tree by tracking patches in paths between leafs of the tree and the storage,
    /// and writing all nodes to targetConnectionString.
    /// </summary>
    /// <param name="targetConnectionString">A connectionstring to a testdef</param>
    /// <param name="overWrite">A parameter defining whether overwriting of the target file is allowed e.g.
    /// by reading the data from the target equation accessor - which is the current implementation.</param>
    /// <returns>Empty string if operation succeeded. Otherwise error string.</returns>
    /// <preconditions>-</preconditions>
    string IEquationAccessor.Flatten(string targetConnectionString, bool overWrite)
    {
      Func<string, bool, string> arguments = delegate (string targetConnectionString1, bool overWrite1)
      {
        return "TargetConnectionString=" + targetConnectionString1 + ", OverWrite=" + overWrite1.ToString();
      };

      return string.Format(CultureInfo.InvariantCulture, "A calcset function {0} is not implemented: the file is {1}, the arguments are {2}.", "CalcsetDefinition.Flatten()", ((IEquationAccessor)this).Connection, arguments(targetConnectionString, overWrite));
    }

    /// <summary>
    /// Saves the storage.
    /// </summary>
    /// <returns>Empty string if operation succeeded. Otherwise error string.</returns>
    /// <preconditions>Storage is not connected.</preconditions>
    /// <postconditions>If storage is not connected, commit will succeed.</postconditions>
    string IEquationAccessor.Save()
    {
      return string.Format(CultureInfo.InvariantCulture, "A calcset function {0} is not implemented: the file is {1}, the arguments are {2}.", "CalcsetDefinition.Save()", ((IEquationAccessor)this).Connection, "  ");
    }

    #endregion

    /// <summary>
    /// Resolves a URI to its tag. The walk starts from the "csd" child of the root, and each URI
    /// segment is matched against child names in order. An empty URI returns the csd tag itself. A
    /// missing segment, or no parsed content, throws instead of returning null, so the null checks
    /// in callers only see a null when there is no csd element.
    /// </summary>
    internal XmlTag GetXMLTag(string uri)
    {
      // get uri to tag xml node
      UriELHandler uriHandler = new UriELHandler(uri);

      // check validity of structure
      if(this.root == null)
      {
        throw new ArgumentOutOfRangeException(Strings.Storage_did_not_uploaded);
      }

      // always start from root
      XmlTag temp = this.root;

      // parse from root node with node name given in uri
      temp = temp.GetChildByTagName("csd");

      // An empty URI means the definition itself, which ListChildren uses to list top-level
      // entries.
      if(uriHandler.IsEmpty)
      {
        return temp;
      }

      // go through all parts of uri and get the xml tag pointed by it
      int k;
      for(k = 0; k < uriHandler.Length; k++)
      {
        string s = uriHandler[k];
        temp = temp.GetChildByName(s);
        if(temp == null)
        {
          throw new ArgumentOutOfRangeException(string.Format(Strings.Incorrect_uri_0, uri));
        }
      }

      return temp;
    }

    /// <summary>
    /// Verifies the license levels, and points out if:
    /// Neither ELcalculations and ELdefinitions requires 2.
    /// Either ELcalculations with license level 2, or ELdefinitions with license level 2, or both.
    /// </summary>
    /// <returns>String.empty on success, license error view message on error.</returns>
    private string CheckLicense()
    {
      string res = string.Empty;

      bool calcSetInEngine;
      string errForFeature = LicenseSupport.VerifyLabCalcLicense(CalcSetFeatureId, CalcSetFeatureId, out calcSetInEngine);
      if(!string.IsNullOrEmpty(errForFeature))
      {
        errForFeature = string.Format(Strings.CouldNotVerifyLicenseKeyForFeature0Of1Reason2,
          CalcSetFeatureId, "BRARANIX.LabCalc.Equation.Library.StorageXML", errForFeature);
        res += errForFeature;
      }

      bool eqDefinitionsInEngine;
      errForFeature = LicenseSupport.VerifyLabCalcLicense(EqDefinitionsFeatureId, EqDefinitionsFeatureId, out eqDefinitionsInEngine);
      if(!string.IsNullOrEmpty(errForFeature))
      {
        errForFeature = string.Format(Strings.CouldNotVerifyLicenseKeyForFeature0Of1Reason2,
          EqDefinitionsFeatureId, "BRARANIX.LabCalc.Equation.Library.StorageXML", errForFeature);
        // A comma separates the two errors only when both failed, so a single error never starts
        // with a separator.
        res += string.IsNullOrEmpty(res) ? errForFeature : ", " + errForFeature;
      }

      if(!eqDefinitionsInEngine && !calcSetInEngine)
      {
        if(!string.IsNullOrEmpty(res))
        {
          return res;
        }

        return string.Format(Strings.CantInitDll0BecauseNoLicFeature1Found,
          "BRARANIX.LabCalc.Equation.Library.StorageXML", "3200, 3201");
      }

      return string.Empty;
    }

    /// <summary>
    /// Builds a tree of XmlTag nodes from the XML and replaces any earlier root and per-language
    /// tag names, so a new connect never merges with the previous definition. An exception from the
    /// reader leaves a partly built tree in root, because root is assigned before reading starts.
    /// </summary>
    private void ParseContent(Stream contents)
    {
      this.tagsName = new Dictionary<string, string>();

      // The synthetic root sits at depth -1, above the document element at depth 0; GetXMLTag
      // expects a "csd" child under it.
      this.root = new XmlTag(Constants.EL.ROOT, -1);
      XmlTag currentTag = this.root;
      using(XmlReader reader = XmlReader.Create(contents))
      {
        while(reader.Read())
        {
          switch(reader.NodeType)
          {
            case XmlNodeType.Element:
              //  The node is an element.
              XmlTag newTag = new XmlTag(reader.Name, reader.Depth);
              newTag.Value = reader.Value;

              // children are assumed to be always declared after their parents are declared
              if(currentTag == null)
              {
                currentTag = this.root;
              }

              newTag.Parent = currentTag;

              // go through all attribuuttes of elements and add them to attribute string hash
              for(int k = 0; k < reader.AttributeCount; k++)
              {
                reader.MoveToAttribute(k);

                // all tags should have name property, get it
                newTag.attr[reader.Name] = reader.Value;
                // The name attribute is matched case-insensitively and sets the tag name used for
                // URI lookup and name filtering; an element without one keeps whatever name XmlTag
                // gives it by default.
                if(string.Compare("name", reader.Name, true) == 0)
                {
                  newTag.Name = reader.Value;
                }
              }

              currentTag.ChildrenAdd(newTag);

              if("tag".Equals(newTag.TagName, StringComparison.InvariantCultureIgnoreCase))
              {
                foreach(KeyValuePair<string, string> kvp in newTag.attr)
                {
                  // Attribute keys are lowercased before the prefix test, so "TagEN" and "tagen"
                  // both count; the text after "tag" serves as the language key, and the first
                  // value seen for a language wins.
                  string key = kvp.Key.ToLower(); //Keys that should be equal are NOT always equal
                  if(key.StartsWith("tag"))
                  {
                    string lang = key.Substring(3);
                    if(!this.tagsName.ContainsKey(lang))
                    {
                      this.tagsName[lang] = kvp.Value;
                    }
                  }
                }
              }

              // The reader is moved back from the last attribute to the element; IsEmptyElement is
              // only meaningful while the reader sits on the element node.
              reader.MoveToElement();
              if(reader.IsEmptyElement)
              {
                // An empty desc element is self-closing and so never reaches the end-element
                // branch; the current tag's own value becomes its description and the desc node is
                // removed here instead.
                if(newTag.TagName == "desc" && currentTag != null)
                {
                  currentTag.Decription = currentTag.Value;
                  currentTag.ChildrenRemove(newTag);
                }
              }
              else
              {
                // Only non-empty elements become the current tag, so text and later elements
                // attach to them until the matching end element moves back up to the parent.
                currentTag = newTag;
              }

              break;
            case XmlNodeType.Text:
              // not an element
              if(currentTag != null)
              {
                // Text is appended rather than assigned, so text split into several nodes around
                // comments or child elements joins into one value for the enclosing tag.
                currentTag.Value += reader.Value;
              }

              break;
            case XmlNodeType.EndElement:
              // you can check the end tags too, if needed
              if(currentTag != null)
              {
                // A non-empty desc element holds description text: its accumulated value becomes
                // the parent's description and the node leaves the tree, so desc never appears as
                // a child in listings.
                if(currentTag.Parent != null && currentTag.TagName == "desc")
                {
                  currentTag.Parent.Decription = currentTag.Value;
                  currentTag.Parent.ChildrenRemove(currentTag);
                }

                // Walking up past the root gives null; the element branch then falls back to root,
                // so content after the document element still attaches somewhere.
                currentTag = currentTag.Parent;
              }

              break;
          }
        }
      }
    }
  }
}
