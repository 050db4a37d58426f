/*
 * Benchmarks DatFileParser by parsing one file repeatedly with either the in-memory or the stream
 * method, writing each run's phase timings to a measurement file and printing the overall elapsed
 * time. The arguments choose the file, the run count and the method.
 */
using System;
using System.Linq;
using System.IO;

namespace BRARANIX.LabCalc.TestData.Import.ITestParser
{
  class Program
  {
    static void Main(string[] args)
    {

      if (args.Length == 0)
      {
        Console.WriteLine("DAT file for parsing not known! Set absolute path to the DAT file in the first command-line param and number of runs in the second param!");
        Console.WriteLine("You may also apply the third optional command-line param -r to parse DAT file directly in RAM. By default the file is parsed via FileStream");
        // Waits for a key so the console stays open before exiting.
        Console.ReadKey();
        return;
      }

      // A non-numeric second argument keeps the default of 50 runs; a number is clamped to
      // 1..1000.
      int repRuns = 50;
      if (args.Length > 1)
      {
        if (int.TryParse(args[1], out repRuns))
        {
          // check parsed value just to be sure
          repRuns = Math.Max(1, Math.Min(repRuns, 1000));
        }
        else
        {
          repRuns = 50;
        }
      }

      string[,] parsedStrings;
      double[,] numericVals;

      string fName_ = args[0];
      // -r or -R anywhere in the arguments selects ParseInRAM; if it is the second argument, the
      // run-count parse fails and 50 runs are used.
      bool isInRAM = (args.Length > 0 && args.Contains("-r")) || args.Contains("-R");
      long stTix = DateTime.Now.Ticks;
      bool fileProcessed = true;

      if (isInRAM)
      {
        // The writer creates or overwrites this file in the working directory, and each run adds
        // one timing line.
        StreamWriter sw = new StreamWriter("Measurements_InRAM");
        for (int i = 0; i < repRuns; i++)
        {
          // Each run's grids are discarded; the first failing run stops the loop and suppresses
          // the total.
          if (!DatFileParser.ParseInRAM(sw, fName_, out parsedStrings, out numericVals))
          {
            fileProcessed = false;
            break;
          }
        }
        sw.Close();
      }
      else
      {
        StreamWriter sw = new StreamWriter("Measurements_InFileStream");
        for (int i = 0; i < repRuns; i++)
        {
          if (!DatFileParser.ParseInFileStream(sw,fName_, out parsedStrings, out numericVals))
          {
            fileProcessed = false;
            break;
          }
        }
        sw.Close();
      }

      if (fileProcessed)
      {
        long endTix = DateTime.Now.Ticks;
        // Elapsed whole milliseconds across all runs, including the log writes.
        double ticksPerMs = (endTix - stTix) / 10000;
        Console.WriteLine(string.Format(" File {0} parsed {1} times in {2} ms ", fName_,repRuns, ticksPerMs));
      }

      Console.ReadKey();
    }
  }
}
