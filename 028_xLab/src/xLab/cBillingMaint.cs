/*
 * A user control for three kinds of billing data, each on its own tab: billing types, a
 * per-billing-type price for every test, and the CPT code of each test. Data is read through
 * BillingHelper and TestHelper into lists, copied into DataTables, and bound to grids and list
 * controls. Edits mark table rows as Changed and set one of three dirty flags; saving walks the
 * changed rows, writes them back, and rebuilds the tab. The initialize flag makes the change
 * handlers ignore events raised while code fills controls. InitControl must run after the
 * constructor and before use, because it creates the helper, the row styles and the loaded data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using xLabShared;
using xLab.Enums;


namespace xLab
{
    public partial class cBillingMaint : UserControl, CommonLib.IControlInit
    {

        /// <summary>
        /// Shared singleton; only its programDataPath is read here, to build the help file path.
        /// </summary>
        private GlobalData globalData = GlobalData.Instance ;
        /// <summary>
        /// Grid row currently painted with csSelected, or -1 when no row is highlighted, so
        /// MouseDown knows which row to repaint as unselected.
        /// </summary>
        private int lastSelectedBTRow = -1;
        /// <summary>
        /// While true, the TextChanged, SelectedIndexChanged and CPT AfterEdit handlers return at
        /// once, so filling controls from code is not taken as a user edit.
        /// </summary>
        private bool initialize = true;
        #region initialization

        public cBillingMaint()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Order matters: bh must exist before initializeFeeScheduleTab reads the billing types,
        /// and initializefgbilltype iterates thisBillTypeList, which that call loads.
        /// initializeCptCodes builds the table that initializeCptCodeFG binds.
        /// </summary>
        public void InitControl()
        {
            MenuColors.SetScreenToolStrip(menuStrip1);
            BackColor = Color.Transparent;
            bh = new BillingHelper ();
            // Two named styles on the billing type grid; MouseDown swaps rows between them to show
            // the chosen row.
            csSelected = fg_BillType.Styles.Add("Selected");
            csSelected.BackColor = Color.Blue;
            csSelected.ForeColor = Color.White;
            csSelected.Font = new Font(Font, FontStyle.Bold);
            csNotSelected = fg_BillType.Styles.Add("NotSelected");
            csNotSelected.BackColor = Color.White;
            csNotSelected.ForeColor = Color.Black;
            csNotSelected.Font = new Font(Font, FontStyle.Bold);
            initialize = true;
            // initializeFeeScheduleTab sets initialize back to false on return, so the calls after
            // it run with the flag already cleared.
            initializeBillingTypeTab();
            initializeFeeScheduleTab();
            initializefgbilltype();
            initializeCptCodes();
            initializeCptCodeFG();
            currentTab = tab_BillingType;
            tab_CptCodes.SelectedTab = tab_BillingType;
            // All three flags are reset last, after loading, so nothing the setup raised counts as
            // a pending change.
            mFeeScheduleDirty = false;
            mBilltypeDirty = false;
            mCptCodesDirty = false;

            initialize = false;
        }
        private void initializeBillingTypeTab()
        {
            lbl_FeedBack.Visible = false;
            tb_BTCode.Text = string.Empty;
            tb_BTDescription.Text = string.Empty;
            gb_BillingType.Visible = false;
        }
        /// <summary>
        /// Reloads every billing type and fills both the copy-from combo and the billing type list,
        /// leaving nothing selected and the fee grid hidden until a type is picked.
        /// </summary>
        private void initializeFeeScheduleTab()
        {
            initialize = true ;
            lbl_FeeFeedback.Visible = false;
            gb_FeeSchedule.Visible = false;
            if (thisFeeShedule != null)

                thisFeeShedule.Clear();
            // Also the list that initializefgbilltype and the billing type grid handlers search,
            // so this call refreshes it for both tabs.
            thisBillTypeList = bh.readBillTypeAll();
            dtCopyFrom = new DataTable();
            dtCopyFrom.Columns.Add("bt_id", typeof(int));
            dtCopyFrom.Columns.Add("bt_description", typeof(string));
            DataRow dr = dtCopyFrom.NewRow();
            // Separate tables with the same rows keep the combo and the list box selections
            // independent; two list controls bound to one source share a single currency position.
            dtBillType = new DataTable();
            dtBillType.Columns.Add("bt_id", typeof(int));
            dtBillType.Columns.Add("bt_description", typeof(string));
            // Data sources are detached before Items.Clear, since a list box will not clear its
            // items while it is data bound.
            lb_Billtype.DataSource = null;
            cb_CopyFrom.DataSource = null;
            lb_Billtype.Items.Clear();
            foreach (BillType bt in thisBillTypeList )
            {
                dr = dtCopyFrom.NewRow();
                dr["bt_id"] = bt.bt_id.Get();
                dr["bt_description"] = bt.bt_description.Get();
                dtCopyFrom.Rows.Add(dr);
                dr = dtBillType.NewRow();
                dr["bt_id"] = bt.bt_id.Get();
                dr["bt_description"] = bt.bt_description.Get();
                dtBillType.Rows.Add(dr);
            }
            cb_CopyFrom.DataSource = dtCopyFrom;
            cb_CopyFrom.DisplayMember = "bt_description";
            cb_CopyFrom.ValueMember = "bt_id";
            lb_Billtype.DataSource = dtBillType;
            lb_Billtype.DisplayMember = "bt_description";
            lb_Billtype.ValueMember = "bt_id";
            // Cleared after binding, because binding a non-empty source selects its first row.
            lb_Billtype.SelectedIndex = -1;
            cb_CopyFrom.SelectedIndex = -1;
            initialize = false;
        }
        #endregion


        #region Entity Properties and Methods
        /// <summary>
        /// Returns true when the caller should keep this screen open: the user cancelled, or chose
        /// to save and the save failed. Returns false when nothing is pending, the user discarded
        /// (No), or the save succeeded.
        /// </summary>
        public bool isDirty ()
        {
            if (!(mBilltypeDirty || mFeeScheduleDirty || mCptCodesDirty))
                return false;
            CommonLib.MsgBoxExit frm = new CommonLib.MsgBoxExit();
            frm.ShowDialog();
            if (frm.DialogResult == DialogResult.Cancel)
                return true;
            if (frm.DialogResult == DialogResult.No)
            {
                mFeeScheduleDirty = false;
                mBilltypeDirty = false;
                return false;
            }
            if (frm.DialogResult == DialogResult.Yes)
            {
                if (save() == false)
                    return true;

            }
            return false;
        }
        #endregion
        #region Private entities
        /// <summary>
        /// Shared between tabs: thisBillTypeList feeds both the billing type grid and the fee
        /// schedule lists, and testList is reloaded by both the CPT and the fee schedule setup.
        /// </summary>
        BillingHelper bh;
        DataSet dsFeeSchedule;
        DataTable dtFeeSchedule;
        DataTable dtCopyFrom;
        DataTable dtBillType;
        DataSet dsCptCodes;
        DataTable dtCptCodes;
        ABList<BillType> thisBillTypeList;
        /// <summary>
        /// Fee schedule records of the billing type selected in lb_Billtype (currentFSBT); the menu
        /// save updates these and appends new ones.
        /// </summary>
        ABList<FeeSchedule> thisFeeShedule;
        List<TestData> testList;
        C1.Win.C1FlexGrid.CellStyle csSelected;
        C1.Win.C1FlexGrid.CellStyle csNotSelected;
        BillType selectedBT;
        /// <summary>
        /// bt_id being edited on the billing type tab, or -1 while creating a new one;
        /// tb_BTCode_Validating checks for duplicates only in the -1 case.
        /// </summary>
        int currentBT;
        int currentFSBT;
        private bool mBilltypeDirty;
        private bool mFeeScheduleDirty;
        private bool mCptCodesDirty;
        /// <summary>
        /// Tab last shown, set by the Selected event; the menu save decides what to write from it.
        /// </summary>
        private TabPage currentTab;

        #endregion
        #region billtype tab methods
        /// <summary>
        /// Column 0 is the grid's fixed column, column 1 holds the hidden bt_id, and row 0 is the
        /// header row, so each billing type becomes one row below it.
        /// </summary>
        private void initializefgbilltype()
        {
            fg_BillType.Cols.Count = 4;
            fg_BillType.Rows.Count = 1;
            fg_BillType.Cols[1].Name = "bt_id";
            fg_BillType.Cols[2].Name = "bt_code";
            fg_BillType.Cols[3].Name = "bt_description";
            fg_BillType.Rows[0][2] = "Code";
            fg_BillType.Rows[0][3] = "Description";
            fg_BillType.Cols[1].Visible = false;
            fg_BillType.ExtendLastCol = true;
            foreach (BillType  thisbt in thisBillTypeList)
            {
                fg_BillType.Rows.Add();
                fg_BillType.Rows[fg_BillType.Rows.Count - 1][1] = thisbt.bt_id.Get();
                fg_BillType.Rows[fg_BillType.Rows.Count - 1][2] = thisbt.bt_code.Get();
                fg_BillType.Rows[fg_BillType.Rows.Count - 1][3] = thisbt.bt_description.Get();
            }
            fg_BillType.AutoSizeCols();
        }
        /// <summary>
        /// The grid has already moved its cursor by the time this runs, so Row is the clicked row;
        /// row 0 is the header and is ignored.
        /// </summary>
        private void fg_BillType_MouseDown(object sender, MouseEventArgs e)
        {
            int r = fg_BillType.Row;
            if (r < 1)
                return;
            Row row = fg_BillType.Rows[r];
            if (lastSelectedBTRow != -1)
                fg_BillType.Rows[lastSelectedBTRow].Style = csNotSelected;
            lastSelectedBTRow = r;
            fg_BillType.Rows[r].Style = csSelected;
            // The record is matched by code, not by the hidden id column; rows added by Save carry
            // no id.
            selectedBT = thisBillTypeList.Find (b => b.bt_code.Get() == fg_BillType.Rows[r]["bt_code"].ToString());
            // These assignments raise TextChanged with initialize false, which enables the button
            // and sets the dirty flag; the lines below reset both so that merely opening a record
            // is not an edit.
            tb_BTCode.Text = selectedBT.bt_code.Get() ;
            tb_BTDescription.Text = selectedBT.bt_description.Get() ;
            currentBT = Convert.ToInt32 (selectedBT.bt_id.Get() );
            btn_SaveUpdate.Text = "Update";
            tb_BTCode.Enabled = false;
            ActiveControl = tb_BTDescription;
            btn_SaveUpdate.Enabled = false;
            gb_BillingType.Text = string.Format("Editing {0}", selectedBT.bt_code.Get(), selectedBT);
            gb_BillingType.Visible = true;
            mBilltypeDirty = false;
            ActiveControl = tb_BTCode;
        }
        private void billType_TextChanged(object sender, EventArgs e)
        {
            if (initialize)
                return;
            btn_SaveUpdate.Enabled = true;
            mBilltypeDirty = true;
        }
        /// <summary>
        /// The mode comes from the button caption: "Save" is set by Add New and inserts a record;
        /// anything else ("Update", set by MouseDown) rewrites the record whose id is currentBT.
        /// </summary>
        private void btn_SaveUpdate_Click(object sender, EventArgs e)
        {
            if (btn_SaveUpdate .Text == "Save")
            {
                BillType bt = new BillType();
                bt.bt_code.Set (tb_BTCode.Text);
                bt.bt_description.Set(tb_BTDescription.Text);
                // The new grid row gets code and description but no bt_id in column 1.
                fg_BillType.Rows.Add ();
                fg_BillType.Rows[fg_BillType.Rows.Count - 1][2] = bt.bt_code.Get() ;
                fg_BillType.Rows[fg_BillType.Rows.Count - 1][3] = bt.bt_description.Get() ;
                fg_BillType.Refresh ();
                bh.writeBillType(bt);
                btn_SaveUpdate.Enabled = false;
            } else
            {
                BillType bt = thisBillTypeList.Find(b => b.bt_id.Get() == currentBT);
                bt.bt_code.Set(tb_BTCode.Text);
                bt.bt_description.Set(tb_BTDescription.Text);
                // Only the description cell is refreshed, because the code box is disabled while
                // updating.
                fg_BillType.Rows[lastSelectedBTRow != -1 ? lastSelectedBTRow : fg_BillType.Rows.Count - 1][3] = bt.bt_description.Get();
                bt.status = eStatus.modified;
                bh.writeBillType(bt);
                btn_SaveUpdate.Enabled = false;
                fg_BillType.Refresh ();
            }
            mBilltypeDirty = false;
            // Reloading both tabs brings the new or changed type into the fee schedule list and
            // combo; initialize keeps the cleared text boxes from marking the form dirty again.
            initialize = true;
            initializeBillingTypeTab();
            initializeFeeScheduleTab();
            initialize = false;
        }

        /// <summary>
        /// Clearing the boxes raises TextChanged, so the dirty flag is reset afterwards; currentBT
        /// = -1 turns on the duplicate-code check.
        /// </summary>
        private void btn_AddNew_Click(object sender, EventArgs e)
        {
            btn_SaveUpdate.Text = "Save";
            btn_SaveUpdate.Enabled = false;
            tb_BTCode.Text = string.Empty;
            tb_BTDescription.Text = string.Empty;
            gb_BillingType.Text = "Creating New Billing Type";
            gb_BillingType.Visible = true;
            currentBT = -1;
            tb_BTCode.Enabled = true;
            ActiveControl = tb_BTCode;
            mBilltypeDirty = false;
        }

        /// <summary>
        /// Also called directly by save() with a fresh CancelEventArgs, whose Cancel tells it to
        /// abort. Setting e.Cancel here keeps focus in the code box until a code that is not yet
        /// taken is entered.
        /// </summary>
        private void tb_BTCode_Validating(object sender, CancelEventArgs e)
        {
            lbl_FeedBack.Visible = false;
            if (currentBT != -1)
                return;
            // A true result means the code already exists, as the message shows.
            if (bh.isValidTypeCode(tb_BTCode.Text))
            {
                lbl_FeedBack.Text = string.Format("Billing Code {0} already exists", tb_BTCode.Text);
                lbl_FeedBack.BackColor  = Color.DarkRed;
                lbl_FeedBack.ForeColor   = Color.White ;
                lbl_FeedBack.Visible  = true;
                e.Cancel = true;
            }
        }
        #endregion
        #region CPT Code tab methods
        /// <summary>
        /// One row per test with its current CPT code; Changed starts false and is set by
        /// fg_CPT_AfterEdit, and the menu save writes only those rows.
        /// </summary>
        private void initializeCptCodes()
        {
            TestHelper th = new TestHelper();
            testList = th.readAllTests();
            dsCptCodes = new DataSet();
            dtCptCodes = new DataTable("CptCodes");
            dtCptCodes.Columns.Add("TestName", typeof(string));
            dtCptCodes.Columns.Add("CptCode", typeof(string));
            dtCptCodes.Columns.Add("ts_id", typeof(int));
            DataColumn dc = new DataColumn("Changed", typeof(bool));
            dc.DefaultValue = false;
            dtCptCodes.Columns.Add(dc);
            foreach (TestData test in testList)
            {
                DataRow dr = dtCptCodes.NewRow();
                dr["ts_id"] = test.ts_id;
                dr["TestName"] = test.ts_name;
                dr["CptCode"] = test.ts_cpt;
                dtCptCodes.Rows.Add(dr);
            }
        }
        private void initializeCptCodeFG()
        {
            // dsCptCodes is created fresh by initializeCptCodes, so on the paths shown it is empty
            // here and the table is simply added.
            if (dsCptCodes.Tables.Count == 0)
                dsCptCodes.Tables.Add(dtCptCodes);
            else
            {
                dsCptCodes.Tables.Remove("feeSchedule");
                dsCptCodes.Tables.Add(dtCptCodes);

            }
            DataViewManager thisDVM = new DataViewManager(dsCptCodes);
            // The data member "CptCodes" must match the table name given in initializeCptCodes.
            fg_CPT.SetDataBinding(thisDVM, "CptCodes");
            // Row 0 is the header row, so these assignments set the column captions.
            fg_CPT.Rows[0]["TestName"] = "Test Name";
            fg_CPT.Rows[0]["CptCode"] = "CPT Code";
            fg_CPT.Cols["ts_id"].Visible = false;
            fg_CPT.Cols["Changed"].Visible = false;
            fg_CPT.Cols["TestName"].AllowEditing = false;
            fg_CPT.KeyActionTab = KeyActionEnum.MoveAcross;
            fg_CPT.AutoSizeCols();
            // Puts the cursor on row 1, the first data row below the header.
            fg_CPT.Select(1, 2);
        }
        #endregion
        #region feeschedule tab methods
        /// <summary>
        /// New defaults to true and is set false in initializeDataTable for tests that already have
        /// a schedule record; Changed defaults to false until an edit or a copy.
        /// </summary>
        private void initializeDataSet()
        {
            dsFeeSchedule = new DataSet();
            dtFeeSchedule  = new DataTable("feeSchedule");
            dtFeeSchedule.Columns.Add("itemtype", typeof(string));
            dtFeeSchedule.Columns.Add("itemname", typeof(string));
            dtFeeSchedule.Columns.Add("bs_id", typeof(int));
            dtFeeSchedule.Columns.Add("bs_billtype", typeof(int));
            dtFeeSchedule.Columns.Add("bs_item", typeof(int));
            dtFeeSchedule.Columns.Add("bs_cost", typeof(decimal ));
            dtFeeSchedule.Columns.Add("bs_price", typeof(decimal));
            dtFeeSchedule.Columns.Add("bs_workload", typeof(decimal));
            DataColumn dc = new DataColumn("New", typeof(bool ));
            dc.DefaultValue = true;
            dtFeeSchedule.Columns.Add(dc);
            dc = new DataColumn("Changed", typeof(bool));
            dc.DefaultValue = false;
            dtFeeSchedule.Columns.Add(dc);
        }
        /// <summary>
        /// Needs thisFeeShedule loaded first. Every test gets a row; a test with no record for the
        /// chosen type keeps null cost, price and workload and New = true.
        /// </summary>
        private void initializeDataTable()
        {
            TestHelper th = new TestHelper();
            testList = th.readAllTests();
            foreach (TestData thisTest in testList)
            {
                DataRow dr = dtFeeSchedule.NewRow();
                dr["itemtype"] = "Test";
                dr["itemname"] = thisTest.ts_name;
                dr["bs_item"] = thisTest.ts_id;
                // A test's schedule record is the one whose bs_item equals its ts_id, e.g. test 42
                // matches the record with bs_item 42.
                FeeSchedule fs = thisFeeShedule.Find(fmt => fmt.bs_item.Get() == thisTest.ts_id);
                if (fs != null)
                {
                    dr["bs_id"] = fs.bs_id.Get();
                    dr["bs_billtype"] = fs.bs_billtype.Get();
                    dr["bs_item"] = fs.bs_item.Get();
                    dr["itemtype"] = Enum.GetName(typeof(BillingHelper.BillItemType), fs.bs_itemtype);
                    dr["bs_cost"] = fs.bs_cost.Get();
                    dr["bs_price"] = fs.bs_price.Get () ;
                    dr["bs_workload"] = fs.bs_workload.Get();
                    dr["New"] = false;
                }
                dtFeeSchedule.Rows.Add(dr);
            }
        }
        /// <summary>
        /// When the set already holds the previous table, that table is removed by name and the
        /// current one added, so rebinding after a copy or reload shows the current table.
        /// </summary>
        private void setupFSfg()
        {
            if (dsFeeSchedule.Tables.Count == 0)
                dsFeeSchedule.Tables.Add(dtFeeSchedule);
            else
            {
                dsFeeSchedule.Tables.Remove("feeSchedule");
                dsFeeSchedule.Tables.Add(dtFeeSchedule);

            }
            DataViewManager thisDVM = new DataViewManager(dsFeeSchedule);
            fg_FeeSchedule.SetDataBinding(thisDVM, "feeSchedule");
            // Only itemname and bs_price remain visible; headers and formats are still set on the
            // hidden columns.
            fg_FeeSchedule.Cols["bs_id"].Visible = false;
            fg_FeeSchedule.Cols["bs_item"].Visible = false;
            fg_FeeSchedule.Cols["bs_billtype"].Visible = false;
            fg_FeeSchedule.Cols["itemtype"].Visible = false;
            fg_FeeSchedule.Cols["New"].Visible = false;
            fg_FeeSchedule.Cols["Changed"].Visible = false;
            fg_FeeSchedule.Cols["bs_cost"].Visible = false;
            fg_FeeSchedule.Cols["bs_workload"].Visible = false;
            fg_FeeSchedule.Rows[0]["itemtype"] = "Test/Panel";
            fg_FeeSchedule.Rows[0]["itemname"] = "Name";
            fg_FeeSchedule.Rows[0]["bs_cost"] = "Our Cost";
            fg_FeeSchedule.Rows[0]["bs_price"] = "Our Charge";
            fg_FeeSchedule.Rows[0]["bs_workload"] = "Workload";
            // Display formats only: a price of 12.5 shows as $12.50, and a workload of 3 as 3.0.
            fg_FeeSchedule.Cols["bs_cost"].Format = "$0.00";
            fg_FeeSchedule.Cols["bs_price"].Format = "$0.00";
            fg_FeeSchedule.Cols["bs_workload"].Format = "0.0";
            fg_FeeSchedule.KeyActionTab = KeyActionEnum.MoveAcross;
            fg_FeeSchedule.AutoSizeCols();
            fg_FeeSchedule.Visible = true;
        }
        private void initializeFSfg()
        {
            initializeDataSet();
            initializeDataTable();
            setupFSfg();
        }

        /// <summary>
        /// Locates the table row through the hidden bs_item value, e.g. the filter "bs_item=42",
        /// and copies all three amounts back through convertToDecimal, so an empty or unparseable
        /// cell is stored as DBNull.
        /// </summary>
        private void fg_FeeSchedule_AfterEdit(object sender, RowColEventArgs e)
        {
            DataRow[] rows = dtFeeSchedule.Select(string.Format("bs_item={0}", fg_FeeSchedule.Rows[e.Row]["bs_item"]));
            if (rows.Length == 0)
                return;
            rows[0]["bs_cost"] = convertToDecimal ( fg_FeeSchedule.Rows [e.Row]["bs_cost"].ToString() );
            rows[0]["bs_price"] = convertToDecimal(fg_FeeSchedule.Rows[e.Row]["bs_price"].ToString());
            rows[0]["bs_workload"] = convertToDecimal  (fg_FeeSchedule.Rows[e.Row]["bs_workload"].ToString());
            rows[0]["Changed"] = true;
            mFeeScheduleDirty = true;
        }
        /// <summary>
        /// Overwrites the amounts of every test that also appears in the chosen source type's
        /// schedule; tests absent from the source keep their values. Nothing is written until the
        /// menu save.
        /// </summary>
        private void cb_CopyFrom_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (initialize)
                return;
            if (cb_CopyFrom.SelectedIndex == -1)
                return;
            // SelectedValue is the bt_id, because ValueMember is "bt_id".
            ABList<FeeSchedule> copyFrom = bh.readFeeSchedule4BillType((int)cb_CopyFrom.SelectedValue);
            foreach (FeeSchedule fs in copyFrom )
            {
                DataRow[] rows = dtFeeSchedule.Select(string.Format("bs_item={0}", fs.bs_item .Get()));
                if (rows.Length == 0 )
                    continue;
                rows[0]["bs_cost"] = fs.bs_cost.Get();
                rows[0]["bs_price"] = fs.bs_price.Get();
                rows[0]["bs_workload"] = convertToDecimal  (fs.bs_workload.ToString());
                rows[0]["Changed"] = true;
            }
            // Rebinds the grid so the copied amounts are shown.
            setupFSfg();
            mFeeScheduleDirty = true;
        }
        private void lb_Billtype_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (initialize)
                return;
            if (lb_Billtype.SelectedIndex == -1)
                return;
            // Kept in currentFSBT because the menu save stamps it on fee schedule records it
            // creates.
            currentFSBT = (int)lb_Billtype.SelectedValue;
            thisFeeShedule = bh.readFeeSchedule4BillType(currentFSBT);
            initializeFSfg();
            gb_FeeSchedule.Visible = true;
            mFeeScheduleDirty = false;
        }
        #endregion
        #region general tasks
        /// <summary>
        /// Used by isDirty. A billing type edit runs first and stops the whole save if its code is
        /// a duplicate; the grid saves then run through the menu handler.
        /// </summary>
        private bool save()
        {
            CancelEventArgs e = new CancelEventArgs();
            if (mBilltypeDirty )
            {
                tb_BTCode_Validating(this , e);
                if (e.Cancel)
                    return false;
                btn_SaveUpdate_Click (this,EventArgs.Empty );
            }
            if (mFeeScheduleDirty || mCptCodesDirty)
            {
                // The menu save works on currentTab, so it is pointed at each tab with pending
                // changes in turn. A null tab selects the fee schedule branch.
                TabPage shownTab = currentTab;
                if (mCptCodesDirty)
                {
                    currentTab = tab_CptCode;
                    saveToolStripMenuItem_Click(this,EventArgs.Empty);
                }
                if (mFeeScheduleDirty)
                {
                    currentTab = null;
                    saveToolStripMenuItem_Click(this,EventArgs.Empty);
                }
                currentTab = shownTab;
            }
            return true;
        }
        /// <summary>
        /// Parses with the current culture: "12.50" gives 12.50m, while "" or "abc" gives
        /// DBNull.Value, which the decimal columns store as null.
        /// </summary>
        private object convertToDecimal(string value)
        {
            decimal dec;
            if (decimal.TryParse(value, out dec) == false)
                return  DBNull.Value ;
            else
                return dec; 
        }

        private void tabControl1_Selecting(object sender, TabControlCancelEventArgs e)
        {

        }

        /// <summary>
        /// Only the selection is recorded here; saving reads currentTab later.
        /// </summary>
        private void tabControl1_Selected(object sender, TabControlEventArgs e)
        {
            currentTab = e.TabPage;
        }

        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Process.Start opens the HTML file with the program associated with it.
            string url = string.Format("{0}\\Help\\BillingMaint.html", globalData.programDataPath);
            try
            {
                System.Diagnostics.Process.Start(url);

            }
            catch (System.ComponentModel.Win32Exception noBrowser)
            {
                // Only a Win32Exception with this error code is reported; other Win32Exceptions
                // end here with no message.
                if (noBrowser.ErrorCode == -2147467259)
                    MessageBox.Show(noBrowser.Message);
            }
            catch (System.Exception other)
            {
                MessageBox.Show(other.Message);
            }
        }
        /// <summary>
        /// Dispatches on currentTab: nothing on the billing type tab (its button saves), the CPT
        /// branch on the CPT tab, and the fee schedule branch for any other value, including the
        /// null set by save().
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (currentTab == tab_BillingType)
                return;
            if (currentTab == tab_CptCode)
            {
                // Moving the cursor to a different row, 1 or 2, ends a cell edit in progress so
                // its value reaches the bound table before the rows are read.
                if (fg_CPT.Row != 1)
                    fg_CPT.Row = 1;
                else
                    fg_CPT.Row = 2;
                TestHelper th = new TestHelper();
                foreach (DataRow dr in dtCptCodes.Rows )
                    if ( (bool) dr["Changed"])
                    {
                        // Only tests still present in testList are written; a changed row with no
                        // match is skipped.
                        TestData thisTest = testList.Find(t => t.ts_id == Convert.ToInt32(dr["ts_id"]));
                        if (thisTest != null)
                        {
                            thisTest.ts_cpt = dr["CptCode"].ToString();
                            thisTest.status = eStatus.modified;
                            th.saveTestData(thisTest);
                        }
                    }
                fg_CPT.Focus();
                // Reloads the tests from storage so the grid shows what was saved.
                initialize = true;
                initializeCptCodes();
                initializeCptCodeFG();
                initialize = false;
                mCptCodesDirty = false;
                return;
            }
            // Null until a billing type has been picked in the fee schedule list.
            if (dtFeeSchedule == null)
                return;
            if (fg_FeeSchedule.Row != 1)
                fg_FeeSchedule.Row = 1;
            else
                fg_FeeSchedule.Row = 2;
            foreach (DataRow dr in dtFeeSchedule.Rows )
            {
                if ((bool)dr["Changed"])
                {
                    FeeSchedule thisfs = thisFeeShedule.Find(fs => fs.bs_item.Get() == Convert.ToInt32(dr["bs_item"]));
                    if (thisfs != null)
                    {
                        thisfs.bs_price.Set(dr["bs_price"]);
                        thisfs.bs_cost.Set (dr["bs_cost"]);
                        thisfs.bs_workload.Set(dr["bs_workload"]);
                        // A record already marked as some other status, e.g. one appended by an
                        // earlier save, keeps that status.
                        if (thisfs.status == eStatus.unchanged)
                            thisfs.status = eStatus.modified;
                    }
                    else
                    {
                        // A changed row with no record becomes a new record for currentFSBT,
                        // taking only the price from the row; cost and workload are set to "0.0".
                        thisfs = new FeeSchedule();
                        thisfs.bs_billtype.Set(currentFSBT);
                        thisfs.bs_price.Set(dr["bs_price"]);
                        thisfs.bs_cost.Set("0.0");
                        thisfs.bs_workload.Set("0.0");
                        thisfs.bs_item.Set(dr["bs_item"]);
                        thisfs.bs_itemtype = BillingHelper.BillItemType.Test;
                        thisFeeShedule.Add(thisfs);
                    }
                }
            }
            // The whole list, unchanged records included, is handed to the helper in one call.
            bh.writeFeeSchedules(thisFeeShedule);
            foreach (DataRow dr in dtFeeSchedule.Rows)
                dr["Changed"] = false;
            // This hides the fee grid and reloads the lists with nothing selected, so the user
            // picks a billing type again to keep editing.
            initializeFeeScheduleTab();
            mFeeScheduleDirty = false;
        }

        /// <summary>
        /// Edits made while initialize is true are ignored; otherwise the row is found by its
        /// hidden ts_id and marked Changed for the menu save.
        /// </summary>
        private void fg_CPT_AfterEdit(object sender, RowColEventArgs e)
        {
            if (!initialize)
            {
                DataRow[] rows = dtCptCodes.Select(string.Format("ts_id={0}", fg_CPT.Rows[e.Row]["ts_id"]));
                if (rows.Length == 0)
                    return;
                rows[0]["Changed"] = true ;
                mCptCodesDirty = true;
            }
        }
        #endregion

    }
}
