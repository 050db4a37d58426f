/*
 * Writes one tab-separated .dat file per section of a test: an optional caller-supplied header, a
 * line of column names, a line of units, then one row per value index across the section's
 * channels, with predefined columns from the local ini file placed before the channel columns.
 * Export drives the whole run. GetPredefinedColumns reads the column definitions and
 * GetFileNameForStreamWriter names each file. AddValuesForNextChannel converts each chunk of a
 * channel's values to text and appends it to a shared list of portions, which the row writer reads
 * in column order. Progress and failures go to the Core logger and tracker, and a console control
 * handler sets a flag that stops the export between chunks and sections.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Globalization;
using System.Security;
using Microsoft.Win32.SafeHandles;
using BRARANIX.LabCalc.TestData.DataModel;
using BRARANIX.LabCalc.TestData.Cache;
using BRARANIX.LabCalc.TestData.Transformation;
using BRARANIX.LabCalc.ITest.DatFileSupport.Export;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.Environment.Localizaton;
using Logging = BRARANIX.LabCalc.Environment.Logging;
#endregion

namespace BRARANIX.LabCalc.TestData.Export.ITest
{
    /// <summary>
    /// Holds the per-section channel maps given at construction. Export must be called to write
    /// anything, and it registers the console control handler again on each call.
    /// </summary>
    internal class DatFileWriter
    {
        /// <summary>
        /// Mirrors the Win32 console control event codes that the console passes to the handler;
        /// Handler treats every code the same way.
        /// </summary>
        private enum CtrlType
        {
            CTRL_C_EVENT = 0,
            CTRL_BREAK_EVENT = 1,
            CTRL_CLOSE_EVENT = 2,
            CTRL_LOGOFF_EVENT = 5,
            CTRL_SHUTDOWN_EVENT = 6
        }

        /// <summary>
        /// Replaced by the test's own name at the start of Export, then used in file names,
        /// messages and tracker URIs.
        /// </summary>
        private string testName;
        /// <summary>
        /// Maps a section name to the channels written to that section's file, so each key yields
        /// one file. A predefined Channel column is looked up only when its resolved section is
        /// also a key here.
        /// </summary>
        private Dictionary<string, List<ChannelInfo>> channelsInfo;

        /// <summary>
        /// Maps a section name to the channels searched, by name and ignoring case, when a
        /// predefined column takes its values from a channel. Export replaces it with an empty
        /// dictionary when it is null.
        /// </summary>
        private Dictionary<string, ICollection<Channel>> channelBySectionsCollection;
        /// <summary>
        /// Set by Handler on the console's control thread and polled by Export after each chunk of
        /// rows and after each section.
        /// </summary>
        private Boolean exitSignal = false;

        private delegate bool EventHandler(CtrlType sig);
        /// <summary>
        /// Keeping the delegate in a field keeps it referenced while the native handler list points
        /// at it, so the garbage collector does not reclaim it during the export.
        /// </summary>
        EventHandler _handler;

        /// <summary>
        /// Win32 call that adds (add true) or removes (add false) a handler for console control
        /// events such as Ctrl+C, Ctrl+Break or closing the console window.
        /// </summary>
        [DllImport("Kernel32", EntryPoint = "SetConsoleCtrlHandler")]
        private static extern bool SetConsoleCtrlHandler(EventHandler handler, bool add);

        /// <summary>
        /// Stores both maps as given. Export reads them, may replace null vectors of the listed
        /// channels, and may fill in a null channelBySectionsCollection.
        /// </summary>
        internal DatFileWriter(string testNameValue, Dictionary<string, List<ChannelInfo>> chnlInfo, Dictionary<string, ICollection<Channel>> channelBySectionsCollection)
        {
            testName = testNameValue;
            channelsInfo = chnlInfo;
            this.channelBySectionsCollection = channelBySectionsCollection;
        }

        /// <summary>
        /// Returns an empty string on success and the error text on failure, with exitCode giving
        /// the outcome. InvalidArgument means there were no sections, ExportDatGeneralDataError
        /// means values could not be converted, GeneralError covers any unexpected exception,
        /// Interrupted follows a console signal, and Ok covers the rest. The encoding argument is
        /// overridden for every file.
        /// </summary>
        internal string Export(string instName, string directory, string header, Test testValue, Encoding encoding, out ConsoleExitCode exitCode)
        {
            // Declared outside the try so the finally can close whichever writer is still open
            // when an early return or an exception leaves the section loop.
            StreamWriter outFileStream = null;
            try
            {
                // The test argument's name wins over the name given to the constructor for all
                // output of this call.
                testName = testValue.Name;
                exitCode = ConsoleExitCode.Ok;

                // Clears exitSignal and registers Handler before any file is written, so a console
                // signal during this run stops it between chunks.
                this.SetConsoleCtrlHandler();

                // With no sections at all nothing is written; the failure is reported against the
                // test and its message is returned.
                if ((channelsInfo == null) || (channelsInfo.Count <= 0))
                {
                    Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.THROW_EXCEPTION, Logging.LogLevel.LOG_LEVEL_DETAIL, Strings.ExportErrorNoTest);
                    Core.Instance.Tracker.ReportItemResult(testName, Strings.ExportErrorNoTest, Calculation.Tracker.ContextResult.Failed);
                    exitCode = ConsoleExitCode.InvalidArgument;
                    return Strings.ExportErrorNoTest;
                }

                // A null result, caused by any bad column definition in the ini file, becomes an
                // empty list further down, so the export goes on without predefined columns.
                List<PredefinedColumnInfo> predefinedColumns = GetPredefinedColumns(testName);
                int maxLength;
                int numOfValuesInCycle;
                string vectorValue, value, str;
                string columnName;
                string unit;
                string filename;
                string fileContextUri;
                string sectionName;
                Channel staticDatFileHeaderChnl;
                ChannelInfo chnlInfo;
                PredefinedColumnInfo predefinedColumn;
                List<ChannelInfo> chnls = null;
                // For each chunk this holds one entry per written column in column order: an array
                // of converted values, or an empty int array as a placeholder. Empty-vector
                // channels get no entry at all.
                List<Object> currentValuePortions = null;
                // Distinct "section:channel" keys of predefined Channel columns whose channel was
                // not found, collected over all sections and reported once at the end.
                List<string> missingDatChannels = new List<string>();
                List<int> emptyVectorChannelIdx;
                UriHandler uriHandler;

                // Sections are processed in the dictionary's enumeration order. Each one gets its
                // own file, its own empty-channel list and its own header-column channels.
                foreach (string section in channelsInfo.Keys)
                {
                    chnls = channelsInfo[section];

                    // A section with no channels gets a warning and no file, and the loop moves on
                    // to the next section.
                    if ((chnls == null) || (chnls.Count <= 0))
                    {
                        str = String.Format(Strings.ExportWarningNoChannelsForSection, section, testName);
                        Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.THROW_EXCEPTION, Logging.LogLevel.LOG_LEVEL_DETAIL, str);
                        continue;
                    }

                    // For directory "out", test "T1" and section "S2" this gives "out\T1_S2.dat"
                    // on Windows.
                    filename = GetFileNameForStreamWriter(directory, testName, section);
                    Core.Instance.Tracker.ReportItemProperty(testValue, Calculation.Tracker.TestPropertyType.File, filename, Calculation.Tracker.ContextResult.Ok, Strings.ExportTrackerTargetDatFile);
                    Deployment.ReportFileName(instName, filename);
                    // Every file is written with Encoding.Default, whatever encoding the caller
                    // passed in.
                    encoding = Encoding.Default;

                    // append is false, so an existing file of the same name is truncated.
                    outFileStream = new StreamWriter(filename, false, encoding);
                    if (!String.IsNullOrEmpty(header))
                        outFileStream.Write(header);


                    // maxLength stays -1 only if every channel threw before its size was read; a
                    // section whose vectors are all empty gets 0 and takes the normal path with
                    // two header lines and no rows.
                    maxLength = -1;
                    string maxVectorChannelName = null;
                    foreach (ChannelInfo chnlInfoItem in chnls)
                    {
                        ChannelInfo chnlInfo1 = chnlInfoItem;
                        try
                        {
                            // A channel without a vector gets a new Channel built from a null
                            // array before its size is read. This replaces the ChannelInfo's
                            // DBChannel for the rest of the export.
                            if (chnlInfo1.DBChannel.Vector == null)
                                chnlInfo1.DBChannel = new Channel((Array)null);
                            // The strict comparison keeps the first channel with the largest size
                            // as the reference named in the mismatch message.
                            if (chnlInfo1.DBChannel.Vector.Size > maxLength)
                            {
                                maxLength = chnlInfo1.DBChannel.Vector.Size;
                                maxVectorChannelName = chnlInfo1.DBChannel.Name;
                            }
                            Core.Instance.Tracker.ReportItemProperty(chnlInfo1.DBChannel, Calculation.Tracker.ChannelPropertyType.File, filename, Calculation.Tracker.ContextResult.Ok, Strings.ExportTrackerChannelExportedToDatFile);
                        }
                        catch (Exception ex1)
                        {
                            // A failure while reading one channel is logged and reported as
                            // Undefined. The channel stays in the list and is checked again below.
                            Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.THROW_EXCEPTION, Logging.LogLevel.LOG_LEVEL_DETAIL,
                                String.Format(Strings.ErrorReadVectorStacktrace, chnlInfo1.Name, ex1.Message));
                            Core.Instance.Tracker.ReportItemResult(chnlInfo1.DBChannel, String.Format(Strings.ErrorReadVectorStacktrace, chnlInfo1.Name, ex1.Message),
                                Calculation.Tracker.ContextResult.Undefined);
                            continue;
                        }
                    }

                    emptyVectorChannelIdx = new List<int>();
                    // No size could be read, so the file keeps only the caller's header and is
                    // closed; nothing else is written for this section.
                    if (maxLength < 0)
                    {
                        str = String.Format(Strings.ExportErrorNoValuesInSection, section, testName);
                        Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.THROW_EXCEPTION, Logging.LogLevel.LOG_LEVEL_DETAIL, str);
                        outFileStream.Close();
                    }
                    else
                    {
                        //check if each channel has equal number of elements
                        for (int i = 0; i < chnls.Count; ++i)
                        {
                            // Each channel is compared with maxLength. Empty vectors are collected
                            // by index so their columns can be written as blanks, and a
                            // LabCalcException while reading also counts as empty. Any other
                            // exception just skips the channel.
                            try
                            {
                                chnlInfo = chnls[i];
                                if (chnlInfo.DBChannel.Vector == null)
                                    chnlInfo.DBChannel = new Channel((Array)null);
                                // The stored index is a position in chnls. The row writer matches
                                // it by subtracting the predefined-column count from the column
                                // position.
                                if (chnlInfo.DBChannel.Vector.Size <= 0)
                                {
                                    emptyVectorChannelIdx.Add(i);
                                    continue;
                                }

                                // A nonzero size that differs is only reported, as a warning on
                                // every channel of the section, and the check stops, so later
                                // channels are not tested for emptiness. Rows are still written up
                                // to maxLength, with values past a shorter channel's end written
                                // as single spaces.
                                if (maxLength != chnlInfo.DBChannel.Vector.Size)
                                {
                                    str = String.Format(Strings.ExportErrorDiffNumValues, testName, section, maxVectorChannelName, maxLength, chnlInfo.Name, chnlInfo.DBChannel.Vector.Size);
                                    Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.THROW_EXCEPTION, Logging.LogLevel.LOG_LEVEL_DETAIL, str);

                                    foreach (ChannelInfo ch in chnls)
                                    {
                                        Core.Instance.Tracker.ReportItemResult(ch.DBChannel, String.Format(Strings.ExportErrorDiffNumValuesChannel, ch.DBChannel.Vector.Size, ch.DBChannel.Name, section),
                                            Calculation.Tracker.ContextResult.Warning);
                                    }
                                    break;
                                }
                            }
                            catch (LabCalcException ex1)
                            {
                                emptyVectorChannelIdx.Add(i);
                                continue;
                            }
                            catch (Exception ex1)
                            {
                                continue;
                            }
                        }
                        //End of checking if each channel has equal number of elements

                        //If some of the Vector channels doesn't have elements retrieve some warning
                        if (emptyVectorChannelIdx.Count > 0)
                        {
                            // Each empty channel is reported as Failed, but its column stays in
                            // the file and is filled with single spaces.
                            for (int i = 0; i < emptyVectorChannelIdx.Count; ++i)
                            {
                                Channel ch = chnls[emptyVectorChannelIdx[i]].DBChannel;
                                Core.Instance.Tracker.ReportItemResult(ch, String.Format(Strings.ExportWarningEmptyChannel, ch.Name, section), Calculation.Tracker.ContextResult.Failed);
                            }
                        }

                        columnName = string.Empty;
                        //Add predefined columns
                        if (predefinedColumns == null)
                            predefinedColumns = new List<PredefinedColumnInfo>();


                        // Each predefined name gets %SectionName% replaced and is always followed
                        // by a tab, because chnls is non-empty here and channel columns follow.
                        for (int i = 0; i < predefinedColumns.Count; ++i)
                        {
                            str = predefinedColumns[i].ColumnName;
                            if (str.Contains("%SectionName%"))
                                str = str.Replace("%SectionName%", section);
                            columnName += str + "\t";
                        }

                        //Add header info
                        for (int i = 0; i < chnls.Count; ++i)
                        {
                            // Only the text after the first colon is written. For example
                            // "Sec:Speed" becomes "Speed", "A:B:C" becomes "B:C", and a name
                            // without a colon is kept whole.
                            value = chnls[i].Name;
                            int index = value.IndexOf(":");
                            if (index >= 0)
                                value = value.Substring(index + 1);
                            columnName += value;
                            // No tab after the last column, so each header line has exactly one
                            // field per column.
                            if (i < chnls.Count - 1)
                                columnName += "\t";
                        }

                        outFileStream.WriteLine(columnName);

                        columnName = string.Empty;
                        //Add predefined columns
                        for (int i = 0; i < predefinedColumns.Count; ++i)
                        {
                            // The second header line holds units in the same column order.
                            // Predefined units are written as configured, with no placeholder
                            // replacement.
                            unit = predefinedColumns[i].ColumnUnit;
                            columnName += unit + "\t";
                        }

                        for (int i = 0; i < chnls.Count; ++i)
                        {
                            unit = chnls[i].Unit;
                            columnName += unit;
                            if (i < chnls.Count - 1)
                                columnName += "\t";
                        }

                        outFileStream.WriteLine(columnName);

                        // Index of the first row of the current chunk; it also serves as the start
                        // offset into every channel's vector.
                        int i1 = 0;
                        // Cache of predefined Channel lookups for this section, shared by all of
                        // its chunks.
                        Dictionary<string, ChannelInfo> createdChannelsFromOutputs = null;

                        BRARANIX.LabCalc.Environment.Settings.IniFileAccessor ini1 = Core.Instance.ApplicationSettings.LocalIniFileAccessor;
                        // One string channel per predefined column, with index j matching column
                        // j. Each is created in the first chunk, extended with that column's text
                        // in every chunk, and dumped to the tracker after the file is closed.
                        List<Channel> outputChannelsByRows = new List<Channel>();
                        while (i1 < maxLength)
                        {
                            // Rows are converted and written in chunks of at most 1000; for
                            // example, maxLength 2500 gives chunks of 1000, 1000 and 500 rows.
                            numOfValuesInCycle = Math.Min(maxLength - i1, 1000);

                            if (currentValuePortions == null)
                                currentValuePortions = new List<object>();
                            else
                                currentValuePortions.Clear();
                            string[] constantValueArray;
                            for (int j = 0; j < predefinedColumns.Count; ++j)
                            {
                                constantValueArray = new string[numOfValuesInCycle];
                                predefinedColumn = predefinedColumns[j];

                                // Starts with no channel, so a Constant column, or a Channel
                                // column whose channel is not found, takes the constant branch
                                // below.
                                chnlInfo = new ChannelInfo(string.Empty, String.Empty, null, null);
                                if (predefinedColumn.ColumnType == PredefinedColType.Channel)
                                {
                                    // Section-specific columns resolve the placeholder against the
                                    // section being written; for example SectionName
                                    // "%SectionName%_Out" with section "A" gives "A_Out".
                                    sectionName = predefinedColumn.IsSectionSpecific ? predefinedColumn.SectionName.Replace("%SectionName%", section) : predefinedColumn.SectionName;
                                    // The search runs only when the resolved section is itself one
                                    // of the sections being exported; otherwise the column keeps
                                    // no channel and uses its default text.
                                    if (channelsInfo.ContainsKey(sectionName))
                                    {
                                        if (createdChannelsFromOutputs == null)
                                            createdChannelsFromOutputs = new Dictionary<string, ChannelInfo>();

                                        // Lookups are cached by the configured section and
                                        // channel name. A channel found by case-insensitive match
                                        // is cached under that name too.
                                        if (createdChannelsFromOutputs.ContainsKey(sectionName + ":" + predefinedColumn.ChannelName))
                                            chnlInfo = createdChannelsFromOutputs[sectionName + ":" + predefinedColumn.ChannelName];
                                        else
                                        {
                                            if (channelBySectionsCollection == null)
                                                channelBySectionsCollection = new Dictionary<string, ICollection<Channel>>();

                                            // A section with no entry in
                                            // channelBySectionsCollection, such as one named only by
                                            // the map file, has no channels to search, so the
                                            // column falls back to its default value.
                                            ICollection<Channel> chnlBySectionValue = channelBySectionsCollection.ContainsKey(sectionName) ? channelBySectionsCollection[sectionName] : new List<Channel>();
                                            // The first channel whose name matches, ignoring case,
                                            // is used. When none matches nothing is cached, so the
                                            // search runs again in the next chunk.
                                            foreach (Channel chln in chnlBySectionValue)
                                            {
                                                if (string.Equals(chln.Name, predefinedColumn.ChannelName, StringComparison.OrdinalIgnoreCase))
                                                {
                                                    chnlInfo = new ChannelInfo(chln.Name, chln.Unit, chln, null);
                                                    createdChannelsFromOutputs.Add(sectionName + ":" + predefinedColumn.ChannelName, chnlInfo);
                                                    break;
                                                }
                                            }

                                        }
                                    }
                                    // Every unresolved Channel column is noted once per
                                    // "section:channel" key, however many chunks or sections hit
                                    // it.
                                    if ((chnlInfo.DBChannel == null) && (!missingDatChannels.Contains(sectionName + ":" + predefinedColumn.ChannelName)))
                                    {
                                        missingDatChannels.Add(sectionName + ":" + predefinedColumn.ChannelName);
                                    }
                                }

                                // The text used when no channel supplies values: the constant for
                                // Constant columns, and the Default key for Channel columns.
                                vectorValue = predefinedColumn.IsSectionSpecific ? predefinedColumn.ColumnValue.Replace("%SectionName%", section) : predefinedColumn.ColumnValue;

                                //creat static channel with lifetime the export level            
                                if (i1 < 1)
                                {
                                    // Runs only in the first chunk. It opens a tracker context for
                                    // the column as channel DatFileHeaderCol{j} under the test and
                                    // section URI and records where the column's values come from.
                                    columnName = String.Format("DatFileHeaderCol{0}", j);
                                    fileContextUri = String.Format("/[Test]{0}/[Section]{1}/[Channel]{2}", testName, section, columnName);
                                    uriHandler = new UriHandler(fileContextUri);
                                    // The parent section context is set first, and the column's
                                    // URI is added as a channel dependency, before the tracker
                                    // switches to the column's own context.
                                    Core.Instance.Tracker.Framework_SetContext(uriHandler.ParentUri, Calculation.Tracker.ContextType.SectionImportExport, Calculation.Tracker.ContextResult.Ok);
                                    Core.Instance.Tracker.Framework_AddDependency(Calculation.Tracker.DependencyTag.CHANNEL, new string[] { fileContextUri });
                                    Core.Instance.Tracker.Framework_SetContext(fileContextUri, Calculation.Tracker.ContextType.ChannelImportExport, Calculation.Tracker.ContextResult.Ok);
                                    Core.Instance.Tracker.MessageInfo(String.Format("Static DAT-File header channel, configured in {0}", ini1.FileSettings.IniFileName), Calculation.Tracker.ContextResult.Undefined);
                                    string chnDatUnit = string.Empty;
                                    string chnColumnUnit = predefinedColumn.ColumnUnit;
                                    DataType chnDataType = DataType.String;
                                    string chnDBName = string.Empty;
                                    if (predefinedColumn.ColumnType == PredefinedColType.Constant)
                                    {
                                        Core.Instance.Tracker.MessageInfo(String.Format("Channel type was configured as constant value of: {0}", predefinedColumn.ColumnValue), Calculation.Tracker.ContextResult.Undefined);
                                    }
                                    else if (predefinedColumn.ColumnType == PredefinedColType.Channel)
                                    {
                                        str = predefinedColumn.ColumnName.Replace("%SectionName%", section);
                                        if (chnlInfo.DBChannel != null)
                                        {
                                            Core.Instance.Tracker.MessageInfo(String.Format("Channel type was configured to use the values from LabCalc channel: {0}:{1}", section, chnlInfo.DBChannel.Name), Calculation.Tracker.ContextResult.Undefined);
                                            chnDatUnit = chnlInfo.DBChannel.Unit;
                                            chnDataType = chnlInfo.DBChannel.DataType;
                                            chnDBName = chnlInfo.DBChannel.Name;
                                        }
                                        else
                                        {
                                            Core.Instance.Tracker.Framework_SetContext(fileContextUri, Calculation.Tracker.ContextType.ChannelImportExport, Calculation.Tracker.ContextResult.Warning);
                                            Core.Instance.Tracker.MessageInfo(String.Format("Channel type was configured to use the values from LabCalc channel: {0}:{1}", section, str), Calculation.Tracker.ContextResult.Undefined);
                                            Core.Instance.Tracker.MessageWarning(String.Format("Channel {0}:{1} is not present in the cache!", section, str), Calculation.Tracker.ContextResult.Warning);
                                            Core.Instance.Tracker.MessageWarning(String.Format("Using Default value: {0}", predefinedColumn.ColumnValue), Calculation.Tracker.ContextResult.Warning);
                                        }
                                    }

                                    // This empty string channel is added at position j of
                                    // outputChannelsByRows. Every later chunk relies on that
                                    // position when it appends to outputChannelsByRows[j].
                                    Channel tmpChn = new Channel((Array)null);
                                    tmpChn.DataType = DataType.String;
                                    tmpChn.Vector = new Vector<string>(new string[] { });
                                    outputChannelsByRows.Add(tmpChn);

                                    // The context is set back to Ok before the property messages,
                                    // including after the warning branch above.
                                    Core.Instance.Tracker.Framework_SetContext(fileContextUri, Calculation.Tracker.ContextType.ChannelImportExport, Calculation.Tracker.ContextResult.Ok);
                                    Core.Instance.Tracker.AddMessage(Calculation.Tracker.ChannelPropertyType.File.ToString(), filename, null);
                                    Core.Instance.Tracker.AddMessage(Calculation.Tracker.ChannelPropertyType.TargetUnit.ToString(), chnDatUnit, null);
                                    // The column's configured unit is recorded under the Tag
                                    // property, while TargetUnit carries the source channel's
                                    // unit, which is empty when there is no source.
                                    Core.Instance.Tracker.AddMessage(Calculation.Tracker.ChannelPropertyType.Tag.ToString(), chnColumnUnit, null);
                                    Core.Instance.Tracker.AddMessage(Calculation.Tracker.ChannelPropertyType.ChannelDataType.ToString(), chnDataType.ToString(), null);
                                    Core.Instance.Tracker.AddMessage(Calculation.Tracker.ChannelPropertyType.SourceName.ToString(), chnDBName, null);
                                    Core.Instance.Tracker.AddMessage(Calculation.Tracker.ChannelPropertyType.Description.ToString(), predefinedColumn.ColumnName, null);


                                }
                                //end creating static channels

                                if (((predefinedColumn.ColumnType == PredefinedColType.Constant) || (chnlInfo.DBChannel == null)))
                                {
                                    // The same text fills every row of the chunk. The array serves
                                    // both as this column's value portion and as the chunk
                                    // appended to its tracker channel.
                                    for (int i = 0; i < numOfValuesInCycle; ++i)
                                    {
                                        constantValueArray[i] = vectorValue;
                                    }
                                    currentValuePortions.Add(constantValueArray);
                                    outputChannelsByRows[j].VectorAppend(new Vector<string>(constantValueArray), string.Empty);
                                }
                                else
                                {
                                    // rem is how many values the source still holds from row i1.
                                    // Once it is exhausted, an empty int array keeps the portion
                                    // slot, so the column is written as single spaces and the
                                    // tracker channel gets nothing for this chunk.
                                    int rem = chnlInfo.DBChannel.Vector.Size - i1;
                                    if (rem <= 0)
                                    {
                                        currentValuePortions.Add(new int[] { });
                                        continue;
                                    }

                                    // outputChannelsByRows[j] is only the item a failure is
                                    // reported against; the values come from chnlInfo.DBChannel. A
                                    // failure ends the whole export, and the finally closes the
                                    // partly written file.
                                    if (AddValuesForNextChannel(outputChannelsByRows[j], currentValuePortions, section, chnlInfo, i1, Math.Min(numOfValuesInCycle, rem)) == false)
                                    {
                                        str = String.Format(Strings.ExportErrorInvalidValues, chnlInfo.Name, section, testName);
                                        Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.THROW_EXCEPTION, Logging.LogLevel.LOG_LEVEL_DETAIL, str);
                                        Core.Instance.Tracker.ReportItemResult(chnlInfo.DBChannel, str, Calculation.Tracker.ContextResult.Failed);
                                        exitCode = ConsoleExitCode.ExportDatGeneralDataError;
                                        return str;
                                    }


                                    // Each earlier predefined column added exactly one portion, so
                                    // index j is the portion just added. It is turned into strings
                                    // for the tracker channel, and positions past the converted
                                    // length become single spaces.
                                    constantValueArray = new string[numOfValuesInCycle];
                                    for (int k = 0; k < numOfValuesInCycle; ++k)
                                    {
                                        if (emptyVectorChannelIdx.Contains(j - predefinedColumns.Count))
                                            value = " ";
                                        else
                                        {
                                            if (currentValuePortions[j] is double[])
                                            {
                                                double[] arr = currentValuePortions[j] as double[];
                                                // The invariant culture makes a double such as 2.5
                                                // come out as "2.5", with a dot, whatever the
                                                // machine's locale.
                                                value = (k < arr.Length) ? arr[k].ToString(CultureInfo.InvariantCulture) : " ";
                                            }
                                            else if (currentValuePortions[j] is int[])
                                            {
                                                int[] arr = currentValuePortions[j] as int[];
                                                value = (k < arr.Length) ? arr[k].ToString(CultureInfo.InvariantCulture) : " ";
                                            }
                                            else if (currentValuePortions[j] is bool[])
                                            {
                                                bool[] arr = currentValuePortions[j] as bool[];
                                                // Boolean values come out as "True" or "False".
                                                value = (k < arr.Length) ? arr[k].ToString(CultureInfo.InvariantCulture) : " ";
                                            }
                                            else if (currentValuePortions[j] is string[])
                                            {
                                                string[] arr = currentValuePortions[j] as string[];
                                                value = (k < arr.Length) ? arr[k] : " ";
                                            }
                                            else
                                            {
                                                str = String.Format(Strings.ExportErrorInvalidValues, chnls[j].Name, section, testName);
                                                Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.THROW_EXCEPTION, Logging.LogLevel.LOG_LEVEL_DETAIL, str);
                                                if (j < outputChannelsByRows.Count)
                                                    Core.Instance.Tracker.ReportItemResult(outputChannelsByRows[j], str, Calculation.Tracker.ContextResult.Failed);
                                                else
                                                    Core.Instance.Tracker.ReportItemResult(testValue, str, Calculation.Tracker.ContextResult.Failed);
                                                exitCode = ConsoleExitCode.ExportDatGeneralDataError;
                                                return str;
                                            }
                                        }
                                        //keep indexes
                                        constantValueArray[k] = value;
                                    }
                                    outputChannelsByRows[j].VectorAppend(new Vector<string>(constantValueArray), string.Empty);
                                }
                            }

                            // Channel portions follow the predefined ones in chnls order.
                            // Empty-vector channels add no entry, and the row writer accounts for
                            // that by not advancing its portion index for them.
                            for (int i = 0; i < chnls.Count; ++i)
                            {
                                if (emptyVectorChannelIdx.Contains(i))
                                    continue;
                                ChannelInfo datChannel = chnls[i];


                                try
                                {
                                    int rem = datChannel.DBChannel.Vector.Size - i1;
                                    if (rem <= 0)
                                    {
                                        currentValuePortions.Add(new int[] { });
                                        continue;
                                    }

                                    // Here the channel's own DBChannel is both the value source
                                    // and the item a failure is reported against.
                                    if (AddValuesForNextChannel(datChannel.DBChannel, currentValuePortions, section, datChannel, i1, Math.Min(numOfValuesInCycle, rem)) == false)
                                    {
                                        str = String.Format(Strings.ExportErrorInvalidValues, chnls[i].Name, section, testName);
                                        Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.THROW_EXCEPTION, Logging.LogLevel.LOG_LEVEL_DETAIL, str);
                                        Core.Instance.Tracker.ReportItemResult(datChannel.DBChannel, str, Calculation.Tracker.ContextResult.Failed);
                                        exitCode = ConsoleExitCode.ExportDatGeneralDataError;
                                        return str;
                                    }
                                }
                                catch (Exception ex1)
                                {
                                    // A channel whose vector cannot be read keeps its place in the
                                    // same way, so the later columns stay under their headers.
                                    currentValuePortions.Add(new int[] { });
                                    continue;
                                }
                            }

                            // Each row joins all predefined and channel columns with tabs; jj
                            // walks the columns while j walks the portions. Example: with two
                            // predefined columns and channels 0 to 2, where channel 1 is empty,
                            // columns 0 to 4 read portions 0, 1, 2, none and 3.
                            for (int i = 0; i < numOfValuesInCycle; ++i)
                            {
                                vectorValue = string.Empty;

                                int j = 0;
                                for (int jj = 0; jj < predefinedColumns.Count + chnls.Count; ++jj)
                                {

                                    // jj minus the predefined-column count gives the channel
                                    // index, so an empty channel's column becomes a single space
                                    // without using up a portion.
                                    if (emptyVectorChannelIdx.Contains(jj - predefinedColumns.Count))
                                    {
                                        value = " ";
                                    }
                                    else
                                    {
                                        if (currentValuePortions[j] is double[])
                                        {
                                            double[] arr = currentValuePortions[j] as double[];
                                            value = (i < arr.Length) ? arr[i].ToString(CultureInfo.InvariantCulture) : " ";
                                        }
                                        else if (currentValuePortions[j] is int[])
                                        {
                                            int[] arr = currentValuePortions[j] as int[];
                                            value = (i < arr.Length) ? arr[i].ToString(CultureInfo.InvariantCulture) : " ";
                                        }
                                        else if (currentValuePortions[j] is bool[])
                                        {
                                            bool[] arr = currentValuePortions[j] as bool[];
                                            value = (i < arr.Length) ? arr[i].ToString(CultureInfo.InvariantCulture) : " ";
                                        }
                                        else if (currentValuePortions[j] is string[])
                                        {
                                            string[] arr = currentValuePortions[j] as string[];
                                            value = (i < arr.Length) ? arr[i] : " ";
                                        }
                                        else
                                        {
                                            str = String.Format(Strings.ExportErrorInvalidValues, chnls[j].Name, section, testName);
                                            Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.THROW_EXCEPTION, Logging.LogLevel.LOG_LEVEL_DETAIL, str);
                                            if (jj < outputChannelsByRows.Count)
                                                Core.Instance.Tracker.ReportItemResult(outputChannelsByRows[jj], str, Calculation.Tracker.ContextResult.Failed);
                                            else
                                                Core.Instance.Tracker.ReportItemResult(testValue, str, Calculation.Tracker.ContextResult.Failed);
                                            exitCode = ConsoleExitCode.ExportDatGeneralDataError;
                                            return str;
                                        }
                                        // %SectionName% is replaced in predefined values here.
                                        // This also covers Constant columns, whose text is not
                                        // replaced when it is built, because their
                                        // IsSectionSpecific is always false.
                                        if (jj < predefinedColumns.Count)
                                        {
                                            str = value;
                                            if (str.Contains("%SectionName%"))
                                                str = str.Replace("%SectionName%", section);
                                            value = str;
                                        }
                                        j++;
                                    }

                                    vectorValue += value;
                                    // No tab after the last column, matching the two header lines.
                                    if (jj < predefinedColumns.Count + chnls.Count - 1)
                                        vectorValue += "\t";
                                }

                                outFileStream.WriteLine(vectorValue);
                            }
                            i1 += numOfValuesInCycle;

                            // A console signal stops after the current chunk. The rows written so
                            // far stay in the file, which is then flushed, closed and reported
                            // like a finished one.
                            if (exitSignal) break;
                        }
                        // An early return or an exception leaves the file to the finally below,
                        // which closes it with what was written so far.
                        outFileStream.Flush();
                        outFileStream.Close();

                        //dump channel values
                        for (int jj = 0; jj < outputChannelsByRows.Count; ++jj)
                        {
                            staticDatFileHeaderChnl = outputChannelsByRows[jj];
                            columnName = String.Format("DatFileHeaderCol{0}", jj);
                            fileContextUri = String.Format("/[Test]{0}/[Section]{1}/[Channel]{2}", testName, section, columnName);
                            Core.Instance.Tracker.Framework_SetContext(fileContextUri, Calculation.Tracker.ContextType.ChannelImportExport, Calculation.Tracker.ContextResult.Ok);
                            Core.Instance.Tracker.DumpChannelValues(staticDatFileHeaderChnl, null, Calculation.Tracker.ContextResult.Undefined);
                        }

                        foreach (ChannelInfo ch in chnls)
                        {
                            if (ch.CSChannel != null && ch.CSChannel.DataType != ch.DBChannel.DataType)
                            {
                                ch.DBChannel.ContextDataType = ch.CSChannel.DataType;

                                Core.Instance.Tracker.ReportItemResult(ch.DBChannel, Strings.ExportTrackerChannelExported + "(" + ch.DBChannel.DataType.ToString() + " -> " + ch.CSChannel.DataType.ToString() + ")", Calculation.Tracker.ContextResult.Ok);
                            }
                            else
                            {
                                Core.Instance.Tracker.ReportItemResult(ch.DBChannel, Strings.ExportTrackerChannelExported, Calculation.Tracker.ContextResult.Ok);
                            }
                            Core.Instance.Tracker.ReportItemProperty(ch.DBChannel, Calculation.Tracker.ChannelPropertyType.Exported, null, Calculation.Tracker.ContextResult.Ok, null);
                        }

                        // After a signal, the sections that remain get no file.
                        if (exitSignal) break;

                    }
                }
                // Missing channels are joined as "A:x; B:y; " and reported as a dialog-type log
                // message and a warning on the test; the export still ends with Ok or Interrupted.
                if (missingDatChannels.Count > 0)
                {
                    str = string.Empty;
                    foreach (string missingCh in missingDatChannels)
                    {
                        str += missingCh + "; ";
                    }
                    str = String.Format(Strings.ExporterWarningMissingChannels, str);
                    Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.DIALOG, Logging.LogLevel.LOG_LEVEL_DETAIL, str);
                    Core.Instance.Tracker.ReportItemResult(testValue, str, Calculation.Tracker.ContextResult.Warning);
                }
                // Interrupted is returned with an empty message, so callers must check exitCode to
                // tell a stopped export from a complete one.
                exitCode = exitSignal ? ConsoleExitCode.Interrupted : ConsoleExitCode.Ok;
                return string.Empty;
            }

            catch (Exception ex)
            {
                // Any exception not handled inside, including one raised while opening a file,
                // ends the whole export with GeneralError and returns the message with its stack
                // trace.
                string st = String.Format(Strings.UnknownErrorOccurredGetStackTrace, ex.Message, ex.StackTrace);
                Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.ERROR_MESSAGES, Logging.LogLevel.LOG_LEVEL_DETAIL, st);
                Core.Instance.Tracker.ReportItemResult(testValue, st, Calculation.Tracker.ContextResult.Failed);
                exitCode = ConsoleExitCode.GeneralError;
                return st;
            }
            finally
            {
                // Closes the last writer opened. For sections already closed above, the writer is
                // simply closed a second time.
                if (outFileStream != null)
                    outFileStream.Close();
            }
        }

        /// <summary>
        /// Converts numOfValuesInPortion values of chnlInfo.DBChannel, starting at currentIndex,
        /// into an array of text and appends it to values; chnl is only the item that failures are
        /// reported against. It returns false after logging and reporting a conversion failure or
        /// exception, and adds nothing in that case.
        /// </summary>
        private bool AddValuesForNextChannel(Channel chnl, List<Object> values, String sectName, ChannelInfo chnlInfo,
            int currentIndex, int numOfValuesInPortion)
        {
            try
            {
                int numOfValues = numOfValuesInPortion;
                string outMessage;

                // Clamps the count to what the vector holds. For example, size 2500 with index
                // 2000 and a portion of 1000 reads 500 values, and an index at or past the end
                // reads 0.
                if (currentIndex + numOfValuesInPortion > chnlInfo.DBChannel.Vector.Size)
                    numOfValues = Math.Max(0, chnlInfo.DBChannel.Vector.Size - currentIndex);

                object arraySourceInstance = chnlInfo.DBChannel.Vector.GetSubArrayAsObject(currentIndex, numOfValues);

                // Values are first converted to the type of the configured target channel, or to
                // the source's own type when there is none, so the text reflects the target type.
                DataType csDataType = (chnlInfo.CSChannel == null) ? chnlInfo.DBChannel.DataType : chnlInfo.CSChannel.DataType;
                object castedInstance;
                object convertedInstance;
                // A non-empty message from TypeCastServices.Convert means the conversion failed;
                // it is appended in parentheses to the invalid-values text.
                outMessage = TypeCastServices.Convert(arraySourceInstance, DataType.Null, out convertedInstance, csDataType, CultureInfo.InvariantCulture);
                if (!string.IsNullOrEmpty(outMessage))
                {
                    outMessage = String.Format(Strings.ExportErrorInvalidValues, chnlInfo.Name, sectName, testName) + " : (" + outMessage + ")";
                    Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.THROW_EXCEPTION, Logging.LogLevel.LOG_LEVEL_DETAIL, outMessage);
                    Core.Instance.Tracker.ReportItemResult(chnl, outMessage, Calculation.Tracker.ContextResult.Failed);
                    return false;
                }

                // The second conversion turns the typed values into strings, using the invariant
                // culture as the first one does.
                outMessage = TypeCastServices.Convert(convertedInstance, DataType.Null, out castedInstance, DataType.String, CultureInfo.InvariantCulture);
                if (!string.IsNullOrEmpty(outMessage))
                {
                    outMessage = String.Format(Strings.ExportErrorInvalidValues, chnlInfo.Name, sectName, testName) + " : (" + outMessage + ")";
                    Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.THROW_EXCEPTION, Logging.LogLevel.LOG_LEVEL_DETAIL, outMessage);
                    Core.Instance.Tracker.ReportItemResult(chnl, outMessage, Calculation.Tracker.ContextResult.Failed);
                    return false;
                }

                // The converted object is stored as returned; Export accepts only double[], int[],
                // bool[] or string[] portions and fails the export on anything else.
                values.Add(castedInstance);
            }
            catch (Exception ex)
            {
                string st = String.Format(Strings.UnknownErrorOccurredGetStackTrace, ex.Message, ex.StackTrace);
                Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.ERROR_MESSAGES, Logging.LogLevel.LOG_LEVEL_DETAIL, st);
                Core.Instance.Tracker.ReportItemResult(chnl, st, Calculation.Tracker.ContextResult.Failed);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds directory\test_section.dat. If Path.Combine throws, for example on characters it
        /// rejects, the error is logged and reported against the test and section and an empty
        /// string is returned, and opening a writer with that name then fails in Export's general
        /// error path.
        /// </summary>
        public static string GetFileNameForStreamWriter(string directory, string testName, string sectionName)
        {
            try
            {
                return Path.Combine(directory, testName + "_" + sectionName + ".dat");
            }
            catch (Exception ex)
            {
                string st = String.Format(Strings.UnknownErrorOccurredGetStackTrace, ex.Message, ex.StackTrace);
                Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.ERROR_MESSAGES, Logging.LogLevel.LOG_LEVEL_DETAIL, st);
                Core.Instance.Tracker.ReportItemResult(testName, sectionName, st, Calculation.Tracker.ContextResult.Failed);
                return string.Empty;
            }
        }

        /// <summary>
        /// Reads the predefined columns from the local ini file. General/NumberOfPreDefinedColumns
        /// gives the count n, and sections Column0 to Column{n-1} define Type, Name, Unit, Value
        /// and, for channel columns, Default. Returns an empty list when n is 0 or less, and null
        /// when any definition is missing or invalid, so one bad column drops all of them.
        /// </summary>
        private List<PredefinedColumnInfo> GetPredefinedColumns(String testName)
        {
            try
            {
                List<PredefinedColumnInfo> predefinedColumns = new List<PredefinedColumnInfo>();
                BRARANIX.LabCalc.Environment.Settings.IniFileAccessor ini1 = Core.Instance.ApplicationSettings.LocalIniFileAccessor;
                int predefinedColumnsCount = ini1.FileSettings.GetKey("General", "NumberOfPreDefinedColumns", 0);
                string[] sections = ini1.FileSettings.GetSections();
                if (predefinedColumnsCount <= 0)
                    return predefinedColumns;

                string key;
                int typeInt;
                PredefinedColType type;
                string value, dispName, unit;
                string sectionName = string.Empty;
                string channelName = string.Empty;
                bool IsSectionSpecific = false;
                // sectionName and channelName are declared outside the loop and keep earlier
                // values, but the PredefinedColumnInfo constructor blanks them for Constant
                // columns.
                for (int i = 0; i < predefinedColumnsCount; ++i)
                {
                    IsSectionSpecific = false;
                    key = "Column" + String.Format("{0}", i);
                    // Sections must be numbered from 0 without gaps; for example, a count of 3
                    // needs Column0, Column1 and Column2.
                    if (!sections.Contains(key))
                    {
                        Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.THROW_EXCEPTION, Logging.LogLevel.LOG_LEVEL_DETAIL,
                            String.Format(Strings.ExportErrorPreDefColNotFound, i));
                        return null;
                    }

                    // Type must be 1 (Constant) or 2 (Channel). A missing key reads as 0 and fails
                    // this check, and the raw text is read again for the message.
                    typeInt = ini1.FileSettings.GetKey(key, "Type", 0);
                    if (!Enum.IsDefined(typeof(PredefinedColType), typeInt))
                    {
                        string badType = ini1.FileSettings.GetKey(key, "Type", string.Empty);
                        string str = String.Format(Strings.ExportErrorPreDefColInvalidType, badType, i);
                        Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.THROW_EXCEPTION, Logging.LogLevel.LOG_LEVEL_DETAIL, str);
                        Core.Instance.Tracker.ReportItemResult(testName, str, Calculation.Tracker.ContextResult.Failed);
                        return null;
                    }
                    type = (PredefinedColType)typeInt;
                    dispName = ini1.FileSettings.GetKey(key, "Name", string.Empty);

                    // %TestName% is resolved here, once per test. %SectionName% is left for Export
                    // to resolve per section and only marks the column as section-specific.
                    dispName = dispName.Replace("%TestName%", testName);
                    if (dispName.Contains("%SectionName%"))
                    {
                        IsSectionSpecific = true;
                    }

                    unit = ini1.FileSettings.GetKey(key, "Unit", string.Empty);

                    value = ini1.FileSettings.GetKey(key, "Value", string.Empty);
                    // Every column needs a non-empty Value, even a Channel column, whose Value is
                    // the source reference.
                    if (value == string.Empty)
                    {
                        string str = String.Format(Strings.ExportErrorPreDefColInvalidVal, i);
                        Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.THROW_EXCEPTION, Logging.LogLevel.LOG_LEVEL_DETAIL, str);
                        Core.Instance.Tracker.ReportItemResult(testName, str, Calculation.Tracker.ContextResult.Failed);
                        return null;
                    }
                    value = value.Replace("%TestName%", testName);
                    if (value.Contains("%SectionName%"))
                    {
                        IsSectionSpecific = true;
                    }
                    // For Channel columns, Value names the source as "Section:Channel", split at
                    // the first colon; for example "Out:Temp" gives section "Out" and channel
                    // "Temp".
                    if (type == PredefinedColType.Channel)
                    {
                        int index = value.IndexOf(":");
                        if (index >= 0)
                        {
                            sectionName = value.Substring(0, index);
                            channelName = value.Substring(index + 1);
                        }
                        else
                        {
                            string str = String.Format(Strings.ExportErrorPreDefColInvalidChName, value, i);
                            Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.THROW_EXCEPTION, Logging.LogLevel.LOG_LEVEL_DETAIL, str);
                            Core.Instance.Tracker.ReportItemResult(testName, str, Calculation.Tracker.ContextResult.Failed);
                            return null;
                        }

                        // The Default key supplies the fallback text used when the channel is not
                        // found. It may be empty, and a %SectionName% in it also marks the column
                        // section-specific.
                        value = ini1.FileSettings.GetKey(key, "Default", string.Empty);
                        value = value.Replace("%TestName%", testName);
                        if (value.Contains("%SectionName%"))
                        {
                            IsSectionSpecific = true;
                        }
                    }
                    // Columns are added in ini order, so predefined column j in the file comes
                    // from section Column{j}.
                    predefinedColumns.Add(new PredefinedColumnInfo(type, value, dispName, unit, IsSectionSpecific, sectionName, channelName));
                }
                return predefinedColumns;
            }
            catch (Exception ex)
            {
                string st = String.Format(Strings.UnknownErrorOccurredGetStackTrace, ex.Message, ex.StackTrace);
                Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.ERROR_MESSAGES, Logging.LogLevel.LOG_LEVEL_DETAIL, st);
                Core.Instance.Tracker.ReportItemResult(testName, st, Calculation.Tracker.ContextResult.Failed);
                return null;
            }
        }

        /// <summary>
        /// One configured column. ColumnValue is the constant text or a Channel column's fallback,
        /// ColumnName and ColumnUnit feed the two header lines, and SectionName and ChannelName
        /// locate the source channel.
        /// </summary>
        private struct PredefinedColumnInfo
        {
            internal PredefinedColType ColumnType;
            internal string ColumnValue;
            internal string ColumnName;
            internal string ColumnUnit;
            internal Boolean IsSectionSpecific;
            internal string SectionName;
            internal string ChannelName;

            internal PredefinedColumnInfo(PredefinedColType colType, string colValue, string colName, string colUnit, Boolean isSectSpecific, string sectName, string chnlName)
            {
                this.ColumnType = colType;
                this.ColumnValue = colValue;
                this.ColumnName = colName;
                this.ColumnUnit = colUnit;
                // Constant columns are never section-specific and carry no source section or
                // channel, whatever was passed in.
                this.IsSectionSpecific = this.ColumnType == PredefinedColType.Constant ? false : isSectSpecific;
                this.SectionName = this.ColumnType == PredefinedColType.Constant ? string.Empty : sectName;
                this.ChannelName = this.ColumnType == PredefinedColType.Constant ? string.Empty : chnlName;
            }
        }

        /// <summary>
        /// Values match the integer Type key of a Column{n} ini section; Channel takes the value 2.
        /// </summary>
        private enum PredefinedColType : int
        {
            Constant = 1,
            Channel
        }

        /// <summary>
        /// Clears exitSignal, adds Handler to the delegate field and registers that field's
        /// delegate with the console. Each call adds Handler to the field again before registering.
        /// </summary>
        private void SetConsoleCtrlHandler()
        {
            exitSignal = false;
            _handler += new EventHandler(Handler);
            SetConsoleCtrlHandler(_handler, true);
        }

        /// <summary>
        /// Runs for any console control event. It logs the cancellation, sets exitSignal for Export
        /// to poll, and returns true to tell the console the event was handled.
        /// </summary>
        private bool Handler(CtrlType sig)
        {
            Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.ERROR_MESSAGES, Logging.LogLevel.LOG_LEVEL_DETAIL, Strings.ExitApplicationCancelledByUser);
            exitSignal = true;
            return true;
        }
    }



}
