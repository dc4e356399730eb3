/*
 * Lets the user pick a saved print order or start a new one, shows its tests and each test's
 * results as a two-level tree in the grid, and saves the ordering. InitControl must run first: it
 * creates the helpers and fills the combo through setupReportList. Picking index 0 ("<New>")
 * builds a PrintOrder from every test and its linked results; any other index loads one through
 * PrintOrderHelper; setupTestFG then renders thisPrintOrder. fg_Order_AfterEdit copies edited
 * order numbers back into the in-memory objects and sets mDirty, and save writes the object
 * through the helper and rebuilds the list.
 */
namespace xLab
{
    using System;
    using System.Data;
    using System.Windows.Forms;
    using xLabShared;
    using xLab.Enums;

    public partial class cReportOrder : UserControl, CommonLib.IControlInit
    {
        /// <summary>
        /// Combo source; row 0 is the inserted "&lt;New&gt;" entry, so a combo index is also a row
        /// index here.
        /// </summary>
        DataTable dtNames;
        DataTable dtTests;
        DataTable dtResults;
        lblScripHelper lh;
        PrintOrderHelper ph;
        /// <summary>
        /// The order currently shown; setupTestFG, fg_Order_AfterEdit and save all read it, so it
        /// must be set by a combo selection first.
        /// </summary>
        PrintOrder thisPrintOrder;
        bool initialize;          //true if initializing page or setting datavalues from catalog
        /// <summary>
        /// Set by grid edits and cleared after any load, save or clear; isDirty and clear use it to
        /// offer saving.
        /// </summary>
        bool mDirty;

        public cReportOrder()
        {
            this.InitializeComponent();
        }

        public void InitControl()
        {
            MenuColors.SetScreenToolStrip(this.menuStrip1);
            this.BackColor = System.Drawing.Color.Transparent;

            initialize = true;

            dtNames = new DataTable();
            lh = new lblScripHelper();
            ph = new PrintOrderHelper();

            this.cb_ReportOrderName.DataSource = null;

            setupReportList();

            mDirty = false;

        }

        /// <summary>
        /// Returns true when the caller should stay on this screen: on Cancel, or on Yes when the
        /// save leaves mDirty set (for example an empty name makes save return early).
        /// </summary>
        public bool isDirty()
        {

            if (!mDirty) return false;

            CommonLib.MsgBoxExit mbe = new CommonLib.MsgBoxExit();
            mbe.ShowDialog();
            switch (mbe.DialogResult)
            {
                case DialogResult.Cancel:
                    return true;
                case DialogResult.No:
                    return false;
                case DialogResult.Yes:
                    this.saveToolStripMenuItem_Click(this, EventArgs.Empty);
                    if (this.mDirty) return true;
                    break;
            }
            return false;

        }

        /// <summary>
        /// Reloads the names and hides the editing controls; also ends the initialize phase started
        /// by InitControl.
        /// </summary>
        private void setupReportList()
        {
            // Grouping by po_name gives one combo entry per name.
            dtNames = lh.readDTQuery("Select po_name, po_id from printorder Group By po_name order by po_name");
            // The data source is cleared before Items.Clear because WinForms refuses to clear
            // Items while the combo is data-bound.
            this.cb_ReportOrderName.DataSource = null;
            this.cb_ReportOrderName.Items.Clear();
            DataRow newrow = dtNames.NewRow();
            newrow["po_name"] = "<New>";
            newrow["po_id"] = 0;
            // Id 0 marks the new entry; the selection handler tests index 0 rather than this id.
            dtNames.Rows.InsertAt(newrow, 0);

            this.cb_ReportOrderName.DataSource = dtNames;
            this.cb_ReportOrderName.DisplayMember = "po_name";
            this.cb_ReportOrderName.ValueMember = "po_id";
            // Nothing is selected, and the handler ignores index -1.
            this.cb_ReportOrderName.SelectedIndex = -1;

            fg_Order.Visible = false;
            lbl_ordername.Visible = false;
            tb_Name.Visible = false;

            initialize = false;

        }

        /// <summary>
        /// Columns: 0 code (tree column), 1 name, 2 test order, 3 hidden id (test id on test rows,
        /// result id on result rows), 4 result order, 5 hidden row kind, 6 hidden parent test id on
        /// result rows.
        /// </summary>
        private void setupTestFG()
        {
            fg_Order.AutoResize = true;
            fg_Order.Tree.Style = C1.Win.C1FlexGrid.TreeStyleFlags.Symbols | C1.Win.C1FlexGrid.TreeStyleFlags.Lines | C1.Win.C1FlexGrid.TreeStyleFlags.Leaf;
            fg_Order.Tree.Column = 0;
            fg_Order.Cols.Fixed = 0;
            fg_Order.Cols.Count = 7;
            // Keeps only the header row, discarding rows of any previously shown order.
            fg_Order.Rows.Count = 1;
            fg_Order.Cols[2].DataType = typeof(int);
            fg_Order.Cols[4].DataType = typeof(int);

            C1.Win.C1FlexGrid.CellStyle hs = fg_Order.Styles.Add("tHeader");
            hs.BackColor = System.Drawing.Color.LightCyan;
            hs.ForeColor = System.Drawing.Color.DarkBlue;
            C1.Win.C1FlexGrid.CellStyle hr = fg_Order.Styles.Add("rHeader");
            hr.BackColor = System.Drawing.Color.White;
            hr.ForeColor = System.Drawing.Color.Black;

            fg_Order.Rows[0][0] = "Code";
            fg_Order.Rows[0][1] = "Name";
            fg_Order.Rows[0][2] = "Test Order";
            fg_Order.Rows[0][4] = "Result Order";
            foreach (TestPo tp in thisPrintOrder.testlist)
            {
                //add test stuff first
                string[] row = new string[6];
                row[0] = tp.ts_code.Get();
                row[1] = tp.ts_name.Get();
                row[2] = tp.x_ptsorder.Get().ToString();
                row[3] = tp.x_pts.Get().ToString();
                row[5] = "Test";
                // Each test row is appended as a level-0 node; its result rows follow it as plain
                // rows, which places them under that node in the tree.
                fg_Order.AddItem(row, fg_Order.Rows.Count, 0);

                C1.Win.C1FlexGrid.Row r = fg_Order.Rows[fg_Order.Rows.Count - 1];
                r.Style = hs;
                r.IsNode = true;
                C1.Win.C1FlexGrid.Node nd = r.Node;
                nd.Level = 0;

                //then loop result stuff add child
                foreach (ResultPo rp in tp.resultlist)
                {
                    string[] rrow = new string[7];
                    rrow[0] = rp.rs_code.Get();
                    rrow[1] = rp.rs_name.Get();
                    rrow[3] = rp.x_rs.Get().ToString();
                    rrow[4] = rp.x_rsorder.Get().ToString();
                    rrow[5] = "Result";
                    // The parent test id lets an edit of the result order find the owning TestPo.
                    rrow[6] = tp.x_pts.Get().ToString();
                    this.fg_Order.AddItem(rrow);
                    C1.Win.C1FlexGrid.Row rr = fg_Order.Rows[fg_Order.Rows.Count - 1];
                    rr.Style = hr;
                    rr.IsNode = false;
                }

            }
            fg_Order.Cols[0].AllowEditing = false;
            fg_Order.Cols[0].AllowSorting = true;
            fg_Order.Cols[1].AllowEditing = false;
            fg_Order.Cols[2].AllowSorting = true;
            fg_Order.Cols[3].Visible = false;
            fg_Order.Cols[5].Visible = false;
            fg_Order.Cols[6].Visible = false;

            fg_Order.Cols[2].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            fg_Order.Cols[4].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            fg_Order.AutoSizeCols();
            // Shows the tree at level 0, so the tests are listed with their results collapsed.
            fg_Order.Tree.Show(0);
        }

        private void setupExisting()
        {
            ;
        }
        /// <summary>
        /// Test order starts at 1 in ts_code order; each test's results restart at 1 in query
        /// order, e.g. tests A and B get 1 and 2, and B's three results get 1, 2 and 3.
        /// </summary>
        private void setupNew()
        {
            thisPrintOrder = new PrintOrder();

            //get test static and loop
            dtTests = lh.readDTQuery("Select ts_id,ts_code,ts_name From teststatic Order By ts_code");
            int itsorder = 0;
            foreach (DataRow dr in dtTests.Rows)
            {
                itsorder++;
                TestPo tmptp = new TestPo();
                tmptp.x_pts.Set(dr["ts_id"]);
                tmptp.x_ptsorder.Set(itsorder);
                tmptp.ts_code.Set(dr["ts_code"]);
                tmptp.ts_name.Set(dr["ts_name"]);
                thisPrintOrder.testlist.Add(tmptp);

                int iresorder = 0;
                dtResults = lh.readDTQuery(string.Format("SELECT rs_id,rs_code,rs_name,rs_type FROM xtsrs LEFT JOIN resultstatic ON rs_id = x_rs WHERE x_ts ={0} ", System.Convert.ToInt32(dr["ts_id"])));
                foreach (DataRow drr in dtResults.Rows)
                {
                    iresorder++;
                    ResultPo tmprp = new ResultPo();
                    tmprp.rs_code.Set(drr["rs_code"]);
                    tmprp.rs_name.Set(drr["rs_name"]);
                    tmprp.x_rs.Set(drr["rs_id"]);
                    tmprp.x_rsorder.Set(iresorder);
                    // Stores the parent test id on each result.
                    tmprp.x_tspid.Set(dr["ts_id"]);
                    tmptp.resultlist.Add(tmprp);

                }
            }
        }

        private void cb_ReportOrderName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skips selection changes made by the code itself while initialize is set.
            if (initialize) return;
            if(cb_ReportOrderName.SelectedIndex == -1) return;

            // Index 0 is the "<New>" row inserted by setupReportList.
            if (cb_ReportOrderName.SelectedIndex == 0)
            {
                //NEW
                setupNew();
                setupTestFG();
                lbl_ordername.Visible = true;
                tb_Name.Visible = true;
                fg_Order.Visible = true;
                tb_Name.Focus();
                mDirty = false;
                return;
            }
            //going to edit so get print order
            tb_Name.Text = cb_ReportOrderName.SelectedText;
            // The name box is hidden when editing, so an existing order is saved under the name
            // filled in below.
            lbl_ordername.Visible = false;
            tb_Name.Visible = false;
            // Reads the name from dtNames at the combo index, which matches because the combo is
            // bound to that table.
            tb_Name.Text = dtNames.Rows[cb_ReportOrderName.SelectedIndex]["po_name"].ToString();
            thisPrintOrder = ph.readPrintOrder(System.Convert.ToInt32(cb_ReportOrderName.SelectedValue));
            setupTestFG();
            fg_Order.Visible = true;
            // A freshly loaded or built order counts as unchanged.
            mDirty = false;

        }

        private void fg_Order_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {

            // Test order edits: column 3 of a test row holds the test id used to find its TestPo.
            if (e.Col == 2)
            {
                int tsid = Convert.ToInt32(fg_Order.Rows[e.Row][3]);
                TestPo tp = thisPrintOrder.testlist.Find(t => t.x_pts.Get() == tsid);
                if (tp != null)
                {
                    tp.x_ptsorder.Set(fg_Order.Rows[e.Row][2]);
                    // Only objects read from storage move to eUpdated; other statuses are kept.
                    if (tp.status == eStatus.eRead) tp.status = eStatus.eUpdated;
                }
            }
            else if (e.Col == 4)
            {
                // Result order edits: column 6 gives the parent test and column 3 the result id.
                int tsid = Convert.ToInt32(fg_Order.Rows[e.Row][6]);
                int rsid = Convert.ToInt32(fg_Order.Rows[e.Row][3]);
                TestPo tp = thisPrintOrder.testlist.Find(t => t.x_pts.Get() == tsid);
                if (tp != null)
                {
                    // The parent test is marked updated as well as the result.
                    if (tp.status == eStatus.eRead) tp.status = eStatus.eUpdated;
                    ResultPo rp = tp.resultlist.Find(r => r.x_rs.Get() == rsid);
                    if (rp != null)
                    {
                        rp.x_rsorder.Set(fg_Order.Rows[e.Row][4]);
                        if (rp.status == eStatus.eRead) rp.status = eStatus.eUpdated;
                    }

                }
            }


            // Any edited column marks the screen dirty, even one with no matching object.
            mDirty = true;
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // An empty name stops the save and leaves mDirty unchanged, which isDirty relies on.
            if (tb_Name.Text == string.Empty)
            {
                MessageBox.Show("You must specify a Name for this Print Order File");
                return;
            }
            else
            {
                thisPrintOrder.po_name.Set(tb_Name.Text);
                // The order is saved first, then savePOall is called with the same object.
                ph.savePrintOrder(thisPrintOrder);
                ph.savePOall(thisPrintOrder);
            }
            fg_Order.Visible = false;
            setupReportList();

            // The flag stops the reset to -1 from reaching the selection handler.
            initialize = true;
            cb_ReportOrderName.SelectedIndex = -1;
            mDirty = false;

            initialize = false;

        }

        private void clearToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (mDirty)
            {
                if (MessageBox.Show("Your changes have not been saved.  Do you wish to save changes before clearing?", "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // If this save is refused for an empty name, clearing still goes ahead and the
                    // edits are dropped.
                    saveToolStripMenuItem_Click(sender, e);
                }
            }
            
            // Same guard as in save, so resetting the selection does not load anything.
            initialize = true;
            cb_ReportOrderName.SelectedIndex = -1;
            fg_Order.Visible = false;
            mDirty = false;

            initialize = false;
        }

        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }


    }
}
