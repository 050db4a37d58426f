namespace LabCalc.Tests.PDFHeaderFooter
{
    using System;
    using System.IO;
    using System.Text;
    using Microsoft.VisualStudio.TestTools.UnitTesting;
    using PdfSharp.Pdf;
    using PdfSharp.Pdf.Content;
    using PdfSharp.Pdf.Content.Objects;
    using PdfSharp.Pdf.IO;

    /// <summary>013 PDFHeaderFooter: stamps a header and footer on every PDF under a folder.</summary>
    [TestClass]
    public class PDFHeaderFooterTests
    {
        /// <summary>
        /// Throws while the type initializes if the assembly cannot be found, so every test here
        /// fails instead of running against a null type.
        /// </summary>
        static readonly Type Program = Type.GetType("PDFHeaderFooter.Program, PDFHeaderFooter", true);

        /// <summary>
        /// Passes the argument array as Main's single string[] parameter; the cast assumes Main
        /// returns int.
        /// </summary>
        static int Run(params string[] args) => (int)Program.Assembly.EntryPoint.Invoke(null, new object[] { args });

        static void MakePdf(string path, int pages)
        {
            using (var document = new PdfDocument())
            {
                for (int i = 0; i < pages; i++)
                    document.AddPage();
                document.Save(path);
            }
        }

        /// <summary>
        /// Walks nested sequences depth first and writes the first operand of each Tj operator on
        /// its own line. That operand is assumed to be a CString, and other text operators are not
        /// collected.
        /// </summary>
        static void Collect(CObject content, StringBuilder text)
        {
            if (content is COperator op && op.OpCode.Name == "Tj")
                text.Append(((CString)op.Operands[0]).Value).Append('\n');
            else if (content is CSequence sequence)
                foreach (CObject item in sequence)
                    Collect(item, text);
        }

        static string PageText(string path, int page)
        {
            using (PdfDocument document = PdfReader.Open(path, PdfDocumentOpenMode.Import))
            {
                var text = new StringBuilder();
                Collect(ContentReader.ReadContent(document.Pages[page]), text);
                return text.ToString();
            }
        }

        [TestMethod]
        public void Main_StampsEveryPageOfEveryPdfUnderTheFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            try
            {
                MakePdf(Path.Combine(dir, "a.pdf"), 2);
                MakePdf(Path.Combine(dir, "sub", "b.pdf"), 1);
                // The timestamp is given as yyyyMMddHHmmss: 20240131154512 should be stamped as
                // 2024-01-31 15:45:12.
                Assert.AreEqual(0, Run(dir, "jdoe", "20240131154512", "P-42"));

                // The page index is zero-based, so 1 is the second page of a.pdf.
                string a2 = PageText(Path.Combine(dir, "a.pdf"), 1);
                StringAssert.StartsWith(a2, "ID: a.pdf\nUsername: jdoe ");
                StringAssert.Contains(a2, " Date: 2024-01-31 15:45:12\nPrint ID: P-42 ");
                StringAssert.EndsWith(a2, " Page: 2 of 2\n");
                string b1 = PageText(Path.Combine(dir, "sub", "b.pdf"), 0);
                // The ID is the path relative to the folder, with '/' between the parts.
                StringAssert.StartsWith(b1, "ID: sub/b.pdf\n");
                StringAssert.EndsWith(b1, " Page: 1 of 1\n");
            }
            finally { Directory.Delete(dir, true); }
        }

        [TestMethod]
        public void Main_RelativeFolderWithTrailingSeparator_StampsThePathInTheFolder()
        {
            // A relative folder, resolved against the working directory.
            string dir = Guid.NewGuid().ToString(); // under the working directory
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            try
            {
                MakePdf(Path.Combine(dir, "sub", "b.pdf"), 1);
                // The trailing separator must not leak into the ID: the expected ID is
                // "sub/b.pdf", with no leading separator.
                Assert.AreEqual(0, Run(dir + Path.DirectorySeparatorChar, "jdoe", "20240131154512", "P-42"));
                StringAssert.StartsWith(PageText(Path.Combine(dir, "sub", "b.pdf"), 0), "ID: sub/b.pdf\n");
            }
            finally { Directory.Delete(dir, true); }
        }

        [TestMethod]
        public void Main_FewerThanFourArguments_ReturnsMinusOne()
        {
            // Three arguments are one too few, so the program returns -1.
            Assert.AreEqual(-1, Run("folder", "jdoe", "20240131154512"));
        }
    }
}
