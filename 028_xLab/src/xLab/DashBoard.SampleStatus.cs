/*
 * Loads every container row with one query and keeps only containers that have at least one order
 * whose status is not 'D'. It copies them into a local "Dashboard" table with dates turned into
 * strings, and shows that table in the grid through a DataViewManager. The facility combo, the
 * radio groups, the patient text and the exclude-reported box all call ResetFilter, which rebuilds
 * the RowFilter expression in m_ListFilter and then calls RefreshData to rebind. InitControl must
 * run first, because it fills the combo and performs the only load.
 */
using CommonLib;
using MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using prineTia.Framework;
using xLab.Common;
using xLab.Enums;
using xWidgets;

namespace xLab
{
    public partial class DashBoard : UserControl, IControlInit
    {
        /// <summary>
        /// Null means no facility restriction. Otherwise it holds the value read from the facility
        /// combo, which ResetFilter resolves to a client code.
        /// </summary>
        private int? m_Facility = null;
        /// <summary>
        /// Stays null until ReadDashboard succeeds, and RefreshData does nothing while it is null.
        /// </summary>
        private DataSet dsDashboard;
        private DataTable dtDashboad;

        /// <summary>
        /// Holds a DataView RowFilter expression, where empty shows every row. ResetFilter rebuilds
        /// it, and tboxRowFilter_Leave replaces it with raw text.
        /// </summary>
        private string m_ListFilter = string.Empty;
        /// <summary>
        /// Created anew on each RefreshData, so the filter is always applied to a fresh view of
        /// dsDashboard.
        /// </summary>
        private DataViewManager m_Dvm;

        //--------------------------------------------------------
        // DashBoard Screen
        //--------------------------------------------------------
        public DashBoard()
        {
            InitializeComponent();       
        }
        /// <summary>
        /// The handler is removed before it is added so that calling InitControl again does not
        /// fire ResetFilter twice per selection. The first load uses the empty filter, so all rows
        /// show until a qualifier changes.
        /// </summary>
        public void InitControl()
        {
            MenuColors.SetScreenToolStrip(this.menuStrip1);
            ModelBs.SetComboEx(gcb_Facilities, FacilityModel.MakeCbOptions(null, null, null, null, new List<FacilityDto>() { FacilityDto.All }), AutoCompleteMode.SuggestAppend);
            this.gcb_Facilities.SelectedIndexChanged -= new EventHandler(Gcb_Facilities_SelectedIndexChanged);
            this.gcb_Facilities.SelectedIndexChanged += new EventHandler(Gcb_Facilities_SelectedIndexChanged);
            ReadDashboard();
        }

        // ------------------------------------------------
        // Is data changed since last save?
        // ------------------------------------------------
        public bool isDirty()
        {
            // Always reports clean, since nothing in this code writes grid edits back to the
            // database.
            return false;
        }

        // *******************************************************************
        // ---------------------------- utilities
        // *******************************************************************


        private void Gcb_Facilities_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A selection of -5 clears the facility restriction. Any other value is stored in
            // m_Facility. Both paths re-filter the rows already loaded and do not re-query.
            if (gcb_Facilities.GetSelected(eBsAdditions.DontInsert) == -5)
            {
                m_Facility = null;
                ResetFilter();
                return;
            }

            m_Facility = gcb_Facilities.GetSelected(eBsAdditions.DontInsert);
            ResetFilter();
        }

        /// <summary>
        /// Builds a fresh, empty target table on each load. The first columns are cont_idx, sid and
        /// Patient, and RefreshData hides grid columns by position, so reordering these lines
        /// changes which columns are hidden.
        /// </summary>
        private void CreateDashboardDt()
        {
            this.dtDashboad = new DataTable();
            this.dtDashboad.TableName = "Dashboard";
            this.dtDashboad.Columns.Add("cont_idx", typeof(int));           
            this.dtDashboad.Columns.Add("sid", typeof(int));
            this.dtDashboad.Columns.Add("Patient", typeof(string));
            this.dtDashboad.Columns.Add("Accession", typeof(string));
            this.dtDashboad.Columns.Add("Client", typeof(string));
            this.dtDashboad.Columns.Add("ContainerId", typeof(string));
            this.dtDashboad.Columns.Add("ContainerType", typeof(string));
            this.dtDashboad.Columns.Add("OrderedOn", typeof(string));
            this.dtDashboad.Columns.Add("OrderedBy", typeof(string));
            this.dtDashboad.Columns.Add("CollectedOn", typeof(string));
            this.dtDashboad.Columns.Add("CollectedBy", typeof(string));
            this.dtDashboad.Columns.Add("ReceivedOn", typeof(string));
            this.dtDashboad.Columns.Add("ReceivedBy", typeof(string));
            this.dtDashboad.Columns.Add("VerifiedOn", typeof(string));
            this.dtDashboad.Columns.Add("VerifiedBy", typeof(string));
            this.dtDashboad.Columns.Add("Tests", typeof(string));
            this.dtDashboad.Columns.Add("Reported", typeof(string));
           
        }

        private void ReadDashboard()
        {
            this.CreateDashboardDt();

            // Returns one row per container, oldest order date first. Patient, accession and
            // client come from correlated subqueries through samples, visits and patients. Tests
            // joins each test code with its order status in brackets. ct_1 to ct_3 count the
            // sample's orders, its orders with a set outlist date, and its sample outlist entries,
            // and these feed ContainerIsReported. OrderStatus counts the container's orders whose
            // status is not 'D'.
            string query = @"
SELECT
(
    SELECT
    CONCAT(p.pt_Lname,',',p.pt_Fname,' ',p.pt_mi, ' ',DATE_FORMAT(p.pt_dob,'%m/%d/%Y'))
    FROM patient p
    LEFT JOIN visit v ON v.v_ptmrn = p.pt_mrn
    LEFT JOIN samples s ON s.s_visit = v.v_id
    WHERE s.s_id = c.cont_sid
) AS 'Patient',
(
    SELECT
    s.s_accno
    FROM patient p
    LEFT JOIN visit v ON v.v_ptmrn = p.pt_mrn
    LEFT JOIN samples s ON s.s_visit = v.v_id
    WHERE s.s_id = c.cont_sid
)AS 'Accession',
(
    SELECT
    f.fcode
    FROM patient p
    LEFT JOIN visit v ON v.v_ptmrn = p.pt_mrn
    LEFT JOIN samples s ON s.s_visit = v.v_id
    LEFT JOIN facilities f ON fid = p.pt_facility
    WHERE s.s_id = c.cont_sid
) AS 'Client',

c.cont_idx,
c.cont_id AS 'ContainerID' ,
c.cont_sid as 'sid',
cs.cs_name AS 'ContainerType',
c.cont_dtordered AS 'OrderedOn',
(SELECT  ucode FROM users WHERE UID = c.cont_orderedby) AS 'OrderedBy',
c.cont_dtcollected AS 'CollectedOn',
(SELECT  ucode FROM users WHERE UID = c.cont_bycollected) AS 'CollectedBy',
c.cont_dtReceived AS 'ReceivedOn',
(SELECT ucode FROM users WHERE UID = c.cont_receivedby) AS 'ReceivedBy',
c.cont_dtverified AS 'VerifiedOn',
(SELECT ucode FROM users WHERE UID = c.cont_byverified) AS 'VerifiedBy',

(
    SELECT
    GROUP_CONCAT(CONCAT(ts.ts_code, '[', o.o_status, ']'))
    FROM orders o
    LEFT JOIN teststatic ts ON ts.ts_id = o.o_testid
    WHERE o.o_containerid = c.cont_idx
) AS 'Tests',

(SELECT COUNT(*) FROM orders WHERE o_sid = c.cont_sid)  ct_1,
(
        SELECT
        COUNT(*)
        FROM orders  oc
        LEFT JOIN ooutlist ooc ON ooc.oo_oid = oc.o_id
        WHERE  oc.o_sid = c.cont_sid
        AND
          ooc.oo_dt != '0001-01-01 00:00:00'
) ct_2,

(SELECT COUNT(*) FROM soutlist WHERE so_sid = c.cont_sid AND so_dt != '0001-01-01 00:00:00') ct_3,

(SELECT ContainerIsReported(ct_1,ct_2, ct_3)) AS 'Reported',
(SELECT COUNT(*) FROM orders os WHERE os.o_containerid = c.cont_idx AND os.o_status != 'D') AS 'OrderStatus'

FROM container c
LEFT JOIN containerstatic cs ON cs.cs_id = cont_contid
ORDER BY c.cont_dtordered ASC
";
            try
            {
                using (MySqlClientProxy db = new MySqlClientProxy())
                {
                    // This local table shadows the field of the same name. Rows are read from the
                    // local table and copied into this.dtDashboad.
                    DataTable dtDashboad = db.DtQuery(query);

                    foreach (DataRow row in dtDashboad.Rows)
                    {
                        DataRow dtRow;
                       
                        // A count of 0 skips the container, which covers both no orders and orders
                        // that all have status 'D'.
                        if (row.ToInt("OrderStatus", true) != 0)
                        {
                            dtRow = this.dtDashboad.NewRow();
                            dtRow.FromDbItem("cont_idx", row.ToInt("cont_idx", true));
                            dtRow.FromDbItem("sid", row.ToInt("sid", true));
                            dtRow.FromDbItem("Patient", row.ToDbString("Patient"));
                            dtRow.FromDbItem("Accession", row.ToDbString("Accession"));
                            dtRow.FromDbItem("Client", row.ToDbString("Client"));
                            dtRow.FromDbItem("ContainerId", row.ToDbString("ContainerId"));
                            dtRow.FromDbItem("ContainerType", row.ToDbString("ContainerType"));
                            // Dates are stored as formatted strings. The collected, received and
                            // verified tests in ResetFilter rely on unset dates matching
                            // DateTime.MinValue formatted with the same environment patterns.
                            dtRow.FromDbItem("OrderedOn", row.DbToDateTime("OrderedOn").ToDateTime(QSCommonEnv.DateTimeFormat));
                            dtRow.FromDbItem("OrderedBy", row.ToDbString("OrderedBy"));
                            dtRow.FromDbItem("CollectedOn", row.DbToDateTime("CollectedOn").ToDateTime(QSCommonEnv.DateTimeFormat));
                            dtRow.FromDbItem("CollectedBy", row.ToDbString("CollectedBy"));
                            dtRow.FromDbItem("ReceivedOn", row.DbToDateTime("ReceivedOn").ToDateTime(QSCommonEnv.DateTimeFormat));
                            dtRow.FromDbItem("ReceivedBy", row.ToDbString("ReceivedBy"));
                            dtRow.FromDbItem("VerifiedOn", row.DbToDateTime("VerifiedOn").ToDateTime(QSCommonEnv.DateTimeFormat));
                            dtRow.FromDbItem("VerifiedBy", row.ToDbString("VerifiedBy"));
                            dtRow.FromDbItem("Tests", row.ToDbString("Tests"));
                            dtRow.FromDbItem("Reported", row.ToDbString("Reported"));
                            this.dtDashboad.Rows.Add(dtRow);
                        }
                    };
                    // The name must stay "Dashboard", because RefreshData looks up both the view
                    // settings and the binding by that name.
                    this.dsDashboard = new DataSet();
                    this.dtDashboad.TableName = "Dashboard";
                    this.dsDashboard.Tables.Add(this.dtDashboad);
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                // Any failure, in the query or while copying rows, only shows the message. The
                // grid keeps whatever it was bound to before.
                MessageBox.Show(ex.Message);
            }
        }

        private void RefreshData()
        {
            if (this.dsDashboard == null)
                return;
            this.m_Dvm = new DataViewManager(this.dsDashboard);
            // The filter is applied before binding, and an invalid expression throws here.
            // tboxRowFilter_Leave relies on this to detect bad filter text.
            this.m_Dvm.DataViewSettings["Dashboard"].RowFilter = this.m_ListFilter;
            this.fg_Dashboard.SetDataBinding(this.m_Dvm, "Dashboard");
            // Columns are hidden by index, not by name, so the column order in CreateDashboardDt
            // decides what disappears.
            this.fg_Dashboard.Cols[0].Visible = false;
            this.fg_Dashboard.Cols[1].Visible = false;
            this.fg_Dashboard.Cols[2].Visible = false;
            this.fg_Dashboard.AutoSizeCols();
          
        }
     
        /// <summary>
        /// Rebuilds the entire filter from the current control state rather than editing the
        /// previous one. For example, facility code ABC, Not Collected and patient text "smi" give
        /// "1=1 AND Client = 'ABC'  AND CollectedOn = #…# AND Patient LIKE '%smi%'". A "Both"
        /// choice adds no clause.
        /// </summary>
        private void ResetFilter()
        {
            StringBuilder sb = new StringBuilder();

            string dateFormat = QSCommonEnv.DateTimeFormat.ShortDatePattern + " " + QSCommonEnv.DateTimeFormat.ShortTimePattern;
            string emptyDate = DateTime.MinValue.ToString(dateFormat);

            // Starting with an always-true term lets every following clause begin with " AND ".
            sb.Append("1=1");

            if (this.m_Facility.HasValue)
            {
                FacilityDto facDto = FacilityModel.FromId(this.m_Facility);
                // Single quotes are doubled so that a code containing an apostrophe stays inside
                // the string literal.
                sb.Append(" AND Client = '" + (facDto.fcode ?? string.Empty).Replace("'", "''") + "' ");
            }
           
            if(this.rb_Collected.Checked)
            {
                sb.Append(" AND CollectedOn <> #" + emptyDate + "#");
            }
            if(this.rb_NotCollected.Checked)
            {
                sb.Append(" AND CollectedOn = #" + emptyDate + "#");
            }

            if(this.rb_Received.Checked)
            {
                sb.Append(" AND ReceivedOn <> #" + emptyDate + "#");
            }
            if(this.rb_NotReceived.Checked)
            {
                sb.Append(" AND ReceivedOn = #" + emptyDate + "#");
            }
            if(this.rb_Verified.Checked)
            {
                sb.Append(" AND VerifiedOn <> #" + emptyDate + "#");
            }
            if(this.rb_NotVerified.Checked)
            {
                sb.Append(" AND VerifiedOn = #" + emptyDate + "#");
            }
            // The patient text is matched as a substring. Because the patient text box has no
            // handler of its own, typing alone does not filter; the find or clear icons, or any
            // other qualifier change, apply it.
            if(!string.IsNullOrWhiteSpace(this.tb_PatientFind.Text))
            {
                sb.Append(" AND Patient LIKE '%"+ tb_PatientFind.Text.Replace("'", "''")+"%'");
            }
            if(this.ckb_ExcludeReported.Checked)
            {
                // Keeps only rows whose Reported text equals 'false'.
                sb.Append(" AND Reported = 'false'");
            }
            this.m_ListFilter = sb.ToString();
            RefreshData();
        }

        /// <summary>
        /// Unchecking a radio button also raises CheckedChanged. Acting only on the button that
        /// became checked makes each switch within a group filter once.
        /// </summary>
        private void rb_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            if (rb.Checked)
            {
                ResetFilter();
            }
        }

        private void pb_Find_Click(object sender, EventArgs e)
        {
            ResetFilter();
        }

        /// <summary>
        /// Clears the patient text first, so the rebuilt filter drops the Patient clause.
        /// </summary>
        private void pb_Clear_Click(object sender, EventArgs e)
        {
            this.tb_PatientFind.Text = string.Empty;
            ResetFilter();
        }

        /// <summary>
        /// The hidden box's text replaces the whole filter. If the expression is rejected, the
        /// previous filter is restored and rebound. The next ResetFilter call overwrites whatever
        /// was entered here.
        /// </summary>
        private void tboxRowFilter_Leave(object sender, EventArgs e)
        {
            string previousFilter = m_ListFilter;
            m_ListFilter = (sender as TextBox).Text;
            try
            {
                this.RefreshData();
            }
            catch (InvalidExpressionException ex)
            {
                m_ListFilter = previousFilter;
                MessageBox.Show(ex.Message);
                this.RefreshData();
            }
            this.fg_Dashboard.Refresh();
        }

        /// <summary>
        /// Rebuilds the filter with or without the Reported clause, according to the new checkbox
        /// state.
        /// </summary>
        private void ckb_ExcludeReported_CheckedChanged(object sender, EventArgs e)
        {
            ResetFilter();
        }
    }
}
