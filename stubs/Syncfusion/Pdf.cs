// Stand-in for Syncfusion.Pdf.PdfDocument as DocToPDFConverter returns it: paragraphs of text
// written to A4 pages through PDFsharp, wrapped at the margins.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace Syncfusion.Pdf
{
    public class PdfDocument
    {
        private readonly List<string> _paragraphs;

        internal PdfDocument(List<string> paragraphs)
        {
            _paragraphs = paragraphs;
        }

        public void Save(Stream stream)
        {
            // PDFsharp finds no system fonts off Windows; the resolver of its package brings its own.
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
            var font = new XFont("Arial", 11);
            using (var pdf = new PdfSharp.Pdf.PdfDocument())
            {
                // Mono's deflate leaves compressed streams unfinished, so nothing is compressed.
                pdf.Options.NoCompression = true;
                pdf.Options.CompressContentStreams = false;
                PdfPage page = pdf.AddPage();
                XGraphics g = XGraphics.FromPdfPage(page);
                double y = 50;
                foreach (string paragraph in _paragraphs)
                    foreach (string line in Wrap(paragraph.Replace("\t", "    "), font, g, page.Width.Point - 100))
                    {
                        if (y > page.Height.Point - 50)
                        {
                            g.Dispose();
                            page = pdf.AddPage();
                            g = XGraphics.FromPdfPage(page);
                            y = 50;
                        }
                        g.DrawString(line, font, XBrushes.Black, 50, y + font.Height);
                        y += font.Height * 1.2;
                    }
                g.Dispose();
                pdf.Save(stream, false);
            }
        }

        /// <summary>Breaks a paragraph into lines at spaces, or inside a word longer than a line.</summary>
        private static List<string> Wrap(string text, XFont font, XGraphics g, double width)
        {
            var lines = new List<string>();
            string line = "";
            foreach (string word in text.Split(' '))
            {
                string next = line.Length == 0 ? word : line + " " + word;
                if (line.Length > 0 && g.MeasureString(next, font).Width > width)
                {
                    lines.Add(line);
                    next = word;
                }
                while (next.Length > 1 && g.MeasureString(next, font).Width > width)
                {
                    int n = next.Length - 1;
                    while (n > 1 && g.MeasureString(next.Substring(0, n), font).Width > width) n--;
                    lines.Add(next.Substring(0, n));
                    next = next.Substring(n);
                }
                line = next;
            }
            lines.Add(line);
            return lines;
        }
    }
}
