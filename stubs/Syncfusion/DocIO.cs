// Stand-in for Syncfusion DocIO (WordDocument) and DocToPDFConverter: a Word document is read as
// its paragraphs of text (a .docx from its document.xml, a .doc through Debian's catdoc), and the
// converter writes those paragraphs to a PDF (Syncfusion.Pdf.PdfDocument, on PDFsharp). Layout,
// pictures and tables are not reproduced.
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using Syncfusion.DocIO.DLS;
using Syncfusion.Pdf;

namespace Syncfusion.DocIO
{
    /// <summary>
    /// This stub's FormatType has only Doc and Docx, while Syncfusion's enum also has members such
    /// as Automatic, Rtf and Txt.
    /// </summary>
    public enum FormatType
    {
        Doc,
        Docx
    }
}

namespace Syncfusion.DocIO.DLS
{
    public class WordDocument
    {
        public WordDocument(Stream stream, FormatType type)
        {
            Paragraphs = type == FormatType.Docx ? ReadDocx(stream) : ReadDoc(stream);
        }

        internal List<string> Paragraphs { get; private set; }

        private static List<string> ReadDocx(Stream stream)
        {
            XNamespace w = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Read, true))
            using (Stream xml = zip.GetEntry("word/document.xml").Open())
                return XDocument.Load(xml).Descendants(w + "p")
                    .Select(p => string.Concat(p.Descendants().Select(e => e.Name == w + "t" ? e.Value : e.Name == w + "tab" ? "\t" : e.Name == w + "br" ? "\n" : "")))
                    .SelectMany(text => text.Split('\n')).ToList();
        }

        private static List<string> ReadDoc(Stream stream)
        {
            string file = Path.GetTempFileName();
            try
            {
                using (FileStream f = File.Create(file))
                    stream.CopyTo(f);
                var psi = new ProcessStartInfo("catdoc", "-w -d utf-8 \"" + file + "\"") { UseShellExecute = false, RedirectStandardOutput = true, StandardOutputEncoding = System.Text.Encoding.UTF8 };
                using (Process catdoc = Process.Start(psi))
                {
                    string text = catdoc.StandardOutput.ReadToEnd();
                    catdoc.WaitForExit();
                    return text.Replace("\r", "").Split('\n').ToList();
                }
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}

namespace Syncfusion.DocToPDFConverter
{
    public class DocToPDFConverter
    {
        public PdfDocument ConvertToPDF(WordDocument document)
        {
            return new PdfDocument(document.Paragraphs);
        }
    }
}
