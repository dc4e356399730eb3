/*
 * Wraps a Ghostscript viewer in a user control. The constructor creates a GhostscriptViewer and
 * subscribes to its display events, which put the rendered image into pbPage, repaint it and write
 * the current page number into the toolbar. Navigation and zoom buttons forward straight to the
 * viewer. open writes bytes to a file and opens it by path, and close closes the viewer, clears
 * the display and deletes the file held in FileName. SetToolStripItems must run before any tagged
 * button is clicked, because those handlers look up their callbacks in m_ModelDict.
 */
using Ghostscript.NET.Viewer;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace GhostViewer
{
    [ToolboxItem(true)]
    [Description("GhostScript Viewer")]
    public partial class gViewer : UserControl
    {
        private GhostscriptViewer _viewer;
        private Ghostscript.NET.GhostscriptVersionInfo _gsVersion;
        private string FileName { get; set; }

        public gViewer()
        {
            string gsLibraryPath = string.Empty;

            gsLibraryPath = Environment.CurrentDirectory;


            // Version info is built from the process working directory at construction time.
            _gsVersion = new Ghostscript.NET.GhostscriptVersionInfo(gsLibraryPath);
            InitializeComponent();
            // pbPage uses AutoSize, so this size lasts only until the first page image is
            // assigned.
            pbPage.Width = 100; pbPage.Height = 100;
            // Mono lays a tool strip text box out at the width of its text; keep the designed width.
            tbPageNumber.Control.MinimumSize = new System.Drawing.Size(40, 0);
            // DisplaySize supplies the image, while DisplayUpdate and DisplayPage only repaint it.
            _viewer = new GhostscriptViewer();
            _viewer.DisplaySize += new GhostscriptViewerViewEventHandler(_viewer_DisplaySize);
            _viewer.DisplayUpdate += new GhostscriptViewerViewEventHandler(_viewer_DisplayUpdate);
            _viewer.DisplayPage += new GhostscriptViewerViewEventHandler(_viewer_DisplayPage);
        }

        /// <summary>
        /// Hides every button with a non-empty Tag, then shows a button again only when its Tag
        /// equals a key's enum name. For example, kvGvMenu.CSV shows the button tagged "CSV".
        /// Untagged navigation and zoom buttons are left alone.
        /// </summary>
        public void SetToolStripItems(global::System.Collections.Generic.Dictionary<global::GhostViewer.kvGvMenu, global::System.Func<object>> MenuItems)
        {
            foreach (var item in toolStrip1.Items)
            {
                if (item.GetType() == typeof(ToolStripButton) && !string.IsNullOrEmpty((string)((ToolStripButton)item).Tag))
                {
                    ((ToolStripButton)item).Visible = false;
                }
            }

            // The map is replaced on each call, so callbacks from an earlier call are dropped.
            m_ModelDict = new System.Collections.Generic.Dictionary<global::GhostViewer.kvGvMenu, global::System.Func<object>>();

            foreach (global::System.Collections.Generic.KeyValuePair<kvGvMenu, global::System.Func<object>> item1 in MenuItems)
            {
                m_ModelDict.Add(item1.Key, item1.Value);

                foreach (var item in toolStrip1.Items)
                {
                    if (item.GetType() == typeof(ToolStripButton) && !string.IsNullOrEmpty((string)((ToolStripButton)item).Tag))
                    {
                        if (((ToolStripButton)item).Tag.ToString() == item1.Key.ToString())
                        {
                            ((ToolStripButton)item).Visible = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A previous file that still exists is closed, which deletes it. The bytes then overwrite
        /// filename_, and write errors are swallowed before the path is opened.
        /// </summary>
        public void open(byte[] data_, string filename_)
        {
            if (FileName != string.Empty)
                if (File.Exists(FileName))
                    this.close();

            FileName = string.Empty;
            try
            {
                using (var fisOut = new FileStream(filename_, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite))
                { fisOut.Write(data_, 0, data_.Length); fisOut.Close(); }
            }
            catch { }
            this.open(filename_);
        }


        /// <summary>
        /// FileName is left unchanged, so a later close still targets the last path-opened file.
        /// </summary>
        public void open(Stream stream_)
        {
            _viewer.Open(stream_);
        }

        public void open(string filename_)
        {
            try
            {
                // FileName is set before Open, so even when Open fails silently, close deletes
                // this path.
                FileName = filename_;
                _viewer.Open(filename_);

            }

            catch { }
        }

        public void close()
        {
            _viewer.Close();
            pbPage.Image = null;
            tbPageNumber.Text = string.Empty;

            // FileName starts as null, which passes this test, but File.Exists then returns false.
            if (FileName != string.Empty)
                if (File.Exists(FileName))
                {
                    File.Delete(FileName);FileName = string.Empty;
                }
        }

        void _viewer_DisplaySize(object sender, GhostscriptViewerViewEventArgs e)
        {
            // Assigning the viewer's image lets AutoSize fit pbPage to the page size.
            pbPage.Image = e.Image;
        }

        void _viewer_DisplayUpdate(object sender, GhostscriptViewerViewEventArgs e)
        {
            pbPage.Invalidate();
            pbPage.Update();
        }

        void _viewer_DisplayPage(object sender, GhostscriptViewerViewEventArgs e)
        {
            pbPage.Invalidate();
            pbPage.Update();
            // Setting Text raises tbPageNumber_TextChanged, which calls ShowPage with this same
            // number.
            tbPageNumber.Text = _viewer.CurrentPageNumber.ToString();
        }


        private void GhostViewer_Load(object sender, EventArgs e)
        {

        }

        private void tbPageFirst_Click(object sender, EventArgs e)
        {
            _viewer.ShowFirstPage();
        }

        private void tbPagePrevious_Click(object sender, EventArgs e)
        {
            _viewer.ShowPreviousPage();
        }

        private void tbPageNext_Click(object sender, EventArgs e)
        {
            _viewer.ShowNextPage();
        }

        private void tbPageLast_Click(object sender, EventArgs e)
        {
            _viewer.ShowLastPage();
        }

        private void tbPageNumber_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Empty text, as set by close, is skipped, and parse or page errors are swallowed.
                if (tbPageNumber.Text.Length > 0)
                    _viewer.ShowPage(int.Parse(tbPageNumber.Text));
            }
            catch { }
        }

        private void tpZoomIn_Click(object sender, EventArgs e)
        {
            _viewer.ZoomIn();
        }

        private void tpZoomOut_Click(object sender, EventArgs e)
        {
            _viewer.ZoomOut();
        }

        /// <summary>
        /// Same reset as close but keeps FileName and does not delete its file.
        /// </summary>
        private void btn_close_Click(object sender, EventArgs e)
        {
            _viewer.Close();
            pbPage.Image = null;
            tbPageNumber.Text = string.Empty;
        }

        /// <summary>
        /// Null until SetToolStripItems runs, and a click whose key is absent throws
        /// KeyNotFoundException.
        /// </summary>
        private global::System.Collections.Generic.Dictionary<kvGvMenu, global::System.Func<object>> m_ModelDict;
        private void toolStripPrint_Click(object sender, EventArgs e)
        {
            m_ModelDict[kvGvMenu.Print].Invoke();
        }

        private void toolStripExcel_Click(object sender, EventArgs e)
        {
            m_ModelDict[kvGvMenu.Excel].Invoke();
        }

        private void toolStripCSV_Click(object sender, EventArgs e)
        {
            m_ModelDict[kvGvMenu.CSV].Invoke();
        }

        private void toolStripFile_Click(object sender, EventArgs e)
        {
            m_ModelDict[kvGvMenu.File].Invoke();
        }

        private void toolStripWord_Click(object sender, EventArgs e)
        {
            m_ModelDict[kvGvMenu.Word].Invoke();
        }

        private void toolStripFax_Click(object sender, EventArgs e)
        {
            m_ModelDict[kvGvMenu.Fax].Invoke();
        }

        private void toolStripEmail_Click(object sender, EventArgs e)
        {
            m_ModelDict[kvGvMenu.Email].Invoke();
        }

        /// <summary>
        /// Runs the caller's Close callback only and does not call close itself.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            m_ModelDict[kvGvMenu.Close].Invoke();
        }

    }
}
