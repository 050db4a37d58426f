// Stands in for DevExpress.Pdf's PdfDocumentProcessor, PdfDocument, PdfPage, PdfRectangle and PdfStringFormat (not served),
// written from PDFHeaderFooter's (013) callers; the PDF is opened, changed and saved by PDFsharp.
using System;
using System.Collections.Generic;
using System.Linq;
using PdfSharp.Pdf.IO;

namespace DevExpress.Pdf
{
    public class PdfDocumentProcessor : IDisposable
    {
        private PdfSharp.Pdf.PdfDocument document;

        public PdfDocument Document { get; private set; }

        public void LoadDocument(string path)
        {
            document = PdfReader.Open(path, PdfDocumentOpenMode.Modify);
            Document = new PdfDocument(document.Pages.Cast<PdfSharp.Pdf.PdfPage>().Select(p => new PdfPage(p)).ToList());
        }

        public PdfGraphics CreateGraphics()
        {
            return new PdfGraphics();
        }

        public void SaveDocument(string path)
        {
            document.Save(path);
        }

        public void Dispose()
        {
            document?.Dispose();
        }
    }

    public class PdfDocument
    {
        internal PdfDocument(IList<PdfPage> pages) { Pages = pages; }

        public IList<PdfPage> Pages { get; }
    }

    public class PdfPage
    {
        internal readonly PdfSharp.Pdf.PdfPage page;

        internal PdfPage(PdfSharp.Pdf.PdfPage page) { this.page = page; }

        /// <summary>The crop box, which is the media box where the page sets none.</summary>
        public PdfRectangle CropBox => new PdfRectangle(page.HasCropBox ? page.CropBox : page.MediaBox);
    }

    public class PdfRectangle
    {
        internal PdfRectangle(PdfSharp.Pdf.PdfRectangle rectangle) { Width = rectangle.Width; Height = rectangle.Height; }

        public double Width { get; }
        public double Height { get; }
    }

    public class PdfStringFormat
    {
        public static PdfStringFormat GenericDefault => new PdfStringFormat();
    }
}
