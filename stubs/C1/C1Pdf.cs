// Stand-in for ComponentOne C1Pdf (C1.C1Pdf.C1PdfDocument): a PDF drawn in points on Letter pages,
// written with PDFsharp. On Linux the fonts come from fontconfig (fc-match).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;

namespace C1.C1Pdf
{
    public class C1PdfDocument
    {
        readonly PdfDocument _doc = new PdfDocument();
        readonly List<PdfPage> _pages = new List<PdfPage>();
        XGraphics _gfx;
        int _current = -1;
        bool _landscape;

        static C1PdfDocument()
        {
            if (GlobalFontSettings.FontResolver != null)
                return;
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                GlobalFontSettings.FontResolver = new FontConfigResolver();
            else
                GlobalFontSettings.UseWindowsFontsUnderWindows = true;
        }

        /// <summary>Nothing is flate-compressed: PDFsharp's zlib streams here lack their Adler-32 checksum.</summary>
        public C1PdfDocument()
        {
            _doc.Options.NoCompression = true;
            _doc.Options.CompressContentStreams = false;
            NewPage();
        }

        public bool Landscape
        {
            get { return _landscape; }
            set
            {
                _landscape = value;
                Size(_pages[_current]);
                CurrentPage = _current;
            }
        }

        public SizeF PageSize => _landscape ? new SizeF(792, 612) : new SizeF(612, 792);
        public RectangleF PageRectangle => new RectangleF(PointF.Empty, PageSize);
        public ICollection Pages => _pages;

        public int CurrentPage
        {
            get { return _current; }
            set
            {
                _gfx?.Dispose();
                _current = value;
                _gfx = XGraphics.FromPdfPage(_pages[value], XGraphicsPdfPageOptions.Append);
            }
        }

        public void NewPage()
        {
            PdfPage page = _doc.AddPage();
            Size(page);
            _pages.Add(page);
            CurrentPage = _pages.Count - 1;
        }

        void Size(PdfPage page)
        {
            page.Width = XUnit.FromPoint(PageSize.Width);
            page.Height = XUnit.FromPoint(PageSize.Height);
        }

        static XFont ToX(Font f) => new XFont(f.FontFamily.Name, f.SizeInPoints, (XFontStyleEx)(int)f.Style);
        static XBrush ToX(Brush b) => new XSolidBrush(XColor.FromArgb((b as SolidBrush)?.Color.ToArgb() ?? Color.Black.ToArgb()));

        public void DrawString(string text, Font font, Brush brush, RectangleF rc) => DrawString(text, font, brush, rc, null);

        /// <summary>Wrapped text from the top of the rectangle; a far or centred alignment is kept on one line.</summary>
        public void DrawString(string text, Font font, Brush brush, RectangleF rc, StringFormat format)
        {
            XFont f = ToX(font);
            XRect r = new XRect(rc.X, rc.Y, rc.Width, rc.Height);
            if (format != null && format.Alignment != StringAlignment.Near)
                _gfx.DrawString(text, f, ToX(brush), r, format.Alignment == StringAlignment.Far ? XStringFormats.TopRight : XStringFormats.TopCenter);
            else
                new XTextFormatter(_gfx).DrawString(text ?? "", f, ToX(brush), r, XStringFormats.TopLeft);
        }

        public void DrawLine(Pen pen, float x1, float y1, float x2, float y2)
            => _gfx.DrawLine(new XPen(XColor.FromArgb(pen.Color.ToArgb()), pen.Width), x1, y1, x2, y2);

        /// <summary>The image goes in as a JPEG of full quality, which PDFsharp embeds as it is.</summary>
        public void DrawImage(Image image, RectangleF rc)
        {
            MemoryStream ms = new MemoryStream();
            ImageCodecInfo jpeg = Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.FormatID == ImageFormat.Jpeg.Guid);
            EncoderParameters quality = new EncoderParameters(1);
            quality.Param[0] = new EncoderParameter(Encoder.Quality, 100L);
            image.Save(ms, jpeg, quality);
            ms.Position = 0;
            _gfx.DrawImage(XImage.FromStream(ms), rc.X, rc.Y, rc.Width, rc.Height);
        }

        /// <summary>The size of the text wrapped to the width.</summary>
        public SizeF MeasureString(string text, Font font, float width)
        {
            // The width returned is always the width passed in, not the width of the widest
            // wrapped line, unlike C1Pdf, which returns the measured size of the text the way
            // Graphics.MeasureString does.
            XFont f = ToX(font);
            double line = f.GetHeight(), x = 0, lines = 1;
            foreach (string word in (text ?? "").Split(' '))
            {
                double w = _gfx.MeasureString(word + " ", f).Width;
                if (x + w > width && x > 0)
                {
                    lines++;
                    x = 0;
                }
                x += w;
            }
            return new SizeF(width, (float)(lines * line));
        }

        public void AddBookmark(string text, int level, float y)
        {
            // The y argument is never read, so the outline entry opens the current page as a
            // whole, whereas a C1Pdf bookmark goes to that vertical position on the page.
            PdfOutlineCollection outlines = _doc.Outlines;
            for (int i = 0; i < level && outlines.Count > 0; i++)
                outlines = outlines[outlines.Count - 1].Outlines;
            outlines.Add(text, _pages[_current]);
        }

        public void AddTarget(string name, RectangleF rc)
            => _doc.AddNamedDestination(name, _current + 1, PdfNamedDestinationParameters.CreateVerticalPosition(rc.Y));

        public void Save(Stream stream)
        {
            _doc.Save(stream, false);
        }

        public void Save(string fileName)
        {
            _doc.Save(fileName);
        }

        /// <summary>Finds a TrueType file for a family and style through fc-match.</summary>
        class FontConfigResolver : IFontResolver
        {
            public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
            {
                string style = bold && italic ? "Bold Italic" : bold ? "Bold" : italic ? "Italic" : "Regular";
                ProcessStartInfo psi = new ProcessStartInfo("fc-match", "-f %{file} \"" + familyName + ":style=" + style + ":fontformat=TrueType\"")
                { RedirectStandardOutput = true, UseShellExecute = false };
                using (Process p = Process.Start(psi))
                {
                    string file = p.StandardOutput.ReadToEnd().Trim();
                    p.WaitForExit();
                    return new FontResolverInfo(file);
                }
            }

            public byte[] GetFont(string faceName) => File.ReadAllBytes(faceName);
        }
    }
}
