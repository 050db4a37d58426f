// Stands in for the font lookup that DevExpress.Pdf does on Windows: PDFsharp needs a font resolver where there are no
// Windows fonts, so a family is resolved to the TrueType file that fontconfig (fc-match) picks for it, e.g. DejaVu Sans
// for "Segoe UI" on Debian (fonts-dejavu-core).
using System.Diagnostics;
using System.IO;
using PdfSharp.Fonts;

namespace DevExpress.Pdf
{
    internal class SystemFontResolver : IFontResolver
    {
        private static readonly object sync = new object();

        internal static void Install()
        {
            lock (sync)
            {
                if (GlobalFontSettings.FontResolver == null)
                    GlobalFontSettings.FontResolver = new SystemFontResolver();
            }
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
        {
            string pattern = familyName + ":fontformat=TrueType" + (bold ? ":bold" : "") + (italic ? ":italic" : "");
            var startInfo = new ProcessStartInfo("fc-match", "-f %{file} \"" + pattern + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (var process = Process.Start(startInfo))
            {
                string file = process.StandardOutput.ReadToEnd().Trim();
                process.WaitForExit();
                // The face name handed to GetFont is the font file itself.
                return new FontResolverInfo(file);
            }
        }

        public byte[] GetFont(string faceName)
        {
            return File.ReadAllBytes(faceName);
        }
    }
}
