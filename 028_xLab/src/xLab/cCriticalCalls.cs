/*
 * Shows a facility's critical-result calls as either a list of calls still to make or an audit of
 * completed calls, inside a user control. InitControl sets up the screen and must run before the
 * handlers do useful work. The facility combo and the two radio buttons set m_Facility, and each
 * radio checks it before anything is loaded. SetupFgToCall and SetUpFgAudit run MySQL queries and
 * bind the results to the two grids. Clicking a to-call row opens a call dialog and reloads the
 * current view, and the audit table can be exported to an Excel file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using prineTia.Framework;
using xLab.Common;
using xLab.Enums;
using xLab.Types;
using xLabShared;
using xWidgets;
using CommonLib;

namespace xLab
{
    public partial class cCriticalCalls : UserControl, IControlInit
    {
        /// <summary>
        /// Row details for the most recent to-call grid click, looked up by sample, container and
        /// facility and passed to the call dialog.
        /// </summary>
        private CriticalCallDto m_CriticalCallDto;
        /// <summary>
        /// Facility id used in every query; the radio handlers accept it only when it is non-null
        /// and at least 1, so the starting -3 and the -2 set for super users both block loading
        /// until a real facility is chosen.
        /// </summary>
        private int? m_Facility = -3;
        /// <summary>
        /// While true, the combo and radio handlers return at once, so code can change those
        /// controls without running their logic.
        /// </summary>
        private bool initialize = true;

        /// <summary>
        /// dtAudit keeps the last audit result, which is also what the Excel export writes.
        /// </summary>
        DataTable dtAudit, dtCallList;
        DataSet dsAudit, dsCallList;

        public cCriticalCalls()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Leaves both radio buttons unchecked, so neither grid loads until the user picks one.
        /// </summary>
        public void InitControl()
        {
            initialize = true;

            MenuColors.SetScreenToolStrip(this.menuStrip1);
            BackColor = System.Drawing.Color.Transparent;

            // The list gets an extra FacilityDto.Select entry; the combo handler checks for its
            // fid to tell "nothing chosen" apart from a real facility.
            gcb_Facilities.SetComboEx(FacilityModel.MakeCbOptions(null, null, null, null, new List<FacilityDto>() {
                FacilityDto.Select }), AutoCompleteMode.SuggestAppend);

            //audit start\end;
            lbl_Starting.Visible = false;
            dttb_Starting.Visible = false;
            dttb_Starting.DateFormat = "MM/dd/yyyy";
            lbl_Ending.Visible = false;
            dttb_Ending.Visible = false;
            dttb_Ending.DateFormat = "MM/dd/yyyy";

            // Both group boxes get the same bounds and overlay each other, so the handlers keep at
            // most one visible.
            gb_List.Location = new System.Drawing.Point(15, 105);
            gb_List.Size = new System.Drawing.Size(952, 580);
            gb_List.Visible = false;

            gb_Audit.Location = new System.Drawing.Point(15, 105);
            gb_Audit.Size = new System.Drawing.Size(952, 580);
            gb_Audit.Visible = false;

            // Super users choose any facility from the combo; other users are fixed to their
            // session facility with the combo hidden.
            if (UserModel.IsSuperUser(QSCommonEnv.mUID))
            {
                gcb_Facilities.Visible = true;
                lbl_Facility.Visible = true;
                gcb_Facilities.Set(null, eBsAdditions.ComboBoxTextSelect);
                gb_List.Visible = false;
                m_Facility = -2;
            }
            else
            {
                m_Facility = QSCommonEnv.Facility;
                gcb_Facilities.Visible = false;
                lbl_Facility.Visible = false;
                gcb_Facilities.Set(m_Facility, eBsAdditions.ComboBoxTextSelect);
                gb_List.Text = "Criticals to Call";
                gb_List.Visible = true;
            }

            // Subscribed only after Set has picked the initial entry, and initialize also blocks
            // any event raised while it stays true.
            gcb_Facilities.SelectedIndexChanged += Gcb_Facilities_SelectedIndexChanged;

            btn_DisplayAudit.Visible = false;

            initialize = false;
        }

        private void Gcb_Facilities_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (initialize) { return; }
            // Both radios are unchecked with the guard on, so their handlers skip and the user
            // must pick a view again for the new facility.
            initialize = true;
            rb_CallAudit.Checked = false;
            rb_ToCall.Checked = false;
            initialize = false;

            err.SetError(gcb_Facilities, "");

             var selected = gcb_Facilities.GetSelected(eBsAdditions.ComboBoxTextSelect);

            // Picking the placeholder clears the facility, and any later radio click is rejected
            // with the "select a facility" error.
            if (selected == FacilityDto.Select.fid)
            {
                m_Facility = null;
                return;
            }

            m_Facility = gcb_Facilities.GetSelected(eBsAdditions.ComboBoxTextSelect);
           var dtos =  CriticalNotificationModel.Read(m_Facility);

            // A facility counts as usable only when CriticalNotificationModel.Read returns at
            // least one entry for it.
            if ( dtos.Count > 0 ) { return; }

            MessageBox.Show("You have not configured Notifications for this facility", "Warning");

            m_Facility = null ;

            DisableAudit();
            gb_List.Visible = false;
            gb_Audit.Visible = false;
        }

        private void SetupFgToCall()
        {
            dsCallList = new DataSet();
            dtCallList = new DataTable("dtCallList");
            var objectCol = new DataColumn("object", typeof(object));
            dtCallList.Columns.Add(objectCol);
            var patientCol = new DataColumn("Patient", typeof(string));
            dtCallList.Columns.Add(patientCol);
            var accessionCol = new DataColumn("Accession", typeof(string));
            dtCallList.Columns.Add(accessionCol);
            var containerCol = new DataColumn("Container", typeof(string));
            dtCallList.Columns.Add(containerCol);
            var dateCol = new DataColumn("date", typeof(string));
            dtCallList.Columns.Add(dateCol);
            var orderedCol = new DataColumn("Ordered", typeof(string));
            dtCallList.Columns.Add(orderedCol);
            var verifiedCol = new DataColumn("Verified", typeof(string));

            // Detached before loading and reattached after binding, so repeated reloads never
            // stack duplicate click handlers; if the query throws, the grid stays without a click
            // handler until a later load succeeds.
            this.fg_CallList.MouseUp -= Fg_CallList_MouseUp;

            try
            {
                
                using (var proxy = new MySqlClient.MySqlClientProxy())
                {
                    // Returns one row per container (GROUP BY cont_id) for calls with no callto
                    // yet. Null name parts become empty strings, so last name L, first name F and
                    // middle initial M give "L, F M", and with no middle initial just "L, F".
                    string query = @"
SELECT
    s.s_id,
    c.cont_idx,
        CONCAT(
        CASE WHEN p.`pt_lname` IS NOT NULL THEN p.`pt_lname` ELSE '' END, ', ', 
        CASE WHEN p.`pt_fname` IS NOT NULL THEN p.`pt_fname` ELSE '' END,
        CASE WHEN p.`pt_mi` IS NOT NULL THEN CONCAT(' ', p.`pt_mi`) ELSE ''
        END) AS patientName,
    s.s_accno AS 'Accession', 
    c.cont_id AS 'Container',
    c.cont_dtordered AS 'Ordered',
    c.cont_dtverified AS 'Verified'
FROM criticalcallaudit a
LEFT JOIN criticalresults cr ON cr.audit_idx = a.idx
LEFT JOIN samples s ON s.s_id = a.sid
LEFT JOIN container c ON c.cont_idx = a.containerid
LEFT JOIN visit v ON v.v_id = s.s_visit
LEFT JOIN patient p ON p.pt_mrn = v.v_ptmrn
WHERE a.callto IS NULL
AND s.s_accno IS NOT NULL
AND a.facility = @Facility
GROUP BY cont_id
";
                    proxy.ClearParameters();
                    proxy.SetAndAdd("@Facility", m_Facility, proxy);
                    dtCallList = proxy.DtQuery(query);

                    // The binding below finds the table by this name through the DataViewManager,
                    // so the name must match the string passed to SetDataBinding.
                    dtCallList.TableName = "dtCallList";
                    if (dsCallList.Tables.Count > 0) { dsCallList.Tables.Clear(); }
                    dsCallList.Tables.Add(dtCallList);
                    DataViewManager manager = new DataViewManager(dsCallList);


                    fg_CallList.SetDataBinding(manager, "dtCallList");
                    // The first two columns are s_id and cont_idx; they are hidden but stay in the
                    // rows for Fg_CallList_MouseUp to read.
                    fg_CallList.Cols[0].Visible = false;
                    fg_CallList.Cols[1].Visible = false;
                    fg_CallList.AutoSizeCols();
                    fg_CallList.AutoSizeRows();
                    this.fg_CallList.MouseUp += Fg_CallList_MouseUp;
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception: " + ex.Message, "Error");
                return;
            }
        }
        /// <summary>
        /// Shows the date range and the Display Audit button; DisableAudit hides the same controls.
        /// Neither method touches the audit grid itself.
        /// </summary>
        private void EnableAudit()
        {
            lbl_Starting.Visible = true;
            dttb_Starting.Visible = true;
            dttb_Starting.DateFormat = "MM/dd/yyyy";
            lbl_Ending.Visible = true;
            dttb_Ending.Visible = true;
            dttb_Ending.DateFormat = "MM/dd/yyyy";
            btn_DisplayAudit.Visible = true;
        }
        private void DisableAudit()
        {
            lbl_Starting.Visible = false;
            dttb_Starting.Visible = false;
            dttb_Starting.DateFormat = "MM/dd/yyyy";
            lbl_Ending.Visible = false;
            dttb_Ending.Visible = false;
            dttb_Ending.DateFormat = "MM/dd/yyyy";
            btn_DisplayAudit.Visible = false;
        }
        private void SetUpFgAudit()
        {
            dsAudit = new DataSet();
            dtAudit = new DataTable("dtAudit");
            var idxCol = new DataColumn("idx", typeof(int));
            dtAudit.Columns.Add(idxCol);
            var patientCol = new DataColumn("Patient", typeof(string));
            dtAudit.Columns.Add(patientCol);
            var accessionCol = new DataColumn("Accession", typeof(string));
            dtAudit.Columns.Add(accessionCol);
            var containerCol = new DataColumn("Container", typeof(string));
            dtAudit.Columns.Add(containerCol);
            var dateCol = new DataColumn("date", typeof(string));
            dtAudit.Columns.Add(dateCol);

            var calledbyCol = new DataColumn("Called By", typeof(string));
            dtAudit.Columns.Add(calledbyCol);
            var calltoCol = new DataColumn("Called To", typeof(string));
            dtAudit.Columns.Add(calltoCol);
            var commentsCol = new DataColumn("Comments", typeof(string));
            dtAudit.Columns.Add(commentsCol);
            var rstCol = new DataColumn("Results", typeof(string));
            dtAudit.Columns.Add(rstCol);

            // Counts only calls whose joined result has ack true. The end bound is midnight of the
            // day after Ending, so an ending day D includes calls made at any time on D. The
            // Results column starts empty and is filled per row below.
            string query = @"
SELECT
    a.idx,
    CONCAT(p.pt_lname,', ',p.pt_fname) AS 'Patient',
    p.pt_mrn AS 'MRN',
    s.s_accno AS 'Accession',
    c.cont_id AS 'Container',
    DATE_FORMAT(a.dtcall,'%m/%d/%Y') AS 'Date',
    CONCAT(u.ULname,', ',u.UFname) AS 'Called By',
    a.calltoname AS 'Called To',
    a.Comments AS 'Comments',
    '' AS 'Results'
 
FROM 
    criticalcallaudit a
LEFT JOIN criticalresults r ON r.audit_idx = a.idx
LEFT JOIN container c ON c.cont_idx = a.containerid
LEFT JOIN users u ON u.UID = a.tech
LEFT JOIN patient p ON p.pt_mrn = a.mrn
LEFT JOIN samples s ON s.s_id = a.sid
WHERE
    a.facility = @Facility
AND
    r.ack IS TRUE
AND
    a.dtcall >= @Starting
AND
    a.dtcall < DATE_ADD(@Ending, INTERVAL 1 DAY)
GROUP BY a.idx;";

            try
            {
                var proxy = new MySqlClient.MySqlClientProxy();
                proxy.ClearParameters();
                proxy.SetAndAdd("@Facility", m_Facility, proxy);
                // Dates are passed as yyyy-MM-dd strings, so the times in the text boxes play no
                // part.
                proxy.SetAndAdd("@Starting", dttb_Starting.Datetime.ToString("yyyy-MM-dd"), proxy);
                proxy.SetAndAdd("@Ending", dttb_Ending.Datetime.ToString("yyyy-MM-dd"), proxy);
                dtAudit = proxy.DtQuery(query);
                dtAudit.TableName = "dtAudit";
                // Runs one extra query per audit row to gather that call's results.
                foreach (DataRow row in dtAudit.Rows)
                {
                    string rQuery = @"
SELECT
    r_name, r_value,r_flag,comments
FROM 
    criticalresults
WHERE 
    audit_idx = @IDX
";
                    proxy.ClearParameters();
                    proxy.SetAndAdd("@IDX", row.ToInt("idx"), proxy);
                    DataTable results = proxy.DtQuery(rQuery);
                    string result = string.Empty;
                    foreach (DataRow r in results.Rows)
                    {
                        // Pads into fixed-width columns: name "K", value "6.8", flag "H" gives "K"
                        // plus 39 spaces, one space, "6.8" plus 12 spaces, two spaces, then "H".
                        // Multiple results are joined with line breaks.
                        string toAdd = r.ToDbString("r_name").PadRight(40) + " " + r.ToDbString("r_value").PadRight(15) + "  " + r.ToDbString("r_flag");

                        if (string.IsNullOrWhiteSpace(result)) { result = toAdd; }
                        else
                        {
                            result += Environment.NewLine + toAdd;
                        }
                    }
                    row["Results"] = result;
                }
                
            }
            catch (Exception)
            {
                // Any failure leaves the grid bound to whatever it showed before, with no message
                // to the user.
                return;       
            }
            dtAudit.TableName = "dtAudit";
            if (dsAudit.Tables.Count != 0) { dsAudit.Tables.Remove(dtAudit); }
            dsAudit.Tables.Add(dtAudit);
            DataViewManager manager = new DataViewManager(dsAudit);
            

            fg_Audit.SetDataBinding(manager, "dtAudit");
            // Hides the idx key column.
            fg_Audit.Cols[0].Visible = false;
            fg_Audit.AutoSizeCols();
            fg_Audit.AutoSizeRows();
        }

        private void Fg_CallList_MouseUp(object sender, MouseEventArgs e)
        {
            var row = fg_CallList.MouseRow;
            // MouseRow is below 1 for the header row or a click outside any row, and those clicks
            // are ignored.
            if (row < 1) { return; }

            // Reads the hidden key columns by name, so the grid must still be bound to the
            // call-list query's columns.
            int sid = fg_CallList.Rows[row]["s_id"].OtoInt();
            int containerId = fg_CallList.Rows[row]["cont_idx"].OtoInt();
            m_CriticalCallDto = CriticalCallModel.ReadBySidContainer(sid, containerId, m_Facility);

            if (m_CriticalCallDto == null) { return; }

            dCallCriticals dialog = new dCallCriticals(m_CriticalCallDto);
            dialog.ShowDialog();

            // After the modal dialog closes, reloads whichever view is showing so the change
            // appears.
            if (rb_CallAudit.Checked) { SetUpFgAudit(); }
            else
            {
                SetupFgToCall();
            }
        }

        private void SetUpCallGb(CriticalCallDto dto_)
        {
        }
        /// <summary>
        /// Always reports no unsaved changes.
        /// </summary>
        public bool isDirty()
        {
            return false;
        }

        #region on changes
        private void rb_CallAudit_CheckedChanged(object sender, EventArgs e)
        {
            if (initialize) { return; }

            // The two radios share this control as their parent, so checking one unchecks the
            // other. Unchecking the audit radio is where the audit grid gets hidden when the user
            // switches views.
            if (rb_CallAudit.Checked)
            {
                if (m_Facility is null || m_Facility < 1)
                {
                    err.SetError(gcb_Facilities, "You must select a facility.");
                    // Unchecking inside the guard stops this handler from running again on its own
                    // change.
                    initialize = true;
                    rb_CallAudit.Checked = false;
                    initialize = false;
                    return;
                }

                EnableAudit();
                gb_List.Visible = false;
            }
            else
            {
                gb_Audit.Visible= false;
                DisableAudit();
            }
        }
        private void rb_ToCall_CheckedChanged(object sender, EventArgs e)
        {
            if (initialize) { return; }

            // Unchecking needs no work here; rb_CallAudit_CheckedChanged does the switch the other
            // way.
            if (rb_ToCall.Checked)
            {
                if (m_Facility == null || m_Facility < 1)
                {
                    err.SetError(gcb_Facilities, "You must select a valid facility.");
                    initialize = true;
                    rb_ToCall.Checked = false;
                    initialize = false;
                    DisableAudit();
                    return;
                }

                DisableAudit();
                SetupFgToCall();
                gb_Audit.Visible = false;
                gb_List.Visible = true;
            }
        }
        
        private void btn_DisplayAudit_Click(object sender, EventArgs e)
        {
            lbl_AuditExport.Visible = false;
            bool hasErrors = false;
            // Both dates are checked before returning, so an error icon can appear on each box at
            // once.
            if (!dttb_Starting.IsValid())
            {
                err.SetError(dttb_Starting, "Invalid Date Entry: " + dttb_Starting.ValidationError);
                hasErrors = true;
            }
            if (!dttb_Ending.IsValid())
            {
                err.SetError(dttb_Ending, "Invalid Date Entry: " + dttb_Ending.ValidationError);
                hasErrors = true;
            }

            if (hasErrors) { return; }

            SetUpFgAudit();
            gb_Audit.Text = "Critical Call Audit";
            gb_Audit.Visible = true;
        }
        private void dttb_Starting_Leave(object sender, EventArgs e)
        {
            
        }
        /// <summary>
        /// Editing a date clears its error and hides the export notice, which would no longer match
        /// the range being entered.
        /// </summary>
        private void dttb_Starting_TextChanged(object sender, EventArgs e)
        {
            err.SetError(dttb_Starting, "");
            lbl_AuditExport.Visible = false;
        }
        private void dttb_Ending_TextChanged(object sender, EventArgs e)
        {
            err.SetError(dttb_Ending, "");
            lbl_AuditExport.Visible = false;
        }
        #endregion


        private void btn_ExportToExcel_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog fb = new FolderBrowserDialog())
            {
                DialogResult result = fb.ShowDialog();
                if (result == DialogResult.OK && !string.IsNullOrWhiteSpace(fb.SelectedPath))
                {
                    // The time of export goes in the name, so an export at 14:05:09 writes
                    // Critical_Call_Audit140509.xlsx, and exports in different seconds do not
                    // reuse a name.
                    string fileName = "Critical_Call_Audit" + DateTime.Now.ToString("HHmmss") + ".xlsx";
                    APExport.ExportExcelXlsx(dtAudit, "Audit", fileName, fb.SelectedPath);
                    lbl_AuditExport.Visible = true;
                }
                
            }
        }
    }
}
