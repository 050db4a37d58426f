/*
 * Exports one test's channel data from the data model into dat files and a matching channel list,
 * driven by a dictionary of command-line arguments. Export checks the test and the unit provider,
 * then takes one of two paths. With a two-value slice descriptor, ExportTestSlice rewrites a row
 * range inside an existing dat file. Otherwise Export gathers sections and channels and resolves
 * target names and units through the map from InitializeMap. It builds a header from attribute
 * sections with GetHeaderString, and has DatFileWriter and WriteChannelsFile write the output.
 * Failures return as a message string plus a ConsoleExitCode, and every step reports to the shared
 * Core.Instance tracker and logger.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BRARANIX.LabCalc.Calculation;
using BRARANIX.LabCalc.Calculation.Tracker;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Settings;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.Environment.Utilities.Ini;
using BRARANIX.LabCalc.ITest.DatFileSupport.Import;
using BRARANIX.LabCalc.ITest.DatFileSupport.Mapping;
using BRARANIX.LabCalc.TestData.Cache;
using BRARANIX.LabCalc.TestData.DataModel;
using BRARANIX.LabCalc.TestData.Transformation.UnitProvider;
using Uri = BRARANIX.LabCalc.Environment.Settings.Constants.Uri;

namespace BRARANIX.LabCalc.TestData.Export.ITest
{
    /// <summary>
    /// Holds only static members, so no state lives between calls; everything an export needs
    /// travels through parameters and the shared Core.Instance services.
    /// </summary>
    public sealed class ExporterITest
    {
        /// <summary>
        /// Writes the per-calc-set channel list: header entries first, then each exported channel
        /// grouped by section, one tab-separated line each. The file is then copied into a support
        /// folder found through the registry and an ini file. header is the string built by
        /// GetHeaderString, and channelsInfo must already exclude attribute sections, because every
        /// entry left in it becomes a line.
        /// </summary>
        static void WriteChannelsFile(string instName, string calcSetName, string header, Dictionary<string, List<BRARANIX.LabCalc.ITest.DatFileSupport.Export.ChannelInfo>> channelsInfo)
        {
            // Example: instance "Inst1" and calc set "Run" give
            // <root>/Data/Inst1/iTestFIL/Run.wrpp under the deployment root folder.
            var filePath = Path.Combine(Deployment.PathToRootFolderLabCalc, "Data", instName, "iTestFIL", $"{calcSetName}.wrpp");
            var folder = Path.GetDirectoryName(filePath);
            // CreateDirectory does nothing when the folder already exists, so this is safe on
            // every run and is needed before the FileStream can open.
            Directory.CreateDirectory(folder);

            // FileMode.Create truncates an existing file, so each export replaces the previous
            // list instead of appending to it.
            using (var fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                // Encoding.Default is the system's default encoding, which on .NET Framework is
                // the ANSI code page, so non-ASCII names depend on the machine's settings.
                using (var streamWriter = new StreamWriter(fileStream, System.Text.Encoding.Default))
                {
                    // Header lines come from AppendLine and may end in a carriage return; only the
                    // name part before '=' is kept and trimmed, so the trailing character never
                    // reaches the output.
                    var lines = header.Split('\n');
                    foreach (var oneLine in lines)
                    {
                        var parameter = oneLine.Split('=');
                        // Lines without '=' (such as the empty string after the final newline)
                        // yield a single element and are skipped. Example: "Speed=12\t14" gives
                        // the line "Speed", two tabs, "11", a tab and an empty unit.
                        if (parameter.Length >= 2)
                        {
                            var name = parameter[0].Trim();
                            // Header entries carry no unit, so the last column is written empty
                            // and the type column is fixed at 11.
                            var line = string.Format("{0}\t\t11\t{1}", name, "");
                            streamWriter.WriteLine(line);
                        }
                    }

                    // Section order follows the dictionary's enumeration order, which for these
                    // inserts is the order in which Export added the sections.
                    foreach (var sectionName in channelsInfo.Keys)
                    {
                        foreach (var sectionInfo in channelsInfo[sectionName])
                        {
                            string line = "";
                            // The calc-set channel's data type wins when present; otherwise the
                            // data-model channel's type is used, which requires DBChannel to be
                            // non-null whenever CSChannel is null.
                            switch (sectionInfo.CSChannel?.DataType ?? sectionInfo.DBChannel.DataType)
                            {
                                // Int32, Date and Double channels share the type code 8; every
                                // other data type, including String, falls to code 11.
                                case DataType.Int32:
                                case DataType.Date:
                                case DataType.Double:
                                    line = string.Format("{0}\t\t8\t{1}", sectionInfo.Name, sectionInfo.Unit);
                                    streamWriter.WriteLine(line);
                                    break;
                                case DataType.String:
                                    // String and the default branch write the same line, so any
                                    // new DataType value is listed with code 11 until a case is
                                    // added for it.
                                    line = string.Format("{0}\t\t11\t{1}", sectionInfo.Name, sectionInfo.Unit);
                                    streamWriter.WriteLine(line);
                                    break;
                                default:
                                    line = string.Format("{0}\t\t11\t{1}", sectionInfo.Name, sectionInfo.Unit);
                                    streamWriter.WriteLine(line);
                                    break;
                            }
                        }
                    }
                }
            }

            // The copy step runs only when the write above left a file behind; any step below that
            // finds nothing simply skips the copy with no message.
            if (File.Exists(filePath))
            {
                // Looks up the install path in the native 64-bit registry view first;
                // Registry.GetValue returns null when the key or value is missing, which the
                // emptiness test handles.
                var iniFilePath = (string)Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\BRARANIX\iTest", "InstallPath", null);
                if (string.IsNullOrEmpty(iniFilePath))
                {
                    // The second lookup uses the Wow6432Node view, where values written by 32-bit
                    // installers land on 64-bit Windows.
                    iniFilePath = (string)Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Wow6432Node\BRARANIX\iTest", "InstallPath", null);
                }

                if (!string.IsNullOrEmpty(iniFilePath))
                {
                    iniFilePath = Path.Combine(iniFilePath, "config.ini");
                    if (File.Exists(iniFilePath))
                    {
                        var iniFile = new IniFile(iniFilePath);
                        // The support folder comes from the ini key, with string.Empty as default
                        // so a missing key behaves like an empty one.
                        var path = iniFile.GetKey("BRARANIX", "SupportDir", string.Empty);
                        if (!string.IsNullOrEmpty(path) && Directory.Exists(path))
                        {
                            var destDir = Path.Combine(path, "WebReports");
                            // CreateDirectory would tolerate an existing folder anyway; the check
                            // only avoids the call.
                            if (!Directory.Exists(destDir))
                            {
                                Directory.CreateDirectory(destDir);
                            }

                            var destFilePath = Path.Combine(destDir, "LabCalc.wrpp");
                            // The copy overwrites any earlier file, so the support folder holds
                            // just the most recent calc set's list under the fixed name
                            // LabCalc.wrpp.
                            File.Copy(filePath, destFilePath, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Public shared encoding that callers can pass as the encoding argument; it is the same
        /// system default that WriteChannelsFile uses for its own output.
        /// </summary>
        public static readonly Encoding EncodingDefault = System.Text.Encoding.Default;

        /// <summary>
        /// Runs the whole export and returns a message: an error text on failure, or, on the normal
        /// path, whatever the writer returned (string.Empty when it reported nothing). exitCode
        /// carries the machine-readable result. arguments must contain every key read below.
        /// outputChannels lists requested section/channel pairs and is used for selection only when
        /// getAllChannels is false. Any unexpected exception is caught at the end and mapped to
        /// ExportFailedCode.
        /// </summary>
        public static string Export(IDictionary<string, string> arguments, OutputChannel[] outputChannels, bool getAllChannels, ITestDataAccessor accessor, Encoding encoding, out ConsoleExitCode exitCode)
        {
            // Declared outside the try so they can serve as out targets for TryResolveForExport
            // and GetDirective deep inside the channel loop.
            bool mapFileWasUsed;
            UnitConversionDirective directive;

            try
            {
                // Maps "Section:Channel" keys to the OutputChannel that requested them, so the
                // channel loop can later look up the unit the caller asked for.
                var extOutputChannelCandidates = new Dictionary<string, OutputChannel>();

                // The dictionary indexer throws when a key is absent, so a missing argument ends
                // up in the outer catch rather than producing a null.
                var fileName = arguments[Uri.KeyT];
                var testUri = arguments[Uri.KeyN];
                var mapFileName = arguments[Uri.KeyM];
                var tdbFile = arguments[Uri.KeyTdb];
                var udbFile = arguments[Uri.KeyUdb];
                var instName = arguments[Uri.KeyI];
                // testUri is turned into a test-level URI part; testUri itself is kept for tracker
                // messages and dat file naming.
                var testId = UriHandler.ConstructPart(Entity.Test, testUri);
                var sliceDescriptorParam = arguments[Uri.KeySlice];
                // Set to success early so that paths returning later only need to overwrite it on
                // failure; ExportTestSlice and InitializeMap reassign it through their own out
                // parameters.
                exitCode = ConsoleExitCode.SuccessCode;

                // Validate test URI
                var uri = new UriHandler(testId).CurrentUri;
                // GetInstanceByUri looks the test up through the accessor; a null result means the
                // test is unknown, and the export stops before anything is written.
                var testValue = (Test)DataModelBase.GetInstanceByUri(uri, accessor);
                if (testValue == null)
                {
                    var message = string.Format(Strings.ExportNotCollected_, typeof(Test).Name, uri);
                    Core.Instance.Logger.WriteLogMessage(BRARANIX.LabCalc.Environment.Logging.LogMessageType.InternalError, LogLevel.Call, message);
                    exitCode = ConsoleExitCode.FailedCode;
                    // Reported against the raw testUri string because no Test object exists to
                    // attach the result to.
                    Core.Instance.Tracker.ReportItemResult(testUri, message, ContextResult.Failed);
                    return message;
                }

                var startDate = DateTime.Now;
                // Ticks are kept so the duration can be computed in milliseconds at either exit
                // point of a successful export.
                long startTime = startDate.Ticks;

                Core.Instance.Tracker.ReportItemResult(testValue, Strings.ExportTrackerExportStarted, ContextResult.Ok);

                // The configured assembly path is read only to name the provider in messages;
                // Path.GetFileNameWithoutExtension turns "C:\x\Units.dll" into "Units".
                var unitProviderPath = Core.Instance.ApplicationSettings.SharedOptions[Uri.UnitTransformationAssemblyKey];
                var unitProviderName = Path.GetFileNameWithoutExtension(unitProviderPath);
                try
                {
                    // The value is never used; the read exists so that a failure to load the
                    // provider surfaces here as an exception and becomes
                    // LoadUnitProviderAssemblyFailedCode before any data is touched.
                    var provider = Core.Instance.UnitProvider.UDB;
                    var udbMessage = string.Format(Strings.TheInstance0IsConfiguredToUseUnitProvider1, instName, unitProviderName);
                    Core.Instance.Tracker.MessageInfo(udbMessage);
                    Core.Instance.Logger.WriteLogMessage(BRARANIX.LabCalc.Environment.Logging.LogMessageType.Info, LogLevel.Call, udbMessage);
                }
                catch (Exception ex)
                {
                    var errMessage = string.Format(Strings.CouldNotLoadUnitProviderAssembly_01, unitProviderPath, ex.Message);
                    Core.Instance.Tracker.MessageError(errMessage);
                    Core.Instance.Logger.WriteLogMessage(BRARANIX.LabCalc.Environment.Logging.LogMessageType.Error, LogLevel.Call, errMessage);
                    exitCode = ConsoleExitCode.LoadUnitProviderAssemblyFailedCode;
                    return errMessage;
                }

                // The initialization log is a list of (type, text) pairs; a null log means nothing
                // was recorded and the checks are skipped.
                var errors = Core.Instance.UnitProvider.InitializationLog;
                if (errors != null)
                {
                    var istErrors = false;
                    foreach (var err in errors)
                    {
                        // Every entry is prefixed with the provider name, e.g. "Units : table
                        // loaded".
                        string message = string.Format("{0} : {1}", unitProviderName, err.Item2);
                        switch (err.Item1)
                        {
                            // Info and Creation entries are logged and echoed to the tracker as
                            // info; they do not block the export.
                            case LogMessageType.Info:
                            case LogMessageType.Creation:
                                Core.Instance.Logger.WriteLogMessage(err.Item1, LogLevel.Call, message);
                                Core.Instance.Tracker.MessageInfo(message);
                                break;
                            case LogMessageType.Warning:
                                Core.Instance.Logger.WriteLogMessage(err.Item1, LogLevel.Call, message);
                                Core.Instance.Tracker.MessageWarning(message);
                                break;
                            // Error entries go to both logger and tracker and mark the run as
                            // failed once the loop ends, so every entry is still reported first.
                            case LogMessageType.Error:
                                Core.Instance.Logger.WriteLogMessage(err.Item1, LogLevel.Call, message);
                                Core.Instance.Tracker.MessageError(message);
                                istErrors = true;
                                break;
                            // InternalError entries are logged but not shown in the tracker, yet
                            // they still block the export just like Error entries.
                            case LogMessageType.InternalError:
                                Core.Instance.Logger.WriteLogMessage(err.Item1, LogLevel.Call, message);
                                istErrors = true;
                                break;
                            default:
                                break;
                        }
                    }

                    // Any error entry stops the export with FileFormatCode; warnings alone let it
                    // continue.
                    if (istErrors)
                    {
                        var message = string.Format(Strings.UnitProvider0WasInitializedWithErrors, unitProviderName);
                        Core.Instance.Tracker.MessageError(message);
                        Core.Instance.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.Call, message);
                        exitCode = ConsoleExitCode.FileFormatCode;
                        return message;
                    }
                }

                // Records the database files and instance on the test so the tracker report shows
                // where the data came from.
                Core.Instance.Tracker.ReportItemProperty(testValue, TestPropertyType.TestDBLocation, tdbFile);
                Core.Instance.Tracker.ReportItemProperty(testValue, TestPropertyType.UnitDBLocation, udbFile);
                Core.Instance.Tracker.ReportItemProperty(testValue, TestPropertyType.Instance, instName);

                var tool = new System.Text.StringBuilder();
                // Rebuilds a command-line text from the arguments in dictionary enumeration order,
                // each as a space, the Parameter's Name, a space and the value.
                foreach (var argument in arguments)
                {
                    Parameter option = new Parameter(argument.Key);
                    tool.Append(string.Format(" {0} {1}", option.Name, argument.Value));
                }
                Core.Instance.Tracker.ReportItemProperty(testValue, TestPropertyType.CommandLine, tool.ToString());

                // Define sections and channels for export
                var outputSections = new List<Section>();
                // Channels to export, grouped by their source section name; later turned into
                // ChannelInfo lists keyed by target section.
                var outputChannelsByNames = new Dictionary<string, List<Channel>>();
                // Holds each section's full channel collection, not just the exported ones; passed
                // to DatFileWriter, and filled only on first sight of a section.
                var sectionsToChnKeys = new Dictionary<string, ICollection<Channel>>();

                int[] slice = null;
                // The slice path is taken only when parsing returns no error and yields exactly
                // two values, read as start and end indices; otherwise the full export runs.
                if (string.IsNullOrEmpty(CommandLineHelpers.TryGetSliceDescriptorValuesFromParam(sliceDescriptorParam, out slice))
                    && slice != null && slice.Length == 2)
                {
                    // This branch needs the KeyCS argument as well, used only to name the calc set
                    // in an error message.
                    string calcsetFilePath = arguments[Uri.KeyCS];
                    // ExportTestSlice sets exitCode itself, overwriting the success code set
                    // above.
                    var error = ExportTestSlice(testValue, fileName, mapFileName, slice, calcsetFilePath, outputChannels, encoding, out exitCode);
                    if (!string.IsNullOrEmpty(error))
                    {
                        Core.Instance.Logger.WriteLogMessage(BRARANIX.LabCalc.Environment.Logging.LogMessageType.Error, LogLevel.Call, error);
                        Core.Instance.Tracker.ReportItemResult(testValue, error, ContextResult.Failed);
                        return error;
                    }

                    // save the test execution time
                    var endDate = DateTime.Now;
                    // Example: 25,000,000 elapsed ticks divided by TimeSpan.TicksPerMillisecond
                    // (10,000) gives 2500 ms.
                    var duration = (endDate.Ticks - startTime) / TimeSpan.TicksPerMillisecond;
                    Core.Instance.Tracker.ReportItemProperty(testValue, TestPropertyType.Duration, duration.ToString());

                    // Export with success
                    Core.Instance.Tracker.ReportItemResult(testValue, Strings.ExportTrackerExportFinished, ContextResult.Ok);
                    // Reaching this line means error is null or empty, so the caller gets that
                    // value back as the success result.
                    return error;
                }
                else
                {
                    // get sections for export
                    var sectsForExport = GetAttrSections(testValue);

                    // Selected-channel mode: only the requested channels are exported, plus, after
                    // this loop, every channel of the attribute sections.
                    if (!getAllChannels)
                    {
                        var numOutChh = outputChannels.Length;
                        for (int i = 0; i < numOutChh; i++)
                        {
                            // Section and channel names are matched with ==, so matching here is
                            // case-sensitive and takes the first section with that name.
                            var sectName = outputChannels[i].Section;
                            var chName = outputChannels[i].Channel;

                            Section sect = null;
                            foreach (var sec in testValue.Sections)
                            {
                                if (sec.Name == sectName)
                                {
                                    sect = sec;
                                    break;
                                }
                            }

                            // An unknown section only produces a warning; the remaining requested
                            // channels are still processed.
                            if (sect == null)
                            {
                                //  error
                                var errMsg = string.Format(Strings.ExportWarningSectionForChannelNotFound, sectName, chName, testValue.Name);
                                Core.Instance.Logger.WriteLogMessage(BRARANIX.LabCalc.Environment.Logging.LogMessageType.Warning, LogLevel.Call, errMsg);
                                Core.Instance.Tracker.ReportItemResult(testValue, string.Empty, errMsg, ContextResult.Warning);
                                continue;
                            }

                            Channel channel = null;
                            try
                            {
                                // On a match the channel is recorded as a candidate under
                                // "Section:Channel", using the names from the data model rather
                                // than the request.
                                foreach (var ch in sect.Channels)
                                {
                                    if (ch.Name == chName)
                                    {
                                        channel = ch;
                                        var extChName = channel.Section.Name + ":" + channel.Name;
                                        extOutputChannelCandidates[extChName] = outputChannels[i];
                                        break;
                                    }
                                }

                            }
                            catch (Exception ex)
                            {
                                //  error
                                var errMsg = string.Format(Strings.CouldNotExportChannel, sect.Name, channel.Name, ex.Message);
                                Core.Instance.Logger.WriteLogMessage(BRARANIX.LabCalc.Environment.Logging.LogMessageType.Warning, LogLevel.Call, errMsg);
                                Core.Instance.Tracker.ReportItemResult(testValue.Name, sect.Name, chName, errMsg, ContextResult.Warning);
                                continue;
                            }

                            // An unknown channel is skipped with a warning, so requests for
                            // nonexistent channels never stop the export.
                            if (channel == null)
                            {
                                //  error
                                var errMsg = string.Format(Strings.ExportWarningChannelInSectionNotFound, chName, sectName, testValue.Name);
                                Core.Instance.Logger.WriteLogMessage(BRARANIX.LabCalc.Environment.Logging.LogMessageType.Warning, LogLevel.Call, errMsg);
                                Core.Instance.Tracker.ReportItemResult(testValue.Name, sect.Name, chName, errMsg, ContextResult.Warning);
                                continue;
                            }


                            try
                            {
                                if (channel.Vector == null)
                                {
                                    channel = new Channel((Array)null);
                                    var extChName = channel.Section.Name + ":" + channel.Name;
                                    extOutputChannelCandidates[extChName] = outputChannels[i];
                                }

                                // A channel with no values is still exported; the warning only
                                // flags it in the log and tracker.
                                if (channel.Vector.Size == 0)
                                {
                                    //  error
                                    var errMsg = string.Format(Strings.ExportWarningChannelHasNoValues, chName, sectName, testValue.Name);
                                    Core.Instance.Logger.WriteLogMessage(BRARANIX.LabCalc.Environment.Logging.LogMessageType.Warning, LogLevel.Call, errMsg);
                                    Core.Instance.Tracker.ReportItemResult(testValue.Name, sect.Name, chName, errMsg, ContextResult.Warning);
                                }

                            }
                            catch (Exception ex)
                            {
                                //  error
                                var errMsg = string.Format(Strings.ErrorReadVectorStacktrace, chName, ex.Message);
                                Core.Instance.Logger.WriteLogMessage(BRARANIX.LabCalc.Environment.Logging.LogMessageType.Error, LogLevel.Call, errMsg);
                                Core.Instance.Tracker.ReportItemResult(testValue.Name, sect.Name, chName, errMsg, ContextResult.Failed);
                            }

                            // add section to export collection
                            if (!outputSections.Contains(sect))
                            {
                                // Keeps first-seen order and avoids duplicates when several
                                // requested channels share a section.
                                outputSections.Add(sect);
                            }

                            // add all channel for writing index information
                            if (!sectionsToChnKeys.ContainsKey(sectName))
                            {
                                // Keyed by the requested section name, which equals sect.Name
                                // because of the exact match above.
                                sectionsToChnKeys.Add(sectName, sect.Channels);
                            }

                            // add channel to export collection
                            if (outputChannelsByNames.Keys.Contains(sect.Name))
                            {
                                // A channel requested twice is added twice here; nothing in this
                                // loop removes duplicates.
                                var section = outputChannelsByNames[sect.Name];
                                section.Add(channel);
                            }
                            else
                            {
                                outputChannelsByNames.Add(sect.Name, new List<Channel>() { channel });
                            }
                        }

                        // Now add attributed channels
                        foreach (var section in testValue.Sections)
                        {
                            // Attribute sections are named in the local ini file; their channels
                            // are exported in full whether or not any of them were requested.
                            if (Array.IndexOf(sectsForExport, section.Name) >= 0)
                            {
                                //add attributed sections
                                Section sect = null;
                                foreach (var sec in testValue.Sections)
                                {
                                    if (sec.Name == section.Name)
                                    {
                                        sect = sec;
                                        break;
                                    }
                                }

                                // The inner search returns the first section with this name, so
                                // sect is non-null whenever the outer section matched.
                                if (sect != null)
                                {
                                    if (!outputSections.Contains(sect))
                                    {
                                        outputSections.Add(sect);
                                    }


                                    // Creates the list only if no requested channel from this
                                    // section was already added.
                                    if (!outputChannelsByNames.ContainsKey(sect.Name))
                                    {
                                        outputChannelsByNames.Add(sect.Name, new List<Channel>());
                                    }

                                    List<Channel> outChannels = outputChannelsByNames[section.Name];
                                    foreach (var ch in sect.Channels)
                                    {
                                        // Channels already present, by name, are not added again,
                                        // so a requested attribute channel appears once.
                                        if (!outChannels.Any((Channel c) => { return c.Name == ch.Name; }))
                                        {
                                            outChannels.Add(ch);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // All-channels mode takes every section and every channel of the test in
                        // data-model order.
                        foreach (var section in testValue.Sections)
                        {
                            //add all sections
                            outputSections.Add(section);
                            // Add throws on a duplicate section name; the outer catch would then
                            // turn it into ExportFailedCode.
                            outputChannelsByNames.Add(section.Name, new List<Channel>());
                            foreach (var ch in section.Channels)
                            {
                                outputChannelsByNames[section.Name].Add(ch);
                            }

                            if (!sectionsToChnKeys.ContainsKey(section.Name))
                            {
                                sectionsToChnKeys.Add(section.Name, section.Channels);
                            }
                        }
                    }

                    // Recognize export channels
                    var datFileChannelsInfo = new Dictionary<string, List<BRARANIX.LabCalc.ITest.DatFileSupport.Export.ChannelInfo>>();
                    MapFileClass mapFile = null;
                    // InitializeMap always hands back a usable map object (empty when no file is
                    // given or found), which is why later calls can use mapFile without a null
                    // check.
                    var error = InitializeMap(mapFileName, testValue, out mapFile, out exitCode);
                    if (!string.IsNullOrEmpty(error))
                    {
                        return error;
                    }

                    // Turns the selected channels into ChannelInfo entries keyed by target
                    // section, resolving names and units on the way; attribute sections and
                    // ordinary sections are handled differently.
                    foreach (var section in outputSections)
                    {
                        if (outputChannelsByNames.ContainsKey(section.Name))
                        {
                            Core.Instance.Tracker.ReportItemResult(section, Strings.ExportTrackerSectionExported, ContextResult.Ok);
                            var outputChannel = outputChannelsByNames[section.Name];
                            // Attribute-section channels keep their source names and units here;
                            // their final names are resolved later in GetHeaderString when the
                            // header is built.
                            if (Array.IndexOf(sectsForExport, section.Name) >= 0)
                            {
                                // attribute section, channel name will be chanhged after
                                var allDatFiles = new List<string>();
                                // Collects the names of all non-attribute sections, whose dat
                                // files will carry the attribute values in their header.
                                foreach (var s in outputSections)
                                {
                                    if (!sectsForExport.Contains(s.Name))
                                    {
                                        allDatFiles.Add(s.Name);
                                    }
                                }
                                // testUri is passed as the test name for building dat file names,
                                // unlike the ordinary branch, which uses testValue.Name.
                                var testAttrFileNames = GetFileNamesForDatFiles(fileName, testUri, allDatFiles);
                                // GetFileNamesForDatFiles returns null after an internal error, so
                                // both null and an empty list lead to the "no dat files" warning.
                                if (testAttrFileNames != null && testAttrFileNames.Count > 0)
                                {
                                    foreach (var testDatFile in testAttrFileNames)
                                    {
                                        Core.Instance.Tracker.ReportItemProperty(section, SectionPropertyType.File, testDatFile, ContextResult.Warning);
                                    }
                                }
                                else
                                {
                                    Core.Instance.Tracker.ReportItemProperty(section, SectionPropertyType.File, null, ContextResult.Warning, "No dat files detected for test export");
                                }

                                for (int i = 0; i < outputChannel.Count; i++)
                                {
                                    var ch = outputChannel[i];
                                    if (!datFileChannelsInfo.ContainsKey(section.Name))
                                    {
                                        datFileChannelsInfo.Add(section.Name, new List<BRARANIX.LabCalc.ITest.DatFileSupport.Export.ChannelInfo>());
                                    }

                                    // Finds the matching request, if any, case-insensitively; null
                                    // when the channel was not requested, as with attribute
                                    // channels added in full or in all-channels mode.
                                    var curOutChh = GetChannelId(testUri, section.Name, ch.Name, outputChannels);

                                    datFileChannelsInfo[section.Name].Add(new BRARANIX.LabCalc.ITest.DatFileSupport.Export.ChannelInfo(ch.Name, ch.Unit, ch, curOutChh));
                                }
                            }
                            else
                            {
                                // dat names
                                var mappedSections = GetNamesOfMappedSectionsForSection(testUri, section.Name, outputChannel, mapFile);
                                // Lists the dat files this section's channels will land in, after
                                // mapping; this only feeds the tracker, not the writer.
                                if (mappedSections != null && mappedSections.Count > 0)
                                {
                                    foreach (var mappedSect in mappedSections)
                                    {
                                        var testDatFile = DatFileWriter.GetFileNameForStreamWriter(fileName, testValue.Name, mappedSect);
                                        Core.Instance.Tracker.ReportItemProperty(section, SectionPropertyType.File, testDatFile, ContextResult.Warning);
                                    }
                                }
                                else
                                {
                                    Core.Instance.Tracker.ReportItemProperty(section, SectionPropertyType.File, null, ContextResult.Warning, "No files detected for channels exported from the section");
                                }

                                for (int i = 0; i < outputChannel.Count; i++)
                                {
                                    var ch = outputChannel[i];
                                    Core.Instance.Tracker.ReportItemProperty(ch, ChannelPropertyType.SourceUnit, ch.Unit, ContextResult.Ok);
                                    Core.Instance.Tracker.ReportItemProperty(ch, ChannelPropertyType.ChannelDataType, ch.DataType.ToString(), ContextResult.Ok);
                                    Core.Instance.Tracker.ReportItemProperty(ch, ChannelPropertyType.SourceName, ch.Name, ContextResult.Ok);

                                    //resolve names 
                                    var mappedSectName = section.Name;
                                    // The lookup key is "Section:Channel" from the data model,
                                    // e.g. "Engine:Speed".
                                    var mappedChName = ch.Name;
                                    var extName = mappedSectName + ":" + mappedChName;
                                    string targetUnitName = null;

                                    // mappedChName and targetUnitName are passed by ref, so on
                                    // return they hold the mapped name and unit when the map has
                                    // an entry.
                                    var error_resolve = mapFile.TryResolveForExport(extName, ref mappedChName, ref targetUnitName, out exitCode, out mapFileWasUsed);
                                    // A resolution error stops the whole export at once; channels
                                    // and files not yet handled are not written.
                                    if (!string.IsNullOrEmpty(error_resolve))
                                    {
                                        Core.Instance.Tracker.ReportItemResult(testValue.Name, null, extName, string.Format(Strings.ExportErrorPropNameNotResolved, extName), ContextResult.Failed);
                                        return error_resolve;
                                    }

                                    try
                                    {
                                        // The target unit defaults to the channel's own unit and
                                        // is replaced by the requested unit when the channel was
                                        // requested; a request without a unit gives string.Empty.
                                        var curUnit = ch.Unit;
                                        if (extOutputChannelCandidates.ContainsKey(extName))
                                        {
                                            curUnit = extOutputChannelCandidates[extName].Unit != null ? extOutputChannelCandidates[extName].Unit : string.Empty;
                                        }
                                        Core.Instance.Tracker.ReportItemProperty(ch, ChannelPropertyType.TargetUnit, curUnit, ContextResult.Ok);

                                        // When the map applied, a result like "Out:Temp" moves the
                                        // channel into section "Out" under the name "Temp"; a
                                        // result without a colon keeps the source section.
                                        if (mapFileWasUsed)
                                        {
                                            var arr = mappedChName.Split(':');
                                            if (arr.Length > 1)
                                            {
                                                mappedSectName = arr[0];
                                                mappedChName = arr[1];
                                            }

                                            Core.Instance.Tracker.ReportItemProperty(ch, ChannelPropertyType.TargetName, mappedChName, ContextResult.Ok);
                                            Core.Instance.Tracker.ReportItemProperty(ch, ChannelPropertyType.UsedMapping, string.Format(Strings.SourceChannelName0WasMappedTo1UsingMappingFile2, ch.Name, mappedChName, mapFile.FileName), ContextResult.Ok);

                                            // A unit from the map is reported as the mapped unit;
                                            // with no map unit the target unit falls back to
                                            // curUnit.
                                            if (targetUnitName != null)
                                            {
                                                Core.Instance.Tracker.ReportItemProperty(ch, ChannelPropertyType.UsedMapping, string.Format(Strings.TargetUnitName0WasMappedTo1UsingMappingFile2, curUnit, targetUnitName, mapFile.FileName), ContextResult.Ok);
                                                Core.Instance.Tracker.ReportItemProperty(ch, ChannelPropertyType.MappedTargetUnit, targetUnitName, ContextResult.Ok);
                                            }
                                            else
                                            {
                                                // Without a map unit, the target unit is curUnit,
                                                // the requested or source unit.
                                                targetUnitName = curUnit;
                                            }
                                        }
                                        else
                                        {
                                            Core.Instance.Tracker.ReportItemProperty(ch, ChannelPropertyType.TargetName, ch.Name, ContextResult.Ok);
                                            // Unmapped channels keep their source name, since
                                            // mappedChName was not changed, and use curUnit as the
                                            // target unit.
                                            targetUnitName = curUnit;
                                        }

                                        // A conversion directive is looked up only for non-string
                                        // channels whose source and target units are both set and
                                        // differ ignoring case; "degC" against "DEGC" is treated
                                        // as the same unit.
                                        if (ch.DataType != BRARANIX.LabCalc.TestData.DataModel.DataType.String && !string.IsNullOrEmpty(curUnit) && !string.IsNullOrEmpty(ch.Unit) && !ch.Unit.Equals(curUnit, StringComparison.InvariantCultureIgnoreCase))
                                        {
                                            // The directive's factor and offset are only reported
                                            // to the tracker here; no values are converted in this
                                            // method.
                                            var res = Core.Instance.UnitProvider.GetDirective(ch.Unit, curUnit, out directive);
                                            if (string.IsNullOrEmpty(res))
                                            {
                                                if (directive.CanConvert)
                                                {
                                                    Core.Instance.Tracker.ReportItemProperty(ch, ChannelPropertyType.UnitMultiplier, directive.Factor.ToString(), ContextResult.Ok);
                                                    Core.Instance.Tracker.ReportItemProperty(ch, ChannelPropertyType.UnitOffset, directive.Offset.ToString(), ContextResult.Ok);
                                                }
                                            }
                                            else
                                            {
                                                // A directive lookup failure is logged as an
                                                // internal error but does not stop the export of
                                                // this channel.
                                                Core.Instance.Logger.WriteLogMessage(LogMessageType.InternalError, LogLevel.Call, res);
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // An exception while working out units skips just this
                                        // channel, so it is left out of the dat file information.
                                        Core.Instance.Tracker.ReportItemResult(ch, ex.Message, ContextResult.Failed);
                                        continue;
                                    }

                                    // Grouping by the mapped section means channels from different
                                    // source sections can end up in the same target section and
                                    // file.
                                    if (!datFileChannelsInfo.ContainsKey(mappedSectName))
                                    {
                                        datFileChannelsInfo.Add(mappedSectName, new List<BRARANIX.LabCalc.ITest.DatFileSupport.Export.ChannelInfo>());
                                    }

                                    var curOutChh = GetChannelId(testUri, mappedSectName, ch.Name, outputChannels);
                                    // Each entry holds the target name and unit, the source
                                    // channel, and the matching request (possibly null).
                                    datFileChannelsInfo[mappedSectName].Add(new BRARANIX.LabCalc.ITest.DatFileSupport.Export.ChannelInfo(mappedChName, targetUnitName, ch, curOutChh));
                                }
                            }
                        }
                    }

                    // Now write files
                    var writer = new DatFileWriter(testValue.Name, datFileChannelsInfo, sectionsToChnKeys);

                    // The header must be built while the attribute sections are still in
                    // datFileChannelsInfo, because GetHeaderString reads their channels from it.
                    var header = string.Empty;
                    header = GetHeaderString(fileName, datFileChannelsInfo, sectsForExport, testValue.Name, mapFile);
                    // Attribute sections are then dropped so that neither the channel list below
                    // nor any later reading of this dictionary writes them as data columns.
                    foreach (var attrSection in sectsForExport)
                    {
                        if (datFileChannelsInfo.Keys.Contains(attrSection))
                        {
                            datFileChannelsInfo.Remove(attrSection);
                        }
                    }

                    // exitCode is overwritten with the writer's result.
                    error = writer.Export(instName, fileName, header, testValue, encoding, out exitCode);
                    // A non-empty writer message is only printed; the channel list is still
                    // written and the export is still reported as finished, with the message
                    // returned to the caller.
                    if (error != string.Empty)
                    {
                        Console.WriteLine(error);
                    }

                    // Create LabCalc.wrpp
                    var calcsetFile = Path.GetFileNameWithoutExtension(arguments[Uri.KeyCS]);
                    // The channel list is named after the calc set file from the KeyCS argument,
                    // e.g. "C:\sets\Run.cs" gives "Run".
                    WriteChannelsFile(instName, calcsetFile, header, datFileChannelsInfo);

                    // save the test execution time
                    var endDatee = DateTime.Now;
                    var durat = (endDatee.Ticks - startTime) / TimeSpan.TicksPerMillisecond;
                    Core.Instance.Tracker.ReportItemProperty(testValue, TestPropertyType.Duration, durat.ToString());

                    // Export with success
                    Core.Instance.Tracker.ReportItemResult(testValue, Strings.ExportTrackerExportFinished, ContextResult.Ok);
                    // Returns the writer's message, so a caller sees string.Empty for a clean
                    // export.
                    return error;
                }
            }
            catch (Exception ex)
            {
                // Any exception thrown in the body ends here with its message and stack trace
                // logged and ExportFailedCode returned; only ex.Message goes back to the caller.
                var msg = string.Format(Strings.UnknownErrorOccurredGetStackTrace, ex.Message, ex.StackTrace);
                Core.Instance.Logger.WriteLogMessage(BRARANIX.LabCalc.Environment.Logging.LogMessageType.InternalError, LogLevel.Call, msg);
                Core.Instance.Tracker.ReportItemResult(arguments[Uri.KeyN], msg, ContextResult.Failed);
                exitCode = ConsoleExitCode.ExportFailedCode;
                return ex.Message;
            }
        }

        /// <summary>
        /// Rewrites a range of rows in an existing dat file with the current values of the Slice
        /// section's output channels. It reads the range into a rows-by-columns string table and
        /// replaces the column of each channel it can match. The table is then written back and the
        /// reader closed. Input checks come first and each failure returns a message with its exit
        /// code.
        /// </summary>
        private static string ExportTestSlice(Test testValue, string fileName, string mapFileName, int[] sliceDescriptor, string calcsetFile, OutputChannel[] channels, Encoding encoding, out ConsoleExitCode exitCode)
        {
            var errmessage = string.Empty;

            // fileName may name a dat file or a folder; an empty or blank value is rejected before
            // any file access.
            if (string.IsNullOrWhiteSpace(fileName))
            {
                errmessage = Strings.FileNameCouldNotBeEmpty;
                exitCode = ConsoleExitCode.InvalidParamValueCode;
                Core.Instance.Logger.WriteLogMessage(BRARANIX.LabCalc.Environment.Logging.LogMessageType.Error, LogLevel.Call, errmessage);
                Core.Instance.Tracker.ReportItemResult(testValue, errmessage, ContextResult.Failed);
                return errmessage;
            }

            if (!File.Exists(fileName))
            {
                // A folder is accepted only if it holds exactly one *.dat file, which then becomes
                // the file to update; zero or several matches are rejected.
                if (Directory.Exists(fileName))
                {
                    var datFiles = Directory.GetFiles(fileName, "*.dat");
                    if (datFiles.Length != 1)
                    {
                        errmessage = string.Format(Strings.InvalidFilePath0, fileName);
                        exitCode = ConsoleExitCode.InvalidParamValueCode;
                        Core.Instance.Logger.WriteLogMessage(BRARANIX.LabCalc.Environment.Logging.LogMessageType.Error, LogLevel.Call, errmessage);
                        Core.Instance.Tracker.ReportItemResult(testValue, errmessage, ContextResult.Failed);
                        return errmessage;
                    }
                    else
                    {
                        fileName = datFiles[0];
                    }
                }
                else
                {
                    errmessage = string.Format(Strings.InvalidFilePath0, fileName);
                    exitCode = ConsoleExitCode.InvalidParamValueCode;
                    Core.Instance.Logger.WriteLogMessage(BRARANIX.LabCalc.Environment.Logging.LogMessageType.Error, LogLevel.Call, errmessage);
                    Core.Instance.Tracker.ReportItemResult(testValue, errmessage, ContextResult.Failed);
                    return errmessage;
                }

            }

            // Export has already checked for two values, but the check keeps this method valid on
            // its own.
            if (sliceDescriptor == null || sliceDescriptor.Length != 2)
            {
                errmessage = Strings.WrongSliceValues;
                exitCode = ConsoleExitCode.FileFormatCode;
                Core.Instance.Logger.WriteLogMessage(BRARANIX.LabCalc.Environment.Logging.LogMessageType.Error, LogLevel.Call, errmessage);
                Core.Instance.Tracker.ReportItemResult(testValue, errmessage, ContextResult.Failed);
                return errmessage;
            }

            var sliceStart = sliceDescriptor[0];
            var sliceEnd = sliceDescriptor[1];

            // The section is looked up by the fixed name "Slice"; the null check means a missing
            // section is an error rather than a crash, assuming the indexer returns null for
            // unknown names.
            var sliceSect = testValue.Sections["Slice"];
            if (sliceSect == null)
            {
                errmessage = Strings.CouldNOtUpdateValueSlice + " " + string.Format(Strings.NoSect0InTest1, "Slice", testValue.Name);
                exitCode = ConsoleExitCode.FileFormatCode;
                Core.Instance.Logger.WriteLogMessage(BRARANIX.LabCalc.Environment.Logging.LogMessageType.Error, LogLevel.Call, errmessage);
                Core.Instance.Tracker.ReportItemResult(testValue, errmessage, ContextResult.Failed);
                return errmessage;
            }

            // Only requested channels in the Slice section, matched ignoring case, are written.
            // The query is lazy and is run again at each Count and foreach, which is harmless
            // since channels is not changed here.
            var numOutChh = channels.Where((OutputChannel c) => { return c.Section.Equals("Slice", StringComparison.OrdinalIgnoreCase); });
            if (numOutChh == null || numOutChh.Count() <= 0)
            {
                errmessage = Strings.CouldNOtUpdateValueSlice + " " + string.Format(Strings.NoOutputChInSect0InCalcSet1, "Slice", System.IO.Path.GetFileName(calcsetFile));
                exitCode = ConsoleExitCode.FileFormatCode;
                Core.Instance.Logger.WriteLogMessage(BRARANIX.LabCalc.Environment.Logging.LogMessageType.Error, LogLevel.Call, errmessage);
                Core.Instance.Tracker.ReportItemResult(testValue, errmessage, ContextResult.Failed);
                return errmessage;
            }

            Core.Instance.Tracker.ReportItemProperty(sliceSect, SectionPropertyType.File, fileName, ContextResult.Ok);
            // The reader stays open until Terminate below, because the same reader both reads the
            // slice and writes it back.
            var sliceReader = new DatFileReader(fileName, encoding, 1000);
            // vectors receives the rows of the requested range as a two-dimensional string table,
            // one row per line and one column per dat channel.
            errmessage = sliceReader.GetValueSliceOfVectors(sliceStart, sliceEnd, out var vectors);
            if (!string.IsNullOrEmpty(errmessage))
            {
                exitCode = ConsoleExitCode.FileFormatCode;
                Core.Instance.Logger.WriteLogMessage(BRARANIX.LabCalc.Environment.Logging.LogMessageType.Error, LogLevel.Call, errmessage);
                Core.Instance.Tracker.ReportItemResult(testValue, errmessage, ContextResult.Failed);
                return errmessage;
            }

            // map
            MapFileClass mapFile = null;
            // The map is initialized only after the file is read, so a bad map extension fails
            // after reading but before anything is written.
            errmessage = InitializeMap(mapFileName, testValue, out mapFile, out exitCode);
            if (!string.IsNullOrEmpty(errmessage))
            {
                return errmessage;
            }

            foreach (var ch in numOutChh)
            {
                // datName starts as the requested channel name and targetUnitName as the requested
                // unit; the map may replace both.
                var datName = ch.Channel;
                var targetUnitName = ch.Unit;
                // Looks up the data-model channel through the request's section and channel names.
                var channel = testValue.Sections[ch.Section].Channels[ch.Channel];
                Core.Instance.Tracker.ReportItemProperty(channel, ChannelPropertyType.File, fileName, ContextResult.Ok);
                Core.Instance.Tracker.ReportItemProperty(channel, ChannelPropertyType.SourceName, channel.Name, ContextResult.Ok);
                Core.Instance.Tracker.ReportItemProperty(channel, ChannelPropertyType.SourceUnit, channel.Unit, ContextResult.Ok);
                Core.Instance.Tracker.ReportItemProperty(channel, ChannelPropertyType.ChannelDataType, channel.DataType.ToString(), ContextResult.Ok);
                // The lookup key is the request's ChannelIndentifier, not a "Section:Channel"
                // string built here.
                errmessage = mapFile.TryResolveForExport(ch.ChannelIndentifier, ref datName, ref targetUnitName, out exitCode, out bool mapFileWasUsed);
                if (!string.IsNullOrEmpty(errmessage))
                {
                    exitCode = ConsoleExitCode.FileFormatCode;
                    Core.Instance.Logger.WriteLogMessage(BRARANIX.LabCalc.Environment.Logging.LogMessageType.Error, LogLevel.Call, errmessage);
                    Core.Instance.Tracker.ReportItemResult(testValue, errmessage, ContextResult.Failed);
                    return errmessage;
                }

                // A mapped name like "Slice:Temp" is cut to "Temp" because dat columns are found
                // by channel name alone.
                var arr = datName.Split(':');
                if (arr.Length > 1)
                {
                    datName = arr[1];
                }
                Core.Instance.Tracker.ReportItemProperty(channel, ChannelPropertyType.TargetName, datName, ContextResult.Ok);
                Core.Instance.Tracker.ReportItemProperty(channel, ChannelPropertyType.UsedMapping, string.Format(Strings.SourceChannelName0WasMappedTo1UsingMappingFile2, channel.Name, datName, mapFile.FileName), ContextResult.Ok);

                // The column is found through the reader's vector info whose FindName accepts the
                // name; a channel with no matching column is skipped without a message.
                var vectorInfo = sliceReader.VectorInfos.Where((VectorInfo v) => v.FindName(datName)).FirstOrDefault();
                if (vectorInfo != null)
                {
                    // The data-model values for the same index range are taken, so the slice in
                    // memory and the slice read from the file line up row for row.
                    var subVector = channel.Vector.GetSubVector(sliceStart, sliceEnd);
                    Core.Instance.Tracker.ReportItemProperty(channel, ChannelPropertyType.TargetName, datName, ContextResult.Ok);
                    Core.Instance.Tracker.ReportItemProperty(channel, ChannelPropertyType.TargetUnit, vectorInfo.Unit, ContextResult.Ok);
                    // Unlike the full export, the target unit here is the unit of the dat column,
                    // and the values are actually converted.
                    if (channel.DataType != BRARANIX.LabCalc.TestData.DataModel.DataType.String && !string.IsNullOrEmpty(vectorInfo.Unit) && !string.IsNullOrEmpty(channel.Unit) && !channel.Unit.Equals(vectorInfo.Unit, StringComparison.InvariantCultureIgnoreCase))
                    {
                        var res = Core.Instance.UnitProvider.GetDirective(channel.Unit, vectorInfo.Unit, out var directive);
                        if (string.IsNullOrEmpty(res))
                        {
                            if (directive.CanConvert)
                            {
                                Core.Instance.Tracker.ReportItemProperty(channel, ChannelPropertyType.UnitMultiplier, directive.Factor.ToString(), ContextResult.Ok);
                                Core.Instance.Tracker.ReportItemProperty(channel, ChannelPropertyType.UnitOffset, directive.Offset.ToString(), ContextResult.Ok);

                                // Convert replaces subVector through its out parameter; a
                                // conversion error is reported on the channel but the values are
                                // still written below.
                                errmessage = directive.Convert(subVector, out subVector);
                                if (!string.IsNullOrEmpty(errmessage))
                                {
                                    Core.Instance.Tracker.ReportItemResult(channel, errmessage, ContextResult.Failed);
                                    Core.Instance.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.Call, errmessage);
                                }
                            }
                        }
                        else
                        {
                            Core.Instance.Logger.WriteLogMessage(LogMessageType.InternalError, LogLevel.Call, res);
                        }
                    }

                    var convertedValues = subVector.GetAsStrings();

                    // update vector
                    for (int j = 0; j < vectors.GetLength(0); j++)
                    {
                        // Every row of the table receives the matching converted value, so
                        // convertedValues needs at least as many entries as the slice has rows.
                        vectors[j, vectorInfo.ColumnId] = convertedValues[j];
                    }

                    // The message is built for the tracker only; errmessage is overwritten by the
                    // write-back result after the loop.
                    errmessage = string.Format(Strings.UpdValuesFinishedUpdated0ValsStartIndx1, vectors.GetLength(0), sliceStart);
                    Core.Instance.Tracker.DumpChannelValues(channel, null, ContextResult.Undefined);
                    Core.Instance.Tracker.ReportItemResult(channel, errmessage, ContextResult.Ok);
                }
            }

            // All channel columns are written back in one call starting at sliceStart, then the
            // reader is closed whether or not the write succeeded.
            errmessage = sliceReader.SetValueSliceOfVectors(sliceStart, vectors);
            sliceReader.Terminate();
            // A write-back failure returns FileFormatCode, although the tracker and logger record
            // it as Ok and Info.
            if (!string.IsNullOrEmpty(errmessage))
            {
                exitCode = ConsoleExitCode.FileFormatCode;
                Core.Instance.Tracker.ReportItemResult(testValue, errmessage, ContextResult.Ok);
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Info, LogLevel.Call, errmessage);
                return errmessage;
            }

            // The count reported is the number of requested Slice channels, including any skipped
            // because no column matched.
            errmessage = string.Format(Strings.UpdValSliceFinishedUpdated0VectStartIndx1, numOutChh.Count(), sliceStart);
            Core.Instance.Tracker.ReportItemResult(testValue, errmessage, ContextResult.Ok);
            Core.Instance.Logger.WriteLogMessage(LogMessageType.Info, LogLevel.Call, errmessage);

            exitCode = ConsoleExitCode.SuccessCode;
            // The empty string is the success signal that Export checks with string.IsNullOrEmpty.
            return string.Empty;
        }

        /// <summary>
        /// Loads the map file for name and unit resolution, or falls back to an empty map for the
        /// test. The only error returned is a wrong file extension (RenameInputFileFailedCode). A
        /// missing, empty or absent map file is just a warning and gives back an empty map with
        /// SuccessCode.
        /// </summary>
        private static string InitializeMap(string mapFilePath, Test testValue, out MapFileClass map, out ConsoleExitCode exitCode)
        {
            var errmessage = string.Empty;
            map = null;
            // A null or empty path means no mapping was asked for, and the empty map created at
            // the end is used.
            if (!string.IsNullOrEmpty(mapFilePath))
            {
                if (File.Exists(mapFilePath))
                {
                    // The extension check is case-sensitive, so "names.MAP" is rejected.
                    if (!mapFilePath.EndsWith(".map"))
                    {
                        errmessage = string.Format(Strings.MappingErrorInvalidFileExt, BRARANIX.LabCalc.Environment.Localizaton.Strings.Export);
                        Core.Instance.Tracker.ReportItemResult(testValue.Name, errmessage, ContextResult.Failed);
                        exitCode = ConsoleExitCode.RenameInputFileFailedCode;
                        return errmessage;
                    }

                    map = new MapFileClass(testValue.Name, mapFilePath);

                    // The exit code from loading is replaced by success on the next line, so load
                    // warnings never fail the export.
                    var warnings = map.LoadItemsFromMapFile(out exitCode);
                    exitCode = ConsoleExitCode.SuccessCode;
                    // A map with no entries is thrown away and replaced by the empty fallback
                    // below, after the warning is logged.
                    if (map.IsEmpty)
                    {
                        if (!string.IsNullOrEmpty(warnings))
                        {
                            warnings = string.Format(Strings.TrackerMapFileEmpty, mapFilePath);
                        }

                        Core.Instance.Logger.WriteLogMessage(LogMessageType.Warning, LogLevel.Call, warnings);
                        Core.Instance.Tracker.ReportItemProperty(testValue, TestPropertyType.File, mapFilePath, ContextResult.Warning, warnings);
                        map = null;
                    }
                    else
                    {
                        Core.Instance.Tracker.ReportItemProperty(testValue, TestPropertyType.File, mapFilePath, ContextResult.Ok, Strings.TrackerMapFile);
                    }
                }
                else
                {
                    // A path to a nonexistent file is only a warning; errmessage is not returned,
                    // so the method still reports success.
                    errmessage = string.Format(Strings.ImportWarningMapFileNotFound, mapFilePath);
                    Core.Instance.Logger.WriteLogMessage(LogMessageType.Warning, LogLevel.Call, errmessage);
                    Core.Instance.Tracker.ReportItemProperty(testValue, TestPropertyType.File, null, ContextResult.Warning, errmessage);
                }
            }

            // Callers depend on map being non-null after this point, since they call
            // TryResolveForExport without checking.
            if (map == null)
            {
                map = new MapFileClass(testValue.Name);
            }

            exitCode = ConsoleExitCode.SuccessCode;
            return string.Empty;
        }

        /// <summary>
        /// Builds the list of dat file names, without duplicates, that the given sections would be
        /// written to, using the writer's own naming rule. Returns null if naming throws, after
        /// logging and reporting the error.
        /// </summary>
        static List<string> GetFileNamesForDatFiles(string directory, string testName, List<string> sectNames)
        {
            try
            {
                var fileNames = new List<string>();
                foreach (var s in sectNames)
                {
                    var file = DatFileWriter.GetFileNameForStreamWriter(directory, testName, s);
                    // Several sections can map to one file name, so each name is listed once, in
                    // first-seen order.
                    if (!fileNames.Contains(file))
                    {
                        fileNames.Add(file);
                    }
                }

                return fileNames;
            }
            catch (Exception ex)
            {
                var msg = string.Format(Strings.UnknownErrorOccurredGetStackTrace, ex.Message, ex.StackTrace);
                Core.Instance.Logger.WriteLogMessage(BRARANIX.LabCalc.Environment.Logging.LogMessageType.InternalError, LogLevel.Call, msg);
                Core.Instance.Tracker.ReportItemResult(testName, msg, ContextResult.Failed);
                return null;
            }
        }

        /// <summary>
        /// Finds the target section names that a section's channels map to, so the caller can list
        /// the dat files this section feeds. Channels whose resolution fails are left out, and null
        /// is returned if an exception occurs.
        /// </summary>
        static List<string> GetNamesOfMappedSectionsForSection(string testName, string sectName, List<Channel> channelsInSection, MapFileClass mapFileValue)
        {
            string mappedSectName;
            string mappedChName;
            string targetUnitName;
            bool mapFileWasUsed;
            ConsoleExitCode exitCode;

            try
            {
                var sectNames = new List<string>();
                for (int i = 0; i < channelsInSection.Count; i++)
                {
                    var ch = channelsInSection[i];

                    // Each channel starts from its source section, name and unit, so an unmapped
                    // channel keeps its own section.
                    mappedSectName = sectName;
                    mappedChName = ch.Name;
                    targetUnitName = ch.Unit;

                    //resolve names against the map file
                    var error_resolve = mapFileValue.TryResolveForExport(sectName + ":" + ch.Name, ref mappedChName, ref targetUnitName, out exitCode, out mapFileWasUsed);
                    // Only an exact string.Empty counts as success here; a null result leaves the
                    // channel out.
                    if (error_resolve == string.Empty)
                    {
                        // Example: a mapped name "Out:Temp" gives target section "Out"; a name
                        // without a colon keeps sectName.
                        var eno = mappedChName.IndexOf(":");
                        if (eno >= 0)
                        {
                            mappedSectName = mappedChName.Substring(0, eno);
                        }

                        // Each target section is listed once, in first-seen order.
                        if (!sectNames.Contains(mappedSectName))
                        {
                            sectNames.Add(mappedSectName);
                        }
                    }
                }

                return sectNames;
            }
            catch (Exception ex)
            {
                var msg = string.Format(Strings.UnknownErrorOccurredGetStackTrace, ex.Message, ex.StackTrace);
                Core.Instance.Logger.WriteLogMessage(BRARANIX.LabCalc.Environment.Logging.LogMessageType.InternalError, LogLevel.Call, msg);
                Core.Instance.Tracker.ReportItemResult(testName, sectName, msg, ContextResult.Warning);
                return null;
            }
        }

        /// <summary>
        /// Returns the first requested OutputChannel whose section and channel names match,
        /// ignoring case; null when nothing matches, when an input is empty, or when there are no
        /// requests.
        /// </summary>
        static OutputChannel GetChannelId(string testName, string sectionName, string channelName, OutputChannel[] outputChannels)
        {
            try
            {
                if (string.IsNullOrEmpty(sectionName) || string.IsNullOrEmpty(channelName) || outputChannels == null || outputChannels.Length == 0)
                {
                    return null;
                }

                // A linear scan is enough because each exported channel calls this once.
                foreach (var ch in outputChannels)
                {
                    if (string.Equals(ch.Section, sectionName, StringComparison.OrdinalIgnoreCase) && string.Equals(ch.Channel, channelName, StringComparison.OrdinalIgnoreCase))
                    {
                        return ch;
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                var msg = string.Format(Strings.UnknownErrorOccurredGetStackTrace, ex.Message, ex.StackTrace);
                Core.Instance.Logger.WriteLogMessage(BRARANIX.LabCalc.Environment.Logging.LogMessageType.InternalError, LogLevel.Call, msg);
                Core.Instance.Tracker.ReportItemResult(testName, sectionName, msg, ContextResult.Warning);
                return null;
            }
        }

        /// <summary>
        /// Reads the attribute section names from the local ini key General\AttributesSection as a
        /// comma-separated list. An empty or missing value, or any error while reading, gives an
        /// empty array, which turns off all attribute handling.
        /// </summary>
        static string[] GetAttrSections(Test testValue)
        {
            try
            {
                var attrSectionsKey = "General\\AttributesSection";
                var allSections = Core.Instance.ApplicationSettings.LocalIniFileAccessor.ReadKey(attrSectionsKey);
                // Entries are not trimmed, so "Header, Info" gives "Header" and " Info" with a
                // leading space, which then matches no section.
                return string.IsNullOrEmpty(allSections) ? new string[0] : allSections.Split(',');
            }
            catch (Exception ex)
            {
                var msg = string.Format(Strings.UnknownErrorOccurredGetStackTrace, ex.Message, ex.StackTrace);
                Core.Instance.Logger.WriteLogMessage(BRARANIX.LabCalc.Environment.Logging.LogMessageType.InternalError, LogLevel.Call, msg);
                Core.Instance.Tracker.ReportItemResult(testValue, msg, ContextResult.Failed);
                return new string[0];
            }
        }

        /// <summary>
        /// Builds the header text from attribute-section channels. Each channel becomes one
        /// "name=values" line, with values separated by tabs. Returns string.Empty when there is
        /// nothing to write or when an exception occurs. A map resolution error ends the method
        /// early, and the resolver's message is returned in place of a header. Also reports each
        /// attribute channel's names, units and target files to the tracker.
        /// </summary>
        static string GetHeaderString(string directory, Dictionary<string, List<BRARANIX.LabCalc.ITest.DatFileSupport.Export.ChannelInfo>> chInfos, string[] attrSections, string testName, MapFileClass mapFileValue)
        {
            ConsoleExitCode exitCode;
            try
            {
                // No channel information or no attribute sections means no header lines at all.
                if (chInfos == null || chInfos.Keys.Count <= 0 || attrSections == null || attrSections.Length == 0)
                {
                    return string.Empty;
                }

                var header = new StringBuilder();
                string channelValuesToBeWritten;

                // Only sections named in attrSections produce lines; the others in chInfos are
                // used further down just to list target files.
                foreach (var sectionName in chInfos.Keys)
                {
                    if (Array.IndexOf(attrSections, sectionName) >= 0)
                    {
                        foreach (var channelInfo in chInfos[sectionName])
                        {
                            channelValuesToBeWritten = string.Empty;
                            // The data-model channel supplies the values; channelInfo supplies the
                            // name under which it is written.
                            var channel = channelInfo.DBChannel;
                            // Values are joined in index order. ToString follows the current
                            // culture, so a double 1.5 may be written as "1,5".
                            for (int i = 0; i < channel.Vector.Size; i++)
                            {
                                if (channel.Vector is Vector<double>)
                                {
                                    channelValuesToBeWritten += ((channel.Vector as Vector<double>)[i]).ToString();
                                }
                                else if (channel.Vector is Vector<int>)
                                {
                                    channelValuesToBeWritten += ((channel.Vector as Vector<int>)[i]).ToString();
                                }
                                else if (channel.Vector is Vector<bool>)
                                {
                                    channelValuesToBeWritten += ((channel.Vector as Vector<bool>)[i]).ToString();
                                }
                                else if (channel.Vector is Vector<string>)
                                {
                                    channelValuesToBeWritten += ((channel.Vector as Vector<string>)[i]);
                                }
                                else
                                {
                                    // Unsupported vector types add no value but still get a
                                    // separator, so a vector of three items yields two tabs and
                                    // empty fields.
                                    var attrError = string.Format(Strings.ExportWarningAttrType, channel.Name, sectionName, testName, channel.Vector.GetType());
                                    Core.Instance.Logger.WriteLogMessage(LogMessageType.Warning, LogLevel.Call, attrError);
                                    Core.Instance.Tracker.ReportItemResult(channel, attrError, ContextResult.Warning);
                                }

                                // Example: values 1.5 and 2 give "1.5\t2"; no tab follows the last
                                // value.
                                if (i < channel.Vector.Size - 1)
                                {
                                    channelValuesToBeWritten += "\t";
                                }
                            }

                            // channelInfo.Name is the source name here, because Export stored
                            // attribute channels under their original names.
                            var mappedChName = channelInfo.Name;
                            var chName = mappedChName;
                            // A null unit becomes "" so the comparisons below never deal with
                            // null.
                            var mappedUnitName = string.IsNullOrEmpty(channel.Unit) ? "" : channel.Unit;
                            var chUnitName = mappedUnitName;
                            if (mapFileValue != null)
                            {
                                var error_resolve = mapFileValue.TryResolveForExport(sectionName + ":" + chName, ref mappedChName, ref mappedUnitName, out exitCode, out var mapFileWasUsed);
                                if (error_resolve != string.Empty)
                                {
                                    Core.Instance.Tracker.ReportItemResult(testName, sectionName, channel.Name, string.Format(Strings.ExportErrorPropNameNotResolved, sectionName + ":" + channel.Name), ContextResult.Failed);
                                    return error_resolve;
                                }

                                // Empty mapping results fall back to the source name and unit, so
                                // a channel always keeps a name in the header.
                                if (string.IsNullOrEmpty(mappedChName)) { mappedChName = chName; }
                                if (string.IsNullOrEmpty(mappedUnitName)) { mappedUnitName = chUnitName; }
                            }

                            // A mapped name like "Info:Operator" is written as "Operator", since
                            // header keys carry no section.
                            var noEno = mappedChName.IndexOf(":");
                            if (noEno >= 0)
                            {
                                mappedChName = mappedChName.Substring(noEno + 1);
                            }

                            // AppendLine ends each entry with a newline, which WriteChannelsFile
                            // relies on when it splits the header back into lines.
                            header.AppendLine(mappedChName + "=" + channelValuesToBeWritten);

                            Core.Instance.Tracker.ReportItemProperty(channel, ChannelPropertyType.ChannelDataType, channel.DataType.ToString(), ContextResult.Ok);
                            Core.Instance.Tracker.ReportItemProperty(channel, ChannelPropertyType.SourceName, chName, ContextResult.Ok);
                            Core.Instance.Tracker.ReportItemProperty(channel, ChannelPropertyType.TargetName, mappedChName, ContextResult.Ok);
                            Core.Instance.Tracker.ReportItemProperty(channel, ChannelPropertyType.SourceUnit, chUnitName, ContextResult.Ok);
                            Core.Instance.Tracker.ReportItemProperty(channel, ChannelPropertyType.TargetUnit, mappedUnitName, ContextResult.Ok);
                            // The mapping note is written only when the final name differs from
                            // the source name.
                            if (chName != mappedChName && mappedChName != null)
                            {
                                Core.Instance.Tracker.ReportItemProperty(channel, ChannelPropertyType.UsedMapping, string.Format(Strings.SourceChannelName0WasMappedTo1UsingMappingFile2, chName, mappedChName, mapFileValue.FileName), ContextResult.Ok);
                            }

                            if (chUnitName != mappedUnitName && mappedUnitName != null)
                            {
                                Core.Instance.Tracker.ReportItemProperty(channel, ChannelPropertyType.UsedMapping, string.Format(Strings.TargetUnitName0WasMappedTo1UsingMappingFile2, chUnitName, mappedUnitName, mapFileValue.FileName), ContextResult.Ok);
                                Core.Instance.Tracker.ReportItemProperty(channel, ChannelPropertyType.MappedTargetUnit, mappedUnitName, ContextResult.Ok);
                            }

                            // Reported with a null value to show that header values are never
                            // unit-converted.
                            Core.Instance.Tracker.ReportItemProperty(channel, ChannelPropertyType.ChangedUnit, null, ContextResult.Ok);

                            // Recomputed for each channel: the dat files of all non-attribute
                            // sections, since each of them gets a copy of the header.
                            var allDatFiles = new List<string>();
                            foreach (var s in chInfos.Keys)
                            {
                                if (!attrSections.Contains(s))
                                {
                                    allDatFiles.Add(s);
                                }
                            }

                            var attrFileNames = GetFileNamesForDatFiles(directory, testName, allDatFiles);
                            foreach (var attrDatFile in attrFileNames)
                            {
                                Core.Instance.Tracker.ReportItemProperty(channel, ChannelPropertyType.File, attrDatFile, ContextResult.Ok, Strings.ExportTrackerPropertyExportedToDatFile);
                            }
                        }
                    }
                }

                // Lines follow the order of sections in chInfos, then the order of channels within
                // each section.
                return header.ToString();
            }
            catch (Exception ex)
            {
                var msg = string.Format(Strings.UnknownErrorOccurredGetStackTrace, ex.Message, ex.StackTrace);
                Core.Instance.Logger.WriteLogMessage(BRARANIX.LabCalc.Environment.Logging.LogMessageType.InternalError, LogLevel.Call, msg);
                Core.Instance.Tracker.ReportItemResult(testName, msg, ContextResult.Failed);
                return string.Empty;
            }
        }
    }
}
