/*
 * A WinForms search panel that looks up patients by name or MRN prefix and samples by accession or
 * container prefix, shows the matches in one C1FlexGrid whose columns change with the kind of
 * search, and reports the chosen row through selectedMRN, selectedAccession, selectedType and the
 * SelectionMade event. Each text box's TextChanged handler runs a fresh query, resets the shared
 * Limits paging cursor and refills the grid; AfterScroll fetches and appends the next page once
 * the last row comes into view. Sample and container queries collect rows in the dt field, and the
 * grid is fed from it 12 rows at a time, tracked by lastdtrow. The facility filter comes from a
 * system parameter or, when that is off, from the location combo. setSearch lets a host preload
 * one box, and the next tb_Enter replays that search.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using MySqlClient;
using prineTia.Framework;
using xLab.Common;
using xLab.Enums;
using xLogger = xLabShared.xLogger;
using xWidgets;

#endregion

namespace CommonControls
{
    public partial class xFindPatient : UserControl
    {
        #region Internal DTO Class

        /// <summary>
        /// Row shape for a found sample; InitFindSample builds one per result row into m_lSampDvo,
        /// each with an empty orders list.
        /// </summary>
        public class FindSampleDvo
        {
            public int? s_id { get; set; }
            public string mrn { get; set; }
            public string accession { get; set; }
            public string patientName { get; set; }
            public string patientSex { get; set; }
            public DateTime? collected { get; set; }
            public List<OrderDvo> orders = new List<OrderDvo>();
        }

        /// <summary>
        /// One ordered test code with its status, the element type of FindSampleDvo.orders.
        /// </summary>
        public class OrderDvo
        {
            public string testCode { get; set; }
            public string orderStatus { get; set; }
        }

        #endregion

        #region Private - Fields

        /// <summary>
        /// Tells fg_Patients_AfterScroll which query pages in more sample rows. BySample follows
        /// the accession or container box. ByMrn follows the samples of selectedMRN after a
        /// drill-down from the patient grid.
        /// </summary>
        private enum eSampleScrollType
        {
            BySample,
            ByMrn
        }

        /// <summary>
        /// Records which box last drove a patient search. tb_Enter uses it to replay a preset
        /// search, and AfterScroll uses it to choose between paging by MRN and paging by name.
        /// </summary>
        private enum searchType
        {
            None,
            Mrn,
            Name,
            Accession,
            Container
        }

        /// <summary>
        /// Filled only by InitFindSample, which appends and does not clear it, so repeated calls
        /// accumulate entries.
        /// </summary>
        private readonly List<FindSampleDvo> m_lSampDvo = new List<FindSampleDvo>();
        private DataTable m_Found = new DataTable();
        /// <summary>
        /// Name search parts split from tb_Name on commas: [0] is the last-name prefix and [1], if
        /// present, the first-name prefix. It is null until a name search runs. FindByPatient
        /// stores its argument here so that scroll paging and the *Next methods can reuse it.
        /// </summary>
        private string[] m_Name = null;
        /// <summary>
        /// Facility id added as a pt_facility filter to every search query; null means no facility
        /// filter.
        /// </summary>
        private int? m_Facility = null;

        /// <summary>
        /// Patients shown by the latest name or MRN search; Clear empties it.
        /// </summary>
        private List<FindByPatientDvo> m_PatientList = new List<FindByPatientDvo>();

        /// <summary>
        /// Result of the last Find* call: each call starts with a new status and sets Error with
        /// the message if its query throws.
        /// </summary>
        private DataBaseStatus Status = new DataBaseStatus();
        /// <summary>
        /// Paging cursor shared by all Find* queries. A call with fInitLimit true copies offset and
        /// limit from its argument. Every query then uses LIMIT offset,limit and advances offset by
        /// limit, so the next call with fInitLimit false reads the following page. Example: a first
        /// search at 0/30 leaves offset 30; the next scroll fetch reads rows 30-59 and leaves 60.
        /// </summary>
        private ReadLimit Limits = new ReadLimit();
        private searchType searchSetType;
        /// <summary>
        /// Set by setSearch when a box was preloaded. tb_Enter consumes it once, replaying that
        /// search instead of clearing the panel.
        /// </summary>
        private bool searchSet = false;
        /// <summary>
        /// Set just before tb_Enter moves focus, so the Enter event that Focus raises returns at
        /// once instead of clearing or re-running the search.
        /// </summary>
        private bool ignore = false;
        /// <summary>
        /// Layout now in the grid, set by initFGPatients. The container layout also records Sample
        /// here, because MRN and accession sit in the same columns 2 and 3.
        /// </summary>
        private xFindPatientType fgType;
        private eSampleScrollType m_SampleScrollType;

        /// <summary>
        /// Raw rows from the sample, MRN-sample and container queries. A fresh empty table makes
        /// the next Find* call replace it, while a non-empty one makes that call append its page.
        /// The add*Row methods read it from lastdtrow onward.
        /// </summary>
        private DataTable dt = new DataTable();
        /// <summary>
        /// Index of the next dt row to copy into the grid. Clear and initFGPatients reset it to 0,
        /// and it advances by one for each row added.
        /// </summary>
        private int lastdtrow;

        /// <summary>
        /// True when the system parameter ties locations to the current facility; false shows the
        /// location combo instead.
        /// </summary>
        private bool m_FacilitySpecificLocsDocs = true;

        private IContainer components;
        private TextBox tb_Accession;
        private Label label3;
        private TextBox tb_MRN;
        private Label label2;
        private TextBox tb_Name;
        private Label label1;
        private C1FlexGrid fg_Patients;
        private Label lbl_Feedback;
        private Label label4;
        private TextBox tb_Container;
        private Label lbl_Location;
        private LocationComboBoxEx lcb_Locations;

        #endregion

        #region Constructor / Destructor

        /// <summary>
        /// Starts with the PatientHasSamples return type, a header-only grid and the feedback label
        /// hidden, then uses the system parameter to decide how the facility filter is set.
        /// </summary>
        public xFindPatient()
        {
            InitializeComponent();
            this.Readable();
            returnType = xFindPatientType.PatientHasSamples;
            Clear();
            setFeedBack(string.Empty);

            lbl_Location.Visible = false;
            lcb_Locations.Visible = false;

            var deflocationby = @"code";
            var locationby = deflocationby;
            var lookupByParams = ParamSysModel.FromType(@"lookup_params", QSCommonEnv.Facility);
            m_FacilitySpecificLocsDocs = true;
            int? tmpFacility = null;
            // With the facility-specific parameter set, searches are limited to the current
            // facility and the location picker stays hidden.
            var param = SysParamsModel.GetParam(SysParamsModel.SysLocFacilitySpecific, QSCommonEnv.Facility);
            if (param != null && param.sys_bool)
            {
                m_FacilitySpecificLocsDocs = true;
                tmpFacility = QSCommonEnv.Facility;
            }
            else
            {
                m_FacilitySpecificLocsDocs = false;
                // The lookup_params entry locationby picks whether the combo lists locations by
                // name or by code. Any value other than "name" falls back to code.
                if (lookupByParams.ParamString(@"locationby", deflocationby) == "name")
                    locationby = "LocationName";
                else locationby = "LocationCode";
                // The handler is detached while the options are loaded and the first item is
                // selected, so setup neither runs Clear nor changes m_Facility. It is attached
                // again afterwards.
                lcb_Locations.SelectedIndexChanged -= Lcb_Locations_SelectedIndexChanged;
                lcb_Locations.SetOptions(LocationModel.MakeCbOptions(tmpFacility, locationby, null, null,
                    new List<LocationDto> {LocationDto.All}));
                // -5 is the value Lcb_Locations_SelectedIndexChanged treats as no facility filter,
                // so the panel starts unfiltered.
                lcb_Locations.Set(-5, eBsAdditions.NONE);
                lcb_Locations.SelectedIndexChanged += Lcb_Locations_SelectedIndexChanged;
                lbl_Location.Visible = true;
                lcb_Locations.Visible = true;
                tmpFacility = null;
            }

            // m_Facility holds the current facility after the first branch and null after the
            // second, until a location is picked.
            m_Facility = tmpFacility;
            // The grid's mouse and checkbox handlers are wired here; AfterScroll is wired in
            // InitializeComponent.
            fg_Patients.MouseDown += fg_Patients_MouseDown;
            fg_Patients.CellChecked += fg_Patients_CellChecked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Changing location clears the panel, then sets the facility filter from the selected
        /// location row, or removes it when the -5 entry is chosen. Results already shown are not
        /// re-queried.
        /// </summary>
        private void Lcb_Locations_SelectedIndexChanged(object sender, EventArgs e)
        {
            Clear();
            if (lcb_Locations.GetSelected(eBsAdditions.NONE) == -5)
            {
                m_Facility = null;
                return;
            }

            var locationDto = LocationModel.FromDataRow(lcb_Locations.SelectedRow);
            m_Facility = locationDto.loc_facility;
        }

        /// <summary>
        /// Raised after a row is chosen, by checkbox or by click; the host then reads selectedMRN,
        /// selectedAccession and selectedType.
        /// </summary>
        public event EventHandler SelectionMade;
        /// <summary>
        /// Raised from tb_Enter when a box is entered without a preset search and the panel has
        /// been cleared.
        /// </summary>
        public event EventHandler SelectionClear;

        /// <summary>
        /// Preloads the first non-empty of MRN, name and accession, in that order, and marks the
        /// search as preset for the next tb_Enter. That box gets TabIndex 0 so it comes first in
        /// tab order. Setting Text also fires that box's TextChanged, which runs the search at
        /// once. Only string.Empty counts as empty here, so a null argument takes its branch. With
        /// all three empty, nothing is preset and the name box leads the tab order.
        /// </summary>
        public void setSearch(string mrn_, string name_, string accession_)
        {
            if (mrn_ != string.Empty)
            {
                tb_MRN.Text = mrn_;
                searchSet = true;
                searchSetType = searchType.Mrn;
                tb_MRN.TabIndex = 0;
                tb_Name.TabIndex = 1;
                tb_Accession.TabIndex = 2;
            }
            else if (name_ != string.Empty)
            {
                tb_Name.Text = name_;
                searchSet = true;
                searchSetType = searchType.Name;
                tb_MRN.TabIndex = 1;
                tb_Name.TabIndex = 0;
                tb_Accession.TabIndex = 2;
            }
            else if (accession_ != string.Empty)
            {
                tb_Accession.Text = accession_;
                searchSet = true;
                searchSetType = searchType.Accession;
                tb_MRN.TabIndex = 1;
                tb_Name.TabIndex = 2;
                tb_Accession.TabIndex = 0;
            }
            else
            {
                tb_MRN.TabIndex = 1;
                tb_Name.TabIndex = 0;
                tb_Accession.TabIndex = 2;
            }
        }

        /// <summary>
        /// Selection output: the MRN comes from grid column 2, and selectedAccession from column 3
        /// on sample-style grids. Clear resets both to empty.
        /// </summary>
        public string selectedMRN { get; set; }
        public string selectedAccession { get; set; }
        public xFindPatientType selectedType { get; set; }

        /// <summary>
        /// Handles a tick in the Select checkbox column (column 1). What is copied out depends on
        /// the grid layout in fgType, not on returnType; for None and PatientHasSamples only
        /// selectedType is set. SelectionMade is raised for every tick in column 1, whatever the
        /// layout.
        /// </summary>
        private void fg_Patients_CellChecked(object sender, RowColEventArgs e)
        {
            if (e.Col != 1) return;
            switch (fgType)
            {
                case xFindPatientType.Patient:
                    selectedType = xFindPatientType.Patient;
                    selectedMRN = fg_Patients.Rows[e.Row][2].ToString();
                    break;
                case xFindPatientType.Sample:
                    selectedMRN = fg_Patients.Rows[e.Row][2].ToString();
                    selectedAccession = fg_Patients.Rows[e.Row][3].ToString();
                    selectedType = xFindPatientType.Sample;
                    break;
                case xFindPatientType.None:
                    selectedType = xFindPatientType.None;
                    break;
                case xFindPatientType.PatientHasSamples:
                    selectedType = xFindPatientType.PatientHasSamples;
                    break;
            }

            if (SelectionMade != null)
                SelectionMade(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Resets the panel to an empty search. Only the header row stays in the grid, all four
        /// boxes and the selection are emptied, and sample feeding restarts at dt row 0 in BySample
        /// mode. Emptying a box that had text fires its TextChanged handler, which resets the grid
        /// again and, for MRN, accession and container, replaces dt with an empty table. Limits,
        /// m_Name and m_Facility are kept.
        /// </summary>
        public void Clear()
        {
            m_PatientList.Clear();
            fg_Patients.Rows.Count = 1;

            tb_Accession.Text = string.Empty;
            tb_Container.Text = string.Empty;
            tb_Name.Text = string.Empty;
            tb_MRN.Text = string.Empty;
            selectedMRN = string.Empty;
            selectedAccession = string.Empty;
            lbl_Feedback.Visible = false;
            m_SampleScrollType = eSampleScrollType.BySample;
            lastdtrow = 0;
        }

        /// <summary>
        /// Chosen by the host through setFindType. fg_Patients_MouseDown branches on it, and
        /// initFGPatients hides the patient grid's Select column for PatientHasSamples and Sample.
        /// </summary>
        private xFindPatientType returnType { get; set; }

        /// <summary>
        /// The new type takes effect on the next grid layout and the next click.
        /// </summary>
        public void setFindType(xFindPatientType _type)
        {
            returnType = _type;
        }

        /// <summary>
        /// An empty string hides the feedback label; any other value is shown in it.
        /// </summary>
        public void setFeedBack(string value)
        {
            if (value == string.Empty) lbl_Feedback.Visible = false;
            else
            {
                lbl_Feedback.Text = value;
                lbl_Feedback.Visible = true;
            }
        }

        /// <summary>
        /// Prepares text for a single-quoted MySQL literal by doubling each backslash and each
        /// single quote: O'Neil becomes O''Neil, and a\b becomes a\\b. Null stays null, which
        /// string concatenation turns into nothing. % and _ are left as they are, so inside LIKE
        /// they still act as wildcards.
        /// </summary>
        private static string EscapeSql(string value)
        {
            if (value == null) return null;
            return value.Replace("\\", "\\\\").Replace("'", "''");
        }

        /// <summary>
        /// Counts patients whose last name starts with name[0] and, when there are two or more
        /// parts, whose first name starts with name[1]; later parts are ignored. An empty array
        /// fails at name[0].
        /// </summary>
        private int countPatients(string[] name)
        {
            var PatientHelper = new PatientHelper();
            var sql_ = "Select Count(*) From patient ";
            if (name.Length == 1)
                sql_ = string.Format("{0} Where pt_lname LIKE '{1}%'", sql_, EscapeSql(name[0]));
            else
                sql_ = string.Format("{0} Where pt_lname LIKE '{1}%' And pt_fname Like '{2}%'", sql_,
                    EscapeSql(name[0]), EscapeSql(name[1]));

            return PatientHelper.genericCountQuery(sql_);
        }

        /// <summary>
        /// Sets the grid header and column count for one result kind and restarts row feeding.
        /// Column 0 is hidden by the designer ColumnInfo, and column 1 is the boolean Select
        /// checkbox. MRN is column 2 in every layout, and sample and container layouts put the
        /// accession in column 3, which the selection handlers rely on. Any other type only clears
        /// rows and keeps the previous columns.
        /// </summary>
        private void initFGPatients(xFindPatientType type)
        {
            fg_Patients.Rows.Count = 1;
            lastdtrow = 0;
            if (type == xFindPatientType.Sample)
            {
                // Sample layout: 8 columns, with 0 hidden, 1 for Select, and six data columns
                // filled by addFGSampleRow.
                fg_Patients.Cols.Count = 8;
                fg_Patients.Rows[0][1] = "Select";
                fg_Patients.Rows[0][2] = "MRN";
                fg_Patients.Rows[0][3] = "Accession";
                fg_Patients.Rows[0][4] = "Patient Name";
                fg_Patients.Rows[0][5] = "Sex";
                fg_Patients.Rows[0][6] = "Collected";
                fg_Patients.Rows[0][7] = "Ordered Tests";
                fg_Patients.Cols[1].DataType = typeof(bool);
                fg_Patients.Cols[1].Visible = true;

                for (var n = 1; n < 8; n++) fg_Patients.Cols[n].TextAlign = TextAlignEnum.LeftCenter;
                fgType = xFindPatientType.Sample;
                fg_Patients.AutoSizeCols();
            }

            if (type == xFindPatientType.Patient)
            {
                fg_Patients.Cols.Count = 7;
                fg_Patients.Rows[0][1] = "Select";
                fg_Patients.Rows[0][2] = "MRN";
                fg_Patients.Rows[0][3] = "Patient Name";
                fg_Patients.Rows[0][4] = "Sex";
                fg_Patients.Rows[0][5] = "DOB";
                fg_Patients.Rows[0][6] = "Accessions";
                fg_Patients.Cols[1].DataType = typeof(bool);
                for (var n = 1; n < 7; n++) fg_Patients.Cols[n].TextAlign = TextAlignEnum.LeftCenter;
                fgType = xFindPatientType.Patient;
                // When the host wants a patient with samples or a sample, the patient grid is only
                // a step toward a click. The Select column is hidden and rows are chosen through
                // fg_Patients_MouseDown. Nothing in this branch makes the column visible again.
                if (returnType == xFindPatientType.PatientHasSamples || returnType == xFindPatientType.Sample)
                    fg_Patients.Cols[1].Visible = false;
                fg_Patients.AutoSizeCols();
            }

            // Container layout adds a Container column at 4, giving 9 columns, but keeps MRN and
            // accession at 2 and 3.
            if (type == xFindPatientType.Container)
            {
                fg_Patients.Cols.Count = 9;
                fg_Patients.Rows[0][1] = "Select";
                fg_Patients.Rows[0][2] = "MRN";
                fg_Patients.Rows[0][3] = "Accession";
                fg_Patients.Rows[0][4] = "Container";
                fg_Patients.Rows[0][5] = "Patient Name";
                fg_Patients.Rows[0][6] = "Sex";
                fg_Patients.Rows[0][7] = "Collected";
                fg_Patients.Rows[0][8] = "Ordered Tests";
                fg_Patients.Cols[1].DataType = typeof(bool);
                fg_Patients.Cols[1].Visible = true;

                for (var n = 1; n < 9; n++) fg_Patients.Cols[n].TextAlign = TextAlignEnum.LeftCenter;
                // Recorded as Sample so that click and checkbox handling treat container rows like
                // sample rows.
                fgType = xFindPatientType.Sample;
                fg_Patients.AutoSizeCols();
            }
        }

        /// <summary>
        /// Lays out the container grid and shows the first 12 rows; the rows are read from the dt
        /// field.
        /// </summary>
        private void fillFgContainers(DataTable dt)
        {
            var dtHelper = new DateTimeHandler();
            initFGPatients(xFindPatientType.Container);
            addFgContainerRow(12);
        }

        /// <summary>
        /// Lays out the sample grid and shows the first 12 rows of the dt field.
        /// </summary>
        private void fillFGSamples(DataTable dt)
        {
            var dtHelper = new DateTimeHandler();
            initFGPatients(xFindPatientType.Sample);
            addFGSampleRow(12);
        }

        /// <summary>
        /// Lays out the patient grid and appends every patient in the list.
        /// </summary>
        private void fillFGPatients(List<FindByPatientDvo> list_)
        {
            var dtHelper = new DateTimeHandler();
            initFGPatients(xFindPatientType.Patient);
            addFGPatientRows(list_);
        }

        /// <summary>
        /// Appends up to r rows from dt, starting at lastdtrow, so successive calls page through
        /// what the queries have fetched. Example: dt holds 30 rows and lastdtrow is 0; a call with
        /// 12 adds rows 0-11 and leaves lastdtrow at 12, and the next call adds 12-23. It stops
        /// early when dt runs out and adds nothing once lastdtrow reaches dt.Rows.Count.
        /// </summary>
        private void addFgContainerRow(int r)
        {
            var dtHelper = new DateTimeHandler();
            var PatientHelper = new PatientHelper();
            var rData = new string[7];
            var j = lastdtrow;
            while (j < dt.Rows.Count && r != 0)
            {
                var row = dt.Rows[j];
                rData[0] = row["pt_mrn"].ToString();
                rData[1] = row["s_accno"].ToString();
                rData[2] = row["cont_id"].ToString();
                rData[3] = row["PatName"].ToString();
                rData[4] = row["pt_sex"].ToString();
                rData[5] = dtHelper.convertdbDateTime2str(row["s_dtcollected"]);
                // Ordered tests come from one SampleModel.ListTests call per row, using the row's
                // s_id.
                rData[6] = SampleModel.ListTests(Convert.ToInt32(row["s_id"]));

                fg_Patients.Rows.Add();
                // Column 1 starts unticked so the checkbox shows and CellChecked fires when the
                // user ticks it.
                fg_Patients.Rows[fg_Patients.Rows.Count - 1][1] = false;

                // rData[k] goes to grid column k+2: i runs from 1 to 7 and writes column i+1 from
                // rData[i-1], so MRN lands in 2, accession in 3 and container in 4.
                for (var i = 1; i < 8; i++) fg_Patients.Rows[fg_Patients.Rows.Count - 1][i + 1] = rData[i - 1];
                j++;
                r--;
                lastdtrow++;
            }

            fg_Patients.ExtendLastCol = true;
            fg_Patients.AutoSizeCols();
        }

        /// <summary>
        /// Same paging as addFgContainerRow without the container column: six values go into grid
        /// columns 2-7.
        /// </summary>
        private void addFGSampleRow(int r)
        {
            var dtHelper = new DateTimeHandler();
            var PatientHelper = new PatientHelper();
            var rData = new string[6];
            var j = lastdtrow;
            while (j < dt.Rows.Count && r != 0)
            {
                var row = dt.Rows[j];
                rData[0] = row["pt_mrn"].ToString();
                rData[1] = row["s_accno"].ToString();
                rData[2] = row["PatName"].ToString();
                rData[3] = row["pt_sex"].ToString();
                rData[4] = dtHelper.convertdbDateTime2str(row["s_dtcollected"]);
                rData[5] = SampleModel.ListTests(Convert.ToInt32(row["s_id"]));

                fg_Patients.Rows.Add();
                fg_Patients.Rows[fg_Patients.Rows.Count - 1][1] = false;

                for (var i = 1; i < 7; i++) fg_Patients.Rows[fg_Patients.Rows.Count - 1][i + 1] = rData[i - 1];
                j++;
                r--;
                lastdtrow++;
            }

            fg_Patients.ExtendLastCol = true;
            fg_Patients.AutoSizeCols();
        }

        /// <summary>
        /// Appends one grid row per patient in the list. Unlike the sample feeders it does not use
        /// dt or lastdtrow, so AfterScroll hands it only the next page of patients.
        /// </summary>
        private void addFGPatientRows(List<FindByPatientDvo> list_)
        {
            var dtHelper = new DateTimeHandler();
            var rData = new string[5];
            foreach (var itm in list_)
            {
                rData[0] = itm.pt_mrn;
                // Display name is "Last, First MI".
                rData[1] = itm.pt_lname + ", " + itm.pt_fname + " " + itm.pt_mi;
                rData[2] = itm.pt_sex;
                rData[3] = dtHelper.convertdbDate2str(itm.pt_dob);
                var accNos = string.Empty;
                // Each accession is listed as accession[status] followed by a comma, so two
                // samples give A1[x],A2[y], and a patient with no samples gets an empty cell.
                foreach (var sitm in itm.Samples) accNos = accNos + sitm.s_accno + "[" + sitm.s_status + "],";
                rData[4] = accNos;
                fg_Patients.Rows.Add();
                fg_Patients.Rows[fg_Patients.Rows.Count - 1][1] = false;

                for (var i = 1; i < 6; i++) fg_Patients.Rows[fg_Patients.Rows.Count - 1][i + 1] = rData[i - 1];
            }

            fg_Patients.ExtendLastCol = true;
            fg_Patients.AutoSizeCols();
        }

        /// <summary>
        /// Each edit of the name box re-runs the name search from offset 0 for 30 patients. With no
        /// match, the grid keeps only its header row and its previous column layout.
        /// </summary>
        private void tb_Name_TextChanged(object sender, EventArgs e)
        {
            var HelperFunctions = new PatientHelper();
            fg_Patients.Rows.Count = 1;
            if (tb_Name.Text.Length > 0)
            {
                searchSetType = searchType.Name;
                // Splits on commas and trims each part: "Smith, Jo" gives ["Smith","Jo"], searched
                // as last name LIKE 'Smith%' and first name LIKE 'Jo%'. A trailing comma gives an
                // empty second part, which matches any non-null first name.
                m_Name = tb_Name.Text.Split(',').Select(p => p.Trim()).ToArray();
                m_PatientList = FindByPatient(m_Name, new ReadLimit {offset = 0, limit = 30}, true, m_Facility);
                if (m_PatientList.Count > 0) fillFGPatients(m_PatientList);
            }
        }

        /// <summary>
        /// Each edit re-runs the MRN prefix search for 30 patients, and dt is emptied so a later
        /// sample drill-down starts a fresh table. The patient layout is set even when nothing
        /// matches.
        /// </summary>
        private void tb_MRN_TextChanged(object sender, EventArgs e)
        {
            var HelperFunctions = new PatientHelper();
            dt = new DataTable();
            fg_Patients.Rows.Count = 1;
            if (tb_MRN.Text.Length > 0)
            {
                searchSetType = searchType.Mrn;
                m_PatientList = FindByMrn(tb_MRN.Text, new ReadLimit {offset = 0, limit = 30}, true, m_Facility);
                fillFGPatients(m_PatientList);
            }
        }

        /// <summary>
        /// Replacing dt with an empty table makes FindByContainer assign its first page instead of
        /// appending. 30 rows are fetched and the first 12 shown; the rest come in on scroll.
        /// </summary>
        private void tb_Container_TextChanged(object sender, EventArgs e)
        {
            var HelperFunctions = new PatientHelper();
            dt = new DataTable();
            fg_Patients.Rows.Count = 1;
            if (tb_Container.Text.Length > 0)
            {
                FindByContainer(tb_Container.Text, new ReadLimit {offset = 0, limit = 30}, true, m_Facility);
                fillFgContainers(dt);
            }
        }

        /// <summary>
        /// Same flow as the container box, with the accession prefix query and the sample layout.
        /// </summary>
        private void tb_Accession_TextChanged(object sender, EventArgs e)
        {
            var HelperFunctions = new PatientHelper();
            dt = new DataTable();
            fg_Patients.Rows.Count = 1;
            if (tb_Accession.Text.Length > 0)
            {
                FindBySample(tb_Accession.Text, new ReadLimit {offset = 0, limit = 30}, true, m_Facility);
                fillFGSamples(dt);
            }
        }

        /// <summary>
        /// Runs when the name, MRN or accession box gains focus; the container box is not wired to
        /// it. Without a preset search it clears the panel, raises SelectionClear and shows an
        /// empty grid, laid out for samples when entering the accession box and for patients
        /// otherwise. After setSearch it instead re-runs the preset search once, without Clear, so
        /// the preset result stays on screen.
        /// </summary>
        private void tb_Enter(object sender, EventArgs e)
        {
            // The Enter caused by this handler's own Focus call lands here and only resets the
            // flag.
            if (ignore)
            {
                ignore = false;
                return;
            }

            var tb = (TextBox) sender;

            if (!searchSet)
            {
                Clear();
                if (SelectionClear != null) SelectionClear(sender, EventArgs.Empty);
                if (tb.Name == tb_Accession.Name) initFGPatients(xFindPatientType.Sample);
                else initFGPatients(xFindPatientType.Patient);
                return;
            }

            searchSet = false;


            // The matching TextChanged handler is called directly to run the preset search again.
            // Focus then moves to that box with ignore set, so the resulting Enter does nothing.
            switch (searchSetType)
            {
                case searchType.Mrn:
                    initFGPatients(xFindPatientType.Patient);
                    tb_MRN_TextChanged(tb_MRN, EventArgs.Empty);
                    ignore = true;
                    tb_MRN.Focus();
                    break;
                case searchType.Name:
                    initFGPatients(xFindPatientType.Patient);
                    tb_Name_TextChanged(tb_Name, EventArgs.Empty);
                    ignore = true;
                    tb_Name.Focus();
                    break;
                case searchType.Accession:
                    initFGPatients(xFindPatientType.Sample);
                    tb_Accession_TextChanged(tb_Accession, EventArgs.Empty);
                    ignore = true;
                    tb_Accession.Focus();
                    break;
                case searchType.None:
                    initFGPatients(xFindPatientType.Patient);
                    break;
            }
            searchSet = false;
        }


        /// <summary>
        /// Click-to-select on any row except the header and any column except Select, which
        /// CellChecked handles. The outcome depends on returnType and on the layout now shown. A
        /// click may only record the row, record it and raise SelectionMade, refuse a patient
        /// without samples, or replace the patient grid with that patient's samples.
        /// </summary>
        private void fg_Patients_MouseDown(object sender, MouseEventArgs e)
        {
            var PatientHelper = new PatientHelper();
            var row = fg_Patients.MouseRow;
            var col = fg_Patients.MouseCol;

            if (row < 1 || row > fg_Patients.Rows.Count - 1) return;
            if (col == 1) return;
            switch (returnType)
            {
                // Patient mode records the MRN but does not raise SelectionMade here.
                case xFindPatientType.Patient:
                    selectedMRN = fg_Patients.Rows[row][2].ToString();
                    selectedType = xFindPatientType.Patient;
                    break;
                case xFindPatientType.PatientHasSamples:
                    // A click on a sample row selects that sample and raises SelectionMade.
                    if (fgType == xFindPatientType.Sample)
                    {
                        selectedMRN = fg_Patients.Rows[row][2].ToString();
                        selectedAccession = fg_Patients.Rows[row][3].ToString();
                        selectedType = xFindPatientType.Sample;
                        if (SelectionMade != null) SelectionMade(sender, EventArgs.Empty);
                        break;
                    }

                    // On a patient row, counts the samples reached through the patient's visits. A
                    // patient with none is refused with a feedback message, and the selection is
                    // not changed.
                    var sql =
                        "\r\nSelect Count(*)\r\nFROM samples \r\nLEFT JOIN visit ON v_id = s_visit \r\nLEFT JOIN patient ON pt_mrn = v_ptmrn WHERE pt_mrn = '" +
                        EscapeSql(fg_Patients.Rows[row][2].ToString()) + "' ";
                    if (PatientHelper.genericCountQuery(sql) < 1)
                    {
                        setFeedBack("Patient has no samples");
                        return;
                    }

                    selectedMRN = fg_Patients.Rows[row][2].ToString();

                    selectedType = xFindPatientType.Patient;
                    if (SelectionMade != null) SelectionMade(sender, EventArgs.Empty);
                    break;
                // Sample and Any: on a sample grid the click only records MRN and accession and
                // raises no event; on a patient grid it drills down to that patient's samples.
                case xFindPatientType.Sample:
                case xFindPatientType.Any:
                    if (fgType == xFindPatientType.Sample)
                    {
                        selectedMRN = fg_Patients.Rows[row][2].ToString();
                        selectedAccession = fg_Patients.Rows[row][3].ToString();
                        selectedType = xFindPatientType.Sample;
                        break;
                    }

                    // Drill-down: dt is emptied so the first page replaces it, 12 samples are
                    // fetched for the exact MRN, and the scroll mode switches to ByMrn so later
                    // pages follow this MRN. initFGPatients restarts lastdtrow, so all 12 rows are
                    // shown.
                    selectedMRN = fg_Patients.Rows[row][2].ToString();
                    dt = new DataTable();
                    Limits.offset = 0;
                    // Limits is passed as its own source with fInitLimit true, so offset 0 and
                    // limit 12 stay in force, and the query leaves offset at 12.
                    Limits.limit = 12;
                    FindBySampleMrn(selectedMRN, Limits, true, m_Facility);
                    m_SampleScrollType = eSampleScrollType.ByMrn;
                    initFGPatients(xFindPatientType.Sample);
                    fillFGSamples(dt);
                    break;
                case xFindPatientType.None:
                case xFindPatientType.Container: break;
            }
        }

        /// <summary>
        /// Loads the next page once the last grid row is in view. Every Find* call here passes
        /// fInitLimit false, so its ReadLimit argument is ignored and the query continues from the
        /// shared Limits cursor left by the previous search.
        /// </summary>
        private void fg_Patients_AfterScroll(object sender, RangeEventArgs e)
        {
            if (e.NewRange.r2 == fg_Patients.Rows.Count - 1)
            {
                // Patient grid: the next page of patients is queried by MRN or by name, whichever
                // search filled the grid, and appended. Example: a name search fetched rows 0-29,
                // so scrolling to the end fetches rows 30-59.
                if (fgType == xFindPatientType.Patient)
                {
                    List<FindByPatientDvo> Found;
                    switch (searchSetType)
                    {
                        case searchType.Mrn:
                            Found = FindByMrn(tb_MRN.Text, new ReadLimit {offset = 0, limit = 30},
                                false, m_Facility);
                            break;
                        case searchType.Name:
                            Found = FindByPatient(m_Name, new ReadLimit {offset = 0, limit = 30},
                                false, m_Facility);
                            break;
                        default:
                            Found = new List<FindByPatientDvo>();
                            break;
                    }

                    addFGPatientRows(Found);
                    return;
                }

                // Accession paging, skipped when dt came from a container query, which gives it a
                // cont_id column. Fetching 30 while showing 12 lets dt run ahead of the grid.
                // After the first search dt has 30 rows and the grid 12; the first scroll appends
                // rows 30-59 to dt and shows dt rows 12-23.
                if (m_SampleScrollType == eSampleScrollType.BySample
                    && !string.IsNullOrWhiteSpace(tb_Accession.Text)
                    && !dt.Columns.Contains("cont_id"))
                {
                    FindBySample(tb_Accession.Text, new ReadLimit {offset = 0, limit = 30}, false, m_Facility);
                    addFGSampleRow(12);
                    return;
                }

                // Container paging works the same way, driven by the container box.
                if (m_SampleScrollType == eSampleScrollType.BySample
                    && !string.IsNullOrWhiteSpace(tb_Container.Text))
                {
                    FindByContainer(tb_Container.Text, new ReadLimit {offset = 0, limit = 30},
                        false, m_Facility);
                    addFgContainerRow(12);
                    return;
                }

                // Otherwise more samples for selectedMRN are fetched. After a drill-down Limits
                // holds limit 12, so each scroll reads the next 12 rows, e.g. LIMIT 12,12, and
                // shows dt rows 12-23.
                FindBySampleMrn(selectedMRN, new ReadLimit {offset = 0, limit = 30}, false, m_Facility);
                addFGSampleRow(12);
            }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Next page of a name search, built from one joined query that returns every patient
        /// matching m_Name with each visit and sample as a separate row. It uses Limits as it
        /// stands, without resetting it. LIMIT counts joined rows, not patients, so a patient with
        /// three samples takes three rows of the page and may be split across pages.
        /// </summary>
        public List<FindByPatientDvo> FindByPatientNext()
        {
            try
            {
                Status = new DataBaseStatus();
                using (var MySqlClient = new MySqlClientProxy())
                {
                    var PatientModel = new PatientModel();

                    var sql = @"SELECT pt.pt_mrn,pt.pt_lname,pt.pt_fname,pt.pt_mi,pt.pt_dob,pt.pt_sex,
                    v.v_id,
                    s.s_accno, s.s_status, s.s_id
                    FROM patient pt
                    LEFT JOIN visit v ON v.v_ptmrn = pt.pt_mrn
                    LEFT JOIN samples s ON s.s_visit = v.v_id";
                    if (m_Name.Length == 1)
                        sql = sql + " Where pt.pt_lname LIKE '" + EscapeSql(m_Name[0]) + "%'";
                    else
                        sql = sql + " Where pt.pt_lname LIKE '" + EscapeSql(m_Name[0]) + "%' And pt.pt_fname LIKE '" +
                              EscapeSql(m_Name[1]) + "%'";
                    sql += " ORDER BY pt.pt_lname,v.v_id";
                    sql = string.Format("{0} LIMIT {1},{2}", sql, Limits.offset, Limits.limit);

                    Limits.offset += Limits.limit;

                    var dt = MySqlClient.DtQuery(sql);
                    var dv = new DataView(dt);

                    // Distinct patient columns collapse the joined rows to one row per patient
                    // before PatientModel.FindInit builds the result list.
                    var dtPatients =
                        dv.ToTable(true, new[] {"pt_mrn", "pt_lname", "pt_fname", "pt_mi", "pt_dob", "pt_sex"});

                    PatientModel.FindInit(dtPatients);

                    foreach (var itm in PatientModel.lFpDvo)
                    {
                        // Each patient's own joined rows are picked out by MRN and passed to
                        // VisitInit and SampleInit. CopyToDataTable throws
                        // InvalidOperationException if no row matches, and the catch turns that
                        // into an empty result.
                        var dtCopy = dt.AsEnumerable()
                            .Where(row => row.Field<string>("pt_mrn") == itm.pt_mrn)
                            .CopyToDataTable();
                        PatientModel.VisitInit(dtCopy, itm);
                        PatientModel.SampleInit(dtCopy, itm);
                    }

                    return PatientModel.lFpDvo;
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged as critical, recorded in Status and turned into an empty
                // list.
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Critical, "PatientModel-FindByPatientNext", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = @"PatientModel-FindByPatientNext, " + ex.Message;
                return new List<FindByPatientDvo>();
            }
        }

        /// <summary>
        /// Appends one FindSampleDvo per row of dt_ to m_lSampDvo, reading the columns by the names
        /// given here and leaving each orders list empty.
        /// </summary>
        private void InitFindSample(DataTable dt_)
        {
            foreach (DataRow row in dt_.Rows)
            {
                m_lSampDvo.Add(new FindSampleDvo
                {
                    s_id = row.ToInt("s_id", true),
                    mrn = row.ToDbString("pt.mrn"),
                    accession = row.ToDbString("s_accno"),
                    patientName = row.ToDbString("patient"),
                    patientSex = row.ToDbString("pt_sex"),
                    collected = row.ToDbDateTime("pt_dob"),
                    orders = new List<OrderDvo>()
                });
            }
        }

        /// <summary>
        /// Loads a page of samples for one MRN into dt, optionally limited to the patient's
        /// facility, ordered by accession, name and collection time. When dt is empty the page
        /// replaces it. Otherwise its rows are appended by position through ItemArray, so dt must
        /// hold the same column layout, as it does when earlier pages came from this query.
        /// Failures are logged and left in Status.
        /// </summary>
        public void FindBySampleMrn(string mrn, ReadLimit limit_, bool fInitLimit, int? facility)
        {
            try
            {
                Status = new DataBaseStatus();
                using (var mySqlClient = new MySqlClientProxy())
                {
                    var patientModel = new PatientModel();

                    if (fInitLimit)
                    {
                        Limits.limit = limit_.limit;
                        Limits.offset = limit_.offset;
                    }

                    var sql = @"
SELECT 
    s_id, pt_MRN,s_accno, CONCAT(pt_lname,',',pt_fname,' ',pt_mi) AS PatName,
    pt_sex, pt_dob, s_dtcollected 
FROM samples 
LEFT JOIN visit ON v_id = s_visit 
LEFT JOIN patient ON pt_mrn = v_ptmrn 
";
                    // The MRN is matched exactly, unlike the prefix searches run from the boxes.
                    var  where_ = @"
WHERE
    pt_mrn = '" + EscapeSql(mrn) + "'";
                    if (facility.HasValue) where_ = string.Format(@"{0}
AND
    pt_facility = {1}", 
                        where_, 
                        facility);
            
                    where_ = string.Format(@"{0}
ORDER BY s_accno, PatName, s_dtcollected
LIMIT {1},{2}",
                        where_,
                        Limits.offset,
                        Limits.limit);
                    sql = sql + " " + where_;

                    // The offset advances before the query runs, so a page whose query fails is
                    // skipped by the next call.
                    Limits.offset += Limits.limit;

                    if (dt.Rows.Count == 0)
                    {
                        dt = mySqlClient.DtQuery(sql);
                    }
                    else
                    {
                        var dt_ = mySqlClient.DtQuery(sql);
                        foreach (DataRow row in dt_.Rows)
                        {
                            dt.Rows.Add(row.ItemArray);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Critical, "PatientModel-FindByPatient", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = @"PatientModel-FindByPatient, " + ex.Message;
            }
        }

        /// <summary>
        /// Loads a page of containers whose id starts with the given text, each with its sample and
        /// patient, into dt. It replaces dt when empty and appends otherwise, like FindBySampleMrn.
        /// The result has a cont_id column, which AfterScroll uses to tell container results from
        /// accession results.
        /// </summary>
        public void FindByContainer(string container_, ReadLimit limit_, bool fInitLimit, int? facility)
        {
            try
            {
                Status = new DataBaseStatus();
                using (var MySqlClient = new MySqlClientProxy())
                {
                    var PatientModel = new PatientModel();

                    if (fInitLimit)
                    {
                        Limits.limit = limit_.limit;
                        Limits.offset = limit_.offset;
                    }

                    var sql = @"
SELECT
    s.s_id, s.s_accno, c.cont_id, s.s_dtcollected,
    p.pt_mrn,
    CONCAT(p.pt_lname,',',p.pt_fname,' ',p.pt_mi) AS 'PatName',
    p.pt_dob, p.pt_sex 
 FROM container c
 LEFT JOIN samples s ON s.s_id = c.cont_sid
  LEFT JOIN visit v ON v.v_id = s.s_visit
   LEFT JOIN patient p ON p.pt_mrn = v.v_ptmrn
";

                    sql = sql + " Where c.cont_id LIKE '" + EscapeSql(container_) + "%'";
                    // With LEFT JOINs, a container with no linked patient has a null pt_facility,
                    // so the facility filter drops it. Without a facility it is kept, with empty
                    // patient fields.
                    if (facility.HasValue)
                        sql = string.Format(
                            @"{0} AND p.pt_facility = {1}", 
                            sql,
                            facility);
                    sql += " ORDER BY c.cont_id";
                    sql = string.Format("{0} LIMIT {1},{2}", sql, Limits.offset, Limits.limit);

                    Limits.offset += Limits.limit;

                    if (dt.Rows.Count == 0)
                    {
                        this.dt = MySqlClient.DtQuery(sql);
                    }
                    else
                    {
                        var dt_ = MySqlClient.DtQuery(sql);
                        foreach (DataRow row in dt_.Rows)
                        {
                            dt.Rows.Add(row.ItemArray);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Critical, "PatientModel-FindByPatient", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = @"PatientModel-FindByPatient, " + ex.Message;
            }
        }

        /// <summary>
        /// Loads a page of samples whose accession starts with the given text into dt, ordered by
        /// accession. It uses the same replace-or-append rule and the same Limits handling as
        /// FindByContainer.
        /// </summary>
        public void FindBySample(string accno_, ReadLimit limit_, bool fInitLimit, int? facility)
        {
            try
            {
                Status = new DataBaseStatus();
                using (var MySqlClient = new MySqlClientProxy())
                {
                    var PatientModel = new PatientModel();

                    if (fInitLimit)
                    {
                        Limits.limit = limit_.limit;
                        Limits.offset = limit_.offset;
                    }

                    var sql = @"
SELECT
    s.s_id, s.s_accno, s.s_dtcollected,
    p.pt_mrn,
    CONCAT(p.pt_lname,',',p.pt_fname,' ',p.pt_mi) AS 'PatName',
    p.pt_dob, p.pt_sex 
 FROM samples s
 LEFT JOIN visit v ON v.v_id = s.s_visit
 LEFT JOIN patient p ON p.pt_mrn = v.v_ptmrn
";

                    sql = sql + " Where s.s_accno LIKE '" + EscapeSql(accno_) + "%'";

                    if (facility.HasValue)
                        sql = string.Format(
                            @"{0} AND p.pt_facility = {1}", 
                            sql,
                            facility);
                    
                    sql += " ORDER BY s.s_accno";
                    sql = string.Format("{0} LIMIT {1},{2}", sql, Limits.offset, Limits.limit);

                    Limits.offset += Limits.limit;

                    if (dt.Rows.Count == 0)
                        dt = MySqlClient.DtQuery(sql);
                    else
                    {
                        var dt_ = MySqlClient.DtQuery(sql);
                        foreach (DataRow row in dt_.Rows) dt.Rows.Add(row.ItemArray);
                    }
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Critical, "PatientModel-FindByPatient", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = @"PatientModel-FindByPatient, " + ex.Message;
            }
        }


        /// <summary>
        /// Returns one page of patients matching the name parts, each filled with visits and
        /// samples. The page counts patients, because the first query reads only the patient table.
        /// Each patient then costs one more query for visits joined to samples, so a page of 30
        /// means up to 31 queries. Errors give an empty list and a Status of Error.
        /// </summary>
        public List<FindByPatientDvo> FindByPatient(string[] name_, ReadLimit limit_, bool fInitLimit, int? facility)
        {
            try
            {
                Status = new DataBaseStatus();
                using (var MySqlClient = new MySqlClientProxy())
                {
                    // Stored so AfterScroll can fetch later pages for the same name without
                    // re-reading the box.
                    m_Name = name_;
                    var PatientModel = new PatientModel();

                    if (fInitLimit)
                    {
                        Limits.limit = limit_.limit;
                        Limits.offset = limit_.offset;
                    }

                    var sql = @"
SELECT pt.pt_mrn,pt.pt_lname,pt.pt_fname,pt.pt_mi,pt.pt_dob,pt.pt_sex
FROM patient pt";
                    // One part searches by last-name prefix only; two or more add a first-name
                    // prefix from the second part. An empty array fails here and returns an empty
                    // list through the catch.
                    if (m_Name.Length == 1)
                        sql = sql + " Where pt.pt_lname LIKE '" + EscapeSql(m_Name[0]) + "%'";
                    else
                        sql = sql + " Where pt.pt_lname LIKE '" + EscapeSql(m_Name[0]) + @"%'
And pt.pt_fname LIKE '" + EscapeSql(m_Name[1]) + "%'";
                    if (facility.HasValue)
                        sql = string.Format("{0} AND pt_facility = {1}", sql, facility);
                    sql += " ORDER BY pt.pt_lname";
                    sql = string.Format("{0} LIMIT {1},{2}", sql, Limits.offset, Limits.limit);

                    Limits.offset += Limits.limit;

                    var dt = MySqlClient.DtQuery(sql);
                    var dv = new DataView(dt);

                    // A distinct copy of the patient columns feeds PatientModel.FindInit.
                    var dtPatients =
                        dv.ToTable(true, new[] {"pt_mrn", "pt_lname", "pt_fname", "pt_mi", "pt_dob", "pt_sex"});

                    PatientModel.FindInit(dtPatients);

                    foreach (var itm in PatientModel.lFpDvo)
                    {
                        // Visits are matched to the patient by MRN, with each visit's samples LEFT
                        // JOINed, so a visit with no samples still gives one row.
                        var visitSql = @"
SELECT
*
FROM visit v
 LEFT JOIN samples s ON s.s_visit = v.v_id
 WHERE v.v_ptmrn = '" + EscapeSql(itm.pt_mrn) + @"'
 ORDER BY v.v_ptmrn
";
                        var dtVisit = MySqlClient.DtQuery(visitSql);
                        PatientModel.VisitInit(dtVisit, itm);
                        PatientModel.SampleInit(dtVisit, itm);

                    }

                    return PatientModel.lFpDvo;
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Critical, "PatientModel-FindByPatient", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = @"PatientModel-FindByPatient, " + ex.Message;
                return new List<FindByPatientDvo>();
            }
        }
        /// <summary>
        /// Same joined, row-paged query as FindByPatientNext, but filtered on an MRN prefix taken
        /// from m_Name[0]. m_Name is null until a name search has run, and the resulting exception
        /// returns an empty list.
        /// </summary>
        public List<FindByPatientDvo> FindByMrnNext()
        {
            try
            {
                Status = new DataBaseStatus();
                using (var MySqlClient = new MySqlClientProxy())
                {
                    var PatientModel = new PatientModel();

                    var sql = @"SELECT pt.pt_mrn,pt.pt_lname,pt.pt_fname,pt.pt_mi,pt.pt_dob,pt.pt_sex,
                    v.v_id,
                    s.s_accno, s.s_status, s.s_id
                    FROM patient pt
                    LEFT JOIN visit v ON v.v_ptmrn = pt.pt_mrn
                    LEFT JOIN samples s ON s.s_visit = v.v_id
                    Where pt.pt_mrn LIKE '" + EscapeSql(m_Name[0]) + "%'";
                    sql += " ORDER BY pt.pt_lname,v.v_id";
                    sql = string.Format("{0} LIMIT {1},{2}", sql, Limits.offset, Limits.limit);

                    Limits.offset += Limits.limit;

                    var dt = MySqlClient.DtQuery(sql);
                    var dv = new DataView(dt);

                    var dtPatients =
                        dv.ToTable(true, new[] {"pt_mrn", "pt_lname", "pt_fname", "pt_mi", "pt_dob", "pt_sex"});

                    PatientModel.FindInit(dtPatients);

                    foreach (var itm in PatientModel.lFpDvo)
                    {
                        var dtCopy = dt.AsEnumerable()
                            .Where(row => row.Field<string>("pt_mrn") == itm.pt_mrn)
                            .CopyToDataTable();
                        PatientModel.VisitInit(dtCopy, itm);
                        PatientModel.SampleInit(dtCopy, itm);
                    }

                    return PatientModel.lFpDvo;
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Critical, "PatientModel-FindByMrnNext", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = @"PatientModel-FindByMrnNext, " + ex.Message;
                return new List<FindByPatientDvo>();
            }
        }

        /// <summary>
        /// Returns one page of patients whose MRN starts with mrn_, ordered by MRN. Each patient is
        /// filled with visits and samples by a separate query, as in FindByPatient. m_Name is left
        /// as it is.
        /// </summary>
        public List<FindByPatientDvo> FindByMrn(string mrn_, ReadLimit limit_, bool fInitLimit, int? facility)
        {
            try
            {
                Status = new DataBaseStatus();
                using (var MySqlClient = new MySqlClientProxy())
                {
                    var PatientModel = new PatientModel();

                    if (fInitLimit)
                    {
                        Limits.limit = limit_.limit;
                        Limits.offset = limit_.offset;
                    }

                    var sql = @"
SELECT pt.pt_mrn,pt.pt_lname,pt.pt_fname,pt.pt_mi,pt.pt_dob,pt.pt_sex
FROM patient pt";


                    sql = sql + " WHERE pt.pt_mrn LIKE '" + EscapeSql(mrn_) + "%'";
                    if (facility.HasValue)
                        sql = string.Format("{0} AND pt_facility = {1}", sql, facility);
                    sql += " ORDER BY pt.pt_mrn";
                    sql = string.Format("{0} LIMIT {1},{2}", sql, Limits.offset, Limits.limit);

                    Limits.offset += Limits.limit;

                    var dt = MySqlClient.DtQuery(sql);
                    var dv = new DataView(dt);

                    var dtPatients =
                        dv.ToTable(true, new[] {"pt_mrn", "pt_lname", "pt_fname", "pt_mi", "pt_dob", "pt_sex"});

                    PatientModel.FindInit(dtPatients);

                    foreach (var itm in PatientModel.lFpDvo)
                    {
                        var visitSql = @"
SELECT
*
FROM visit v
 LEFT JOIN samples s ON s.s_visit = v.v_id
 WHERE v.v_ptmrn = '" + EscapeSql(itm.pt_mrn) + @"'
 ORDER BY v.v_ptmrn
";
                        var dtVisit = MySqlClient.DtQuery(visitSql);
                        PatientModel.VisitInit(dtVisit, itm);
                        PatientModel.SampleInit(dtVisit, itm);
                    }

                    return PatientModel.lFpDvo;
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Critical, "PatientModel-FindByMrn", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = @"PatientModel-FindByMrn, " + ex.Message;
                return new List<FindByPatientDvo>();
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Designer layout. It wires TextChanged on all four boxes, Enter on the name, MRN and
        /// accession boxes only, and AfterScroll on the grid. The grid's ColumnInfo keeps column 0
        /// hidden.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(xFindPatient));
            tb_Accession = new TextBox();
            label3 = new Label();
            tb_MRN = new TextBox();
            label2 = new Label();
            tb_Name = new TextBox();
            label1 = new Label();
            fg_Patients = new C1FlexGrid();
            lbl_Feedback = new Label();
            label4 = new Label();
            tb_Container = new TextBox();
            lbl_Location = new Label();
            lcb_Locations = new LocationComboBoxEx();
            ((ISupportInitialize) fg_Patients).BeginInit();
            SuspendLayout();
            // 
            // tb_Accession
            // 
            tb_Accession.Location = new Point(204, 55);
            tb_Accession.Name = "tb_Accession";
            tb_Accession.Size = new Size(100, 20);
            tb_Accession.TabIndex = 2;
            tb_Accession.TextChanged += tb_Accession_TextChanged;
            tb_Accession.Enter += tb_Enter;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new Font("Verdana", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label3.ForeColor = SystemColors.ActiveCaptionText;
            label3.Location = new Point(17, 57);
            label3.Name = "label3";
            label3.Size = new Size(168, 14);
            label3.TabIndex = 25;
            label3.Text = "Lab (Accession) number";
            // 
            // tb_MRN
            // 
            tb_MRN.Location = new Point(204, 29);
            tb_MRN.Name = "tb_MRN";
            tb_MRN.Size = new Size(128, 20);
            tb_MRN.TabIndex = 1;
            tb_MRN.TextChanged += tb_MRN_TextChanged;
            tb_MRN.Enter += tb_Enter;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new Font("Verdana", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label2.ForeColor = SystemColors.ActiveCaptionText;
            label2.Location = new Point(97, 31);
            label2.Name = "label2";
            label2.Size = new Size(88, 14);
            label2.TabIndex = 23;
            label2.Text = "Patient MRN";
            // 
            // tb_Name
            // 
            tb_Name.Location = new Point(204, 3);
            tb_Name.Name = "tb_Name";
            tb_Name.Size = new Size(430, 20);
            tb_Name.TabIndex = 0;
            tb_Name.TextChanged += tb_Name_TextChanged;
            tb_Name.Enter += tb_Enter;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new Font("Verdana", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label1.ForeColor = SystemColors.ActiveCaptionText;
            label1.Location = new Point(1, 6);
            label1.Name = "label1";
            label1.Size = new Size(184, 14);
            label1.TabIndex = 21;
            label1.Text = "Patient Name (Last , First)";
            // 
            // fg_Patients
            // 
            fg_Patients.BackColor = Color.Transparent;
            fg_Patients.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            fg_Patients.Font = new Font("Microsoft Sans Serif", 8.25F);
            fg_Patients.HighLight = HighLightEnum.Never;
            fg_Patients.Location = new Point(3, 81);
            fg_Patients.Name = "fg_Patients";
            fg_Patients.Rows.DefaultSize = 19;
            fg_Patients.Size = new Size(879, 216);
            fg_Patients.StyleInfo = resources.GetString("fg_Patients.StyleInfo");
            fg_Patients.TabIndex = 27;
            fg_Patients.AfterScroll += fg_Patients_AfterScroll;
            // 
            // lbl_Feedback
            // 
            lbl_Feedback.AutoSize = true;
            lbl_Feedback.Location = new Point(358, 58);
            lbl_Feedback.Name = "lbl_Feedback";
            lbl_Feedback.Size = new Size(35, 13);
            lbl_Feedback.TabIndex = 28;
            lbl_Feedback.Text = "label4";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new Font("Verdana", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label4.ForeColor = SystemColors.ActiveCaptionText;
            label4.Location = new Point(399, 57);
            label4.Name = "label4";
            label4.Size = new Size(91, 14);
            label4.TabIndex = 29;
            label4.Text = "Container ID";
            // 
            // tb_Container
            // 
            tb_Container.Location = new Point(496, 55);
            tb_Container.Name = "tb_Container";
            tb_Container.Size = new Size(169, 20);
            tb_Container.TabIndex = 30;
            tb_Container.TextChanged += tb_Container_TextChanged;
            // 
            // lbl_Location
            // 
            lbl_Location.AutoSize = true;
            lbl_Location.Font = new Font("Verdana", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lbl_Location.ForeColor = SystemColors.ActiveCaptionText;
            lbl_Location.Location = new Point(422, 31);
            lbl_Location.Name = "lbl_Location";
            lbl_Location.Size = new Size(68, 14);
            lbl_Location.TabIndex = 32;
            lbl_Location.Text = "Location:";
            // 
            // lcb_Locations
            // 
            lcb_Locations.CodeWidth = 0;
            lcb_Locations.DisplayMember = "Text";
            lcb_Locations.DrawMode = DrawMode.OwnerDrawFixed;
            lcb_Locations.FacilityColumn = null;
            lcb_Locations.FacilityId = null;
            lcb_Locations.FormattingEnabled = true;
            lcb_Locations.ItemHeight = 14;
            lcb_Locations.Location = new Point(496, 29);
            lcb_Locations.Name = "lcb_Locations";
            lcb_Locations.NameWidth = 0;
            lcb_Locations.Opts = (List<int>) resources.GetObject("lcb_Locations.Opts");
            lcb_Locations.SelectedObject = null;
            lcb_Locations.SelectedRow = null;
            lcb_Locations.Size = new Size(284, 20);
            lcb_Locations.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            lcb_Locations.TabIndex = 33;
            // 
            // xFindPatient
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Control;
            Controls.Add(lcb_Locations);
            Controls.Add(lbl_Location);
            Controls.Add(tb_Container);
            Controls.Add(label4);
            Controls.Add(label1);
            Controls.Add(lbl_Feedback);
            Controls.Add(fg_Patients);
            Controls.Add(tb_Accession);
            Controls.Add(label3);
            Controls.Add(tb_MRN);
            Controls.Add(label2);
            Controls.Add(tb_Name);
            ForeColor = SystemColors.Control;
            Name = "xFindPatient";
            Size = new Size(890, 326);
            ((ISupportInitialize) fg_Patients).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
