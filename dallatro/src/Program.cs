/*
 * Compares two archives by having the 7-Zip command line list each one with technical details,
 * then merging the entries by path and printing them as a JSON array between marker lines. Main
 * gets both listings before parsing either. The first listing fills slot 0 of each item's property
 * pair and the second fills slot 1. A path found in only one archive therefore keeps null
 * properties on the other side.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace dallatro
{
	internal class Program
	{
		/// <summary>
		/// One archive entry, keyed by path, with one property set for each of the two archives.
		/// </summary>
		private class FileDiffItem
		{
			/// <summary>
			/// Raw text after the "Name = " prefixes in the 7-Zip listing; fields stay null when
			/// that archive lacks the path or the line.
			/// </summary>
			public struct DiffProps
			{
				public string Modified;
				public string Attr;
				public string Size;
				public string CRC;
			};

			// Path part of the 7-Zip list output.
			private string _sPath;

			// Holds the properties for the both files. These properties tell what differed
			// for the two files. 
			public DiffProps[] Props = new DiffProps[2];

			public FileDiffItem(string sPath)
			{
				_sPath = sPath;
			}

			public override string ToString()
			{
				// Produces eight tab-separated fields, left then right, with a leading tab.
				string sLine = "";
				for(int i = 0; i < Props.Length; i++)
				{
					DiffProps props = Props[i];
					sLine = sLine + "\t" + props.Modified;
					sLine = sLine + "\t" + props.Attr;
					sLine = sLine + "\t" + props.Size;
					sLine = sLine + "\t" + props.CRC;
				}
				return sLine;
			}

			public string ToJSON(string sExtraTabs)
			{
				// Doubles each backslash, so dir\a.txt becomes dir\\a.txt inside the JSON string.
				string sPath = _sPath.Replace("\\", "\\\\");	// Escape backslashes for json
				string sJSON = string.Format("{0}\"Path\": \"{1}\"", sExtraTabs, sPath);

				for(int i = 0; i < Props.Length; i++)
				{
					// Slot 0 yields keys ending in L and slot 1 keys ending in R, for example "ML"
					// and "SR".
					string sDirChar = i == 0 ? "L" : "R";
					DiffProps props = Props[i];
					sJSON += string.Format(",\n{0}\"M{1}\": \"{2}\"", sExtraTabs, sDirChar, props.Modified);
					sJSON += string.Format(",\n{0}\"A{1}\": \"{2}\"", sExtraTabs, sDirChar, props.Attr);
					sJSON += string.Format(",\n{0}\"S{1}\": \"{2}\"", sExtraTabs, sDirChar, props.Size);
					sJSON += string.Format(",\n{0}\"C{1}\": \"{2}\"", sExtraTabs, sDirChar, props.CRC);
				}

				return sJSON;
			}
		};
		
		static int Main(string[] args)
		{
			if( args.Length < 2 ) {
				Console.WriteLine("ERROR: usage dallatro filepath1 filepath2");
				return -1;
			}
			
			// With seven or more arguments the archive paths come from positions 5 and 6; with two
			// to six they come from positions 0 and 1.
			int iArgBase = args.Length >= 7 ? 5 : 0;

			// Ignoring case lets "Dir\A.txt" and "dir\a.txt" from either listing share one item.
			Dictionary<string, FileDiffItem> mapFileItems = new Dictionary<string, FileDiffItem>(StringComparer.OrdinalIgnoreCase);

			string sFilePath1 = args[iArgBase + 0];
			string sListing1 = "";
			if( !GetZipListing(sFilePath1, ref sListing1) ) {
				Console.WriteLine("ERROR: could not list " + sFilePath1 + " with 7z.exe");
				return -1;
			}

			string sFilePath2 = args[iArgBase + 1];
			string sListing2 = "";
			if( !GetZipListing(sFilePath2, ref sListing2) ) {
				Console.WriteLine("ERROR: could not list " + sFilePath2 + " with 7z.exe");
				return -1;
			}
			
			ParseZipListing(sListing1, ref mapFileItems, 0);
			ParseZipListing(sListing2, ref mapFileItems, 1);

			{
				Console.WriteLine("DALLATRO JSON BEGIN");
				Console.WriteLine("[");
				bool bFirst = true;
				foreach(var kvp in mapFileItems)
				{
					FileDiffItem item = kvp.Value;
					// Only entries after the first are prefixed with a comma, keeping the array
					// valid.
					string sEntry = bFirst ? "\t{\n" : ",\n\t{\n";
					bFirst = false;
					sEntry += item.ToJSON("\t\t");
					sEntry += "\n\t}";
					Console.Write(sEntry);
				}
				Console.WriteLine("\n]");
				Console.WriteLine("DALLATRO JSON END");
			}
			
			return 0;
		}

		/// <summary>
		/// Returns false only when the process can't be started; callers then report an error and
		/// exit with a failure code.
		/// </summary>
		static bool GetZipListing(string sFilePath, ref string sListing)
		{
			// Call UTF-8 API of the 7-Zip command line
			ProcessStartInfo psi = new ProcessStartInfo("7z", string.Format("l -slt -scsUTF-8 \"{0}\"", sFilePath));
			// Redirecting standard output requires shell execution to be off.
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			psi.StandardOutputEncoding = Encoding.UTF8;
			try
			{
				Process process = Process.Start(psi);
				if (process != null)
				{
					// Reading all output before WaitForExit keeps a full pipe buffer from blocking
					// both processes.
					sListing = process.StandardOutput.ReadToEnd();
					process.WaitForExit();
					int iResult7Z = process.ExitCode;
				}
				else
				{
					return false;
				}
			}
			catch (Exception)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Writes only slot iFile of each item, creating items for new paths. It always returns
		/// true.
		/// </summary>
		static bool ParseZipListing(string sListing, ref Dictionary<string, FileDiffItem> mapFileItems, int iFile)
		{
			StringReader sr = new StringReader(sListing);
			FileDiffItem item = null;
			string sLine = sr.ReadLine();
			while(sLine != null)
			{
				// A path line must begin with the prefix. Paths containing \Temp\svn- in any case
				// are not recorded.
				if(sLine.IndexOf("Path = ") == 0 && -1 == sLine.IndexOf("\\Temp\\svn-", StringComparison.OrdinalIgnoreCase))
				{
					string sPath = sLine.Substring("Path = ".Length);
					if(mapFileItems.ContainsKey(sPath))
					{
						item = mapFileItems[sPath];
					}
					else
					{
						item = new FileDiffItem(sPath);
						mapFileItems[sPath] = item;
					}
						
				}
				else if(item != null)
				{
					// Property lines before the first recorded path are ignored because item is
					// still null. A repeated property overwrites the earlier value.
					if(sLine.IndexOf("Modified = ") == 0)
					{
						item.Props[iFile].Modified = sLine.Substring("Modified = ".Length);
					}
					else if(sLine.IndexOf("Attributes = ") == 0)
					{
						item.Props[iFile].Attr = sLine.Substring("Attributes = ".Length);
					}
					else if(sLine.IndexOf("Size = ") == 0)
					{
						item.Props[iFile].Size = sLine.Substring("Size = ".Length);
					}
					else if(sLine.IndexOf("CRC = ") == 0)
					{
						item.Props[iFile].CRC = sLine.Substring("CRC = ".Length);
					}
				}
				sLine = sr.ReadLine();
			}
			return true;
		}
	}
}
