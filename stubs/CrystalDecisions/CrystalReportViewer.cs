// Stand-in for CrystalDecisions.Windows.Forms.CrystalReportViewer: shows the listing of the report
// document it is given (see ReportDocument) as read-only text; the toolbar switches are kept only.
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace CrystalDecisions.Windows.Forms
{
    public enum ToolPanelViewType
    {
        None
    }

    public class CrystalReportViewer : UserControl
    {
        private readonly TextBox _text = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 9f) };
        private object _reportSource;

        public CrystalReportViewer()
        {
            Controls.Add(_text);
        }

        public object ReportSource
        {
            get { return _reportSource; }
            set
            {
                _reportSource = value;
                _text.Lines = value is ReportDocument report ? report.Listing(" | ").ToArray() : new string[0];
            }
        }

        /// <summary>1 (page width) and 2 (whole page) show the text at its normal size; larger
        /// values are a percentage.</summary>
        public void Zoom(int zoomLevel)
        {
            _text.Font = new Font(FontFamily.GenericMonospace, 9f * (zoomLevel > 2 ? zoomLevel : 100) / 100);
        }

        public int ActiveViewIndex { get; set; }
        public bool ShowCloseButton { get; set; }
        public bool ShowCopyButton { get; set; }
        public bool ShowExportButton { get; set; }
        public bool ShowGotoPageButton { get; set; }
        public bool ShowGroupTreeButton { get; set; }
        public bool ShowParameterPanelButton { get; set; }
        public bool ShowRefreshButton { get; set; }
        public bool ShowTextSearchButton { get; set; }
        public ToolPanelViewType ToolPanelView { get; set; }
    }
}
