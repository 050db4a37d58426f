/*
 * Holds one channel's data as a typed Array whose DataType always follows the element type. Each
 * vector has its own .dat file in the owning test's TestData folder, named from the channel URI.
 * The constructor reads that file if it exists, and the generic Insert, Remove, Update and Read
 * methods edit or copy the array. SaveFile writes the array back with BinaryFormatter, or deletes
 * the file when there is no data. The Data setter is the one place where _data and _dataType
 * change together, and it also marks the vector as changed.
 */
namespace BRARANIX.LabCalc.TestData.Cache
{
  using System;
  using System.IO;
  using System.Runtime.Serialization;
  using System.Runtime.Serialization.Formatters.Binary;
  using System.Security;
  using BRARANIX.LabCalc.Environment.Localizaton;
  using BRARANIX.LabCalc.TestData.Cache.COM;
  using BRARANIX.LabCalc.Environment.Utilities;
  using BRARANIX.LabCalc.TestData.DataModel;
  using BRARANIX.LabCalc.TestData.Transformation;

  internal class VectorValue
  {
    #region Fields
    /// <summary>
    /// Changed only through the Data setter, so it always agrees with _dataType.
    /// </summary>
    private Array _data;
    /// <summary>
    /// Fixed in the constructor from the channel URI. SaveFile and DeleteVector use it.
    /// </summary>
    private string _dataFilePath;
    private DataType _dataType;

    // Whether the vector has been changed.
    internal bool ItWasChanged;
    #endregion

    #region Properties

    /// <summary>
    /// Gets the body of the vector - the file path where the vector is/will be stored.
    /// </summary>
    public string DataFilePath
    {
      get
      {
        return _dataFilePath;
      }
    }

    #endregion

    #region Methods
    /// <summary>
    /// When creating the vector - try to read it from file.
    /// </summary>
    public VectorValue(SsidContext context, string channelUri)
    {
      // VectorValue().Remove,TryCastVectorToDataType() always puts true for "itWasChanged"
      bool itWasChanged = true;
      // The path is computed whether or not the file exists, so SaveFile can create it later.
      SsidHelper.TraceInfo(context, "    Vector.Create (" + channelUri + ")");
      _dataFilePath = GetDataFilePath(context, channelUri);
      Array data = null;
      if (File.Exists(_dataFilePath))
      {
        FileStream stream = null;
        try
        {
          stream = new FileStream(_dataFilePath, System.IO.FileMode.Open, FileAccess.Read, FileShare.Read);
          BinaryFormatter deserializer = new BinaryFormatter();
          // The same binder as the test structure restricts which types the stream may produce.
          deserializer.Binder = new TestValue.LoadingBinder();
          data = (Array)deserializer.Deserialize(stream);
          // This is reached only after a complete read, so any failure leaves the vector marked as
          // changed.
          itWasChanged = false;
        }
        catch (UnauthorizedAccessException)
        {
          // Permission and format problems are reported and data stays null. Other exceptions are
          // not caught here.
          SsidHelper.SafeError(context, string.Format(Strings.Unable_to_load_vector_for_channel_due_to_lack_of_permissions, channelUri));
        }
        catch (SecurityException)
        {
          SsidHelper.SafeError(context, string.Format(Strings.Unable_to_load_vector_for_channel_due_to_lack_of_permissions, channelUri));
        }
        catch (SerializationException)
        {
          SsidHelper.SafeError(context, string.Format(Strings.Unable_to_load_vector_for_channel_due_to_exception_on_deserialization, channelUri));
        }
        finally
        {
          if (stream != null)
          {
            stream.Close();
          }
        }
      }
      // The Data setter always sets ItWasChanged, so the flag from the load must be assigned after
      // it.
      this.Data = data;
      this.ItWasChanged = itWasChanged;
    }

    /// <summary>
    /// Gets or sets data type of the vector.
    /// </summary>
    /// <remarks>
    /// Default value is DataType.Null. If the value being set is different the current one the vector
    /// is automatically cleared from the data.
    /// </remarks>
    public DataType DataType
    {
      get
      {
        return this._dataType;
      }
      set
      {
        // Setting the same type is a no-op, so the data survives. Any other type discards it.
        if (this._dataType == value)
          return;

        switch (value)
        {
          case DataType.Null:
            this.Data = null;
            break;

          case DataType.Boolean:
            // For example, a Double vector set to Boolean becomes an empty bool array, and the
            // Data setter then records Boolean.
            this.Data = new bool[0];
            break;

          case DataType.Double:
            this.Data = new double[0];
            break;

          case DataType.Int32:
            this.Data = new int[0];
            break;

          case DataType.String:
            this.Data = new string[0];
            break;

          default:
            throw new ArgumentOutOfRangeException(
              string.Format(Strings.value_must_be_valid_enumeration_item, value));
        }
      }
    }

    /// <summary>
    /// Tries to cast the vector data to a new data type.
    /// If the datatype of the vector is different from DataType.Null, the operation can fail.
    /// </summary>
    /// <param name="newType">New data type.</param>
    public bool TryCastVectorToDataType(SsidContext context, DataType newType, out string error)
    {
      error = string.Empty;
      // Null as the target type just clears the data and always succeeds.
      if (newType == DataType.Null)
      {
        this.Data = null;
        SsidHelper.TraceInfo(context, Strings.WARNING_Vector_DataType_set_to_DataType_Null_vector_set_to_empty_colection);
        return true;
      }
      if (this.DataType == DataType.Null)
      {
        // With no current data, the DataType setter puts in an empty array of the new type.
        this.DataType = newType;
        SsidHelper.TraceInfo(context, Strings.WARNING_Vector_DataType_is_DataType_Null_nothing_to_convert);
        return true;
      }
      try
      {
        if (this.DataType != newType)
        {
          // Convert builds a new array of the target element type. If it throws, the old data is
          // kept and false is returned with the reason.
          Array data = this.Data.Convert(newType.ToType());
          this.Data = data;
        }
        else
        {
          SsidHelper.TraceInfo(context, "    VectorValue.TryCastVectorToDataType Do nothing.");
        }
      }
      catch (Exception e)
      {
        error = string.Format(Strings.Cannot_convert_DataType_to_message, this.DataType, newType, e.Message);
        return false;
      }
      return true;
    }

    /// <summary>
    /// Clears the vector data.
    /// </summary>
    public void Clear(SsidContext context)
    {
      // Clearing the vector data simply drops a reference to the data. This operation does not do any changes to the files.
      this.Data = null;
    }

    /// <summary>
    /// Returns the size of the vector data in bytes.
    /// </summary>        
    public long Size
    {
      get
      {
        if (this.Data == null)
          return 0;
        // This is the element count from LongLength, not a byte count, and it is 0 when there is
        // no data.
        return this.Data.LongLength;
      }
    }

    #endregion

    #region Static Methods

    /// <summary>
    /// Attempts to delete the vector. In case the vector file cannot be removed due to the file being in use, this operation
    /// will not fail - it will just trace an error.
    /// </summary>        
    public static void DeleteVector(SsidContext context, VectorValue vector)
    {
      // The file is removed first and then the data is dropped. The data is dropped even when the
      // delete is only traced.
      VectorValue.DeleteVectorFile(context, vector._dataFilePath);
      vector.Clear(context);
    }

    public static void DeleteVectorFile(SsidContext context, string vectorFilePath)
    {
      SsidHelper.TraceInfo(context, "    VectorValue.DeleteVectorFile: " + vectorFilePath);
      try
      {
        // File.Delete does nothing for a missing file. Files in use and access denials are traced
        // rather than thrown.
        File.Delete(vectorFilePath);
      }
      catch (System.IO.IOException)
      {
        SsidHelper.TraceError(context, "   VectorValue.DeleteVector: Unable to remove vector file '" + vectorFilePath + "' because file is in use.");
      }
      catch (UnauthorizedAccessException)
      {
        SsidHelper.TraceError(context, "   VectorValue.DeleteVector: Unable to remove vector file '" + vectorFilePath + "' due to lack of permissions.");
      }
    }

    public static string GetDataFilePath(SsidContext context, string channelUri)
    {
      UriHandler channelUriHandler = UriHandler.Create(channelUri);
      // The URI two levels above the channel is used as the test URI, so vector files sit next to
      // that test's Structure.dat.
      string testUri = channelUriHandler.Parent.ParentUri;
      // The file name comes from the full channel URI, so channels with the same name in different
      // sections get different files.
      string filenameStructure = UriHandler.GetCompatibleFolderName(channelUriHandler.CurrentUri, false, true) + ".dat";
      return Path.Combine(TestValue.GetTestFolder(context.InstanceData, testUri), filenameStructure);
    }

    #endregion

    #region IDataStorage<TLargeDataSet<TDataSet<TData>>, TData> Members

    #region Insert
    public void Insert<TData>(long position, TData[] values)
    {
      if (position < 0)
      {
        throw new ArgumentOutOfRangeException("position", Strings.Position_must_be_non_negative_integer_value);
      }
      // Inserting at the end is allowed, so for an empty vector only position 0 passes.
      if (position > this.Size)
      {
        throw new ArgumentOutOfRangeException(Strings.Position_must_be_less_then_length_of_the_vector);
      }

      if (this.Data == null)
      {
        this.Data = new TData[0];
      }

      TData[] vectorData = this.Data as TData[];
      if (vectorData == null)
      {
        throw new InvalidOperationException(string.Format(Strings.Vectors_internal_type_is_different_from,
          typeof(TData).FullName));
      }

      // Example: data [a,b,c], position 1, values [x,y] gives length 5. First a is copied, then x
      // and y go to indexes 1 and 2, then b and c move to 3 and 4, giving [a,x,y,b,c].
      Array strectedArray = Array.CreateInstance(typeof(TData), new[] { vectorData.Length + values.Length });

      Array.Copy(vectorData, 0, strectedArray, 0, position);
      Array.Copy(values, 0, strectedArray, position, values.Length);
      // When appending at the end there is no tail to shift.
      if (position < this.Size)
      {
        Array.Copy(vectorData, position, strectedArray, position + values.Length, vectorData.Length - position);
      }

      this.Data = strectedArray;
    }

    #endregion

    #region Remove

    public void Remove<TData>(long position, long Length)
    {
      long endIndex = position + Length;

      #region Check Arguments
      if (position < 0)
      {
        throw new ArgumentOutOfRangeException("position", "Position must be non-negative integer value.");
      }

      // A range that runs past the end is cut back. For example, size 5, position 3 and Length 10
      // become Length 2 and endIndex 5.
      if (endIndex > this.Size)
      {
        Length = this.Size - position;
        endIndex = this.Size;
      }
      #endregion

      if (this.Data == null)
      {
        // With no data, the result is an empty array of the requested type, which also fixes the
        // DataType.
        this.Data = new TData[0];
        return;
      }
      TData[] result = this.Data as TData[];
      if (result == null)
      {
        throw new InvalidOperationException(string.Format(Strings.Cache_Error_Vectors_internal_data_type_is_different,
          _dataType, typeof(TData).FullName));
      }
      // Example: [a,b,c,d,e] with position 1 and Length 2 gives endIndex 3 and length 3. First a
      // is copied, then d and e from index 3, giving [a,d,e].
      Array strectedArray = Array.CreateInstance(typeof(TData), new[] { result.Length - Length });

      Array.Copy(result, 0, strectedArray, 0, position);
      if (position < result.Length)
      {
        Array.Copy(result, endIndex, strectedArray, position, result.Length - endIndex);
      }
      this.Data = strectedArray;
    }
    #endregion

    #region Read
    public TData[] Read<TData>(long startIndex, long length)
    {
      #region Check Arguments
      if (startIndex < 0)
      {
        throw new ArgumentOutOfRangeException("startIndex", "Start index must be non-negative integer value.");
      }
      // A start at or past the end gives an empty array, not an error.
      if (startIndex >= this.Size)
      {
        return new TData[0];
      }

      if (length < 0)
      {
        throw new ArgumentOutOfRangeException("length", "Length must be non-negative integer value.");
      }

      // A range that runs past the end also gives an empty array rather than a shorter one. For
      // example, size 5, start 3 and length 3 return nothing.
      if (startIndex + length > this.Size)
      {
        return new TData[0];
      }
      #endregion

      // The type is checked against _dataType rather than by casting, and a mismatch throws.
      if (TypeExtensions.ToDataType(typeof(TData)) == _dataType)
      {
        var result = new TData[length];
        Array.Copy(this.Data, startIndex, result, 0, length);
        return result;
      }
      throw new InvalidOperationException(string.Format(Strings.Cache_Error_Channels_internal_data_type_is_different_from,
        _dataType, typeof(TData).FullName));
    }
    #endregion

    #region Update

    public void Update<TData>(long position, TData[] values)
    {
      #region Check Arguments

      if (position < 0)
      {
        throw new ArgumentOutOfRangeException(string.Format(Strings.Cache_Start_index_must_be_non_negative_integer_value, position));
      }
      if (position > this.Size)
      {
        throw new ArgumentOutOfRangeException(string.Format(Strings.Cache_Start_index_must_be_less_then_length_of_the_vector, position));
      }
      #endregion

      // An empty vector is replaced by values whatever the position.
      if (this.Size == 0)
      {
        this.Data = values;
        return;
      }

      TData[] result = this.Data as TData[];
      if (result == null)
      {
        throw new InvalidOperationException(string.Format(Strings.Cache_Error_Vectors_internal_data_type_is_different,
          _dataType, typeof(TData[])));
      }

      long totalRequiredSize = position + values.Length;
      // Example: [a,b,c] with position 2 and [x,y] needs length 4. The array grows to 4 with a, b
      // and c copied, and the loop then writes x and y to indexes 2 and 3, giving [a,b,x,y].
      if (totalRequiredSize > result.Length)
      {
        Array strectedArray = Array.CreateInstance(typeof(TData), new[] { totalRequiredSize });

        Array.Copy(this.Data, 0, strectedArray, 0, this.Size);
        // Only a growth step goes through the Data setter. Writes that fit into the existing array
        // do not, so they do not set ItWasChanged.
        this.Data = strectedArray;
        result = (TData[])(object)strectedArray;
      }

      for (long i = 0; i < values.Length; i++)
      {
        result[i + position] = values[i];
      }
    }
    #endregion

    public Array Data { get => _data; set  {
                                            // Every assignment marks the vector as changed,
                                            // including one of null.
                                            ItWasChanged = true;

                                            // default data ?
                                            if (value == null)
                                            {
                                              _data = null;
                                              _dataType = DataType.Null;
                                              return;
                                            }

                                            var elementType = value.GetType().GetElementType();
                                              // DataType follows from the element type. For
                                              // example, a double[] records DataType.Double.
                                              _dataType = elementType.ToDataType();
                                              _data = value;
                                            } }
    #endregion

    public void SaveFile()
    {
      FileStream stream = null;
      try
      {
        if (Data == null)
        {
          // A vector with no data is stored as no file, so a later constructor starts it with null
          // data.
          File.Delete(_dataFilePath);
          return;
        }
        // FileMode.Create overwrites any earlier file in full.
        stream = new FileStream(_dataFilePath, System.IO.FileMode.Create, FileAccess.Write);
        BinaryFormatter serializer = new BinaryFormatter();

        // Access and security failures below are caught and not rethrown, so a failed write is not
        // reported to the caller.
        serializer.Serialize(stream, Data);
      }
      catch (UnauthorizedAccessException)
      {
      }
      catch (SecurityException)
      {
      }
      finally
      {
        // close data file after was writing
        if (stream != null)
        {
          stream.Close();
        }
      }
    }
  }
}
