/*
 * A user control for editing print orders, which set the order in which tests, and each test's
 * results, are listed. The combo box lists the stored print orders plus a leading "<New>" entry.
 * Choosing "<New>" builds a fresh PrintOrder from every test and its linked results, and choosing
 * a stored name loads that order through PrintOrderHelper. Clicking a test fills the results grid.
 * Edits to the Order column of either grid go into the TestPo or ResultPo object kept in that
 * row's hidden "object" column and set the dirty flag. Saving writes the whole PrintOrder back,
 * rebuilds the list and hides both grids.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;
using CommonLib;
using System.Diagnostics;
using xLabShared;
using xLab.Enums;

namespace xLab
{
  public partial class cReportingOrder : UserControl, IControlInit
    {
        #region Constructor and Local Variables

        /// <summary>
        /// While true, cb_ReportOrderName_SelectedIndexChanged returns at once, so code can reset
        /// the combo's selection without loading or building an order.
        /// </summary>
        bool initialize; 
        /// <summary>
        /// Set by edits in either grid's Order column and cleared on load, save and clear; isDirty
        /// prompts only when it is set.
        /// </summary>
        private bool mDirty; 

        /// <summary>
        /// Data source of the combo box; row 0 is the inserted "&lt;New&gt;" entry, so a combo
        /// index is also a row index here.
        /// </summary>
        DataTable dtNames; 
        DataTable dtTests; 
        DataTable dtResults; 
        /// <summary>
        /// ts_code values read once in InitControl; tests whose code has no row here are hidden
        /// when the orderable-only box is ticked.
        /// </summary>
        DataTable dtOrderable;

        private GlobalData globalData = GlobalData.Instance; 


        lblScripHelper        lh;   
        PrintOrderHelper      ph; 
        PatientHelper         pth; 

        /// <summary>
        /// The order being edited; the grid rows hold references to its TestPo and ResultPo
        /// objects, so grid edits change it directly. It is null until a combo entry is chosen.
        /// </summary>
        PrintOrder thisPrintOrder; 

        /// <summary>
        /// The test last clicked in fg_Tests; its results fill fg_Results, and fg_Results_AfterEdit
        /// also updates its status.
        /// </summary>
        TestPo currentTest; 

        

        #endregion 

        #region Overrides 
        public cReportingOrder()
        {
            InitializeComponent();

        }

        #endregion
        #region Intialize Methods 
        /// <summary>
        /// Must run before the control is used, because the helpers, dtOrderable and the combo list
        /// are created here and not in the constructor. setupReportList sets initialize back to
        /// false.
        /// </summary>
        public void InitControl()
        {

            MenuColors.SetScreenToolStrip(this.menuStrip1);

            this.BackColor = System.Drawing.Color.Transparent;
            initialize = true;

            dtNames = new DataTable(); 
            lh = new lblScripHelper();
            ph = new PrintOrderHelper(); 
            pth = new PatientHelper(); 

            this.cb_ReportOrderName.DataSource = null; 

            dtOrderable = pth.genericDtQuery("SELECT ts_code FROM xoets LEFT JOIN teststatic ON ts_code = xoe_tscode");
            setupReportList(); 

            mDirty = false; 

        }
        /// <summary>
        /// Returns true when the caller should stay on this control: changes exist and the user
        /// cancels, or the user chooses to save but mDirty is still set afterwards. Answering No
        /// discards the changes and returns false.
        /// </summary>
        public bool isDirty()

        {
            if (!mDirty) { return false; }

            MsgBoxExit yorn = new MsgBoxExit(); 

            yorn.ShowDialog(); 

            switch  (yorn.DialogResult) 

            {
                case DialogResult.Cancel:
                    return true ; 
                case DialogResult.No: 
                    return false; 
                case DialogResult.Yes:
                    saveToolStripMenuItem_Click(this, EventArgs.Empty);
                    // The save handler returns early with mDirty still set when no name was
                    // entered, and this check turns that into staying on the control.
                    if (mDirty) { return true; }
                    break;                              // error saving//
            }
            
            return false; 
        }

        #endregion

        #region Event Handlers

        #region Menu Commands

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // An empty name stops the save before anything is written and leaves the dirty flag
            // set.
            if (tb_Name.Text == String.Empty) { MessageBox.Show("You must specify a Name for this Print Order File"); return; }

            if (fg_Results.Visible) { fg_Results.Select(0, 0); }
            fg_Tests.Select(0, 0);


            thisPrintOrder.po_name.Set(tb_Name.Text);
            // The name is copied onto the order before both helper calls, so the same name reaches
            // savePrintOrder and savePOall.
            ph.savePrintOrder(thisPrintOrder);
            ph.savePOall(thisPrintOrder); 

            // The list is rebuilt so a newly saved name appears. initialize is raised around the
            // selection reset so the handler does not reload, and the user must then pick an order
            // again.
            setupReportList(); 
            initialize = true; 
            cb_ReportOrderName.SelectedIndex = - 1;

 
            mDirty = false;  //      Clear dirty flag 
            initialize = false; 
            gb_Results.Visible = false;
            gb_Tests.Visible = false; 


        }
  
        private void clearToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (mDirty)
            {
                if( MessageBox.Show("Your changes have not been saved.  Do you wish to save changes before clearing?",
                    "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes)
                { saveToolStripMenuItem_Click(sender, e); }
            }

            // Whatever the user answers, the dirty flag is then cleared and both grids are hidden,
            // so any edits that were not saved are dropped.
            initialize = true ;
            cb_ReportOrderName.SelectedIndex = -1;
            mDirty = false; 
            gb_Results.Visible = false;
            gb_Tests.Visible = false;
            initialize = false; 

        }

        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the help page under programDataPath with the shell's default handler for the
            // file.
            string pathName = String.Format("{0}\\Help\\Reports\\ReportOrder.html", globalData.programDataPath); 

            try
            {
                Process.Start(pathName);
            }
            catch (System.ComponentModel.Win32Exception noBrowser)
            {
                // A Win32Exception is reported only when its ErrorCode equals this value; other
                // Win32Exceptions pass without a message, and any other exception shows its text.
                if (noBrowser.ErrorCode == -2147467259)
                    MessageBox.Show(noBrowser.Message);
            }
            catch (System.Exception other)
            {
                MessageBox.Show(other.Message);
            }

        }

        #endregion

        #region Screen handlers 

        private void setupReportList()
        {
             // Grouping by po_name gives one combo entry per name. For example, stored names "A"
             // and "B" become items "<New>", "A", "B", and index 2 selects "B".
             dtNames = lh.readDTQuery("Select po_name, po_id from printorder Group By po_name order by po_name");

            this.cb_ReportOrderName.DataSource = null;
            this.cb_ReportOrderName.Items.Clear();

            DataRow dr = dtNames.NewRow();
            dr["po_name"] = "<New>";
            dr["po_id"] = 0;

            // "<New>" goes in at position 0 with po_id 0, which is why the selection handler
            // treats index 0 as a new order.
            dtNames.Rows.InsertAt(dr, 0);

            this.cb_ReportOrderName.DataSource = dtNames;
            this.cb_ReportOrderName.DisplayMember = "po_name";
            this.cb_ReportOrderName.ValueMember = "po_id";
            this.cb_ReportOrderName.SelectedIndex = -1;

            gb_Tests.Visible = false;
            gb_Results.Visible = false; 
            lbl_ordername.Visible = false; 
            tb_Name.Visible = false;
            // Cuts fg_Tests back to its header row so no tests from the earlier order remain.
            fg_Tests.Rows.Count = 1; 


            initialize = false;
        }

        private void cb_ReportOrderName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index -1 also arrives when the data source is rebound or the selection is cleared,
            // and it is ignored.
            if (initialize || cb_ReportOrderName.SelectedIndex == -1) return;

            gb_Results.Visible = false;

            if (cb_ReportOrderName.SelectedIndex == 0)
            {
                setupNew();
                setupTestFG();

                lbl_ordername.Visible = true; tb_Name.Visible = true; tb_Name.Focus();
                mDirty = false; gb_Tests.Visible = true;
                return;
            }

           tb_Name.Text = cb_ReportOrderName.SelectedText;
          
           lbl_ordername.Visible = false;
           // Read from dtNames by index, which matches the combo items because the combo is bound
           // to this table.
           tb_Name.Text = dtNames.Rows[cb_ReportOrderName.SelectedIndex]["po_name"].ToString();
            // SelectedValue is the po_id of the chosen row, since ValueMember is "po_id".
            thisPrintOrder = ph.readPrintOrder(Convert.ToInt32(cb_ReportOrderName.SelectedValue));
            setupTestFG();
            gb_Tests.Visible = true;
            mDirty = false;
        }

        /// <summary>
        /// Builds a new order holding every teststatic row in ts_code order, numbering tests 1, 2,
        /// 3 in that order. Each test's results come from a separate query and are numbered from 1
        /// per test, in the order that query returns them. For example, tests ALB then CBC get
        /// orders 1 and 2, and CBC's three results get 1 to 3.
        /// </summary>
        private void setupNew()
        {
            thisPrintOrder = new PrintOrder();
                
            dtTests = lh.readDTQuery("Select ts_id,ts_code,ts_name From teststatic Order By ts_code");

           

            int tsCounter = 0; 

            foreach ( DataRow dr in dtTests.Rows)

            {
                tsCounter++; 

                TestPo thisTestPo = new TestPo(); 

                thisTestPo.x_pts.Set(dr["ts_id"]); 
                thisTestPo.x_ptsorder.Set(tsCounter); 
                thisTestPo.ts_code.Set(dr["ts_code"]);
                thisTestPo.ts_name.Set(dr["ts_name"]);

           

                thisPrintOrder.testlist.Add(thisTestPo); 

                int rsCounter = 0; 

               dtResults = lh.readDTQuery(
                    String.Format("SELECT rs_id,rs_code,rs_name,rs_type FROM xtsrs LEFT JOIN resultstatic ON rs_id = x_rs WHERE x_ts ={0} ",
                    Convert.ToInt32(dr["ts_id"])));

                foreach (DataRow rsRow in dtResults.Rows)
                {
                    rsCounter++;
                    ResultPo thisResultPo = new ResultPo();
                    thisResultPo.rs_code.Set(rsRow["rs_code"]);
                    thisResultPo.rs_name.Set(rsRow["rs_name"]);
                    thisResultPo.x_rs.Set(rsRow["rs_id"]);
                    thisResultPo.x_rsorder.Set(rsCounter);
                    // Each result records the ts_id of the test it belongs to.
                    thisResultPo.x_tspid.Set(dr["ts_id"]); 

                    thisTestPo.resultlist.Add(thisResultPo);  
                }

            }
       
        }

        private void setupTestFG()
        {
           // The MouseUp handler is removed here and added again at the end, so repeated rebuilds
           // attach it only once.
           fg_Tests.MouseUp -= new System.Windows.Forms.MouseEventHandler(this.Fg_Tests_MouseUp);

            // Initialize counts
            this.fg_Tests.Rows.Count = 1;
            this.fg_Tests.Cols.Count = 4;

            // Set column names
            this.fg_Tests.Cols[0].Name = "object";
            // Column 0 holds the TestPo and is hidden by the designer's ColumnInfo. With Code and
            // Name read-only, Order is the only column a user can edit.
            this.fg_Tests.Cols[1].Name = "Code";
            this.fg_Tests.Cols[2].Name = "Name";
            this.fg_Tests.Cols[3].Name = "Order";

            // Set column headers
            this.fg_Tests.Rows[0]["Code"] = "Code";
            this.fg_Tests.Rows[0]["Name"] = "Test Name";
            this.fg_Tests.Rows[0]["Order"] = "Order";
            this.fg_Tests.Cols[1].AllowEditing = false;
            this.fg_Tests.Cols[2].AllowEditing = false;


             // Fill the grid with the tests of the print order 
            foreach ( TestPo thisTest in thisPrintOrder.testlist)
            {
                // Add new row.
                this.fg_Tests.Rows.Add();
                // Get reference to new row.
                Row dr = this.fg_Tests.Rows[this.fg_Tests.Rows.Count - 1];
                // Fill cells
                dr["object"] = thisTest;
                dr["Code"] = thisTest.ts_code.Get();
                dr["Name"] = thisTest.ts_name.Get();
                dr["Order"] = thisTest.x_ptsorder.Get();
            }

            // Size columns to fit data
            this.fg_Tests.AutoSizeCols();

            // Passing no sender reapplies the current checkbox state to the rows just added.
            ckb_OrderableOnly_CheckedChanged(null, EventArgs.Empty);

            fg_Tests.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Fg_Tests_MouseUp);
        }

        private void fg_Tests_AfterEdit(object sender, RowColEventArgs e)
        {
            // Only the Order column can be edited
            if (e.Col != 3) return;
   
            TestPo po = (TestPo)fg_Tests.Rows[e.Row]["object"];

            // The cell value is stored on the TestPo. Only a status of eformat is moved to
            // eFindEntry, and other statuses stay as they are.
            po.x_ptsorder.Set(fg_Tests.Rows[e.Row]["Order"]);
            mDirty = true;
           

            if (po.status == eStatus.eformat)
                po.status = eStatus.eFindEntry;
     }

        private void ckb_OrderableOnly_CheckedChanged(object sender, EventArgs e)
        {
            string selectOrd = String.Empty; 

            if (ckb_OrderableOnly.Checked)
            {
                for (int row = 1; row < fg_Tests.Rows.Count; row++)
                {
                    // Single quotes are doubled for the DataTable filter, so a code O'X becomes
                    // ts_code='O''X'.
                    selectOrd = "ts_code='" + fg_Tests.Rows[row]["Code"].ToString().Replace("'", "''") + "'";
                    DataRow[] dr = dtOrderable.Select(selectOrd);

                    if (dr.Length == 0)
                    {
                        fg_Tests.Rows[row].Visible = false;
                    }
                    else
                    {
                        fg_Tests.Rows[row].Visible = true; 
                    }

                }

            }
            else 
            {
                // When unticked, every data row is shown again; row 0 is the header and is
                // skipped.
                for (int row = 1; row < fg_Tests.Rows.Count; row++)
                {
                    fg_Tests.Rows[row].Visible = true;
                }
            }
        }


        private void Fg_Tests_MouseUp(object sender, MouseEventArgs e)
        {
            int row = fg_Tests.MouseRow;
            int col = fg_Tests.MouseCol;
            // MouseRow is 0 on the header and negative outside the cells, so only data rows reach
            // the cast below.
            if (row < 1 || row > this.fg_Tests.Rows.Count - 1) return;

            currentTest = (TestPo)fg_Tests.Rows[row]["object"];
            setupResultFG(currentTest); 

        }

        /// <summary>
        /// Rebuilds fg_Results from the given test on each click; a test with no results shows only
        /// the header row.
        /// </summary>
        private void setupResultFG(TestPo thisXtest)
        {



            // Initialize counts
            this.fg_Results.Rows.Count = 1;
            this.fg_Results.Cols.Count = 4;

            // Set column names
            this.fg_Results.Cols[0].Name = "object";
            this.fg_Results.Cols[1].Name = "Code";
            this.fg_Results.Cols[2].Name = "Name";
            this.fg_Results.Cols[3].Name = "Order";
 
 
            // Set column headers
            this.fg_Results.Rows[0]["Code"] = "Code";
            this.fg_Results.Rows[0]["Name"] = "Name";
            this.fg_Results.Rows[0]["Order"] = "Order";
            this.fg_Results.Cols[1].AllowEditing = false;
            this.fg_Results.Cols[2].AllowEditing = false;


             // Fill the grid with the results of the test 
            foreach ( ResultPo thisResult in thisXtest.resultlist)
            {
                // Add new row.
                this.fg_Results.Rows.Add();
                // Get reference to new row.
                Row dr = this.fg_Results.Rows[this.fg_Results.Rows.Count - 1];
                // Fill cells
                dr["object"] = thisResult;
                dr["Code"] = thisResult.rs_code.Get();
                dr["Name"] = thisResult.rs_name.Get();
                dr["Order"] = thisResult.x_rsorder.Get();
            }
 
            // Size columns to fit data
            this.fg_Results.AutoSizeCols();

            // Make the FG show 
            gb_Results.Visible = true;

        }

        private void fg_Results_AfterEdit(object sender, RowColEventArgs e)
        {
            // Only the Order column can be edited
            if (e.Col != 3) return;

            ResultPo po = (ResultPo)fg_Results.Rows[e.Row]["object"];

            po.x_rsorder.Set(fg_Results.Rows[e.Row]["Order"]);
            mDirty = true;

            // Writes the stored value back into the cell, so the grid shows the order as the field
            // holds it after Set.
            fg_Results.Rows[e.Row]["Order"] = po.x_rsorder.Get();

            if (po.status == eStatus.eformat)
                po.status =  eStatus.eFindEntry;

            // A result edit also moves the owning test out of eformat, so the test's status
            // changes along with its results.
            if (currentTest.status == eStatus.eformat)
                currentTest.status = eStatus.eFindEntry;
        }


        #endregion
        #endregion
    }
}
