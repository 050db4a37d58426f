// Stands in for DevExpress.Drawing.DXFont (not served), written from PDFHeaderFooter's (013) callers;
// the font is drawn and measured by PDFsharp through SystemFontResolver.
using PdfSharp.Drawing;

namespace DevExpress.Drawing
{
    public class DXFont
    {
        public DXFont(string familyName, float emSize)
        {
            Name = familyName;
            Size = emSize;
        }

        public string Name { get; }
        public float Size { get; }

        internal XFont ToXFont()
        {
            DevExpress.Pdf.SystemFontResolver.Install();
            return new XFont(Name, Size);
        }
    }
}
