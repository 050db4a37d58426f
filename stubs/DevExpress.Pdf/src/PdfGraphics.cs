// Stands in for DevExpress.Pdf's PdfGraphics (not served), written from PDFHeaderFooter's (013) callers: it keeps the
// strings drawn on it and puts them on a page with PDFsharp's XGraphics in AddToPageForeground.
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Drawing;
using PdfSharp.Drawing;

namespace DevExpress.Pdf
{
    public class PdfGraphics : IDisposable
    {
        private readonly List<Tuple<string, DXFont, Color, PointF>> strings = new List<Tuple<string, DXFont, Color, PointF>>();

        /// <summary>The size of the text in units of the given resolution (72 dpi gives PDF points).</summary>
        public SizeF MeasureString(string text, DXFont font, PdfStringFormat format, float dpiX, float dpiY)
        {
            using (var measure = XGraphics.CreateMeasureContext(new XSize(1000, 1000), XGraphicsUnit.Point, XPageDirection.Downwards))
            {
                XSize size = measure.MeasureString(text, font.ToXFont());
                return new SizeF((float)(size.Width * dpiX / 72), (float)(size.Height * dpiY / 72));
            }
        }

        /// <summary>Draws the text with its top left corner at the location.</summary>
        public void DrawString(string text, DXFont font, SolidBrush brush, PointF location)
        {
            strings.Add(Tuple.Create(text, font, brush.Color, location));
        }

        /// <summary>Puts what was drawn over the page's content; locations are in units of the given resolution from the
        /// crop box's top left corner.</summary>
        public void AddToPageForeground(PdfPage page, float dpiX, float dpiY)
        {
            var pdfPage = page.page;
            using (var graphics = XGraphics.FromPdfPage(pdfPage, XGraphicsPdfPageOptions.Append))
            {
                if (pdfPage.HasCropBox)
                    graphics.TranslateTransform(pdfPage.CropBox.X1 - pdfPage.MediaBox.X1, pdfPage.MediaBox.Y2 - pdfPage.CropBox.Y2);
                foreach (var s in strings)
                {
                    var brush = new XSolidBrush(XColor.FromArgb(s.Item3.A, s.Item3.R, s.Item3.G, s.Item3.B));
                    graphics.DrawString(s.Item1, s.Item2.ToXFont(), brush, new XPoint(s.Item4.X * 72 / dpiX, s.Item4.Y * 72 / dpiY), XStringFormats.TopLeft);
                }
            }
        }

        public void Dispose()
        {
            strings.Clear();
        }
    }
}
