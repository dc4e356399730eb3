// Stand-in for Ghostscript.NET.Viewer.GhostscriptViewer: the gs program renders every page of the
// opened PDF or PostScript file to a PNG at the current resolution, and the viewer hands the page
// asked for to its display events as a bitmap. Zooming renders the pages again.
using System;
using System.Drawing;
using System.IO;
using Ghostscript.NET.Processor;

namespace Ghostscript.NET.Viewer
{
    public delegate void GhostscriptViewerViewEventHandler(object sender, GhostscriptViewerViewEventArgs e);

    public class GhostscriptViewerViewEventArgs : EventArgs
    {
        public GhostscriptViewerViewEventArgs(Bitmap image)
        {
            Image = image;
        }

        public Bitmap Image { get; private set; }
    }

    public class GhostscriptViewer : IDisposable
    {
        private const int MinDpi = 24;
        private const int MaxDpi = 600;
        private int _dpi = 96;
        private string _file;
        private string _tempFile;
        private string _pagesDir;
        private int _pageCount;

        public event GhostscriptViewerViewEventHandler DisplaySize;
        public event GhostscriptViewerViewEventHandler DisplayUpdate;
        public event GhostscriptViewerViewEventHandler DisplayPage;

        public int CurrentPageNumber { get; private set; }

        public void Open(string path)
        {
            Close();
            _file = path;
            Render();
            ShowPage(1);
        }

        /// <summary>The stream is copied from its current position into a temporary file.</summary>
        public void Open(Stream stream)
        {
            Close();
            _tempFile = Path.GetTempFileName();
            using (FileStream f = File.Create(_tempFile))
                stream.CopyTo(f);
            _file = _tempFile;
            Render();
            ShowPage(1);
        }

        public void Close()
        {
            if (_pagesDir != null && Directory.Exists(_pagesDir)) Directory.Delete(_pagesDir, true);
            if (_tempFile != null && File.Exists(_tempFile)) File.Delete(_tempFile);
            _file = _tempFile = _pagesDir = null;
            _pageCount = 0;
            CurrentPageNumber = 0;
        }

        public void ShowFirstPage() { ShowPage(1); }
        public void ShowPreviousPage() { ShowPage(CurrentPageNumber - 1); }
        public void ShowNextPage() { ShowPage(CurrentPageNumber + 1); }
        public void ShowLastPage() { ShowPage(_pageCount); }

        /// <summary>Page numbers outside the document are ignored.</summary>
        public void ShowPage(int pageNumber)
        {
            if (pageNumber < 1 || pageNumber > _pageCount) return;
            CurrentPageNumber = pageNumber;
            var image = new Bitmap(new MemoryStream(File.ReadAllBytes(Path.Combine(_pagesDir, pageNumber + ".png"))));
            var e = new GhostscriptViewerViewEventArgs(image);
            // All three events get the same bitmap, and only when a page is shown.
            // Ghostscript.NET's viewer raises them from its display device while Ghostscript
            // renders.
            DisplaySize?.Invoke(this, e);
            DisplayUpdate?.Invoke(this, e);
            DisplayPage?.Invoke(this, e);
        }

        public void ZoomIn() { Zoom(_dpi * 5 / 4); }
        public void ZoomOut() { Zoom(_dpi * 4 / 5); }

        private void Zoom(int dpi)
        {
            if (_file == null || dpi < MinDpi || dpi > MaxDpi) return;
            _dpi = dpi;
            Directory.Delete(_pagesDir, true);
            Render();
            ShowPage(CurrentPageNumber);
        }

        private void Render()
        {
            _pagesDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(_pagesDir);
            var version = GhostscriptVersionInfo.GetLastInstalledVersion(GhostscriptLicense.GPL | GhostscriptLicense.AFPL, GhostscriptLicense.GPL);
            using (var processor = new GhostscriptProcessor(version))
                processor.Process(new[] { "-empty", "-q", "-dSAFER", "-dBATCH", "-dNOPAUSE", "-sDEVICE=png16m", "-dTextAlphaBits=4",
                    "-dGraphicsAlphaBits=4", "-r" + _dpi, "-sOutputFile=" + Path.Combine(_pagesDir, "%d.png"), _file }, null);
            _pageCount = Directory.GetFiles(_pagesDir, "*.png").Length;
        }

        public void Dispose()
        {
            Close();
        }
    }
}
