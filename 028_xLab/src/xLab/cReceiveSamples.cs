using CommonControls;
using CommonLib;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using C1.Win.C1FlexGrid;
using MySql.Data.MySqlClient;
using Reporting;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using prineTia.Framework;
using xLab;
using xWidgets;
using xLabShared;
using static prineTia.Framework.ObjectExtensions;
using static prineTia.Framework.DateTimeExtensions;
using static CommonLib.GroupBoxExtensions;

namespace xLab {
    public partial class cReceiveSamples : System.Windows.Forms.UserControl, IControlInit, IProvideLoggerContext {
        private Logger m_log;
        /// <summary>
        /// Parameter set read under "logger" in InitControl; MaxLogLevel reads its BatchOutput
        /// entry from here, so it stays null until InitControl runs.
        /// </summary>
        private xParamDictionary m_params;
        private ParamSysHelper psh;
        private PatientHelper ph;
        private DateTimeHandler dth;
        private xDeviceHelper dh;
        private HostHelper hh;
        private Parms m_dtParams;
        /// <summary>
        /// Output device chosen through tb_currentPrinter in InitControl; Print sends the report
        /// only when its type is not INVALID.
        /// </summary>
        private OutPutDevice outputdevice;

        private xLabShared.GlobalData globalData = xLabShared.GlobalData.Instance;
        private xLabShared.SysParms sysparms = xLabShared.SysParms.Instance;

        /// <summary>
        /// Rebuilt by each SetFgCollect over dsSamples; its "samples" view carries fgFilter and is
        /// what fg_Collect is bound to, so fg_Collect rows are the filtered subset of dtSamples.
        /// </summary>
        private DataViewManager dvm = null;
        /// <summary>
        /// Holds dtSamples as its only table, named "samples"; FillFG_Samples removes and re-adds
        /// it on every reload.
        /// </summary>
        private DataSet dsSamples = null;
        /// <summary>
        /// Schema is built once in InitControl: the visible text columns plus hidden working
        /// columns (Receive, Missing, dates, user IDs, OrderLocation) that carry the receipt data
        /// until Save.
        /// </summary>
        private DataTable dtSamples = null;
        /// <summary>
        /// Index of the fg_Collect row the user last clicked, or -1 when none; the by-user and
        /// location combo handlers write only into this row.
        /// </summary>
        private int m_CollectCurrentRow = -1;

        /// <summary>
        /// Row styles that highlight the clicked row; both are created on fg_Collect's style
        /// collection in InitControl.
        /// </summary>
        private CellStyle csSelected = null;
        private CellStyle csNotSelected = null;
        /// <summary>
        /// Date and time patterns built in InitControl from system parameters and passed to every
        /// date formatting call here.
        /// </summary>
        private System.Globalization.DateTimeFormatInfo m_DateTimeInfo = new System.Globalization.DateTimeFormatInfo();

        /// <summary>
        /// True while InitControl fills cb_xClients, so Cb_xClients_SelectedIndexChanged does
        /// nothing until setup ends.
        /// </summary>
        private bool m_initialize = true;
        /// <summary>
        /// DataView RowFilter for fg_Collect: empty shows every site, otherwise it has the form
        /// Site = 'device name'.
        /// </summary>
        private string fgFilter = " ";
        /// <summary>
        /// Full Sample objects, one read per result row of the last query; Save edits these and
        /// writes the ones marked UPDATE.
        /// </summary>
        private List<xLabShared.Sample> sampleList = null;
        /// <summary>
        /// All container definitions, read in InitControl; AddOrInsertSplTests looks up a
        /// container's code here by name.
        /// </summary>
        private List<xLabShared.CONTAINERS> containerList = null;
        /// <summary>
        /// Containers recorded by MissingOrder during a Save; reset on each FillFG_Samples.
        /// </summary>
        private List<MissingContainers> missingContainerList = null;
        public cReceiveSamples() {
            InitializeComponent();
        }
        /// <summary>
        /// The steps below run in order because FillFG_Samples needs the device combo selection and
        /// the date format already set, and the combo handlers are attached only after their
        /// initial selection.
        /// </summary>
        public void InitControl() {
            MenuColors.SetScreenToolStrip(menuStrip1);
            this.BackColor = System.Drawing.Color.Transparent;

            m_log = new Logger(this);
            psh = new ParamSysHelper();
            m_params = psh.readParamSys("logger");
            
            ph = new PatientHelper();
            dth = new DateTimeHandler();
            hh = new HostHelper();
            dh = new xDeviceHelper();

            UserHelper uh = new UserHelper();
            ABList<xLabShared.User> users = uh.readUsersAll(); 


            m_DateTimeInfo.ShortTimePattern =  dth.getTimeFormat(false);

            m_dtParams = sysparms.getParms(sysparms.SYSdateformat);

            String pattern = m_dtParams.sys_string.Get();

            // Falls back to MM/dd/yyyy when no date format is stored; the time pattern from
            // DateTimeHandler is appended, so a time pattern of HH:mm would give "MM/dd/yyyy
            // HH:mm" for all three date boxes.
            if (pattern == string.Empty || pattern.Equals(System.DBNull.Value)) {
                pattern = "MM/dd/yyyy";
            }
            
            m_DateTimeInfo.ShortDatePattern = pattern; 

            dt_Collected.DateTimeFormat = pattern + " " + m_DateTimeInfo.ShortTimePattern;
            dt_Collected.FormatInfo = m_DateTimeInfo;

            dt_Ordered.DateTimeFormat = pattern + " " + m_DateTimeInfo.ShortTimePattern;
            dt_Ordered.FormatInfo = m_DateTimeInfo;

            dt_Received.DateTimeFormat = pattern + " " + m_DateTimeInfo.ShortTimePattern;
            dt_Received.FormatInfo = m_DateTimeInfo;

            String displayMember = string.Empty;
            xParamDictionary lookupParams = psh.readParamSys("lookup_params");
            // The locationby lookup parameter chooses whether the location combo shows codes (the
            // default) or names; the drop-down always lists both columns.
            if (lookupParams.ParamString("locationby", "code") == "name") {
                displayMember = "Name";
            } else {
                displayMember = "Code";
            }

            BindingSource bs_Locations = FillLocations();
            lcb_Oloc.DataSource = bs_Locations;
            lcb_Oloc.DisplayMember = displayMember;
            lcb_Oloc.DropDownColumns = "Code,Name";
            lcb_Oloc.DropDownColumnsHeaders = "Code\r\nName";
            // Starts with no location, and the handler is attached only after this reset, so
            // nothing is written to a grid row until the user picks one.
            lcb_Oloc.SelectedIndex = -1;
            lcb_Oloc.SelectedIndexChanged += Lcb_Oloc_SelectedIndexChanged;


            // One user table (UID, ucode, name) feeds all three by-user combos.
            String sql = "Select UID, ucode, CONCAT(UFname,' ',ULname) as name from Users";
            DataTable dt = ph.genericDtQuery(sql);
            setupBy(mcb_Collected, dt);
            mcb_Collected.SelectedIndexChanged += Mcb_Collected_SelectedIndexChanged;
            // Each combo gets its own copy because WinForms controls bound to the same table in
            // one BindingContext share a current position, so choosing a user in one combo would
            // move the others.
            DataTable dt2 = dt.Copy();
            setupBy(mcb_Received, dt2);
            mcb_Received.SelectedIndexChanged += Mcb_Received_SelectedIndexChanged;
            DataTable dt3 = dt.Copy();
            setupBy(mcb_Ordered, dt3);
            mcb_Ordered.SelectedIndexChanged += Mcb_Ordered_SelectedIndexChanged;

           
           
            // Only sample-client devices are listed as sites; two entries without an ID are then
            // put in front, giving the order All, xLab, then the devices.
            List<kvDeviceType> deviceTypes = new List<kvDeviceType>() { kvDeviceType.SAMPLE_CLIENT, kvDeviceType.SAMPLE_CLIENT_RETURN };
            List<xDevice> devices = dh.ReadDevices(deviceTypes);
            xDevice d = new xDevice { dev_Name = "xLab" };
            devices.Insert(0, d);
            d = new xDevice { dev_Name = "All" };
            devices.Insert(0, d);
            m_initialize = true;
            cb_xClients.DataSource = devices;
            cb_xClients.DisplayMember = "dev_name";
            cb_xClients.ValueMember = "dev_ID";
            // When no client devices exist the list holds just All and xLab, so xLab is
            // preselected; otherwise All is.
            if (devices.Count == 2) {
                cb_xClients.SelectedIndex = 1; 
            } else { 
                cb_xClients.SelectedIndex = 0; 
            }
            cb_xClients.SelectedIndexChanged += Cb_xClients_SelectedIndexChanged; 


            fgFilter = " ";
            // These column names are what the grid, the filter strings ("Site", "Container") and
            // the write-back code look up by name, so renaming one means changing every lookup.
            dtSamples = new DataTable("samples");
            dtSamples.Columns.Add("s_id", typeof(int));
            dtSamples.Columns.Add("Patient", typeof(string));
            dtSamples.Columns.Add("Sex", typeof(string));
            dtSamples.Columns.Add("DOB", typeof(string));
            dtSamples.Columns.Add("Accession", typeof(string));
            dtSamples.Columns.Add("Site ID", typeof(string));
            dtSamples.Columns.Add("Container", typeof(string));
            dtSamples.Columns.Add("Site", typeof(string));
            dtSamples.Columns.Add("Host Sample", typeof(string));
            dtSamples.Columns.Add("Receive", typeof(bool));
            dtSamples.Columns.Add("Missing", typeof(bool));
            dtSamples.Columns.Add("Order", typeof(int));
            dtSamples.Columns.Add("ContainerId", typeof(int));
            dtSamples.Columns.Add("ReceivedDt", typeof(DateTime));
            dtSamples.Columns.Add("ReceivedBy", typeof(int));
            dtSamples.Columns.Add("CollectedDt", typeof(DateTime));
            dtSamples.Columns.Add("CollectedBy", typeof(int));
            dtSamples.Columns.Add("OrderedDt", typeof(DateTime));
            dtSamples.Columns.Add("OrderedBy", typeof(int));
            dtSamples.Columns.Add("OrderLocation", typeof(int));
            dtSamples.Columns.Add("Status", typeof(string));

            csSelected = fg_Collect.Styles.Add("Selected");
            csSelected.BackColor = Color.Blue;
            csSelected.ForeColor = Color.White;
            csSelected.Font = new Font(this.Font, FontStyle.Bold);

            csNotSelected = fg_Collect.Styles.Add("NotSelected");
            csNotSelected.BackColor = Color.White;
            csNotSelected.ForeColor = Color.Black;
            csNotSelected.Font = new Font(this.Font, FontStyle.Regular);
            
            // The entry panel stays hidden until a row click or an ID lookup selects containers.
            gb_DatesAndBy.Visible = false;
            sampleList = new List<xLabShared.Sample>();
            dsSamples = new DataSet();
            // The first load needs cb_xClients already selected, because FillFG_Samples casts its
            // SelectedItem to xDevice.
            FillFG_Samples();

            OutPutDeviceHelper oph = new OutPutDeviceHelper();
            this.outputdevice = oph.initOutPutDevice(tb_currentPrinter);

            ContainerHelper ch = new ContainerHelper();
            containerList = ch.ReadAllContainers();

            ckb_AutoAccept.Checked = false;
            // Clearing the ID box raises TextChanged, which hides the not-found label.
            tb_SiteID.Text = string.Empty;
            m_initialize = false;

        }

        /// <summary>
        /// Copies the chosen location's ID into the clicked grid row's hidden OrderLocation column;
        /// Save later compares it with the sample's stored order location.
        /// </summary>
        private void Lcb_Oloc_SelectedIndexChanged(object sender, EventArgs e) {
            if (m_CollectCurrentRow != -1 && lcb_Oloc.SelectedIndex != -1) {
                fg_Collect.Rows[m_CollectCurrentRow]["OrderLocation"] = lcb_Oloc.SelectedRow["ID"].OtoInt();
            }
        }
        /// <summary>
        /// Each by-user combo writes its UID into the matching hidden column of the clicked row; -1
        /// for either the row or the selection leaves the grid untouched, and MarkAsReceived
        /// overwrites these columns again for received rows.
        /// </summary>
        private void Mcb_Ordered_SelectedIndexChanged(object sender, EventArgs e) {
            if (m_CollectCurrentRow != -1 && mcb_Ordered.SelectedIndex != -1) {
                fg_Collect.Rows[m_CollectCurrentRow]["OrderedBy"] = mcb_Ordered.SelectedValue;
            }
        }
        /// <summary>
        /// ReceivedBy is copied at Save into the sample's s_byreceived by CollectOrder.
        /// </summary>
        private void Mcb_Received_SelectedIndexChanged(object sender, EventArgs e) {
            if (m_CollectCurrentRow != -1 && mcb_Received.SelectedIndex != -1) {
                fg_Collect.Rows[m_CollectCurrentRow]["ReceivedBy"] = mcb_Received.SelectedValue;
            }
        }

        /// <summary>
        /// CollectedBy feeds both each collected order's o_collectedby and the sample's
        /// s_bycollected at Save.
        /// </summary>
        private void Mcb_Collected_SelectedIndexChanged(object sender, EventArgs e) {
            if (m_CollectCurrentRow != -1 && mcb_Collected.SelectedIndex != -1) {
                fg_Collect.Rows[m_CollectCurrentRow]["CollectedBy"] = mcb_Collected.SelectedValue;
            }
        }

        /// <summary>
        /// Copies every location into the typed dsLocations table as ID, code and name, and returns
        /// a BindingSource over that table; Lcb_Oloc_SelectedIndexChanged later reads the ID column
        /// of the selected row.
        /// </summary>
        private BindingSource FillLocations() {
            LocationsHelper lh = new LocationsHelper();
            BindingSource bs = new BindingSource();
            dsLocations dsl = new dsLocations();
            DataTable dtLocations = dsl.Tables["Locations"];
            bs.DataSource = dsl;
            bs.DataMember = dtLocations.TableName;
            ABList<xLabShared.LOCATIONS> locations = lh.readLocationsAll();
            foreach (LOCATIONS location in locations)
            {
                dtLocations.Rows.Add(location.LocationId, location.LocationCode, location.LocationName);
            }
            return bs;
        }

        /// <summary>
        /// Binds a by-user combo so it shows the user's name but returns UID as SelectedValue;
        /// width 0 hides the UID column, leaving ucode and name at 40 and 150.
        /// </summary>
        private void setupBy(MultiColumnComboBox cb, DataTable dt) {
            cb.DataSource = dt;
            cb.DisplayMember = "name";
            cb.ValueMember = "UID";
            cb.AutoComplete = true;
            cb.AutoDropdown = true;
            cb.Text = "";
            cb.ColumnWidths = "0;40;150";
            // Starting at -1 means HasErrorDateBy flags the combo until a user is chosen or
            // SetGbDateAndBy fills it.
            cb.SelectedIndex = -1;
        }

        private void Gcb_Ordered_SelectedIndexChanged(object sender, EventArgs e) {


        }
        private void Gcb_Collected_SelectedIndexChanged(object sender, EventArgs e) {


        }

        /// <summary>
        /// Reloads everything from the database: one result row per cup (GROUP BY c.cup_id) for
        /// cups still at status 'O', joined out to sample, patient, container, location and sending
        /// host. Receive or Missing marks not yet saved are lost, since every row starts with both
        /// false.
        /// </summary>
        private void FillFG_Samples() {
            this.Cursor = Cursors.WaitCursor;
            missingContainerList = new List<MissingContainers>();
            String query = @"SELECT s.s_id, s.s_accno AS 'Accession', s.s_placersample,
s.s_dtordered AS 'OrderedDt', s.s_byordered AS 'OrderedBy', s.s_orderlocation AS 'OrderLocation',
c.cup_id AS 'CupId', c.cup_status,
CONCAT(pt_lname,',', pt_fname,' ',pt_mi) AS 'Patient', pt_sex AS 'Sex', p.pt_dob,
o.o_id AS 'Order',
cs.cs_name AS 'Container', 
cc.cont_dtcollected AS 'CollectedDt', 
cc.cont_bycollected AS 'CollectedBy',
cc.cont_dtReceived AS  'ReceivedDt',
cc.cont_byReceived AS 'ReceivedBy',
o.o_containerid AS 'ContainerId',
d.dev_name AS 'Host', h.host_id
FROM ctests ct
LEFT JOIN orders o ON o.o_id = ct.ct_oid
LEFT JOIN teststatic ts ON ts.ts_id = o.o_testid
LEFT JOIN cups c ON c.cup_idx = ct.ct_cup
LEFT JOIN samples s ON s_id = c.cup_sid
LEFT JOIN visit v ON v.v_id = s.s_visit 
LEFT JOIN patient p ON p.pt_mrn = v.v_ptmrn
LEFT JOIN locations l ON l.loc_id = s.s_orderlocation
LEFT JOIN container cc ON cc.cont_idx = o.o_containerid
LEFT JOIN containerstatic cs ON cs.cs_id = cc.cont_contid
LEFT JOIN `hosts` h ON h.host_id = s.s_hostid
LEFT JOIN devices d ON d.dev_id = h.host_devid
WHERE c.cup_status = 'O' 
GROUP BY c.cup_id";
            // The filter is rebuilt from the site combo, with "All" clearing it; the site name is
            // matched against the Site column, which holds the host device name or xLab.
            xDevice d;
            d = (xDevice)cb_xClients.SelectedItem;
            if (d.dev_Name == "All") {
                this.fgFilter = string.Empty;
            } else {
                this.fgFilter = "Site = '" + d.dev_Name + "'";
            }
            
            
            DataTable dt = ph.genericDtQuery(query);
            // dtSamples is cleared rather than replaced, so the same table object stays in the
            // DataSet and behind the grid.
            dtSamples.Clear();
            sampleList.Clear();
            foreach (DataRow dr in dt.Rows) {
                DataRow row = dtSamples.NewRow();
                row["s_id"] = dr["s_id"];
                row["Patient"] = dr["Patient"].ToString();
                row["Sex"] = dr["Sex"].ToString();
                row["DOB"] = dr["pt_dob"].OToStringXLabDate(m_DateTimeInfo);
                row["Accession"] = dr["Accession"].ToString();
                row["Site ID"] = dr["host_id"].ToString();
                row["Container"] = dr["Container"].ToString();
                // Samples with no sending host get the site name xLab, which matches the second
                // entry of cb_xClients so the xLab filter finds them.
                if (string.IsNullOrWhiteSpace(dr["Host"].ToString())) {
                    row["Site"] = "xLab";
                } else {
                    row["Site"] = dr["Host"].ToString();
                }
                row["OrderLocation"] = prineTia.Framework.DataRowExtensions.ToInt(dr, "OrderLocation", false);
                row["Host Sample"] = dr["s_placersample"].ToString();
                row["Receive"] = false;
                row["Missing"] = false;
                row["Order"] = dr["Order"];
                row["ContainerId"] = dr["ContainerId"];
                // Later code casts these date cells straight to DateTime and treats
                // DateTime.MinValue as no date entered.
                row["CollectedDt"] = prineTia.Framework.DataRowExtensions.ToDbDateTime(dr, "CollectedDt");
                row["CollectedBy"] = prineTia.Framework.DataRowExtensions.ToInt(dr, "CollectedBy", false);
                row["ReceivedDt"] = prineTia.Framework.DataRowExtensions.ToDbDateTime(dr, "ReceivedDt");
                row["ReceivedBy"] = prineTia.Framework.DataRowExtensions.ToInt(dr, "ReceivedBy", false);
                row["OrderedDt"] = prineTia.Framework.DataRowExtensions.ToDbDateTime(dr, "OrderedDt");
                row["OrderedBy"] = prineTia.Framework.DataRowExtensions.ToInt(dr, "OrderedBy", false);
                row["Status"] = string.Empty;
                dtSamples.Rows.Add(row);
                // One full Sample with its orders is read per result row; these are the objects
                // Save edits and writes.
                sampleList.Add(ph.ReadAllSampleData((int)dr["s_id"]));
            }
            // A DataTable can belong to only one DataSet and dtSamples was added on the previous
            // load, so the old "samples" entry is removed before adding it again; on the first
            // load the collection is empty.
            if (dsSamples.Tables.Count != 0) { 
                dsSamples.Tables.Remove("samples");
            }
            dsSamples.Tables.Add(dtSamples);
            this.Cursor = Cursors.Default;
            SetFgCollect();
        }

        /// <summary>
        /// Sorting or filtering moves rows, so a stored m_CollectCurrentRow would point at a
        /// different record; both handlers drop the selection instead.
        /// </summary>
        private void Fg_Collect_AfterFilter(object sender, EventArgs e) {
            ClearStyles();
        }

        private void Fg_Collect_AfterSort(object sender, SortColEventArgs e) {
            ClearStyles();
        }

        /// <summary>
        /// Resets every data row (row 0 is the header) to the plain style, hides the entry panel
        /// and forgets the clicked row.
        /// </summary>
        private void ClearStyles() {
            for (int row = 1; row < fg_Collect.Rows.Count; row++) {
                fg_Collect.Rows[row].Style = csNotSelected;
            }
            gb_DatesAndBy.Visible = false;
            m_CollectCurrentRow = -1;
        }

        /// <summary>
        /// Rebinds fg_Collect to a fresh filtered view of dsSamples, hides the working columns and
        /// refreshes the container counts.
        /// </summary>
        private void SetFgCollect() {
            // Handlers are removed first so the rebinding cannot call them, and re-adding them
            // afterwards leaves each subscribed exactly once however many times this runs.
            fg_Collect.MouseUp -= Fg_Collect_MouseUp;
            fg_Collect.AfterSort -= Fg_Collect_AfterSort;
            fg_Collect.AfterFilter -= Fg_Collect_AfterFilter;

            dvm = new DataViewManager(dsSamples);
            dvm.DataViewSettings["samples"].RowFilter = fgFilter;
            fg_Collect.AutoResize = true;
            fg_Collect.SetDataBinding(dvm, "samples");
            // These columns stay in dtSamples for lookup and write-back but are hidden; Receive
            // and Missing are hidden too, so marking goes through fg_ConCollect.
            fg_Collect.Cols["s_id"].Visible = false;
            fg_Collect.Cols["Order"].Visible = false;
            fg_Collect.Cols["Site ID"].Visible = false;
            fg_Collect.Cols["Receive"].Visible = false;
            fg_Collect.Cols["Missing"].Visible = false;
            fg_Collect.Cols["ContainerId"].Visible = false;
            fg_Collect.Cols["CollectedDt"].Visible = false;
            fg_Collect.Cols["CollectedBy"].Visible = false;
            fg_Collect.Cols["ReceivedDt"].Visible = false;
            fg_Collect.Cols["ReceivedBy"].Visible = false;
            fg_Collect.Cols["OrderedDt"].Visible = false;
            fg_Collect.Cols["OrderedBy"].Visible = false;
            fg_Collect.Cols["OrderLocation"].Visible = false;
            fg_Collect.Cols["Status"].AllowEditing = false;


            fg_Collect.MouseUp += Fg_Collect_MouseUp;
            fg_Collect.AfterSort += Fg_Collect_AfterSort;
            fg_Collect.AfterFilter += Fg_Collect_AfterFilter;

            fg_Collect.AutoSizeCols();
            fg_Collect.ExtendLastCol = true;

            // Row indexes from the old binding no longer apply, so the selection is cleared.
            ClearStyles();
            // Container counts depend on which rows the new filter left in fg_Collect, so they are
            // recounted after binding.
            FillFg_ContainerList();
        }

        /// <summary>
        /// Highlights the clicked row and gathers every grid row sharing its entity sample ID, or
        /// its accession when it has none, into fg_ConCollect; MouseRow is -1 outside the cells and
        /// 0 on the header, and both are ignored.
        /// </summary>
        private void Fg_Collect_MouseUp(object sender, MouseEventArgs e) {
            int row = fg_Collect.MouseRow;
            if (row < 1) return;
            if (m_CollectCurrentRow != -1) {
                fg_Collect.Rows[m_CollectCurrentRow].Style = csNotSelected;
            }

            m_CollectCurrentRow = row;
            fg_Collect.Rows[m_CollectCurrentRow].Style = csSelected;

            fg_Collect.AutoSizeCols();

            tb_SiteID.Text = string.Empty;
            
            if (string.IsNullOrWhiteSpace(fg_Collect.Rows[m_CollectCurrentRow]["Host Sample"].OtoString())) {
                ByAccession(fg_Collect.Rows[m_CollectCurrentRow]["Accession"].OtoString());
            } else {
                BySiteId(fg_Collect.Rows[m_CollectCurrentRow]["Host Sample"].OtoString());
            }
        }

        /// <summary>
        /// Recounts, per container type, how many rows of the filtered grid use it. Example: with
        /// one site selected and three dtSamples rows for a container, two of whose s_id values
        /// appear in fg_Collect, that container lists 2 and the total gains 2.
        /// </summary>
        private void FillFg_ContainerList() {
            // Rows.Count = 1 drops the previous counts; row 0 and column 0 are hidden, so only the
            // Container and Count columns show.
            fg_ContainerList.Cols.Count = 3;
            fg_ContainerList.Rows.Count = 1;
            fg_ContainerList.Cols[1].Name = "Container";
            fg_ContainerList.Cols[2].Name = "Count";
            fg_ContainerList.Cols[0].Visible = false;
            fg_ContainerList.Rows[0].Visible = false;

            ContainerHelper ch = new ContainerHelper();
            ABList<xLabShared.CONTAINERS> containers = ch.readContainersAll();
            List<xLabShared.CONTAINERS> list = containers.AsEnumerable().ToList();
            int totalContainersToReceive = 0;
            foreach (xLabShared.CONTAINERS container in list) {
                string filter = "Container = '" + container.cs_name.Get() + "'";
               
                DataRow[] rows = dtSamples.Select(filter);
                if (rows.Length != 0) {

                    int cnt = 0;
                    foreach (DataRow row in rows) {
                        // dtSamples is unfiltered, so a row counts only when its s_id is found
                        // among fg_Collect rows from row 1 on; FindRow gives -1 when it is absent.
                        int fgrow = fg_Collect.FindRow((int)row["s_id"], 1, fg_Collect.Cols.IndexOf("s_id"), false);
                        if (fgrow > 0) {
                            cnt += 1;
                            totalContainersToReceive += 1;
                        }
                    }
                    AddContainer(container.cs_name.Get(), cnt);
                }
            }
            tb_TotalContainers.Text = totalContainersToReceive.ToString();
            xDevice d = (xDevice)cb_xClients.SelectedItem;
            if (d.dev_Name == "All") {
                tb_ContainersFor.Text = "All Sites";
            } else {
                tb_ContainersFor.Text = d.dev_Name;
            }
                fg_ContainerList.AutoSizeCols();
        }

        /// <summary>
        /// Appends one container and its count to fg_ContainerList; zero counts are skipped so
        /// types with no visible rows do not appear.
        /// </summary>
        private void AddContainer(string tube, int count) {
            if (count == 0) return;
            fg_ContainerList.Rows.Add();
            fg_ContainerList.Rows[fg_ContainerList.Rows.Count - 1]["Container"] = tube;
            fg_ContainerList.Rows[fg_ContainerList.Rows.Count - 1]["Count"] = count;
        }

        /// <summary>
        /// For the Receive column the panel is always rebuilt and shown for that one row, and when
        /// the box is now checked Missing is cleared as well. For the Missing column, checking it
        /// clears Receive and hides the panel.
        /// </summary>
        private void Fg_Collect_CellChecked(object sender, RowColEventArgs e) {
            if (e.Col == fg_Collect.Cols.IndexOf("Receive")) {
                List<int> collectFgRows = new List<int> { e.Row };
                SetUpFgContCollect(collectFgRows);
                if ((bool)fg_Collect.Rows[e.Row][e.Col]) {
                    fg_Collect.Rows[e.Row]["Missing"] = false;
                    SetGbDateAndBy(e.Row);
                    gb_DatesAndBy.Visible = true;
                }
            } else if (e.Col == fg_Collect.Cols.IndexOf("Missing")) {
                if ((bool)fg_Collect.Rows[e.Row][e.Col]) {
                    fg_Collect.Rows[e.Row]["Receive"] = false;
                    gb_DatesAndBy.Visible = false;
                }
            }
        }

        /// <summary>
        /// Loads the entry panel from a fg_Collect row: collected and ordered dates and users come
        /// from the row when present, while received always defaults to now and the logged-in user
        /// in globalData.mUID.
        /// </summary>
        private void SetGbDateAndBy(int row) {
            // Row 0 is the header row and holds no data.
            if (row == 0) return;
            // DateTime.MinValue means no stored date; the box and user are then left empty so
            // HasErrorDateBy requires them.
            if ((DateTime)fg_Collect.Rows[row]["CollectedDt"] == DateTime.MinValue) {
                mcb_Collected.SelectedIndex = -1;
                dt_Collected.Text = string.Empty;
            } else {
                dt_Collected.Datetime = (DateTime)fg_Collect.Rows[row]["CollectedDt"];
                dt_Collected.Text = ((DateTime)fg_Collect.Rows[row]["CollectedDt"]).OToStringXlabDateTime(m_DateTimeInfo);
                // A user ID below 1 is taken as none.
                if (fg_Collect.Rows[row]["CollectedBy"].OtoInt() < 1) {
                    mcb_Collected.SelectedIndex = -1;
                } else {
                    mcb_Collected.SelectedValue = fg_Collect.Rows[row]["CollectedBy"].OtoInt();
                }
            }
            dt_Received.Datetime = DateTime.Now;
            dt_Received.Text = DateTime.Now.ToDateTime(m_DateTimeInfo);
            int uid = globalData.mUID;
            mcb_Received.SelectedValue = uid;
            if ((DateTime)fg_Collect.Rows[row]["OrderedDt"] == DateTime.MinValue) {
                dt_Ordered.Text = string.Empty;
                mcb_Ordered.SelectedIndex = -1;
            } else {
                dt_Ordered.Datetime = (DateTime)fg_Collect.Rows[row]["OrderedDt"];
                dt_Ordered.Text = ((DateTime)fg_Collect.Rows[row]["OrderedDt"]).OToStringXlabDateTime(m_DateTimeInfo);
                if (fg_Collect.Rows[row]["OrderedBy"].OtoInt() < 1) {
                    mcb_Ordered.SelectedIndex = -1;
                } else {
                    mcb_Ordered.SelectedValue = fg_Collect.Rows[row]["OrderedBy"].OtoInt();
                }
            }
            // A negative OrderLocation clears the location; zero and above are passed to
            // SetDisplayMember.
            if (fg_Collect.Rows[row]["OrderLocation"].OtoInt() < 0) {
                lcb_Oloc.SelectedIndex = -1;
            } else {
               lcb_Oloc.SetDisplayMember(fg_Collect.Rows[row]["OrderLocation"].OtoInt());
            }
            lbl_CollectedAndBy.Text = $"{fg_Collect.Rows[row]["Patient"]}" +
                        $" Accession: {fg_Collect.Rows[row]["Accession"]}" +
                        $" Entity Sample Id: {fg_Collect.Rows[row]["Host Sample"]}";
            
            // Focus goes to the collected date, the first field in the panel.
            dt_Collected.Focus();
        }

        /// <summary>
        /// Changing site only refilters the already loaded dtSamples through SetFgCollect without
        /// querying again; unsaved marks survive, but rows hidden by the new filter are not visited
        /// by Save and Print, which walk fg_Collect.
        /// </summary>
        private void Cb_xClients_SelectedIndexChanged(object sender, EventArgs e) {
            if (m_initialize) { return; }
            xDevice d;
            d = (xDevice)cb_xClients.SelectedItem;
            if (d.dev_Name == "All") {
                this.fgFilter = string.Empty;
            } else {
                this.fgFilter = "Site = '" + d.dev_Name + "'";
            }
            SetFgCollect();     
        }

        public bool isDirty() {
            return false;
        }
        public String CallerName {
            get { return "xLabReceiveSamples"; }
        }

        public String LogDirectory {
            get { return "xLab"; }
        }
        /// <summary>
        /// Maps the BatchOutput entry of the logger parameter set to a log level; "Max", an
        /// unrecognised value and a missing entry all give LL.Max. Example: "Warning" gives
        /// LL.Warn.
        /// </summary>
        LL IProvideLoggerContext.MaxLogLevel {
            get {

                LL level = LL.Max;
                switch (m_params.ParamString("BatchOutput", "Max")) {
                    case "None":
                        level = LL.None;
                        break;
                    case "Error":
                        level = LL.Error;
                        break;
                    case "Warning":
                        level = LL.Warn;
                        break;
                    case "Info":
                        level = LL.Info;
                        break;
                    case "Debug":
                        level = LL.Debug;
                        break;
                    case "Debug1":
                        level = LL.Debug1;
                        break;
                    case "Debug2":
                        level = LL.Debug2;
                        break;
                    case "Debug3":
                        level = LL.Debug3;
                        break;
                    case "Debug4":
                        level = LL.Debug4;
                        break;
                    case "Max":
                    default:
                        level = LL.Max;
                        break;
                }

                return level;
            }
        }
        /// <summary>
        /// Enter in the ID box runs the lookup at once, so pressing Enter searches without leaving
        /// the box; the key still goes on to base processing.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
            if (keyData == Keys.Return) {
                if (tb_SiteID.Focused) {
                    tb_SiteID_Leave(tb_SiteID, EventArgs.Empty);
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Collects the indexes of all fg_Collect rows with this accession, one per container, and
        /// opens the panel for them; rows hidden by the site filter are not searched, and no match
        /// leaves the panel as it was.
        /// </summary>
        private void ByAccession(string accession_) {
            List<int> collectFgRows = new List<int>();
            for (int row = 1; row < fg_Collect.Rows.Count; row++) {
                if (fg_Collect.Rows[row]["Accession"].ToString() == accession_) {
                    collectFgRows.Add(row);
                }
            }

            if (collectFgRows.Count > 0) {
                SetUpFgContCollect(collectFgRows);
            }
        }
        /// <summary>
        /// Works like ByAccession but matches the Host Sample column; returns true when any row
        /// matched, even if auto-accept then stops on a validation error, and false when none did.
        /// </summary>
        private bool BySiteId(string siteId_) {
            List<int> collectFgRows = new List<int>();
            for (int row = 1; row < fg_Collect.Rows.Count; row++) {
                if (fg_Collect.Rows[row]["Host Sample"].ToString() == siteId_) {
                    collectFgRows.Add(row);
                }
            }
            if (collectFgRows.Count > 0) { 
                SetUpFgContCollect(collectFgRows);
                // With auto-accept on, all gathered containers are marked at once using the
                // panel's defaults; if any date or user is missing the error icons show and the
                // panel stays open for the user to finish.
                if (ckb_AutoAccept.Checked) {
                    ClearGbErrors(gb_DatesAndBy, err);
                    if (HasErrorDateBy() == true) return true;
                    MarkAsReceived();
                    // The box is cleared and refocused, ready for the next ID.
                    tb_SiteID.Text = string.Empty;
                    tb_SiteID.Focus();
                    return true;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Searches by the typed ID and shows the not-found label only when nothing matches; an
        /// empty box does nothing, and the label hides again on the next edit.
        /// </summary>
        private void tb_SiteID_Leave(object sender, EventArgs e) {
            if (tb_SiteID.Text == string.Empty) return;
            if (BySiteId(tb_SiteID.Text) == true) return;
            lbl_HostSampleNotFound.Visible = true;
        }

        /// <summary>
        /// Rebuilds fg_ConCollect with one row per given fg_Collect row, storing that index in the
        /// hidden Rowidx column so MarkAsReceived can write back. The list must not be empty, since
        /// its first entry seeds the panel.
        /// </summary>
        private void SetUpFgContCollect(List<int> collectFgRows_) {
            fg_ConCollect.Rows.Count = 1;
            fg_ConCollect.Cols.Count = 4;
            fg_ConCollect.Cols[0].Name = "Rowidx";
            fg_ConCollect.Cols[1].Name = "Container";
            fg_ConCollect.Cols[2].Name = "Receive";
            fg_ConCollect.Cols[3].Name = "Missing";
            // Header row 0 holds the captions as plain text.
            fg_ConCollect.Rows[0]["Container"] = "Container";
            fg_ConCollect.Rows[0]["Receive"] = "Receive";
            fg_ConCollect.Rows[0]["Missing"] = "Missing";
            fg_ConCollect.Cols["Receive"].DataType = typeof(bool);
            fg_ConCollect.Cols["Missing"].DataType = typeof(bool);
            fg_ConCollect.Cols["Rowidx"].Visible = false;
            foreach (int row in collectFgRows_) {
                fg_ConCollect.Rows.Add();
                fg_ConCollect.Rows[fg_ConCollect.Rows.Count - 1]["Container"] = ((string)fg_Collect.Rows[row]["Container"]).ToString();
                // A row never marked defaults to Receive; one already marked keeps its flags.
                // Example: an accession with three containers, one earlier marked Missing, shows
                // two Receive rows and one Missing row.
                if (fg_Collect.Rows[row]["Receive"].OtoBool() == false && fg_Collect.Rows[row]["Missing"].OtoBool() == false) {
                    fg_ConCollect.Rows[fg_ConCollect.Rows.Count - 1]["Receive"] = true;
                } else {
                    fg_ConCollect.Rows[fg_ConCollect.Rows.Count - 1]["Receive"] = fg_Collect.Rows[row]["Receive"].OtoBool();
                    fg_ConCollect.Rows[fg_ConCollect.Rows.Count - 1]["Missing"] = fg_Collect.Rows[row]["Missing"].OtoBool();
                }
                fg_ConCollect.Rows[fg_ConCollect.Rows.Count - 1]["Rowidx"] = row;
            }
            fg_ConCollect.AutoSizeCols();
            // All containers in the panel share this single set of dates and users, taken from the
            // first row.
            SetGbDateAndBy(collectFgRows_[0]);
            fg_ConCollect.CellChecked += new RowColEventHandler(Fg_ConCollect_CellChecked);
            gb_DatesAndBy.Visible = true;

        }
        /// <summary>
        /// Keeps at most one of Receive and Missing checked per row by clearing the other when one
        /// is checked; both may be left unchecked, which MarkAsReceived treats as missing.
        /// </summary>
        private void Fg_ConCollect_CellChecked(object sender, RowColEventArgs e) {
            if (e.Col == fg_ConCollect.Cols.IndexOf("Receive") && fg_ConCollect.Rows[e.Row]["Missing"].OtoBool() == true) {
                fg_ConCollect.Rows[e.Row]["Missing"] = false;
            }
            if (e.Col == fg_ConCollect.Cols.IndexOf("Missing") && fg_ConCollect.Rows[e.Row]["Receive"].OtoBool() == true) {
                fg_ConCollect.Rows[e.Row]["Receive"] = false;
            }

        }

        /// <summary>
        /// Checks all six panel fields without stopping at the first failure, so every empty one
        /// gets its own error icon; callers clear old icons first with ClearGbErrors, and
        /// DateTime.MinValue counts as no date.
        /// </summary>
        private Boolean HasErrorDateBy() {
            Boolean fError = false;

            if (mcb_Collected.SelectedIndex == -1) {
                err.SetError(mcb_Collected, "Please select a Collected By");
                fError = true;
            }
            if (mcb_Ordered.SelectedIndex == -1) {
                err.SetError(mcb_Ordered, "Please select a Ordered By");
                fError = true;
            }
            if (mcb_Received.SelectedIndex == -1) {
                err.SetError(mcb_Received, "Please select a Received By");
                fError = true;
            }
            if (dt_Collected.Datetime == DateTime.MinValue) {
                err.SetError(dt_Collected, "Please enter a Collected Date and Time");
                fError = true;
            }
            if (dt_Ordered.Datetime == DateTime.MinValue) {
                err.SetError(dt_Ordered, "Please enter a Ordered Date and Time");
                fError = true;
            }
            if (dt_Received.Datetime == DateTime.MinValue) {
                err.SetError(dt_Received, "Please enter a Received Date and Time");
                fError = true;
            }
            return fError;
        }
        

        /// <summary>
        /// Validates the panel only when at least one container is set to Receive, since dates and
        /// users are stored only for received rows. Example: two rows both Missing skip validation
        /// and are marked Missing; one Receive row with no Collected By shows the error and marks
        /// nothing.
        /// </summary>
        private void btn_Accept_Click(object sender, EventArgs e) {
            ClearGbErrors(gb_DatesAndBy, err);
            for (int row = 1; row < fg_ConCollect.Rows.Count; row++) {
                if (fg_ConCollect.Rows[row]["Receive"].OtoBool() == true) {
                    if (HasErrorDateBy() == false) {
                        // One passing check covers all rows, because every row uses the same panel
                        // values.
                        break;
                    } else {
                        return;
                    }
                }
            }
            MarkAsReceived();
        }

        /// <summary>
        /// Writes the panel's result back to fg_Collect through each row's stored index: received
        /// rows get status Received and the six dates and users, and every other row, including one
        /// with neither box checked, becomes Missing. Only grid cells change; Save turns them into
        /// database updates.
        /// </summary>
        private void MarkAsReceived() {
            for (int row = 1; row < fg_ConCollect.Rows.Count; row++) {
                int fgRow = fg_ConCollect.Rows[row]["RowIdx"].OtoInt();  
                if (fg_ConCollect.Rows[row]["Receive"].OtoBool() == true) {
                    fg_Collect.Rows[fgRow]["Receive"] = true;
                    fg_Collect.Rows[fgRow]["Status"] = "Received";
                    fg_Collect.Rows[fgRow]["Missing"] = false;
                    fg_Collect.Rows[fgRow]["CollectedDt"] = dt_Collected.Datetime;
                    fg_Collect.Rows[fgRow]["OrderedDt"] = dt_Ordered.Datetime;
                    fg_Collect.Rows[fgRow]["ReceivedDt"] = dt_Received.Datetime;
                    fg_Collect.Rows[fgRow]["CollectedBy"] = mcb_Collected.SelectedValue;
                    fg_Collect.Rows[fgRow]["OrderedBy"] = mcb_Ordered.SelectedValue;
                    fg_Collect.Rows[fgRow]["ReceivedBy"] = mcb_Received.SelectedValue;

                   
                } else {
                    fg_Collect.Rows[fgRow]["Receive"] = false;
                    fg_Collect.Rows[fgRow]["Missing"] = true;
                    fg_Collect.Rows[fgRow]["Status"] = "Missing";
                }

            }
            tb_SiteID.Focus();
            gb_DatesAndBy.Visible = false;
        }

        /// <summary>
        /// Moves an order location edited in the grid into the cached Sample and marks it for
        /// update, but only when the grid value is positive and differs. Example: sample at 4 and
        /// grid 7 sets the sample to 7; grid 0 or 4 leaves it untouched.
        /// </summary>
        private void SetOrderLocation(int sid, int fgRow) {
            xLabShared.Sample sample = sampleList.Find(s => s.s_id.Get() == sid);
            if (sample == null) return;
            if (fg_Collect.Rows[fgRow]["OrderLocation"].OtoInt() != sample.s_orderlocation_ &&
                fg_Collect.Rows[fgRow]["OrderLocation"].OtoInt() > 0) {
                sample.s_orderlocation_ = fg_Collect.Rows[fgRow]["OrderLocation"].OtoInt();
                sample.status = eStatus.UPDATE;
            }
        }
        /// <summary>
        /// For a received grid row, finds the cached sample and its orders on that row's container
        /// still at status 'O', marks each collected with status 'C' and the row's collected and
        /// ordered data, then stamps the sample with all six dates and users and status 'C'; Save
        /// writes it later.
        /// </summary>
        private void CollectOrder(int idx) {
            int sid = fg_Collect.Rows[idx]["s_id"].OtoInt();
            int containerId = fg_Collect.Rows[idx]["ContainerId"].OtoInt();
            xLabShared.Sample sample = sampleList.Find(s => s.s_id.Get() == sid);
            if (sample == null) return;
             List<xLabShared.Order> orders = 
                sample.orders.FindAll(o => o.o_containerid.Get() == containerId && o.o_status.Get() == "O");
            if (orders == null) return;
            foreach (xLabShared.Order order in orders) {
                order.o_collected.Set(true);
                order.o_dtcollected.Set(fg_Collect.Rows[idx]["CollectedDt"]);
                order.o_collectedby.Set(fg_Collect.Rows[idx]["CollectedBy"]);
                order.o_dtordered.Set(fg_Collect.Rows[idx]["OrderedDt"]);
                order.o_orderedby.Set(fg_Collect.Rows[idx]["OrderedBy"]);
                order.o_status.Set("C");
                order.status = eStatus.UPDATE;
            }
            sample.s_collected.Set(true);
            sample.s_dtreceived.Set(fg_Collect.Rows[idx]["ReceivedDt"]);
            sample.s_byreceived.Set(fg_Collect.Rows[idx]["ReceivedBy"]);
            sample.s_dtcollected.Set(fg_Collect.Rows[idx]["CollectedDt"]);
            sample.s_bycollected.Set(fg_Collect.Rows[idx]["CollectedBy"]);
            sample.s_dtordered.Set(fg_Collect.Rows[idx]["OrderedDt"]);
            sample.s_byordered.Set(fg_Collect.Rows[idx]["OrderedBy"]);
            sample.s_status.Set("C");
            sample.status = eStatus.UPDATE;
        }

        /// <summary>
        /// For a missing container, removes every still-open order on it from the cached sample
        /// through removeSampleOrder, records the container and its test IDs in
        /// missingContainerList, and adds a note to the sample comments.
        /// </summary>
        private void MissingOrder(int sid, string container, int containerId) {
            string comment = "Sample Container " + container + " was missing or broken";
            xLabShared.Sample sample = sampleList.Find(s => s.s_id.Get() == sid);
            if (sample == null) return;
            List<xLabShared.Order> orders =
                sample.orders.FindAll(o => o.o_containerid.Get() == containerId && o.o_status.Get() == "O");
            if (orders == null) return;
            MissingContainers mc = new MissingContainers();
            mc.container = container;
            mc.tests = new List<int>();
            foreach (xLabShared.Order order in orders) {
                mc.tests.Add(order.o_testid.Get().Value);
                ph.removeSampleOrder(sample, order.o_testid.Get().Value);
            }
            missingContainerList.Add(mc);
            // An empty comment takes the note alone; otherwise the note goes after the existing
            // text on a new line.
            if (string.IsNullOrEmpty(sample.s_comments.Get())) {
                sample.s_comments.Set(comment ?? "");
            } else {
                sample.s_comments.Set(sample.s_comments.Get() + "\n" + comment);
            }
            sample.status = eStatus.UPDATE;
        }

        /// <summary>
        /// For each recorded missing container, looks up its definition by name and builds a test
        /// code of an underscore plus the container code, cut to 10 characters; for example a code
        /// ABCDEFGHIJK gives _ABCDEFGHIJK, trimmed to _ABCDEFGHI. A TestData is prepared only when
        /// no test with that code exists.
        /// </summary>
        private void AddOrInsertSplTests(List<MissingContainers> missing_) {
            TestHelper th = new TestHelper();
            foreach (MissingContainers mc in missing_) {
                xLabShared.CONTAINERS container = containerList.Find(c => c.cs_name.Get() == mc.container);
                if (container != null) {
                    string code = "_" + container.cs_code.Get();
                    if (code.Length > 10) {
                        code = code.Substring(0, 10);
                    }
                    if (th.testExists(code) == false) {
                        TestData splTest = new TestData();
                        splTest.ts_code = code;
                        splTest.ts_name = string.Format($"{container}");
                        splTest.ts_type = (int)eTestType.SPL;
                    }
                }
            }
        }
        /// <summary>
        /// Reloads from the database, dropping any unsaved marks.
        /// </summary>
        private void btn_Refresh_Click(object sender, EventArgs e) {
            FillFG_Samples(); 
        }

        /// <summary>
        /// Marks every visible row not flagged Missing as Receive, without dates or users; its menu
        /// item starts hidden in the designer.
        /// </summary>
        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e) {
            for (int row = 1; row < fg_Collect.Rows.Count; row++) {
                if (fg_Collect.Rows[row]["Missing"].OtoBool() == false)
                    fg_Collect.Rows[row]["Receive"] = true;
            }
        }
        /// <summary>
        /// Clears both flags on every visible row; its menu item also starts hidden.
        /// </summary>
        private void deselectAllToolStripMenuItem_Click(object sender, EventArgs e) {
            for (int row = 1; row < fg_Collect.Rows.Count; row++) {
                fg_Collect.Rows[row]["Receive"] = false;
                fg_Collect.Rows[row]["Missing"] = false;
            }
        }
        /// <summary>
        /// Saves in two passes. First each visible grid row updates its cached Sample: order
        /// location, then CollectOrder for Receive or MissingOrder for Missing, while sidlist
        /// records once each sample that had a received container. Then every sample marked UPDATE
        /// is locked, prepared and written; rows hidden by the site filter are not visited.
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e) {
            List<int> sidlist = new List<int>();
            for (int row = 1; row < fg_Collect.Rows.Count; row++) {
                SetOrderLocation(fg_Collect.Rows[row]["s_id"].OtoInt(), row);
                if (fg_Collect.Rows[row]["Receive"].OtoBool() == true) {
                    if (sidlist.Contains(fg_Collect.Rows[row]["s_id"].OtoInt()) == false) {
                        sidlist.Add(fg_Collect.Rows[row]["s_id"].OtoInt());
                    }
                    CollectOrder(row);
                }
                 else if (fg_Collect.Rows[row]["Missing"].OtoBool() == true) {
                    MissingOrder((int)fg_Collect.Rows[row]["s_id"], ((string)fg_Collect.Rows[row]["Container"]).ToString(), (int)fg_Collect.Rows[row]["ContainerId"]);
                }
            }

            foreach (xLabShared.Sample sample in sampleList) {
                if (sample.status == eStatus.UPDATE) {
                    // The first order not marked for deletion tells whether any order survives the
                    // missing-container removals.
                    xLabShared.Order order = sample.orders.Find(o => o.status != eStatus.DELETE);
                    LockingHelper lh = new LockingHelper();
                    Locking lk = lh.lockRecord(sample.s_id.Get(), LockType.SAMPLE);
                    // A sample whose lock is not obtained is skipped in this pass.
                    if (lk.lockstatus == LockStatus.LOCKED) {
                        ph.samplePrep(sample);
                        ph.updateSample(sample, false);
                        // With no order left, every container of the sample was missing: its
                        // status becomes V and it is written again.
                        if (order == null) {
                            sample.s_status.Set("V");
                            ph.writeSample(sample);
                            if (lk != null) lh.releaseLock(lk);
                        } else {
                            if (lk != null) lh.releaseLock(lk);

                            // Labels print only for samples with at least one received container,
                            // after the lock is released.
                            if (sidlist.Contains(sample.s_id.Get())) {
                                LabelHelper lbhlp = new LabelHelper(xLabShared.LabelHelper.LabelState.Printer);
                                string rtnValues = string.Empty;
                                xLabShared.Visit visit = ph.readVisit(sample.s_visit.Get(), null);
                                xLabShared.Patient patient = ph.readPatient(visit.v_ptmrn.Get());
                                lbhlp.fThisPatient = patient;
                                lbhlp.fThisSample = sample;
                                lbhlp.fThisVisit = visit;
                                List<xLabShared.LabelsToPrint> printlist = new List<xLabShared.LabelsToPrint>();
                                lbhlp.printSampleLabels(out printlist);
                            }
                        }
                    }
                }
            }

            // Reloading rebuilds the grid and sampleList from the database, discarding the in-grid
            // marks.
            FillFG_Samples();
 
        }

        /// <summary>
        /// Fills a SampleCollection report dataset from fg_Collect, loads the collection report,
        /// exports it to PDF and sends it to the selected output device; rows in dt_Site,
        /// dt_Containers, Totals and dt_Samples share a Link number per site.
        /// </summary>
        private void PrintToolStripMenuItem1_Click(object sender, EventArgs e) {
            // This local name hides the dtSamples field, which is why the field is reached as
            // this.dtSamples below.
            DataTable dtSamples = new DataTable("samples");
            dtSamples.Columns.Add("Site", typeof(int));
            dtSamples.Columns.Add("Patient", typeof(string));
            dtSamples.Columns.Add("Sex", typeof(string));
            dtSamples.Columns.Add("Accession", typeof(string));
            dtSamples.Columns.Add("Site_ID", typeof(string));
            dtSamples.Columns.Add("Link", typeof(int));

            DataTable dtSite = new DataTable("Site");
            dtSite.Columns.Add("Site", typeof(string));
            dtSite.Columns.Add("Link", typeof(string));
            
            DataTable dtContainers = new DataTable("Containers");
            dtContainers.Columns.Add("Link", typeof(int));
            dtContainers.Columns.Add("Container", typeof(string));
            dtContainers.Columns.Add("Count", typeof(int));
            
            DataTable dtTotals = new DataTable("Totals");
            dtTotals.Columns.Add("TotalContainers", typeof(string));
            dtTotals.Columns.Add("Link", typeof(int));

            SampleCollection labDS = new SampleCollection();
            ContainerHelper ch = new ContainerHelper();
            ABList<xLabShared.CONTAINERS> containers = ch.readContainersAll();
            List<xLabShared.CONTAINERS> list = containers.AsEnumerable().ToList();
            xDevice d;
            d = (xDevice)cb_xClients.SelectedItem;
            
            // For All, each site in cb_xClients that appears in the grid's Site column gets its
            // own Link, numbered from 1 in combo order. Example: items All, xLab and two clients,
            // with rows only for xLab and the second client, give xLab link 1 and that client link
            // 2.
            if (d.dev_Name == "All") {
                int link = 1;
                foreach (object for_xDevice in cb_xClients.Items) {
                    xDevice xDevice = (xDevice)for_xDevice;
                    if (fg_Collect.FindRow(xDevice.dev_Name, 0, fg_Collect.Cols.IndexOf("Site"), false) != -1) {
                        DataRow siterow = labDS.Tables["dt_Site"].NewRow();
                        siterow["Site"] = xDevice.dev_Name;
                        siterow["Link"] = link;
                        labDS.Tables["dt_Site"].Rows.Add(siterow);
                        int totalContainersToReceive = 0;
                        foreach (xLabShared.CONTAINERS container in list) {
                            // Filtering on both container and site keeps each site's counts apart;
                            // a row still counts only if its s_id is among fg_Collect rows.
                            string filter = "Container = '" + container.cs_name.Get() + "' AND Site = '" + xDevice.dev_Name + "'";
                           
                            DataRow[] rows = this.dtSamples.Select(filter);
                            if (rows.Length != 0) {
                                int cnt = 0;
                                foreach (DataRow row in rows) {
                                    int fgrow = fg_Collect.FindRow(row["s_id"], 0, fg_Collect.Cols.IndexOf("s_id"), false);
                                    if (fgrow > 0) {
                                        cnt += 1;
                                        totalContainersToReceive += 1;
                                    }
                                }
                                AddContainerToDS(container.cs_name.Get(), cnt, labDS, link);
                            }
                        }
                        var totalsrow = labDS.Tables["Totals"].NewRow();
                        totalsrow["Link"] = link;
                        totalsrow["TotalContainers"] = totalContainersToReceive.ToString();
                        labDS.Tables["Totals"].Rows.Add(totalsrow);

                        // Group numbers the site's sample rows from 0, restarting for each site.
                        int g = 0;
                        for (int row = 1; row < fg_Collect.Rows.Count; row++) {
                            if ((string)fg_Collect.Rows[row]["Site"] != xDevice.dev_Name)
                                continue;
                            DataRow dsrow = labDS.Tables["dt_Samples"].NewRow();
                            dsrow["Site"] = xDevice.dev_Name;
                            dsrow["Link"] = link;
                            dsrow["Patient"] = ((string)fg_Collect.Rows[row]["Patient"]).ToString();
                            dsrow["Sex"] = ((string)fg_Collect.Rows[row]["Sex"]).ToString();
                            dsrow["Accession"] = ((string)fg_Collect.Rows[row]["Accession"]).ToString();
                            dsrow["Site_ID"] = ((string)fg_Collect.Rows[row]["Site ID"]).ToString();
                            dsrow["Container"] = ((string)fg_Collect.Rows[row]["Container"]).ToString();
                            dsrow["Group"] = g++;
                            labDS.Tables["dt_Samples"].Rows.Add(dsrow);
                        }
                        
                        link += 1;
                    }
                }
            } else {
                // For a single site everything uses Link 1; dtSamples holds all sites, so the
                // container filter alone also matches other sites, and the FindRow check against
                // the filtered grid keeps only this site's rows.
                DataRow siterow = labDS.Tables["dt_Site"].NewRow();
                siterow["Site"] = d.dev_Name;
                siterow["Link"] = 1;
                labDS.Tables["dt_Site"].Rows.Add(siterow);
                int totalContainersToReceive = 0;
                foreach (xLabShared.CONTAINERS container in list) {
                    string filter = "Container = '" + container.cs_name.Get() + "'";
                  
                    DataRow[] rows = this.dtSamples.Select(filter);
                    if (rows.Length != 0) {
                        int cnt = 0;
                        foreach (DataRow row in rows) {
                            int fgrow = fg_Collect.FindRow(row["s_id"], 0, fg_Collect.Cols.IndexOf("s_id"), false);
                            if (fgrow > 0) {
                                cnt += 1;
                                totalContainersToReceive += 1;
                            }
                        }
                        AddContainerToDS(container.cs_name.Get(), cnt, labDS, 1);
                    }
                }
                var totalsrow = labDS.Tables["Totals"].NewRow();
                totalsrow["Link"] = 1;
                totalsrow["TotalContainers"] = totalContainersToReceive.ToString();
                labDS.Tables["Totals"].Rows.Add(totalsrow);
                int g = 0;

                for (int row = 1; row < fg_Collect.Rows.Count; row++) {
                    DataRow dsrow = labDS.Tables["dt_Samples"].NewRow();
                    dsrow["Link"] = 1;
                    dsrow["Patient"] = ((string)fg_Collect.Rows[row]["Patient"]).ToString();
                    dsrow["Sex"] = ((string)fg_Collect.Rows[row]["Sex"]).ToString();
                    dsrow["Accession"] = ((string)fg_Collect.Rows[row]["Accession"]).ToString();
                    dsrow["Site_ID"] = ((string)fg_Collect.Rows[row]["Site ID"]).ToString();
                    dsrow["Container"] = ((string)fg_Collect.Rows[row]["Container"]).ToString();
                    dsrow["Group"] = g++;
                    labDS.Tables["dt_Samples"].Rows.Add(dsrow);
                }
            }

            ReportDataHelper rd = new ReportDataHelper();
            ReportDocument cReport = new ReportDocument();
            String path = String.Empty;
            // When the report file cannot be loaded, the method returns without output.
            path = rd.returnItemPath(ReportDataType.rdtCollectionReport);
            try {
                cReport.Load(path);
            } catch (CrystalReportsException) {
                return;
            }
            cReport.SetDataSource(labDS);

           
            // INVALID means no device was chosen, so nothing is exported.
            if (this.outputdevice.type == kvDeviceType.INVALID) return; // canceled
            Stream stream = cReport.ExportToStream(ExportFormatType.PortableDocFormat);
            if (stream != null) {
                Cursor.Current = Cursors.WaitCursor;
                xDeviceHelper dh = new xDeviceHelper();
                OutputHelper oh = new OutputHelper(globalData.xLabGUID);
                // Only the report printer case passes the stream on; a fax device is only read,
                // and the sample client cases do nothing.
                switch (outputdevice.type) {
                    case kvDeviceType.REPORT_PRINTER: // printer
                        xReportPrinter printer = dh.readReportPrinter(outputdevice.devid, true);
                        if (printer == null) return;
                        oh.printStream(stream, printer, FENRILIAMessageType.regular);
                        break;
                    case kvDeviceType.FAX: // fax
                        xFaxPrinter faxprinter = dh.readFaxPrinter(outputdevice.devid);
                        if (faxprinter == null) return;

                        break;
                    case kvDeviceType.SAMPLE_CLIENT_RETURN: // xLab
                    case kvDeviceType.SAMPLE_CLIENT: // xLab
                    break;
                }
                
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Adds one container count under the given site Link to dt_Containers; zero counts are
        /// skipped.
        /// </summary>
        private void AddContainerToDS(string tube_, int count_, DataSet ds_, int link_) {
            if (count_ == 0) return;
            DataRow row = ds_.Tables["dt_Containers"].NewRow();
            row["Link"] = link_;
            row["Container"] = tube_;
            row["Count"] = count_;
            ds_.Tables["dt_Containers"].Rows.Add(row);
        }

        /// <summary>
        /// Closes the panel and drops the selection without touching the row's Receive or Missing
        /// flags; a user or location already picked in the combos while a row was selected has
        /// already been written to that row by their handlers.
        /// </summary>
        private void btn_DateByCancel_Click(object sender, EventArgs e) {
            if (m_CollectCurrentRow != -1) {
                fg_Collect.Rows[m_CollectCurrentRow].Style = csNotSelected;
            }
            m_CollectCurrentRow = -1;
            tb_SiteID.Focus();
            gb_DatesAndBy.Visible = false;
        }

        /// <summary>
        /// Any edit to the ID box hides the not-found message until the next failed lookup.
        /// </summary>
        private void tb_SiteID_TextChanged(object sender, EventArgs e) {
            lbl_HostSampleNotFound.Visible = false;
        }

        /// <summary>
        /// One missing container's name and the test IDs of the open orders removed for it.
        /// </summary>
        private class MissingContainers {
            public string container { get; set; }
            public List<int> tests = new List<int>();
        }
    }
}
