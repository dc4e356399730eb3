/*
 * Looks up patients in MySQL by MRN prefix or by name prefix and lets the user drill down from
 * patient to visit to sample to orders, each level shown in its own grid. FindPatient_Load runs
 * the query that m_By chooses, so the caller must set mrn, lastName or firstName after
 * construction and before the form is shown. readVisits, readSamples and readOrders each rebind
 * their grid and reset every lower-level selection index, so the mouse handlers must set their
 * indexes only after those calls. Every action button stores a selected_intention and closes the
 * form. The caller then reads that intention together with selected_Mrn, selected_Visit,
 * selected_Accno and selected_sid.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using xLabShared;
using MySql.Data.MySqlClient;
using C1.Win.C1FlexGrid;


namespace CommonLib
{
    public partial class FindPatient : Form
    {

        /// <summary>
        /// Stores the search mode and the find type, clears every output and search input, and
        /// hides all six action buttons until a selection decides which ones apply.
        /// </summary>
        public FindPatient(FindBy _by, FindType _type)
        {
            this.InitializeComponent();

            this.selected_Mrn = string.Empty;
            this.selected_Visit = string.Empty;
            this.selected_Accno = string.Empty;

            this.btn_EditDemographics.Visible = false;
            this.btn_Match.Visible = false;
            this.btn_NewAccession.Visible = false;
            this.btn_NewVisit.Visible = false;
            this.btn_Select.Visible = false;
            this.btn_selectAccession.Visible = false;

            // Moves btn_Match into the slot the designer gives btn_NewVisit, at the same point and
            // size, so the two can share that space.
            this.btn_Match.Location = new Point(602, 160);
            this.btn_Match.Size = new Size(315, 31);

            // If the form is closed without a button, the intention stays NoAction unless
            // setupScreen has already set a not-found intention.
            this.selected_intention = intention.NoAction;
            // With these defaults, findByMRN applies no MRN filter and findByName builds
            // match-anything patterns.
            this.firstName = string.Empty;
            this.lastName = string.Empty;
            this.labNo = string.Empty;
            this.mrn = string.Empty;
            this.visit = string.Empty;
            m_By = _by;
            m_Type = _type;

        }
        /// <summary>
        /// The outputs the caller reads after the form closes; the handlers fill them as rows are
        /// clicked or picked automatically.
        /// </summary>
        public string selected_Mrn { get; set; }
        public string selected_Visit { get; set; }
        public string selected_Accno { get; set; }

        /// <summary>
        /// The samples.s_id of the chosen sample; readOrders takes this key, not the accession
        /// text.
        /// </summary>
        public int selected_sid { get; set; }

        public intention selected_intention { get; set; }

        public string firstName { get; set; }

        public string lastName { get; set; }
        public string mrn { get; set; }

        public string labNo { get; set; }
        public string visit { get; set; }

        /// <summary>
        /// Chooses which query FindPatient_Load runs.
        /// </summary>
        private FindBy m_By { get; set; }

        /// <summary>
        /// Controls whether single results are picked automatically, whether Inquiry closes the
        /// form at an empty level, and which buttons appear (Add, Match or the others).
        /// </summary>
        private FindType m_Type { get; set; }

        private DataTable dt = new DataTable();
        /// <summary>
        /// Bound to fg_Patients; selectedPatient indexes this table, and -1 means no row. The
        /// handlers treat the matching grid row as index + 1.
        /// </summary>
        private DataTable patients = new DataTable();
        private int selectedPatient = -1;
        /// <summary>
        /// The same scheme as patients: visits feeds fg_visits and selectedVisit indexes it, with
        /// -1 after every readVisits.
        /// </summary>
        private DataTable visits = new DataTable();
        private int selectedVisit = -1;
        /// <summary>
        /// Feeds fg_Samples; selectedSample is reset to -1 by readVisits and readSamples.
        /// </summary>
        private DataTable samples = new DataTable();
        private int selectedSample = -1;
        private DataTable orders = new DataTable();
        /// <summary>
        /// Both styles are created in setupScreen, and every handler assigns them to grid rows, so
        /// setupScreen must run before any click is handled.
        /// </summary>
        private CellStyle csSelected;
        private CellStyle csNotSelected;

        // Logger instance 
        xLogger logger = xLogger.Instance;

        //--------------------------------------------------------------------------------------------
        private void FindPatient_Load(object sender, EventArgs e)
        {
            // Runs on Load rather than in the constructor, which lets the caller set the search
            // inputs after creating the form.
            switch (this.m_By)
            {
                case FindBy.Mrn:
                    findByMRN();
                    break;

                case FindBy.Name:
                    findByName();
                    break;

                case FindBy.LabNo:
                    break;
            }
        }

        //--------------------------------------------------------------------------------------------
        private void findByMRN()
        {
            MySQLHelper db = null;
            try
            {
                db = new MySQLHelper();

                // The aliases MRN and Name are the column keys that setupScreen and the mouse
                // handlers read. The WHERE clause leaves out patients whose MRN starts with a
                // space.
                string sql = "Select pt_mrn as MRN,CONCAT(pt_lname,' ',pt_fname,' ',pt_mi) as 'Name', pt_dob as DOB, pt_sex as SEX  from patient Where LEFT(pt_mrn,1) != ' '";
                if (this.mrn != string.Empty)
                {
                    // Turns the MRN into a prefix match: mrn "123" adds pt_mrn Like '123%'. The
                    // value is escaped because it goes inside a quoted literal.
                    sql = string.Format("{0} And pt_mrn Like '{1}%'", sql, MySqlHelper.EscapeString(this.mrn));
                }
                // Replaces the patient table, then setupScreen binds it and may select rows
                // automatically.
                patients = db.dtQuery(sql);
                setupScreen();
            }
            catch (Exception ex)
            {
                // Errors are only logged. If the query fails, setupScreen is skipped and the grids
                // stay unbound.
                this.logger.logEvnt(xLogger.ErrorType.error, "FindPatient", ex.Message.ToString());
            }
            finally
            {
                // The helper is disconnected whether the query worked or threw; the null check
                // covers a failure inside the helper's constructor.
                if (db != null)
                { db.Disconnect(); }
            }
        }

        //--------------------------------------------------------------------------------------------
        private void findByName()
        {
            MySQLHelper db = null;
            try
            {
                db = new MySQLHelper();

                // Prefix match on both names, with null treated as empty. For example, lastName
                // "Smi" and an empty firstName give pt_lname Like 'Smi%' And pt_fname Like '%',
                // which matches any first name.
                string sql = string.Format("Select pt_mrn as MRN,CONCAT(pt_lname,' ',pt_fname,' ',pt_mi) as 'Name', pt_dob as DOB, pt_sex as SEX  from patient Where pt_lname Like '{0}%' And pt_fname Like '{1}%' Order By Name", MySqlHelper.EscapeString(this.lastName ?? string.Empty), MySqlHelper.EscapeString(this.firstName ?? string.Empty));
                patients = db.dtQuery(sql);
                setupScreen();

            }
            catch (Exception ex)
            {
                this.logger.logEvnt(xLogger.ErrorType.error, "FindPatient", ex.Message.ToString());
            }
            finally
            {
                if (db != null)
                { db.Disconnect(); }
            }
        }

        //--------------------------------------------------------------------------------------------
        void setupScreen()
        {

            // With no matching patient, the caller receives PatientNotFound when the form closes.
            if (patients.Rows.Count == 0)
            {
                this.selected_intention = intention.PatientNotFound;
                this.Close();
            }

            // These two styles mark the highlighted row and clear it again in every grid.
            csNotSelected = this.fg_Patients.Styles.Add("NotSelected");
            csNotSelected.BackColor = Color.White; ;
            csNotSelected.ForeColor = Color.Black; ;
            csSelected = this.fg_Patients.Styles.Add("Selected");
            csSelected.BackColor = Color.Blue; ;
            csSelected.ForeColor = Color.White;


            // A new result set starts with only the patient grid and no buttons; lower grids
            // appear only once readVisits, readSamples or readOrders fills them.
            this.fg_Patients.DataSource = patients;
            this.fg_Patients.AutoResize = true;
            this.fg_visits.Visible = false;
            this.fg_Samples.Visible = false;
            this.fg_Orders.Visible = false;
            this.btn_EditDemographics.Visible = false;
            this.btn_NewAccession.Visible = false;
            this.btn_NewVisit.Visible = false;
            this.btn_Select.Visible = false;
            this.btn_Select.Visible = false;
            this.btn_Match.Visible = false;
            this.fg_Patients.AutoSizeCols();
            // Selection cascades automatically while each level has exactly one row. For example,
            // one patient with one visit holding one sample gets all three rows highlighted, its
            // orders loaded and the buttons shown. Match mode skips this, so the user must click a
            // patient to get the Match button.
            if (patients.Rows.Count == 1 && m_Type != FindType.Match)
            {
                this.selected_Mrn = patients.Rows[0]["MRN"].ToString();
                // Data row 0 appears as grid row 1.
                Row r = this.fg_Patients.Rows[1];
                r.Style = csSelected;
                this.selectedPatient = 0;
                // readVisits resets selectedVisit and selectedSample, so those indexes are set
                // only after this call returns.
                int visits = readVisits(patients.Rows[0]["MRN"].ToString());
                // In Inquiry mode, the first empty level sets a specific not-found intention and
                // closes the form.
                if (visits == 0 && m_Type == FindType.Inquiry)
                {
                   this.selected_intention = intention.VisitNotFound;
                   this.Close();
                }
                if (visits == 1)
                {
                    this.selectedVisit = 0;
                    this.selected_Visit = this.visits.Rows[0]["Visit"].ToString();
                    r = this.fg_visits.Rows[1];
                    r.Style = csSelected;
                    // The sample key is the visit id taken from the Visit column of the visits
                    // table.
                    int sampleCount = readSamples(this.visits.Rows[0]["Visit"].ToString());
                    if (sampleCount == 0 && m_Type == FindType.Inquiry)
                    {
                        this.selected_intention = intention.SampleNotFound;
                        this.Close();
                    }
                    if (sampleCount == 1)
                    {
                        this.selectedSample = 0;
                        this.selected_Accno = samples.Rows[0]["Sample"].ToString();
                        // s_id is hidden in the grid but kept in the table as the key for orders.
                        this.selected_sid = Convert.ToInt32(samples.Rows[0]["s_id"]);
                        r = this.fg_Samples.Rows[1];
                        r.Style = csSelected;
                        int orderCount = readOrders(Convert.ToInt32(samples.Rows[0]["s_id"]));
                        if (orderCount == 0 && m_Type == FindType.Inquiry)
                        {
                            this.selected_intention = intention.OrderNotFound;
                            this.Close();
                        }
                        // Set up buttons for select on sample
                        if (this.m_Type == FindType.Add)
                        {
                            this.btn_EditDemographics.Visible = true;
                            this.btn_NewVisit.Text = string.Format("New Visit for: {0}", this.patients.Rows[0]["Name"].ToString());
                            this.btn_NewVisit.Visible = true;
                            this.btn_NewAccession.Text = string.Format("New Accession for: {0}", this.patients.Rows[0]["Name"].ToString());
                            this.btn_NewAccession.Visible = true;
                            this.btn_selectAccession.Text = string.Format("Edit Accession: {0}", this.samples.Rows[0]["Sample"].ToString());
                            this.btn_selectAccession.Visible = true;
                        }
                        else
                        {
                            this.btn_Select.Visible = true;
                        }
                    }
                }
            }
        }

        //--------------------------------------------------------------------------------------------
        private void fg_Patient_MouseUp(object sender, MouseEventArgs e)
        {
            // Values below 1 (the header row, or no row under the pointer) are ignored; row n in
            // the grid is data row n - 1.
            int index = this.fg_Patients.MouseRow;
            if (index < 1) return;
            this.selected_Mrn = patients.Rows[index - 1]["MRN"].ToString();
            // The old highlight is cleared with the old index before selectedPatient is
            // overwritten.
            if (this.selectedPatient != -1)
            {
                Row r = this.fg_Patients.Rows[this.selectedPatient + 1];
                r.Style = csNotSelected;
            }
            this.selectedPatient = index - 1;
            // Keeps the visit count for the Add-mode decision on the New Accession button further
            // down.
            int visitCount = this.readVisits(patients.Rows[index - 1]["MRN"].ToString());
            // Cleared so that a visit from the previous patient is not returned when this patient
            // has other than one visit.
            this.selected_Visit = string.Empty;
            // If only one visit for patient, read accessions
            if (this.readVisits(patients.Rows[index - 1]["MRN"].ToString()) == 1)
            {
                if (this.selectedVisit != -1)
                {
                    Row r = this.fg_visits.Rows[this.selectedVisit + 1];
                    r.Style = csNotSelected;
                }
                // A patient with a single visit has that visit selected automatically, in grid row
                // 1.
                this.selectedVisit = 0;
                Row aRow = this.fg_visits.Rows[this.selectedVisit + 1];
                aRow.Style = csSelected;
                this.selected_Visit = this.visits.Rows[0]["Visit"].ToString();
                // Match mode stops at the visit level: the button names the patient and the visit,
                // and samples are not read.
                if (this.m_Type == FindType.Match)
                {
                    this.btn_Match.Text = string.Format("Match To: {0} Visit {1}", patients.Rows[index - 1]["Name"].ToString(), this.visits.Rows[0]["Visit"].ToString());
                    this.btn_Match.Visible = true;
                    this.selected_Visit = this.visits.Rows[0]["Visit"].ToString();
                    return;
                }
                else
                {
                    int sampleCount = this.readSamples(this.visits.Rows[0]["Visit"].ToString());
                    // if only one sample, read orders
                    if (this.readSamples(this.visits.Rows[0]["Visit"].ToString()) == 1)
                    {
                        if (this.selectedSample != -1)
                        {
                            Row r = this.fg_Samples.Rows[this.selectedSample + 1];
                            r.Style = csNotSelected;
                        }
                        // A visit with a single sample has that sample selected automatically, and
                        // its orders are loaded for display.
                        this.selectedSample = 0;
                        Row r1 = this.fg_Samples.Rows[this.selectedSample + 1];
                        r1.Style = csSelected;
                        this.selected_Accno = samples.Rows[0]["Sample"].ToString();
                        this.selected_sid = Convert.ToInt32(samples.Rows[0]["s_id"]);
                        readOrders(Convert.ToInt32(samples.Rows[0]["s_id"]));
                        // Set up buttons for select on sample
                        if (this.m_Type == FindType.Add)
                        {
                            this.btn_EditDemographics.Visible = true;
                            this.btn_NewVisit.Text = string.Format("New Visit for: {0}", this.patients.Rows[this.selectedPatient]["Name"].ToString());
                            this.btn_NewVisit.Visible = true;
                            this.btn_NewAccession.Text = string.Format("New Accession for: {0}", this.patients.Rows[this.selectedPatient]["Name"].ToString());
                            this.btn_NewAccession.Visible = true;
                            this.btn_selectAccession.Text = string.Format("Edit Accession: {0}", this.samples.Rows[0]["Sample"].ToString());
                            this.btn_selectAccession.Visible = true;
                        }
                        else
                        {
                            this.btn_Select.Visible = true;
                        }
                        return;
                    }

                }
            }
            // Set up buttons for select on patient
            if (this.m_Type == FindType.Add)
            {
                this.btn_EditDemographics.Visible = true;
                this.btn_NewVisit.Text = string.Format("New Visit for: {0}", this.patients.Rows[this.selectedPatient]["Name"].ToString());
                this.btn_NewVisit.Visible = true;
                if (visitCount > 0)
                {
                    this.btn_NewAccession.Text = string.Format("New Accession for: {0}", this.patients.Rows[this.selectedPatient]["Name"].ToString());
                    this.btn_NewAccession.Visible = true;
                }
                else
                { this.btn_NewAccession.Visible = false; }
                this.btn_selectAccession.Visible = false;
            }
            else
            {
                // Other modes have no complete selection here, so Select and Match are hidden.
                this.btn_Select.Visible = false;
                this.btn_Match.Visible = false;
            }
        }


        //--------------------------------------------------------------------------------------------
        private void fg_Visit_MouseUp(object sender, MouseEventArgs e)
        {
            // Rows below 1 are ignored, as in the patient handler.
            int index = this.fg_visits.MouseRow;
            if (index < 1) return;
            if (this.selectedVisit != -1)
            {
                Row r = this.fg_visits.Rows[this.selectedVisit + 1];
                r.Style = csNotSelected;
            }
            // Taken from the data row, which is one less than the grid row.
            this.selected_Visit = visits.Rows[index - 1]["Visit"].ToString();
            this.selectedVisit = index - 1;
            Row r1 = this.fg_visits.Rows[this.selectedVisit + 1];
            r1.Style = csSelected;
            // Match mode needs only patient and visit; the button text shows the selected MRN and
            // visit id.
            if (this.m_Type == FindType.Match)
            {
                this.btn_Match.Text = string.Format("Match To: {0} Visit {1}", this.selected_Mrn, this.selected_Visit);
                this.btn_Match.Visible = true;
            }
            else
            {
                // A visit with a single sample gets that sample selected and its orders loaded
                // automatically.
                if (this.readSamples(visits.Rows[selectedVisit]["Visit"].ToString()) == 1)
                {
                    this.selected_Accno = samples.Rows[0]["Sample"].ToString();
                    this.selected_sid = Convert.ToInt32(samples.Rows[0]["s_id"]);
                    if (this.selectedSample != -1)
                    {
                        Row r2 = this.fg_Samples.Rows[this.selectedSample + 1];
                        r2.Style = csNotSelected;
                    }
                    this.selectedSample = 0;
                    Row r3 = this.fg_Samples.Rows[this.selectedSample + 1];
                    r3.Style = csSelected;
                    this.selectedSample = 0;
                    int orderCount = this.readOrders(Convert.ToInt32(samples.Rows[0]["s_id"]));
                    // Set up buttons for select on sample
                    if (this.m_Type == FindType.Add)
                    {
                        this.btn_EditDemographics.Visible = true;
                        this.btn_NewVisit.Text = string.Format("New Visit for: {0}", this.patients.Rows[this.selectedPatient]["Name"].ToString());
                        this.btn_NewVisit.Visible = true;
                        this.btn_NewAccession.Text = string.Format("New Accession for: {0}", this.patients.Rows[this.selectedPatient]["Name"].ToString());
                        this.btn_NewAccession.Visible = true;
                        this.btn_selectAccession.Text = string.Format("Edit Accession: {0}", this.samples.Rows[0]["Sample"].ToString());
                        this.btn_selectAccession.Visible = true;
                    }
                    else
                    {
                        // Outside Add mode, Select is made visible only when the sample has at
                        // least one order.
                        if (orderCount > 0) this.btn_Select.Visible = true;
                    }
                }
                else
                {
                    // With zero or several samples, no single accession is chosen, so the
                    // sample-level action is hidden.
                    if (this.m_Type == FindType.Add)
                    {
                        this.btn_selectAccession.Visible = false;
                    }
                    else
                    {
                        this.btn_Select.Visible = false;
                    }
                }
            }
        }

        //--------------------------------------------------------------------------------------------
        private void fg_Sample_MouseUp(object sender, MouseEventArgs e)
        {
            // Rows below 1 are ignored; the clicked grid row maps to data row index - 1.
            int index = this.fg_Samples.MouseRow;
            if (index < 1) return;
            // The outputs are set from the clicked row before the highlight moves.
            this.selected_Accno = samples.Rows[index - 1]["Sample"].ToString();
            this.selected_sid = Convert.ToInt32(samples.Rows[index - 1]["s_id"]);
            if (this.selectedSample != -1)
            {
                Row r2 = this.fg_Samples.Rows[this.selectedSample + 1];
                r2.Style = csNotSelected;
            }
            this.selectedSample = index - 1;
            Row r1 = this.fg_Samples.Rows[this.selectedSample + 1];
            r1.Style = csSelected;
            // Reloads the order grid for the newly chosen sample.
            this.readOrders(Convert.ToInt32(samples.Rows[this.selectedSample]["s_id"]));
            // Samples are loaded only after a visit index and a patient index are set, so
            // selectedVisit and selectedPatient point at real rows when the button text is built.
            if (this.m_Type == FindType.Add)
            {
                this.btn_selectAccession.Text = string.Format("Edit Accession {0}", this.samples.Rows[index - 1]["Sample"].ToString());
                this.btn_selectAccession.Visible = true;
                this.btn_NewAccession.Text = string.Format("New Accesion for Visit {0} Patient {1}", this.visits.Rows[this.selectedVisit]["Visit"].ToString(), this.patients.Rows[(this.selectedPatient)]["Name"].ToString());
                this.btn_NewAccession.Visible = true;
            }
            else
            {
                this.btn_Select.Visible = true;
            }
        }


        //--------------------------------------------------------------------------------------------
        private int readVisits(string localMRN)
        {
            // Clears the old rows first. If the query throws, the error is logged and the cleared
            // table makes the method return 0.
            this.visits.Clear();
            MySQLHelper db = null;
            try
            {
                db = new MySQLHelper();

                // Exact match on the visit's patient MRN; the aliases Visit and 'Admit Date' are
                // the column names the handlers read.
                string sql = string.Format("Select v_id as Visit, v_dtadmit as 'Admit Date' From visit Where v_ptmrn='{0}'", MySqlHelper.EscapeString(localMRN ?? string.Empty));
                this.visits = db.dtQuery(sql);
                this.fg_visits.AutoResize = true;
                this.fg_visits.DataSource = this.visits;
                this.fg_visits.Visible = true;
                // Emptying the sample and order tables and resetting both indexes stops highlights
                // from the previous patient being reused against new rows.
                this.samples.Clear();
                this.selectedVisit = -1;
                this.orders.Clear();
                this.selectedSample = -1;
            }
            catch (Exception ex)
            {
                this.logger.logEvnt(xLogger.ErrorType.error, "FindPatient", ex.Message);
            }
            finally
            {
                if (db != null)
                { db.Disconnect(); }
            }
            // Returns the row count that setupScreen and the handlers use to decide on automatic
            // selection: exactly 1 selects, and 0 can close in Inquiry mode.
            return visits.Rows.Count;
        }

        //--------------------------------------------------------------------------------------------
        private int readSamples(string localvisit)
        {
            // Same pattern as readVisits: the table is cleared first, so a failed query returns 0.
            samples.Clear();
            MySQLHelper db = null;
            try
            {
                db = new MySQLHelper();
                // The aliases Sample and s_id are the keys the handlers read; Collected is shown
                // only.
                string sql = string.Format("Select s_accno as Sample, s_id, s_dtcollected as Collected from samples Where s_visit='{0}'", MySqlHelper.EscapeString(localvisit ?? string.Empty));
                samples = db.dtQuery(sql);
                this.fg_Samples.AutoResize = true;
                this.fg_Samples.DataSource = samples;
                // s_id stays in the table for lookups but is hidden from the user.
                this.fg_Samples.Cols["s_id"].Visible = false;
                this.fg_Samples.Visible = true;
                // Only the order level below is reset; selectedVisit is left unchanged.
                this.orders.Clear();
                this.selectedSample = -1;
            }
            catch (Exception ex)
            {
                this.logger.logEvnt(xLogger.ErrorType.error, "FindPatient", ex.Message.ToString());
            }
            finally
            {
                if (db != null)
                { db.Disconnect(); }
            }
            return samples.Rows.Count;
        }

        //--------------------------------------------------------------------------------------------
        private int readOrders(int sid)
        {
            // Cleared first, so a failed query returns 0 orders.
            orders.Clear();
            MySQLHelper db = null;
            try
            {
                db = new MySQLHelper();

                // sid is an integer, so it is formatted straight into the statement. The left join
                // keeps orders that have no matching teststatic row, and those show empty code and
                // name.
                string sql = string.Format("Select ts_code as 'Test Code', ts_name as 'Test Name', o_status as 'Status'  From orders Left Join teststatic ON o_testid=ts_id Where o_sid ={0}", sid);
                orders = db.dtQuery(sql);

                this.fg_Orders.AutoResize = true;
                this.fg_Orders.DataSource = orders;
                this.fg_Orders.Visible = true;
            }
            catch (Exception ex)
            {
                this.logger.logEvnt(xLogger.ErrorType.error, "FindPatient", ex.Message.ToString());
            }
            finally
            {
                if (db != null)
                { db.Disconnect(); }
            }
            // The count lets Inquiry mode close with OrderNotFound and lets the visit handler show
            // Select.
            return orders.Rows.Count;
        }

        //--------------------------------------------------------------------------------------------
        private void NewVisit_Click(object sender, EventArgs e)
        {
            // The caller gets the patient's MRN with no visit, signalling that a visit should be
            // created.
            this.selected_Visit = string.Empty;
            this.selected_intention = intention.NewVisit;
            Close();
        }

        //--------------------------------------------------------------------------------------------
        private void NewSample_Click(object sender, EventArgs e)
        {
            // Clears only the accession and keeps the selected MRN and visit as the parent of the
            // new sample.
            this.selected_Accno = string.Empty;
            this.selected_intention = intention.NewSample;
            Close();
        }

        //--------------------------------------------------------------------------------------------
        private void EditSample_Click(object sender, EventArgs e)
        {
            // selected_Accno and selected_sid still hold the chosen sample for the caller.
            this.selected_intention = intention.EditSample;
            Close();
        }

        //--------------------------------------------------------------------------------------------
        private void EditDemographics_Click(object sender, EventArgs e)
        {
            // Only the intention changes; selected_Mrn identifies the patient to edit.
            this.selected_intention = intention.EditDemographics;
            Close();
        }

        //--------------------------------------------------------------------------------------------
        private void Select_Click(object sender, EventArgs e)
        {
            // Returns the current patient, visit and sample selection unchanged.
            this.selected_intention = intention.SampleSelected;
            Close();
        }

        //--------------------------------------------------------------------------------------------
        private void btn_Match_Click(object sender, EventArgs e)
        {
            // The match needs only the MRN and the visit, so any accession chosen earlier is
            // cleared.
            this.selected_Accno = string.Empty;
            this.selected_intention = intention.Matchup;
            Close();
        }


    }
}
