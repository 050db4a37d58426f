/*
 * Turns path into a path relative to relativeTo through Uri.MakeRelativeUri, and returns path
 * unchanged when no relative form exists or parsing throws.
 */
using System.IO;

namespace BRARANIX.LabCalc.Environment.Utilities
	
{
	public static class  PathHelpers
	{
		public static string GetRelativePath(string relativeTo, string path)
		{
			var rezult = string.Empty;
			try
			{
				var fromUri = new System.Uri(relativeTo);
				var relUri = fromUri.MakeRelativeUri(new System.Uri(path));
				if (relUri.IsAbsoluteUri)
					return path;
				rezult = System.Uri.UnescapeDataString(relUri.ToString()).Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
				// A file beside relativeTo yields a bare name, so it gets a dot prefix: relative
				// to C:\a\x.txt, C:\a\b.txt becomes .\b.txt on Windows.
				if (!rezult.Contains(Path.DirectorySeparatorChar.ToString()))
					rezult = string.Format(@".{0}{1}", Path.DirectorySeparatorChar, rezult);
			}
			catch
			{
				rezult = path;
			}
			return rezult;
		}
	}
}
