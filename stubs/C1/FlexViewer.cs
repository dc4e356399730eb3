// Stand-in for ComponentOne C1Document / FlexViewer (C1.Win.C1Document.C1PdfDocumentSource,
// C1.Win.FlexViewer.C1FlexViewer): a PDF held in a stream, shown as page pictures that Ghostscript
// (gs, or gswin64c on Windows) renders; the ribbon and menu elements only carry Visible.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace C1.Win.C1Document
{
    public class C1PdfDocumentSource : Component
    {
        Stream _stream;

        public C1PdfDocumentSource(IContainer container) { container?.Add(this); }

        internal event EventHandler Changed;

        public Stream Stream
        {
            get { return _stream; }
            set { _stream = value; Changed?.Invoke(this, EventArgs.Empty); }
        }
    }
}

namespace C1.Win.FlexViewer
{
    using C1.Win.C1Document;

    public class ViewerElement
    {
        public bool Visible { get; set; } = true;
    }

    public class RibbonElements
    {
        public ViewerElement FindTextTool { get; } = new ViewerElement();
        public ViewerElement Landscape { get; } = new ViewerElement();
        public ViewerElement Outlines { get; } = new ViewerElement();
        public ViewerElement PageSetup { get; } = new ViewerElement();
        public ViewerElement Parameters { get; } = new ViewerElement();
        public ViewerElement Portrait { get; } = new ViewerElement();
        public ViewerElement PrintLayout { get; } = new ViewerElement();
        public ViewerElement Refresh { get; } = new ViewerElement();
        public ViewerElement SelectTextTool { get; } = new ViewerElement();
        public ViewerElement StopLoading { get; } = new ViewerElement();
    }

    public class ContextMenuElements
    {
        public ViewerElement DeselectAll { get; } = new ViewerElement();
        public ViewerElement FindText { get; } = new ViewerElement();
        public ViewerElement SelectAll { get; } = new ViewerElement();
    }

    /// <summary>Shows the pages of its document source one under the other, scrolling.</summary>
    public class C1FlexViewer : ScrollableControl, ISupportInitialize
    {
        C1PdfDocumentSource _source;

        public C1FlexViewer()
        {
            AutoScroll = true;
            BackColor = SystemColors.AppWorkspace;
        }

        /// <summary>
        /// The Visible flags here and in ContextMenuElements are only stored, since this stub draws
        /// no toolbar or menu; the library's viewer hides the matching built-in commands when they
        /// are set false.
        /// </summary>
        public RibbonElements RibbonElements { get; } = new RibbonElements();
        public ContextMenuElements ContextMenuElements { get; } = new ContextMenuElements();
        /// <summary>
        /// Only stored in this stub, which offers no user actions to limit; the library's viewer
        /// uses this value to restrict what the user may do.
        /// </summary>
        public long UserEnabledActions { get; set; }

        public C1PdfDocumentSource DocumentSource
        {
            get { return _source; }
            set
            {
                if (_source != null)
                    _source.Changed -= ShowPages;
                _source = value;
                if (_source != null)
                    _source.Changed += ShowPages;
                ShowPages(this, EventArgs.Empty);
            }
        }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>Renders each page to a PNG at 96 dpi and lays the pictures out.</summary>
        void ShowPages(object sender, EventArgs e)
        {
            while (Controls.Count > 0)
                Controls[0].Dispose();
            Stream s = _source?.Stream;
            if (s == null)
                return;
            string dir = Path.Combine(Path.GetTempPath(), "flexviewer_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string pdf = Path.Combine(dir, "doc.pdf");
            long pos = s.Position;
            using (FileStream f = File.Create(pdf))
                s.CopyTo(f);
            s.Position = pos;
            string gs = Environment.OSVersion.Platform == PlatformID.Unix ? "gs" : "gswin64c";
            using (Process p = Process.Start(new ProcessStartInfo(gs, "-q -dNOPAUSE -dBATCH -dSAFER -sDEVICE=png16m -r96 -sOutputFile=\"" + Path.Combine(dir, "p%03d.png") + "\" \"" + pdf + "\"")
            { UseShellExecute = false, CreateNoWindow = true }))
                p.WaitForExit();
            int y = 8;
            foreach (string png in Directory.GetFiles(dir, "p*.png"))
            {
                Image img;
                using (Image file = Image.FromFile(png))
                    img = new Bitmap(file);
                PictureBox pb = new PictureBox { Image = img, Size = img.Size, Location = new Point(8, y + AutoScrollPosition.Y) };
                Controls.Add(pb);
                y += img.Height + 8;
            }
            Directory.Delete(dir, true);
        }
    }
}
