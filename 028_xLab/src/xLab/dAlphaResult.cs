/*
 * Borderless picker that shows the alpha results for one result and lets the user pick a row. The
 * caller passes a DResult; on load the grid is filled from TestHelper using its r_rsid, and the
 * row whose ars_id equals the number in r_raw is highlighted as the current choice. Mouse clicks
 * move the highlight, and Accept or Cancel sets value before closing: either the chosen ars_id or
 * -1.
 */
using C1.Win.C1FlexGrid;
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using xLabShared;

namespace xLab
{
    public partial class dAlphaResult : Form
    {
        public DResult oResult { get; set; }
        private Control caller { get; set; }
        /// <summary>
        /// Outcome read by the caller after the form closes: an ars_id, or -1 for cancel or no
        /// change.
        /// </summary>
        public int value { get; set; }

        /// <summary>
        /// Currently highlighted row, and the row preselected on load; Accept compares them to
        /// detect a change. Both start at 0, so with no preselection and no click the result is -1.
        /// </summary>
        private int selectedRow = 0;
        private int previousRow = 0;
        private CellStyle csSelected;
        private CellStyle csNotSelected;
        private string hdr = String.Empty;

        public dAlphaResult(Control caller_, DResult result_, string hdr_ = "Select result for:")
        {
            InitializeComponent();
            caller = caller_;
            hdr = hdr_;
            oResult = result_;
        }

        private void dAlphaResult_Load(object sender, EventArgs e)
        {
            // Initialise fg_Alpha
            csSelected = fg_Alpha.Styles.Add("Selected");
            csSelected.ForeColor = Color.White;
            csSelected.BackColor = Color.Blue;
            csNotSelected = fg_Alpha.Styles.Add("NotSelected");
            csNotSelected.BackColor = Color.White;
            csNotSelected.ForeColor = Color.Black;
            // Populate Location
            Location = caller.PointToScreen(new Point(0, 0));
            tb_Hdr.Text = hdr;
            TestHelper th_ = new TestHelper();

            DataTable dtAlpha = new DataTable();
            dtAlpha = th_.returnDTAlphaResults(Convert.ToInt32(oResult.r_rsid.Get()));
            fg_Alpha.AutoResize = true;
            fg_Alpha.DataSource = dtAlpha;
            fg_Alpha.Cols["ars_id"].Visible = false;
            fg_Alpha.Cols["x_flagid"].Visible = false;

            Int32 alphaId_ = 0;
            // A non-numeric r_raw leaves nothing preselected.
            if (!Int32.TryParse(oResult.r_raw.Get(), out alphaId_)) return;
            // FindRow searches the ars_id column from row 1 with wrap-around and returns -1 when
            // no row matches; selectedRow then stays -1 until a click.
            selectedRow = fg_Alpha.FindRow(alphaId_,1,fg_Alpha.Cols.IndexOf("ars_id"),true);
            if (selectedRow < 0) return;
            previousRow = selectedRow;
            fg_Alpha.Rows[selectedRow].Style = csSelected;
            fg_Alpha.Select(selectedRow,1);
        }

        private void fg_Alpha_MouseUp(object sender, MouseEventArgs e)
        {
            int mouseRow = fg_Alpha.MouseRow;
            // Ignores clicks on the header row, outside the rows (MouseRow -1) and on the row
            // already highlighted.
            if (mouseRow<1 || mouseRow>fg_Alpha.Rows.Count || mouseRow==selectedRow) return;
            if (selectedRow != -1) fg_Alpha.Rows[selectedRow].Style = csNotSelected;
            fg_Alpha.Rows[mouseRow].Style = csSelected;
            selectedRow = mouseRow;
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            value = -1;
            Close();
        }

        private void btn_Accept_Click(object sender, EventArgs e)
        {
            // Example: row 3 is preselected and the user clicks row 5, so value becomes row 5's
            // ars_id; clicking back onto row 3 gives -1.
            if (previousRow == selectedRow || selectedRow < 0) value = -1;
            else value = Convert.ToInt32(fg_Alpha.Rows[selectedRow]["ars_id"]);
            Close();
        }
    }
}
