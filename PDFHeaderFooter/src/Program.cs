/*
 * Stamps a header and footer onto every PDF found under a folder and its subfolders, overwriting
 * each file in place. Main needs four arguments and passes them to ModifyPdf, which collects paths
 * with GetPdfFiles and turns each into a folder-relative ID with GetRelativePath. For each page it
 * measures and draws three text lines in 8-point Segoe UI and adds them to that page's foreground
 * before saving. The third argument must have at least 14 characters, read as yyyyMMddHHmmss.
 */
using DevExpress.Drawing;
using DevExpress.Pdf;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace PDFHeaderFooter
{
    class Program
    {
        /// <summary>
        /// Converts points (1/72 inch) to the target DPI; every call here passes 72, so the value
        /// comes back unchanged, e.g. 612 gives 612.
        /// </summary>
        private static float ConvertFromPdfUnits(float pdfValue, float targetDpi)
        {
            return (pdfValue / 72f) * targetDpi;
        }

        /// <summary>
        /// GetFiles builds its whole array before the loop starts, so on an access, missing-folder
        /// or IO error a message is printed and an empty list is returned.
        /// </summary>
        public static List<string> GetPdfFiles(string folderPath)
        {
            var pdfFiles = new List<string>();

            var directory = new DirectoryInfo(folderPath);

            try
            {
                // Get all *.pdf files in the directory and its subdirectories
                foreach (var file in directory.GetFiles("*.pdf", SearchOption.AllDirectories))
                {
                    pdfFiles.Add(file.FullName);
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                Console.WriteLine("Access denied: " + ex.Message);
            }
            catch (DirectoryNotFoundException ex)
            {
                Console.WriteLine("Directory not found: " + ex.Message);
            }
            catch (IOException ex)
            {
                Console.WriteLine("IO Exception: " + ex.Message);
            }

            return pdfFiles;
        }

        /// <summary>
        /// Compares case-insensitively and only strips the prefix when it is followed by a
        /// separator; otherwise FullPath is returned unchanged. For example, "C:\in" and
        /// "C:\in\a\b.pdf" give "a\b.pdf".
        /// </summary>
        public static string GetRelativePath(string RelativeTo, string FullPath)
        {
            if (!FullPath.StartsWith(RelativeTo + Path.DirectorySeparatorChar, StringComparison.InvariantCultureIgnoreCase))
                return FullPath;

            // The +1 skips the separator that the prefix check matched.
            string s = FullPath.Substring(RelativeTo.Length + 1);
            // Extra leading separators are stripped.
            while (s.Length > 0 && Path.DirectorySeparatorChar == s[0])
            {
                s = s.Substring(1);
            }
            return s;
        }

        static void ModifyPdf(string strSourcePdfFolderPath, string strUsername, string strPrintJobDateTime, string strPrintId)
        {
            List<string> pdfFiles = GetPdfFiles(strSourcePdfFolderPath);

            foreach (var pdfFile in pdfFiles)
            {
                // A new processor is created for each file and disposed of once that file is
                // saved.
                using (var processor = new PdfDocumentProcessor())
                {
                    // The folder as the file paths begin: full, without a trailing separator.
                    string strRelativePath = GetRelativePath(Path.GetFullPath(strSourcePdfFolderPath).TrimEnd(Path.DirectorySeparatorChar), pdfFile);
                    // Gives the ID forward slashes, so "a\b.pdf" prints as "a/b.pdf".
                    strRelativePath = strRelativePath.Replace('\\', '/');
                    processor.LoadDocument(pdfFile);
                    int strPageTotal = processor.Document.Pages.Count;

                    for (int i = 0; i < strPageTotal; ++i)
                    {
                        PdfPage pdfPage = processor.Document.Pages[i];

                        int intPageNumber = i + 1;

                        // Graphics are created per page, and what they draw reaches only the page
                        // passed to AddToPageForeground.
                        using (var graphics = processor.CreateGraphics())
                        {
                            var pdfPageCropBoxDimentions = pdfPage.CropBox;

                            var pdfFont = new DXFont("Segoe UI", 8);

                            // The width of one space is the unit used below to pad each line out
                            // to the page width.
                            var graphicsFontSizeWhiteSpace = graphics.MeasureString(" ", pdfFont, PdfStringFormat.GenericDefault, 72, 72);

                            float width = ConvertFromPdfUnits((float)pdfPageCropBoxDimentions.Width, 72);
                            float height = ConvertFromPdfUnits((float)pdfPageCropBoxDimentions.Height, 72);
                            SizeF sourceSizeInPixels = new SizeF(width, height);

                            string strPdfFilenamePathMessage = $"ID: { strRelativePath }";
                            // Throws ArgumentOutOfRangeException if the timestamp is shorter than
                            // 14 characters; each "|" marks where the padding goes.
                            string strPrintingDetailsMessage = $"Username: { strUsername }|Date: { strPrintJobDateTime.Substring(0, 4) }-{ strPrintJobDateTime.Substring(4, 2) }-{ strPrintJobDateTime.Substring(6, 2) } { strPrintJobDateTime.Substring(8, 2) }:{ strPrintJobDateTime.Substring(10, 2) }:{ strPrintJobDateTime.Substring(12, 2) }";
                            string strPrintDetailsMessage = $"Print ID: { strPrintId }|Page: { intPageNumber } of { strPageTotal }";
                            using (var brush = new SolidBrush(Color.FromArgb(255, Color.Black)))
                            {
                                SizeF measurementsStrPrintingDetailsMessage = graphics.MeasureString(strPrintingDetailsMessage, pdfFont, PdfStringFormat.GenericDefault, 72, 72);
                                SizeF measurementsStrPrintDetailsMessage = graphics.MeasureString(strPrintDetailsMessage, pdfFont, PdfStringFormat.GenericDefault, 72, 72);

                                // The ID is drawn at y 5 and the details line at y 15. The footer
                                // sits its own text height plus 10 points above the crop-box
                                // height.
                                PointF textPosition = new PointF(30, 5);
                                PointF printingDetailsPosition = new PointF(30, textPosition.Y + 10);
                                PointF printDetailsPosition = new PointF(30, sourceSizeInPixels.Height - measurementsStrPrintDetailsMessage.Height - 10);

                                // Counts the spaces needed to fill the width left after the
                                // message and the 30-point margin, rounded up and at least 1. For
                                // example, with a width of 612, a message of 300 and a space of 2,
                                // (612 − 330) / 2 gives 141 spaces. The message is measured while
                                // the "|" is still in it.
                                int intPrintingDetailsMessageNumberOfWhiteSpaces = (int)Math.Ceiling(((sourceSizeInPixels.Width - (measurementsStrPrintingDetailsMessage.Width + 30)) / (graphicsFontSizeWhiteSpace.Width)));
                                if (intPrintingDetailsMessageNumberOfWhiteSpaces <= 0)
                                {
                                    intPrintingDetailsMessageNumberOfWhiteSpaces = 1;
                                }
                                var strPrintingDetailsMessageNumberOfWhiteSpaces = new string(' ', intPrintingDetailsMessageNumberOfWhiteSpaces);

                                int intPrintDetailsMessageNumberOfWhiteSpaces = (int)Math.Ceiling(((sourceSizeInPixels.Width - (measurementsStrPrintDetailsMessage.Width + 30)) / (graphicsFontSizeWhiteSpace.Width)));
                                if (intPrintDetailsMessageNumberOfWhiteSpaces <= 0)
                                {
                                    intPrintDetailsMessageNumberOfWhiteSpaces = 1;
                                }
                                var strPrintDetailsMessageNumberOfWhiteSpaces = new string(' ', intPrintDetailsMessageNumberOfWhiteSpaces);

                                // Every "|" is replaced, including any that appear inside the
                                // username or print ID, which pushes the text after it toward the
                                // right edge.
                                strPrintingDetailsMessage = strPrintingDetailsMessage.Replace("|", strPrintingDetailsMessageNumberOfWhiteSpaces);
                                strPrintDetailsMessage = strPrintDetailsMessage.Replace("|", strPrintDetailsMessageNumberOfWhiteSpaces);

                                graphics.DrawString(strPdfFilenamePathMessage, pdfFont, brush, textPosition);
                                graphics.DrawString(strPrintingDetailsMessage, pdfFont, brush, printingDetailsPosition);
                                graphics.DrawString(strPrintDetailsMessage, pdfFont, brush, printDetailsPosition);

                                // The 72 DPI here matches the units used for measuring and placing
                                // the text.
                                graphics.AddToPageForeground(pdfPage, 72, 72);
                            }
                        }
                    }

                    // Overwrites the source file after all its pages are stamped.
                    processor.SaveDocument(pdfFile);
                }
            }
        }

        /// <summary>
        /// Returns 0 after processing and −1 when fewer than four arguments are given; any extra
        /// arguments are ignored.
        /// </summary>
        static int Main(string[] args)
        {
            int retCode = 0;

            if (args.Length >= 4)
            {
                ModifyPdf(args[0], args[1], args[2], args[3]);
            }
            else
            {
                System.Console.WriteLine("Invalid command-line parameters");
                retCode = -1;
            }

            return retCode;
        }

    }
}
