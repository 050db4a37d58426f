using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Linq;
using BRARANIX.LabCalc.Calculation.Tracker;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Settings;
using BRARANIX.LabCalc.TestData.DataModel;
using BRARANIX.LabCalc.TestData.Transformation;
using Logging = BRARANIX.LabCalc.Environment.Logging;
using Localizaton = BRARANIX.LabCalc.Environment.Localizaton;

namespace BRARANIX.LabCalc.ITest.DatFileSupport.Import
{
    /// <summary>
    /// Implements IComparer over its own type so readers can be sorted by their data time span.
    /// Each instance is bound to one file name given to the constructor and keeps every parse
    /// result in the fields below until PreParse runs again.
    /// </summary>
    public class DatFileReader : IComparer<DatFileReader>
    {
        /// <summary>
        /// Culture handed to TypeCastServices.Convert when field strings become numbers; it stays
        /// null until CurrentCulture is set. The EpochTime column never uses it and is always
        /// parsed with the invariant culture.
        /// </summary>
        private CultureInfo currentCultureValue;
        /// <summary>
        /// Encoding used both by the BinaryReader scan and to decode field bytes; Encoding.Default
        /// unless the constructor receives a non-null encoding.
        /// </summary>
        private readonly System.Text.Encoding currentEncodingValue = System.Text.Encoding.Default;
        private string fileNameValue;
        /// <summary>
        /// Read stream opened lazily by FileStreamValue; the scan, ReadString, ApplyRowFilters and
        /// the cache loader all move its Position, which is why ReadString puts Position back after
        /// each random read.
        /// </summary>
        private FileStream fileStreamValue;

        /// <summary>
        /// Descriptors returned by VectorInfos; its setter may replace this array, which changes
        /// what GetVectorNames and GetValueSliceOfVectors see.
        /// </summary>
        private VectorInfo[] vectors = new VectorInfo[0];
        /// <summary>
        /// Second array built from the same header data as vectors, never touched by the
        /// VectorInfos setter, so it keeps the result of the last scan.
        /// </summary>
        private VectorInfo[] initialVectors = new VectorInfo[0];
        /// <summary>
        /// EpochTime of each accepted row in whole milliseconds, aligned with linesOffsets; -1
        /// marks a value that did not parse. The time-based lookups binary-search this array and
        /// therefore expect it to ascend.
        /// </summary>
        private long [] timestampsValue;
        /// <summary>
        /// Set when PreParse ends, also on its failure paths, so getters do not scan again; cleared
        /// by SetValueSliceOfVectors. When the file does not exist PreParse returns before setting
        /// it, so every later access tries again.
        /// </summary>
        private bool preParsed;
        /// <summary>
        /// Properties from key=value lines above the UNITS row; a repeated key keeps its first
        /// value.
        /// </summary>
        private KeyValuePair<string, string>[] keyValuePairs;

        /// <summary>
        /// Byte offset, from the start of the file, of the first byte of each accepted data row;
        /// its length is the vector length.
        /// </summary>
        private long[] linesOffsets;
        /// <summary>
        /// Field boundaries of each accepted row, relative to the row start: field j spans bytes
        /// [i, j] up to [i, j + 1] - 1, the last of which is the tab or line terminator. Example:
        /// the row a&lt;TAB&gt;bc&lt;CR&gt;&lt;LF&gt; is stored as 0, 2, 5. The second dimension is
        /// vectors.Length + 1, so GetLength(1) - 1 is the column count that all index checks use.
        /// </summary>
        private int[,] channelsOffsets;
        /// <summary>
        /// Cached field strings for every column, indexed [column][row - bufferStartIndex], filled
        /// by GetVectorValuesByVectorIndex.
        /// </summary>
        private string [][] bufferValuesString;
        /// <summary>
        /// Rows valid in the cache window; the arrays can be longer because they are only
        /// reallocated when too short.
        /// </summary>
        private int bufferLength;
        /// <summary>
        /// Window size from the constructor: how many rows AreVectorValuesParsedToType converts and
        /// the least number of rows loaded into the cache; zero or less means all rows.
        /// </summary>
        private int numValuesToCheck;
        /// <summary>
        /// Column of the vector named EpochTime, -1 until found; PreParse does not reset it.
        /// </summary>
        private int columnForEpochTimeValue = -1;
        /// <summary>
        /// First row held by the cache window, -1 when empty; PreParse resets it so strings cached
        /// before a rescan are not reused.
        /// </summary>
        private int bufferStartIndex = -1;
        /// <summary>
        /// Filter channel names that matched no column, collected by GetRowFilters for
        /// ReportToTrackerMissingChannelsForRowFilters; nothing in this class removes entries, so
        /// names from earlier scans stay.
        /// </summary>
        private List<string> notFoundChannelsForRowFilters;
        /// <summary>
        /// Whole milliseconds spent in TypeCastServices.Convert by the typed value reader; each
        /// call adds a tick difference divided as integers, so a call shorter than 1 ms adds 0.
        /// </summary>
        public double conversionTime;
        /// <summary>
        /// Count of successful conversions, kept next to conversionTime.
        /// </summary>
        public  int numCallsForConversion;

        /// <summary>
        /// One configured row filter: a data row is dropped when the field in any column listed in
        /// ChannelIndices equals one of Values with an ordinal, case-sensitive comparison.
        /// </summary>
        private struct RowFilter
        {
            internal string ChannelName;
            /// <summary>
            /// Every column whose name equals ChannelName ignoring case, since several columns can
            /// share a name.
            /// </summary>
            internal List<int> ChannelIndices;
            internal List<string> Values;

            internal RowFilter(string chName, List<int> chIndices, List<string> vals)
            {
                ChannelName = chName;
                ChannelIndices = chIndices;
                Values = vals;
            }
        }

        /// <summary>
        /// Opens the file read-only on first use. A stream that has been closed, by Terminate or by
        /// disposing a reader wrapped around it, reports CanRead false and is replaced by a new
        /// stream at position 0, so callers set Position themselves before reading.
        /// </summary>
        private FileStream FileStreamValue
        {
            get
            {
                if (fileStreamValue == null)
                {
                    fileStreamValue = new FileStream(fileNameValue, FileMode.Open, FileAccess.Read);
                }
                else if (!fileStreamValue.CanRead || !fileStreamValue.CanSeek)
                {
                    Terminate();
                    fileStreamValue = new FileStream(fileNameValue, FileMode.Open, FileAccess.Read);
                }

                return fileStreamValue;
            }
        }

        /// <summary>
        /// Position of the EpochTime column in vectors, cached once found. Until vectors holds that
        /// name, for example while the scan is still above the UNITS row,
        /// ParserConstants.ColumnForEpochTimeDefaultValue is returned and nothing is cached.
        /// </summary>
        private int columnForEpochTime
        {
            get
            {
                try
                {
                    // Linear search runs only while nothing is cached; the first matching name
                    // wins.
                    if (columnForEpochTimeValue < 0)
                    {
                        if (vectors != null)
                        {
                            for (int i = 0; i <= vectors.Length - 1; i++)
                            {
                                if (vectors[i].Name == "EpochTime")
                                {
                                    columnForEpochTimeValue = i;
                                    break;
                                }
                            }
                        }
                    }

                    return columnForEpochTimeValue >= 0
                        ? columnForEpochTimeValue
                        : ParserConstants.ColumnForEpochTimeDefaultValue;
                }
                catch (Exception ex)
                {
                    // A lookup failure is logged as a warning and the default column is used, so
                    // parsing can continue.
                    string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message,
                        ex.StackTrace);
                    Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.ExceptionCaught,
                        Logging.LogLevel.Warning, message);
                    Core.Instance.Tracker.MessageWarning(message, ContextResult.Warning);
                    return ParserConstants.ColumnForEpochTimeDefaultValue;
                }
            }
        }

        /// <summary>
        /// Affects only conversions made after it is set; the cache stores strings, so no cached
        /// data has to be dropped.
        /// </summary>
        public CultureInfo CurrentCulture
        {
            get => currentCultureValue;
            set => currentCultureValue = value;
        }

        /// <summary>
        /// Fixed at construction and read-only afterwards.
        /// </summary>
        public System.Text.Encoding CurrentEncoding => currentEncodingValue;

        /// <summary>
        /// Converts the first row's millisecond timestamp into a DateTime counted from
        /// Constants.EpochUnix; 12345 ms gives EpochUnix plus 12.345 s. No accepted rows, or any
        /// error, gives DateTime.MinValue.
        /// </summary>
        public DateTime VectorStartTime
        {
            get
            {
                try
                {
                    if (!preParsed)
                    {
                        PreParse();
                    }

                    // After a scan linesOffsets and timestampsValue have equal length, so an empty
                    // linesOffsets protects the [0] access.
                    return linesOffsets == null || linesOffsets.Length == 0
                        ? DateTime.MinValue
                        : new DateTime(Constants.EpochUnix.Ticks + timestampsValue[0] * TimeSpan.TicksPerMillisecond);
                }
                catch (Exception ex)
                {
                    string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message,
                        ex.StackTrace);
                    Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.ExceptionCaught,
                        Logging.LogLevel.Warning, message);
                    Core.Instance.Tracker.MessageError(message);
                    return DateTime.MinValue;
                }

            }
        }

        /// <summary>
        /// Same conversion as VectorStartTime applied to the last accepted row; Compare orders
        /// readers by both values.
        /// </summary>
        public DateTime VectorEndTime
        {
            get
            {
                try
                {
                    if (!preParsed)
                    {
                        PreParse();
                    }

                    return linesOffsets == null || linesOffsets.Length == 0
                        ? DateTime.MinValue
                        : new DateTime(Constants.EpochUnix.Ticks +
                                       timestampsValue[linesOffsets.Length - 1] * TimeSpan.TicksPerMillisecond);
                }
                catch (Exception ex)
                {
                    string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message,
                        ex.StackTrace);
                    Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.ExceptionCaught,
                        Logging.LogLevel.Warning, message);
                    Core.Instance.Tracker.MessageError(message);
                    return DateTime.MinValue;
                }

            }
        }

        /// <summary>
        /// Number of accepted rows, that is rows with DATA in the label column, a numeric
        /// EpochTime, at least one field per vector and no row filter match.
        /// </summary>
        public int VectorLength
        {
            get
            {
                try
                {
                    if (!preParsed)
                    {
                        PreParse();
                    }

                    return linesOffsets?.Length ?? 0;
                }
                catch (Exception ex)
                {
                    string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message,
                        ex.StackTrace);
                    Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.ExceptionCaught,
                        Logging.LogLevel.Warning, message);
                    Core.Instance.Tracker.MessageError(message);
                    return 0;
                }

            }
        }

        public string FileName => fileNameValue;

        /// <summary>
        /// The getter scans on first use and returns null, not an empty array, if an exception
        /// escapes. The setter replaces only vectors; channelsOffsets, the cache and initialVectors
        /// stay as they are.
        /// </summary>
        public VectorInfo[] VectorInfos
        {
            get
            {
                try
                {
                    if (!preParsed)
                    {
                        PreParse();
                    }

                    return vectors ?? new VectorInfo[0];
                }
                catch (Exception ex)
                {
                    string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message,
                        ex.StackTrace);
                    Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.ExceptionCaught,
                        Logging.LogLevel.Warning, message);
                    Core.Instance.Tracker.MessageError(message);
                    return null;
                }

            }
            set => vectors = value;
        }

        /// <summary>
        /// Returns the descriptors as the scan built them, whatever the VectorInfos setter has done
        /// since.
        /// </summary>
        public VectorInfo[] InitialVectorInfos
        {
            get
            {
                try
                {
                    if (!preParsed)
                    {
                        PreParse();
                    }

                    return initialVectors ?? new VectorInfo[0];
                }
                catch (Exception ex)
                {
                    string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message,
                        ex.StackTrace);
                    Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.ExceptionCaught,
                        Logging.LogLevel.Warning, message);
                    Core.Instance.Tracker.MessageError(message);
                    return null;
                }

            }
        }

        /// <summary>
        /// Only stores settings; the file is first touched when a member triggers PreParse or
        /// FileStreamValue. A null encoding keeps Encoding.Default, and maxVecLenForInitialDataRead
        /// becomes numValuesToCheck, where 0 means all rows.
        /// </summary>
        public DatFileReader(string fileName, System.Text.Encoding encoding, int maxVecLenForInitialDataRead = 0)
        {
            fileNameValue = fileName;

            if (encoding != null)
            {
                currentEncodingValue = encoding;
            }

            numValuesToCheck = maxVecLenForInitialDataRead;
        }

        /// <summary>
        /// Returns the stored array itself, so a caller that changes its elements changes what
        /// later calls see until the next scan.
        /// </summary>
        public KeyValuePair<string, string>[] GetProperties()
        {
            try
            {
                if (!preParsed)
                {
                    PreParse();
                }

                return keyValuePairs;
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message,
                    ex.StackTrace);
                Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.ExceptionCaught, Logging.LogLevel.Warning,
                    message);
                Core.Instance.Tracker.MessageError(message);
                return null;
            }

        }

        /// <summary>
        /// Average spacing between rows in milliseconds, using only the first and last timestamps.
        /// The difference is divided as long integers before becoming double, so timestamps 0, 100
        /// and 201 give 201 / 2 = 100, not 100.5. Fewer than two rows, or an error, give -1.
        /// </summary>
        public double GetScanInterval()
        {
            try
            {
                if (!preParsed)
                {
                    PreParse();
                }

                return timestampsValue == null || timestampsValue.Length <= 1
                    ? -1
                    : (timestampsValue[timestampsValue.Length - 1] - timestampsValue[0]) / (timestampsValue.Length - 1);
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message,
                    ex.StackTrace);
                Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.ExceptionCaught, Logging.LogLevel.Warning,
                    message);
                Core.Instance.Tracker.MessageError(message);
                return -1;
            }

        }

        /// <summary>
        /// Keys in file order; an empty array when there are no properties, null on error.
        /// </summary>
        public string[] GetPropertyNames()
        {
            try
            {
                if (!preParsed)
                {
                    PreParse();
                }

                if (keyValuePairs == null)
                {
                    return new string[0];
                }

                string[] result = new string[keyValuePairs.Length];

                for (int i = 0; i <= keyValuePairs.Length - 1; i++)
                {
                    result[i] = keyValuePairs[i].Key;
                }

                return result;
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message,
                    ex.StackTrace);
                Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.ExceptionCaught, Logging.LogLevel.Warning,
                    message);
                Core.Instance.Tracker.MessageError(message);
                return null;
            }

        }

        /// <summary>
        /// Case-sensitive linear search; null for a null name, an unknown key or an error. Since
        /// the scan stores only the first occurrence of a key, that first value is the one
        /// returned.
        /// </summary>
        public string GetProperty(string propertyName)
        {
            try
            {
                if (propertyName == null)
                {
                    return null;
                }

                if (!preParsed)
                {
                    PreParse();
                }

                foreach (KeyValuePair<string, string> attribute in keyValuePairs)
                {
                    if (attribute.Key == propertyName)
                    {
                        return attribute.Value;
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message,
                    ex.StackTrace);
                Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.ExceptionCaught, Logging.LogLevel.Warning,
                    message);
                Core.Instance.Tracker.MessageError(message);
                return null;
            }
        }

        /// <summary>
        /// Names in column order, taken from the current vectors, so they follow any array set
        /// through VectorInfos.
        /// </summary>
        public string[] GetVectorNames()
        {
            try
            {
                if (!preParsed)
                {
                    PreParse();
                }

                if (vectors == null)
                {
                    return null;
                }

                string[] result = new string[vectors.Length];
                for (int i = 0; i <= vectors.Length - 1; i++)
                {
                    result[i] = vectors[i].Name;
                }

                return result;
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message,
                    ex.StackTrace);
                Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.ExceptionCaught, Logging.LogLevel.Warning,
                    message);
                Core.Instance.Tracker.MessageError(message);
                return null;
            }

        }

        /// <summary>
        /// Starts no scan: before PreParse has run linesOffsets is null, the resulting exception is
        /// caught and 0 is returned.
        /// </summary>
        public int GetVectorSize()
        {
            try
            {
                return linesOffsets.Length;
            }
            catch (Exception)
            {
                return 0;
            }

        }

        /// <summary>
        /// Tests whether a column converts to resultType by converting a sample. It relies on an
        /// earlier scan (timestampsValue is null when none ran) and does not start one. String is
        /// accepted for any valid column. Otherwise only the first numValuesToCheck rows, or all
        /// rows when that is 0 or less, are converted, because the loop body returns on its first
        /// pass: with 1000 rows and numValuesToCheck 100, rows 0 to 99 decide. A file without rows
        /// gives false.
        /// </summary>
        public bool AreVectorValuesParsedToType(VectorInfo vectorInfo, DataType resultType)
        {
            try
            {
                if (timestampsValue == null)
                {
                    return false;
                }

                int channelIdx = vectorInfo.ColumnId;
                // Valid columns run from 0 to GetLength(1) - 2, the stored vector count minus one.
                if (channelIdx < 0 || channelIdx >= channelsOffsets.GetLength(1) - 1)
                {
                    return false;
                }

                if (resultType == DataType.String)
                {
                    return true;
                }

                int numValues = numValuesToCheck <= 0 ? timestampsValue.Length : numValuesToCheck;
                for (int idx = 0; idx < timestampsValue.Length; idx += numValues)
                {
                    int count = Math.Min(timestampsValue.Length - idx, numValues);
                    if (GetVectorValuesByVectorIndex(channelIdx, idx, count, resultType) == null)
                    {
                        return false;
                    }
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message,
                    ex.StackTrace);
                Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.ExceptionCaught, Logging.LogLevel.Warning,
                    message);
                Core.Instance.Tracker.MessageError(message);
                return false;
            }

        }

        /// <summary>
        /// Returns the whole column converted to resultType, as string[], bool[], int[] or double[]
        /// boxed in object, or null. The column is vectorInfo.ColumnId, used as an index into the
        /// stored field offsets.
        /// </summary>
        public object GetVectorValues(VectorInfo vectorInfo, DataType resultType)
        {
            try
            {
                if (!preParsed)
                {
                    PreParse();
                }

                if (linesOffsets == null || channelsOffsets == null)
                {
                    return null;
                }

                int channelIndex = vectorInfo.ColumnId;
                // An out-of-range column is logged and reported as a missing vector, whereas
                // GetVectorValuesByIndex returns null without a report.
                if (channelIndex < 0 || channelIndex >= channelsOffsets.GetLength(1) - 1)
                {
                    Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.DataImportError, Logging.LogLevel.Warning,
                        Localizaton.Strings.ImportErrorVectorNotFound);
                    Core.Instance.Tracker.MessageError(Localizaton.Strings.ImportErrorVectorNotFound);
                    return null;
                }

                return GetVectorValuesByVectorIndex(channelIndex, 0, linesOffsets.Length, resultType);
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message,
                    ex.StackTrace);
                Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.ExceptionCaught, Logging.LogLevel.Warning,
                    message);
                Core.Instance.Tracker.MessageError(message);
                return null;
            }

        }

        /// <summary>
        /// startTime and endTime use the same milliseconds as timestampsValue. The row range comes
        /// from GetIndicesForTimeInterval, which widens a bound that falls between two samples to
        /// the outer sample, so the result can hold one value just outside the interval on each
        /// side. An interval that misses the data leaves both indices at -1 and gives null.
        /// </summary>
        public object GetVectorValuesByTime(VectorInfo vectorInfo, long startTime, long endTime, DataType resultType)
        {
            try
            {
                if (startTime > endTime)
                {
                    return null;
                }

                if (!preParsed)
                {
                    PreParse();
                }

                int idxForStart = -1;
                int idxForEnd = -1;

                if (!GetIndicesForTimeInterval(startTime, endTime, ref idxForStart, ref idxForEnd))
                {
                    return null;
                }

                if (idxForStart < 0 || idxForEnd < 0)
                {
                    return null;
                }

                // Both indices are inclusive, hence the + 1.
                int numValues = idxForEnd - idxForStart + 1;
                return GetVectorValuesByIndex(vectorInfo, idxForStart, numValues, resultType);
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message,
                    ex.StackTrace);
                Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.ExceptionCaught, Logging.LogLevel.Warning,
                    message);
                Core.Instance.Tracker.MessageError(message);
                return null;
            }

        }

        /// <summary>
        /// Timestamp counterpart of GetVectorValuesByTime, built on the same widened row range.
        /// </summary>
        public long[] GetTimestampsByTime(long startTime, long endTime)
        {
            try
            {
                if (startTime > endTime)
                {
                    return null;
                }

                if (!preParsed)
                {
                    PreParse();
                }

                int idxForStart = -1;
                int idxForEnd = -1;
                if (!GetIndicesForTimeInterval(startTime, endTime, ref idxForStart, ref idxForEnd))
                {
                    return null;
                }

                int numValues = idxForEnd - idxForStart + 1;
                return GetTimestampsByIndex(idxForStart, numValues);
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message,
                    ex.StackTrace);
                Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.ExceptionCaught, Logging.LogLevel.Warning,
                    message);
                Core.Instance.Tracker.MessageError(message);
                return null;
            }

        }

        /// <summary>
        /// Reads count rows from startIdx without starting a scan; channelsOffsets must already
        /// exist, otherwise the exception is caught, logged and null is returned. A request that
        /// runs past the last row also ends in a caught exception and null.
        /// </summary>
        public object GetVectorValuesByIndex(VectorInfo vectorInfo, int startIdx, int count, DataType resultType)
        {
            try
            {
                if (count <= 0)
                {
                    return null;
                }

                int channelIdx = vectorInfo.ColumnId;
                if (channelIdx < 0 || channelIdx >= channelsOffsets.GetLength(1) - 1)
                {
                    return null;
                }

                return GetVectorValuesByVectorIndex(channelIdx, startIdx, count, resultType);
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message,
                    ex.StackTrace);
                Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.ExceptionCaught, Logging.LogLevel.Warning,
                    message);
                Core.Instance.Tracker.MessageError(message);
                return null;
            }

        }

        /// <summary>
        /// Copies a block of rows of all vectors as strings into sliceArray[row, vector]. The
        /// result is an empty string on success or a localized message, with sliceArray left null
        /// on failure. A negative startIndex counts back from the end, and a block running past the
        /// end is shortened with a warning instead of being refused.
        /// </summary>
        public string GetValueSliceOfVectors(int startIndex, int count, out string[,] sliceArray)
        {
            sliceArray = null;
            if (!preParsed)
            {
                PreParse();
            }

            if (linesOffsets?.Length == 0 || vectors?.Length == 0)
            {
                return string.Format(Localizaton.Strings.File0ContainsNoVectorValues, fileNameValue);
            }

            if (Math.Abs(startIndex) > linesOffsets.Length)
            {
                return string.Format(Localizaton.Strings.StartIndex0ExceedsVectorLength1, startIndex,
                    linesOffsets.Length);
            }

            if (count < 0)
            {
                return string.Format(Localizaton.Strings.CountOfRequestedValuesCouldNotBeNegativeActual0, count);
            }

            // A zero count succeeds with an empty array that still has one column per vector.
            if (count == 0)
            {
                sliceArray = new string[count, vectors.Length];
                return string.Empty;
            }

            // Example with 10 rows: startIndex -3 gives idx 7, and count 5 then gives numRowsOk 3,
            // rows 7 to 9.
            int idx = startIndex < 0 ? linesOffsets.Length + startIndex : startIndex;
            int numRowsOk = idx + count > linesOffsets.Length ? linesOffsets.Length - idx : count;
            try
            {
                sliceArray = new string[numRowsOk, vectors.Length];
                for (int vectIdx = 0; vectIdx < vectors.Length; vectIdx++)
                {
                    // The loop position vectIdx serves as the column index, so columns are read in
                    // file order, not by VectorInfo.ColumnId. The first call loads the cache
                    // window for every column, so the calls for the remaining vectors copy from
                    // memory.
                    string[] vectorValues = GetVectorValuesByVectorIndex(vectIdx, idx, numRowsOk);
                    if (vectorValues == null || vectorValues.Length != numRowsOk)
                    {
                        sliceArray = null;
                        return string.Format(Localizaton.Strings.CouldNotReadVectorValuesForVector0,
                            vectors[vectIdx].Name);
                    }

                    for (int idx1 = 0; idx1 < vectorValues.Length; idx1++)
                    {
                        sliceArray[idx1, vectIdx] = vectorValues[idx1];
                    }
                }

                // A shortened block still succeeds; the warning records how many rows were asked
                // for and how many were delivered.
                if (count != numRowsOk)
                {
                    string message = string.Format(Localizaton.Strings.ReqRowCount0InFile1FromStartIndx2Max3RowsRead,
                        count, fileNameValue, idx, numRowsOk);
                    Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.DataImport, Logging.LogLevel.Warning,
                        message);
                    Core.Instance.Tracker.MessageWarning(message);
                }
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message,
                    ex.StackTrace);
                Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.ExceptionCaught, Logging.LogLevel.Warning,
                    message);
                Core.Instance.Tracker.MessageError(message);
                sliceArray = null;
                // The stream is closed after a failure; FileStreamValue reopens it on the next
                // access.
                Terminate();
                return message;
            }

            return string.Empty;
        }

        /// <summary>
        /// Overwrites the file in place from data row startIndex (negative counts from the end)
        /// with the rows of sliceArray[row, vector], fields joined by tabs and lines ended with CR
        /// LF. All bytes from the start of that row up to the start of data row idx + rowsCount,
        /// including any non-data lines between, are replaced, the original text from there to the
        /// end is written back after them, and the file is cut to its new length. Returns an empty
        /// string on success or a message.
        /// </summary>
        public string SetValueSliceOfVectors(int startIndex, string[,] sliceArray)
        {

            if (!preParsed)
            {
                PreParse();
            }

            if (sliceArray == null)
            {
                return string.Empty;
            }

            if (vectors?.Length == 0)
            {
                return string.Format(Localizaton.Strings.File0ContainsNoVectorValues, fileNameValue);
            }

            // The column count of the slice must equal the vector count; its row count is not
            // limited.
            if (sliceArray.GetLength(1) != vectors?.Length)
            {
                return string.Format("Provided vectors count '{0}' don't much dat file's vectors count '{1}'.",
                    sliceArray.GetLength(1), vectors?.Length);
            }

            // Unlike the reader, startIndex equal to the row count is refused here, because
            // linesOffsets[idx] must exist as the write position.
            if (Math.Abs(startIndex) >= linesOffsets?.Length)
            {
                return string.Format(Localizaton.Strings.StartIndex0ExceedsVectorLength1, startIndex,
                    linesOffsets.Length);
            }

            int idx = startIndex < 0 ? linesOffsets.Length + startIndex : startIndex;

            try
            {
                int rowsCount = sliceArray.GetLength(0);
                int vectorsCount = sliceArray.GetLength(1);
                var fileLines = new List<string>();
                for (int rIdx = 0; rIdx < rowsCount; rIdx++)
                {
                    string line = string.Empty;
                    for (int vIdx = 0; vIdx < vectorsCount; vIdx++)
                    {
                        // Every field is followed by a tab and the last tab is removed below, so
                        // fields 1 and 2 become 1<TAB>2.
                        line += sliceArray[rIdx, vIdx] + ParserConstants.tab;
                    }

                    line = line.Remove(line.LastIndexOf(ParserConstants.tab));
                    fileLines.Add(line);
                }

                // Collects the original lines after the replaced block, reading from the byte
                // offset of data row idx + rowsCount to the end of file. When idx + rowsCount
                // reaches the row count nothing is collected, and everything after the start row
                // is replaced by the slice.
                if (FileStreamValue.CanSeek)
                {
                    if (linesOffsets.Length > idx + rowsCount)
                    {
                        FileStreamValue.Seek(linesOffsets[idx + rowsCount], SeekOrigin.Begin);
                        // Disposing the StreamReader also closes the stream behind
                        // FileStreamValue; the next FileStreamValue access sees CanRead false and
                        // opens a new one.
                        using (var sr = new StreamReader(FileStreamValue, currentEncodingValue))
                        {
                            string line = string.Empty;
                            while ((line = sr.ReadLine()) != null)
                            {
                                fileLines.Add(line);
                            }
                        }
                    }
                }

                // Closes the read stream, freshly reopened by the getter if the StreamReader
                // already closed it, so the file can be opened for writing below; a FileStream
                // constructed without a share argument allows others only FileShare.Read, which
                // would refuse the writer.
                FileStreamValue.Close();

                using (FileStream fs = new FileStream(fileNameValue, FileMode.Open, FileAccess.Write))
                {
                    fs.Seek(linesOffsets[idx], SeekOrigin.Begin);
                    using (var sw = new StreamWriter(fs, currentEncodingValue))
                    {
                        foreach (string line in fileLines)
                        {
                            // CR LF is always written, the only line ending PreParse recognises.
                            sw.Write(line + "\r\n");
                        }

                        // Cuts off what is left of the old content when the new text is shorter.
                        if (fs.Length > fs.Position)
                        {
                            fs.SetLength(fs.Position);
                        }
                    }
                }

                // Every stored offset from idx on may have moved, so the next access rescans the
                // file.
                preParsed = false;
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message,
                    ex.StackTrace);
                Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.ExceptionCaught, Logging.LogLevel.Warning,
                    message);
                Core.Instance.Tracker.MessageError(message);
                Terminate();
                return message;
            }

            return string.Empty;
        }

        /// <summary>
        /// Copies count timestamps from startIdx with neither a scan nor a range check; an index
        /// outside timestampsValue or a negative count ends in a caught exception and null.
        /// </summary>
        public long[] GetTimestampsByIndex(int startIdx, int count)
        {
            try
            {
                long[] resultArray = new long[count];
                for (int idx = 0; idx <= count - 1; idx++)
                {
                    resultArray[idx] = timestampsValue[startIdx + idx];
                }

                return resultArray;
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message,
                    ex.StackTrace);
                Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.ExceptionCaught, Logging.LogLevel.Warning,
                    message);
                Core.Instance.Tracker.MessageError(message);
                return null;
            }

        }

        /// <summary>
        /// A column counts as numeric when its sample rows convert to double;
        /// AreVectorValuesParsedToType decides which rows are sampled.
        /// </summary>
        public bool VectorIsNumeric(VectorInfo vectorInfo)
        {
            try
            {
                return AreVectorValuesParsedToType(vectorInfo, DataType.Double);
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message,
                    ex.StackTrace);
                Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.ExceptionCaught, Logging.LogLevel.Warning,
                    message);
                Core.Instance.Tracker.MessageError(message);
                return false;
            }

        }

        /// <summary>
        /// Reports one warning per filter channel name that the file lacked, as an item result
        /// under the given test and section; does nothing when every filter channel was found.
        /// </summary>
        public void ReportToTrackerMissingChannelsForRowFilters(CalculationTrackerBase tracker, string testName,
            string sectionName)
        {
            try
            {
                if (notFoundChannelsForRowFilters == null || notFoundChannelsForRowFilters.Count <= 0)
                {
                    return;
                }

                foreach (string chanlName in notFoundChannelsForRowFilters)
                {
                    string message = string.Format(Localizaton.Strings.ImportWarningFilterNoChannel, chanlName,
                        fileNameValue);
                    tracker.ReportItemResult(testName, sectionName, chanlName, message, ContextResult.Warning);
                }
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message,
                    ex.StackTrace);
                Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.ExceptionCaught, Logging.LogLevel.Warning,
                    message);
                Core.Instance.Tracker.MessageError(message);
            }

        }

        /// <summary>
        /// Closes and disposes the read stream but leaves the field set; FileStreamValue then finds
        /// CanRead false and reopens the file. GC.Collect forces a collection after the stream is
        /// released.
        /// </summary>
        public void Terminate()
        {
            try
            {
                if (fileStreamValue != null)
                {
                    fileStreamValue.Close();
                    fileStreamValue.Dispose();
                    GC.Collect();
                }
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message,
                    ex.StackTrace);
                Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.ExceptionCaught, Logging.LogLevel.Warning,
                    message);
                Core.Instance.Tracker.MessageError(message);
            }

        }

        /// <summary>
        /// Single pass over the file, one char at a time through a BinaryReader on FileStreamValue,
        /// recording stream positions. Each line's tabs go into tabsOffsets; an '=' above the
        /// header marks a property. The field reading PARAMS fixes a label column; Customer Name
        /// and Module Name rows above it are taken as met, and the first later row with UNITS in
        /// that column finishes the header and creates the vectors. A data row counts only with
        /// DATA there, a numeric EpochTime, no filter match and enough fields. Returns false for a
        /// missing file, unusable PARAMS row, invalid filters or an exception.
        /// </summary>
        private bool PreParse()
        {
            try
            {
                DateTime dt1 = DateTime.Now;
                long currentTimeStamp = dt1.Ticks;
                // Results are reset first so a rescan, for example after SetValueSliceOfVectors,
                // starts with empty arrays and an empty cache window.
                preParsed = false;
                bufferStartIndex = -1;
                keyValuePairs = new KeyValuePair<string, string>[0];
                linesOffsets = new long[0];
                vectors = new VectorInfo[0];
                channelsOffsets = new int[0, 0];

                // Returns before preParsed is set, so each later access tries the scan again.
                if (!File.Exists(fileNameValue))
                {
                    return false;
                }

                List<string> channels = null;
                List<string> units = null;
                List<string> customerNames = null;
                List<string> moduleNames = null;
                // Row numbers of the header rows, -1 until found. headerTabsCount counts the tabs
                // up to and including the one after the label field, so a label in field 4 gives
                // 5.
                int headerParametersIndex = -1;
                int headerCustomerNameIndex = -1;
                int headerModuleNameIndex = -1;
                int headerTabsCount = -1;
                int headerUnitsIndex = -1;

                long fileLen = FileStreamValue.Length;
                // currentLineOffset is the stream position of the current line's first byte;
                // currentTabOffset is the position, relative to it, just past the first '=' on the
                // line, or -1.
                long currentLineOffset = 0;
                int currentTabOffset = -1;
                // Every line starts with 0 so field k always spans tabsOffsets[k] up to
                // tabsOffsets[k + 1] - 1.
                var tabsOffsets = new List<int>();
                tabsOffsets.Add(0);
                string str2 = null;
                // lineIsGood turns true at the label column of a data row and is cleared by a
                // missing DATA label, a bad EpochTime, a filter match or missing vectors.
                bool lineIsGood = false;
                int rowIdx = 0;
                var keyValuePairsList = new List<KeyValuePair<string, string>>();
                var linesOffsetsList = new List<long>();
                var channelsOffsetsList = new List<int[]>();
                // Stays null until the PARAMS row ends; the filters are then built from the
                // finished channel list.
                List<RowFilter> rowFilters = null;

                // All offsets below come from FileStreamValue.Position, so they are byte
                // positions, the same positions ReadString and the cache loader seek to.
                var utf8Breader = new BinaryReader(FileStreamValue, currentEncodingValue);

                // start reading data from the text file
                FileStreamValue.Position = 0;
                while (FileStreamValue.Position < fileLen)
                {
                    char b = utf8Breader.ReadChar();

                    // Until the UNITS row has been seen, the first '=' on a line is remembered as
                    // the split point of a key=value property and every '=' is skipped; afterwards
                    // '=' is ordinary data.
                    if (b == ParserConstants.eqSign)
                    {
                        if (headerParametersIndex < 0 || headerUnitsIndex < 0)
                        {
                            if (currentTabOffset < 0)
                            {
                                // Position is already past the '=', so for key=val at the line
                                // start this gives 4 and the key length is 4 - 1 = 3.
                                currentTabOffset = Convert.ToInt32(FileStreamValue.Position - currentLineOffset);
                            }

                            continue;
                        }
                    }

                    if (b == ParserConstants.tab)
                    {
                        // Records the position just after the tab, where the next field starts.
                        tabsOffsets.Add(Convert.ToInt32(FileStreamValue.Position - currentLineOffset));
                        // Before PARAMS is found, Customer Name and Module Name rows collect their
                        // further fields here, and any other field is tested for the labels
                        // PARAMS, Customer Name and Module Name.
                        if (headerParametersIndex < 0)
                        {
                            if (rowIdx == headerCustomerNameIndex && tabsOffsets.Count - 1 > headerTabsCount)
                            {
                                // Reads the field this tab has just closed: it starts at
                                // tabsOffsets[Count - 2] and its length leaves out the tab itself.
                                str2 = ReadString(FileStreamValue, currentEncodingValue,
                                    currentLineOffset + tabsOffsets[tabsOffsets.Count - 2],
                                    tabsOffsets[tabsOffsets.Count - 1] - tabsOffsets[tabsOffsets.Count - 2] - 1);
                                customerNames.Add(str2);
                            }
                            else if (rowIdx == headerModuleNameIndex && tabsOffsets.Count - 1 > headerTabsCount)
                            {
                                str2 = ReadString(FileStreamValue, currentEncodingValue,
                                    currentLineOffset + tabsOffsets[tabsOffsets.Count - 2],
                                    tabsOffsets[tabsOffsets.Count - 1] - tabsOffsets[tabsOffsets.Count - 2] - 1);
                                moduleNames.Add(str2);
                            }
                            else
                            {
                                str2 = ReadString(FileStreamValue, currentEncodingValue,
                                    currentLineOffset + tabsOffsets[tabsOffsets.Count - 2],
                                    tabsOffsets[tabsOffsets.Count - 1] - tabsOffsets[tabsOffsets.Count - 2] - 1);
                                // PARAMS fixes the label column. Columns 0 and 1 are named
                                // DataSetNum and EpochTime, columns 2 and 3 keep their header text
                                // or fall back to LogName and LogType, further columns before the
                                // label keep their text, and the label column becomes Keywords.
                                // Example: PARAMS in field 4 gives DataSetNum, EpochTime, field 2,
                                // field 3, Keywords; names after the label are added as their tabs
                                // arrive.
                                if (str2 == "PARAMS")
                                {
                                    headerParametersIndex = rowIdx;
                                    headerTabsCount = tabsOffsets.Count - 1;
                                    channels = new List<string>();
                                    if (headerTabsCount > channels.Count)
                                    {
                                        channels.Add("DataSetNum");
                                    }

                                    if (headerTabsCount > channels.Count)
                                    {
                                        channels.Add("EpochTime");
                                    }
                                    else
                                    {
                                        // Reached when PARAMS is the first field: there is no room
                                        // for the DataSetNum and EpochTime columns, so the scan
                                        // stops and is marked done so it is not repeated.
                                        preParsed = true;
                                        Terminate();
                                        return false;
                                    }

                                    if (headerTabsCount > channels.Count + 1)
                                    {
                                        str2 = ReadString(FileStreamValue, currentEncodingValue,
                                            currentLineOffset + tabsOffsets[channels.Count],
                                            tabsOffsets[channels.Count + 1] - tabsOffsets[channels.Count] - 1);
                                        channels.Add(str2 == null || str2 == string.Empty ? "LogName" : str2);
                                    }

                                    if (headerTabsCount > channels.Count + 1)
                                    {
                                        str2 = ReadString(FileStreamValue, currentEncodingValue,
                                            currentLineOffset + tabsOffsets[channels.Count],
                                            tabsOffsets[channels.Count + 1] - tabsOffsets[channels.Count] - 1);
                                        channels.Add(str2 == null || str2 == string.Empty ? "LogType" : str2);
                                    }

                                    while (headerTabsCount > channels.Count + 1)
                                    {
                                        str2 = ReadString(FileStreamValue, currentEncodingValue,
                                            currentLineOffset + tabsOffsets[channels.Count],
                                            tabsOffsets[channels.Count + 1] - tabsOffsets[channels.Count] - 1);
                                        channels.Add(str2 == null ? string.Empty : str2);
                                    }

                                    channels.Add("Keywords");
                                }
                                else if (str2 == "Customer Name")
                                {
                                    // Customer Name row: every field up to and including the label
                                    // becomes an entry, so entries line up with column positions,
                                    // and later fields are added as their tabs arrive.
                                    // headerTabsCount set here is overwritten once PARAMS is
                                    // found.
                                    headerCustomerNameIndex = rowIdx;
                                    customerNames = new List<string>();
                                    headerTabsCount = tabsOffsets.Count - 1;
                                    while (headerTabsCount > customerNames.Count)
                                    {
                                        str2 = ReadString(FileStreamValue, currentEncodingValue,
                                            currentLineOffset + tabsOffsets[customerNames.Count],
                                            tabsOffsets[customerNames.Count + 1] - tabsOffsets[customerNames.Count] - 1);
                                        customerNames.Add(str2 == null ? string.Empty : str2);
                                    }
                                }
                                else if (str2 == "Module Name")
                                {
                                    // Module Name row, collected the same way as the Customer Name
                                    // row.
                                    headerModuleNameIndex = rowIdx;
                                    moduleNames = new List<string>();
                                    headerTabsCount = tabsOffsets.Count - 1;
                                    while (headerTabsCount > moduleNames.Count)
                                    {
                                        str2 = ReadString(FileStreamValue, currentEncodingValue,
                                            currentLineOffset + tabsOffsets[moduleNames.Count],
                                            tabsOffsets[moduleNames.Count + 1] - tabsOffsets[moduleNames.Count] - 1);
                                        moduleNames.Add(str2 == null ? string.Empty : str2);
                                    }
                                }
                            }
                        }
                        else if (rowIdx == headerParametersIndex && tabsOffsets.Count - 1 > headerTabsCount)
                        {
                            str2 = ReadString(FileStreamValue, currentEncodingValue,
                                currentLineOffset + tabsOffsets[tabsOffsets.Count - 2],
                                tabsOffsets[tabsOffsets.Count - 1] - tabsOffsets[tabsOffsets.Count - 2] - 1);
                            channels.Add(str2);
                        }
                        else if (rowIdx > headerParametersIndex && headerUnitsIndex < 0 &&
                                 tabsOffsets.Count - 1 == headerTabsCount)
                        {
                            str2 = ReadString(FileStreamValue, currentEncodingValue,
                                currentLineOffset + tabsOffsets[tabsOffsets.Count - 2],
                                tabsOffsets[tabsOffsets.Count - 1] - tabsOffsets[tabsOffsets.Count - 2] - 1);
                            if (str2 == "UNITS")
                            {
                                headerUnitsIndex = rowIdx;
                                units = new List<string>();
                                while (headerTabsCount > units.Count)
                                {
                                    str2 = ReadString(FileStreamValue, currentEncodingValue,
                                        currentLineOffset + tabsOffsets[units.Count],
                                        tabsOffsets[units.Count + 1] - tabsOffsets[units.Count] - 1);
                                    units.Add(str2 == null ? string.Empty : str2);
                                }
                            }
                        }
                        else if (rowIdx == headerCustomerNameIndex && tabsOffsets.Count - 1 > headerTabsCount)
                        {
                            str2 = ReadString(FileStreamValue, currentEncodingValue,
                                currentLineOffset + tabsOffsets[tabsOffsets.Count - 2],
                                tabsOffsets[tabsOffsets.Count - 1] - tabsOffsets[tabsOffsets.Count - 2] - 1);
                            customerNames.Add(str2);
                        }
                        else if (rowIdx == headerUnitsIndex && tabsOffsets.Count - 1 > headerTabsCount)
                        {
                            str2 = ReadString(FileStreamValue, currentEncodingValue,
                                currentLineOffset + tabsOffsets[tabsOffsets.Count - 2],
                                tabsOffsets[tabsOffsets.Count - 1] - tabsOffsets[tabsOffsets.Count - 2] - 1);
                            units.Add(str2);
                        }
                        else if (rowIdx > headerUnitsIndex && headerUnitsIndex > 0 &&
                                 tabsOffsets.Count - 1 == headerTabsCount) // a 'DATA' check
                        {
                            lineIsGood = true;
                            str2 = ReadString(FileStreamValue, currentEncodingValue,
                                currentLineOffset + tabsOffsets[tabsOffsets.Count - 2],
                                tabsOffsets[tabsOffsets.Count - 1] - tabsOffsets[tabsOffsets.Count - 2] - 1);
                            if (str2 == "DATA")
                            {
                                str2 = ReadString(FileStreamValue, currentEncodingValue,
                                    currentLineOffset + tabsOffsets[columnForEpochTime],
                                    tabsOffsets[columnForEpochTime + 1] - tabsOffsets[columnForEpochTime] - 1);
                                double val = 0;
                                if (!double.TryParse(str2, NumberStyles.Number, CultureInfo.InvariantCulture, out val))
                                {
                                    lineIsGood = false;
                                }
                            }
                            else
                            {
                                lineIsGood = false;
                            }
                        }
                        else if (rowIdx > headerUnitsIndex && headerUnitsIndex > 0 &&
                                 tabsOffsets.Count - 1 > headerTabsCount)
                        {
                            if (lineIsGood && rowFilters != null && rowFilters.Count > 0)
                            {
                                lineIsGood = !ApplyRowFilters(currentLineOffset, tabsOffsets, rowFilters);
                            }
                        }
                    }
                    else if (b == ParserConstants.cr && utf8Breader.ReadChar() ==
                             ParserConstants.lf // b == cr && utf8Breader.ReadChar() == lf - 'non-unix style' check
                             || FileStreamValue.Position >= fileLen)
                    {
                        // Two terminator bytes to take off for CR LF, none at the file end, so the
                        // end offsets below match a tab standing right after the last field.
                        // Example: a<TAB>bc<CR><LF> at offset 0 ends with Position 6, giving 6 - 2
                        // + 1 = 5 and a last field of 5 - 2 - 1 = 2 bytes.
                        int chrCountEndlStyle = b == ParserConstants.cr ? "\r\n".Length : 0;
                        // Lines above the UNITS row that are not header rows are property
                        // candidates: with an '=' they give a key and value, while lines without
                        // '=' are ignored. Empty keys are skipped, and a repeated key keeps its
                        // first value and raises a warning.
                        if ((headerParametersIndex < 0 || headerUnitsIndex < 0) &&
                            rowIdx != headerParametersIndex && rowIdx != headerUnitsIndex &&
                            rowIdx != headerCustomerNameIndex && rowIdx != headerModuleNameIndex)
                        {
                            if (currentTabOffset >= 0)
                            {
                                string chName = ReadString(FileStreamValue, currentEncodingValue,
                                    currentLineOffset, currentTabOffset - 1);
                                // The value runs from just after the '=' to the line end with tabs
                                // removed; for key=val<CR><LF> its length is 9 - 2 + 1 - 4 - 1 =
                                // 3.
                                string val = ReadString(FileStreamValue, currentEncodingValue,
                                        currentLineOffset + currentTabOffset,
                                        System.Convert.ToInt32(FileStreamValue.Position - chrCountEndlStyle + 1 -
                                                               (currentLineOffset + currentTabOffset) - 1))
                                    .Replace("\t", string.Empty);
                                bool isValidKey = true;
                                if (chName == null || string.IsNullOrEmpty(chName))
                                {
                                    isValidKey = false;
                                    //This is does not seem to be a valid line for BRARANIX.LabCalc type dat file.
                                }

                                if (isValidKey)
                                {
                                    int pairIndex = GetPairIndexByKey(keyValuePairsList, chName);
                                    if (pairIndex >= 0 && pairIndex < keyValuePairsList.Count)
                                    {
                                        //Attribute with such key is alredy contained in the list.
                                        //It happens, for example, with .dat files created with TestController. E.g. Test with 
                                        //equation library channel in it.
                                        string message = string.Format(
                                            Localizaton.Strings.ImportWarningOneDuplAttrName, chName, fileNameValue,
                                            val, keyValuePairsList[pairIndex].Value);
                                        Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.DataImport,
                                            Logging.LogLevel.Warning, message);
                                        Core.Instance.Tracker.MessageWarning(message);
                                    }
                                    else
                                    {
                                        keyValuePairsList.Add(new KeyValuePair<string, string>(chName, val));
                                    }
                                }
                            }
                        }
                        else if (rowIdx == headerParametersIndex)
                        {
                            str2 = ReadString(FileStreamValue, currentEncodingValue,
                                currentLineOffset + tabsOffsets[tabsOffsets.Count - 1],
                                System.Convert.ToInt32(FileStreamValue.Position - chrCountEndlStyle + 1 -
                                                       currentLineOffset - tabsOffsets[tabsOffsets.Count - 1] - 1));
                            channels.Add(str2);
                            rowFilters = GetRowFilters(channels);
                            if (rowFilters == null)
                            {
                                preParsed = true;
                                Terminate();
                                return false;
                            }
                        }
                        else if (rowIdx == headerCustomerNameIndex)
                        {
                            str2 = ReadString(FileStreamValue, currentEncodingValue,
                                currentLineOffset + tabsOffsets[tabsOffsets.Count - 1],
                                System.Convert.ToInt32(FileStreamValue.Position - chrCountEndlStyle + 1 -
                                                       currentLineOffset - tabsOffsets[tabsOffsets.Count - 1] - 1));
                            customerNames.Add(str2);
                        }
                        else if (rowIdx == headerModuleNameIndex)
                        {
                            str2 = ReadString(FileStreamValue, currentEncodingValue,
                                currentLineOffset + tabsOffsets[tabsOffsets.Count - 1],
                                System.Convert.ToInt32(FileStreamValue.Position - chrCountEndlStyle + 1 -
                                                       currentLineOffset - tabsOffsets[tabsOffsets.Count - 1] - 1));
                            moduleNames.Add(str2);
                        }
                        else if (rowIdx == headerUnitsIndex)
                        {
                            str2 = ReadString(FileStreamValue, currentEncodingValue,
                                currentLineOffset + tabsOffsets[tabsOffsets.Count - 1],
                                System.Convert.ToInt32(FileStreamValue.Position - chrCountEndlStyle + 1 -
                                                       currentLineOffset - tabsOffsets[tabsOffsets.Count - 1] - 1));
                            units.Add(str2);

                            // adjust sizes
                            if (channels.Count != units.Count)
                            {
                                if (channels.Count > units.Count)
                                {
                                    // Example: 7 channel names and 5 units leave 5 vectors.
                                    for (int i = channels.Count - 1; i >= units.Count; i--)
                                    {
                                        channels.RemoveAt(i);
                                    }
                                }
                                else if (units.Count > channels.Count)
                                {
                                    for (int i = units.Count - 1; i >= channels.Count; i--)
                                    {
                                        units.RemoveAt(i);
                                    }
                                }
                            }

                            // Two separate arrays are filled with equal descriptors, so vectors
                            // can later be replaced while initialVectors keeps these.
                            vectors = new VectorInfo[units.Count];
                            initialVectors = new VectorInfo[units.Count];
                            for (int i = 0; i <= units.Count - 1; i++)
                            {
                                string customer = customerNames != null && i < customerNames.Count ? customerNames[i] : "";
                                string module = moduleNames != null && i < moduleNames.Count ? moduleNames[i] : "";

                                vectors[i] = new VectorInfo(channels[i], units[i], i, customer, module);
                                initialVectors[i] = new VectorInfo(channels[i], units[i], i, customer, module);
                            }
                        }
                        else if (rowIdx > headerUnitsIndex && headerUnitsIndex >= 0 &&
                                 tabsOffsets.Count - 1 >= headerTabsCount)
                        {
                            if (lineIsGood && rowFilters != null && rowFilters.Count > 0)
                            {
                                lineIsGood = !ApplyRowFilters(currentLineOffset, tabsOffsets, rowFilters);
                            }

                            bool vectorsArrInited = vectors != null && vectors.Length != 0;

                            if (!vectorsArrInited && lineIsGood)
                            {
                                lineIsGood = false; // Vectors are not yet initilaized. so can not add the row
                            }

                            // Adds the row's end offset as the closing boundary of its last field.
                            tabsOffsets.Add(Convert.ToInt32(FileStreamValue.Position - chrCountEndlStyle + 1 -
                                                            currentLineOffset));
                            int numTabsInLine = tabsOffsets.Count - 1;
                            if (lineIsGood && vectorsArrInited && numTabsInLine >= vectors.Length)
                            {
                                // Surplus fields are cut so every stored row has exactly
                                // vectors.Length + 1 offsets, the width of channelsOffsets; with 5
                                // vectors a row of 7 fields keeps offsets 0 to 5.
                                if (numTabsInLine > vectors.Length)
                                {
                                    while (numTabsInLine > vectors.Length)
                                    {
                                        tabsOffsets.RemoveAt(tabsOffsets.Count - 1);
                                        numTabsInLine = tabsOffsets.Count - 1;
                                    }
                                }

                                linesOffsetsList.Add(currentLineOffset);
                                channelsOffsetsList.Add(tabsOffsets.ToArray());
                            }
                        }

                        // Move to next line.
                        currentLineOffset = FileStreamValue.Position;
                        rowIdx += 1;
                        currentTabOffset = -1;
                        tabsOffsets = new List<int>();
                        tabsOffsets.Add(0);
                        lineIsGood = false;
                    }
                }

                // Turns the per-row offset lists into the rectangular channelsOffsets. With no
                // accepted rows a 1 × 1 array is stored, so GetLength(1) - 1 is 0 and every column
                // check fails.
                keyValuePairs = keyValuePairsList.ToArray();
                linesOffsets = linesOffsetsList.ToArray();
                if (linesOffsets.Length != 0)
                {
                    channelsOffsets = new int[linesOffsets.Length, vectors.Length + 1];
                    for (int i = 0; i <= linesOffsets.Length - 1; i++)
                    {
                        for (int j = 0; j <= vectors.Length; j++)
                        {
                            channelsOffsets[i, j] = channelsOffsetsList[i][j];
                        }
                    }
                }
                else
                {
                    channelsOffsets = new int[1, 1];
                }

                // Each row's EpochTime field is read again and parsed in the invariant culture as
                // seconds, then stored rounded to whole milliseconds: 12.345 becomes 12345.
                timestampsValue = new long[linesOffsets.Length];
                double val0 = 0;

                for (int i = 0; i <= timestampsValue.Length - 1; i++)
                {
                    if (!double.TryParse(ReadString(FileStreamValue, currentEncodingValue,
                                             linesOffsets[i] + channelsOffsets[i, columnForEpochTime],
                                             channelsOffsets[i, columnForEpochTime + 1] -
                                             channelsOffsets[i, columnForEpochTime] - 1), NumberStyles.Number,
                                         CultureInfo.InvariantCulture, out val0))
                    {
                        timestampsValue[i] = -1;
                    }
                    else
                    {
                        timestampsValue[i] = Convert.ToInt64(val0 * 1000);
                    }
                }

                // Set before the log line because GetPropertyNames and GetVectorNames would
                // otherwise start PreParse again.
                preParsed = true;
                dt1 = DateTime.Now;
                long tmsParsingTmEnd = dt1.Ticks;
                double tmTotalParsing = (tmsParsingTmEnd - currentTimeStamp) / TimeSpan.TicksPerMillisecond;

                Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.PerformanceMeasuring,
                    Logging.LogLevel.NonEssential,
                    string.Format(Localizaton.Strings.ImportTimePreParsing, fileNameValue, fileLen, tmTotalParsing) +
                    string.Format("File contains {0} properties, and {1} vectors with {2} rows.",
                        GetPropertyNames().Length, GetVectorNames().Length, linesOffsets.Length));
                return true;
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message,
                    ex.StackTrace);
                Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.ExceptionCaught, Logging.LogLevel.Warning,
                    message);
                Core.Instance.Tracker.MessageError(message);
                // Marking the scan done after a failure means later getters return whatever
                // partial results exist instead of scanning again; the stream is closed.
                preParsed = true;
                Terminate();
                return false;
            }

        }


        /// <summary>
        /// Random-access read of length bytes at startPos, decoded from encod into a string.
        /// Position is put back afterwards so the sequential scan in PreParse continues where it
        /// was. Any error, such as a negative length, gives an empty string.
        /// </summary>
        private string ReadString(FileStream fileStream, System.Text.Encoding encod, long startPos, int length)
        {
            try
            {
                long oldPosition = fileStream.Position;
                byte[] data = new byte[length];
                fileStream.Seek(startPos, SeekOrigin.Begin);
                fileStream.Read(data, 0, length);

                fileStream.Position = oldPosition;
                byte[] unicodeBytes = System.Text.Encoding.Convert(encod, System.Text.Encoding.Unicode, data);
                return System.Text.Encoding.Unicode.GetString(unicodeBytes);
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message,
                    ex.StackTrace);
                Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.ExceptionCaught, Logging.LogLevel.Warning,
                    message);
                Core.Instance.Tracker.MessageError(message);
                return "";
            }

        }

        /// <summary>
        /// Case-sensitive linear lookup in the list being built; -1 when the key is absent or
        /// either argument is null.
        /// </summary>
        private int GetPairIndexByKey(List<KeyValuePair<string, string>> keyValuePairs, string key)
        {
            try
            {
                if (keyValuePairs == null || key == null)
                {
                    return -1;
                }

                for (int i = 0; i < keyValuePairs.Count; i++)
                {
                    KeyValuePair<string, string> kvp = keyValuePairs[i];
                    if (kvp.Key == key)
                    {
                        return i;
                    }
                }

                return -1;
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message,
                    ex.StackTrace);
                Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.ExceptionCaught, Logging.LogLevel.Warning,
                    message);
                Core.Instance.Tracker.MessageError(message);
                return -1;
            }

        }

        /// <summary>
        /// Finds inclusive row indices covering startTime to endTime, expecting timestampsValue to
        /// ascend. Returns false for a reversed interval or an error such as an empty file, and
        /// true with both indices -1 when the interval misses the data. Bounds beyond the data snap
        /// to the first or last row.
        /// </summary>
        private bool GetIndicesForTimeInterval(long startTime, long endTime, ref int startIndex, ref int endIndex)
        {
            try
            {
                startIndex = -1;
                endIndex = -1;
                if (startTime > endTime)
                {
                    return false;
                }

                long tsMin = timestampsValue[0];
                long tsMax = timestampsValue[timestampsValue.Length - 1];
                if (tsMin > endTime || tsMax < startTime)
                {
                    return true;
                }

                if (startTime <= tsMin)
                {
                    startIndex = 0;
                }

                if (endTime >= tsMax)
                {
                    endIndex = timestampsValue.Length - 1;
                }

                if (startIndex >= 0 && endIndex >= 0)
                {
                    return true;
                }

                int idxMin = 0;
                int idxMax = timestampsValue.Length - 1;
                int idxMid = 0;
                // Binary search for the start row. When it ends without an exact hit, idxMin is
                // the last row before startTime, so the range starts one sample early: over 0,
                // 100, 200, 300, 400 with startTime 150, mids 2 and then 1 leave idxMin at 1, the
                // row at 100.
                if (startIndex < 0)
                {
                    idxMin = 0;
                    idxMax = timestampsValue.Length - 1;
                    while (idxMin < idxMax - 1)
                    {
                        idxMid = Convert.ToInt32((idxMin + idxMax) / 2);
                        if (timestampsValue[idxMid] == startTime)
                        {
                            startIndex = idxMid;
                            break;
                        }

                        if (timestampsValue[idxMid] < startTime)
                        {
                            idxMin = idxMid;
                        }
                        else
                        {
                            idxMax = idxMid;
                        }
                    }

                    startIndex = idxMin;
                }

                // The end search mirrors it and takes idxMax, the first row past endTime: endTime
                // 350 over the same timestamps gives index 4, the row at 400.
                if (endIndex < 0)
                {
                    idxMin = 0;
                    idxMax = timestampsValue.Length - 1;
                    while (idxMin < idxMax - 1)
                    {
                        idxMid = Convert.ToInt32((idxMin + idxMax) / 2);
                        if (timestampsValue[idxMid] == endTime)
                        {
                            endIndex = idxMid;
                            break;
                        }

                        if (timestampsValue[idxMid] < endTime)
                        {
                            idxMin = idxMid;
                        }
                        else
                        {
                            idxMax = idxMid;
                        }
                    }

                    endIndex = idxMax;
                }

                return true;
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message,
                    ex.StackTrace);
                Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.ExceptionCaught, Logging.LogLevel.Warning,
                    message);
                Core.Instance.Tracker.MessageError(message);
                return false;
            }

        }

        /// <summary>
        /// Returns count raw field strings of one column from row startIndex, served from a window
        /// of rows cached for all columns at once. A request inside the current window is copied
        /// from memory; otherwise the window is reloaded from startIndex with at least
        /// numValuesToCheck rows, or all rows when that is 0 or less, cut at the file end. No scan
        /// is started here.
        /// </summary>
        public string[] GetVectorValuesByVectorIndex(int vectorIndex, int startIndex, int count)
        {
            try
            {
                // vectorIndex is checked against the column count stored in channelsOffsets, not
                // against the current vectors array.
                if (vectors == null || linesOffsets == null || vectorIndex < 0 ||
                    vectorIndex >= channelsOffsets.GetLength(1) - 1 || count < 0)
                {
                    return null;
                }

                if (bufferValuesString == null || bufferStartIndex < 0 || bufferStartIndex < 0 ||
                    bufferStartIndex > startIndex || bufferStartIndex + bufferLength < startIndex + count)
                {
                    bufferStartIndex = Math.Max(startIndex, 0);
                    // Example: 1000 rows, numValuesToCheck 200 and a request for 50 rows at 900
                    // give localCount 50 and bufferLength 200, cut by 100 to fit, so rows 900 to
                    // 999 of every column are loaded.
                    int localCount = Math.Min(count, timestampsValue.Length - bufferStartIndex);
                    int numValues = numValuesToCheck <= 0 ? timestampsValue.Length : numValuesToCheck;
                    bufferLength = Math.Max(numValues, localCount);

                    if (bufferStartIndex + bufferLength > timestampsValue.Length)
                    {
                        bufferLength -= (bufferStartIndex + bufferLength - timestampsValue.Length);
                    }

                    // Arrays are reused when long enough; only their first bufferLength entries
                    // belong to the new window.
                    if (bufferValuesString == null || bufferValuesString.Length < 1 ||
                        bufferValuesString[0].Length < bufferLength)
                    {
                        bufferValuesString = new string[channelsOffsets.GetLength(1) - 1][];
                        for (int vColId = 0; vColId < bufferValuesString.Length; vColId++)
                        {
                            bufferValuesString[vColId] = new string[bufferLength];
                        }
                    }

                    int chunkLen = 0;
                    byte[] dataArr = new byte[1024];
                    long processStartTm = DateTime.Now.Ticks;
                    for (int idx = 0; idx <= bufferLength - 1; idx++)
                    {
                        for (int chnNdx = 0; chnNdx <= channelsOffsets.GetLength(1) - 2; chnNdx++)
                        {
                            // Field length without its trailing separator.
                            chunkLen = channelsOffsets[bufferStartIndex + idx, chnNdx + 1] -
                                       channelsOffsets[bufferStartIndex + idx, chnNdx] - 1;
                            long lineOfs = linesOffsets[bufferStartIndex + idx];
                            long chStart = channelsOffsets[bufferStartIndex + idx, chnNdx];
                            if (dataArr.Length < chunkLen + 1)
                            {
                                dataArr = new byte[chunkLen + 1];
                            }

                            long startOfs = lineOfs + chStart;
                            // Reading chunkLen + 1 bytes below also consumes the tab after the
                            // field, leaving the stream at the start of the next field, so
                            // consecutive fields of a row need no seek.
                            if (FileStreamValue.Position != startOfs)
                            {
                                FileStreamValue.Seek(startOfs, SeekOrigin.Begin);
                            }

                            FileStreamValue.Read(dataArr, 0, chunkLen + 1);
                            // Only the field bytes are decoded; the extra byte read is the
                            // separator.
                            string retVal = currentEncodingValue.GetString(dataArr, 0, chunkLen);
                            bufferValuesString[chnNdx][idx] = retVal;
                        }
                    }

                    double processElapseTime =
                        ((DateTime.Now.Ticks - processStartTm) / TimeSpan.TicksPerMillisecond);
                    Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.PerformanceMeasuring,
                        Logging.LogLevel.NonEssential,
                        string.Format(Localizaton.Strings.ImportTimeValuesRead, bufferLength, vectors.Length,
                            processElapseTime));
                }

                string[] valuesString = new string[count];
                // Copies the requested rows out of the window, which may begin before startIndex.
                Array.Copy(bufferValuesString[vectorIndex], startIndex - bufferStartIndex, valuesString, 0, count);

                return valuesString;
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message,
                    ex.StackTrace);
                Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.ExceptionCaught, Logging.LogLevel.Warning,
                    message);
                Core.Instance.Tracker.MessageError(message);
                return null;
            }

        }

        /// <summary>
        /// Wraps the string reader and converts through TypeCastServices.Convert from String to
        /// resultType using currentCultureValue. String returns the raw array, and Boolean, Int32
        /// and Double return typed arrays. A non-empty message from Convert or a null result gives
        /// null, and any other type also gives null with an unknown-type error.
        /// </summary>
        private object GetVectorValuesByVectorIndex(int vectorIndex, int startIndex, int count, DataType resultType)
        {
            try
            {
                string[] valuesString = GetVectorValuesByVectorIndex(vectorIndex, startIndex, count);
                if (resultType == DataType.String)
                {
                    return valuesString;
                }

                object resArr;
                long ts_1 = DateTime.Now.Ticks;
                if (TypeCastServices.Convert(valuesString, DataType.String, out resArr, resultType,
                        currentCultureValue) != string.Empty || resArr == null)
                {
                    return null;
                }

                long ts_2 = DateTime.Now.Ticks;
                conversionTime += (ts_2 - ts_1) / TimeSpan.TicksPerMillisecond;
                numCallsForConversion++;
                switch (resultType)
                {
                    case DataType.Boolean:
                        return resArr as bool[];
                    case DataType.Int32:
                        return resArr as int[];
                    case DataType.Double:
                        return resArr as double[];
                    default:
                    {
                        string message = string.Format(Localizaton.Strings.ImportErrorParseUnknownType, resultType);
                        Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.DataImportError,
                            Logging.LogLevel.Warning, message);
                        Core.Instance.Tracker.MessageError(message);
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message,
                    ex.StackTrace);
                Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.ExceptionCaught, Logging.LogLevel.Warning,
                    message);
                Core.Instance.Tracker.MessageError(message);
                return null;
            }

        }



        /// <summary>
        /// Builds row filters from the local ini settings: NumberOfRowFilters in section General
        /// gives the count, and each section RowFilter0, RowFilter1 and so on names a Channel and
        /// lists values as Value0, Value1 and so on. A missing channel name or a filter without
        /// values makes the whole result null, which stops PreParse; a channel the file lacks only
        /// skips that filter with a warning. Zero filters give an empty list.
        /// </summary>
        private List<RowFilter> GetRowFilters(List<string> channelNames)
        {
            try
            {
                // No channel names means no usable header, which counts as an error.
                if (channelNames == null || channelNames.Count <= 0)
                {
                    Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.DataImportError,
                        Logging.LogLevel.Warning, Localizaton.Strings.ImportErrorNoChannelsForFilters);
                    Core.Instance.Tracker.MessageError(Localizaton.Strings.ImportErrorNoChannelsForFilters);
                    return null;
                }

                List<RowFilter> result = new List<RowFilter>();
                IniFileAccessor iniFileAccessor = Core.Instance.ApplicationSettings.LocalIniFileAccessor;
                int numOfFilters = iniFileAccessor.FileSettings.GetKey("General", "NumberOfRowFilters", 0);
                if (numOfFilters <= 0)
                {
                    return result; // no filters in the settings
                }

                for (int rowIdx = 0; rowIdx < numOfFilters; rowIdx++)
                {
                    string secName = "RowFilter" + string.Format("{0}", rowIdx);
                    string chnlName = iniFileAccessor.FileSettings.GetKey(secName, "Channel", string.Empty);
                    if (string.IsNullOrEmpty(chnlName))
                    {
                        // invalid filter
                        string message = string.Format(Localizaton.Strings.ImportErrorInvalidFilterChName, rowIdx,
                            chnlName);
                        Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.DataImportError,
                            Logging.LogLevel.Warning, message);
                        Core.Instance.Tracker.MessageError(message);
                        return null;
                    }

                    // Names are matched ignoring case, then IndexOf maps each to its first exact
                    // occurrence. Example: columns A, a, A with filter channel a give indices 0
                    // and 1; the second A maps to 0 again and is skipped as a duplicate.
                    List<string> chnlNames = channelNames.FindAll(x => x.Equals(chnlName, StringComparison.OrdinalIgnoreCase));

                    List<int> chnlIndices = new List<int>() {};
                    foreach(string name in chnlNames){
                    	int j = channelNames.IndexOf(name);
                    	if (j >=0 && !chnlIndices.Contains(j)){
							chnlIndices.Add(j);
                    	}
                    }

                    if (chnlIndices.Count <= 0)
                    {
                        //There is no channel in file for the filter.
                        string message = string.Format(Localizaton.Strings.ImportWarningFilterNoChannel, chnlName,
                            fileNameValue);
                        Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.DataImport,
                            Logging.LogLevel.Warning, message);
                        Core.Instance.Tracker.MessageWarning(message);
                        if (notFoundChannelsForRowFilters == null)
                        {
                            notFoundChannelsForRowFilters = new List<string>();
                        }

                        if (!notFoundChannelsForRowFilters.Contains(chnlName))
                        {
                            notFoundChannelsForRowFilters.Add(chnlName);
                        }

                        continue;
                    }

                    List<string> vals = new List<string>();
                    string[] keyNames = iniFileAccessor.FileSettings.GetKeyNames(secName);
                    // Values are read from Value0 upward and stop at the first missing number, so
                    // Value0, Value1 and Value3 give two values; the key count + 1 bound caps the
                    // loop.
                    for (int valId = 0; valId < keyNames.Length + 1; valId++)
                    {
                        string valName = "Value" + string.Format("{0}", valId);
                        if (!keyNames.Contains(valName))
                        {
                            break;
                        }

                        string val = iniFileAccessor.FileSettings.GetKey(secName, valName, string.Empty);
                        // A value written as &#NN; stands for the single character whose code NN
                        // is from 0 to 255, which lets characters such as a tab be configured. &#;
                        // means an empty value, and a number that is not a byte leaves the text as
                        // written.
                        if (val.StartsWith("&#") && val.EndsWith(";"))
                        {
                            //Ascii code
                            string numsOnly = val.Substring("&#".Length,
                                val.Length - "&#".Length - ";".Length);
                            if (numsOnly == string.Empty)
                            {
                                val = string.Empty;
                            }
                            else if (byte.TryParse(numsOnly, out byte byteVal))
                            {
                                val = Convert.ToChar(byteVal).ToString();
                            }
                        }

                        vals.Add(val);
                    }

                    if (vals.Count <= 0)
                    {
                        //There are no defined values
                        string message = string.Format(Localizaton.Strings.ImportErrorInvalidFilterVals, rowIdx);
                        Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.DataImportError,
                            Logging.LogLevel.Warning, message);
                        Core.Instance.Tracker.MessageError(message);
                        return null;
                    }

                    result.Add(new RowFilter(chnlName, chnlIndices, vals));

                }

                return result;
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message,
                    ex.StackTrace);
                Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.ExceptionCaught, Logging.LogLevel.Warning,
                    message);
                Core.Instance.Tracker.MessageError(message);
                return null;
            }

        }

        /// <summary>
        /// Returns true when the row must be dropped: the field closed by the last tab in tabs,
        /// column tabs.Count - 2, equals ordinally one of the values of any filter that targets
        /// that column. PreParse calls it as each data field ends, so one matching column rejects
        /// the row.
        /// </summary>
        private bool ApplyRowFilters(long lineStartPos, List<int> tabs, List<RowFilter> rowFilters)
        {
            try
            {
                // Requires the line start to lie before the current stream position and at least
                // one closed field.
                if (lineStartPos < 0 || lineStartPos >= FileStreamValue.Position || tabs == null || tabs.Count <= 1 ||
                    rowFilters == null ||
                    rowFilters.Count <= 0)
                {
                    return false;
                }

                int chnlIdx = tabs.Count - 2;
                List<RowFilter> filtersForChnl = new List<RowFilter>();
                foreach (RowFilter rf in rowFilters)
                {
                    if (rf.ChannelIndices.Contains(chnlIdx))
                    {
                        filtersForChnl.Add(rf);
                    }
                }

                if (filtersForChnl.Count <= 0)
                {
                    return false; // no filters for the channel
                }

                string val = ReadString(FileStreamValue, currentEncodingValue, lineStartPos + tabs[tabs.Count - 2],
                    tabs[tabs.Count - 1] - tabs[tabs.Count - 2] - 1);
                foreach (RowFilter f in filtersForChnl)
                {
                    foreach (string val0 in f.Values)
                    {
                        if (val.Equals(val0))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                string message = string.Format(Localizaton.Strings.UnknownErrorOccurredGetStackTrace, ex.Message,
                    ex.StackTrace);
                Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.ExceptionCaught, Logging.LogLevel.Warning,
                    message);
                Core.Instance.Tracker.MessageError(message);
                return false;
            }

        }

        /// <summary>
        /// Orders readers by the start time of their data, then by end time, then by file name
        /// using culture-sensitive string.Compare. Reading these times triggers PreParse on both
        /// readers, and files without rows report DateTime.MinValue and so sort first. Any
        /// exception gives 0, treating the pair as equal.
        /// </summary>
        public int Compare(DatFileReader dr1, DatFileReader dr2)
        {
            try
            {
                // By star time
                if (dr1.VectorStartTime > dr2.VectorStartTime)
                {
                    return 1;
                }
                if (dr1.VectorStartTime < dr2.VectorStartTime)
                {
                    return -1;
                }

                // By end time
                if (dr1.VectorEndTime > dr2.VectorEndTime)
                {
                    return 1;
                }
                if (dr1.VectorEndTime < dr2.VectorEndTime)
                {
                    return -1;
                }

                return string.Compare(dr1.fileNameValue, dr2.fileNameValue);
            }
            catch (Exception)
            {
                return 0;
            }

        }
    }
}
