/*
 * Represents one data channel of a cache section. It keeps the channel's URI, description and
 * unit, and loads its value vector lazily on first access. Callers read and write the channel
 * through property bags: GetProperties builds property values for the requested kinds, and
 * SetProperties applies incoming values one at a time, collecting errors instead of stopping.
 * Vector reads and writes go through ReadValues and WriteValues, which check index ranges, convert
 * units and types, and then hand the work to VectorValue. Changes stay in memory until
 * SaveVectorToFile is called, and only the URI, description and unit are serialized.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.IO;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.TestData;
using BRARANIX.LabCalc.TestData.DataModel;
using BRARANIX.LabCalc.TestData.Transformation;
using BRARANIX.LabCalc.TestData.Transformation.UnitProvider;
using BRARANIX.LabCalc.Environment.Localizaton;

namespace BRARANIX.LabCalc.TestData.Cache.COM
{
    /// <summary>
    /// Serialization carries only the descriptive strings, so a deserialized channel has no vector
    /// yet and loads one through GetVector on first use.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    public class ChannelValue : ISerializable
    {
        /// <summary>
        /// Set once a vector has been created or assigned; GetVector and SaveVectorToFile check it
        /// together with the null test on the vector.
        /// </summary>
        bool _vectorInitialized = false;
        /// <summary>
        /// Null until GetVector or SetVector runs; every vector-backed member checks for null
        /// before touching it.
        /// </summary>
        VectorValue _vector;

        /// <summary>
        /// Reports only the file-name part of the vector's data path, or an empty string when no
        /// vector is loaded yet.
        /// </summary>
        public string FileName
        {
            get
            {
                if (_vector == null)
                {
                    return string.Empty;
                }

                // If Path.GetFileName throws, for example on a path with invalid characters, the
                // getter falls back to the raw path below instead of failing.
                try
                {
                    return Path.GetFileName(_vector.DataFilePath);
                }
                catch (Exception) { /*ignore*/}

                return _vector.DataFilePath;
            }
            // The setter discards its value, so the name is always derived from the vector.
            set { }
        }

        public string DebugInfo
        {
            // Returns "NULL" when no vector is loaded, and otherwise the PutArray text of the
            // vector data, with an empty string when that text is null.
            get { return _vector == null ? "NULL" : _vector.Data.PutArray() ?? ""; }
            set { }
        }

        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// Assigned only by the context constructor; it is not serialized and stays null after
        /// deserialization.
        /// </summary>
        internal InstanceValue Instance
        {
            get;
            set;
        }

        public string Uri
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets channel name
        /// </summary>
        internal string Name
        {
            // Derived entirely from Uri, so the name and the URI cannot drift apart.
            get { return UriHandler.Create(Uri).Name; }
            // Parses the current URI, replaces its name part and stores the rebuilt string, so
            // every other part of the URI is kept.
            set
            {
                var uri = UriHandler.Create(Uri);
                uri.Name = value;
                Uri = (string)uri;
            }
        }

        /// <summary>
        /// Uri is assigned after Name, so the channel always ends up with an empty URI, description
        /// and unit-less state.
        /// </summary>
        public ChannelValue()
        {
            this.Name = string.Empty;
            this.Uri = string.Empty;
            this.Description = string.Empty;
        }

        /// <summary>
        /// Does not touch the vector; it is created on demand from the URI by GetVector.
        /// </summary>
        public ChannelValue(SsidContext context, InstanceValue instance, UriHandler channelUri)
        {
            context.TraceInfo(string.Format("    Channel.Create ({0})", channelUri));
            this.Uri = channelUri.CurrentUri;
            this.Description = string.Empty;
            this.Instance = instance;
        }

        public string Unit
        {
            get;
            set;
        }

        public DataType VectorType
        {
            // Reports DataType.Null while no vector is loaded; the setter ignores its value.
            get { return _vector == null ? DataType.Null : _vector.DataType; }
            set { }
        }

        /// <summary>
        /// Gives a short status text: "not uploaded" when there is no vector, and otherwise the
        /// data type and contents, prefixed with "Not changed" when the vector has no pending
        /// modifications.
        /// </summary>
        public string GetDataFileInfo(SsidContext context)
        {
            if (_vector == null)
            {
                return Strings.Vector_was_not_uploaded;
            }
            else if (_vector.ItWasChanged)
            {
                return string.Format("({0}) {1}", _vector.DataType, _vector.PutArray());
            }
            else
            {
                return string.Format("Not changed ({0}) {1}", _vector.DataType, _vector.PutArray());
            }
        }

        /// <summary>
        /// Creates the vector from the current Uri on first call, or after the field was cleared,
        /// and reuses the same instance afterwards, so later calls see in-memory edits that have
        /// not been saved.
        /// </summary>
        internal VectorValue GetVector(SsidContext context)
        {
            if (!_vectorInitialized || _vector == null)
            {
                _vector = new VectorValue(context, Uri);
                _vectorInitialized = true;
            }
            else
            {
                context.TraceInfo("        Channel.GetVector '" + Name + "' " + _vector.PutArray());
            }

            return _vector;
        }

        /// <summary>
        /// Replaces the channel's vector, deleting the old one through VectorValue.DeleteVector,
        /// and marks the new one as changed so SaveVectorToFile will write it.
        /// </summary>
        internal void SetVector(SsidContext context, VectorValue value)
        {
            // A null argument is turned into an empty vector with an empty path, so the field is
            // never left null after this call.
            if (value == null)
            {
                VectorValue.DeleteVector(context, _vector);
                value = new VectorValue(context, "");
            }
            context.TraceInfo("        Channel.SetVector '" + Name + "' " + value.PutArray());

            // The previous vector is removed before the new one takes its place; during a rename
            // this deletes the data stored under the old URI.
            if (_vector != null)
            {
                VectorValue.DeleteVector(context, _vector);
            }

            _vector = value;

            _vectorInitialized = true;
            // Forces the next SaveVectorToFile to persist the data even when it was copied from an
            // existing vector unchanged.
            _vector.ItWasChanged = true;
            context.TraceInfo(string.Format("    Vector.ItWasChanged = {0}", _vector.ItWasChanged));
        }

        /// <summary>
        /// Removes the channel's stored data but leaves the URI, description and unit as they are.
        /// </summary>
        public void Clear(SsidContext context)
        {
            context.TraceInfo("    Channel.Clear( '" + Name + "' ) //" + Uri);

            // With no loaded data there is no vector object to delete, so the data file path is
            // rebuilt from the URI and that file is deleted directly.
            if (_vector == null || _vector.DataType == DataType.Null)
            {
                VectorValue.DeleteVectorFile(context, VectorValue.GetDataFilePath(context, Uri));
            }
            else
            {
                VectorValue.DeleteVector(context, _vector);
            }
        }

        #region Deserialization constructor

        /// <summary>
        /// Reads back only Uri, Description and Unit; FileName is written by GetObjectData but not
        /// read here because it is derived from the vector.
        /// </summary>
        protected ChannelValue(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            Uri = (string)info.GetValue("Uri", typeof(string));
            Description = info.GetString("Description");
            Unit = info.GetString("Unit");
        }

        #endregion

        #region ISerializable Members

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // FileName is computed at this moment, so it is empty when no vector has been loaded
            // yet.
            info.AddValue("FileName", FileName, typeof(string));
            info.AddValue("Uri", Uri, typeof(string));
            info.AddValue("Description", Description, typeof(string));
            info.AddValue("Unit", Unit, typeof(string));
        }
        #endregion

        #region ChannelValue methods
        /// <summary>
        /// Writes to disk only when a vector exists, holds typed data and has been changed;
        /// otherwise the call does nothing.
        /// </summary>
        internal void SaveVectorToFile()
        {
            if (_vectorInitialized && _vector != null && _vector.DataType != DataType.Null && _vector.ItWasChanged)
            {
                _vector.SaveFile();
            }
        }

        /// <summary>
        /// Retrieve element's propertyValues
        /// </summary>
        internal void GetProperties(SsidContext context, PropertyKind propertyKindsToFilter, UriHandler uri,
                                    out IPropertyValue[] propertyValues)
        {
            // Each requested kind adds one property value, in a fixed order: Name, Description,
            // Uri, Unit, DataType, Size, Vector. Kinds that are not requested are skipped.
            context.TraceInfo(string.Format("    Channel.GetProperties {0} ({1})", propertyKindsToFilter.ToString(), uri));
            var properties = new List<IPropertyValue>();

            //Name is filtered
            if (propertyKindsToFilter.MatchKind("Name"))
            {
                var pv = new PropertyValue(context, "Name", Name);
                properties.Add(pv);
            }

            //Description
            if (propertyKindsToFilter.MatchKind("Description"))
            {
                var pv = new PropertyValue(context, "Description", Description);
                properties.Add(pv);
            }

            //Uri
            if (propertyKindsToFilter.MatchKind("Uri"))
            {
                var pv = new PropertyValue(context, "Uri", Uri);
                properties.Add(pv);
            }

            //Unit
            if (propertyKindsToFilter.MatchKind("Unit"))
            {
                var pv = new PropertyValue(context, "Unit", Unit);
                properties.Add(pv);
            }

            if (propertyKindsToFilter.MatchKind("DataType"))
            {
                // Asking for DataType or Size forces the vector to load from its file when it has
                // not been loaded yet.
                var v = this.GetVector(context);
                var pv = new PropertyValue(context, "DataType", ((int)v.DataType));
                properties.Add(pv);
            }

            if (propertyKindsToFilter.MatchKind("Size"))
            {
                var v = this.GetVector(context);
                var pv = new PropertyValue(context, "Size", ((int)v.Size));
                properties.Add(pv);
            }

            if (propertyKindsToFilter.MatchKind("Vector"))
            {
                // The read window comes from the "row" and "length" fragment parameters of the
                // request URI, not from the channel's own URI.
                long beginRow = uri.Fragment.AsLong("row");
                long length = uri.Fragment.AsLong("length");
                // A length below 1 means "as much as allowed"; ReadValues then trims it to the
                // rows that remain after the start row.
                if (length < 1)
                {
                    length = context.MaximumChunkSize;
                }

                // The values are returned as a typed array, and the channel's unit is attached so
                // callers can interpret or convert them.
                var value = ReadValues(context, beginRow, length);
                var pv = new PropertyValue(context, "Vector", value);
                pv.Unit = this.Unit;
                properties.Add(pv);
            }

            propertyValues = properties.ToArray();
        }

        /// <summary>
        /// Returns an empty string when the unit is empty or known to the unit provider, and
        /// otherwise an error text; callers treat any non-empty result as a failure.
        /// </summary>
        private string ValidateUnitCandidate(string unit, IUnitProvider unitProvider)
        {
            if (string.IsNullOrEmpty(unit))
            {
                return string.Empty;
            }

            if (unitProvider == null)
            {
                return "errorNullUnitProvider= ValidateUnitCandidate( " + unit + ", unitProvider(null))";
            }

            int[] failedIndices;
            // The unit is checked as a one-element list; the provider reports failure either
            // through its returned message or through the failed indices.
            string errorContainsUnits = unitProvider.ContainsUnits(string.Empty, new string[] { unit }, out failedIndices);
            if (!string.IsNullOrEmpty(errorContainsUnits))
            {
                return "errorContainsUnits= " + errorContainsUnits + "; units= " + unit;
            }

            if (failedIndices.Length != 0)
            {
                return "errorfailedIndices= failedIndices.Length= " + failedIndices.Length.ToString() + "; units= " + unit;
            }

            return string.Empty;
        }

        /// <summary>
        /// Set element's properties
        /// </summary>
        internal void SetProperties(SsidContext context, UriHandler uri, SectionValue parentSection,
                                  IPropertyValue[] newPropertyValues, SetMode arraySetMode,
                                  out int[] failedIndices, out string[] errorMessagesForFailedIndices)
        {
            // Applies each incoming property independently. A failure is reported through the
            // helper and the loop moves on, so valid properties in the same call still take
            // effect. The failed indices and messages are copied out at the end.
            var setPropertiesHelper = new SetPropertiesHelper(context, newPropertyValues);
            failedIndices = new int[0];
            errorMessagesForFailedIndices = new string[0];

            for (int i = 0; i < newPropertyValues.Length; i++)
            {
                try
                {
                    // Entries the helper cannot prepare are skipped silently.
                    if (!setPropertiesHelper.PrepareProperty(i)) { continue; }

                    context.TraceInfo(string.Format("    Channel.SetProperties '{0}' ({1}) {2} {3}",
                                          setPropertiesHelper.Name, arraySetMode, uri, setPropertiesHelper.ArrayValue.PutArray()));

                    switch (setPropertiesHelper.Name)
                    {
                        case "Name":
                            {
                                string newName = setPropertiesHelper.ScalarValue.ToString();
                                if (string.IsNullOrWhiteSpace(newName))
                                {
                                    setPropertiesHelper.Error(string.Format(Strings.The_name_of_the_Channel_cannot_to_set_the_empty_value, Name) + string.Format(" In {0}", uri));
                                    continue;
                                }

                                // The current channel URI is kept for comparison, while the rename
                                // target is built from the request URI with only the name
                                // replaced.
                                var newUri = UriHandler.Create(this.Uri);
                                var updatedUri = UriHandler.Create((string)uri);
                                updatedUri.Name = newName;

                                // Both comparisons ignore case, so renaming "Temp" to "TEMP" is
                                // treated as renaming to itself and only traced as a warning.
                                if (string.Compare(newUri.CurrentUri, updatedUri.CurrentUri, true) == 0 ||
                                    string.Compare(newName, newUri.Name, true) == 0)
                                {
                                    context.TraceInfo("WARNING: " +
                                         string.Format(Strings.Renaming_a_channel_to_itself,
                                         this.Uri)
                                         + string.Format(" In {0}", uri));
                                    continue;
                                }

                                // Renaming fails when the parent section already holds a channel
                                // at the target URI.
                                if (parentSection.FindChannel(updatedUri) != null)
                                {
                                    var msg = string.Format(Strings.The_Channel_with_name_exists_renaming_fail, newName)
                                          + string.Format(" In {0}", uri);
                                    setPropertiesHelper.Error(msg);
                                    continue;
                                }

                                // The data is carried over by building a vector at the new URI and
                                // assigning it the current data; SetVector then deletes the old
                                // vector and marks the new one as changed.
                                var vector = this.GetVector(context);
                                var newVector = new VectorValue(context, (string)updatedUri);
                                newVector.Data = vector.Data;

                                this.SetVector(context, newVector);
                                // The URI is updated after the vector swap, so Name and later file
                                // paths use the new name.
                                this.Uri = updatedUri.CurrentUri;

                                // Later properties in the same call use the renamed URI in their
                                // traces and error messages.
                                uri = updatedUri;
                            }
                            break;
                        case "Description":
                            this.Description = setPropertiesHelper.ScalarValue.ToString();
                            break;
                        case "Unit":
                            {
                                var candidateUnit = setPropertiesHelper.ScalarValue.ToString();
                                // The unit provider comes from the context core; an invalid unit
                                // leaves the existing Unit unchanged.
                                var errorValidateUnitCandidate = ValidateUnitCandidate(candidateUnit, context._core.UnitProvider);
                                if (!string.IsNullOrEmpty(errorValidateUnitCandidate))
                                {
                                    setPropertiesHelper.Error(errorValidateUnitCandidate);
                                    break;
                                }
                                this.Unit = setPropertiesHelper.ScalarValue.ToString();
                            }
                            break;
                        case "DataType":
                            {
                                string message = string.Empty;
                                // String is only a starting value; the type is always taken from
                                // the scalar, because the array and empty cases leave the switch
                                // through continue.
                                DataType type = DataType.String;

                                if (setPropertiesHelper.ScalarValue != null)
                                {
                                    // Any conversion problem comes back in message, not as an
                                    // exception, and is reported just below.
                                    type = CacheHelper.ObjectToDataType(setPropertiesHelper.ScalarValue, out message);
                                }
                                else if (setPropertiesHelper.ArrayValue != null)
                                {
                                    setPropertiesHelper.Error(Strings.Channel_property_DataType_cannot_by_initialize_with_array_of_values + string.Format(" In {0}", uri));
                                    continue;
                                }
                                else
                                {
                                    setPropertiesHelper.Error(Strings.Value_of_property_of_the_Channel_cannot_be_initialized_by_empty_value + string.Format(" In {0}", uri));
                                    continue;
                                }

                                if (!string.IsNullOrWhiteSpace(message))
                                {
                                    setPropertiesHelper.Error(string.Format(Strings.Error_occured_when_set_channel_DataType_property_message, message) + string.Format(" In {0}", uri));
                                    continue;
                                }

                                // The loaded vector is cast in place to the new type; a failed
                                // cast is reported through message, and the vector state after
                                // such a failure depends on VectorValue.
                                this.GetVector(context).TryCastVectorToDataType(context, type, out message);
                                if (!string.IsNullOrWhiteSpace(message))
                                {
                                    setPropertiesHelper.Error(message + string.Format(" In {0}", uri));
                                    continue;
                                }
                            }
                            break;
                        case "Vector":
                            {
                                // The write window comes from the request URI fragment, as on the
                                // read side; the set mode decides how the window is used.
                                long beginRow = uri.Fragment.AsLong("row");
                                long length = uri.Fragment.AsLong("length");
                                var error = this.WriteValues(context, beginRow, length, arraySetMode, setPropertiesHelper.Current);
                                if (!string.IsNullOrWhiteSpace(error))
                                {
                                    setPropertiesHelper.Error(error);
                                    // Vector write failures also record the property index and a
                                    // message, so they appear in the arrays returned to the
                                    // caller.
                                    setPropertiesHelper.listFailedIndices.Add(i);
                                    setPropertiesHelper.listErrorMessagesForFailedIndices.Add(string.Format("Failed to write values of {0}. Cache returns error{1}", uri.Name, error));
                                }
                            }
                            break;
                        default:
                            setPropertiesHelper.Error(string.Format(Strings.Channel_does_not_support_set_operation_with_the_property,
                                this.Name, setPropertiesHelper.Name) + string.Format(" In {0}", uri));
                            break;
                    } // switch
                }
                catch (Exception exc)
                {
                    // Any exception from one property is turned into an error that names the
                    // property's index, name and URI, and the loop continues with the next
                    // property.
                    setPropertiesHelper.Error(string.Format(Strings.An_error_occurred_when_working_with_the_property_Name, new object[] { i.ToString(), setPropertiesHelper.Name, uri, exc.Message }));
                }
            } //for

            // Built from the helper's lists; the out arrays start empty, so they are empty when no
            // failure was recorded.
            failedIndices = setPropertiesHelper.listFailedIndices.ToArray();
            errorMessagesForFailedIndices = setPropertiesHelper.listErrorMessagesForFailedIndices.ToArray();
        }

        /// <summary>
        /// Read data
        /// </summary>
        private object ReadValues(SsidContext context, long startIndex, long length)
        {
            // Negative start rows throw here, while the property setters report index errors as
            // strings.
            if (startIndex < 0)
            {
                throw new ArgumentOutOfRangeException(
                    string.Format(Strings.StartIndex_index_must_be_a_positive_zero_based_value,
                    startIndex.ToString()));
            }

            var vector = this.GetVector(context);

            // A start row at or past the end returns an empty array of the vector's type, or null
            // for an untyped vector, instead of failing.
            if (startIndex >= vector.Size)
            {
                switch (vector.DataType)
                {
                    case DataType.Double: return new Double[0];
                    case DataType.Boolean: return new Boolean[0];
                    case DataType.Int32: return new Int32[0];
                    case DataType.String: return new String[0];
                    case DataType.Null: return null;
                } //switch
            }

            // Clamps first to the rows that remain and then to the chunk limit. For example, with
            // Size 10, start row 8, requested length 5 and a chunk size of 1000, the result is
            // Min(5, 2) = 2 values.
            length = Math.Min(length, vector.Size - startIndex);
            length = Math.Min(length, context.MaximumChunkSize);

            switch (vector.DataType)
            {
                case DataType.Double: return vector.Read<Double>(startIndex, length);
                case DataType.Boolean: return vector.Read<Boolean>(startIndex, length);
                case DataType.Int32: return vector.Read<Int32>(startIndex, length);
                case DataType.String: return vector.Read<String>(startIndex, length);
                case DataType.Null: return null;
                default: return null;
            } //switch
        }

        /// <summary>
        /// Write data
        /// </summary>
        private string WriteValues(SsidContext context, long StartIndex, long length, SetMode arraySetMode, IPropertyValue property)
        {
            context.TraceInfo(string.Format("    Channel.WriteValues '{0}' ({1}) {2}->{3}",
                            Name, arraySetMode, StartIndex, length));

            // Removal needs no incoming values, so it is handled before the property value is
            // extracted.
            if (arraySetMode == SetMode.Remove)
            {
                return RemoveValues(context, StartIndex, length);
            }

            Object values = null;
            // Values are taken in the property's own unit; the unit conversion further down brings
            // them into the channel's unit.
            if (!property.GetValue(property.DataType, property.Unit, ref values))
            {
                values = null;
            }

            // Reset asks the property for its values directly in the channel's unit, so it skips
            // the conversion directive used by Update and Insert and replaces the whole vector.
            if (arraySetMode == SetMode.Reset)
            {
                Object clearValues = null;
                property.GetValue(property.DataType, this.Unit, ref clearValues);
                return ResetValues(context, false, clearValues as Array);
            }

            // An update or insert without values is only traced and counts as success.
            if (values == null)
            {
                context.TraceInfo("        WARNING: values == null ");
                return string.Empty;
            }

            if (!(values is Array))
            {
                return string.Format(Strings.Channel_SetProperties_failed_values_must_be_valid_enumeration_collection_type, values.GetType().ToString());
            }

            context.TraceInfo(string.Format("        Channel.WriteValues {0}...{1} ({2}) {3}",
                             StartIndex, (values as Array).Length, arraySetMode.ToString(), values.PutArray()));

            // Writes larger than the context's MaximumChunkSize are rejected as a whole, not
            // trimmed.
            if ((values as Array).GetLength(0) > context.MaximumChunkSize)
            {
                return string.Format(Strings.The_transmitted_length_of_the_array_exceeds_the_maximum_allowable_length_MaximumChunkSize, context.MaximumChunkSize);
            }

            if (context != null)
            {
                var unitFrom = property.Unit ?? string.Empty;
                var unitTo = Unit ?? string.Empty;
                UnitConversionDirective directive;

                // The unit provider returns a directive from the property's unit to the channel's
                // unit; a non-empty error stops the write before any data changes.
                var error = context.InstanceData._core.UnitProvider.GetDirective(property.Unit, this.Unit, out directive);
                context.TraceInfo("        UnitProvider.GetDirective " + unitFrom + " --> " + unitTo + " (" + (error ?? "NULL") + ")");

                if (!string.IsNullOrWhiteSpace(error))
                {
                    var msg = string.Format(Strings.UnitConversionFrom_0_to_1_CouldNotBePerformedAndReason,
                        property.Unit, this.Unit, error);
                    context.SafeError(msg);

                    return msg;
                }

                Array convertedValues;
                // Conversion errors are returned as the write result, and the vector is left
                // untouched.
                var convertErrors = directive.Convert(values as Array, out convertedValues);
                if (!string.IsNullOrEmpty(convertErrors))
                {
                    context.SafeInfo(convertErrors);
                    return convertErrors;
                }
                values = convertedValues;
            }

            // Only Update and Insert reach this point; any other mode falls through to the error
            // text below.
            switch (arraySetMode)
            {
                case SetMode.Update: return UpdateValues(context, StartIndex, false, values);
                case SetMode.Insert: return InsertValues(context, StartIndex, false, values);
            }

            return string.Format(Strings.Write_mode_must_be_legal_enum_value, arraySetMode.ToString());
        }

        /// <summary>
        /// Insert data
        /// </summary>
        private string InsertValues(SsidContext context, long startIndex, bool tryCast, object values)
        {
            // Inserts the converted values at startIndex and shifts the existing rows; the
            // vector's element type wins when the two types differ.
            if (values == null)
            {
                return Strings.Try_to_insert_empty_Collection;
            }

            VectorValue vector = this.GetVector(context);

            // -1 means append: with 5 rows the values are inserted at index 5.
            if (startIndex == -1)
            {
                startIndex = vector.Size;
            }

            if (startIndex < 0)
            {
                return Strings.Block_index_must_be_a_positive_zero_based_value;
            }

            // The valid range is 0 to Size inclusive, where inserting at Size is the same as
            // appending.
            if (startIndex > vector.Size)
            {
                return Strings.StartIndex_must_be_less_or_equal_than_vectors_size;
            }

            Type elementType = values.GetType().GetElementType();
            if (elementType == null || !(values is Array))
            {
                return string.Format(Strings.InsertValues_operation_failed_property_is_not_a_collection, Name);
            }

            // An empty array is a successful no-op.
            if ((values as Array).LongLength == 0)
            {
                return string.Empty;
            }

            // если данных нет, то пишем все
            if (vector.DataType == DataType.Null)
            {
                vector.Data = values as Array;
                return string.Empty;
            }

            var valuesDataType = elementType.ToDataType();

            // если типы данных отличаются мы приводим
            if (valuesDataType != vector.DataType)
            {
                try
                {
                    values = (values as Array).Convert(vector.DataType.ToType());
                }
                catch (Exception exception)
                {
                    return string.Format(Strings.Channel_Insert_failed_on_convert_Message, Name, valuesDataType, vector.DataType, exception.Message);
                }
            }

            // Only the four supported data types are written; for any other type the call still
            // reports success without changing the vector.
            switch (vector.DataType)
            {
                case DataType.Boolean: vector.Insert(startIndex, (bool[])values); break;

                case DataType.Double: vector.Insert(startIndex, (double[])values); break;

                case DataType.Int32: vector.Insert(startIndex, (int[])values); break;

                case DataType.String: vector.Insert(startIndex, (string[])values); break;
            }

            return string.Empty;
        }

        /// <summary>
        /// Reset data
        /// </summary>
        private string ResetValues(SsidContext context, bool tryCast, object values)
        {
            // The vector is cleared before the new values are checked, so a reset with an invalid
            // collection still leaves the channel empty.
            VectorValue vector = GetVector(context);
            vector.Clear(context);

            // Null values leave the channel with no data at all.
            if (values == null)
            {
                vector.Data = null;
                return string.Empty;
            }

            if (values.GetType().GetElementType() == null || !(values is Array))
            {
                return string.Format(Strings.InsertValues_operation_failed_property_is_not_a_collection, Name);
            }

            vector.Data = values as Array;
            return string.Empty;
        }

        /// <summary>
        /// Update Data
        /// </summary>
        private string UpdateValues(SsidContext context, long startIndex, bool tryCast, object values)
        {
            // Overwrites rows from startIndex onward using the same checks and type conversion as
            // InsertValues, but calls VectorValue.Update instead of Insert.
            if (values == null)
            {
                return Strings.Try_to_insert_empty_Collection;
            }

            // если на входе будет тип array<variant> c числовыми элементами, то он скастуется
            // к типу массива чисел - если возможно и не будет выброшено исключение

            VectorValue vector = GetVector(context);

            // -1 targets the row just past the end, so how a write at that position behaves is
            // decided by VectorValue.Update.
            if (startIndex == -1)
            {
                startIndex = vector.Size;
            }

            if (startIndex < 0)
            {
                return Strings.Block_index_must_be_a_positive_zero_based_value;
            }

            if (startIndex > vector.Size)
            {
                return Strings.StartIndex_must_be_less_or_equal_than_vectors_size;
            }

            Type elementType = values.GetType().GetElementType();
            if (elementType == null || !(values is Array))
            {
                return string.Format(Strings.InsertValues_operation_failed_property_is_not_a_collection, Name);
            }

            if ((values as Array).LongLength == 0)
            {
                return string.Empty;
            }

            var valuesDataType = elementType.ToDataType();

            // если данных нет, то пишем все
            if (vector.DataType == DataType.Null)
            {
                vector.Data = values as Array;
                return string.Empty;
            }

            // Mismatched element types are converted to the vector's type; a failed conversion
            // returns an update-specific error text.
            if (vector.DataType != valuesDataType)
            {
                try
                {
                    values = (values as Array).Convert(vector.DataType.ToType());
                }
                catch (Exception exception)
                {
                    return string.Format(Strings.Channel_Update_failed_on_convert, Name, valuesDataType, vector.DataType, exception.Message);
                }
            }

            switch (vector.DataType)
            {
                case DataType.Boolean: vector.Update(startIndex, (bool[])values); break;

                case DataType.Double: vector.Update(startIndex, (double[])values); break;

                case DataType.Int32: vector.Update(startIndex, (int[])values); break;

                case DataType.String: vector.Update(startIndex, (string[])values); break;
            }

            return string.Empty;
        }

        /// <summary>
        /// Delete data
        /// </summary>
        private string RemoveValues(SsidContext context, long startIndex, long length)
        {
            // Removes a block of rows. The start index is checked, and the length is trimmed to
            // the end of the vector before any data is removed.
            if (startIndex < 0)
            {
                return Strings.Cache_Block_index_must_be_a_positive_zero_based_value;
            }

            VectorValue vector = this.GetVector(context);

            // если явно не задана длина блока, то идем до конца массива
            if (length == -1)
            {
                // -1 removes everything from startIndex to the end.
                length = vector.Size - startIndex;
            }

            // A start equal to Size is allowed and removes nothing.
            if (startIndex > vector.Size)
            {
                return Strings.Cache_StartIndex_must_be_less_or_equal_than_vector_s_size;
            }

            // Overlong blocks are clamped: with Size 10, start 7 and length 5, only 3 rows are
            // removed.
            if (startIndex + length > vector.Size)
            {
                length = vector.Size - startIndex;
            }

            // An untyped vector has nothing to remove, so the call simply reports success.
            switch (vector.DataType)
            {
                case DataType.Boolean: vector.Remove<Boolean>(startIndex, length); break;

                case DataType.Double: vector.Remove<Double>(startIndex, length); break;

                case DataType.Int32: vector.Remove<Int32>(startIndex, length); break;

                case DataType.String: vector.Remove<String>(startIndex, length); break;
            }

            return string.Empty;
        }
        #endregion
    }
}
