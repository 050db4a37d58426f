/*
 * Parses a tab-separated file into a grid of strings and a matching grid of doubles, in two
 * interchangeable ways, and reports how long each phase took to the console and to the passed
 * writer. Both methods first scan the file once, recording each line's start offset and the byte
 * offset after every tab, and keep only lines that contain a tab. They then require all kept lines
 * to have the same tab count, cut each tab-terminated field out by those offsets, and convert
 * fields to double. ParseInFileStream seeks and reads through a stream; ParseInRAM loads the whole
 * file into a byte array first.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace BRARANIX.LabCalc.TestData.Import.ITestParser
{
  internal class DatFileParser
  {

    /// <summary>
    /// Field and line separators; a line ends only at a CR immediately followed by LF, or at the
    /// end of the file.
    /// </summary>
    private static readonly char cr = '\r';
    private static readonly char lf = '\n';
    private static readonly char tab = '\t';

    /// <summary>
    /// Returns false if the file is missing, if tab counts differ or if anything throws; on success
    /// both grids have one row per tabbed line and one column per tab.
    /// </summary>
    public static bool ParseInFileStream(StreamWriter sw, string fileNameValue,out string[,] parsedVals, out double[,] numericVals)
    {

      parsedVals = null;
      numericVals = null;

      // Ticks are 100 ns units, so the differences below divided by 10000 give milliseconds,
      // truncated by long division before they become doubles.
      long startTix = DateTime.Now.Ticks;

      try
      {
        if (!File.Exists(fileNameValue))
        {
          Console.WriteLine(string.Format("DAT file for parsing not found: {0}. Set absolute path to the DAT file in the first command-line param and number of runs in the second param!", fileNameValue));
          Console.WriteLine("You may also apply the third optional command-line param -r to parse DAT file directly in RAM. By default the file is parsed via FileStream");
          return false;
        }

        List<List<int>> strColsLineStarts = new List<List<int>>();
        List<int> strColsLineStartsCurr = new List<int>();
        List<long> linePoss = new List<long>();

        // BinaryReader decodes UTF-8 characters by default while BaseStream.Position stays a byte
        // offset, so all recorded offsets are in bytes.
        BinaryReader reader = new BinaryReader(new FileStream(fileNameValue, FileMode.Open, FileAccess.Read));

        char chCurr;
        long fLen = reader.BaseStream.Length;
        long linePos = 0;

        List<int> currColLPoss = new List<int>();

        currColLPoss.Add(0);
        while (reader.BaseStream.Position < fLen)
        {
          chCurr = reader.ReadChar();
          if (chCurr == tab)
          {
            // Position is already past the tab, so this stores the offset within the line where
            // the next field begins.
            currColLPoss.Add((int)(reader.BaseStream.Position - linePos));
          }
          else if ((chCurr == cr && reader.ReadChar() == lf) || (reader.BaseStream.Position >= fLen))
          {
            // A list holding only 0 means the line had no tab, so it is dropped together with its
            // offset, keeping linePoss and strColsLineStarts index-aligned.
            if (currColLPoss.Count > 1) {
              strColsLineStarts.Add(currColLPoss);
              linePoss.Add(linePos); 
            }
            linePos = reader.BaseStream.Position;
            currColLPoss = new List<int>();
            currColLPoss.Add(0);
          }
        }

        // colCount takes the first kept line's tab count, and any later line with a different
        // count fails the parse; with no kept lines it stays -1, the allocation below throws and
        // the catch returns false.
        int colCount = -1;
        foreach (List<int> colsItem in strColsLineStarts)
        {
          if (colCount < 0)
          {
            colCount = colsItem.Count - 1;
          }
          else if (colCount != colsItem.Count - 1)
          {
            return false;
          }
        }

        long minStart = DateTime.Now.Ticks;
        double minProcTime = (minStart - startTix) / 10000;

        parsedVals = new string[strColsLineStarts.Count, colCount];
        byte[] utfBytes = new byte[1024];
        for (int i = 0; i < strColsLineStarts.Count; i++)
        {
          currColLPoss = strColsLineStarts[i];
          for (int j = 0; j < colCount; j++)
          {
            // Field j runs from its start offset to the tab before the next start. Example: for
            // the line a\tbb\tc the offsets are 0, 2, 5, giving lengths 1 and 2 for a and bb,
            // while c, having no tab after it, is not a field.
            int lastChar = currColLPoss[j + 1] - currColLPoss[j] - 1;
            // The buffer grows to fit a long field and is then reused for later fields.
            if (utfBytes.Length < lastChar + 1)
            {
              utfBytes = new byte[lastChar + 1];
            }
            // Seeks relative to the current position to reach the field's absolute offset;
            // consecutive fields in a line need no seek because the previous read already ended
            // there.
            long neededSeek = linePoss[i] + currColLPoss[j] - reader.BaseStream.Position;
            if (neededSeek != 0)
            {
              reader.BaseStream.Seek((long) (linePoss[i] + currColLPoss[j] - reader.BaseStream.Position), SeekOrigin.Current);
            }
            // Reads the field plus its closing tab, which leaves the stream at the next field's
            // start, but only the field bytes are decoded.
            reader.BaseStream.Read(utfBytes, 0, lastChar + 1);
            string parsed = System.Text.Encoding.UTF8.GetString(utfBytes, 0, lastChar);
            parsedVals[i, j] = parsed;
          }
          reader.BaseStream.Read(utfBytes, 0, 6);
        }

        long processingEnd = DateTime.Now.Ticks;
        double processingTime = (processingEnd - minStart) / 10000;

        reader.Close();

        numericVals = new double[strColsLineStarts.Count, colCount];
        double parsedDouble;
        for (int i = 0; i < strColsLineStarts.Count; i++)
        {
          for (int j = 0; j < colCount; j++)
          {
            // double.TryParse uses the current culture; any field it rejects is stored as
            // double.MinValue.
            if(!double.TryParse(parsedVals[i, j],out parsedDouble))
            {
              parsedDouble = double.MinValue;
            }
            numericVals[i, j] = parsedDouble;
          }
        }

        double castTypeTime = (DateTime.Now.Ticks - processingEnd) / 10000;

        string str_log = string.Format("Pre-Parse: {0} ms, reading strings: {1} ms, cast to double: {2} ms. Total: {3} ms", minProcTime, processingTime, castTypeTime, minProcTime + processingTime + castTypeTime);

        Console.WriteLine(str_log);
        sw.WriteLine(str_log);

        return true;

      }
      catch (Exception e_)
      {
        // Any exception, such as an unreadable file or an offset outside the data, yields false
        // instead of propagating.
        return false;
      }
    }

    /// <summary>
    /// Applies the same line and field rules as ParseInFileStream, but offsets index an in-memory
    /// copy of the file, and at least two tabbed lines are required.
    /// </summary>
    public static bool ParseInRAM(StreamWriter sw, string fileNameValue, out string[,] parsedVals, out double[,] numericVals)
    {

      parsedVals = null;
      numericVals = null;

      try
      {
        if (!File.Exists(fileNameValue))
        {
          Console.WriteLine(string.Format("DAT file for parsing not found: {0}. Set absolute path to the DAT file in the first command-line param and number of runs in the second param!", fileNameValue));
          Console.WriteLine("You may also apply the third optional command-line param -r to parse DAT file directly in RAM. By default the file is parsed via FileStream");
          return false;
        }

        long start = DateTime.Now.Ticks;

        byte[] utfBytes = File.ReadAllBytes(fileNameValue);

        long readingEnd = DateTime.Now.Ticks;
        double loadTime = (readingEnd - start) / 10000;

        int nextChar = 0;
        List<List<int>> strColsLineStarts = new List<List<int>>();
        List<int> strColsLineStartsCurr = new List<int>();
        List<int> linePoss = new List<int>();
        int linePos = 0;
        int byteCount = utfBytes.Length;

        List<int> currColLPoss = new List<int>();

        currColLPoss.Add(0);
        int i = 0;
        while (i < byteCount)
        {
          // Scans raw bytes rather than decoded characters; i already points past the current byte
          // when a tab offset is stored.
          nextChar = utfBytes[i];
          i++;
          if (nextChar == tab)
          {
            currColLPoss.Add(i - linePos);
          }
          else if ((nextChar == cr && i < byteCount && utfBytes[i] == lf) || (i >= byteCount))
          {
            // Skips the LF so that linePos lands on the first byte of the next line; at the end of
            // the data the extra step only ends the loop.
            i++;
            if (currColLPoss.Count > 1)
            {
              strColsLineStarts.Add(currColLPoss);
              linePoss.Add(linePos);
            }
            linePos = i;
            currColLPoss = new List<int>();
            currColLPoss.Add(0);
          }
        }

        if (strColsLineStarts.Count < 2)
        {
          return false;
        }

        // Here colCount counts list entries (tabs + 1); every line must match it, and the
        // decrement then turns it into the number of tab-terminated fields.
        int colCount = strColsLineStarts[0].Count;
        if (colCount < 1)
        {
          return false;
        }
        foreach (List<int> colsItem in strColsLineStarts)
        {
          if (colCount != colsItem.Count)
          {
            return false;
          }
        }

        colCount--;

        long minStart = DateTime.Now.Ticks;
        double minProcTime = (minStart-readingEnd) / 10000;

        parsedVals = new string[strColsLineStarts.Count, colCount];
        for (int r = 0; r < strColsLineStarts.Count; r++)
        {
          currColLPoss = strColsLineStarts[r];
          for (int cl = 0; cl < colCount; cl++)
          {
            int lastChar = currColLPoss[cl + 1] - currColLPoss[cl] - 1;
            // The field's absolute position is the line start plus the field offset, with the same
            // length rule as in the stream version.
            int startCopy = linePoss[r] + currColLPoss[cl];
            string parsed = System.Text.Encoding.Default.GetString(utfBytes,startCopy,lastChar);
            parsedVals[r, cl] = parsed;
          }
        }

        long minEnd = DateTime.Now.Ticks;
        double processingTime = (minEnd - minStart)/10000;

        numericVals = new double[strColsLineStarts.Count, colCount];
        double currDouble;
        for (int r=4; r < strColsLineStarts.Count; r++)
        {
          for (int cl=10; cl < colCount; cl++)
          {
            if(!double.TryParse(parsedVals[r,cl], out currDouble))
            {
              currDouble = double.MinValue;
            }
            numericVals[r, cl] = currDouble;
          }
        }

        double castTypeTime = (DateTime.Now.Ticks - minEnd)/10000;

        // The total includes the file load as a separate phase.
        string str_log = string.Format("Load: {0} ms, Pre-Parse: {1} ms, reading strings: {2} ms, cast to double: {3} ms. Total: {4} ms", loadTime, minProcTime, processingTime, castTypeTime, loadTime + minProcTime + processingTime + castTypeTime);

        Console.WriteLine(str_log);
        sw.WriteLine(str_log);

        return true;

      }
      catch (Exception e_)
      {
        return false;
      }
    }
  }
}
