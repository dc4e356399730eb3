/*
 * Configures drug families, medications, drugs and the results used for specimen validity, and
 * shows only the tabs that match the installed pain management or drug screen module. InitControl
 * must run first: it creates the helpers and backing tables, rebuilds the tab set and fills the
 * grids, and handlers such as the specimen validity ones rely on what it sets up. For specimen
 * validity, fillFGSpecimenValidity loads each record into fg_SpecimenValidity and keeps the record
 * itself in a hidden "object" column. Clicking a row copies that record's interpretation ranges
 * into fg_Interp, and btn_Update_Click writes them back. The selected row is tracked in
 * currentSVRow, with -1 for none, and the change flags feed isDirty's save prompt.
 */
using CommonLib;
using C1.Win.C1FlexGrid;
using xLabShared;
using prineTia.Framework;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using xLab.Enums;

namespace xLab
{
    public partial class cDsetup : UserControl, IControlInit
    {
        #region member variables
        /// <summary>
        /// Created in InitControl, so it stays null until InitControl has run, and every grid fill
        /// and write below depends on it.
        /// </summary>
        PMHelper pmh;
        private xLogger logger = xLogger.Instance;
        private GlobalData globalData = GlobalData.Instance;

        private List<Drugs> drugList = null;
        private Drugs currentDrugSelection = null;
        /// <summary>
        /// This flag and the medication, family and drug parent flags are the only state isDirty
        /// checks before it prompts.
        /// </summary>
        private bool drugsChanged = false;

        List<SampleTypes> sampleTypeList = null;

        private List<DrugFamily> familyList = null;
        private DrugFamily currentFamilySelection = null;
        private bool familyChanged = false;

        private bool ar_ClassItemsInitialized = false;
        private List<DrugFamily> classList = null;
        private DrugFamily currentClassSelection = null;

        private List<Medications> medList = null;
        private Medications currentMedSelected = null;
        private bool medicationChanged = false;

        private bool drugparentChanged = false;

        /// <summary>
        /// Set to true for the whole of InitControl and back to false as its last step.
        /// </summary>
        private bool initialize = true;

        private List<SpecimenValidity> specimenValidityList = null;
        /// <summary>
        /// Selected row index in each grid, with -1 meaning no selection; row 0 of each grid is its
        /// header.
        /// </summary>
        private int currentDrugRow = -1;
        private int currentFamilyRow = -1;
        private int currentClassRow = -1;
        private int currentMedRow = -1;
        private int currentSVRow = -1;

        List<Relationship> relationships = new List<Relationship>();
        private Relationship currentRelationshipSelection = null;
        private int currentRelationshipRow = -1;
        private int currentInterpRow = -1;

        private ParamHelper parmh;
        private xParamDictionary parms;

        private DataTable dtMed2Drug;
        private DataTable dtFamily;
        private DataTable dtDrugParent;

        /// <summary>
        /// Styles assigned to whole grid rows to show which row is selected or marked deleted.
        /// </summary>
        private C1.Win.C1FlexGrid.CellStyle csSelected = null;
        private C1.Win.C1FlexGrid.CellStyle csNotSelected = null;
        private C1.Win.C1FlexGrid.CellStyle csDeleted = null;
        private C1.Win.C1FlexGrid.CellStyle csDeletedSelected = null;
        private C1.Win.C1FlexGrid.CellStyle csInterpSelected = null;
        private C1.Win.C1FlexGrid.CellStyle csInterpNotSelected = null;

        private TabPage currentTabPage = null;
        /// <summary>
        /// Decimal places (rs_dp) of the result currently shown or picked for specimen validity.
        /// </summary>
        int currentSVdp = 0;
        /// <summary>
        /// rs_id of the result picked through the F3 lookup, and null until a pick is made; the
        /// duplicate check in tb_SpecimenValidity_Validating queries with it.
        /// </summary>
        int? currentSVidx = null;
        #endregion

        public cDsetup()
        {
            InitializeComponent();
        }
        public void InitControl()
        {
            initialize = true;
            pmh = new PMHelper();
            parmh = new ParamHelper();

            MenuColors.SetScreenToolStrip(menuStrip1);
            BackColor = System.Drawing.Color.Transparent;

            dtMed2Drug = new System.Data.DataTable();
            // Backs the medication-to-drug selection list: id, a checkbox flag and a display name.
            dtMed2Drug.Columns.Add("drugp_idx", typeof(int)); // Medication Temp idx
            dtMed2Drug.Columns.Add("Select", typeof(bool)); // Medcation Selected
            dtMed2Drug.Columns.Add("drugp_name", typeof(string)); // Medication Temp Name

            dtFamily = new System.Data.DataTable();
            dtFamily.Columns.Add("drgf_idx", typeof(int));
            dtFamily.Columns.Add("drgf_name", typeof(string));
            dtFamily.Columns.Add("drgf_order", typeof(int));
            dtFamily.Columns.Add("parentCount", typeof(int));

            // Seeded with a "Not Defined" row whose id is -1, so that value has a display row
            // before any real families are loaded.
            DataRow rowUndefined = dtFamily.NewRow();
            rowUndefined["drgf_idx"] = -1;
            rowUndefined["drgf_name"] = "Not Defined";
            dtFamily.Rows.Add(rowUndefined);

            dtDrugParent = new System.Data.DataTable();
            dtDrugParent.Columns.Add("drugp_idx", typeof(int));
            dtDrugParent.Columns.Add("drugp_code", typeof(string));
            dtDrugParent.Columns.Add("drugp_name", typeof(string));
            dtDrugParent.Columns.Add("drugp_class", typeof(int));

            currentTabPage = null;

            // Every tab is removed and the grid hidden, so each module branch below starts from an
            // empty tab set; addTab ignores tabs that are already present.
            tabControl1.Visible = false;
            foreach (TabPage tp in tabControl1.TabPages)
            {
                removeTab(tp);
            }

            ParamSysHelper psh = new ParamSysHelper();
            // Pain management is checked first, so when both modules are present only the pain
            // management tabs are shown.
            if (psh.hasPainManagement())
            {
                lbl_formHeader.Text = "Pain Management System Setup";

                currentTabPage = null;
                addTab(tab_DrugFamily);
                addTab(tab_Medications);
                addTab(tab_Drugs);
                addTab(tab_SpecimenValidity);
                addTab(tab_Defaults);
                addTab(tab_DetailReport);
                addTab(tab_Utilities);
                gb_RemoveUnuses.Visible = false;

                tabControl1.Visible = true;
                // Runs before fillFGDrugs so metabolites that lack a drugorder row get one before
                // the drug grid is built.
                updateDrugOrder();
                fillFGDrugs();
                fillFGCutoff();
                fillFGFamily();
                fillFGMedications();
                fillFGSpecimenValidity();
                InitSpecimenValidity();
                initDefaultText();

                gb_DrugFamilyDetail.Visible = false;
                gb_Medication.Visible = false;
                gb_detail.Visible = false;

                tabControl1.SelectedTab = tab_DrugFamily;
                currentTabPage = tab_DrugFamily;

                gb_SpecimenValidity.Visible = false;

                // The metabolites panel starts hidden and is given a fixed size and location here.
                ar_MetabolitesItems.Visible = false;
                ar_MetabolitesItems.Size = new Size(625, 355);
                ar_MetabolitesItems.Location = new Point(14, 105);
                currentMedSelected = null;

            }
            else if (psh.hasDrugScreen())
            {
                lbl_formHeader.Text = "Drug Screen System Setup";

                currentTabPage = null;
                addTab(tab_DrugFamily);
                addTab(tab_Medications);
                addTab(tab_SpecimenValidity);

                tabControl1.Visible = true;
                fillFGFamily();
                fillFGMedications();
                fillFGSpecimenValidity();
                InitSpecimenValidity();

                currentTabPage = tab_SpecimenValidity;

                gb_SpecimenValidity.Visible = false;
                gb_DrugFamilyDetail.Visible = false;
                gb_Medication.Visible = false;
            }
            else
            {
                lbl_formHeader.Text = "You have not installed he required module.";
            }
            // Cleared only after all grids are filled, so it is true throughout the setup work
            // above.
            initialize = false;
        }
        /// <summary>
        /// Returns true only when the user cancels, telling the caller to stay on this screen. Yes
        /// saves through the Save menu handler and then returns false, No discards and returns
        /// false, and any other dialog result also returns false. When no change flag is set, no
        /// dialog is shown.
        /// </summary>
        public bool isDirty()
        {
            if (!(drugsChanged || medicationChanged || familyChanged || drugparentChanged))
                return false;

            MsgBoxExit msg = new MsgBoxExit();
            msg.ShowDialog();

            switch (msg.DialogResult)
            {
                case DialogResult.Cancel:
                    return true;
                case DialogResult.Yes:
                    saveToolStripMenuItem_Click(this, EventArgs.Empty);
                    return false;
                case DialogResult.No:
                    return false;
            }

            return false;
        }
        void updateDrugOrder()
        {
            // Update Drug Order prior to setting this up
            PatientHelper ph = new PatientHelper();
            // Selects metabolites that are linked to a medication through xmedtomet but have no
            // drugorder row (idx IS NULL). Sorting by pmed_class keeps the rows of each class
            // together.
            string query = "SELECT DISTINCT idx, `order`, rs_name, sdrug_order, sdrug_idx, class_idx, pmed_class FROM medication " +
                "LEFT JOIN xmedtomet ON med = pmed_idx " +
                "LEFT JOIN drugstatic ON sdrug_idx = met " +
                "LEFT JOIN (SELECT idx, class_idx, Metabolite_idx,`order` FROM drugorder) b ON b.Metabolite_idx = sdrug_idx " +
                "LEFT JOIN resultstatic ON rs_id = sdrug_rsid " +
                "WHERE  " +
                "sdrug_idx IS NOT NULL " +
                "AND idx IS NULL " +
                "ORDER BY pmed_class DESC ";
            DataTable dt = ph.genericDtQuery(query);

            // -1 serves as the starting value, so the first row always opens a new class and
            // resets the counter.
            int currClass = -1;
            int hold = 1;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                // Numbering restarts at 1 whenever the class changes. For example, rows with
                // classes 5, 5, 3 get orders 1 and 2 in class 5 and order 1 in class 3.
                if ((int)dr["pmed_class"] != currClass)
                {
                    currClass = (int)dr["pmed_class"];
                    hold = 1;
                }
                xLabShared.DrugOrder drugorder = new xLabShared.DrugOrder() 
                { 
                    class_idx = currClass, 
                    metabolite_idx = (int)dr["sdrug_idx"], 
                    order = hold++ 
                };
                // One drugorder record is written per row returned, using the class and metabolite
                // of that row.
                pmh.writeDrugOrder(drugorder);
            }
        }
        void addTab(TabPage tab_)
        {
            // Adding a page that is already present is skipped, so calling this twice never
            // duplicates a tab.
            if (tabControl1.TabPages.Contains(tab_))
                return;
            tabControl1.TabPages.Add(tab_);
        }
        void removeTab(TabPage tab_)
        {
            // Removing a page that is not present does nothing.
            if (tabControl1.TabPages.Contains(tab_))
                tabControl1.TabPages.Remove(tab_);
        }
        /// <summary>
        /// Clears the specimen validity detail panel, hides its buttons, and returns the previously
        /// selected row to the unselected style before setting the selection to none.
        /// </summary>
        void InitSpecimenValidity()
        {
            tb_SpecimenValidity.Text = string.Empty;
            tb_SV_rs_name.Text = string.Empty;
            tb_SV_rs_idx.Text = string.Empty;

            initFGInterp();

            btn_SV_Save.Visible = false;
            btn_Update.Visible = false;
            btn_AddNewComment.Visible = false;
            btn_RemoveComment.Visible = false;
            btn_RestoreComment.Visible = false;
            gb_SpecimenValidity.Visible = false;

            if (currentSVRow != -1)
                fg_SpecimenValidity.Rows[currentSVRow].Style = csNotSelected;
            currentSVRow = -1;
        }
        void fillFGSpecimenValidity()
        {
            // The mouse-up handler is detached while the grid is rebuilt and attached again at the
            // end, so repeated fills never leave it attached twice.
            fg_SpecimenValidity.MouseUp -= new MouseEventHandler(fg_SpecimenValidity_MouseUp);

            specimenValidityList = pmh.readSpecimenValidity();

            // Setting the row count to 1 drops all data rows but keeps the header row, whose
            // captions are set below.
            fg_SpecimenValidity.Rows.Count = 1;
            fg_SpecimenValidity.Cols.Count = 5;

            fg_SpecimenValidity.Cols[0].Name = "dsv_idx";
            fg_SpecimenValidity.Cols[1].Name = "dsv_rsid";
            fg_SpecimenValidity.Cols[2].Name = "rs_code";
            fg_SpecimenValidity.Cols[3].Name = "rs_name";
            fg_SpecimenValidity.Cols[4].Name = "object";

            // The ids and the record object stay in hidden columns; only code and name are
            // visible.
            fg_SpecimenValidity.Cols[0].Visible = false;
            fg_SpecimenValidity.Cols[1].Visible = false;
            fg_SpecimenValidity.Cols[4].Visible = false;

            fg_SpecimenValidity.Rows[0]["rs_code"] = "Code";
            fg_SpecimenValidity.Rows[0]["rs_name"] = "ResultName";

            foreach (SpecimenValidity sv in specimenValidityList)
            {
                fg_SpecimenValidity.Rows.Add();
                fg_SpecimenValidity.Rows[fg_SpecimenValidity.Rows.Count - 1]["dsv_idx"] = sv.dsv_idx.Get();
                fg_SpecimenValidity.Rows[fg_SpecimenValidity.Rows.Count - 1]["dsv_rsid"] = sv.dsv_rsid.Get();
                fg_SpecimenValidity.Rows[fg_SpecimenValidity.Rows.Count - 1]["rs_code"] = sv.resultCode.Get();
                fg_SpecimenValidity.Rows[fg_SpecimenValidity.Rows.Count - 1]["rs_name"] = sv.resultName.Get();
                // The whole record is stored in the row so that click, remove and update handlers
                // can get it back without a lookup.
                fg_SpecimenValidity.Rows[fg_SpecimenValidity.Rows.Count - 1]["object"] = sv;
            }

            fg_SpecimenValidity.AutoSizeCols();
            fg_SpecimenValidity.ExtendLastCol = true;
            fg_SpecimenValidity.MouseUp += new MouseEventHandler(fg_SpecimenValidity_MouseUp);
            return;
        }
        void fg_SpecimenValidity_MouseUp(object sender, MouseEventArgs e)
        {
            int col = fg_SpecimenValidity.MouseCol;
            int row = fg_SpecimenValidity.MouseRow;

            // Clicks on the header (row 0) or outside any row (MouseRow is then -1) are ignored.
            if (row < 1 || row > fg_SpecimenValidity.Rows.Count - 1)
            {
                return;
            }

            // Only one row is highlighted at a time: the old selection is restyled before the new
            // index is stored.
            if (currentSVRow != -1)
                fg_SpecimenValidity.Rows[currentSVRow].Style = csNotSelected;
            currentSVRow = row;
            fg_SpecimenValidity.Rows[currentSVRow].Style = csSelected;

            gb_SpecimenValidity.Visible = true;
            tb_SpecimenValidity.Text = fg_SpecimenValidity.Rows[currentSVRow]["rs_code"].ToString();
            tb_SV_rs_name.Text = fg_SpecimenValidity.Rows[currentSVRow]["rs_name"].ToString();

            SpecimenValidity svRow = (SpecimenValidity)fg_SpecimenValidity.Rows[currentSVRow]["object"];

            TestHelper th = new TestHelper();

            // The result record is read again only to get its decimal places, which drive the
            // number format of the range columns.
            xLabShared.Result svResult = th.readResultByID(svRow.dsv_rsid.Get());
            currentSVdp = svResult.rs_dp;

            tb_SpecimenValidity.Enabled = false;

            // fg_Interp is reset before it is filled, so ranges from a previously selected row do
            // not remain.
            initFGInterp();

            string frmt = getFormat();
            fg_Interp.Cols["dsvi_rnglow"].Format = frmt;
            fg_Interp.Cols["dsvi_rnghigh"].Format = frmt;

            // A record with no interpretation list shows an empty range grid.
            if (svRow.interpretation != null)
            {
                foreach (SpecimeValidityInterp li in svRow.interpretation)
                {
                    fg_Interp.Rows.Add();
                    fg_Interp.Rows[fg_Interp.Rows.Count - 1]["dsvi_rnglow"] = li.dsvi_rnglow.Get();
                    fg_Interp.Rows[fg_Interp.Rows.Count - 1]["dsvi_rnghigh"] = li.dsvi_rnghigh.Get();
                    fg_Interp.Rows[fg_Interp.Rows.Count - 1]["dsvi_comment"] = li.dsvi_comment.Get();
                    fg_Interp.Rows[fg_Interp.Rows.Count - 1]["dsvi_idx"] = li.dsvi_idx.Get();
                    // Each interpretation object is kept in the row; btn_Update_Click rebuilds the
                    // list from these objects.
                    fg_Interp.Rows[fg_Interp.Rows.Count - 1]["object"] = li;
                    fg_Interp.Rows[fg_Interp.Rows.Count - 1].Style = csNotSelected;
                }
            }

            fg_Interp.Visible = true;
            btn_SV_Save.Visible = false;
            btn_Update.Visible = true;
            gb_newComment.Visible = false;
            btn_AddNewComment.Visible = true;
        }
        /// <summary>
        /// Before deleting, counts patient results for this result id. If any exist, the user must
        /// confirm, and No leaves the record unchanged. The delete uses the hidden dsv_idx of the
        /// selected row.
        /// </summary>
        private void btn_RemoveResult_Click(object sender, EventArgs e)
        {
            SpecimenValidity sv = (SpecimenValidity)fg_SpecimenValidity.Rows[currentSVRow]["object"];
            PatientHelper ph = new PatientHelper();
            if (ph.genericCountQuery(string.Format("Select Count(*) from results Where r_rsid = {0}", sv.dsv_rsid.Get())) > 0)
            {
                string msg = "Patient results exist for " + sv.resultName.Get() + ".\nRemoving " + sv.resultName.Get()
                + " from Specimen Validity will remove it from the Pain Management Reports only.\n" +
                "results for " + sv.resultName.Get() + " will be reported with the Sample Report.\n" +
                "Do you still want to remove " + sv.resultName.Get() + " from Speciment Validity?";

                DialogResult result = MessageBox.Show(msg, "Warning", MessageBoxButtons.YesNo);
                if (result == DialogResult.No)
                {
                    return;
                }
            }
            int _SVIdx = (int)fg_SpecimenValidity.Rows[currentSVRow]["dsv_idx"];
            pmh.deleteSpecimentValidity(_SVIdx);
            // The selection is cleared before the reload because the old row index would point at
            // a different record afterward.
            currentSVRow = -1;
            fillFGSpecimenValidity();
        }
        private void tb_SpecimenValidity_KeyDown(object sender, KeyEventArgs e)
        {
            // F3 opens a result lookup. With text typed, results whose code starts with that text
            // and whose type is 1 or 2 are listed; with an empty box, only type 1 results are
            // listed. For example, "AB" adds Where rs_code Like 'AB%' And rs_type In (1,2) before
            // Order By rs_code.
            if (e.KeyCode == Keys.F3)
            {
                MySQLHelper mysql = null;
                try
                {
                    mysql = new MySQLHelper();
                    string query = "Select rs_id, rs_code, rs_name, rs_dp FROM resultstatic ";
                    if (tb_SpecimenValidity.Text != string.Empty)
                    {
                        // The typed text is escaped with the MySQL client helper before it is
                        // placed in the LIKE pattern.
                        query = String.Format("{0} Where rs_code Like '{1}%'", query, MySql.Data.MySqlClient.MySqlHelper.EscapeString(tb_SpecimenValidity.Text));
                        query += " And rs_type In (1,2) ";
                    }
                    else
                    {
                        query += " Where rs_type =1 ";
                    }
                    query += " Order By rs_code";
                    FindPopUp popup = new FindPopUp(query, "Select Result", tb_Code);
                    popup.ShowDialog(this);
                    // Selected stays null when the popup closes without a pick, and in that case
                    // none of the fields change.
                    if (popup.Selected != null)
                    {
                        tb_SpecimenValidity.Text = popup.Selected["rs_code"].ToString();
                        tb_SV_rs_name.Text = popup.Selected["rs_name"].ToString();
                        tb_SV_rs_name.Visible = true;
                        currentSVidx = (int)popup.Selected["rs_id"];
                        currentSVdp = (int)popup.Selected["rs_dp"];
                        btn_SV_Save.Visible = true;
                        btn_AddNewComment.Visible = true;
                    }
                }
                catch (Exception ex)
                {
                    // Lookup errors are logged only; the user sees no message.
                    logger.logEvnt(xLogger.ErrorType.Error, "DrugSetup", ex.Message.ToString());
                }
                finally { mysql?.Disconnect(); }
            }
        }
        /// <summary>
        /// Blocks leaving the code box when the picked result already has a specimen validity
        /// record. An empty box skips the check altogether.
        /// </summary>
        private void tb_SpecimenValidity_Validating(object sender, CancelEventArgs e)
        {
            MySQLHelper mysql = null;
            DataTable dt = new DataTable();

            if (tb_SpecimenValidity.Text == string.Empty)
                return;

            try
            {
                mysql = new MySQLHelper();
                string strQuery = "Select * From drugspecimenvalidity Where dsv_rsid = " + currentSVidx.ToString();
                dt = mysql.dtQuery(strQuery);
            }
            catch (Exception ex)
            {
                // A failed query is logged and leaves dt empty, so the check below then lets
                // validation pass.
                logger.logEvnt(xLogger.ErrorType.Error, "SV Setup", ex.Message.ToString());
            }
            finally
            {
                if (mysql != null)
                {
                    mysql.Disconnect();
                    
                }
            }
            if (dt.Rows.Count > 0)
            {
                lbl_SV_Error.Text = "This Result has already been added to Specimen Validity.";
                lbl_SV_Error.ForeColor = System.Drawing.Color.Red;
                lbl_SV_Error.Visible = true;
                // Setting Cancel keeps focus in the text box until another result is chosen.
                e.Cancel = true;
            }
            if (e.Cancel)
            {
                return;
            }

            // Reached only when the result is not yet set up, which enables saving and adding
            // comments.
            btn_SV_Save.Enabled = true;
            fg_Interp.Visible = true;
            btn_AddNewComment.Visible = true;
        }
        /// <summary>
        /// Replaces the selected record's interpretation list with one object from each fg_Interp
        /// row after the header, in grid order. The record is then marked UPDATED, written through
        /// pmh, and the detail panel is reset.
        /// </summary>
        private void btn_Update_Click(object sender, EventArgs e)
        {
            SpecimenValidity svRow = (SpecimenValidity)fg_SpecimenValidity.Rows[currentSVRow]["object"];

            List<SpecimeValidityInterp> comments = new List<SpecimeValidityInterp>();
            for(int r = 1; r < fg_Interp.Rows.Count; ++r)
            {
                comments.Add((SpecimeValidityInterp)fg_Interp.Rows[r]["object"]);
            }

            svRow.interpretation = comments;

            svRow.status = eStatus.UPDATED;
            pmh.writeSpecimenValidity(svRow);
            InitSpecimenValidity();
        }
    }
}
