/*
 * A dialog that lets the user find a patient or sample and hands the choice back to the caller
 * through the public selected_* properties, the loaded thisPatient, thisVisit and thisSample
 * objects, and selected_Intention, which tells the caller what to do next. On load it hooks the
 * finder control's events and pre-fills the search. When a match is picked, SelectionMade branches
 * on the search type: an accession lookup loads the sample, its visit and its patient and closes
 * at once. An MRN lookup reads the patient's visits and either closes directly or fills fg_Visits,
 * whose checkbox handler makes the final choice and closes.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using xLabShared;
using CommonControls;

namespace xLab {
    public partial class dPatientSampleLookup : Form {
        /// <summary>
        /// Search values come only from the four-argument constructor and are passed to the finder
        /// on load; with the other constructors they stay null.
        /// </summary>
        private string m_mrn;
        private string m_name;
        private string m_accession ;
        /// <summary>
        /// Visits read for the selected MRN; fg_Visits_CellChecked looks up the picked row in this
        /// list by v_id, so the grid rows must come from this same list.
        /// </summary>
        private List<Visit> visits;
        private SysParms sysparms = SysParms.Instance;

        private xFindPatientType m_findtype { get; set; }
        public string selected_Mrn { get; set;}
        public string selected_Visit { get; set; }
        public string selected_Accno { get; set; }
        public int selected_sid { get; set; }
        /// <summary>
        /// Stays NoAction, as set on load, if the dialog closes before any selection is made.
        /// </summary>
        public PSLookupIntention selected_Intention { get; set; }
        
        /// <summary>
        /// The chosen visit is added to thisPatient.visits, and for a sample lookup the sample is
        /// added to thisVisit.samples, so the caller gets one linked patient, visit and sample
        /// chain.
        /// </summary>
        public Patient thisPatient { get; set; }
        public Visit thisVisit { get; set; }
        public Sample thisSample { get; set; }

        public dPatientSampleLookup() : this(xFindPatientType.SearchAll)
        {
        }

        public dPatientSampleLookup(xFindPatientType findtype_ = xFindPatientType.SearchAll)
        {
            InitializeComponent();
            m_findtype = findtype_;
        }

        public dPatientSampleLookup(string mrn_, string name_, string accession_, xFindPatientType findtype_ = xFindPatientType.SearchAll)
        {
            InitializeComponent();
            m_findtype = findtype_;
            m_mrn = mrn_;
            m_name = name_;
            m_accession = accession_;
        }

        private void dPatientSampleLookup_Load(object sender, EventArgs e) {
            xFindPatient1.SelectionMade += new System.EventHandler(xFindPatient1_SelectionMade);
            xFindPatient1.SelectionClear += new System.EventHandler(xFindPatient1_SelectionClear);
            xFindPatient1.setFindType(m_findtype);
            // The finder is reset before the pre-filled search is applied, so the MRN, name and
            // accession from the constructor are what remains in it.
            xFindPatient1.Clear();
            xFindPatient1.setSearch(m_mrn, m_name, m_accession);
            xFindPatient1.BackColor = System.Drawing.Color.Transparent;
            fg_Visits.Visible = false;
            selected_Intention = PSLookupIntention.NoAction;

        }

        private void xFindPatient1_SelectionClear(object sender, EventArgs e) {
            fg_Visits.Visible = false;
        }

        /// <summary>
        /// Works from the finder's selectedType, selectedMRN and selectedAccession, which must
        /// already be set when SelectionMade fires.
        /// </summary>
        private void xFindPatient1_SelectionMade(object sender, EventArgs e) {
            xFindPatientType foundType = xFindPatient1.selectedType;

            switch (foundType) {
                case xFindPatientType.SearchMRN:
                    
                    PatientHelper pt1 = new PatientHelper();
                    thisPatient = pt1.readPatient(xFindPatient1.selectedMRN);
                    visits = pt1.readVisits(xFindPatient1.selectedMRN);


                    // With no earlier visits, the caller is told to create a new visit for this
                    // MRN.
                    if (visits.Count == 0) { //means new visit assume demographics are okay.  
                        selected_Mrn = thisPatient.pt_mrn.Get();
                        selected_Intention = PSLookupIntention.NewVisit;
                        Close();
                    }

                    if (visits.Count == 1) { // check if there is system use visit
                        Parms sys_visit = sysparms.getParms(sysparms.SYSUseVisit);

                        // A missing SYSUseVisit parameter is treated as true, meaning visits are
                        // in use.
                        if (sys_visit == null) {// for some reason someone deleted the parm, add new parm
                            sys_visit = new Parms();
                            sys_visit.sys_bool.Set(true);
                        }

                        if (sys_visit.sys_bool.Get() == true) { // we are using visit, setup grid, present for edit
                            setupFG_Visits(visits);
                            fg_Visits.Visible = true;
                        }
                        else { // not using visit, present demographics for edit
                            // With visits switched off and exactly one visit, that visit is taken
                            // without asking the user.
                            thisVisit = visits[0];
                            thisPatient.visits.Add(visits[0]);
                            selected_Mrn = thisPatient.pt_mrn.Get();
                            selected_Visit = visits[0].v_id.Get();
                            selected_Intention = PSLookupIntention.EditDemographicsWithVisit;
                            Close();
                        }
                    }

                    // Two or more visits always go to the grid. For example, 3 visits give 5 rows:
                    // the header, "New Visit" and one row per visit.
                    if (visits.Count != 1) {  // setup grid, present for edit
                        setupFG_Visits(visits);
                        fg_Visits.Visible = true;
                    }

                    break;
                // A visit search has no handling here, so it leaves the dialog open with nothing
                // selected.
                case xFindPatientType.SearchVisit:
                    break;
                case xFindPatientType.SearchAccession:
                    // Each read depends on the one before it: the sample gives s_visit, that visit
                    // gives v_ptmrn, and v_ptmrn finds the patient.
                    PatientHelper pt3 = new PatientHelper();
                    thisSample = pt3.readSample(xFindPatient1.selectedAccession);
                    thisVisit = pt3.readVisit(thisSample.s_visit.Get());
                    thisPatient = pt3.readPatient(thisVisit.v_ptmrn.Get());
                    thisPatient.visits.Add(thisVisit);
                    thisVisit.samples.Add(thisSample);
                    selected_Mrn = thisPatient.pt_mrn.Get();
                    selected_Visit = thisVisit.v_id.Get();
                    selected_Accno = thisSample.s_accno.Get();
                    selected_Intention = PSLookupIntention.EditSample;
                    Close();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The CellChecked handler is removed while the rows are rebuilt and added back at the end,
        /// so it stays attached exactly once however often the grid is rebuilt.
        /// </summary>
        private void setupFG_Visits(List<Visit> visits) {
            fg_Visits.CellChecked -= new C1.Win.C1FlexGrid.RowColEventHandler(fg_Visits_CellChecked);

            DateTimeHandler dt_handle = new DateTimeHandler();
            PatientHelper ptHelper = new PatientHelper();

            // Keeps only the header row 0. Columns 1 to 6 carry the data, addressed by the names
            // set below.
            fg_Visits.Rows.Count = 1; //clear out grid
            fg_Visits.Cols.Count = 7;

            fg_Visits.Cols[1].DataType = typeof(bool);
            fg_Visits.Cols[1].Name = "Select";
            fg_Visits.Rows[0][1] = "Select";
            fg_Visits.Cols[2].Name = "v_id";
            fg_Visits.Rows[0][2] = "Visit ID";
            fg_Visits.Cols[3].Name = "v_dtadmit";
            fg_Visits.Rows[0][3] = "Admitted";
            fg_Visits.Cols[4].Name = "v_type_display";
            fg_Visits.Rows[0][4] = "Visit Type";
            fg_Visits.Cols[5].Name = "v_placervisit";
            fg_Visits.Rows[0][5] = "EMR Visit ID";
            fg_Visits.Cols[6].Name = "v_type";
            fg_Visits.Cols[6].Visible = false;
            // The "New Visit" row is always row 1, ahead of the real visits, and
            // fg_Visits_CellChecked recognises it by this exact text in v_id.
            fg_Visits.Rows.Add();
            fg_Visits.Rows[fg_Visits.Rows.Count - 1]["v_id"] = "New Visit";
            fg_Visits.Rows[fg_Visits.Rows.Count - 1]["v_dtadmit"] = "";
            fg_Visits.Rows[fg_Visits.Rows.Count - 1]["v_type_display"] = "";
            fg_Visits.Rows[fg_Visits.Rows.Count - 1]["v_type"] = "";
            fg_Visits.Rows[fg_Visits.Rows.Count - 1]["v_placervisit"] = "";
            fg_Visits.Rows[fg_Visits.Rows.Count - 1]["Select"] = false;

            foreach (Visit v in visits) {
                fg_Visits.Rows.Add();
                fg_Visits.Rows[fg_Visits.Rows.Count - 1]["v_id"] = v.v_id.Get();
                fg_Visits.Rows[fg_Visits.Rows.Count - 1]["v_dtadmit"] = dt_handle.convertdbDateTime2str(v.v_dtadmit.Get());
                // v_type is converted to int only to look up its display name; the raw value is
                // kept in the hidden v_type column.
                fg_Visits.Rows[fg_Visits.Rows.Count - 1]["v_type_display"] = ptHelper.returnVisitType(Convert.ToInt32(v.v_type.Get()));
                fg_Visits.Rows[fg_Visits.Rows.Count - 1]["v_type"] = v.v_type.Get();
                fg_Visits.Rows[fg_Visits.Rows.Count - 1]["v_placervisit"] = v.v_placerVisit.Get();
                fg_Visits.Rows[fg_Visits.Rows.Count - 1]["Select"] = false;
            }
           fg_Visits.CellChecked += new C1.Win.C1FlexGrid.RowColEventHandler(fg_Visits_CellChecked);
           fg_Visits.AutoSizeCols();
        }

        private void fg_Visits_CellChecked(object sender, C1.Win.C1FlexGrid.RowColEventArgs e) {
                // Any checked row ends the dialog, so only one row can ever be chosen.
                if (fg_Visits.Rows[e.Row]["v_id"].ToString() == "New Visit") {
                    selected_Mrn = thisPatient.pt_mrn.Get();
                    selected_Intention = PSLookupIntention.NewVisit;
                }
                else {
                    // The row's v_id text is matched against the visits list from the MRN lookup.
                    thisVisit = visits.Find(v =>v.v_id.Get() == fg_Visits.Rows[e.Row]["v_id"].ToString());
                    thisPatient.visits.Add(thisVisit);
                    selected_Mrn = thisPatient.pt_mrn.Get();
                    selected_Visit = thisVisit.v_id.Get();
                    selected_Intention = PSLookupIntention.EditDemographicsWithVisit;
                }

                Close();
        }

    }
}
