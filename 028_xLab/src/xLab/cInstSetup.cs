/*
 * Lets a user pick an instrument from a grid and edit how the program handles it: a bit-packed
 * attribute word, the workstation type, the cup reference mode with its sequence counter, and
 * which tests and results map to instrument codes. Entering a row in fg_Instruments loads
 * thisInstrument, fills the attribute controls and reloads both mapping tables. saveInst writes
 * the attributes, while Save_Click writes only the rows the user changed in the test and result
 * tables. In both tables State holds whether a mapping is stored and Select holds what the user
 * wants, and AcceptChanges after loading makes only later edits count. InitControl must run before
 * any selection, since it creates the helper and the instrument list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;
using CommonLib;
using xLabShared;
using xLab.Enums;

namespace xLab
{
    public partial class cInstSetup : UserControl,IControlInit
    {
        /// <summary>
        /// Created in InitControl; setupFGInstruments and saveInst use it, so InitControl must run
        /// first.
        /// </summary>
        WorkstationHelper wsClass;
        /// <summary>
        /// The instrument of the entered row, found in listOfInst by inst_id; null until the first
        /// row is entered, which is why Save_Click checks it.
        /// </summary>
        Instrument thisInstrument;

        /// <summary>
        /// Backing table for cb_Download; each row pairs a download bit of the attribute word with
        /// its display name.
        /// </summary>
        DataTable dtDwnload;
        GlobalData globalData = GlobalData.Instance;
        private xLogger logger = xLogger.Instance;
        DataTable dtInstruments = new DataTable();
        DataTable dtTests = new DataTable();
        DataTable dtEquate = new DataTable();
        DataTable dtfgEquate = new DataTable();
        /// <summary>
        /// Instruments as returned by readAllInstruments; grid rows hold only their ids and are
        /// mapped back through this list.
        /// </summary>
        ABList<xLabShared.Instrument> listOfInst;
        /// <summary>
        /// Row styles for the instrument grid; fg_Inst_EnterCell swaps them so only the entered row
        /// is highlighted.
        /// </summary>
        CellStyle csSelected;
        CellStyle csNotSelected;
        /// <summary>
        /// inst_id of the selected instrument, or -1 when none; used in the SQL queries and written
        /// as instid on saved mappings.
        /// </summary>
        int currentInstrument = -1;
        /// <summary>
        /// Grid row index (not id) of the highlighted instrument, so its style can be reset when
        /// another row is entered; -1 after the grid is rebuilt.
        /// </summary>
        int lastSelectedInst = -1;
        /// <summary>
        /// Holds table "Equate": one row per result with its mapping for the current instrument,
        /// replaced on every setUpResults.
        /// </summary>
        DataSet ds;
        /// <summary>
        /// Holds table "TEquate": one row per test with its mapping for the current instrument,
        /// replaced on every setUpTest.
        /// </summary>
        DataSet dsTest;
        /// <summary>
        /// Filtered view over ds bound to fg_Results; fg_Tests_AfterEdit binds a fresh manager
        /// rather than changing this one.
        /// </summary>
        DataViewManager dvm;
        DataViewManager dvmTest;
        /// <summary>
        /// Set when the result or test mapping grids have unsaved edits; attribute edits are
        /// tracked by btn_Update.Enabled instead.
        /// </summary>
        bool mDirty = false;
        /// <summary>
        /// Set by SetError and read by saveInst, so several validation errors can be marked before
        /// it gives up; callers reset it before each save.
        /// </summary>
        bool errSet = false;

        public cInstSetup()
        {
            InitializeComponent();
        }
        #region CallBacks
        /// <summary>
        /// Builds the helper, the reference list, the instrument grid and the download list, then
        /// hides all panels until an instrument is picked.
        /// </summary>
        public void InitControl()
        {
            // Must come before setupFGInstruments, which reads the instrument list through it.
            wsClass = new WorkstationHelper();
            this.cb_ReferenceBy.Items.Clear();
            // One item per value (the enum spells some values twice), in value order, so an index
            // equals the enum value when the values are contiguous from 0.
            foreach (Enum lReferenceBy in Enum.GetValues(typeof(WorkstationRefBy)).Cast<Enum>().Distinct())
            {
                cb_ReferenceBy.Items.Add(lReferenceBy.ToString());
            }
            ds = new DataSet();
            TestHelper thelper = new TestHelper();

            //Default Colors
            MenuColors.SetScreenToolStrip(menuStrip1);
            this.BackColor = System.Drawing.Color.Transparent;
            this.gb_Instrument.Visible = false;
            this.setupFGInstruments();
            this.gb_ResultList.Visible = false;
            // The result and test boxes are moved and resized here, replacing the positions set in
            // the designer.
            this.gb_ResultList.Location = new Point(524, 43);
            this.gb_ResultList.Size = new Size(497, 649);
            this.gb_Tests.Visible = false;
            this.gb_Tests.Location = new Point(27, 370);
            this.gb_Tests.Size = new Size(488, 322);
            this.mDirty = false;
            // Binding and selecting cb_Download raise its SelectedIndexChanged, which enables
            // Update; the next line undoes that so a fresh control does not look changed.
            this.initDwnLoad();
            this.btn_Update.Enabled = false;
        }
        public bool isDirty()
        {
            // Unsaved attribute edits show as an enabled Update button, and unsaved mapping edits
            // as mDirty. The method returns true when the user cancels, or when Yes saves but
            // changes are still pending afterwards.
            if (this.btn_Update.Enabled.Equals(false) && !this.mDirty)
            {
                return false;
            }
            // Cancel keeps the user here (true); No leaves without saving (false).
            MsgBoxExit MsgEx = new MsgBoxExit();
            MsgEx.ShowDialog();
            switch (MsgEx.DialogResult)
            {
                case DialogResult.Cancel:
                    return true;
                case DialogResult.No:
                    return false;
                case DialogResult.Yes:
                    if (this.btn_Update.Enabled.Equals(true))
                    {
                        // saveInst only sets errSet and never clears it, so it is reset here to
                        // keep an earlier error from blocking this save.
                        this.errSet = false;
                        this.saveInst();
                    }
                    if (this.mDirty)
                    {
                        this.Save_Click(this, EventArgs.Empty);
                    }
                    // Either save can stop on a validation error, leaving Update enabled or mDirty
                    // set; the method then returns true so the user stays to correct it.
                    return this.btn_Update.Enabled.Equals(true) || this.mDirty;
            }
            return false;
        }
        #endregion
        /// <summary>
        /// Fills cb_Download with the choices for the download bits of the attribute word: 0 for
        /// none, then 512, 1024 and 2048. saveInst ORs the selected value into the word and
        /// fg_Inst_EnterCell masks it back out, so these must stay distinct single bits that no
        /// check box uses.
        /// </summary>
        private void initDwnLoad()
        {
            this.dtDwnload = new DataTable();
            this.dtDwnload.Columns.Add("Type", typeof(int));
            this.dtDwnload.Columns.Add("Name", typeof(string));
            DataRow dr = this.dtDwnload.NewRow();
            dr["Type"] = 0;
            dr["Name"] = "None";
            this.dtDwnload.Rows.Add(dr);
            dr = this.dtDwnload.NewRow();
            dr["Type"] = 512;
            dr["Name"] = "Instrument Query";
            this.dtDwnload.Rows.Add(dr);
            dr = this.dtDwnload.NewRow();
            dr["Type"] = 1024;
            dr["Name"] = "Auto Download";
            this.dtDwnload.Rows.Add(dr);
            dr = this.dtDwnload.NewRow();
            dr["Type"] = 2048;
            dr["Name"] = "Manual Download";
            this.dtDwnload.Rows.Add(dr);
            this.cb_Download.DataSource = this.dtDwnload;
            this.cb_Download.DisplayMember = "Name";
            this.cb_Download.ValueMember = "Type";
            // Starts on None (value 0), which adds no bit when saved.
            this.cb_Download.SelectedIndex = 0;
        }
        #region NewCode
        /// <summary>
        /// Rebuilds the instrument grid from the stored instruments: row 0 is the header and each
        /// instrument gets one row, with the id, alias and code columns hidden so only the name
        /// shows. Both the alias and code columns are filled from dev_alias.
        /// </summary>
        private void setupFGInstruments() 
        {
            // Detached while rows are reset and added, so moving the cursor does not run the
            // selection handler against half-built rows; reattached at the end.
            this.fg_Instruments.EnterCell -= new System.EventHandler(this.fg_Inst_EnterCell);
            this.listOfInst = wsClass.readAllInstruments();
            // Keeps only the header row, dropping the rows of an earlier build.
            fg_Instruments.Rows.Count = 1;
            fg_Instruments.Cols.Count = 5;
            fg_Instruments.Cols[1].Name = "inst_id";
            fg_Instruments.Cols[2].Name = "inst_alias";
            fg_Instruments.Cols[3].Name = "inst_code";
            fg_Instruments.Cols[4].Name = "inst_name";
            fg_Instruments[0, 3] = "Code";
            fg_Instruments[0, 4] = "Name";
            fg_Instruments.Cols[1].Visible = false;
            fg_Instruments.Cols[2].Visible = false;
            fg_Instruments.Cols[3].Visible = false;
            this.csSelected = fg_Instruments.Styles.Add("Selected");
            this.csSelected.BackColor = System.Drawing.Color.Blue;
            this.csSelected.ForeColor = System.Drawing.Color.White;
            this.csSelected.Font = new System.Drawing.Font(this.Font, FontStyle.Bold);
            this.csNotSelected = fg_Instruments.Styles.Add("NotSelected");
            this.csNotSelected.BackColor = System.Drawing.Color.White;
            this.csNotSelected.ForeColor = System.Drawing.Color.Black;
            this.csNotSelected.Font = new System.Drawing.Font(this.Font, FontStyle.Bold);
            this.fg_Instruments.ExtendLastCol = true;
            foreach (Instrument dr in this.listOfInst)
            {
                fg_Instruments.Rows.Add();
                this.fg_Instruments.Rows[this.fg_Instruments.Rows.Count-1]["inst_id"] = dr.inst_id.Get();
                this.fg_Instruments.Rows[this.fg_Instruments.Rows.Count - 1]["inst_alias"] = dr.device.dev_alias.Get();
                this.fg_Instruments.Rows[this.fg_Instruments.Rows.Count - 1]["inst_code"] = dr.device.dev_alias.Get();
                this.fg_Instruments.Rows[this.fg_Instruments.Rows.Count - 1]["inst_name"] = dr.device.dev_name.Get();
                this.fg_Instruments.Rows[this.fg_Instruments.Rows.Count - 1].Style = this.csNotSelected;
            }
            // Row indexes from before a rebuild no longer point at the same instruments, so both
            // trackers go back to none.
            this.currentInstrument = -1;
            this.lastSelectedInst = -1;
            this.fg_Instruments.EnterCell += new System.EventHandler(this.fg_Inst_EnterCell);
        }
        /// <summary>
        /// Loads the entered instrument into the form: maps the row to thisInstrument by inst_id,
        /// moves the highlight, decodes the attribute word into the controls, loads the sequence
        /// counter when the cup reference is SEQUENCE, reloads the test and result mappings and
        /// shows the panels for the instrument type. Setting the controls raises their change
        /// events, which enable Update, so Update is disabled again near the end.
        /// </summary>
        private void fg_Inst_EnterCell(object sender, EventArgs e)
        {
            // Row 0 is the header and column 0 is the hidden fixed column; entering either does
            // nothing.
            if (this.fg_Instruments.Row < 1 || this.fg_Instruments.Col < 1)
            {
                return;
            }
            // The Select All button keeps its toggle state in its text, so it is reset for each
            // instrument.
            this.btn_SelectAll.Text = "Select All";
            // Un-highlights the previously selected row before the new one is recorded.
            if (this.lastSelectedInst != -1)
            {
                this.fg_Instruments.Rows[this.lastSelectedInst].Style = this.csNotSelected;
            }
            this.lastSelectedInst = this.fg_Instruments.Row;
            this.currentInstrument = Convert.ToInt32(this.fg_Instruments.Rows[this.fg_Instruments.Row]["inst_id"]);
            this.thisInstrument = this.listOfInst.Find(delegate(Instrument i) { return i.inst_id.Get() == this.currentInstrument; });
            this.btn_removeInst.Text = "Remove " + this.thisInstrument.device.dev_name.Get();
            this.btn_removeInst.Visible = true;
            this.fg_Instruments.Rows[this.lastSelectedInst].Style = this.csSelected;
            //Handle Form Variables
            int? ival;
            // Each bit of the attribute word drives one control; for example a word of 1033 (1 + 8
            // + 1024) checks Save Unmatched and Log Unmatched and selects Auto Download.
            ival = (this.thisInstrument.inst_attributes.Get() & 1);
            if (ival > 0)
            {
                this.rb_SaveUnmatched.Checked = true;
                this.rb_Ignoreunmatched.Checked = false;
            }
            else
            {
                this.rb_SaveUnmatched.Checked = false;
            }
            ival = (this.thisInstrument.inst_attributes.Get() & 8);
            if (ival > 0)
            {
                this.cb_LogUnmatched.Checked = true;
            }
            else
            {
                this.cb_LogUnmatched.Checked = false;
            }
            // Bit 4 is read after bit 1, so when both are set Ignore Unmatched is the one left
            // checked.
            ival = (this.thisInstrument.inst_attributes.Get() & 4);
            if (ival > 0)
            {
                this.rb_SaveUnmatched.Checked = false;
                this.rb_Ignoreunmatched.Checked = true;
            }
            if (this.thisInstrument.inst_wstype == WorkstationType.RUNBASED)
            {
                this.ckb_RunBased.Checked = true;
            }
            else
            {
                this.ckb_RunBased.Checked = false;
            }
            ival = (this.thisInstrument.inst_attributes.Get() & 16);
            if (ival > 0)
            {
                this.cb_UseRefRng.Checked = true;
            }
            else
            {
                this.cb_UseRefRng.Checked = false;
            }
            ival = (this.thisInstrument.inst_attributes.Get() & 32);
            if (ival > 0)
            {
                this.cb_UseUnits.Checked = true;
            }
            else
            {
                this.cb_UseUnits.Checked = false;
            }
            ival = (this.thisInstrument.inst_attributes.Get() & 64);
            if (ival > 0)
            {
                this.cb_AllowExtraResults.Checked = true;
            }
            else
            {
                this.cb_AllowExtraResults.Checked = false;
            }
            ival = (this.thisInstrument.inst_attributes.Get() & 128);
            if (ival > 0)
            {
                this.cb_SaveExtraResults.Checked = true;
            }
            else
            {
                this.cb_SaveExtraResults.Checked = false;
            }
            ival = (this.thisInstrument.inst_attributes.Get() & 256);
            if (ival > 0)
            {
                this.cb_LogUnknownITC.Checked = true;
            }
            else
            {
                this.cb_LogUnknownITC.Checked = false;
            }
            // In C# + binds tighter than &, so this masks with 3584 (512 + 1024 + 2048), keeping
            // only the download bits; for 1033 the result is 1024, matching the Auto Download row
            // of dtDwnload.
            this.cb_Download.SelectedValue = this.thisInstrument.inst_attributes.Get() & 
                512 + /*Instrument Query*/
                1024 + /*Auto Download*/
                2048 /*Manual Download*/;
            this.tb_Name.Text = this.thisInstrument.device.dev_name.Get();
            // Relies on InitControl listing the enum values in order, so an index equals the enum
            // value. This also raises cb_ReferenceBy_SelectedIndexChanged, which shows or hides
            // the sequence box.
            this.cb_ReferenceBy.SelectedIndex = Convert.ToInt32(this.thisInstrument.inst_referenceby);
            if (this.cb_ReferenceBy.SelectedItem.ToString() == Enum.GetName(typeof(WorkstationRefBy), WorkstationRefBy.SEQUENCE))
            {
                xLabShared.PatientHelper patientClass = new PatientHelper();
                // The counter record is looked up by an id derived from the instrument id; when
                // none exists the start and max fields are blanked and wrap defaults to on.
                xLabShared.AutoNum an = patientClass.getAutoNum(patientClass.makeAutoNumSeqId(this.currentInstrument));
                if (an != null)
                {
                    this.tb_SeqStart.Text = an.an_start;
                    this.tb_SeqMax.Text = an.an_max;
                    this.tb_CurrentSeq.Text = an.an_num;
                    this.ckb_AllowWrap.Checked = an.an_wrap;
                }
                else
                {
                    this.tb_SeqStart.Text = String.Empty;
                    this.tb_SeqMax.Text = String.Empty;
                    this.ckb_AllowWrap.Checked = true;
                }
            }
            // setUpTest must run first: setUpResults builds its filter from the TEquate rows that
            // setUpTest loads.
            this.setUpTest(this.currentInstrument);
            this.setUpResults(this.currentInstrument);
            this.lbl_AttributesSaved.Visible = false;
            // Undoes the Update enabling caused by the control changes above.
            this.btn_Update.Enabled = false;
            //Properly size the gb_Instrument box
            this.gb_Instrument.Size = new Size(663, 476);
            this.gb_Instrument.Location = new Point(323, 94);
            // TX_INST instruments skip the attribute box and go straight to the mapping grids, and
            // the remove button is hidden for them.
            if (thisInstrument.inst_type == xLabShared.InstrumentType.TX_INST)
            {
                this.gb_Tests.Visible = true;
                this.gb_ResultList.Visible = true;
                this.gb_Instrument.Visible = false;
                this.btn_removeInst.Visible = false;
            }
            else
            {
                this.gb_Instrument.Visible = true;
                this.gb_Tests.Visible = false;
                this.gb_ResultList.Visible = false;
            }
            this.mDirty = false;
        } 
        /// <summary>
        /// Loads every result whose rs_type is not 3, one row per rs_id, with its existing equate
        /// for this instrument into ds table "Equate", and binds fg_Results to a view showing only
        /// results linked to selected tests. Three helper columns are added: Select (what the user
        /// wants), State (whether a mapping is stored) and Count.
        /// </summary>
        private void setUpResults(int inst)
        {
            // The instrument id sits in the resultequate join condition, so results not mapped to
            // this instrument still appear, with a null reid.
            String strSql = String.Format("SELECT  rsid, reid, rs_id,rs_code as Code,rs_name AS Name, icode as 'Instrument Code', download as 'No Download', instid, ts_id FROM resultstatic LEFT JOIN resultequate ON rsid = rs_id AND instid={0} LEFT JOIN xtsrs ON rs_id=x_rs LEFT JOIN teststatic ON ts_id = x_ts LEFT JOIN instruments ON instid IS NULL or instid IS NOT NULL Where rs_type<>3 GROUP BY rs_id Order By Code ASC", inst);
            MySQLHelper mysqlClass = null;
            // Query errors are logged, not rethrown; the connection is closed either way.
            try
            {
                mysqlClass = new MySQLHelper();
                ds = new DataSet();
                mysqlClass.dsQuery(strSql, ds, "Equate");
            }
            catch (Exception e)
            {
                this.logger.logEvnt(xLogger.ErrorType.ERROR, "InstSetup", e.Message.ToString());
            }
            finally
            {
                if (mysqlClass != null)
                {
                    mysqlClass.Disconnect();
                }
            }
            DataColumn dc = new DataColumn("Select", typeof(bool));
            dc.DefaultValue = false;
            ds.Tables["Equate"].Columns.Add(dc);
            dc = new DataColumn("State", typeof(bool));
            dc.DefaultValue = false;
            ds.Tables["Equate"].Columns.Add(dc);
            dc = new DataColumn("Count", typeof(int));
            dc.DefaultValue = 0;
            ds.Tables["Equate"].Columns.Add(dc);
            foreach (DataRow dr in ds.Tables["Equate"].Rows)
            {
                // A non-null reid with a matching instid marks a stored mapping, so State and
                // Select both start true.
                if (!dr["reid"].Equals(DBNull.Value))
                {
                    if (Convert.ToInt32(dr["instid"]) == this.thisInstrument.inst_id.Get())
                    {
                        dr["State"] = true;
                        dr["Select"] = true;
                    }
                }
                
            }
            // Accepting here makes the added columns and starting flags the baseline, so
            // GetChanges in Save_Click returns only rows the user later changes.
            ds.Tables["Equate"].AcceptChanges();
            this.dvm = new DataViewManager(ds);
            // Grid handlers are detached while the grid is rebound and its columns reset, and
            // reattached at the end.
            this.disableFGResultsEvents();
            // refreshFilter can fill empty Instrument Code cells from the mapped tests; those
            // fills happen before the second AcceptChanges below and so do not count as user
            // changes.
            dvm.DataViewSettings["Equate"].RowFilter = this.refreshFilter(1);
            this.fg_Results.AutoResize = true;
            this.fg_Results.SetDataBinding(dvm,"Equate");
            // Binding recreates the grid columns, so the id and helper columns are hidden again
            // after every bind.
            this.fg_Results.Cols["instId"].Visible = false;
            this.fg_Results.Cols["rsid"].Visible = false;
            this.fg_Results.Cols["reid"].Visible = false;
            this.fg_Results.Cols["rs_id"].Visible = false;
            this.fg_Results.Cols["ts_id"].Visible = false;
            this.fg_Results.Cols["State"].Visible = false;
            this.fg_Results.Cols["Count"].Visible = false;
            // TX_INST instruments store the result Code itself as the instrument code, so the code
            // and download columns are not shown.
            if (this.thisInstrument.inst_type == xLabShared.InstrumentType.TX_INST)
            {
                this.fg_Results.Cols["Instrument Code"].Visible = false;
                this.fg_Results.Cols["No Download"].Visible = false;
            }
            // Select goes first, beside the fixed column, so keyboard moves step between it and
            // Instrument Code.
            this.fg_Results.Cols["Select"].Move(1);
            this.fg_Results.Cols["Select"].AllowEditing = true;

            ds.Tables["Equate"].AcceptChanges();
            this.enableFGResultsEvents();
        }
        /// <summary>
        /// Paired with disableFGResultsEvents around every rebind; removing a handler that is not
        /// attached does nothing, so disable can run before the first enable.
        /// </summary>
        private void enableFGResultsEvents()
        {
            this.fg_Results.EnterCell += new System.EventHandler(this.fg_Results_EnterCell);
            this.fg_Results.KeyDown += new System.Windows.Forms.KeyEventHandler(this.fg_Results_KeyDown);
            this.fg_Results.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_Results_AfterEdit);
        }
        private void disableFGResultsEvents()
        {
            this.fg_Results.EnterCell -= new System.EventHandler(this.fg_Results_EnterCell);
            this.fg_Results.KeyDown -= new System.Windows.Forms.KeyEventHandler(this.fg_Results_KeyDown);
            this.fg_Results.AfterEdit -= new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_Results_AfterEdit);
        }
        /// <summary>
        /// Moves to the Instrument Code cell of the next row, wrapping from the last row to row 1,
        /// the first data row.
        /// </summary>
        private void nextResultRow()
        {
            if (this.fg_Results.Row == this.fg_Results.Rows.Count - 1)
            {
                this.fg_Results.Select(1, this.fg_Results.Cols.IndexOf("Instrument Code"));
            }
            else
            {
                this.fg_Results.Select(this.fg_Results.Row + 1, this.fg_Results.Cols.IndexOf("Instrument Code"));
            }
        }
        /// <summary>
        /// Moves to the Instrument Code cell of the previous row, wrapping from row 1 to the last
        /// row.
        /// </summary>
        private void previousResultRow()
        {
            if (this.fg_Results.Row == 1)
            {
                this.fg_Results.Select(this.fg_Results.Rows.Count - 1, this.fg_Results.Cols.IndexOf("Instrument Code"));
            }
            else
            {
                this.fg_Results.Select(this.fg_Results.Row - 1, this.fg_Results.Cols.IndexOf("Instrument Code"));
            }
        }
        /// <summary>
        /// Forward order within a row is Select, then Instrument Code, then the next row's
        /// Instrument Code; in any other column the cursor is left where it is.
        /// </summary>
        private void nextResultCol()
        {
            if (this.fg_Results.Col == this.fg_Results.Cols.IndexOf("Instrument Code"))
            {
                this.nextResultRow();
                return;
            }
            if (this.fg_Results.Col == this.fg_Results.Cols.IndexOf("Select"))
            {
                this.fg_Results.Select(this.fg_Results.Row, this.fg_Results.Cols.IndexOf("Instrument Code"));
                return;
            }
        }
        /// <summary>
        /// Reverse of nextResultCol: Instrument Code goes back to Select, and Select goes to the
        /// previous row's Instrument Code.
        /// </summary>
        private void previousResultCol()
        {
            if (this.fg_Results.Col == this.fg_Results.Cols.IndexOf("Select"))
            {
                this.previousResultRow();
                return;
            }
            if (this.fg_Results.Col == this.fg_Results.Cols.IndexOf("Instrument Code"))
            {
                this.fg_Results.Select(this.fg_Results.Row, this.fg_Results.Cols.IndexOf("Select"));
                return;
            }
        }
        private void fg_Results_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Shift+Tab is tested before the switch because its Tab case would otherwise take it
            // as a forward move. Suppressing the key stops the grid from also moving the cursor on
            // its own.
            if (e.KeyCode == System.Windows.Forms.Keys.Tab && e.Shift)
            {
                this.previousResultCol();
                e.SuppressKeyPress = true;
            }
            else
            {
                switch (e.KeyCode)
                {
                    // Return and Down both go down one row, wrapping at the end.
                    case System.Windows.Forms.Keys.Return:
                    case System.Windows.Forms.Keys.Down:
                        this.nextResultRow();
                        e.SuppressKeyPress = true;
                        break;
                    case System.Windows.Forms.Keys.Up:
                        this.previousResultRow();
                        e.SuppressKeyPress = true;
                        break;
                    case System.Windows.Forms.Keys.Tab:
                    case System.Windows.Forms.Keys.Right:
                        this.nextResultCol();
                        e.SuppressKeyPress = true;
                        break;
                    case System.Windows.Forms.Keys.Left:
                        this.previousResultCol();
                        e.SuppressKeyPress = true;
                        break;
                }
            }
        }
        private void fg_Results_EnterCell(object sender, EventArgs e)
        {

            // Entering any column other than the two editable ones hands off to nextResultCol.
            if (this.fg_Results.Col != this.fg_Results.Cols.IndexOf("Instrument Code") && this.fg_Results.Col != this.fg_Results.Cols.IndexOf("Select"))
            {
                 this.nextResultCol();
            }
        }

        private void fg_Results_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Any edit in the result grid counts as unsaved work for isDirty.
            this.mDirty = true;
        }

        /// <summary>
        /// Toggles between selecting and clearing every Equate row, using the button text as the
        /// state. It walks the whole table, so rows hidden by the current filter change too. For
        /// non-TX_INST instruments only rows that already have an Instrument Code are selected, in
        /// line with the check in validateEquate.
        /// </summary>
        private void btn_SelectAll_Click(object sender, EventArgs e)
        {
            if (this.btn_SelectAll.Text == "Select All")
            {
                foreach (DataRow dr in ds.Tables["Equate"].Rows)
                {
                    if (thisInstrument.inst_type == xLabShared.InstrumentType.TX_INST || dr["Instrument Code"].ToString() != String.Empty)
                    {
                        dr["Select"] = true;
                    }
                }
                this.btn_SelectAll.Text = "De select All";
            }
            else
            {
                foreach (DataRow dr in ds.Tables["Equate"].Rows)
                {
                    dr["Select"] = false;
                }
                this.btn_SelectAll.Text = "Select All";
            }
            this.mDirty = true;
        }

        /// <summary>
        /// For non-TX_INST instruments, fills Instrument Code on every Equate row from the result
        /// Code or Name, depending on which radio button is checked; Manual Entry leaves the codes
        /// as they are.
        /// </summary>
        private void rb_CheckedChanged(object sender, EventArgs e)
        {
            if (this.thisInstrument.inst_type == InstrumentType.TX_INST)
            {
                return;
            }
            if (this.rb_ManualEntry.Checked)
            {
                return;
            }
            if (this.rb_UseResCode.Checked)
            {
                foreach (DataRow dr in ds.Tables["Equate"].Rows)
                {
                    // Overwrites any code already typed in these rows.
                    dr["Instrument Code"] = dr["Code"];
                }
            }
            if (this.rb_UseResName.Checked)
            {
                foreach (DataRow dr in ds.Tables["Equate"].Rows)
                {
                    dr["Instrument Code"] = dr["Name"];
                }
            }
        }

        /// <summary>
        /// Loads every test with its equate for this instrument into dsTest table "TEquate" and
        /// binds it to fg_Tests. Select and State mean the same as in setUpResults, and unmapped
        /// tests get their own Code as a suggested instrument code.
        /// </summary>
        private void setUpTest(int inst)
        {
            String strSql = String.Format("SELECT ts_id,teid, ts_code AS 'Code', ts_name AS 'Name',  icode AS 'Instrument Code',download AS 'Download' FROM teststatic LEFT JOIN testequate ON tsid = ts_id AND instid ={0}", inst);
            MySQLHelper mysqlClass = null;
            try
            {
                mysqlClass = new MySQLHelper();
                this.dsTest = new DataSet();
                mysqlClass.dsQuery(strSql, this.dsTest, "TEquate");
            }
            catch (Exception e)
            {
                this.logger.logEvnt(xLogger.ErrorType.ERROR, "InstSetup", e.Message.ToString());
            }
            finally
            {
                if (mysqlClass != null)
                {
                    mysqlClass.Disconnect();
                }
            }
            DataColumn dc = new System.Data.DataColumn("Select", typeof(bool));
            dc.DefaultValue = false;
            this.dsTest.Tables["TEquate"].Columns.Add(dc);
            dc = new System.Data.DataColumn("State", typeof(bool));
            dc.DefaultValue = false;
            this.dsTest.Tables["TEquate"].Columns.Add(dc);
            foreach (DataRow dr in this.dsTest.Tables["TEquate"].Rows)
            {
                // A non-null teid means a mapping is stored for this instrument.
                if (!dr["teid"].Equals(DBNull.Value))
                {
                    dr["Select"] = true;
                    dr["State"] = true;
                }
                // Only unmapped rows get the suggestion, so stored mappings keep their saved code.
                // This runs before AcceptChanges, so the suggestion does not count as an edit.
                if (dr["Select"].Equals(false))
                {
                    dr["Instrument Code"] = dr["Code"].ToString();
                }
            }
            this.dsTest.Tables["TEquate"].AcceptChanges();
            this.disableFGTestsEvents();
            this.dvmTest = new DataViewManager(this.dsTest);
            this.fg_Tests.AutoResize = true;
            this.fg_Tests.SetDataBinding(this.dvmTest, "TEquate");
            this.fg_Tests.Cols["ts_id"].Visible = false;
            this.fg_Tests.Cols["teid"].Visible = false;
            this.fg_Tests.Cols["State"].Visible = false;
            this.fg_Tests.Cols["Select"].Move(1);
            if (this.thisInstrument.inst_type == xLabShared.InstrumentType.TX_INST)
            {
                this.fg_Tests.Cols["download"].Visible = false;
            }
            // Only Select, Instrument Code and Download can be edited; Code and Name come from the
            // test definition.
            this.fg_Tests.Cols["Select"].AllowEditing = true;
            this.fg_Tests.Cols["Instrument Code"].AllowEditing = true;
            this.fg_Tests.Cols["Name"].AllowEditing = false;
            this.fg_Tests.Cols["Code"].AllowEditing = false;
            this.fg_Tests.Cols["download"].AllowEditing = true;
            this.enableFGTestsEvents();
        }
        private void enableFGTestsEvents()
        {
            this.fg_Tests.CellChecked += new C1.Win.C1FlexGrid.RowColEventHandler(this.Fg_Tests_CellChecked);
            this.fg_Tests.KeyDown += new System.Windows.Forms.KeyEventHandler(this.fg_Tests_KeyDown);
        }
        /// <summary>
        /// For TX_INST instruments, copies the grid check box into the matching TEquate row. Grid
        /// row 1 is the first data row, so table row e.Row - 1 is used; for e.Row 3 that is table
        /// row 2. The pairing holds only while the grid shows the rows in table order.
        /// </summary>
        private void Fg_Tests_CellChecked(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if (this.thisInstrument.inst_type == InstrumentType.TX_INST)
            {
                if (!(bool)this.fg_Tests.Rows[e.Row]["Select"])
                {
                    // Stops when the grid row lies past the end of the table.
                    if (this.dsTest.Tables["TEquate"].Rows.Count < e.Row)
                    {
                        return;
                    }
                    this.dsTest.Tables["TEquate"].Rows[e.Row - 1]["Select"] = false;
                }
                else
                {
                    this.dsTest.Tables["TEquate"].Rows[e.Row - 1]["Select"] = true;
                }
            }
        }
        private void disableFGTestsEvents()
        {
            this.fg_Tests.CellChecked -= new C1.Win.C1FlexGrid.RowColEventHandler(this.Fg_Tests_CellChecked);
            this.fg_Tests.KeyDown -= new System.Windows.Forms.KeyEventHandler(this.fg_Tests_KeyDown);
        }
        /// <summary>
        /// Same wrapping row moves as the result grid, applied to fg_Tests.
        /// </summary>
        private void nextTestRow()
        {
            if (this.fg_Tests.Row == this.fg_Tests.Rows.Count - 1)
            {
                this.fg_Tests.Select(1, this.fg_Tests.Cols.IndexOf("Instrument Code"));
            }
            else
            {
                this.fg_Tests.Select(this.fg_Tests.Row + 1, this.fg_Tests.Cols.IndexOf("Instrument Code"));
            }
        }
        private void previousTestRow()
        {
            if (this.fg_Tests.Row == 1)
            {
                this.fg_Tests.Select(this.fg_Tests.Rows.Count - 1, this.fg_Tests.Cols.IndexOf("Instrument Code"));
            }
            else
            {
                this.fg_Tests.Select(this.fg_Tests.Row - 1, this.fg_Tests.Cols.IndexOf("Instrument Code"));
            }
        }
        /// <summary>
        /// Same Select-to-Instrument Code stepping as nextResultCol, for the test grid.
        /// </summary>
        private void nextTestCol()
        {
            if (this.fg_Tests.Col == this.fg_Tests.Cols.IndexOf("Instrument Code"))
            {
                this.nextTestRow();
                return;
            }
            if (this.fg_Tests.Col == this.fg_Tests.Cols.IndexOf("Select"))
            {
                this.fg_Tests.Select(this.fg_Tests.Row, this.fg_Tests.Cols.IndexOf("Instrument Code"));
                return;
            }
        }
        /// <summary>
        /// Same reverse stepping as previousResultCol, for the test grid.
        /// </summary>
        private void previousTestCol()
        {
            if (this.fg_Tests.Col == this.fg_Tests.Cols.IndexOf("Select"))
            {
                this.previousTestRow();
                return;
            }
            if (this.fg_Tests.Col == this.fg_Tests.Cols.IndexOf("Instrument Code"))
            {
                this.fg_Tests.Select(this.fg_Tests.Row, this.fg_Tests.Cols.IndexOf("Select"));
                return;
            }
        }
        /// <summary>
        /// Same key handling as fg_Results_KeyDown, driving the test grid helpers.
        /// </summary>
        private void fg_Tests_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Tab && e.Shift)
            {
                this.previousTestCol();
                e.SuppressKeyPress = true;
            }
            else
            {
                switch (e.KeyCode)
                {
                    case System.Windows.Forms.Keys.Return:
                    case System.Windows.Forms.Keys.Down:
                        this.nextTestRow();
                        e.SuppressKeyPress = true;
                        break;
                    case System.Windows.Forms.Keys.Up:
                        this.previousTestRow();
                        e.SuppressKeyPress = true;
                        break;
                    case System.Windows.Forms.Keys.Tab:
                    case System.Windows.Forms.Keys.Right:
                        this.nextTestCol();
                        e.SuppressKeyPress = true;
                        break;
                    case System.Windows.Forms.Keys.Left:
                        this.previousTestCol();
                        e.SuppressKeyPress = true;
                        break;
                }
            }
        }
        private void fg_Tests_EnterCell(object sender, EventArgs e)
        {
            if (this.fg_Tests.Col != this.fg_Tests.Cols.IndexOf("Instrument Code"))
            {
                this.nextTestRow();
            }
        }
        /// <summary>
        /// After a test cell is edited, keeps the row's Select flag consistent with its Instrument
        /// Code, then rebinds the result grid so it lists the results linked to the now selected
        /// tests.
        /// </summary>
        private void fg_Tests_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            string filter = String.Empty;
            // EndCurrentEdit pushes the edited cell into the bound DataRow, so dsTest holds the
            // new value before refreshFilter reads Select.
            CurrencyManager x = (CurrencyManager)this.BindingContext[fg_Tests.DataSource, fg_Tests.DataMember];
            x.EndCurrentEdit();
            if (this.fg_Tests.Cols[e.Col].Name == "Instrument Code")
            {

                    // An empty code clears Select and a code typed into an unselected row selects
                    // it; both the grid and the TEquate row are set, using the same row-minus-one
                    // pairing as Fg_Tests_CellChecked.
                    if ( this.fg_Tests.Rows[e.Row]["Instrument Code"].ToString() == string.Empty)
                    {
                        if (this.dsTest.Tables["TEquate"].Rows.Count < e.Row)
                        {
                            return;
                        }
                        this.fg_Tests.Rows[e.Row]["Select"] = false;
                        this.dsTest.Tables["TEquate"].Rows[e.Row - 1]["Select"] = false;
                    }
                    else
                    {
                        if (!(bool)this.fg_Tests.Rows[e.Row]["Select"])
                        {
                            this.fg_Tests.Rows[e.Row]["Select"] = true;
                            this.dsTest.Tables["TEquate"].Rows[e.Row - 1]["Select"] = true;
                        }
                    }
            }
            else if (this.fg_Tests.Cols[e.Col].Name == "Select")
            {
                // A row cannot be selected without a code: the tick is undone and the result grid
                // is left as it was.
                if (this.fg_Tests.Rows[e.Row]["Instrument Code"].ToString() == string.Empty)
                {
                    this.fg_Tests.Rows[e.Row][e.Col] = false;
                    return;
                }
            }
            else
            {
                // Edits to other columns, such as Download, do not change which results are
                // linked.
                return;
            }
            // Same rebind steps as setUpResults: handlers off, new filter, new view manager over
            // ds, columns hidden again, Select moved first.
            this.disableFGResultsEvents();
            filter = this.refreshFilter(e.Row);
            DataViewManager x1 = new DataViewManager(this.ds);
            x1.DataViewSettings["Equate"].RowFilter = filter;
            this.fg_Results.SetDataBinding(x1, "Equate");
            if (this.thisInstrument.inst_type == xLabShared.InstrumentType.TX_INST)
            {
                this.fg_Results.Cols["Instrument Code"].Visible = false;
                this.fg_Results.Cols["No Download"].Visible = false;
            }
            this.fg_Results.Cols["instId"].Visible = false;
            this.fg_Results.Cols["rsid"].Visible = false;
            this.fg_Results.Cols["reid"].Visible = false;
            this.fg_Results.Cols["rs_id"].Visible = false;
            this.fg_Results.Cols["ts_id"].Visible = false;
            this.fg_Results.Cols["State"].Visible = false;
            this.fg_Results.Cols["Count"].Visible = false;
            this.fg_Results.Cols["Select"].Move(1);
            this.enableFGResultsEvents();
        }
        /// <summary>
        /// Builds a RowFilter for "Equate" listing every result linked in xtsrs to a selected test;
        /// a selected test linked to results 5 and 9 gives "rs_id = 5 OR rs_id=9". Results in
        /// Equate with no Instrument Code take the linking test's code. With no selected test the
        /// starting filter "rs_id = -1" is returned unchanged; on a database error the partly built
        /// filter is returned and the error logged.
        /// </summary>
        private String refreshFilter(int tRow)
        {
            String theFilter = "rs_id = -1";
            DataTable dt = new DataTable();
            MySQLHelper mysqlClass = null;
            try
            {
                mysqlClass = new MySQLHelper();
                foreach (DataRow dr in this.dsTest.Tables["TEquate"].Rows)
                {
                    // One query per test row, including unselected rows whose links are then
                    // ignored.
                    String strSql = String.Format("Select x_rs From xtsrs Where x_ts={0}", Convert.ToInt32(Convert.ToInt32(dr["ts_id"])));
                    dt = mysqlClass.dtQuery(strSql);
                    if (dr["Select"].Equals(true))
                    {
                        foreach (DataRow y in dt.Rows)
                        {
                            String f = String.Format("rs_id={0}", y["x_rs"]);
                            // Links to results absent from Equate, such as those setUpResults
                            // filters out by rs_type, add nothing to the filter.
                            DataRow[] ltr = this.ds.Tables["Equate"].Select(f);
                            if (ltr.Length != 0)
                            {
                                if (ltr[0]["Instrument Code"].ToString() == string.Empty)
                                {
                                    ltr[0]["Instrument Code"] = dr["Instrument Code"].ToString();
                                }
                                // The start value doubles as the marker for no clause yet; a
                                // result linked to two selected tests is simply listed twice.
                                if (theFilter == "rs_id = -1")
                                {
                                    theFilter = String.Format("rs_id = {0}", Convert.ToInt32(y["x_rs"]));
                                }
                                else
                                {
                                    theFilter = String.Format("{0} OR rs_id={1}", theFilter, Convert.ToInt32(y["x_rs"]));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                this.logger.logEvnt(xLogger.ErrorType.ERROR, "InstSetup", e.Message.ToString());
            }
            finally
            {
                if (mysqlClass != null)
                {
                    mysqlClass.Disconnect();
                }
            }
            return theFilter;
        }
        /// <summary>
        /// Checks changed Equate rows before Save_Click writes them: each selected row needs a
        /// non-empty Instrument Code and a result Code. The first failure shows a message and
        /// returns false, and nothing is written.
        /// </summary>
        private bool validateEquate(DataTable dt)
        {
            foreach (DataRow dr in dt.Rows)
            {
                if (dr["Select"].Equals(true))
                {
                    if (dr["Instrument Code"].ToString() == String.Empty || dr["Code"].Equals(DBNull.Value))
                    {
                        MessageBox.Show("You must specify an instrument code for all selected items");
                        return false;
                    }
                }
            }
            return true;
        }
        private void clearErr(GroupBox thisGB)
        {
            // A copy of the list: under Mono, SetError adds an error window to the parent's controls.
            foreach (Control c in new System.Collections.ArrayList(thisGB.Controls))
            {
                // Labels are skipped; SetError with an empty string removes the error mark.
                if (c.GetType() != typeof(System.Windows.Forms.Label))
                {
                    this.err.SetError(c, "");
                }
            }
        }
        #endregion
        private void fg_Results_CellChecked(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
        }
        /// <summary>
        /// Records that an error was shown, so saveInst can stop after all sequence fields have
        /// been checked.
        /// </summary>
        private void SetError(Control control_, String error_)
        {
            this.errSet = true;
            this.err.SetError(control_, error_);
        }

        #region Events
        /// <summary>
        /// Clears error marks left from the last attempt in both boxes before validating again.
        /// </summary>
        private void btn_Update_Click(object sender, EventArgs e)
        {
            this.clearErr(this.gb_Instrument);
            this.clearErr(this.gb_Sequence);
            this.errSet = false;
            this.saveInst();
        }
        /// <summary>
        /// Validates the cup reference settings, packs the attribute controls into one word, writes
        /// the instrument, then writes the sequence counter when the reference is SEQUENCE. Update
        /// is disabled and Saved shown only when the method reaches its end; on a validation error
        /// it returns with Update still enabled.
        /// </summary>
        private void saveInst()
        {
            // NONE is rejected at once.
            if (this.cb_ReferenceBy.SelectedItem.ToString() == Enum.GetName(typeof(WorkstationRefBy), WorkstationRefBy.NONE))
            {
                this.SetError(this.cb_ReferenceBy, "You must select a Reference By");
                return;
            }
            // All three sequence fields are checked before returning, so each empty one gets its
            // own mark; they must be non-empty, and their content is not otherwise checked here.
            if (this.cb_ReferenceBy.SelectedItem.ToString() == Enum.GetName(typeof(WorkstationRefBy), WorkstationRefBy.SEQUENCE))
            {
                if (this.tb_SeqStart.Text == string.Empty)
                {
                    this.SetError(this.tb_SeqStart, "You must specify a starting Sequence Number");
                }
                if (this.tb_SeqMax.Text == string.Empty)
                {
                    this.SetError(this.tb_SeqMax, "You must specify a maximum Sequence Number");
                }
                if (this.tb_CurrentSeq.Text == string.Empty)
                {
                    this.SetError(this.tb_CurrentSeq, "You must specify a current Sequence Number.  Generally the same as starting");
                }
                if (this.errSet)
                {
                    return;
                }
            }
            // Bits match those decoded in fg_Inst_EnterCell: 1 save unmatched, 8 log unmatched, 16
            // reference range, 32 units, 64 allow extra, 128 save extra, 256 log unknown codes.
            // For example Save Unmatched, Use Units and Auto Download give 1 | 32 | 1024 = 1057.
            int ival = 0;
            if (this.rb_SaveUnmatched.Checked)
            {
                ival = ival | 1;
            }
            if (this.cb_LogUnmatched.Checked)
            {
                ival = ival | 8;
            }
            if (this.cb_SaveExtraResults.Checked)
            {
                ival = ival | 128;
            }
            if (this.cb_AllowExtraResults.Checked)
            {
                ival = ival | 64;
            }
            if (this.cb_UseRefRng.Checked)
            {
                ival = ival | 16;
            }
            if (this.cb_UseUnits.Checked)
            {
                ival = ival | 32;
            }
            if (this.cb_LogUnknownITC.Checked)
            {
                ival = ival | 256;
            }
            // The download choice adds one of 0, 512, 1024 or 2048 from dtDwnload.
            ival = ival | (int)cb_Download.SelectedValue;
            this.thisInstrument.inst_attributes.Set(ival);
            if (ckb_RunBased.Checked)
            {
                thisInstrument.inst_wstype = WorkstationType.RUNBASED;
            }
            else
            {
                thisInstrument.inst_wstype = WorkstationType.STANDARD;
            }
            // The index-to-enum cast relies on the same ordering used when the instrument was
            // loaded.
            this.thisInstrument.inst_referenceby = (WorkstationRefBy)this.cb_ReferenceBy.SelectedIndex;
            this.thisInstrument.status = eStatus.UPDATED;
            this.wsClass.writeInstrumentOnly(this.thisInstrument);
            if (this.cb_ReferenceBy.SelectedItem.ToString() == Enum.GetName(typeof(WorkstationRefBy), WorkstationRefBy.SEQUENCE))
            {
                xLabShared.PatientHelper patientClass = new PatientHelper();
                // The counter is written from the text boxes as typed, under the same id used when
                // it was read.
                xLabShared.AutoNum an = new AutoNum();
                an.an_start = this.tb_SeqStart.Text;
                an.an_max = this.tb_SeqMax.Text;
                an.an_num = this.tb_CurrentSeq.Text;
                an.an_wrap = this.ckb_AllowWrap.Checked; ;
                patientClass.updateAutoNum(patientClass.makeAutoNumSeqId(this.currentInstrument), an);
            }
            this.btn_Update.Enabled = false;
            this.lbl_AttributesSaved.Visible = true;
        }
        /// <summary>
        /// Offers to save pending attribute changes, then switches to the mapping grids whether or
        /// not the user saved or the save passed validation.
        /// </summary>
        private void btn_TestCodes_Click(object sender, EventArgs e)
        {
            if (this.btn_Update.Enabled.Equals(true))
            {
                if (MessageBox.Show("You have made changes to this Instrument's Attributes that were not saved, Do you wish the save them now?", "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    this.saveInst();
                }
            }
            this.gb_Instrument.Visible = false;
            this.gb_Tests.Visible = true;
            this.gb_ResultList.Visible = true;
        }
        /// <summary>
        /// Shared change handler for the attribute controls; any change marks the attributes as
        /// unsaved by enabling Update.
        /// </summary>
        private void _CheckedChanged(object sender, EventArgs e)
        {
            this.btn_Update.Enabled = true;
        }
        /// <summary>
        /// Shows the sequence box only for SEQUENCE and marks the attributes as changed.
        /// </summary>
        private void cb_ReferenceBy_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cb_ReferenceBy.SelectedItem.ToString() == Enum.GetName(typeof(WorkstationRefBy), WorkstationRefBy.SEQUENCE))
            {
                this.gb_Sequence.Visible = true;
            }
            else
            {
                this.gb_Sequence.Visible = false;
            }
            this.btn_Update.Enabled = true;
        }
        /// <summary>
        /// Opens the help page under the program data path through the shell. A Win32Exception
        /// shows its message only for the one error code tested and is otherwise ignored; any other
        /// exception is shown.
        /// </summary>
        private void helpF1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String args = String.Format("{0}\\Help\\Utilities\\InstrumentSetup.html", this.globalData.programDataPath);
            try
            {
                System.Diagnostics.Process.Start(args);
            }
            catch (System.ComponentModel.Win32Exception exc)
            {
                if (exc.ErrorCode == -2147467259)
                {
                    MessageBox.Show(exc.Message);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }
        }
        /// <summary>
        /// Writes the changed result mappings, then the changed test mappings, for the selected
        /// instrument.
        /// </summary>
        private void Save_Click(object sender, EventArgs e)
        {
            // Returns when no instrument has been picked.
            if (this.currentInstrument == -1 && this.thisInstrument == null)
            {
                return;
            }
            // Focus moves off the mapping grids before their tables are read, so a cell still
            // being edited is closed first.
            this.fg_Instruments.Focus();
            WorkstationHelper wClass = new WorkstationHelper();
            // GetChanges returns null when no row was modified since the last AcceptChanges, hence
            // the null check.
            DataTable dtChange = this.ds.Tables["Equate"].GetChanges(DataRowState.Modified);
            if (dtChange != null && dtChange.Rows.Count > 0)
            {
                if (this.thisInstrument.inst_type != xLabShared.InstrumentType.TX_INST)
                {
                    // TX_INST rows store the result Code, so only other instruments need an
                    // Instrument Code on each selected row.
                    if (!validateEquate(dtChange))
                    {
                        return;
                    }
                }
                foreach (DataRow dr in dtChange.Rows)
                {
                    ResultEquate re = new ResultEquate();
                    re.rsid.Set(dr["rs_id"]);
                    if (this.thisInstrument.inst_type == xLabShared.InstrumentType.TX_INST)
                    {
                        re.icode.Set(dr["Code"]);
                    }
                    else
                    {
                        re.icode.Set(dr["Instrument Code"]);
                    }
                    re.reid.Set(dr["reid"]);
                    re.download.Set(dr["No Download"]);
                    re.instid.Set(this.currentInstrument);
                    // Status comes from Select (wanted) and State (stored): both true updates,
                    // Select alone adds, State alone deletes. A modified row with both false, such
                    // as one whose code was typed but not selected, keeps WRITE.
                    re.status = eStatus.WRITE;
                    if (dr["Select"].Equals(true))
                    {
                        if (dr["State"].Equals(true))
                        {
                            re.status = eStatus.UPDATED;
                        }
                        else
                        {
                            re.status = eStatus.ADDED;
                        }
                    }
                    if (dr["Select"].Equals(false) && dr["State"].Equals(true))
                    {
                        re.status = eStatus.DELETED;
                    }
                    wClass.writeResultEquate(re);
                }
            }
            dtChange = this.dsTest.Tables["TEquate"].GetChanges(DataRowState.Modified);
            if (dtChange != null && dtChange.Rows.Count > 0)
            {
                foreach (DataRow dr in dtChange.Rows)
                {
                    TestEquate te = new TestEquate();
                    te.tsid.Set(dr["ts_id"]);
                    te.icode.Set(dr["Instrument Code"]);
                    te.instid.Set(this.currentInstrument);
                    te.teid.Set(dr["teid"]);
                    te.download.Set(dr["Download"]);
                    // Same status rules as for results; test rows are not validated before
                    // writing.
                    te.status = eStatus.WRITE;
                    if (dr["Select"].Equals(true))
                    {
                        if (dr["State"].Equals(true))
                        {
                            te.status = eStatus.UPDATED;
                        }
                        else
                        {
                            te.status = eStatus.ADDED;
                        }
                    }
                    if (dr["Select"].Equals(false) && dr["State"].Equals(true))
                    {
                        te.status = eStatus.DELETED;
                    }
                    wClass.writeTestEquate(te);
                }
            }
            // Reloading picks up the saved mappings, so the next save starts from them.
            this.setUpTest(this.currentInstrument);
            this.setUpResults(this.currentInstrument);
            // Both grids are hidden after saving; entering an instrument row shows them again.
            this.gb_ResultList.Visible = false;
            this.gb_Tests.Visible = false;
            this.fg_Instruments.Focus();
            this.mDirty = false;
        }
        /// <summary>
        /// Removes the selected instrument after three checks: the user must be an administrator,
        /// no workstation may use the instrument, and the user must confirm a warning that is
        /// longer for remote devices.
        /// </summary>
        private void btn_removeInst_Click(object sender, EventArgs e)
        {
            UserHelper usHelper = new UserHelper();
            if (!usHelper.isAdministrator(this.globalData.mUID))
            {
                MessageBox.Show("You need administration privelages to perform this action,", "ERROR");
                return;
            }
            List<xLabShared.Workstation> listWS = this.wsClass.readWorkstationsByInst(this.thisInstrument.inst_id.Get());
            if (listWS.Count > 0)
            {
                MessageBox.Show("There are " + listWS.Count.ToString() + " workstations for this instrument.  You must remove these first.", "WARNING");
                return;
            }
            String warningMsg = "Removing an Instrument will permanently remove it and all of it's work lists from the xLab system.";
            if (this.thisInstrument.device.dev_location == DeviceLocation.REMOTE)
            {
                warningMsg = warningMsg + Environment.NewLine + "In addition, the Instrument you selected is a 'Remote' Instrument (meaning that it is supported through an prineTia).  You should remove it from the prineTia before removing it from here.";
            }
            DialogResult thisResult = MessageBox.Show(warningMsg, "WARNING", MessageBoxButtons.OKCancel);
            if (thisResult == DialogResult.OK)
            {
                this.wsClass.deleteInstrument(this.thisInstrument);
                // Rebuilding the grid clears the selection indexes, and all panels are hidden, so
                // the next action starts from a new pick.
                this.setupFGInstruments();
                this.gb_Instrument.Visible = false;
                this.gb_ResultList.Visible = false;
                this.gb_Tests.Visible = false;
                this.btn_removeInst.Visible = false;
            }
        }


        #endregion
    }
}
