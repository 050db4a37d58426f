/*
 * Reads semicolon-separated ASCII files and stores their columns as typed channels in the cache.
 * Import walks each file line by line, collecting rows that have a key in the first column as
 * definitions. A key ending in "Value" that contains "vector" makes CreateInstanceElements build
 * one channel per data column from the collected Name, Count, Type and Unit rows. Rows with an
 * empty first column then fill those channels element by element. After a file is read,
 * SaveToCache wraps its channels in a Test and a Section named from the uri row and attaches them
 * to Core.Instance.Cache.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.TestData.Cache;
using BRARANIX.LabCalc.TestData.DataModel;

namespace BRARANIX.LabCalc.TestData.Import.ASCII
{
    /// <summary>
    /// Import testcase files with CSV format.
    /// </summary>
    public class CSVImporter
    {
        /// <summary>
        /// Break process becouse state of application
        /// </summary>
        public static bool BreakProcess = false;

        /// <summary>
        /// Import all given files into the cache.
        /// </summary>
        /// <param name="sourceLoc">Paths of the files to import.</param>
        /// <param name="testName">Name of the test to save data under.</param>
        public string Import(IEnumerable<string> sourceLoc, string testName)
        {
            // A null list yields the not-found message. Problems in a file are only logged, so
            // apart from exceptions thrown by CreateInstanceElements, the method returns an empty
            // string.
            if (sourceLoc == null)
            {
                return string.Format(Strings.NotFoundFilesForImport_, string.Empty);
            }
            
            foreach (string file in sourceLoc)
            {
                // The flag is checked once before each file, so raising it stops before the next
                // file but does not interrupt the one being read.
                if (BreakProcess)
                {
                    break;
                }
                // Encoding.ASCII decodes any byte above 127 as '?'.
                using (StreamReader sr = new StreamReader(
                    new BufferedStream(File.Open(file, FileMode.Open, FileAccess.Read, FileShare.Read)), Encoding.ASCII))
                {
                    String line;
                    string error = string.Empty;
                    // This is the index of the element the current data row writes. It is
                    // incremented before use, so the first data row writes element 1, because
                    // element 0 is seeded from the Value row.
                    int firstRow = 0;
                    List<Channel> list = new List<Channel>();
                    // Holds the element count per channel from the Count row; a data cell may be
                    // written only at an index below it.
                    int[] rowCounts = new int[0];
                    // Stores definition rows by their first column; a repeated key replaces the
                    // earlier row.
                    Dictionary<string, string[]> tmp = new Dictionary<string, string[]>();
                    // Holds the column count of the previous line. Every line must match it, so
                    // the first line fixes the width for the whole file; for example, a 4-column
                    // line after a 3-column line logs NotMatchingFileImport_ and ends reading of
                    // this file.
                    int rowAdditionalLength = 0;
                    while ((line = sr.ReadLine()) != null)
                    {
                        string[] columnValue = line.Split(ConstantsImport.Splitter);
                        if (rowAdditionalLength != 0 && rowAdditionalLength != columnValue.Length)
                        {
                            error = string.Format(Strings.NotMatchingFileImport_, file, columnValue.Length, line, rowAdditionalLength);
                            Core.Instance.Logger.WriteLogMessage(LogMessageType.Unknown, LogLevel.Error, string.Format(Strings.ImportFailed_, file, error));
                            break;
                        }
                        rowAdditionalLength = columnValue.Length;
                        // This is a data row. Example with "VectorCount;3;2": ";2.5;7" sets
                        // firstRow to 1 and writes both channels, ";3.5;" sets it to 2 and writes
                        // only the first, and ";;9" sets it to 3, which is not below 2, so the
                        // file ends with an error. Data rows read before the vector Value row
                        // still advance firstRow but write nothing, because list is empty.
                        if (string.IsNullOrEmpty(columnValue[0]))
                        {
                            firstRow++;
                            bool rowOutOfRange = false;
                            for (int i = 0; i < list.Count; i++)
                            {
                                // Column i+1 belongs to channel i because column 0 holds the row
                                // key. An empty cell leaves the element at its default.
                                string value = columnValue[i + 1];
                                if (!string.IsNullOrEmpty(value))
                                {
                                    if (firstRow >= rowCounts[i])
                                    {
                                        rowOutOfRange = true;
                                        break;
                                    }
                                    Channel channel = list[i];
                                    // The cast must match the array type that
                                    // CreateInstanceElements chose for this channel. Unparsable
                                    // text stores 0 or false.
                                    switch (channel.Vector.ElementType)
                                    {
                                        case DataType.Boolean:
                                            ((TypedVectorBase<bool>)channel.Vector)[firstRow] = value.ToBooleanNullable();
                                            break;
                                        case DataType.Double:
                                            ((TypedVectorBase<Double>)channel.Vector)[firstRow] = value.ToDoubleNullable();
                                            break;
                                        case DataType.Int32:
                                            ((TypedVectorBase<int>)channel.Vector)[firstRow] = value.ToInt32Nullable();
                                            break;
                                        case DataType.String:
                                            ((TypedVectorBase<string>)channel.Vector)[firstRow] = value;
                                            break;
                                        // Logs the error and leaves the element unset; the row
                                        // then continues with the next channel.
                                        default:
                                            Core.Instance.Logger.WriteLogMessage(LogMessageType.Unknown, LogLevel.Error, string.Format(Strings.NotImplementedDataType_, channel.Vector.ElementType));
                                            break;
                                    }
                                }
                            }
                            // Ends the file with the raw line as the error text. Channels filled
                            // so far still reach the save step below.
                            if (rowOutOfRange)
                            {
                                error = line;
                                Core.Instance.Logger.WriteLogMessage(LogMessageType.Unknown, LogLevel.Error, string.Format(Strings.ImportFailed_, file, error));
                                break;
                            }
                        }
                        else
                        {
                            string defKey = columnValue[0];
                            // The row is stored before the Value check, so the Value row itself is
                            // among the definitions CreateInstanceElements reads.
                            tmp[defKey] = columnValue;
                            if (defKey.EndsWith(ConstantsImport.Value, StringComparison.OrdinalIgnoreCase))
                            {
                                // Only a vector Value row creates channels, from every definition
                                // collected so far. A later vector Value row would rebuild them
                                // and reset rowCounts.
                                if (defKey.ToLower().Contains(ConstantsImport.Vector))
                                {
                                    list = CreateInstanceElements(tmp, file);
                                    rowCounts = new int[list.Count];
                                    // Every key ending in Count rewrites rowCounts, so when
                                    // several such rows exist the last one enumerated wins.
                                    foreach (string key in tmp.Keys)
                                    {
                                        if (key.EndsWith(ConstantsImport.Count, StringComparison.OrdinalIgnoreCase))
                                        {
                                            for (int i = 0; i < rowCounts.Length; i++)
                                            {
                                                int.TryParse(tmp[key][i + 1], out rowCounts[i]);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Any other key ending in Value is rejected and ends reading
                                    // of this file.
                                    error = string.Format(Strings.ImportKeyNotSuported_, defKey, file);
                                    Core.Instance.Logger.WriteLogMessage(LogMessageType.Unknown, LogLevel.Error, string.Format(Strings.ImportFailed_, file, error));
                                    break;
                                }
                            }
                        }
                    }
                    // Runs however the read loop ended, as long as channels were built.
                    if (list.Count > 0)
                    {
                        // The section part is taken from column 1 of the first stored definition
                        // row and combined with a test part built from testName. SaveToCache later
                        // reads the test and section names from this uri.
                        string uriSectionEntity = (string)UriHandler.CombineWithParentUri(new UriHandler(tmp.First().Value[1]).Name, UriHandler.ConstructPart(Entity.Test, testName));
                        error = SaveToCache(list, uriSectionEntity);
                        if (!string.IsNullOrEmpty(error))
                        {
                            Core.Instance.Logger.WriteLogMessage(LogMessageType.Unknown, LogLevel.Error, string.Format(Strings.ImportFailed_, file, error));
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Create vectors from data.
        /// </summary>
        /// <param name="data">temporal data with all details</param>
        /// <param name="pathFile">Path file for this max name.</param>
        private List<Channel> CreateInstanceElements(Dictionary<string, string[]> data, string pathFile)
        {
            // The first stored entry must be the uri row. Its width sets the channel count, one
            // channel per column after the key; for example, "Uri;S1;S1" gives two channels.
            var firstValue = data.First();
            if (string.IsNullOrEmpty(pathFile))
            {
                throw new LabCalcException(Strings.NoUri_, ConsoleExitCode.ImportFailed);
            }

            var lngt = firstValue.Value.Length;
            // Reopens the file to count all of its lines, which is the upper bound for any Count
            // value.
            int lineCount = File.ReadLines(pathFile).Count();

            if (!firstValue.Value[0].ToLower().Contains(ConstantsImport.Uri))
            {
                throw new LabCalcException(
                    string.Format(Strings.ImporterUriPathExpected_, pathFile),
                    ConsoleExitCode.ImportFailed);
            }

            List<Channel> list = new List<Channel>(lngt - 1);
            for (int bc = 1; bc < lngt; bc++)
            {
                string subMatrixName = string.Empty;
                string vectorName = string.Empty;
                string type = string.Empty;
                string unit = string.Empty;
                string value = string.Empty;
                int rows = 0;

                // Each channel takes cell bc of every definition row whose key ends with a known
                // suffix. When several keys share a suffix, the last one enumerated wins.
                foreach (string key in data.Keys)
                {
                    if (key.EndsWith(ConstantsImport.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        if (key.StartsWith(ConstantsImport.Submatrix, StringComparison.OrdinalIgnoreCase))
                        {
                            subMatrixName = data[key][bc].Trim(ConstantsImport.Space.ToCharArray());
                            if (string.IsNullOrEmpty(subMatrixName))
                            {
                                throw new LabCalcException(
                                    string.Format(Strings.ImporterEmptyFile_, key, pathFile),
                                    ConsoleExitCode.ImportFailed);
                            }
                        }
                        else if (key.ToLower().Contains(ConstantsImport.Vector))
                        {
                            vectorName = data[key][bc].Trim(ConstantsImport.Space.ToCharArray());
                            if (string.IsNullOrEmpty(vectorName))
                            {
                                throw new LabCalcException(
                                    string.Format(Strings.ImporterEmptyFile_, key, pathFile),
                                    ConsoleExitCode.ImportFailed);
                            }
                        }
                    }
                    else if (key.EndsWith(ConstantsImport.Count, StringComparison.OrdinalIgnoreCase))
                    {
                        int.TryParse(data[key][bc], out rows);
                    }
                    else if (key.EndsWith(ConstantsImport.Type, StringComparison.OrdinalIgnoreCase))
                    {
                        type = data[key][bc];
                    }
                    else if (key.EndsWith(ConstantsImport.Unit, StringComparison.OrdinalIgnoreCase))
                    {
                        unit = data[key][bc];
                    }
                    else if (key.EndsWith(ConstantsImport.Value, StringComparison.OrdinalIgnoreCase))
                    {
                        value = data[key][bc];
                    }
                }

                // Count must be between 1 and the file's line count. A missing or unparsable Count
                // leaves rows at 0 and throws here.
                if (rows < 1 || rows > lineCount)
                {
                    throw new LabCalcException(
                        string.Format(Strings.ImporterEmptyFile_, ConstantsImport.Count, pathFile),
                        ConsoleExitCode.ImportFailed);
                }

                DataType dataType = default(DataType);
                try
                {
                    // Enum.Parse is case-sensitive here. A failed parse is swallowed and leaves
                    // default(DataType) for the switch below.
                    dataType = (DataType)Enum.Parse(typeof(DataType), type);
                }
                catch { } 

                VectorBase vector = null;
                switch (dataType)
                {
                    // Each branch allocates rows elements and seeds element 0 from the Value row;
                    // Import fills the later elements from data rows.
                    case DataType.Boolean:
                        var tmpTypeBool = new bool[rows];
                        tmpTypeBool[0] = value.ToBooleanNullable();
                        vector = new Vector<bool>(tmpTypeBool);
                        break;
                    case DataType.Double:
                        var tmpTypeFloat = new double[rows];
                        tmpTypeFloat[0] = value.ToDoubleNullable();
                        vector = new Vector<double>(tmpTypeFloat);
                        break;
                    case DataType.Int32:
                        var tmpTypeSint = new int[rows];
                        tmpTypeSint[0] = value.ToInt32Nullable();
                        vector = new Vector<int>(tmpTypeSint);
                        break;
                    case DataType.String:
                        var tmpTypeString = new string[rows];
                        tmpTypeString[0] = value;
                        vector = new Vector<string>(tmpTypeString);
                        break;
                    default:
                        throw new LabCalcException(string.Format(Strings.NotImplementedDataType_, dataType), ConsoleExitCode.ImportFailed); 
                }

                // Name, Unit and DataType all come from the same column's definition cells.
                Channel channel = new Channel(vector);
                ((DataModelBase)channel).Name = vectorName;
                channel.Unit = unit;
                channel.DataType = dataType;

                list.Add(channel);
            }
            return list;
        }
        /// <summary>
        /// Returns an error string instead of throwing when the uri has no section part. Otherwise
        /// it builds one Test with one Section holding every channel, attaches the test to the
        /// cache and returns an empty string.
        /// </summary>
        private string SaveToCache(IEnumerable<Channel> list, string uriSection)
        {
            UriHandler uriHandler = new UriHandler(uriSection);
            if (string.IsNullOrEmpty(uriHandler.GetEntityUri(Entity.Section)))
            {
                return string.Format(Strings.NoValidUri_, uriSection);
            }
            var test = new Test(uriHandler.Parent.Name);
            var section = new Section(uriHandler.Name);
            test.Sections.Add(section);

            foreach (Channel channel in list)
            {
                uriHandler.AddChild(((DataModelBase)channel).Name);
                // Channels are added through the test's Sections lookup by the section's name.
                test.Sections[((DataModelBase)section).Name].Channels.Add(channel);
            }

            ((DataModelBase)test).Attach(string.Empty, Core.Instance.Cache);
            return string.Empty;
        }
    }
}
