/*
 * A modal form that matches a caller-supplied patient's sample to an existing patient record. The
 * constructor records the patient, the accession number of its first sample and a cleared match
 * state. When the form is shown, InitControl fills every lookup combo, grid style and test table
 * from the database, then clears the screen. Pressing F3 in the MRN or name fields opens a lookup
 * dialog, and some of its results load that patient and a visit and set the match status to
 * Existing. Any other key in those fields resets the status. Callers read uPatient, uMatched and
 * uMatchStatus afterwards, and can call isDirty to ask whether unsaved edits block closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using xLabShared;
using CommonLib;
using CommonControls;
using xWidgets;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;

namespace xLab
 {
    public partial class dMatchSample : Form
    {
        #region Globals

        xLogger logger = xLogger.Instance;
        /// <summary>
        /// Grid cell styles; they are created and registered on fg_Request and fg_Results in
        /// InitControl, so they stay null until the form has been shown.
        /// </summary>
        private CellStyle csSelected;
        private CellStyle csNotSelected;
        private CellStyle csResultNotSelected;
        private CellStyle csNoReimburse;
        private CellStyle csNoWorklist;
        private GlobalData globalData = GlobalData.Instance;
        private SysParms sysparms = SysParms.Instance;

        /// <summary>
        /// Working records for the patient, visit and sample being edited; the F3 lookup path fills
        /// thisPatient through populatePatient and fills thisVisit through the PatientHelper.
        /// </summary>
        Patient thisPatient;
        Visit thisVisit;
        Sample thisSample;
        PatientHelper ph;
        TestHelper th;
        DateTimeHandler dth;

        /// <summary>
        /// Starts at intention.None.
        /// </summary>
        intention thisState = intention.None;
        TabPage currentTab;
        DataTable dtPhy = new DataTable();
        DataTable dtLoc = new DataTable();
        DataTable dtUnits = new DataTable();
        DataTable dtVisitType = new DataTable();
        DataTable dtBillingType = new DataTable();
        DataTable dtColTech = new DataTable();
        DataTable dtRecTech = new DataTable();
        DataTable dtOrdTech = new DataTable();
        DataTable dtCreateBy = new DataTable();
        DataTable dtICD9 = new DataTable();
        DataSet dsICD9 = new DataSet();
        PanelHelper panh;
        Color backcolor = System.Drawing.ColorTranslator.FromHtml("#666666");
        DataTable dtTests = new DataTable();
        DataTable dtRepeat = new DataTable();
        DataTable dtRace = new DataTable();
        DataTable dtSpecies = new DataTable();
        DataTable dtSex = new DataTable();
        DataTable dtgRelationship = new DataTable();
        DataTable dtpiRelationship = new DataTable();
        DataTable dtsiRelationship = new DataTable();
        DataTable dtptInsurance = new DataTable();
        DataTable dtsiInsurance = new DataTable();
        Parms thisParms;
        Defaults defaults = Defaults.Instance;
        /// <summary>
        /// Created empty in InitControl, so it is null before the form is shown.
        /// </summary>
        List<DOCSELECT> copyToDocs;
        /// <summary>
        /// Lock holders for the patient, sample and visit records; isDirty releases them through
        /// clearLocks on every path that lets the form close.
        /// </summary>
        Locking oPatientLock;
        Locking oSampleLock;
        Locking oVisitLock;

        /// <summary>
        /// Last control that had focus; LookUp_Click only opens a lookup when this is tb_MRN,
        /// tb_Fname or tb_Lname.
        /// </summary>
        Control lastControl;
        bool newPatient = true;
        bool patientInitialize = true;
        bool sampleInitialize = true;
        bool newSample;

        /// <summary>
        /// Edit flags for the three record groups. InitControl clears them after loading so that
        /// populating the controls does not count as a user edit, and isDirty reads them to decide
        /// whether to prompt.
        /// </summary>
        bool mPatientDirty;
        bool mEncounterDirty;
        bool mSampleDirty;
        bool ckboxskip;

        int TTLastrow;
        int TTLastcol;

        string requiredFieldBackColor;
        string requiredFieldForeColor;
        string selectedFieldBackColor;
        string selectedFieldForeColor;

        /// <summary>
        /// Backing fields for the public properties the caller reads once the dialog closes.
        /// </summary>
        private Patient _uPatient;
        private bool _uMatched;
        private string _uSampleId;
        private patientMatchStatus m_patient;

        public Patient uPatient
        {
            get { return _uPatient; }
            set { _uPatient = value; }
        }
        /// <summary>
        /// The constructor sets this to false; in this form only the caller's own assignment can
        /// change it.
        /// </summary>
        public bool uMatched
        {
            get { return _uMatched; }
            set { _uMatched = value; }
        }
        /// <summary>
        /// The constructor sets this to None, a successful F3 patient load sets it to Existing, and
        /// any other key in the lookup fields puts it back to None.
        /// </summary>
        public patientMatchStatus uMatchStatus
        {
            get { return m_patient; }
            set { m_patient = value; }
        }

        private const string REPEATON = "Turn Repeat Tests On";
        private const string REPEATOFF = "Turn Repeat Tests Off";
        #endregion
        #region Form Controls
        private IContainer components;
        private ToolTip TTD;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem clearToolStripMenuItem;
        private ErrorProvider err;
        private ToolTip TT;
        private Label lbl_action;
        private Label lbl_UserFeedback;
        private TabControl tabContol_OrderEntry;
        private TabPage tabPage_Demographics;
        private GroupBox gb_Patient;
        private Button btn_AddSample;
        private MultiColumnComboBox mcb_race;
        private MaskedTextBox mtb_zip;
        private MaskedTextBox mtb_tob;
        private MaskedTextBox mtb_dob;
        private MaskedTextBox mtb_ssn;
        private MaskedTextBox mtb_cell;
        private MaskedTextBox mtb_wphone;
        private MaskedTextBox mtb_hphone;
        private RichTextBox rtb_comments;
        private MultiColumnComboBox mcb_Sex;
        private Label label30;
        private TextBox tb_Email;
        private Label label20;
        private Label label19;
        private Label label18;
        private Label label17;
        private Label label15;
        private TextBox tb_country;
        private Label label14;
        private TextBox tb_state;
        private Label label13;
        private TextBox tb_city;
        private Label label12;
        private TextBox tb_Addr2;
        private Label label11;
        private TextBox tb_Addr1;
        private Label label10;
        private TextBox tb_MRN;
        private TextBox tb_Middle;
        private TextBox tb_Fname;
        private TextBox tb_Lname;
        private Label label8;
        private Label label7;
        private Label label6;
        private Label label5;
        private Label label4;
        private Label label3;
        private Label label2;
        private Label label1;
        private TabPage tabPage_Insurance;
        private GroupBox gb_visit;
        private MultiColumnComboBox mcb_v_type;
        private TextBox tb_room;
        private TextBox tb_ward;
        private TextBox tb_emr;
        private MaskedTextBox mtb_dtadmit;
        private TextBox tb_ptmrn;
        private TextBox tb_VisitId;
        private TabPage tab_Sample;
        private GroupBox gb_Secondary;
        private TextBox tb_siPolicyNo;
        private Label label66;
        private Label label58;
        private TextBox tb_siMI;
        private Label label59;
        private TextBox tb_siFirstName;
        private Label label60;
        private TextBox tb_siLastName;
        private Label label61;
        private TextBox tb_siPlanCode;
        private Label label62;
        private TextBox tb_siGroupNo;
        private Label label63;
        private Label label64;
        private GroupBox gb_Primary;
        private TextBox tb_piPolicyNo;
        private Label label65;
        private Label label57;
        private TextBox tb_piMI;
        private Label label54;
        private TextBox tb_piFirstName;
        private Label label55;
        private TextBox tb_piLastName;
        private Label label56;
        private TextBox tb_piPlanCode;
        private Label label53;
        private TextBox tb_piGroupNo;
        private Label lbl_ptgrp;
        private Label label52;
        private GroupBox gb_Guarantor;
        private CheckBox ckb_WorkmansComp;
        private Label label51;
        private MaskedTextBox mtb_gZip;
        private TextBox tb_gMiddle;
        private Label label45;
        private Label label44;
        private TextBox tb_gCountry;
        private TextBox tb_gFirstName;
        private Label label46;
        private Label label43;
        private TextBox tb_gState;
        private TextBox tb_gLastName;
        private Label label47;
        private Label label42;
        private TextBox tb_gCity;
        private TextBox tb_gAddr1;
        private Label label48;
        private Label label50;
        private TextBox tb_gAddr2;
        private Label label49;
        private Label label41;
        private Label label40;
        private Label label39;
        private Label label38;
        private Label label37;
        private Label label16;
        private GroupBox gb_Sample;
        private MultiColumnComboBox mcb_OrderedBy;
        private MaskedTextBox mtb_CollectedTime;
        private MaskedTextBox mtb_CollectedDate;
        private MaskedTextBox mtb_ReceivedTime;
        private MaskedTextBox mtb_ReceivedDate;
        private MaskedTextBox mtb_OrderedTime;
        private MaskedTextBox mtb_OrderedDate;
        private Label label36;
        private CheckBox ckb_Collected;
        private CheckBox ckb_Fasting;
        private MultiColumnComboBox mcb_Location;
        private MultiColumnComboBox mcb_Physician;
        private MultiColumnComboBox mcb_VolumeUnits;
        private Label label34;
        private TextBox tb_Volume;
        private Label label33;
        private TextBox tb_FastingHrs;
        private Label label32;
        private MultiColumnComboBox mcb_CollectedBy;
        private Label label28;
        private MultiColumnComboBox mcb_ReceivedBy;
        private Label label26;
        private Label label27;
        private Label label25;
        private Label label24;
        private TextBox tb_LabNo;
        private Label label23;
        private RichTextBox rtb_SampleComments;
        private Label label22;
        private Label label21;
        private Label label67;
        private Label label68;
        private C1FlexGrid fg_Request;
        private MultiColumnComboBox mcb_ByCreate;
        private TextBox tb_dtcreate;
        private MultiColumnComboBox mcb_gRelationship;
        private MultiColumnComboBox mcb_siRelationship;
        private MultiColumnComboBox mcb_piRelationship;
        private MultiColumnComboBox mcb_siInsurance;
        private MultiColumnComboBox mcb_piInsurance;
        private TextBox tb_CopyTo;
        private Label lbl_ErrorFeedback;
        private ToolStripMenuItem lookupF3ToolStripMenuItem;
        private ToolStripMenuItem helpF1ToolStripMenuItem1;
        private TextBox tb_MaidenName;
        private Label label71;
        private MultiColumnComboBox mcb_Primarylocation;
        private Label label74;
        private MultiColumnComboBox mcb_Primaryphysician;
        private Label label73;
        private MultiColumnComboBox mcb_Species;
        private Label label72;
        private ComboBox cb_WeightUnits;
        private Label label78;
        private TextBox tb_Weight;
        private Label label77;
        private Label label76;
        private ComboBox cb_HeightUnits;
        private TextBox tb_height;
        private Label label75;
        private Label label79;
        private MultiColumnComboBox mcb_BillingType;
        private TabPage tab_Containers;
        private TextBox tb_city2;
        private Label label80;
        private TextBox tb_gcity2;
        private Label label81;
        private C1FlexGrid fg_Results;
        private Label label29;
        private Label label9;
        private GroupBox gb_CreatLabNo;
        private RadioButton rb_UseEntered;
        private RadioButton rb_UseUnmatched;
        private RadioButton rb_UseAuto;
        #endregion
        #region Initialization
        /// <summary>
        /// Takes the patient whose sample is being matched. Index 0 of samplist must exist, so a
        /// null patient or an empty sample list throws here before the form appears.
        /// </summary>
        public dMatchSample(Patient _patient)
        {
            InitializeComponent();
            _uPatient = _patient;
            _uSampleId = _patient.samplist[0].s_accno.Get();
            _uMatched = false;
            m_patient = patientMatchStatus.None;
        }



        #endregion
        #region Controls

        /// <summary>
        /// Deferred to Shown so the database loads happen only once the form is displayed, after
        /// construction.
        /// </summary>
        private void dMatchSample_Shown(object sender, EventArgs e)
        {
            InitControl();
            // Reads the sample through visits[0].samples[0], so the patient also needs a first
            // visit with a first sample. The first name is printed before the comma, for example
            // "Patient Name: ANN,SMITH" when the first name is ANN and the last name is SMITH.
            lbl_action.Text = "Matching Sample ID: " + uPatient.visits[0].samples[0].s_accno.Get() + " Patient Name: " + uPatient.pt_fname.Get() + "," + uPatient.pt_lname.Get();
            lbl_action.Visible = true;

        }

        /// <summary>
        /// Loads every reference table from the database and binds each to its combo box, registers
        /// the grid styles and builds the test table. It then hides the Containers tab when the
        /// collect-all parameter is set and clears the screen. One connection is used for all
        /// queries and is always disconnected at the end.
        /// </summary>
        public void InitControl()
        {
            ph = new PatientHelper();
            th = new TestHelper();
            dth = new DateTimeHandler();
            panh = new PanelHelper();
            copyToDocs = new List<DOCSELECT>();
            TTD.SetToolTip((tb_MRN), "F3 to find patient by MRN");
            TTD.SetToolTip((tb_LabNo), "F3 to Find Sample");
            TTD.SetToolTip((tb_Lname), "F3 to Find Patient by Name");
            TTD.SetToolTip((mtb_OrderedDate), "Ctrl-D to insert today's date");
            TTD.SetToolTip((mtb_ReceivedDate), "Ctrl-D to insert today's date");
            TTD.SetToolTip((mtb_CollectedDate), "Ctrl-D to insert today's date");
            TTD.SetToolTip((mtb_CollectedTime), "Ctrl-T to insert current time");
            TTD.SetToolTip((mtb_OrderedTime), "Ctrl-T to insert current time");
            TTD.SetToolTip((mtb_ReceivedTime), "Ctrl-T to insert current time");


            // Declared outside the try block so the finally block can still disconnect when the
            // constructor or any query throws.
            MySQLHelper myHelper = null;
            try
            {
                myHelper = new MySQLHelper();

                // One physician table backs both the sample physician combo and the primary
                // physician combo.
                string sql = "Select doc_id,doc_code,CONCAT(doc_fname,' ',doc_lname) as dname from physicians";
                dtPhy = myHelper.dtQuery(sql);
                // In the "0;40;150" widths, the zero hides the id column, so the code and the name
                // are the only visible columns.
                setMCBDoc(mcb_Physician, dtPhy);
                setMCBDoc(mcb_Primaryphysician, dtPhy);

                sql = "Select loc_id,loc_code,loc_name from Locations";
                dtLoc = myHelper.dtQuery(sql);
                setMCBLoc(mcb_Location, dtLoc);
                setMCBLoc(mcb_Primarylocation, dtLoc);

                // Units is the only column, so it serves as both display and value, with one
                // 150-wide column.
                sql = "Select units from volumeunits";
                dtUnits = myHelper.dtQuery(sql);
                mcb_VolumeUnits.DataSource = dtUnits;
                mcb_VolumeUnits.DisplayMember = "units";
                mcb_VolumeUnits.ValueMember = "units";
                mcb_VolumeUnits.AutoComplete = true;
                mcb_VolumeUnits.AutoDropdown = true;
                mcb_VolumeUnits.Text = "";
                mcb_VolumeUnits.ColumnWidths = "150";
                mcb_VolumeUnits.SelectedIndex = -1;

                sql = "Select vt_id,vt_code,vt_desc From visittypestatic";
                dtVisitType = myHelper.dtQuery(sql);
                mcb_v_type.DataSource = dtVisitType;
                mcb_v_type.DisplayMember = "vt_desc";
                mcb_v_type.ValueMember = "vt_id";
                mcb_v_type.AutoComplete = true;
                mcb_v_type.AutoDropdown = true;
                mcb_v_type.Text = "";
                mcb_v_type.ColumnWidths = "0;40;150";
                mcb_v_type.SelectedIndex = -1;

                sql = "Select bt_id,bt_code,bt_description from billingtype";
                dtBillingType = myHelper.dtQuery(sql);
                mcb_BillingType.DataSource = dtBillingType;
                mcb_BillingType.DisplayMember = "bt_code";
                mcb_BillingType.ValueMember = "bt_id";
                mcb_BillingType.AutoComplete = true;
                mcb_BillingType.AutoDropdown = true;
                mcb_BillingType.Text = "";
                mcb_BillingType.ColumnWidths = "0;60;150";
                mcb_BillingType.SelectedIndex = -1;

                // One user query backs four combos; each gets its own copy so that binding the
                // same table to several controls does not make their selected positions move
                // together.
                sql = "Select UID, ucode, CONCAT(UFname,' ',ULname) as name from Users";
                dtColTech = myHelper.dtQuery(sql);
                setupBy(mcb_CollectedBy, dtColTech);

                dtRecTech = dtColTech.Copy();
                setupBy(mcb_ReceivedBy, dtRecTech);

                dtOrdTech = dtColTech.Copy();
                setupBy(mcb_OrderedBy, dtOrdTech);

                dtCreateBy = dtColTech.Copy();
                setupBy(mcb_ByCreate, dtCreateBy);

                // Races and species come from RaceHelper through out parameters rather than a
                // direct query, but both bind the same Description and sr_idx columns.
                RaceHelper rHelper = new RaceHelper();
                rHelper.readRaces(out dtRace);

                mcb_race.DataSource = dtRace;
                mcb_race.DisplayMember = "Description";
                mcb_race.ValueMember = "sr_idx";
                mcb_race.AutoComplete = true;
                mcb_race.AutoDropdown = true;
                mcb_race.Text = "";
                mcb_race.ColumnWidths = "0;40;150";
                mcb_race.SelectedIndex = -1;

                rHelper.readSpecies(out dtSpecies);

                mcb_Species.DataSource = dtSpecies;
                mcb_Species.DisplayMember = "Description";
                mcb_Species.ValueMember = "sr_idx";
                mcb_Species.AutoComplete = true;
                mcb_Species.AutoDropdown = true;
                mcb_Species.Text = "";
                mcb_Species.ColumnWidths = "0;40;150";
                mcb_Species.SelectedIndex = -1;

                sql = "Select sex_code,sex_desc From sexstatic";
                dtSex = myHelper.dtQuery(sql);
                mcb_Sex.DataSource = dtSex;
                mcb_Sex.DisplayMember = "sex_desc";
                mcb_Sex.ValueMember = "sex_code";
                mcb_Sex.AutoComplete = true;
                mcb_Sex.AutoDropdown = true;
                mcb_Sex.Text = "";
                // Unlike the other combos, the first column here has width 20, so the sex code
                // stays visible beside its description.
                mcb_Sex.ColumnWidths = "20;150";
                mcb_Sex.SelectedIndex = -1;

                // The guarantor, primary-insured and secondary-insured relationship combos each
                // get a separate copy, for the same reason as the user tables.
                sql = "Select rel_id,rel_code From relationships";
                dtgRelationship = myHelper.dtQuery(sql);
                setupRelationship(mcb_gRelationship, dtgRelationship);

                dtpiRelationship = dtgRelationship.Copy();
                setupRelationship(mcb_piRelationship, dtpiRelationship);

                dtsiRelationship = dtgRelationship.Copy();
                setupRelationship(mcb_siRelationship, dtsiRelationship);

                sql = "Select ins_id, ins_name From insurance";
                dtptInsurance = myHelper.dtQuery(sql);
                setupInsurancemcb(mcb_piInsurance, dtptInsurance);

                dtsiInsurance = dtptInsurance.Copy();
                setupInsurancemcb(mcb_siInsurance, dtsiInsurance);

                // Named styles on the request grid: blue for a selected test, white for not
                // selected, and two greyed styles for tests with no worklist or no reimbursement.
                csSelected = fg_Request.Styles.Add("Selected");
                csSelected.BackColor = Color.Blue;
                csSelected.ForeColor = Color.White;
                csSelected.Font = new Font(Font, FontStyle.Bold);

                csNotSelected = fg_Request.Styles.Add("NotSelected");
                csNotSelected.BackColor = Color.White;
                csNotSelected.ForeColor = Color.Black;
                csNotSelected.Font = new Font(Font, FontStyle.Bold);

                // Red style registered on the results grid rather than the request grid, named for
                // tests that are not ordered.
                csResultNotSelected = fg_Results.Styles.Add("NotOrdered");
                csResultNotSelected.BackColor = Color.Red;
                csResultNotSelected.ForeColor = Color.White;
                csResultNotSelected.Font = new Font(Font, FontStyle.Bold);


                csNoWorklist = fg_Request.Styles.Add("NoWorklist");
                csNoWorklist.BackColor = Color.White;
                csNoWorklist.ForeColor = Color.Gray;

                csNoReimburse = fg_Request.Styles.Add("NoReimburse");
                csNoReimburse.BackColor = Color.Gray;
                csNoReimburse.ForeColor = Color.Gold;

                initColors();

                // The WHERE condition repeats the container join, so a test whose primary
                // container has no containerstatic row is left out and that join behaves like an
                // inner join. GROUP BY ts_code returns one row per test code even when
                // xref_wstotest links a test to several worksheets.
                sql = "SELECT ts_id,ts_code,ts_name,ts_note,cs_notes, x_wid " +
                    "FROM teststatic " +
                    "LEFT JOIN containerstatic ON cs_id = ts_primarycontainer "+
                    "LEFT JOIN xref_wstotest ON x_testid = ts_id "+
                    "WHERE ts_primarycontainer = cs_id " +
                    "GROUP BY ts_code ORDER BY ts_code";
                dtTests = myHelper.dtQuery(sql);
                
                // Selected defaults to false and New to true, so every test row starts unselected
                // and marked as new.
                DataColumn newcol = new DataColumn("Selected", typeof(bool));
                newcol.DefaultValue = false;
                dtTests.Columns.Add(newcol);

                newcol = new DataColumn("New", typeof(bool));
                newcol.DefaultValue = true;
                dtTests.Columns.Add(newcol);
                // Resets the request grid to a header row and two columns, with column 0 hidden.
                fg_Request.Cols.Count = 2;
                fg_Request.Rows.Count = 1;
                fg_Request.Cols[0].Visible = false;

                // Copied after the two extra columns are added, so the repeat table also carries
                // Selected and New.
                dtRepeat = dtTests.Copy();
                getTestSelectionDT(myHelper);


                // When the SYSCollectAll parameter's boolean is true, the Containers tab is
                // removed from the tab control.
                thisParms = sysparms.getParms(sysparms.SYSCollectAll);
                if (thisParms.sys_bool.Get())
                {
                    tabContol_OrderEntry.TabPages.Remove(tab_Containers);
                }
                clearScreen();

            }
            catch (Exception x)
            {
                MessageBox.Show(String.Format("Order Entry Fault: {0}", x.Message.ToString()));
            }
            finally
            {
                if (myHelper != null)
                    myHelper.Disconnect();
            }
            MenuColors.SetScreenToolStrip(menuStrip1);

            mPatientDirty = false;
            mSampleDirty = false;
            mEncounterDirty = false;
        }

        /// <summary>
        /// Returns true only when unsaved edits exist and the user cancels the exit prompt, which
        /// means the form must stay open. Every false return releases the locks first. With no
        /// edits the locks are released at once. Choosing No discards the edits. Choosing Yes
        /// saves, releases the locks and leaves through the final return false.
        /// </summary>
        public bool isDirty()
        {
            if (!mPatientDirty &&
            !mSampleDirty &&
            !mEncounterDirty)
            {
                clearLocks();
                return false;
            }
            MsgBoxExit msgBox = new MsgBoxExit();
            msgBox.ShowDialog();
            switch (msgBox.DialogResult)
            {
                case DialogResult.Cancel:
                    return true;
                case DialogResult.No:
                    clearLocks();
                    return false;
                case DialogResult.Yes:
                    // The save runs through the menu handler with empty event args, and the return
                    // below does not depend on whether the save worked.
                    Save_Click(this, System.EventArgs.Empty);
                    clearLocks();
                    break;
            }
            return false;
        }

        /// <summary>
        /// Binds a physician table: shows dname, returns doc_id, hides the id column and starts
        /// with nothing selected.
        /// </summary>
        private void setMCBDoc(MultiColumnComboBox mcb,DataTable dt)
        {
            mcb.DataSource = dt;
            mcb.DisplayMember = "dname";
            mcb.ValueMember = "doc_id";
            mcb.AutoComplete = true;
            mcb.AutoDropdown = true;
            mcb.Text = "";
            mcb.ColumnWidths = "0;40;150";
            mcb.SelectedIndex = -1;


        }

        /// <summary>
        /// Same binding as the physician combo but for locations, showing loc_name and returning
        /// loc_id.
        /// </summary>
        private void setMCBLoc(MultiColumnComboBox mcb, DataTable dt)
        {
            mcb.DataSource = dt;
            mcb.DisplayMember = "loc_name";
            mcb.ValueMember = "loc_id";
            mcb.AutoComplete = true;
            mcb.AutoDropdown = true;
            mcb.Text = "";
            mcb.ColumnWidths = "0;40;150";
            mcb.SelectedIndex = -1;


        }



        #endregion

        #region LookUp_Click
        /// <summary>
        /// Chooses the search key for the patient lookup dialog, shows it modally and returns it so
        /// the caller can read the selection. It returns null, with no dialog, when focus last sat
        /// outside the MRN and name boxes. A real MRN takes priority; the "&lt;AUTO&gt;"
        /// placeholder and an empty MRN fall through to the name search. For example, a last name
        /// of SMITH and a first name of ANN search for "SMITH,ANN". With neither field filled, the
        /// dialog opens with no criteria.
        /// </summary>
        private dPatientSampleLookup LookUp_Click()
        {
            dPatientSampleLookup dLookup = null;

            if (lastControl != tb_MRN &&
                lastControl != tb_Fname &&
                lastControl != tb_Lname)
            {
                return dLookup;
            }

            if (tb_MRN.Text != "<AUTO>" &&
             tb_MRN.Text != string.Empty)
            {
                dLookup = new dPatientSampleLookup(tb_MRN.Text, string.Empty, string.Empty, xFindPatientType.Patient);
            }
            else if (dLookup == null && tb_Lname.Text != string.Empty)
            {
                string namebox = tb_Lname.Text;
                if (tb_Fname.Text != string.Empty)
                    namebox = namebox + "," + tb_Fname.Text;

                dLookup = new dPatientSampleLookup(string.Empty, namebox, string.Empty, xFindPatientType.Patient);
            }
            else
            {
                dLookup = new dPatientSampleLookup(string.Empty, string.Empty, string.Empty, xFindPatientType.Patient);
            }

            dLookup.ShowDialog();

            return dLookup;

        }
        #endregion

        #region LookUp_KeyDown
        /// <summary>
        /// Key handler for the lookup fields. F3 runs the lookup and may load a patient and visit;
        /// any other key disables the lab-number choices and clears the match status.
        /// </summary>
        private void MRN_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3)
            {
                dPatientSampleLookup dLookup = LookUp_Click();
                // Null means focus was not in a lookup field, so no dialog was shown.
                if (dLookup == null)
                    return;

                // The Patient, Sample and Demographics intentions leave the form unchanged; every
                // other intention loads the selected patient.
                switch (dLookup.selected_Intention)
                {
                    case PSLookupIntention.Patient:
                    case PSLookupIntention.Sample:
                    case PSLookupIntention.Demographics:
                        break;

                    default:
                        {
                            // The controls are reset before population. If the MRN does not load,
                            // the handler stops with the match status unchanged and thisVisit left
                            // as it was.
                            initializePatientControls();
                            if (!populatePatient(dLookup.selected_Mrn))
                            {
                                return;
                            }
                            initializeVisitControls();
                            // The visit is read even when no visit id was chosen, but that result
                            // is replaced in the empty case below.
                            thisVisit = ph.readVisit(dLookup.selected_Visit, thisPatient);

                            if (dLookup.selected_Visit != string.Empty)
                            {
                                populateVisit(thisVisit);
                                setVisitClass();
                            }
                            else
                            {
                                // With no visit chosen, a new visit is added to the patient. The
                                // controls are reset and the visit class is set before the new
                                // visit is shown, which is the reverse of the existing-visit
                                // order.
                                thisVisit = ph.addNewVisit(thisPatient);
                                initializeVisitControls();
                                setVisitClass();
                                populateVisit(thisVisit);
                            }


                            // Set only after the patient and visit have both been loaded.
                            m_patient = patientMatchStatus.Existing;
                        } break;
                }
            }
            else
            {
                // Runs for every non-F3 key, so typing in a lookup field after a successful match
                // returns the status to None.
                gb_CreatLabNo.Enabled = false;
                m_patient = patientMatchStatus.None;

            }
        }
        #endregion
    }

}
