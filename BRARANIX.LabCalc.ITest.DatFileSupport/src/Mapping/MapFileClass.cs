/*
 * Maps channel names between DAT files and LabCalc in both directions, using name and unit pairs
 * read from a mapping file. Each instance serves one test and optionally one mapping file. The
 * first resolve call loads and validates the file through MappingFileModel, and later calls search
 * the kept items. Failures are logged, reported to the tracker under the test name, and returned
 * as message strings with an exit code instead of being thrown.
 */
using System;
using System.Collections.Generic;

using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.Calculation.Tracker;


namespace BRARANIX.LabCalc.ITest.DatFileSupport.Mapping
{
    public class MapFileClass
    {
        /// <summary>
        /// Key under which every error and warning from this object is reported to the tracker.
        /// </summary>
        string testNameValue;
        string fileNameValue;
        /// <summary>
        /// Stays null until LoadItemsFromMapFile succeeds, and TryResolve treats null as not yet
        /// loaded, so a failed load is retried on the next resolve call.
        /// </summary>
        List<MapItem> mapItemsValue;

        /// <summary>
        /// True when no file was given, when items are not loaded yet, or when the file yielded no
        /// items, so it is also true before the first resolve.
        /// </summary>
        public bool IsEmpty => fileNameValue == null || mapItemsValue == null || !(mapItemsValue.Count > 0);

        public string FileName => fileNameValue;

        public MapFileClass(string testName, string fileName)
        {
            testNameValue = testName;
            fileNameValue = fileName;
            mapItemsValue = null;
        }

        /// <summary>
        /// Without a file name, TryResolve returns at once with res false and an empty message.
        /// </summary>
        public MapFileClass(string testName)
        {
            testNameValue = testName;
            fileNameValue = null;
            mapItemsValue = null;
        }

        /// <summary>
        /// Resolves datName to its LabCalc name and unit. The returned string is empty unless an
        /// error occurred, and res tells whether a mapping was applied.
        /// </summary>
        public string TryResolveForImport(string datName, ref string targetChannel, ref string targetUnit, out ConsoleExitCode exitCode, out bool res)
        {
            try
            {
                return TryResolve(datName, MappingMode.Import, ref targetChannel, ref targetUnit, out exitCode, out res);
            }
            catch (Exception e)
            {
                string message = string.Format(Strings.MappingErrorException, string.Empty, e.Message);

                Core.Instance.Logger.WriteLogMessage(LogMessageType.ComponentTesting, LogLevel.Detailed, message);
                Core.Instance.Tracker.ReportItemResult(testNameValue, message, ContextResult.Failed);

                exitCode = ConsoleExitCode.MappingError;

                res = false;
                return e.Message;
            }
        }

        /// <summary>
        /// Mirror of TryResolveForImport: resolves lcName by LabCalc name to the DAT name and unit,
        /// with the same return value, res and exception handling.
        /// </summary>
        public string TryResolveForExport(string lcName, ref string targetChannel, ref string targetUnit, out ConsoleExitCode exitCode, out bool res)
        {
            try
            {
                return TryResolve(lcName, MappingMode.Export, ref targetChannel, ref targetUnit, out exitCode, out res);
            }
            catch (Exception e)
            {
                string message = string.Format(Strings.MappingErrorException, string.Empty, e.Message);

                Core.Instance.Logger.WriteLogMessage(LogMessageType.ComponentTesting, LogLevel.Detailed, message);
                Core.Instance.Tracker.ReportItemResult(testNameValue, message, ContextResult.Failed);

                exitCode = ConsoleExitCode.MappingError;

                res = false;
                return e.Message;
            }
        }

        /// <summary>
        /// Checks that each LabCalc prefix before the first colon always pairs with the same DAT
        /// prefix. Returns true for an empty or not yet loaded mapping, and false on any exception.
        /// </summary>
        public bool IsSectionOneToOneMapping()
        {
            try
            {
                if (IsEmpty)
                    return true;

                Dictionary<string, string> dictList = new Dictionary<string, string>();

                foreach (MapItem item in mapItemsValue)
                {
                    // For example, "Eng:Speed" gives "Eng", while a name without a colon gives the
                    // empty prefix, so all such names share one key.
                    int ix = item.LabCalcName.IndexOf(":");
                    string lcPatternName = ix >= 0 ? item.LabCalcName.Substring(0, ix) : string.Empty;

                    ix = item.DatName.IndexOf(":");
                    string datPatternName = ix >= 0 ? item.DatName.Substring(0, ix) : string.Empty;

                    // The first item fixes the DAT prefix for its LabCalc prefix, and a later item
                    // pairing that LabCalc prefix with a different DAT prefix makes the result
                    // false. Different LabCalc prefixes may share one DAT prefix.
                    if (!dictList.ContainsKey(lcPatternName))
                    {
                        dictList.Add(lcPatternName, datPatternName);
                    }
                    else if (dictList[lcPatternName] != datPatternName)
                        return false;
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Validates the file first and stops with MappingFileLoadError on a validation message.
        /// Otherwise it loads the file and copies its items, returning an empty string with
        /// Success, or the error message.
        /// </summary>
        public string LoadItemsFromMapFile(out ConsoleExitCode exitCode)
        {
            try
            {
                string message = MappingFileModel.ValidateMappingFile(fileNameValue, out string[] warnTexts);

                if (!string.IsNullOrEmpty(message))
                {
                    Core.Instance.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.Detailed, message);
                    Core.Instance.Tracker.ReportItemResult(testNameValue, message, ContextResult.Failed);

                    exitCode = ConsoleExitCode.MappingFileLoadError;

                    return message;

                }

                // Warnings are reported as failed tracker items but do not stop the load.
                if (warnTexts.Length > 0)
                {
                    foreach (string s in warnTexts)
                    {
                        Core.Instance.Logger.WriteLogMessage(LogMessageType.InputParameter, LogLevel.Detailed, s);
                        Core.Instance.Tracker.ReportItemResult(testNameValue, s, ContextResult.Failed);
                    }
                }

                MappingFileModel mappingFile = new MappingFileModel();
                message = mappingFile.Load(fileNameValue);

                if (!string.IsNullOrEmpty(message))
                {
                    Core.Instance.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.Detailed, message);
                    Core.Instance.Tracker.ReportItemResult(testNameValue, message, ContextResult.Failed);

                    exitCode = ConsoleExitCode.MappingFileLoadError;

                    return message;
                }

                // Replaces any items from an earlier load.
                mapItemsValue = new List<MapItem>(mappingFile.MappingItems);
                exitCode = ConsoleExitCode.Success;

                return string.Empty;
            }
            catch (Exception e)
            {
                string message = string.Format(Strings.MappingErrorException, string.Empty, e.Message);

                Core.Instance.Logger.WriteLogMessage(LogMessageType.ComponentTesting, LogLevel.Detailed, message);
                Core.Instance.Tracker.ReportItemResult(testNameValue, message, ContextResult.Failed);

                exitCode = ConsoleExitCode.MappingError;

                return message;
            }
        }

        /// <summary>
        /// Returns the first item whose DAT name (import) or LabCalc name (export) equals
        /// sourceName exactly. Returns NullItem when nothing matches, when the mode is neither, or
        /// when an exception is caught and reported.
        /// </summary>
        private MapItem GetMapItem(string sourceName, MappingMode mapDir)
        {
            try
            {
                if (sourceName == null || (mapDir != MappingMode.Import && mapDir != MappingMode.Export))
                    return MapItem.NullItem;

                // The search runs in file order, so with duplicate source names the earliest item
                // wins.
                foreach (MapItem item in mapItemsValue)
                {
                    if ((mapDir == MappingMode.Import && item.DatName == sourceName) || (mapDir == MappingMode.Export && item.LabCalcName == sourceName))
                    {
                        return item;
                    }
                }

                return MapItem.NullItem;
            }
            catch (Exception e)
            {
                string message = string.Format(Strings.MappingErrorException, string.Empty, e.Message);

                Core.Instance.Logger.WriteLogMessage(LogMessageType.ComponentTesting, LogLevel.Detailed, message);
                Core.Instance.Tracker.ReportItemResult(testNameValue, message, ContextResult.Failed);

                return MapItem.NullItem;
            }
        }

        /// <summary>
        /// Shared core of both public resolvers. On a hit it overwrites targetChannel and
        /// targetUnit from the item and sets res true. On a miss, targetChannel stays equal to
        /// sourceChannel and targetUnit is null.
        /// </summary>
        private string TryResolve(string sourceChannel, MappingMode mapDir, ref string targetChannel, ref string targetUnit, out ConsoleExitCode exitCode, out bool res)
        {
            try
            {
                exitCode = ConsoleExitCode.Success;

                // A null source or missing file name gives res false, exitCode Success and an
                // empty message, with the ref arguments left as passed.
                if (sourceChannel == null)
                {
                    res = false;
                    return string.Empty;
                }

                if (fileNameValue == null)
                {
                    res = false;
                    return string.Empty;
                }

                targetChannel = sourceChannel;
                targetUnit = null;

                // Any other mode passes the name through unchanged and counts as resolved.
                if (mapDir != MappingMode.Import && mapDir != MappingMode.Export)
                {
                    res = true;
                    return string.Empty;
                }

                string message;

                // Loads lazily on first use. The load's exitCode is passed out, and any load
                // message aborts with res false.
                if (mapItemsValue == null)
                {
                    message = LoadItemsFromMapFile(out exitCode);

                    if (message != string.Empty)
                    {
                        res = false;
                        return message;
                    }
                }

                MapItem item = GetMapItem(sourceChannel, mapDir);

                // Uses MapItem.Equals over the four name and unit fields, not reference identity.
                if (item.Equals(MapItem.NullItem))
                {
                    res = false;
                    return string.Empty;
                }

                // Example: an item with DAT name "n1", LabCalc name "Speed" and unit "rpm"
                // resolves an import of "n1" to "Speed" and "rpm".
                if (mapDir == MappingMode.Import)
                {
                    targetChannel = item.LabCalcName;
                    targetUnit = item.LabCalcUnit;
                }
                else
                {
                    targetChannel = item.DatName;
                    targetUnit = item.DatUnit;
                }

                res = true;
                return string.Empty;
            }
            catch (Exception e)
            {
                string message = string.Format(Strings.MappingErrorException, string.Empty, e.Message);

                Core.Instance.Logger.WriteLogMessage(LogMessageType.ComponentTesting, LogLevel.Detailed, message);
                Core.Instance.Tracker.ReportItemResult(testNameValue, message, ContextResult.Failed);

                exitCode = ConsoleExitCode.MappingError;

                res = false;
                return e.Message;
            }
        }
    }
}
