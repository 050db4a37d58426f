using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BRARANIX.LabCalc.TestData.Transformation;
using BRARANIX.LabCalc.Environment.Localizaton;
using System.Diagnostics;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.Calculation.Tracker;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Equation.Math;
using BRARANIX.LabCalc.TestData.Cache;
using BRARANIX.LabCalc.TestData.DataModel;
namespace BRARANIX.LabCalc.TestData.DataModel
{
    public sealed class Channel : DataModelBase, IEquatable<Channel>, IndexDouble, IndexInteger, IndexBool, IDisposable
    {
        private VectorBase _vector;
        private bool _update;
        private string _fullName = null;
        private string _contextUnit;
        private string _unit;
        private bool _propertyBagUnit;
        private DataType _contextDataType;
        private DataType _dataType;

        private int? _size;
        private Int64 _currentOffset;
        
        public Section Section { get { return (Section)this.Father; } }

        #region ctor

        /// <summary>
        /// The context data type is copied after the Vector store, because a Reset store sets
        /// _dataType from the vector.
        /// </summary>
        public Channel(VectorBase vector)
            : base()
        {
            this.Name = GenerateNewChannelName();
            this._contextUnit = _unit = string.Empty;
            this.Vector = vector;
            this._contextDataType = _dataType;
            this._currentOffset = 0;
        }

        public Channel(System.Array source = null)
            : base()
        {
            this.Name = GenerateNewChannelName();
            this._contextUnit = _unit = string.Empty;
            this.Vector = Channel.CreateVector(source);
            this._contextDataType = _dataType;
            this._currentOffset = 0;
        }

        internal Channel(string uri, ITestDataAccessor testDB)
        {
            this.Name = GenerateNewChannelName();
            this.Bind(uri,testDB);
        }

        /// <summary>
        /// Returns an empty string when the unit is empty or known to the unit provider, and an
        /// error text otherwise.
        /// </summary>
        string ValidateUnitCandidate(string unit)
        {
            if (string.IsNullOrEmpty(unit))
            {
                return string.Empty;
            }
            string error;
            int[] failedIndices;
           
            
            error = Core.Instance.UnitProvider.ContainsUnits(string.Empty, new[] { unit }, out failedIndices);
            if (!string.IsNullOrEmpty(error))
            {
                return string.Concat("errorContainsUnits= ", error, "; units= ", unit);
            }
            if (failedIndices.Length != 0)
            {
                return "errorfailedIndices= failedIndices.Length= " + failedIndices.Length + "; units= " + unit;
            }

            return string.Empty;
        }

        public Channel(string name, string unit, DataType dataType, string description)
        {
            this.Name = name;
            // ContextUnit is assigned first, and Unit then receives the same value after
            // validation.
            this.Unit = this.ContextUnit = unit;// ValidateUnitCandidate() is done in Set_Unit() function.
            this.DataType = this.ContextDataType = dataType;
            this.Description = description;
            this.Father = null;
            this.TestDBAccessor = null;
        }

        /// <summary>
        /// Builds a channel whose listed properties act as free-form bags; only "Unit" is accepted,
        /// and any other list throws. With "Unit", the Unit setter skips validation and the cache.
        /// </summary>
        public Channel(string propertyNameAsBag, params string[] otherPropertyNamesAsBags) : this((Array)null)
        {
            List<string> propertyNameAsBags = new List<string>();
            if (!string.IsNullOrEmpty(propertyNameAsBag))
            {
                propertyNameAsBags.Add(propertyNameAsBag);
            }
            if (otherPropertyNamesAsBags != null && otherPropertyNamesAsBags.Length != 0)
            {
                propertyNameAsBags.AddRange(otherPropertyNamesAsBags);
            }
            if (propertyNameAsBags.Exists((string x) => x.Equals("Unit")))
            {
                this._propertyBagUnit = true;
                return;
            }
            StringBuilder allBagsAsString = new StringBuilder();
            propertyNameAsBags.ForEach((string x) =>
            {
                allBagsAsString.Append(x);
                allBagsAsString.Append(", ");
            });
            string msgError = "errorChannelBagsConstructor= Channel( " + allBagsAsString.ToString() + ") !?.";
            throw new LabCalcException(string.Format(Strings.Error_occured_when_set_channel_Unit_property_message, msgError),
                ConsoleExitCode.UnknownException);
        }

        #endregion ctor

        #region IGenericData properties

        public override Cache.Entity Entity
        {
            get { return Cache.Entity.Channel;}
        }

        #endregion IGenericData properties

        #region Channel properties
        /// <summary>
        /// The unit the vector values are held in. A change that ignores case marks the vector
        /// stale so it is reloaded in this unit.
        /// </summary>
        public string ContextUnit
        {
            get
            {
                return this._contextUnit != null 
                        ? this._contextUnit 
                        : string.Empty;
            }
            set
            {
                string oldValue = this._contextUnit;
                if(string.IsNullOrEmpty(value))
                {
                    this._contextUnit = string.Empty;
                }
                else
                {
                    this._contextUnit = value;
                }
                if (!string.Equals(oldValue, this._contextUnit, StringComparison.OrdinalIgnoreCase))
                {
                    this._update = true;
                }
            }
        }

        /// <summary>
        /// The declared unit. It is validated against the unit provider when there is no cache, and
        /// otherwise written to the cache first; _unit changes only after either step succeeds.
        /// </summary>
        public string Unit
        {
            get
            {
                return this._unit != null
                        ? this._unit
                        : string.Empty;
            }
            set
            {
                string unit = value == null ? string.Empty : value;
                if (this._propertyBagUnit)
                {
                    this._unit = unit;
                    return;
                }
                if (this.TestDBAccessor == null)
                {
                    string errorResponse = this.ValidateUnitCandidate(unit);
                    if (!string.IsNullOrEmpty(errorResponse))
                    {
                        throw new LabCalcException(string.Format(Strings.Error_occured_when_set_channel_Unit_property_message, errorResponse),
                            ConsoleExitCode.UnknownException);
                    }                    
                }
                else
                {
                    string error;
                    this.SetProperty("Unit",
                                DataType.String,
                                new[] { unit },
                                out error,
                                SetMode.Reset);

                    if (!string.IsNullOrEmpty(error))
                    {
                        throw new LabCalcException(string.Format(Strings.Error_occured_when_set_channel_Unit_property_message, error),
                            ConsoleExitCode.UnknownException);
                    }
                }
                this._unit = unit;
            }
        }

        /// <summary>
        /// The element type the vector is held in; a change marks the vector stale.
        /// </summary>
        public DataType ContextDataType
        {
            get { return this._contextDataType; }
            set 
            {
                DataType oldValue = this._contextDataType;
                this._contextDataType = value;
                if (this._contextDataType != oldValue)
                {
                    this._update = true;
                }
            }
        }
        /// <summary>
        /// The cache is written before the field, so a rejected value leaves the field unchanged.
        /// </summary>
        public DataType DataType
        {
            get { return this._dataType; }
            set 
            {
                string error;
                this.SetProperty("DataType",
                    DataType.Int32, 
                    new[] { (int)value },
                    out error,
                    SetMode.Reset);

                if (!string.IsNullOrEmpty(error))
                {
                    throw new LabCalcException(string.Format(Strings.Error_occured_when_set_channel_DataType_property_message, error),
                        ConsoleExitCode.UnknownException);
                }
                this._dataType = value;
            }
        }
        
        /// <summary>
        /// Size is cached in _size until a store clears it. Without a cache it is the local
        /// vector's size, or 0 for no vector.
        /// </summary>
        public int Size
        {
            get
            {
                if (this._size != null)
                {
                    return this._size.Value;
                }

                if (this.TestDBAccessor == null)
                {
                    this._size = (this._vector == null)
                        ? 0
                        : this._vector.Size;
                    return this._size.Value;
                }

                // With a cache, Size is taken from the read-only "Size" property; when that
                // property is absent or unreadable, 0 is returned and is not cached.
                try
                {
                    IPropertyValue[] properties;
                    this.TestDBAccessor.GetProperties(this.Uri, PropertyKind.ReadOnly, out properties);

                    foreach (IPropertyValue prop in properties)
                    {
                        if ("Size" == prop.Name)
                        {
                            object value = null;
                            if (prop.GetValue(DataType.Int32, string.Empty, ref value))
                            {
                                this._size = ((int[])value)[0];
                                return this._size.Value;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception(string.Format(Strings.The_Cache_operation_has_been_interrupted, 
                        " Channel.get_Size(): Channel.Name, error: " + this.Name + ", " + ex.Message));
                }

                return 0;
            }
        }

        public VectorBase Vector
        {
            get
            {
                if (!this._update)
                {
                    return this._vector;
                }
                // When bound to a cache, the old chunk is dropped first so a failed read leaves no
                // stale data behind. The offset is then taken from the field, as CurrentOffset
                // reads 0 while nothing is loaded.
                if (this.TestDBAccessor != null)
                {
                    this._vector = null;
                }
                VectorBase vector;
                bool more;
                string error = this.VectorRead(this._currentOffset,
                                                this.ContextUnit,
                                                this.ContextDataType,
                                                out vector,
                                                out more);
                if (!string.IsNullOrWhiteSpace(error))
                {
                    this._vector = null;
                    throw new LabCalcException(error, ConsoleExitCode.UnknownException);
                }
                // The stale flag is cleared only after a successful read, so a failed read will be
                // retried on the next access.
                this._update = false;
                this._vector = vector;
                return vector;
            }
            set
            {
                string error = this.VectorStore(value, this.CurrentOffset, this.ContextUnit, SetMode.Reset);
                if (!string.IsNullOrWhiteSpace(error))
                {
                    throw new LabCalcException(error, ConsoleExitCode.UnknownException);
                }
            }
        }
        #endregion Channel properties

        #region Array properties

        /// <summary>
        /// A null or wrongly typed value gives an empty vector of the requested type rather than
        /// null.
        /// </summary>
        public static VectorBase CreateVector(DataType dataType, object value)
        {
            switch (dataType)
            {
                case DataType.Null:
                    return VectorBase.Null;
                case DataType.Boolean:
                    return new Vector<bool>(value as bool[] ?? new bool[0]); //RULE: at channel's array creation the null values are not present.
                case DataType.Int32:
                    return new Vector<int>(value as int[] ?? new int[0]);
                case DataType.Double:
                    return new Vector<double>(value as double[] ?? new double[0]);
                case DataType.String:
                    return new Vector<string>(value as string[] ?? new string[0]);
                default:
                    throw new NotSupportedException(string.Format(Strings.ElementTypeIsNotSupported, dataType));
            }
        }

        public static VectorBase CreateVector(System.Array source)
        {
            if (source == null)
            {
                return Channel.CreateVector(DataType.Null, null);
            }

            return Channel.CreateVector(source.GetType().ToDataType(), source);
        }

        #endregion Array properties

        #region Channel methods
        public string VectorAppend(VectorBase vector, string unit)
        {
            return this.VectorStore(vector, this.Size, unit, SetMode.Insert);
        }

        /// <summary>
        /// Writes the vector to the cache under a key whose row fragment holds the cache offset. A
        /// negative offset is normalised to -1, which is the value that Store passes.
        /// </summary>
        void StoreVectorToCacheDbByChunk(VectorBase vectorBase, string unit, SetMode mode, Int64 cacheOffset)
        {
            if (vectorBase == null)
            {
                return;
            }
            string key;

            // A vector larger than one chunk is rejected before anything is written, so the loop
            // below runs at most once with data.
            if(vectorBase.Size > this.MaximumChunkSize)
            {
                ConsoleExitCode errorCode = ConsoleExitCode.StoringChannelSizeBiggerThanMaxChunkSize;
                throw new LabCalcException(errorCode.GetDescription(), errorCode);
            }

            if (cacheOffset < 0)
            {
                cacheOffset = -1;
            }
            UriHandler uriHandler = new UriHandler(this.Uri);
            uriHandler.Fragment.Clear();
            uriHandler.Fragment.Add("row", cacheOffset.ToString());
            key = uriHandler.ToString();

            // On Reset, a non-null vector is cast to the context data type when that type is set
            // and differs. A failed cast is only reported, and the unconverted vector is still
            // stored.
            if (mode == SetMode.Reset && this.ContextDataType != vectorBase.ElementType &&
                !VectorBase.IsNull(vectorBase) && this.ContextDataType != DataType.Null)
            {
                string error;

                object result;
                error = TypeCastServices.Convert(vectorBase, vectorBase.ElementType, out result, this.ContextDataType);
                if (!string.IsNullOrEmpty(error))
                {
                    error = string.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.DataTypeConversionFailed,
                            error, "Vector", vectorBase.ElementType, this.ContextDataType);

                    Core.Instance.Logger.WriteLogMessage(BRARANIX.LabCalc.Environment.Logging.LogMessageType.Error,
                        BRARANIX.LabCalc.Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, error);
                    Core.Instance.Tracker.MessageError(error, ContextResult.Failed);
                }
                else
                {
                    vectorBase = (VectorBase)result;
                }
            }

            // Every chunk is written under the same key with the same mode.
            for (Int64 offset = 0; offset < vectorBase.Size; offset += this.MaximumChunkSize)
            {
                var property = this.CreatePropertyValue("Vector");

                object value = vectorBase.GetSubArrayAsObject(offset, this.MaximumChunkSize);                

                string unit1 = unit == null?string.Empty:unit; 
                property.Unit = unit1;
                // A failed unit set is only logged and reported; the property is still written.
                if (!property.SetValue(value, unit1, false))
                {
                    string error = string.Format(
                        Strings.TheSetUnitConversionFor_0_1_CannotBePerformed,
                        this.Section.Name,
                        this.Name,
                        property.Unit,
                        unit1);

                    Core.Instance.Logger.WriteLogMessage(BRARANIX.LabCalc.Environment.Logging.LogMessageType.Error,
                        BRARANIX.LabCalc.Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, error);
                    Core.Instance.Tracker.MessageError(error, ContextResult.Failed);
                }

                string errorResponse;
                this.SetProperties(key, new[] { property }, mode, out errorResponse);
                if (!string.IsNullOrWhiteSpace(errorResponse))
                {
                    throw new LabCalcException(errorResponse, ConsoleExitCode.UnknownException);
                }
            }
        }

        /// <summary>
        /// Writes back a single element to the cache after an indexer has changed it. The element
        /// is keyed by its row index and stored in the context unit.
        /// </summary>
        void UpdateValueByIndexToCacheDb(VectorBase vectorBase, int index)
        {
            if (vectorBase == null)
            {
                return;
            }

            // Channels without a cache keep the change only in memory.
            if (this.TestDBAccessor != null)
            {
                if (string.IsNullOrWhiteSpace(this.Connection))
                {
                    throw new LabCalcException(string.Format(Strings.WithoutConnection_, "ITestDataAccessor"),
                        ConsoleExitCode.UnknownException);
                }

                UriHandler uriHandler = new UriHandler(this.Uri);
                uriHandler.Fragment.Clear();
                uriHandler.Fragment.Add("row", index.ToString());
                string key = uriHandler.ToString();

                var property = this.CreatePropertyValue("Vector");

                object value = vectorBase.GetSubArrayAsObject(index - this._currentOffset, 1);

                property.Unit = this.ContextUnit;

                if (!property.SetValue(value, this.ContextUnit, false))
                {
                    string error = string.Format(
                        Strings.TheSetUnitConversionFor_0_1_CannotBePerformed,
                        this.Section.Name,
                        this.Name,
                        property.Unit,
                        this.Unit);

                    Core.Instance.Logger.WriteLogMessage(BRARANIX.LabCalc.Environment.Logging.LogMessageType.Error,
                        BRARANIX.LabCalc.Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, error);
                    Core.Instance.Tracker.MessageError(error, ContextResult.Failed);
                }

                string errorResponse;
                this.SetProperties(key, new[] { property }, SetMode.Update, out errorResponse);

                if (!string.IsNullOrWhiteSpace(errorResponse))
                {
                    throw new LabCalcException(errorResponse, ConsoleExitCode.UnknownException);
                }
            }
        }
        

        /// <summary>
        /// Stores a vector at an element offset and returns an error text, or an empty string on
        /// success; only the cache write and the argument checks throw.
        /// </summary>
        public string VectorStore(VectorBase vector, Int64 offset, string unit, SetMode howToStore)
        {
            Func<VectorBase, Int64, string, SetMode, string> arguments =
                (vector1, offset1, unit1, howToStore1) =>
                            " (vector= [" + vector1.ToString() +
                            "], offset = " + offset1.ToString() +
                            ", unit= " + unit1 +
                            ", howToStore= " + howToStore1.ToString() + ").";

            // Remove is refused here; the shown VectorRemove only returns a message.
            if (howToStore == SetMode.Remove)
            {
                string error = "error1= howToStore == SetMode.Remove." + arguments(vector, offset, unit, howToStore);
                return string.Format(Strings.DataModel_Channel_VectorStore_Error, this.Name, error);
            }

            // An offset equal to Size is allowed so that Insert at Size appends; VectorAppend
            // relies on this.
            if (offset > this.Size || offset < 0)
            {
                string error = "error2= out-of-range offset." + arguments(vector, offset, unit, howToStore);
                return string.Format(Strings.DataModel_Channel_VectorStore_Error, this.Name, error);
            }

            // Update and Insert of a null or null-typed vector are no-ops that report success.
            if (howToStore == SetMode.Update || howToStore == SetMode.Insert)
            {
                if (VectorBase.IsNullOrNullType(vector))
                {
                    return String.Empty;
                }
            }

            // Reset replaces the whole content, so a null vector becomes the shared null vector
            // and the channel ends up empty.
            if (howToStore == SetMode.Reset && VectorBase.IsNull(vector))
            {
                vector = VectorBase.Null;
            }

            try
            {
                // The cache write comes before the in-memory update, so a cache failure leaves the
                // local vector unchanged.
                if (this.TestDBAccessor != null)
                {
                    this.StoreVectorToCacheDbByChunk(vector, unit, howToStore, offset);
                }
                // The cached size is dropped so the next Size read asks the cache again or
                // recounts the vector.
                this._size = null;

                // Reset adopts the incoming element type as both data type and context data type,
                // and skips the unit conversion below. When bound to a cache, only the first chunk
                // is kept in memory.
                if (howToStore == SetMode.Reset)
                {
                    this._vector = (this.TestDBAccessor == null) ? vector
                        : vector.GetSubVector(0, this.MaximumChunkSize);
                    this._dataType = vector.ElementType;
                    this._currentOffset = 0;
                    this._contextDataType = vector.ElementType;
                    return string.Empty;
                }
                
                // Update and Insert convert the incoming values to the context data type before
                // merging them.
                string response;
                object correctedVectorAsObject;
                response = TypeCastServices.Convert(vector,
                                                     vector.ElementType,
                                                     out correctedVectorAsObject,
                                                     this.ContextDataType);
                if (!string.IsNullOrEmpty(response))
                {
                    response = "error3= " + response + arguments(vector, offset, unit, howToStore);
                    return string.Format(Strings.DataModel_Channel_VectorStore_Error, 
                            this.Name, response);
                }
                VectorBase correctedVector = (VectorBase)correctedVectorAsObject;

                // An empty unit, or one equal to the context unit ignoring case, means the values
                // are already in context units.
                if (!this.ContextUnit.Equals(unit, StringComparison.OrdinalIgnoreCase) &&
                    !string.IsNullOrEmpty(unit))
                {
                    Transformation.UnitProvider.UnitConversionDirective directive;
                    response = Core.Instance.UnitProvider.GetDirective(unit, this.ContextUnit, out directive);
                    if (!string.IsNullOrEmpty(response))
                    {
                        response = "error4= " + response + arguments(vector, offset, unit, howToStore);
                        return string.Format(Strings.DataModel_Channel_VectorStore_Error, this.Name, response);
                    }

                    response = directive.Convert(correctedVector, out correctedVector);
                    if (!string.IsNullOrEmpty(response))
                    {
                        response = "error5= " + response + arguments(vector, offset, unit, howToStore);
                        return string.Format(Strings.DataModel_Channel_VectorStore_Error, this.Name, response);
                    }
                }

                // With no local vector yet, the converted vector becomes the loaded chunk. When
                // bound to a cache, the chunk is anchored at the store offset.
                if (VectorBase.IsNullOrNullType(this._vector))
                {
                    this._vector = correctedVector;
                    this._currentOffset = ((this.TestDBAccessor == null))
                        ? 0 : offset;
                    return string.Empty;
                }

                if (howToStore == SetMode.Update)
                {
                    // The in-memory vector covers the window that starts at CurrentOffset, so
                    // absolute offsets are turned into window-relative ones. For example, offset
                    // 1500 with CurrentOffset 1000 updates local index 500.
                    string ret = this._vector.Update(correctedVector, offset - this.CurrentOffset);
                    if (!string.IsNullOrEmpty(ret))
                    {
                        ret = "error6= this._vector.Update(): " + ret +
                                                        arguments(vector, offset, unit, howToStore);
                        return string.Format(
                            Strings.DataModel_Channel_VectorStore_Error, this.Name, ret);
                    }
                    return string.Empty;
                }

                if (howToStore == SetMode.Insert)
                {
                    // The new content is built as head, then the inserted values, then the tail.
                    // For example, a 5-element window with insertion offset 2 becomes old[0..1] +
                    // new + old[2..4].
                    VectorBase oldVector = this._vector;  
                    Int64 insertionOffset = offset - this.CurrentOffset;
                    // An insertion may not go past the end of the loaded window, even when the
                    // absolute offset is still within Size.
                    if (insertionOffset > oldVector.Size)
                    {
                        string ret = "error7= out-of-range: ! (insertionOffset <= oldVector.Size)" + 
                                                                    arguments(vector, offset, unit, howToStore);
                        return string.Format(
                            Strings.DataModel_Channel_VectorStore_Error, this.Name, ret);
                    }
                    this._vector = oldVector.GetSubVector(0, insertionOffset);
                    this._vector.Append(correctedVector);
                    this._vector.Append(oldVector.GetSubVector(insertionOffset, oldVector.Size - insertionOffset));
                    return string.Empty;
                }
            }
            catch(Exception ex)
            {
                string err = "error8= " + ex.ToString() + arguments(vector, offset, unit, howToStore);
                return string.Format(Strings.DataModel_Channel_VectorStore_Error, this.Name, err);
            }
            // This is reached only for a store mode that none of the branches above handles.
            return string.Format(Strings.DataModel_Channel_VectorStore_Error, this.Name,
                "unexpected return" + arguments(vector, offset, unit, howToStore));
        }

        public string VectorRemove(Int64 offset, Int64 size)
        {
            return "the function VectorRemove() is not implemented";
        }

        /// <summary>
        /// Reads the vector at an absolute offset, converted to the asked data type and unit. It
        /// returns an error text instead of throwing. The out parameter more is true when elements
        /// remain beyond the returned chunk.
        /// </summary>
        public string VectorRead(Int64 offset, string unit, DataType askedDataType, out VectorBase vector, out bool more)
        {
            Func<Int64, string, DataType, string> arguments =
                (offset1, unit1, askedDataType1) =>
                            "  Channel.VectorRead(offset= " + offset1.ToString() +
                            ", unit= " + unit1 +
                            ", askedDataType= " + askedDataType1.ToString() +
                            ", channel= " + this.GetFullName() + ") ";

            vector = null;
            more = false;
            // Offset equal to Size is accepted and yields an empty chunk from the cache.
            if (offset > this.Size || offset < 0)
            {
                return "error0= out-of-range offset" + arguments(offset, unit, askedDataType);
            }

            // Asking for the Null type always yields the empty null vector and never reads any
            // data.
            if (askedDataType == DataType.Null)
            {
                vector = VectorBase.Null;
                return string.Empty;
            }

            string error;
            object askedDataTypeArray;
            VectorBase announcedDataTypeVector;
            try
            {
                // Without a cache, the whole in-memory vector is returned and offset is not
                // applied; conversion goes from the context data type and unit to the asked ones.
                if (this.TestDBAccessor == null)
                {
                    if (this._vector == null)
                    {
                        vector = VectorBase.Null;
                        return string.Empty;
                    }

                    error = TypeCastServices.Convert(
                        this._vector,
                        this.ContextDataType, 
                        out askedDataTypeArray, 
                        askedDataType);

                    if (!string.IsNullOrEmpty(error))
                    {
                        error = "error1= " + error + arguments(offset, unit, askedDataType);
                        return error;
                    }
                    announcedDataTypeVector = (VectorBase)askedDataTypeArray;

                    // Unit conversion here goes from the context unit to the asked unit, which is
                    // the reverse of the direction used in VectorStore.
                    if (!this.ContextUnit.Equals(unit, StringComparison.OrdinalIgnoreCase)
                        && !string.IsNullOrEmpty(unit))
                    {
                        Transformation.UnitProvider.UnitConversionDirective directive;
                        error = Core.Instance.UnitProvider.GetDirective(
                            this.ContextUnit,
                            unit,
                            out directive);

                        if (!string.IsNullOrEmpty(error))
                        {
                            error = "error2= " + error + arguments(offset, unit, askedDataType);
                            return error;
                        }

                        error = directive.Convert(
                            (VectorBase)askedDataTypeArray,
                            out announcedDataTypeVector);

                        if (!string.IsNullOrEmpty(error))
                        {
                            error = "error3= " + error + arguments(offset, unit, askedDataType);
                            return error;
                        }
                    }
                    
                    vector = announcedDataTypeVector;
                    return string.Empty;
 
                }
                
                // Cache reads address one chunk by placing the row offset in the URI fragment, the
                // same key form that the store path uses.
                string key = this.Uri;

                UriHandler uriHandler = new UriHandler(this.Uri);
                uriHandler.Fragment.Clear();
                uriHandler.Fragment.Add("row", offset.ToString());
                key = uriHandler.ToString();

                IPropertyValue arrayValue = null;
                IPropertyValue[] newProps;

                this.TestDBAccessor.GetProperties(key, PropertyKind.Arrayed, out newProps);
                if (newProps.Length == 0)
                {
                    return "error4= this.TestDBAccessor.GetProperties().Length == 0" + arguments(offset, unit, askedDataType);
                }

                foreach (IPropertyValue property in newProps)
                {
                    if ("Vector" == property.Name)
                    {
                        arrayValue = property;
                        break;
                    }
                }

                if (arrayValue == null)
                {
                    return "error5= no PropertyNames.Vector" + arguments(offset, unit, askedDataType);
                }

                askedDataTypeArray = null;
                // The cache property performs both the type and the unit conversion in this
                // GetValue call.
                if (!arrayValue.GetValue(askedDataType, unit, ref askedDataTypeArray))
                {
                    askedDataTypeArray = null;
                    return "errorFromTestDB= " + string.Format(
                        Strings.TheIProppertyValueGetValueForCannotBePerformed, arrayValue.Unit, arrayValue.DataType,
                        unit, askedDataType) + arguments(offset, unit, askedDataType);
                }
                vector = Channel.CreateVector(askedDataType, askedDataTypeArray);
                // For example, with Size 2500 and a 1000-element chunk read at offset 1000, more
                // is true because 2000 < 2500.
                more = (offset + vector.Size) < this.Size;
                return string.Empty;
            }
            catch (Exception ex) 
            {
                return "error7= " + ex.ToString() + arguments(offset, unit, askedDataType);
            }
        }

        /// <summary>
        /// The offset of the loaded chunk within the whole channel. It reads as 0 while nothing is
        /// loaded.
        /// </summary>
        public Int64 CurrentOffset
        {
            get
            {
                if(this._vector == null)
                {
                    return 0;
                }

                return this._currentOffset;
            }
            set
            {
                // Comparing with a null _size is false, so before Size has been cached only
                // negative values are rejected.
                if(value < 0 || value > this._size)
                {
                    throw new LabCalcException(string.Format(Strings.OffsetExceedsVectorSize, value, this._size),
                        ConsoleExitCode.UnknownException);
                }
                this._currentOffset = value;
                // Moving the window marks the vector stale, so the next Vector read reloads the
                // chunk at the new offset.
                this._update = true;
            }
        }
       
        
        
        #endregion Channel methods

        #region Interface_IndexedVariable

        /// <summary>
        /// Typed indexers return a default (0, false or NaN) when the vector is not of that element
        /// type, and their setters then ignore the value.
        /// </summary>
        int IndexInteger.this[int index]
        {
            get {
                 TypedVectorBase<int> vect = this.Vector as TypedVectorBase<int>;
                 if (vect != null)
                 {
                     return vect[index - (int)this._currentOffset];
                 }
                 return 0;
            }
            set
            {
                TypedVectorBase<int> vect = this.Vector as TypedVectorBase<int>;
                if (vect != null)
                {
                    vect[index - (int)this._currentOffset] = value;
                    this.UpdateValueByIndexToCacheDb(vect, index);
                }
            }
        }
        bool IndexBool.this[int index]
        {
            get
            {
                TypedVectorBase<bool> vect = this.Vector as TypedVectorBase<bool>;
                return vect == null ? false : vect[index - (int)this._currentOffset];
            }
            set
            {
                TypedVectorBase<bool> vect = this.Vector as TypedVectorBase<bool>;
                if (vect != null)
                {
                    vect[index - (int)this._currentOffset] = value;
                    this.UpdateValueByIndexToCacheDb(vect, index);
                }
            }
        }

        double IndexDouble.this[int index]
        {
            get
            {
                TypedVectorBase<double> vect = this.Vector as TypedVectorBase<double>;
                if (vect != null)
                {
                    return vect[index - (int)this._currentOffset];
                }
                return double.NaN;
            }
            set
            {
                TypedVectorBase<double> vect = this.Vector as TypedVectorBase<double>;
                if (vect != null)
                {
                    vect[index - (int)this._currentOffset] = value;
                    this.UpdateValueByIndexToCacheDb(vect, index);
                }
            }
        }

        /// <summary>
        /// Returns null, after reporting to the tracker, for a missing vector, an out-of-range
        /// index or a Null-typed vector.
        /// </summary>
        public IndexChannelValue this[int index]
        {
            get 
            {
               string msgId = string.Format("{0} :", "Get Channel[index]");
                if (this.Vector == null)
                {
                    Core.Instance.Tracker.MessageError(string.Format("{0} Channel Vector is null", msgId), ContextResult.Failed);
                    return null;
                }

                if (index < 0 || index >= this.Size)
                {
                    Core.Instance.Tracker.MessageError(
                        string.Format("{0} Channel has no element with index {1}", msgId, index),
                        ContextResult.Failed);
                    return null;
                }

                // A bound channel's window is moved to the index when the index lies outside it;
                // the vector is then read again, and the index is taken relative to the window.
                if (this.TestDBAccessor != null && (index < this.CurrentOffset || this.CurrentOffset + this.MaximumChunkSize <= index))
                {
                    this.CurrentOffset = index;
                }
                int local = index - (int)this._currentOffset;
                
                switch (this.Vector.ElementType)
                {
                    case DataType.Null:
                        Core.Instance.Tracker.MessageError(
                            string.Format("{0} Channel of vector data type {1} can't be indexed because it has no elements", 
                                msgId, this.Vector.ElementType),
                            ContextResult.Failed);
                        return null;
                    case DataType.Boolean:
                        return new IndexChannelValue(((TypedVectorBase<bool>)this.Vector)[local], this, index);
                    case DataType.Int32:
                        return new IndexChannelValue(((TypedVectorBase<int>)this.Vector)[local], this, index);
                    case DataType.Double:
                        var vectorInDouble = ((TypedVectorBase<double>)this.Vector);
                        return new IndexChannelValue(vectorInDouble[local], this, index);
                    case DataType.String:
                        // String channels whose values all convert to double are indexed as
                        // doubles.
                        var doubleVector = Utilities.InputChannelToDouble(this, false);
                        if (doubleVector != null)
                        {
                            return new IndexChannelValue(doubleVector[local], this, index);
                        }
                        return new IndexChannelValue(((TypedVectorBase<string>)this.Vector)[local], this, index);

                    default:
                        string err = string.Format(Strings.ElementTypeIsNotSupported, this.Vector.ElementType);
                        Core.Instance.Logger.WriteLogMessage(BRARANIX.LabCalc.Environment.Logging.LogMessageType.Error,
                                        BRARANIX.LabCalc.Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, err);
                        Core.Instance.Tracker.MessageError(string.Format("{0} {1}", msgId, err), ContextResult.Failed);
                        throw new NotSupportedException(err);
                }
           }
           set 
           {
                string msgId = string.Format("{0} :", "Set Channel[index]");
                if (this.Vector == null)
                {
                    Core.Instance.Tracker.MessageError(string.Format("{0} Channel with null vector can't be indexed", msgId), ContextResult.Failed);
                    return;
                }
    
                if (index < 0 || index >= this.Size)
                {
                    Core.Instance.Tracker.MessageError(string.Format("{0} Channel has no element with index {1}", msgId, index),
                        ContextResult.Failed);
                    return;
                }

                if (this.TestDBAccessor != null && (index < this.CurrentOffset || this.CurrentOffset + this.MaximumChunkSize <= index))
                {
                    this.CurrentOffset = index;
                }
                int local = index - (int)this._currentOffset;
    
                switch (this.Vector.ElementType)
                {
                    case DataType.Null:
                        Core.Instance.Tracker.MessageError(
                            string.Format("{0} Channel of vector data type {1} can't be indexed because it has no elements", 
                                msgId, this.Vector.ElementType),
                            ContextResult.Failed);
                        break;
                    case DataType.Boolean:
                        ((TypedVectorBase<bool>)this.Vector)[local] = (bool)value;
                        break;
                    case DataType.Int32:
                        ((TypedVectorBase<int>)this.Vector)[local] = (int)value;
                        break;
                    case DataType.Double:
                        ((TypedVectorBase<double>)this.Vector)[local] = (double)value;
                        break;
                    case DataType.String:
                        ((TypedVectorBase<string>)this.Vector)[local] = (string)value;
                        break;
                    default:
                        string err =string.Format(Strings.ElementTypeIsNotSupported, this.Vector.ElementType);
                        Core.Instance.Logger.WriteLogMessage(BRARANIX.LabCalc.Environment.Logging.LogMessageType.Error,
                                        BRARANIX.LabCalc.Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, err);

                        throw new NotSupportedException(err);
                }

                // The write-back goes to the cache at the absolute index.
                this.UpdateValueByIndexToCacheDb(this.Vector, index);
           }
        }

        #endregion Interface_IndexedVariable 
        
        #region Object
        public bool Equals(Channel other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            return VectorMath.Equals(this.Vector, other.Vector);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as Channel);
        }

        public override int GetHashCode()
        {
            return this.ToString().GetHashCode();
        }

        public override string ToString()
        {
            string value = (this.Vector == null
                                ? Strings.Nothing
                                : this.Vector.ToString());

            return base.ToString() + " " + value;
        }

        #endregion Object

        #region DataModelBase

        #region Children handling

        protected override void DetachChildren()
        {
        }

        protected override void AttachChildren()
        {
        }

        protected override void RemoveChild(DataModelBase child)
        {
        }

        protected override void RemoveChildren()
        {
        }

        #endregion Children handling

        /// <summary>
        /// Writes the properties selected by kind into the cache in one Update call. The Vector
        /// property is written separately in chunks, and afterwards only one chunk is kept in
        /// memory.
        /// </summary>
        protected override string Store(PropertyKind what)
        {
            if (this.TestDBAccessor == null)
            {
                throw new ArgumentNullException("TestDBAccessor");
            }

            if(string.IsNullOrWhiteSpace(this.Connection))
            {
                throw new LabCalcException(string.Format(Strings.WithoutConnection_, "ITestDataAccessor"), 
                    ConsoleExitCode.UnknownException);
            }
            
            List<IPropertyValue> values = new List<IPropertyValue>();
            foreach(string channelAttr in TestDataConstants.ChannelProperties)
            {
                if(!TestDataHelper.MatchKind(what, channelAttr))
                {
                    continue;
                }

                var property = this.CreatePropertyValue(channelAttr);
                switch(channelAttr)
                {
                    // Size is derived from the stored vector, so it is never written here.
                    case "Size":
                        break;
                    case "Name":
                    case "Description":
                    case "Uri":
                        IPropertyValue pvalue = this.GetPropertyValueModelBase(channelAttr);
                        if(pvalue != null)
                        {
                            values.Add(pvalue);
                        }
                        break;
                    case "Unit":
                        if (!property.SetValue(new[] { this.Unit }, string.Empty, false))
                        {
                            string error = string.Format(
                                Strings.TheSetUnitConversionFor_0_1_CannotBePerformed,
                                this.Section.Name, this.Name, property.Unit, string.Empty
                                );
                            Core.Instance.Logger.WriteLogMessage(BRARANIX.LabCalc.Environment.Logging.LogMessageType.Error,
                                BRARANIX.LabCalc.Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, error);
                            Core.Instance.Tracker.MessageError(error, ContextResult.Failed);
                        }
                        values.Add(property);
                        break;
                    case "DataType":
                        if (!property.SetValue(new[] { (int)this.DataType }, string.Empty, false))

                        {
                            string error = string.Format(
                                Strings.TheSetUnitConversionFor_0_1_CannotBePerformed,
                                this.Section.Name, this.Name, property.Unit, string.Empty
                                );
                            Core.Instance.Logger.WriteLogMessage(BRARANIX.LabCalc.Environment.Logging.LogMessageType.Error,
                                BRARANIX.LabCalc.Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, error);
                            Core.Instance.Tracker.MessageError(error, ContextResult.Failed);
                        }
                        values.Add(property);
                        break;
                    case "Vector":
                        if (this._vector != null)
                        {
                            this.StoreVectorToCacheDbByChunk(this._vector, this.ContextUnit, SetMode.Reset, -1);
                            if (this._vector.Size > this.MaximumChunkSize)
                            {
                                this._vector = this._vector.GetSubVector(this.CurrentOffset, this.MaximumChunkSize);
                            }
                        }
                        break;
                    
                    default:
                        string er1 = string.Format(Strings.TestDataModelNotSupportProperty_, this.Uri, this.Entity.ToString(), channelAttr);
                        Core.Instance.Logger.WriteLogMessage(BRARANIX.LabCalc.Environment.Logging.LogMessageType.Exception,
                                        BRARANIX.LabCalc.Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, er1);
                        throw new LabCalcException(er1, ConsoleExitCode.UnknownException);
                }
            }

            string errorResponse = string.Empty;
            if (values.Count > 0)
            {
                this.SetProperties(this.Uri, values.ToArray(), SetMode.Update, out errorResponse);
            }
            return errorResponse;
        }

        /// <summary>
        /// Loads Unit, Size and DataType from cache properties. Unreadable or empty values are
        /// reported or skipped, and leave the fields as they were.
        /// </summary>
        protected override void Bind(IPropertyValue[] propertyValues)
        {
            base.Bind(propertyValues);
            
            for(int i = 0; i < propertyValues.Length; ++i)
            {
                IPropertyValue propValue = propertyValues[i];

                object result = null;
                string[] strValue;
                int[] intValue;
                switch(propValue.Name)
                {
                    case "Unit":
                            if(!propValue.GetValue(DataType.String, string.Empty, ref result))
                            {
                                result = null;

                                string error = string.Format(
                                    Strings.TheIProppertyValueGetValueForCannotBePerformed,
                                    propValue.Unit, propValue.DataType, string.Empty, DataType.String);
                                error = error + ". (" + this.Section.Name + ":" + Name + ")";

                                Core.Instance.Logger.WriteLogMessage(BRARANIX.LabCalc.Environment.Logging.LogMessageType.Error,
                                    BRARANIX.LabCalc.Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, error);
                                Core.Instance.Tracker.MessageError(error, ContextResult.Failed);
                            }

                            strValue = result as string[];
                            if (strValue == null || strValue.Length == 0)
                            {
                                continue;
                            }
                            // Assigning Unit here runs the Unit setter, which may write the unit
                            // back to the cache.
                            this.Unit = this.ContextUnit = strValue[0];
                            break;
                    case "Size":
                        if(!propValue.GetValue(DataType.Int32, string.Empty, ref result))
                        {
                            result = null;

                            string error = string.Format(
                                Strings.TheIProppertyValueGetValueForCannotBePerformed,
                                propValue.Unit, propValue.DataType, string.Empty, DataType.Int32);
                            error = error + ". ("  + this.Section.Name + ":" + this.Name + ")";

                            Core.Instance.Logger.WriteLogMessage(BRARANIX.LabCalc.Environment.Logging.LogMessageType.Error,
                                BRARANIX.LabCalc.Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, error);
                            Core.Instance.Tracker.MessageError(error, ContextResult.Failed);
                        }
                        intValue = result as int[];
                        if(intValue == null || intValue.Length == 0)
                        {
                            continue;
                        }
                        this._size = intValue[0];
                        break;

                case "DataType":
                        if (!propValue.GetValue(DataType.Int32, string.Empty, ref result))
                        {
                            result = null;

                            string error = string.Format(
                                Strings.TheIProppertyValueGetValueForCannotBePerformed,
                                propValue.Unit, propValue.DataType, string.Empty, DataType.Int32);
                            error = error + ". (" + this.Section.Name + ":" + this.Name + ")";

                            Core.Instance.Logger.WriteLogMessage(BRARANIX.LabCalc.Environment.Logging.LogMessageType.Error,
                                BRARANIX.LabCalc.Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, error);
                            Core.Instance.Tracker.MessageError(error, ContextResult.Failed);
                        }
                        intValue = result as int[];
                        if (intValue != null && intValue.Length > 0)
                        {
                            this._dataType = this.ContextDataType = (DataType)intValue[0];
                        }
      
                        break;
                }
            }
        }

        #region IDisposable Members
        public void Dispose()
        {
        }
        #endregion IDisposable Members
        #endregion DataModelBase

        #region Operators

        /// <summary>
        /// Makes two double vectors the same size according to the configured policy. It returns
        /// false only for a policy it does not handle. Extending pads the shorter vector with NaN;
        /// cutting trims the longer one to the shorter size.
        /// </summary>
        private static bool HandleDifferentSize(string msgPref, ref Vector<double> vect1, ref Vector<double> vect2)
        {
            int size1 = vect1.Size;
            int size2 = vect2.Size;
            if (size1 == size2)
            {
                return true;
            }

            string message = string.Empty;
            switch (NonBinMathBase.DifferentVectorSizeBehavior)
            {
                case UndefinedDifferentSize.DoNotCalculate:
                    {
                        message = msgPref + " " + string.Format(Strings.VectAreOfDiffSize0And1, size1, size2);
                        throw new System.Exception(message);
                    }
                case UndefinedDifferentSize.ExtendVector:
                    {
                        // For example, sizes 5 and 3 add 2 NaN values to the second vector,
                        // starting at index 3.
                        int diff = size1 - size2;
                        int absDiff = Math.Abs(diff);
                        double[] newvect = new double[absDiff];
                        for (int i = 0; i < absDiff; i++)
                        {
                            newvect[i] = double.NaN;
                        }
                        VectorBase addvect = new Vector<double>(newvect);
                        string first;
                        int count;
                        if (diff > 0)
                        {
                            vect2.Append(addvect);
                            first = Strings.Second;
                            count = size2;
                        }
                        else
                        {
                            vect1.Append(addvect);
                            first = Strings.First;
                            count = size1;
                        }

                        message = msgPref + " " + string.Format(
                            Strings.VectAreOfDiffSize0And1, size1, size2)
                            + ". " + string.Format(Strings.Vect0ExtendedWith12ValuesFromIndx2,
                                                     first, absDiff, double.NaN, count);
                        Core.Instance.Tracker.ReportMessage(message, MessageTag.Warning);
                        return true;
                    }
                case UndefinedDifferentSize.CutVector:
                    {
                        int diff = size1 - size2;
                        string first;
                        int count;
                        if (diff > 0)
                        {
                            vect1 = (Vector<double>)vect1.GetSubVector(0, size2);
                            first = Strings.First;
                            count = size2;
                        }
                        else
                        {
                            vect2 = (Vector<double>)vect2.GetSubVector(0, size1);
                            first = Strings.Second;
                            count = size1;
                        }

                        message = msgPref + " " + string.Format(
                            Strings.VectAreOfDiffSize0And1, size1, size2)
                            + ", " + string.Format(Strings.Chan0ValuesStartFromInx1AreTrimmed,
                                                     first, count);
                        Core.Instance.Tracker.ReportMessage(message, MessageTag.Warning);
                        return true;
                    }
                default:
                    return false;
            }
        }

        /// <summary>
        /// Adds two channels element by element, with a single-element side used as a scalar. If
        /// either side does not convert to double, the values are concatenated as strings instead.
        /// </summary>
        public static Channel operator +(Channel a, Channel b)
        {
            string msgPrefix = string.Format("{0} :", "Operation Channel + Channel");

            if (!Channel.CheckInputChannels(msgPrefix, a, b))
            {
                return new Channel(VectorBase.Null);
            }
            
            Vector<double> va = Utilities.InputChannelToDouble(a, false);
            Vector<double> vb = Utilities.InputChannelToDouble(b, false);

            if (va == null || vb == null)
            {
                var sa = Utilities.InputChannelToString(a);
                var sb = Utilities.InputChannelToString(b);
                if (sa == null)
                {
                    Core.Instance.Tracker.MessageError(string.Format("{0} First input Channel can't be cast to String", msgPrefix), ContextResult.Failed);
                }
                if (sb == null)
                {
                    Core.Instance.Tracker.MessageError(string.Format("{0} Second input Channel can't be cast to String", msgPrefix), ContextResult.Failed);
                }
                if (sa == null || sb == null)
                {
                    return new Channel(VectorBase.Null);
                }

                // A single-element side is repeated across the other, so ["a"] + ["x","y"] gives
                // ["ax","ay"].
                bool saAsScalar = sa.Size == 1 && sb.Size >= 1;
                bool sbAsScalar = sb.Size == 1 && sa.Size >= 1;

                if (!saAsScalar && !sbAsScalar && sa.Size != sb.Size)
                {
                    int prevSizeA = sa.Size;
                    int prevSizeB = sb.Size;
                    switch (NonBinMathBase.DifferentVectorSizeBehavior)
                    {
                        case UndefinedDifferentSize.DoNotCalculate:
                            {
                                string err = msgPrefix + " " + string.Format(
                                    Strings.VectAreOfDiffSize0And1, sa.Size, sb.Size);
                                throw new System.Exception(err);
                            }
                        case UndefinedDifferentSize.ExtendVector:
                            {
                                int diff = sa.Size - sb.Size;
                                int absDiff = Math.Abs(diff);
                                string[] newvect = new string[absDiff];
                                for (int i = 0; i < absDiff; i++)
                                {
                                    newvect[i] = string.Empty;
                                }
                                VectorBase addvect = new Vector<string>(newvect);
                                string first;
                                int count;
                                if (diff > 0)
                                {
                                    sb.Append(addvect);
                                    first = Strings.Second;
                                    count = prevSizeB;
                                }
                                else
                                {
                                    sa.Append(addvect);
                                    first = Strings.First;
                                    count = prevSizeA;
                                }

                                string err = msgPrefix + " " + string.Format(
                                    Strings.VectAreOfDiffSize0And1, prevSizeA, prevSizeB)
                                    + ". " + string.Format(Strings.Vect0ExtendedWith12ValuesFromIndx2,
                                                             first, absDiff, "\"\"", count);
                                Core.Instance.Tracker.ReportMessage(err, MessageTag.Warning);

                                break;
                            }
                        case UndefinedDifferentSize.CutVector:
                            {
                                int diff = sa.Size - sb.Size;
                                string first;
                                int count;
                                if (diff > 0)
                                {
                                    sa = sa.GetSubVector(0, sb.Size) as Vector<string>;
                                    first = Strings.First;
                                    count = prevSizeB;
                                }
                                else
                                {
                                    sb = sb.GetSubVector(0, sa.Size) as Vector<string>;
                                    first = Strings.Second;
                                    count = prevSizeA;
                                }

                                string err = msgPrefix + " " + string.Format(
                                    Strings.VectAreOfDiffSize0And1, prevSizeA, prevSizeB)
                                    + ", " + string.Format(Strings.Chan0ValuesStartFromInx1AreTrimmed,
                                                                     first, count);
                                Core.Instance.Tracker.ReportMessage(err, MessageTag.Warning);
                                break;
                            }
                        default:
                            break;
                    }
                }

                // Under an unhandled size policy, sizes may still differ. Indexing past the
                // shorter side then throws, and the catch stores null for that element.
                string[] resultStringsArr = new string[Math.Max(sa.Size, sb.Size)];

                for (int i = 0; i < resultStringsArr.Length; ++i)
                {
                    try
                    {
                        string valA = saAsScalar ? sa[0] : sa[i];
                        string valB = sbAsScalar ? sb[0] : sb[i];
                        resultStringsArr[i] = valA + valB;
                    }
                    catch
                    {
                        resultStringsArr[i] = null;
                    }
                }

                Channel mathres = new Channel(resultStringsArr);
                ChannelExtensions.ComposeNameForTheResultingChannelOfTheBinaryOperator(mathres, a, "+", b);
                Utilities.ReportInvalidValuesToTracker(msgPrefix, mathres);
                return mathres;
            }
            bool aAsScalar = va.Size == 1 && vb.Size >= 1;
            bool bAsScalar = vb.Size == 1 && va.Size >= 1;
            if (!aAsScalar && !bAsScalar && va.Size != vb.Size)
            {
                 if(!Channel.HandleDifferentSize(msgPrefix, ref va, ref vb))
                 {   
                    throw new System.Exception(msgPrefix + " " + string.Format(Strings.VectAreOfDiffSize0And1, va.Size, vb.Size));
                 }
            }

            double[] resultArray = new double[Math.Max(va.Size, vb.Size)];

            for (int i = 0; i < resultArray.Length; ++i)
            {
                double valA = aAsScalar ? va[0] : va[i];
                double valB = bAsScalar ? vb[0] : vb[i];
                try
                {
                    resultArray[i] = valA + valB;
                }
                catch
                {
                    resultArray[i] = Double.NaN;
                }
            }

            Channel mathresDouble = new Channel(resultArray);
            ChannelExtensions.ComposeNameForTheResultingChannelOfTheBinaryOperator(mathresDouble, a, "+", b);
            Utilities.ReportInvalidValuesToTracker(msgPrefix, mathresDouble);
            return mathresDouble;
        }

        public static Channel operator -(Channel a, Channel b)
        {
            string msgPrefix = string.Format("{0} :", "Operation Channel - Channel");

            if (!Channel.CheckInputChannels(msgPrefix, a, b))
            {
                return new Channel(VectorBase.Null);
            }

            Vector<double> va = Utilities.InputChannelToDouble(a, true);
            Vector<double> vb = Utilities.InputChannelToDouble(b, true);

            if (va == null)
            {
                Core.Instance.Tracker.MessageError(string.Format("{0} First input Channel can't be cast to Double", msgPrefix), ContextResult.Failed);
            }
            if (vb == null)
            {
                Core.Instance.Tracker.MessageError(string.Format("{0} Second input Channel can't be cast to Double", msgPrefix), ContextResult.Failed);
            }
            if (va == null || vb == null)
            {
                return new Channel(VectorBase.Null);
            }

            bool aAsScalar = va.Size == 1 && vb.Size >= 1;
            bool bAsScalar = vb.Size == 1 && va.Size >= 1;

            if (!aAsScalar && !bAsScalar && va.Size != vb.Size &&
                !Channel.HandleDifferentSize(msgPrefix, ref va, ref vb))
            {   
                throw new System.Exception(msgPrefix + ": " + string.Format(Strings.VectAreOfDiffSize0And1, va.Size, vb.Size));
            }

            double[] resultArray = new double[Math.Max(va.Size, vb.Size)];

            for (int i = 0; i < resultArray.Length; ++i)
            {
                double valA = aAsScalar ? va[0] : va[i];
                double valB = bAsScalar ? vb[0] : vb[i];
                try
                {
                    resultArray[i] = valA - valB;
                }
                catch
                {
                    resultArray[i] = Double.NaN;
                }
            }

            Channel mathres = new Channel(resultArray);
            ChannelExtensions.ComposeNameForTheResultingChannelOfTheBinaryOperator(mathres, a, "-", b);
            Utilities.ReportInvalidValuesToTracker(msgPrefix, mathres);
            return mathres;
        }


        public static Channel operator *(Channel a, Channel b)
        {
            string msgPrefix = string.Format("{0} :", "Operation Channel * Channel");

            if (!Channel.CheckInputChannels(msgPrefix, a, b))
            {
                return new Channel(VectorBase.Null);
            }

            Vector<double> va = Utilities.InputChannelToDouble(a, true);
            Vector<double> vb = Utilities.InputChannelToDouble(b, true);

            if (va == null)
            {
                Core.Instance.Tracker.MessageError(string.Format("{0} First input Channel can't be cast to Double", msgPrefix), ContextResult.Failed);
            }
            if (vb == null)
            {
                Core.Instance.Tracker.MessageError(string.Format("{0} Second input Channel can't be cast to Double", msgPrefix), ContextResult.Failed);
            }
            if (va == null || vb == null)
            {
                return new Channel(VectorBase.Null);
            }

            bool aAsScalar = va.Size == 1 && vb.Size >= 1;
            bool bAsScalar = vb.Size == 1 && va.Size >= 1;

            if (!aAsScalar && !bAsScalar && va.Size != vb.Size &&
                !Channel.HandleDifferentSize(msgPrefix, ref va, ref vb))
            {   
                throw new System.Exception(msgPrefix + ": " + string.Format(Strings.VectAreOfDiffSize0And1, va.Size, vb.Size));
            }

            double[] resultArray = new double[Math.Max(va.Size, vb.Size)];

            for (int i = 0; i < resultArray.Length; ++i)
            {
                double valA = aAsScalar ? va[0] : va[i];
                double valB = bAsScalar ? vb[0] : vb[i];
                try
                {
                    resultArray[i] = valA * valB;
                }
                catch
                {
                    resultArray[i] = Double.NaN;
                }
            }

            Channel mathres = new Channel(resultArray);
            ChannelExtensions.ComposeNameForTheResultingChannelOfTheBinaryOperator(mathres, a, "*", b);
            Utilities.ReportInvalidValuesToTracker(msgPrefix, mathres);
            return mathres;
        }

        public static Channel operator /(Channel a, Channel b)
        {
            string msgPrefix = string.Format("{0} :", "Operation Channel / Channel");

            if (!Channel.CheckInputChannels(msgPrefix, a, b))
            {
                return new Channel(VectorBase.Null);
            }

            Vector<double> va = Utilities.InputChannelToDouble(a, true);
            Vector<double> vb = Utilities.InputChannelToDouble(b, true);

            if (va == null)
            {
                Core.Instance.Tracker.MessageError(string.Format("{0} First input Channel can't be cast to Double", msgPrefix), ContextResult.Failed);
            }
            if (vb == null)
            {
                Core.Instance.Tracker.MessageError(string.Format("{0} Second input Channel can't be cast to Double", msgPrefix), ContextResult.Failed);
            }
            if (va == null || vb == null)
            {
                return new Channel(VectorBase.Null);
            }

            bool aAsScalar = va.Size == 1 && vb.Size >= 1;
            bool bAsScalar = vb.Size == 1 && va.Size >= 1;

            if (!aAsScalar && !bAsScalar && va.Size != vb.Size &&
                !Channel.HandleDifferentSize(msgPrefix, ref va, ref vb))
            {   
                throw new System.Exception(msgPrefix + ": " + string.Format(Strings.VectAreOfDiffSize0And1, va.Size, vb.Size));
            }

            double[] resultArray = new double[Math.Max(va.Size, vb.Size)];

            for (int i = 0; i < resultArray.Length; ++i)
            {
                double valA = aAsScalar ? va[0] : va[i];
                double valB = bAsScalar ? vb[0] : vb[i];
                try
                {
                    resultArray[i] = valA / valB;
                }
                catch
                {
                    resultArray[i] = Double.NaN;
                }
            }

            Channel mathres = new Channel(resultArray);
            ChannelExtensions.ComposeNameForTheResultingChannelOfTheBinaryOperator(mathres, a, "/", b);
            Utilities.ReportInvalidValuesToTracker(msgPrefix, mathres);
            return mathres;
        }


        [System.Runtime.CompilerServices.SpecialName]
        public static Channel op_Exponent(Channel a, Channel b)
        {
            string msgPrefix = string.Format("{0} :", "Operation Channel ^ Channel");

            if (!Channel.CheckInputChannels(msgPrefix, a, b))
            {
                return new Channel(VectorBase.Null);
            }

            Vector<double> va = Utilities.InputChannelToDouble(a, true);
            Vector<double> vb = Utilities.InputChannelToDouble(b, true);

            if (va == null)
            {
                Core.Instance.Tracker.MessageError(string.Format("{0} First input Channel can't be cast to Double", msgPrefix), ContextResult.Failed);
            }
            if (vb == null)
            {
                Core.Instance.Tracker.MessageError(string.Format("{0} Second input Channel can't be cast to Double", msgPrefix), ContextResult.Failed);
            }
            if (va == null || vb == null)
            {
                return new Channel(VectorBase.Null);
            }

            bool aAsScalar = va.Size == 1 && vb.Size >= 1;
            bool bAsScalar = vb.Size == 1 && va.Size >= 1;

            if (!aAsScalar && !bAsScalar && va.Size != vb.Size &&
                !Channel.HandleDifferentSize(msgPrefix, ref va, ref vb))
            {
                throw new System.Exception(msgPrefix + ": " + string.Format(Strings.VectAreOfDiffSize0And1, va.Size, vb.Size) + ".");
            }

            double[] resultArray = new double[Math.Max(va.Size, vb.Size)];

            for (int i = 0; i < resultArray.Length; ++i)
            {
                double valA = aAsScalar ? va[0] : va[i];
                double valB = bAsScalar ? vb[0] : vb[i];
                try
                {
                    resultArray[i] = Math.Pow(valA, valB);
                }
                catch
                {
                    resultArray[i] = Double.NaN;
                }
            }

            Channel mathres = new Channel(resultArray);
            ChannelExtensions.ComposeNameForTheResultingChannelOfTheBinaryOperator(mathres, a, "^", b);
            Utilities.ReportInvalidValuesToTracker(msgPrefix, mathres);
            return mathres;
        }

        /// <summary>
        /// Negation is computed as 0.0 minus the channel.
        /// </summary>
        public static Channel operator -(Channel ch)
        {
            return 0.0 - ch;
        }
        /// <summary>
        /// Two channels that are null, vectorless or empty compare equal; otherwise equality is by
        /// vector values.
        /// </summary>
        public static bool operator ==(Channel a, Channel b)
        {
            if (((object)a == null || a.Vector == null || a.Vector.Size <= 0) &&
                ((object)b == null || b.Vector == null || b.Vector.Size <= 0))
            {
                return true;
            }

            return object.Equals(a, b);
        }

        public static bool operator !=(Channel a, Channel b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Holds only when every pair satisfies the relation. When either side has one element or
        /// the sizes differ, only the first elements are compared.
        /// </summary>
        public static bool operator <(Channel a, Channel b)
        {
            string msgPrefix = string.Format("{0} :", "Operation Channel < Channel");

            try
            {
                if (!Channel.CheckInputChannels(msgPrefix, a, b))
                {
                    return false;
                }

                BRARANIX.LabCalc.Equation.Math.Utilities.ReportInvalidValuesToTracker(msgPrefix, a, b);
                Vector<double> va = Utilities.InputChannelToDouble(a, false);
                Vector<double> vb = Utilities.InputChannelToDouble(b, false);

                if (va == null || vb == null)
                {
                    var sa = Utilities.InputChannelToString(a);
                    var sb = Utilities.InputChannelToString(b);
                    if (sa == null)
                    {
                        Core.Instance.Tracker.MessageError(string.Format("{0} First input Channel can't be cast to String", msgPrefix), ContextResult.Failed);
                    }
                    if (sb == null)
                    {
                        Core.Instance.Tracker.MessageError(string.Format("{0} Second input Channel can't be cast to String", msgPrefix), ContextResult.Failed);
                    }
                    if (sa == null || sb == null)
                    {
                        return false;
                    }
                    if (sa.Size == 1 || sb.Size == 1 || sa.Size != sb.Size)
                    {
                        return string.Compare(sa[0], sb[0], StringComparison.OrdinalIgnoreCase) < 0;
                    }
                    for (int i = 0; i < sa.Size; ++i)
                    {
                        if (string.Compare(sa[i], sb[i], StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            return false;
                        }
                    }
                    return true;
                }

                if (va.Size == 1 || vb.Size == 1 || va.Size != vb.Size)
                {
                    return va[0] < vb[0];
                }

                for (int i = 0; i < va.Size; ++i)
                {
                    if (!(va[i] < vb[i]))
                    {
                        return false;
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                Core.Instance.Tracker.MessageError(string.Format("{0} Unknown exception: {1}", msgPrefix, e.ToString()),
                    ContextResult.Failed);
                return false;
            }
        }

        public static bool operator >(Channel a, Channel b)
        {
            string msgPrefix = string.Format("{0} :", "Operation Channel > Channel");

            try
            {
                if (!Channel.CheckInputChannels(msgPrefix, a, b))
                {
                    return false;
                }

                BRARANIX.LabCalc.Equation.Math.Utilities.ReportInvalidValuesToTracker(msgPrefix, a, b);

                Vector<double> va = Utilities.InputChannelToDouble(a, false);
                Vector<double> vb = Utilities.InputChannelToDouble(b, false);

                if (va == null || vb == null)
                {
                    var sa = Utilities.InputChannelToString(a);
                    var sb = Utilities.InputChannelToString(b);
                    if (sa == null)
                    {
                        Core.Instance.Tracker.MessageError(string.Format("{0} First input Channel can't be cast to String", msgPrefix), ContextResult.Failed);
                    }
                    if (sb == null)
                    {
                        Core.Instance.Tracker.MessageError(string.Format("{0} Second input Channel can't be cast to String", msgPrefix), ContextResult.Failed);
                    }
                    if (sa == null || sb == null)
                    {
                        return false;
                    }

                    if (sa.Size == 1 || sb.Size == 1 || sa.Size != sb.Size)
                    {
                        return string.Compare(sa[0], sb[0], StringComparison.OrdinalIgnoreCase) > 0;
                    }
                    for (int i = 0; i < sa.Size; ++i)
                    {
                        if (string.Compare(sa[i], sb[i], StringComparison.OrdinalIgnoreCase) <= 0)
                        {
                            return false;
                        }
                    }

                    return true;
                }

                if (va.Size == 1 || vb.Size == 1 || va.Size != vb.Size)
                {
                    return va[0] > vb[0];
                }

                for (int i = 0; i < va.Size; ++i)
                {
                    if (!(va[i] > vb[i]))
                    {
                        return false;
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                Core.Instance.Tracker.MessageError(string.Format("{0} Unknown exception: {1}", msgPrefix, e.ToString()),
                    ContextResult.Failed);
                return false;
            }
        }

        public static bool operator <=(Channel a, Channel b)
        {
            string msgPrefix = string.Format("{0} :", "Operation Channel <= Channel");

            try
            {
                if (!Channel.CheckInputChannels(msgPrefix, a, b))
                {
                    return false;
                }

                BRARANIX.LabCalc.Equation.Math.Utilities.ReportInvalidValuesToTracker(msgPrefix, a, b);
                Vector<double> va = Utilities.InputChannelToDouble(a, false);
                Vector<double> vb = Utilities.InputChannelToDouble(b, false);

                if (va == null || vb == null)
                {
                    var sa = Utilities.InputChannelToString(a);
                    var sb = Utilities.InputChannelToString(b);
                    if (sa == null)
                    {
                        Core.Instance.Tracker.MessageError(string.Format("{0} First input Channel can't be cast to String", msgPrefix), ContextResult.Failed);
                    }
                    if (sb == null)
                    {
                        Core.Instance.Tracker.MessageError(string.Format("{0} Second input Channel can't be cast to String", msgPrefix), ContextResult.Failed);
                    }
                    if (sa == null || sb == null)
                    {
                        return false;
                    }

                    if (sa.Size == 1 || sb.Size == 1 || sa.Size != sb.Size)
                    {
                        return string.Compare(sa[0], sb[0], StringComparison.OrdinalIgnoreCase) <= 0;
                    }
                    for (int i = 0; i < sa.Size; ++i)
                    {
                        if (string.Compare(sa[i], sb[i], StringComparison.OrdinalIgnoreCase) > 0)
                        {
                            return false;
                        }
                    }

                    return true;
                }

                if (va.Size == 1 || vb.Size == 1 || va.Size != vb.Size)
                {
                    return va[0] <= vb[0];
                }

                for (int i = 0; i < va.Size; ++i)
                {
                    if (!(va[i] <= vb[i]))
                    {
                        return false;
                    }
                }

                return true;
            }
            catch (Exception e) 
            {
                Core.Instance.Tracker.MessageError(string.Format("{0} Unknown exception: {1}", msgPrefix, e.ToString()),
                    ContextResult.Failed);
                return false;
            }
        }

        public static bool operator >=(Channel a, Channel b)
        {
            string msgPrefix = string.Format("{0} :", "Operation Channel >= Channel");

            try
            {
                if (!Channel.CheckInputChannels(msgPrefix, a, b))
                {
                    return false;
                }

                BRARANIX.LabCalc.Equation.Math.Utilities.ReportInvalidValuesToTracker(msgPrefix, a, b);
                Vector<double> va = Utilities.InputChannelToDouble(a, false);
                Vector<double> vb = Utilities.InputChannelToDouble(b, false);

                if (va == null || vb == null)
                {
                    var sa = Utilities.InputChannelToString(a);
                    var sb = Utilities.InputChannelToString(b);
                    if (sa == null)
                    {
                        Core.Instance.Tracker.MessageError(string.Format("{0} First input Channel can't be cast to String", msgPrefix), ContextResult.Failed);
                    }
                    if (sb == null)
                    {
                        Core.Instance.Tracker.MessageError(string.Format("{0} Second input Channel can't be cast to String", msgPrefix), ContextResult.Failed);
                    }
                    if (sa == null || sb == null)
                    {
                        return false;
                    }

                    if (sa.Size == 1 || sb.Size == 1 || sa.Size != sb.Size)
                    {
                        return string.Compare(sa[0], sb[0], StringComparison.OrdinalIgnoreCase) >= 0;
                    }
                    for (int i = 0; i < sa.Size; ++i)
                    {
                        if (string.Compare(sa[i], sb[i], StringComparison.OrdinalIgnoreCase) < 0)
                        {
                            return false;
                        }
                    }

                    return true;
                }

                if (va.Size == 1 || vb.Size == 1 || va.Size != vb.Size)
                {
                    return va[0] >= vb[0];
                }

                for (int i = 0; i < va.Size; ++i)
                {
                    if (!(va[i] >= vb[i]))
                    {
                        return false;
                    }
                }

                return true;
            }
            catch(Exception e)
            {
                Core.Instance.Tracker.MessageError(string.Format("{0} Unknown exception: {1}", msgPrefix, e.ToString()),
                    ContextResult.Failed);
                return false;
            }
        }

        /// <summary>
        /// Reports the first problem found with either operand to the tracker and the log; a
        /// problem in the second operand overrides one in the first. Returns false when there is
        /// any problem.
        /// </summary>
        private static bool CheckInputChannels(string msgPrefix, Channel a, Channel b)
        {
            string error = string.Empty;
            try
            {
                try
                {
                    if ((object)a == null)
                    {
                        error = string.Format("{0} First input Channel is null", msgPrefix);
                    }
                    else if (a.Vector == null)
                    {
                        error = string.Format("{0} First input Channel vector is null", msgPrefix);
                    }
                    else if (a.Vector.Size <= 0)
                    {
                        error = string.Format("{0} First input Channel vector is empty", msgPrefix);
                    }
                }
                catch (LabCalcException)
                {
                    error = string.Format(Strings.OperationErrInVector, msgPrefix, a.Section.Name + ":" + a.Name);
                }
                try
                {
                    if ((object)b == null)
                    {
                        error = string.Format("{0} Second input Channel is null", msgPrefix);
                    }
                    else if (b.Vector == null)
                    {
                        error = string.Format("{0} Second input Channel vector is null", msgPrefix);
                    }
                    else if (b.Vector.Size <= 0)
                    {
                        error = string.Format("{0} Second input Channel vector is empty", msgPrefix);
                    }
                }
                catch (LabCalcException)
                {
                    error = string.Format(Strings.OperationErrInVector, msgPrefix, b.Section.Name + ":" + b.Name);
                }
            }
            catch (Exception e)
            {
                error = string.Format("{0} Unknown exception: {1}", msgPrefix, e.ToString());
            }

            if (!string.IsNullOrEmpty(error))
            {
                Core.Instance.Tracker.MessageError(error, BRARANIX.LabCalc.Calculation.Tracker.ContextResult.Failed);
                if (Core.Instance.Logger != null)
                {
                    Core.Instance.Logger.WriteLogMessage(BRARANIX.LabCalc.Environment.Logging.LogMessageType.Error,
                        BRARANIX.LabCalc.Environment.Logging.LogLevel.StandardLocalAndCalculationTracker, error);
                }
                return false;
            }
            return true;
        }

        public static implicit operator Channel(bool scalar)
        {
            return new Channel(new Vector<bool>(new bool[] { scalar }));
        }
        public static implicit operator Channel(bool[] array)
        {
            return new Channel(new Vector<bool>(array));
        }

        public static implicit operator Channel(int scalar)
        {
            return new Channel(new Vector<int>(new int[] { scalar }));
        }
        public static implicit operator Channel(int[] array)
        {
            return new Channel(new Vector<int>(array));
        }

        public static implicit operator Channel(double scalar)
        {
            return new Channel(new Vector<double>(new double[] { scalar }));
        }
        public static implicit operator Channel(double[] array)
        {
            return new Channel(new Vector<double>(array));
        }

        public static implicit operator Channel(string scalar)
        {
            return new Channel(new Vector<string>(new string[] { scalar }));
        }
        public static implicit operator Channel(string[] array)
        {
            return new Channel(new Vector<string>(array));
        }

        /// <summary>
        /// Any object array becomes an empty string channel, whatever its contents.
        /// </summary>
        public static implicit operator Channel(object[] array)
        {
            return new Channel(new Vector<string>(new string[] { }));
        }

        /// <summary>
        /// Converts the first element to double and returns NaN when the channel is null, the
        /// conversion fails or an exception is thrown.
        /// </summary>
        public static explicit operator double(Channel ch)
        {
            try
            {
                if (ch == null) return Double.NaN;

                object result = Double.NaN;
                if (string.IsNullOrEmpty(TypeCastServices.Convert(ch[0], ch.DataType, out result, 
                            DataType.Double)))
                {
                    return (double)result;
                }
                return Double.NaN;
            }
            catch (System.Exception)
            {
                return Double.NaN;
            }
        }

        #endregion Operators

        #region Utilities

        /// <summary>
        /// The name comes from a high-resolution timestamp, so two channels created in the same
        /// tick can get the same name.
        /// </summary>
        private string GenerateNewChannelName()
        {
            try
            {
                string channelName = "TempChannel";
                long name = Stopwatch.GetTimestamp();
                return channelName + name.ToString();
            }
            catch
            {
                return "TempChannel";    
            }
        }

        /// <summary>
        /// Returns "Section:Name", or just Name when there is no named section, and caches the
        /// result in _fullName.
        /// </summary>
        public string GetFullName()
        {
            try
            {
                string fullName = null;
                if(this.Section == null || string.IsNullOrWhiteSpace(this.Section.Name))
                {
                    fullName = this.Name;
                }
                else
                {
                    fullName = this.Section.Name + ":" + this.Name;       
                }
                if (fullName == this._fullName)
                {
                    return this._fullName != null ? this._fullName : string.Empty;
                }
                if (fullName == null)
                {
                    return this._fullName != null ? this._fullName : string.Empty;
                }
                this._fullName = fullName;
                return this._fullName;
            }
            catch(System.Exception ex)
            {
                Core.Instance.Logger.WriteLogMessage(BRARANIX.LabCalc.Environment.Logging.LogMessageType.Error,
                    BRARANIX.LabCalc.Environment.Logging.LogLevel.StandardLocalAndCalculationTracker,
                    ex.ToString());
                this._fullName = string.Empty;
                return Strings.NotAvailable;
            }
        }
        #endregion Utilities
    }
}
