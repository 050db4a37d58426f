using System;
using System.Diagnostics;
using System.IO;
using System.Threading;



namespace BRARANIX.LabCalc.Environment.Utilities
{
   public class Tools_IT
   {

	/// <summary>
	/// Compares files line by line, ignoring case, and skips any line of the first file that starts
	/// with lineToExclude. The matching line of the second file is still consumed, so both files
	/// must have the same number of lines.
	/// </summary>
	public static bool FilesEqualWithException(string path1, string path2, string lineToExclude)
	{
			if (string.IsNullOrEmpty(lineToExclude))
				return Tools_IT.FilesEqual(path1, path2);

			try
			{
				// A missing file or any read error yields false here, unlike FilesEqual, which
				// throws.
				if (!File.Exists(path1) || !File.Exists(path2))
					return false;

				using (StreamReader sr1 = new StreamReader(path1))
				{
					using (StreamReader sr2 = new StreamReader(path2))
					{
						while (sr1.Peek() >= 0)
						{
							if (sr2.Peek() < 0)
								return false;
							string singleLine1 = sr1.ReadLine();
							string singleLine2 = sr2.ReadLine();
							if(!singleLine1.StartsWith(lineToExclude))
								if (String.Compare(singleLine1, singleLine2, true) != 0)
									return false;
						}
						if (sr2.Peek() >= 0)
							return false;
					}
				}
			}
			catch
			{
				return false;
			}

		return true;
}


/// <summary>
/// Treats '.', ',' and '/' as the same character so that text differing only in decimal or date
/// separators compares equal, e.g. "1.5" and "1,5".
/// </summary>
public static bool FilesEqualRU(string path1, string path2)
	{

		if (!File.Exists(path1))
			throw new Exception(string.Format("Nothing to compare. File does not exists: {0}", path1));
		if (!File.Exists(path2))
			throw new Exception(string.Format("Nothing to compare. File does not exists: {0}", path2));

		var s1 = File.ReadAllText(path1);
		var s2 = File.ReadAllText(path2);

			s1 = s1.Replace('.', '~');
			s2 = s2.Replace('.', '~');
			s1 = s1.Replace(',', '~');
			s2 = s2.Replace(',', '~');
			s1 = s1.Replace('/', '~');
			s2 = s2.Replace('/', '~');

			if (s1.Equals(s2))
				return true;

		return false;
	}

	/// <summary>
	/// Проверяет идентичность 2х файлов.
	/// </summary>
	/// <param name="path1">Путь первого файла.</param>
	/// <param name="path2">Путь второго файла.</param>
	public static bool FilesEqual(string path1, string path2)
	{
		if (!File.Exists(path1))
			throw new Exception(string.Format("Nothing to compare. File does not exists: {0}", path1));
		if (!File.Exists(path2))
			throw new Exception(string.Format("Nothing to compare. File does not exists: {0}", path2));

		byte[] file1 = File.ReadAllBytes(path1);
		byte[] file2 = File.ReadAllBytes(path2);


		// A length mismatch returns false without scanning any bytes.
		if (file1.Length == file2.Length)
		{
			for (int i = 0; i < file1.Length; i++)
			{
				if (file1[i] != file2[i])
				{
					return false;
				}
			}
			return true;
		}
		return false;

	}


	/// <summary>
	/// Копирует указанный файл в заданную директорию. Если целевая директория не существует - создает ее.
	/// </summary>
	/// <param name="sourceDirName">Исходная директория.</param>
	/// <param name="destDirName">Целевая директория.</param>
	/// <param name="fileName">Имя файла.</param>
	public static void FileCopy(string sourceDirName, string destDirName, string fileName)
	{
		if (!Directory.Exists(destDirName))
			Directory.CreateDirectory(destDirName);

		// Overwrites an existing file of the same name in the destination.
		File.Copy(Path.Combine(sourceDirName, fileName), Path.Combine(destDirName, fileName), true);
	}

	/// <summary>
	/// Копирует содержимое директории в целевую папку.
	/// </summary>
	public static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
	{
		DirectoryInfo dir = new DirectoryInfo(sourceDirName);

		if (!dir.Exists)
		{
			throw new DirectoryNotFoundException(
				"Source directory does not exist or could not be found: "
				+ sourceDirName);
		}


		// Subfolders are listed before the destination is created, so copying into a folder inside
		// the source is not picked up in this pass.
		DirectoryInfo[] dirs = dir.GetDirectories();

		// If the destination directory doesn't exist, create it.
		if (!Directory.Exists(destDirName))
		{
			Directory.CreateDirectory(destDirName);
		}

		// Get the file contents of the directory to copy.
		FileInfo[] files = dir.GetFiles();
		foreach (FileInfo file in files)
		{
			// Create the path to the new copy of the file.
			string temppath = Path.Combine(destDirName, file.Name);

			// Copy the file.
			file.CopyTo(temppath, true);
		}

		// If copySubDirs is true, copy the subdirectories.
		if (copySubDirs)
		{
			foreach (DirectoryInfo subdir in dirs)
			{
				// Create the subdirectory.
				string temppath = Path.Combine(destDirName, subdir.Name);

				// Copy the subdirectories.
				DirectoryCopy(subdir.FullName, temppath, copySubDirs);
			}
		}
	}

		/// <summary>
		/// Waits five seconds only when a cache process is running, then kills any instance that
		/// has not exited by then. All errors are ignored.
		/// </summary>
		public static void KillCache()
		{
			try
			{
				// Matches by process name without the .exe extension.
				var localAr = Process.GetProcessesByName("BRARANIX.LabCalc.Cache");
				if (localAr.Length != 0)
					Thread.Sleep(5000);
				else
					return;

				for (int i = 0; i < localAr.Length; i++)
				{
					if (!localAr[i].HasExited)
					{
						localAr[i].Kill();
					}
				}
			}
			catch
			{

			}



		}

		/// <summary>
		/// Same wait-then-kill sequence as KillCache, applied to the tracker server process.
		/// </summary>
		public static void KillTracker()
		{
			try
			{
				var localAr = Process.GetProcessesByName("BRARANIX.LabCalc.Calculation.TrackerServer");
				if (localAr.Length != 0)
					Thread.Sleep(5000);
				else
					return;

				for (int i = 0; i < localAr.Length; i++)
				{
					if (!localAr[i].HasExited)
					{
						localAr[i].Kill();
					}
				}

			}
			catch
			{

			}


		}
	}
}
